/*
 * Runs a connection setup wizard and offers SQL Server helpers for it. RunWizard shows a chain of
 * modal dialogs: school mode, then database type, then one page for that type. It keeps each
 * dialog alive so its controls can be read once the loop ends. On success it copies those control
 * values into the static ConnectionSetting members and saves them through ConnectionManager.
 * CheckDatabaseSetting decides whether the wizard must run at all. The remaining methods build SQL
 * Server connection strings, look a database up in sysdatabases, and attach .mdf/.ldf pairs with
 * sp_attach_db, each behind a progress dialog.
 */
using System;

namespace Commons
{
    /// <summary>
    /// Holds no fields. All state lives in RunWizard's locals and in the static ConnectionSetting,
    /// so instances are interchangeable.
    /// </summary>
    public class ConnectionSettingWizard
    {
        public ConnectionSettingWizard()
        {
            
        }

        /// <summary>
        /// Returns true only when a final page (Folder, Access, SqLite, SqlExpress or
        /// SqlServerDatabases) closes with OK. IsNew is passed to every page constructor. In the
        /// Access, SqLite and SqlExpress pages it also decides whether default data files are
        /// prepared and prefilled.
        /// </summary>
        public bool RunWizard(bool IsNew)
        {
            // Each page is created on first visit and kept. Going Back therefore reopens the same
            // instance with the user's earlier input, and the final block reads controls from
            // these instances after their dialogs have closed.
            Commons.Forms.frmCnnSet_SingleMultiple fmSingleMultiple=null;
            Commons.Forms.frmCnnSet_DBType fmDBType = null;
            Commons.Forms.frmCnnSet_Access fmAccess= null;
            Commons.Forms.frmCnnSet_SqLite fmSqLite = null;
            Commons.Forms.frmCnnSet_Folder fmFolder = null;
            Commons.Forms.frmCnnSet_SqlExpress fmSQLExpress = null;
            Commons.Forms.frmCnnSet_SqlServer fmSQLServer = null;
            Commons.Forms.frmCnnSet_SqlServerDatabases fmSQLServerDB = null;

            bool RetVal = false;

            // Set Start Step
            CnnSetSteps CurrentStep = CnnSetSteps.SingleMultiple;

            // The first page is built before the loop so its size can be used to centre the whole
            // wizard. The null check in the SingleMultiple case then never recreates it.
            fmSingleMultiple = new Commons.Forms.frmCnnSet_SingleMultiple(IsNew);

            System.Windows.Forms.Screen scr = System.Windows.Forms.Screen.PrimaryScreen;
            // The first page is centred in the primary screen's working area. For example, a width
            // of 1920 and a form width of 600 give left = (1920 - 600) / 2 = 660. Later pages
            // reuse this position and do not recentre on their own size.
            int left = (scr.WorkingArea.Width - fmSingleMultiple.Width) / 2;
            int top = (scr.WorkingArea.Height - fmSingleMultiple.Height) / 2;

            // These scratch strings are reassigned in each case that uses them, so no value
            // carries over between visits.
            string DefaultFile, FileName, LogFileName, SQLExpressDefaultLogFile;

            // Check Wizard Pages
            while (CurrentStep != CnnSetSteps.Finish)
            {
                switch (CurrentStep)
                {
                    case CnnSetSteps.SingleMultiple:
                        if (fmSingleMultiple == null)
                            fmSingleMultiple = new Commons.Forms.frmCnnSet_SingleMultiple(IsNew);

                        // Manual start position is required, otherwise WinForms ignores the Left
                        // and Top assigned next.
                        fmSingleMultiple.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        fmSingleMultiple.Left = left;
                        fmSingleMultiple.Top = top;
                        // FormResult is reset to Cancel before every show. Closing the window
                        // without pressing a wizard button then ends the wizard instead of reusing
                        // the result from the previous visit.
                        fmSingleMultiple.FormResult = FormResultTypes.Cancel;
                        fmSingleMultiple.ShowDialog();
                        // The position is read back after the dialog closes, so the next page
                        // opens wherever the user dragged this one.
                        left = fmSingleMultiple.Left; top = fmSingleMultiple.Top;
                        // Any result other than Next, including Back, ends the wizard, because
                        // this is the first page.
                        if (fmSingleMultiple.FormResult == FormResultTypes.Next) { CurrentStep = CnnSetSteps.DBType; }
                        else { CurrentStep = CnnSetSteps.Finish; }
                        break;

                    case CnnSetSteps.DBType:
                        if (fmDBType == null)
                            fmDBType = new Commons.Forms.frmCnnSet_DBType(IsNew);

                        fmDBType.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        fmDBType.Left = left;
                        fmDBType.Top = top;
                        fmDBType.FormResult = FormResultTypes.Cancel;
                        fmDBType.ShowDialog();
                        left = fmDBType.Left; top = fmDBType.Top;
                        if (fmDBType.FormResult == FormResultTypes.Next)
                        {
                            // Routing table: Access, SqlExpress or SqLite in multiple mode go to
                            // the shared Folder page, and in single mode to their own file page.
                            // Every other combination falls to the final else and opens the SQL
                            // Server page, whichever mode is selected.
                            if (fmDBType.rdoAccess.Checked && fmSingleMultiple.rdoMultiple.Checked)
                            {
                                CurrentStep = CnnSetSteps.Folder;
                            }
                            else if (fmDBType.rdoAccess.Checked && fmSingleMultiple.rdoSingle.Checked)
                            {
                                CurrentStep = CnnSetSteps.Access;
                            }
                            else if (fmDBType.rdoExpress.Checked && fmSingleMultiple.rdoMultiple.Checked)
                            {
                                CurrentStep = CnnSetSteps.Folder;
                            }
                            else if (fmDBType.rdoExpress.Checked && fmSingleMultiple.rdoSingle.Checked)
                            {
                                CurrentStep = CnnSetSteps.SqlExpress;
                            }
                            else if (fmDBType.rdoSqLite.Checked && fmSingleMultiple.rdoSingle.Checked)
                            {
                                CurrentStep = CnnSetSteps.SqLite;
                            }
                            else if (fmDBType.rdoSqLite.Checked && fmSingleMultiple.rdoMultiple.Checked)
                            {
                                CurrentStep = CnnSetSteps.Folder;
                            }
                            else
                            {
                                CurrentStep = CnnSetSteps.SqlServer;
                            }
                        }
                        else if (fmDBType.FormResult == FormResultTypes.Back)
                        {
                            // Back returns to the mode page. That instance is reused, so its radio
                            // choice is still set.
                            CurrentStep = CnnSetSteps.SingleMultiple;
                        }
                        else
                        {
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        break;

                    #region Folder

                    // The default folder depends on the chosen type. Any type that is neither
                    // Access nor SqLite takes the SqlExpress folder through the else branch. Only
                    // Access, SqlExpress and SqLite are routed here.
                    case CnnSetSteps.Folder:
                        DefaultFile = "";
                        if (fmDBType.rdoAccess.Checked)
                        {
                            DefaultFile = Functions.InstallPath + "\\Data_Access";
                        }
                        else if (fmDBType.rdoSqLite.Checked)
                        {
                            DefaultFile = Functions.InstallPath + "\\Data_SqLite";
                        }
                        else //Express
                        {
                            DefaultFile = Functions.InstallPath + "\\Data_SqlExpress";
                        }

                        if (fmFolder == null)
                            fmFolder = new Commons.Forms.frmCnnSet_Folder(IsNew);

                        // The folder is created and prefilled only for a new setup or when the
                        // stored SQLExpressPath is empty. Otherwise the page shows whatever its
                        // text box already holds.
                        if (IsNew || ConnectionSetting.SQLExpressPath.Equals(""))
                        {
                            if (!System.IO.Directory.Exists(DefaultFile))
                            {
                                System.IO.Directory.CreateDirectory(DefaultFile);
                            }

                            fmFolder.txtDatabasesFolder.Text = DefaultFile;

                            // This writes DatabasesFolder immediately, before the user has
                            // confirmed the page. The final block overwrites it on success.
                            ConnectionSetting.DatabasesFolder = DefaultFile;
                        }

                        fmFolder.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        fmFolder.Left = left;
                        fmFolder.Top = top;
                        fmFolder.FormResult = FormResultTypes.Cancel;
                        fmFolder.ShowDialog();
                        left = fmFolder.Left; top = fmFolder.Top;
                        // The Folder page finishes the wizard with OK. There is no further step
                        // after it.
                        if (fmFolder.FormResult == FormResultTypes.OK)
                        {
                            RetVal = true;
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        else if (fmFolder.FormResult == FormResultTypes.Back)
                        {
                            CurrentStep = CnnSetSteps.DBType;
                        }
                        else
                        {
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        break;

                    #endregion

                    #region Access

                    case CnnSetSteps.Access:
                        DefaultFile = "";
                        // The Access target folder is fixed under the install path. The first
                        // assignment to an empty string is overwritten at once.
                        DefaultFile = Functions.InstallPath + "\\Data_Access";

                        if (fmAccess == null)
                            fmAccess = new Commons.Forms.frmCnnSet_Access(IsNew);

                        // Only a new setup prepares a default file. When editing, the page opens
                        // with whatever its constructor loaded.
                        if (IsNew)
                        {
                            if (!System.IO.Directory.Exists(DefaultFile))
                            {
                                System.IO.Directory.CreateDirectory(DefaultFile);
                            }

                            FileName = Functions.AccessDefaultFile;
                            // The target name is the template's file name, after the last
                            // backslash, with "Temp" and "temp" removed. For a template named
                            // TempSchool.mdb this gives School.mdb. Both casings are stripped
                            // because Replace is case-sensitive.
                            FileName = FileName.Substring(FileName.LastIndexOf("\\") + 1);
                            FileName = FileName.Replace("Temp", "");
                            FileName = FileName.Replace("temp", "");
                            // The template is copied only when the target does not exist yet, so
                            // an existing database in the data folder is left as is. Copy with
                            // overwrite false would also throw on an existing file.
                            if (!System.IO.File.Exists(DefaultFile + "\\" + FileName))
                            {
                                System.IO.File.Copy(Functions.AccessDefaultFile, DefaultFile + "\\" + FileName, false);
                            }
                            fmAccess.txtFilePath.Text = DefaultFile + "\\" + FileName;
                            fmAccess.txtAccessPassword.Text = "<ACCESS_PASSWORD>";
                        }

                        fmAccess.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        fmAccess.Left = left;
                        fmAccess.Top = top;
                        fmAccess.FormResult = FormResultTypes.Cancel;
                        fmAccess.ShowDialog();
                        left = fmAccess.Left; top = fmAccess.Top;
                        if (fmAccess.FormResult == FormResultTypes.OK)
                        {
                            RetVal = true;
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        else if (fmAccess.FormResult == FormResultTypes.Back)
                        {
                            CurrentStep = CnnSetSteps.DBType;
                        }
                        else
                        {
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        break;

                    #endregion

                    #region SqLite

                    case CnnSetSteps.SqLite:
                        DefaultFile = "";
                        // Same steps as the Access page, using the SqLite template and folder.
                        DefaultFile = Functions.InstallPath + "\\Data_SqLite";

                        if (fmSqLite == null)
                            fmSqLite = new Commons.Forms.frmCnnSet_SqLite(IsNew);

                        if (IsNew)
                        {
                            if (!System.IO.Directory.Exists(DefaultFile))
                            {
                                System.IO.Directory.CreateDirectory(DefaultFile);
                            }

                            FileName = Functions.SqLiteDefaultFile;
                            FileName = FileName.Substring(FileName.LastIndexOf("\\") + 1);
                            FileName = FileName.Replace("Temp", "");
                            FileName = FileName.Replace("temp", "");
                            if (!System.IO.File.Exists(DefaultFile + "\\" + FileName))
                            {
                                System.IO.File.Copy(Functions.SqLiteDefaultFile, DefaultFile + "\\" + FileName, false);
                            }
                            fmSqLite.txtFilePath.Text = DefaultFile + "\\" + FileName;
                            // The password box is cleared for a freshly copied SqLite file.
                            fmSqLite.txtSqLitePassword.Text = "";
                        }

                        fmSqLite.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        fmSqLite.Left = left;
                        fmSqLite.Top = top;
                        fmSqLite.FormResult = FormResultTypes.Cancel;
                        fmSqLite.ShowDialog();
                        left = fmSqLite.Left; top = fmSqLite.Top;
                        if (fmSqLite.FormResult == FormResultTypes.OK)
                        {
                            RetVal = true;
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        else if (fmSqLite.FormResult == FormResultTypes.Back)
                        {
                            CurrentStep = CnnSetSteps.DBType;
                        }
                        else
                        {
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        break;

                    #endregion

                    #region SQLExpress

                    case CnnSetSteps.SqlExpress:
                        DefaultFile = "";
                        // The SqlExpress page prepares both the data file and its matching log
                        // file.
                        DefaultFile = Functions.InstallPath + "\\Data_SqlExpress";

                        if (fmSQLExpress == null)
                            fmSQLExpress = new Commons.Forms.frmCnnSet_SqlExpress(IsNew);

                        if (IsNew)
                        {
                            if (!System.IO.Directory.Exists(DefaultFile))
                            {
                                System.IO.Directory.CreateDirectory(DefaultFile);
                            }

                            FileName = Functions.SqlServerDefaultFile;
                            FileName = FileName.Substring(FileName.LastIndexOf("\\") + 1);
                            FileName = FileName.Replace("Temp", "");
                            FileName = FileName.Replace("temp", "");
                            if (!System.IO.File.Exists(DefaultFile + "\\" + FileName))
                            {
                                System.IO.File.Copy(Functions.SqlServerDefaultFile, DefaultFile + "\\" + FileName, false);
                            }
                            //Copy LOG
                            LogFileName = FileName.ToLower();
                            // The log name comes from the lowercased target name. For example,
                            // School.mdf becomes school.mdf and then school_log.ldf.
                            LogFileName = LogFileName.Replace(".mdf","_log.ldf");
                            SQLExpressDefaultLogFile = Functions.SqlServerDefaultFile;
                            // This replace runs on the template path in its original case, so only
                            // a lowercase ".mdf" in that path is turned into the "_log.ldf" source
                            // name.
                            SQLExpressDefaultLogFile = SQLExpressDefaultLogFile.Replace(".mdf", "_log.ldf");
                            // As with the data file, an existing log in the target folder is not
                            // replaced.
                            if (!System.IO.File.Exists(DefaultFile + "\\" + LogFileName))
                            {
                                System.IO.File.Copy(SQLExpressDefaultLogFile, DefaultFile + "\\" + LogFileName, false);
                            }

                            fmSQLExpress.txtFilePath.Text = DefaultFile + "\\" + FileName;
                        }

                        fmSQLExpress.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        fmSQLExpress.Left = left;
                        fmSQLExpress.Top = top;
                        fmSQLExpress.FormResult = FormResultTypes.Cancel;
                        fmSQLExpress.ShowDialog();
                        left = fmSQLExpress.Left; top = fmSQLExpress.Top;
                        if (fmSQLExpress.FormResult == FormResultTypes.OK)
                        {
                            RetVal = true;
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        else if (fmSQLExpress.FormResult == FormResultTypes.Back)
                        {
                            CurrentStep = CnnSetSteps.DBType;
                        }
                        else
                        {
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        break;

                    #endregion

                    #region SQLServer

                    case CnnSetSteps.SqlServer:
                        if (fmSQLServer == null)
                            fmSQLServer = new Commons.Forms.frmCnnSet_SqlServer(IsNew);

                        fmSQLServer.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        fmSQLServer.Left = left;
                        fmSQLServer.Top = top;
                        fmSQLServer.FormResult = FormResultTypes.Cancel;
                        fmSQLServer.ShowDialog();
                        left = fmSQLServer.Left; top = fmSQLServer.Top;
                        // SQL Server has no OK here. Next always leads to the databases page,
                        // which finishes the wizard.
                        if (fmSQLServer.FormResult == FormResultTypes.Next)
                        {
                            // The databases page is built again from this page's server and login.
                            fmSQLServerDB = null;
                            CurrentStep = CnnSetSteps.SqlServerDatabases;
                        }
                        else if (fmSQLServer.FormResult == FormResultTypes.Back)
                        {
                            CurrentStep = CnnSetSteps.DBType;
                        }
                        else
                        {
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        break;

                        #endregion

                    #region SQLServerDatabases

                    case CnnSetSteps.SqlServerDatabases:
                        if (fmSQLServerDB == null)
                            fmSQLServerDB = new Commons.Forms.frmCnnSet_SqlServerDatabases(IsNew,fmSingleMultiple.rdoSingle.Checked, fmSQLServer.txtServer.Text.Trim(), fmSQLServer.txtUser.Text.Trim(), fmSQLServer.txtPassword.Text);

                        fmSQLServerDB.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        fmSQLServerDB.Left = left;
                        fmSQLServerDB.Top = top;
                        fmSQLServerDB.FormResult = FormResultTypes.Cancel;
                        fmSQLServerDB.ShowDialog();
                        left = fmSQLServerDB.Left; top = fmSQLServerDB.Top;
                        if (fmSQLServerDB.FormResult == FormResultTypes.OK)
                        {
                            RetVal = true;
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        else if (fmSQLServerDB.FormResult == FormResultTypes.Back)
                        {
                            // Back returns to the server page rather than to DBType, so the user
                            // can change the server or login.
                            CurrentStep = CnnSetSteps.SqlServer;
                        }
                        else
                        {
                            CurrentStep = CnnSetSteps.Finish;
                        }
                        break;

                    #endregion
                }
            }

            if (RetVal)
            {
                // Every database kind is enabled on success. CurrentDatabaseType is then given
                // Access as a starting value, and the branches below overwrite it whenever one of
                // their type radios is checked.
                ConnectionSetting.CanUseAccess = true;
                ConnectionSetting.CanUseSQLExpress = true;
                ConnectionSetting.CanUseSQLServer = true;
                ConnectionSetting.CanUseSQLite = true;
                ConnectionSetting.CurrentDatabaseType = DatabaseType.Access;
                // IsSingleSchool mirrors the mode page's single radio. The branches below set it
                // again to the same value.
                ConnectionSetting.IsSingleSchool = fmSingleMultiple.rdoSingle.Checked;
                if (fmSingleMultiple.rdoSingle.Checked)
                {
                    ConnectionSetting.IsSingleSchool = true;
                    // Single mode clears DatabasesFolder, including any value the Folder page
                    // wrote earlier in this run.
                    ConnectionSetting.DatabasesFolder = "";

                    if (fmDBType.rdoAccess.Checked)
                    {
                        ConnectionSetting.AccessFileName = fmAccess.txtFilePath.Text;
                        ConnectionSetting.AccessPassword = fmAccess.txtAccessPassword.Text;

                        // The Access 2010 type is chosen when ".accdb" appears anywhere in the
                        // lowercased path. For example, C:\Data\School.ACCDB gives Access2010, and
                        // C:\Data\School.mdb gives Access.
                        if (ConnectionSetting.AccessFileName.ToLower().IndexOf(".accdb") >= 0)
                        {
                            ConnectionSetting.CurrentDatabaseType = DatabaseType.Access2010;
                        }
                        else
                        {
                            ConnectionSetting.CurrentDatabaseType = DatabaseType.Access;
                        }

                    }
                    else if (fmDBType.rdoExpress.Checked)
                    {
                        // The chosen path is split at its last backslash. For D:\Data\school.mdf
                        // the path becomes D:\Data and the data file name becomes school.mdf.
                        ConnectionSetting.SQLExpressPath = fmSQLExpress.txtFilePath.Text.Substring(0, fmSQLExpress.txtFilePath.Text.LastIndexOf("\\"));
                        ConnectionSetting.SQLExpressDataFileName = fmSQLExpress.txtFilePath.Text.Substring(fmSQLExpress.txtFilePath.Text.LastIndexOf("\\") + 1);
                        // The log name is derived the same way as on the SqlExpress page, so
                        // D:\Data\school.mdf expects school_log.ldf beside it.
                        ConnectionSetting.SQLExpressLogFileName = ConnectionSetting.SQLExpressDataFileName.ToLower().Replace(".mdf", "_log.ldf");

                        ConnectionSetting.CurrentDatabaseType = DatabaseType.SQLExpress;
                    }
                    else if (fmDBType.rdoSqlServer.Checked)
                    {
                        // The first entry of the page's list becomes SQLServerDatabaseName, and
                        // the whole list replaces Databases.
                        ConnectionSetting.Databases.Clear();
                        ConnectionSetting.SQLServerName = fmSQLServer.txtServer.Text.Trim();
                        ConnectionSetting.SQLServerDatabaseName = fmSQLServerDB.GetDatabases()[0];
                        ConnectionSetting.SQLServerUsername = fmSQLServer.txtUser.Text.Trim();
                        ConnectionSetting.SQLServerPassword = fmSQLServer.txtPassword.Text;
                        ConnectionSetting.Databases = fmSQLServerDB.GetDatabases();
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.SqlServer;

                    }

                    // This is a separate if, not part of the chain above. It is reached whenever
                    // SqLite is checked in single mode, and its type assignment comes last.
                    if (fmDBType.rdoSqLite.Checked)
                    {
                        ConnectionSetting.SqLiteFileName = fmSqLite.txtFilePath.Text;
                        ConnectionSetting.SqLitePassword = fmSqLite.txtSqLitePassword.Text;
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.SqLite;
                    }
                }
                else //Multiple
                {
                    ConnectionSetting.IsSingleSchool = false;

                    // fmFolder stays null when the Folder page was never shown in this run, for
                    // example on the SQL Server path. In that case the folder settings for
                    // Express, Access and SqLite are cleared instead.
                    if (fmFolder != null)
                    {
                        if (fmDBType.rdoExpress.Checked)
                        {
                            // In multiple mode, SqlExpress stores the folder in SQLExpressPath,
                            // while Access and SqLite store it in DatabasesFolder.
                            ConnectionSetting.SQLExpressPath = fmFolder.txtDatabasesFolder.Text.Trim();
                        }
                        else if (fmDBType.rdoAccess.Checked || fmDBType.rdoSqLite.Checked)
                        {
                            ConnectionSetting.DatabasesFolder = fmFolder.txtDatabasesFolder.Text.Trim();
                        }
                    }
                    else
                    {
                        if (fmDBType.rdoExpress.Checked)
                        {
                            ConnectionSetting.SQLExpressPath = "";
                        }
                        else if (fmDBType.rdoAccess.Checked || fmDBType.rdoSqLite.Checked)
                        {
                            ConnectionSetting.DatabasesFolder = "";
                        }
                    }

                    if (fmDBType.rdoAccess.Checked)
                    {
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.Access;
                    }
                    else if (fmDBType.rdoExpress.Checked)
                    {
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.SQLExpress;
                    }
                    else if (fmDBType.rdoSqlServer.Checked)
                    {
                        ConnectionSetting.Databases.Clear();
                        ConnectionSetting.SQLServerName = fmSQLServer.txtServer.Text.Trim();
                        ConnectionSetting.SQLServerDatabaseName = "";

                        // In multiple mode the database name stays empty when the page returned no
                        // databases. The first entry is used otherwise.
                        if (fmSQLServerDB.GetDatabases().Count > 0)
                        {
                            ConnectionSetting.SQLServerDatabaseName = fmSQLServerDB.GetDatabases()[0];
                        }

                        ConnectionSetting.SQLServerUsername = fmSQLServer.txtUser.Text.Trim();
                        ConnectionSetting.SQLServerPassword = fmSQLServer.txtPassword.Text;
                        ConnectionSetting.Databases = fmSQLServerDB.GetDatabases();
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.SqlServer;
                    }
                    else if (fmDBType.rdoSqLite.Checked)
                    {
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.SqLite;
                    }

                }

                // The values written into ConnectionSetting above are persisted only on success. A
                // cancelled wizard saves nothing.
                Commons.ConnectionManager cnnMan = new ConnectionManager();
                cnnMan.SaveSetting();
            }
            return RetVal;
        }

        /// <summary>
        /// With no connection file, the wizard runs as a new setup. With a file, the settings are
        /// loaded and tested. A passing test returns true without any UI, and a failing one reruns
        /// the wizard with IsNew false, which skips default-file preparation.
        /// </summary>
        public bool CheckDatabaseSetting()
        {
            if (!System.IO.File.Exists(Commons.Functions.DatabaseConnectionFileName))
            {
                return this.RunWizard(true);
            }
            else
            {
                Commons.ConnectionManager cnnMan = new ConnectionManager();
                cnnMan.LoadSetting();
                if (cnnMan.TestConnection())
                {
                    return true;
                }
                else
                {
                    return this.RunWizard(false);

                }
            }
        }

        /// <summary>
        /// A blank or whitespace-only user selects Windows integrated security, and any other user
        /// selects SQL login with the given password. Both forms target master. The values are
        /// concatenated as given. For server ".\SQL", user "sa" and password "x", the second form
        /// gives Data Source=.\SQL;Initial Catalog=master;Persist Security Info=True;User
        /// ID=sa;Password=x.
        /// </summary>
        public string getConnectionString(string server, string user, string pass)
        {
            if (user.Trim().Equals(""))//یوزر سروری که برای اتصال ویندوز شخصی ارائه گرددBuit In
            {
                return "Data Source=" + server + ";Initial Catalog=master;Integrated Security=SSPI;";
            }
            return "Data Source=" + server + ";Initial Catalog=master;Persist Security Info=True;User ID=" + user + ";Password=" + pass;
        }

        /// <summary>
        /// Returns true only if the query against master's sysdatabases finds at least one row with
        /// the given name. Any exception, from connecting or from filling, ends in false without a
        /// message.
        /// </summary>
        public bool ExistSqlServerDatabase(string dbname, string server, string user, string pass)
        {
            // The progress dialog is given 2 as its first argument and is advanced once before the
            // work starts.
            Commons.Forms.frmProgress frmPro = Commons.Forms.frmProgress.ShowProgress(2, "بررسی وجود دیتابیس در سرور...");
            frmPro.Increase();

            try
            {
                string providerString = getConnectionString(server, user, pass);

                System.Data.SqlClient.SqlConnection Connection = new System.Data.SqlClient.SqlConnection();
                Connection.ConnectionString = providerString;
                Connection.Open();

                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("select * from sysdatabases where [name]=@name", Connection);
                // A null dbname is sent as DBNull. The comparison then matches no row, so the
                // result is false.
                cmd.Parameters.AddWithValue("@name", (object)dbname ?? DBNull.Value);
                System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmd);
                System.Data.DataSet ds = new System.Data.DataSet();
                try
                {
                    da.Fill(ds);
                    da.Dispose();

                    cmd.Dispose();

                    System.Data.DataTable dt = ds.Tables[0];


                    if (dt.Rows.Count >= 1)
                    {
                        // The connection and progress dialog are closed here before the early
                        // return. The lines after the try blocks handle the not-found path.
                        Connection.Close();
                        frmPro.Close();
                        return true;

                    }
                }
                catch
                {
                }

                Connection.Close();
            }
            catch
            {
            }

            frmPro.Close();

            return false;
        }

        /// <summary>
        /// Attaches an existing pair of files from path. For path D:\Data and dbname School, these
        /// are D:\Data\School.mdf and D:\Data\School_log.ldf. Any exception is swallowed and the
        /// method returns false without showing a message.
        /// </summary>
        public bool AttachSqlServerDatabase(string path, string dbname, string server, string user, string pass)
        {
            Commons.Forms.frmProgress frmPro = Commons.Forms.frmProgress.ShowProgress(4, "در حال افزودن دیتابیس به سرور...");
            frmPro.Increase();

            string dataFileName = path + "\\" + dbname + ".mdf";
            string logFileName = path + "\\" + dbname + "_log.ldf";

            frmPro.Increase();

            try
            {
                // sp_attach_db takes the database name followed by its files. The log file is
                // added as a second file parameter.
                string AttachString = "exec sys.sp_attach_db @dbname, @filename1";

                if (!logFileName.Equals(""))
                {
                    AttachString = AttachString + ", @filename2";
                }


                // The connection is opened through getConnectionString, so the same rule of
                // integrated security or SQL login applies.
                string providerString = getConnectionString(server, user, pass);
                providerString=providerString.Replace(dbname,"master");

                System.Data.SqlClient.SqlConnection Connection = new System.Data.SqlClient.SqlConnection();
                Connection.ConnectionString = providerString;
                Connection.Open();


                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(AttachString, Connection);
                cmd.Parameters.AddWithValue("@dbname", dbname);
                cmd.Parameters.AddWithValue("@filename1", dataFileName);
                if (!logFileName.Equals(""))
                {
                    cmd.Parameters.AddWithValue("@filename2", logFileName);
                }
                // ExecuteNonQuery throws when the server rejects the attach, for example when the
                // name is already attached or the files are missing. The catch below turns this
                // into false.
                cmd.ExecuteNonQuery();


                Connection.Close();

                frmPro.Close();

                return true;
            }
            catch
            {
            }

            frmPro.Close();
            return false;

        }

        /// <summary>
        /// Copies the default SQL Server template into InstallPath\Data_SqlServer, renamed after
        /// dbname, and then attaches it. Existing copies are overwritten, because Copy is called
        /// with true. Each failing step closes the progress dialog, shows the exception message and
        /// returns false, so later steps never run.
        /// </summary>
        public bool AttachSqlServerDatabase(string dbname, string server, string user, string pass)
        {
            // This single rule is applied to both source files and both copies before the attach
            // is tried. It is granted to services alone (SQL Server runs as one), not to every user.
            System.Security.AccessControl.FileSystemAccessRule fsRule = new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.ServiceSid, null), System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);

            Commons.Forms.frmProgress frmPro = Commons.Forms.frmProgress.ShowProgress(4, "در حال افزودن دیتابیس به سرور...");

            // The target folder is created on first use. CreateDirectory is skipped when it
            // already exists.
            string path = Commons.Functions.InstallPath + "\\Data_SqlServer";

            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            frmPro.Increase();

            string dataFileName = path + "\\" + dbname + ".mdf";
            string logFileName = path + "\\" + dbname + "_log.ldf";

            // The template's .mdf path is the source for the first copy. Its "_log.ldf" variant,
            // derived below, is the source for the second.
            string sourceDataFile = Commons.Functions.SqlServerDefaultFile;

            //COPY MDF
            try
            {
                // The read-modify-write on the ACL is needed because SetAccessRule only changes
                // the FileSecurity object. The change reaches the file only through
                // SetAccessControl.
                System.Security.AccessControl.FileSecurity fileSecurity = System.IO.File.GetAccessControl(sourceDataFile);
                fileSecurity.SetAccessRule(fsRule);
                System.IO.File.SetAccessControl(sourceDataFile, fileSecurity);
                System.IO.File.Copy(sourceDataFile, dataFileName, true);
            }
            catch (Exception exc)
            {
                frmPro.Close();
                Commons.FarsiMSG.Show(exc.Message);
                return false;
            }

            frmPro.Increase();

            //COPY LDF
            sourceDataFile = sourceDataFile.Replace(".mdf", "_log.ldf");


            try
            {
                System.Security.AccessControl.FileSecurity fileSecurity = System.IO.File.GetAccessControl(sourceDataFile);
                fileSecurity.SetAccessRule(fsRule);
                System.IO.File.SetAccessControl(sourceDataFile, fileSecurity);
                System.IO.File.Copy(sourceDataFile, logFileName, true);
            }
            catch (Exception exc)
            {
                frmPro.Close();
                Commons.FarsiMSG.Show(exc.Message);
                return false;
            }


            try
            {
                // The rule is also set on the copies themselves. It is not assumed that the access
                // set on the sources carries over to the copied files.
                System.Security.AccessControl.FileSecurity fileSecurity = System.IO.File.GetAccessControl(dataFileName);
                fileSecurity.SetAccessRule(fsRule);
                System.IO.File.SetAccessControl(dataFileName, fileSecurity);
            }
            catch (Exception exc)
            {
                frmPro.Close();
                Commons.FarsiMSG.Show(exc.Message);
                return false;
            }


            try
            {
                System.Security.AccessControl.FileSecurity fileSecurity = System.IO.File.GetAccessControl(logFileName);
                fileSecurity.SetAccessRule(fsRule);
                System.IO.File.SetAccessControl(logFileName, fileSecurity);
            }
            catch (Exception exc)
            {
                frmPro.Close();
                Commons.FarsiMSG.Show(exc.Message);
                return false;
            }

            // The progress dialog is advanced after setup and again after the copies and ACLs are
            // done. The attach is the last step shown.
            frmPro.Increase();

            try
            {
                // The attach statement is built the same way as in the path overload, naming the
                // data file first and the log second.
                string AttachString = "exec sys.sp_attach_db @dbname, @filename1";

                if (!logFileName.Equals(""))
                {
                    AttachString = AttachString + ", @filename2";
                }


                string providerString = getConnectionString(server, user, pass);
                providerString   = providerString.Replace(dbname,"master");

                System.Data.SqlClient.SqlConnection Connection = new System.Data.SqlClient.SqlConnection();
                Connection.ConnectionString = providerString;
                Connection.Open();


                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(AttachString, Connection);
                cmd.Parameters.AddWithValue("@dbname", dbname);
                cmd.Parameters.AddWithValue("@filename1", dataFileName);
                if (!logFileName.Equals(""))
                {
                    cmd.Parameters.AddWithValue("@filename2", logFileName);
                }
                // Unlike the path overload, a failed attach here shows the exception message
                // before returning false.
                cmd.ExecuteNonQuery();


                Connection.Close();

                frmPro.Close();

                return true;
            }
            catch (Exception exc)
            {
                Commons.FarsiMSG.Show(exc.Message);
            }

            frmPro.Close();
            return false;
        }
    }


}
