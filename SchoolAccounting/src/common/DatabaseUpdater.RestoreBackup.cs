/*
 * Restores a school's accounting data from a folder of packed .bak files into the current
 * database. RestoreBackup checks the folder, the BackupSetting and BackupTablesName files and
 * every table file. RepairBackupDataset then rewrites older files in place so they carry the
 * columns the current tables expect. For a new school, PrepareDatabase first creates or attaches
 * the database. The listed tables are cleared in reverse list order and refilled in list order by
 * SqlBulkCopy, with each table's chunk files (TableName1.bak, TableName2.bak, ...) appended to its
 * main file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Commons;
using Commons.Forms;

namespace common
{
    partial class DatabaseUpdater
    {
        /// <summary>
        /// Set by RestoreBackup from its argument before any other step of the restore runs.
        /// </summary>
        public bool IsNewSchool = false;
        private int MaxRowsPerTable = 120000;

        /// <summary>
        /// Adds columns that a packed Setting backup lacks and fills them in the existing rows. The
        /// table list must hold a Setting row, or nothing is done. Whether a column is absent is
        /// decided from the main Setting.bak alone. Each added column is written back to disk at
        /// once, so a second run finds it present and skips it.
        /// </summary>
        public void SettingBackupRepair(string path, long orgId)
        {
            string FieldName = "";
            string FieldType = "";

            string TableName = "Setting";
            // OtherFileCount is read from this list below; RepairBackupDataset adds that column to
            // older lists before it calls here.
            DataSet dsTables = DataPacker.UnpackData(System.IO.File.ReadAllBytes(path + "\\BackupTablesName.bak"));
            DataRow rowBackupFile = null;
            foreach (DataRow row in dsTables.Tables[0].Rows)
            {
                if (row["TableName"].ToString().Equals(TableName))
                {
                    rowBackupFile = row;
                    break;
                }
            }

            if (rowBackupFile == null)
                return;

            DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(path + "\\" + TableName + ".bak"));

            // These text columns are added with "-" in every existing row of the main file and of
            // each chunk file.
            List<string> lstFields = new List<string>();
            lstFields.Add("SmsStudentBill");
            lstFields.Add("SmsStudentDebtor");
            lstFields.Add("SmsStudentChequeToPass");
            lstFields.Add("SmsStudentChequeNotPass");
            lstFields.Add("SmsStudentChequePassed");
            lstFields.Add("SmsStudentShahrieGhest");
            lstFields.Add("SmsStudentShahrieGhestPassed");
            foreach (string field in lstFields)
            {
                FieldName = field;
                FieldType = "System.String";
                if (!ExistColumn(ds.Tables[TableName], FieldName))
                {
                    ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                    {
                        row[FieldName] = "-";
                    }

                    System.IO.File.WriteAllBytes(path + "\\" + TableName + ".bak", DataPacker.PackDataSet(ds));

                    // OtherFileCount counts the main file too. With 3, this reads Setting1.bak and
                    // Setting2.bak; with 1, the loop does not run and only the main file is
                    // changed.
                    for (int x = 1; x < Convert.ToInt32(rowBackupFile["OtherFileCount"].ToString()); x++)
                    {
                        string address = path + "\\" + TableName + x + ".bak";
                        // ds is replaced by each chunk here; the main file is read again after
                        // the loop, so later column checks and writes see the main file.
                        ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(address));
                        ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                        foreach (DataRow row in ds.Tables[TableName].Rows)
                        {
                            row[FieldName] = "-";
                        }

                        System.IO.File.WriteAllBytes(address, DataPacker.PackDataSet(ds));
                    }
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(path + "\\" + TableName + ".bak"));
                }
            }

            // The account id columns are Int64, and existing rows get 0 in the main file and every
            // chunk.
            lstFields.Clear();
            lstFields.Add("TarazEftetahieAccountId");
            lstFields.Add("TarazEkhtetamieAccountId");
            lstFields.Add("SoodZianSanavatiAccountId");
            foreach (string field in lstFields)
            {
                FieldName = field;
                FieldType = "System.Int64";
                if (!ExistColumn(ds.Tables[TableName], FieldName))
                {
                    ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                    {
                        row[FieldName] = 0;
                    }

                    System.IO.File.WriteAllBytes(path + "\\" + TableName + ".bak", DataPacker.PackDataSet(ds));


                    for (int x = 1; x < Convert.ToInt32(rowBackupFile["OtherFileCount"].ToString()); x++)
                    {
                        string address = path + "\\" + TableName + x + ".bak";
                        ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(address));
                        ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                        foreach (DataRow row in ds.Tables[TableName].Rows)
                        {
                            row[FieldName] = 0;
                        }

                        System.IO.File.WriteAllBytes(address, DataPacker.PackDataSet(ds));
                    }
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(path + "\\" + TableName + ".bak"));
                }
            }

            // Existing rows get the fixed value 13920531 in the main file and every chunk.
            FieldName = "LastUpdateDate";
            FieldType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], FieldName))
            {
                ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                {
                    row[FieldName] = 13920531;
                }

                System.IO.File.WriteAllBytes(path + "\\" + TableName + ".bak", DataPacker.PackDataSet(ds));


                for (int x = 1; x < Convert.ToInt32(rowBackupFile["OtherFileCount"].ToString()); x++)
                {
                    string address = path + "\\" + TableName + x + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(address));
                    ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                    {
                        row[FieldName] = 13920531;
                    }

                    System.IO.File.WriteAllBytes(address, DataPacker.PackDataSet(ds));
                }
                ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(path + "\\" + TableName + ".bak"));
            }




            FieldName = "LastUpdateCertificate";
            FieldType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], FieldName))
            {
                // The hash is computed once from the organisation id passed in, so every row in
                // every Setting file gets the same value.
                string uniqueString = orgId + "HASH_SALT_PLACEHOLDER";
                long orgHashId = Functions.GetHashId2(uniqueString);
                ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                {
                    row[FieldName] = orgHashId;
                }

                System.IO.File.WriteAllBytes(path + "\\" + TableName + ".bak", DataPacker.PackDataSet(ds));


                for (int x = 1; x < Convert.ToInt32(rowBackupFile["OtherFileCount"].ToString()); x++)
                {
                    string address = path + "\\" + TableName + x + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(address));
                    ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                    {
                        row[FieldName] = orgHashId;
                    }

                    System.IO.File.WriteAllBytes(address, DataPacker.PackDataSet(ds));
                }
                ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(path + "\\" + TableName + ".bak"));
            }


            // Existing rows get 1, and the main Setting.bak is saved with the new column.
            FieldName = "AccountingType";
            FieldType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], FieldName))
            {
                ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                {
                    row[FieldName] = 1;
                }

                System.IO.File.WriteAllBytes(path + "\\" + TableName + ".bak", DataPacker.PackDataSet(ds));

            }




            // Existing rows get -20, and the main Setting.bak is saved with the new column.
            FieldName = "StudentBestankaranAccountId";
            FieldType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], FieldName))
            {
                ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                {
                    row[FieldName] = -20;
                }

                System.IO.File.WriteAllBytes(path + "\\" + TableName + ".bak", DataPacker.PackDataSet(ds));

            }





        }

        /// <summary>
        /// Adds the Int64 column EduYearId, set to 1391 in existing rows, to each listed table that
        /// lacks it. Files are found by probing the disk rather than by OtherFileCount. Each file
        /// is checked on its own, so files already holding the column are left untouched, and an
        /// absent main file is passed over.
        /// </summary>
        public void EduYearBackupRepair(string Path)
        {
            string FieldName = "EduYearId";
            string FieldType = "System.Int64";
            string TableName = "Setting";
            List<string> lstFields = new List<string>();
            lstFields.Clear();
            lstFields.Add("Doreh");
            lstFields.Add("StudentCheques");
            lstFields.Add("StudentShahrieReturnBack");
            lstFields.Add("StudentShahriePaymented");
            lstFields.Add("StudentShahrieAghsat");
            foreach (string field in lstFields)
            {
                TableName = field;
                // The main file and then its chunk files (TableName1.bak, TableName2.bak, ...) are
                // repaired alike, so that the rows of all of them keep one column order.
                for (int x = 0; x == 0 || System.IO.File.Exists(Path + "\\" + TableName + x + ".bak"); x++)
                {
                    // With x at 0 this is Doreh.bak, and with x at 2 it is Doreh2.bak. The loop
                    // stops at the first absent number, so with Doreh1 and Doreh2 present and
                    // Doreh3 absent it handles three files.
                    string address = Path + "\\" + TableName + (x == 0 ? "" : x.ToString()) + ".bak";
                    if (!System.IO.File.Exists(address))
                        continue;

                    DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(address));
                    if (!ExistColumn(ds.Tables[0], FieldName))
                    {
                        ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            row[FieldName] = 1391;
                        }

                        System.IO.File.WriteAllBytes(address, DataPacker.PackDataSet(ds));
                    }
                }
            }
            // These tables also get EduYearId, and in the same step they lose FiscalYearId.
            lstFields.Clear();
            lstFields.Add("LevelShahrie");
            lstFields.Add("OtherShahrieFiscalYear");
            lstFields.Add("RebateFiscalYear");
            lstFields.Add("StudentShahrieInFuture");
            lstFields.Add("StudentOtherShahrie");
            lstFields.Add("StudentRebates");
            lstFields.Add("StudentFiscalYears");
            foreach (string field in lstFields)
            {
                TableName = field;
                // The main file and then its chunk files (TableName1.bak, TableName2.bak, ...) are
                // repaired alike, so that the rows of all of them keep one column order.
                for (int x = 0; x == 0 || System.IO.File.Exists(Path + "\\" + TableName + x + ".bak"); x++)
                {
                    string address = Path + "\\" + TableName + (x == 0 ? "" : x.ToString()) + ".bak";
                    if (!System.IO.File.Exists(address))
                        continue;
                    DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(address));
                    if (!ExistColumn(ds.Tables[0], FieldName))
                    {
                        ds.Tables[TableName].Columns.Add(FieldName, System.Type.GetType(FieldType));
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            row[FieldName] = 1391;
                        }
                        // This runs only when EduYearId was just added, so a file is converted
                        // once. A file lacking EduYearId must still hold FiscalYearId, because
                        // Remove throws for a column that is not there.
                        ds.Tables[0].Columns.Remove("FiscalYearId");
                        System.IO.File.WriteAllBytes(address, DataPacker.PackDataSet(ds));
                    }
                }
            }



        }


        /// <summary>
        /// Clears every row of the Smses backup, in the main file and its chunks, when the main
        /// file lacks StudentId or Melicode. The column layout is kept and only the data is
        /// dropped. Without a Smses entry in the table list, nothing is done.
        /// </summary>
        public void SmsesBackupRepair(string Path)
        {
            string FieldName = "";
            string FieldType = "";
            string TableName = "Smses";
            DataSet dsTables = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            DataRow rowBackupFile = null;
            foreach (DataRow row in dsTables.Tables[0].Rows)
            {
                if (row["TableName"].ToString().Equals(TableName))
                {
                    rowBackupFile = row;
                    break;
                }
            }

            if (rowBackupFile == null)
                return;

            DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + TableName + ".bak"));


            FieldName = "StudentId";
            if (!ExistColumn(ds.Tables[TableName], FieldName))
            {
                // Rows.Clear keeps the columns, so the emptied file still unpacks to a table of
                // the same shape.
                ds.Tables[TableName].Rows.Clear();
                System.IO.File.WriteAllBytes(Path + "\\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int x = 1; x < Convert.ToInt32(rowBackupFile["OtherFileCount"].ToString()); x++)
                {
                    string address = Path + "\\" + TableName + x + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(address));
                    ds.Tables[TableName].Rows.Clear();

                    System.IO.File.WriteAllBytes(address, DataPacker.PackDataSet(ds));
                }
            }


            FieldName = "Melicode";
            if (!ExistColumn(ds.Tables[TableName], FieldName))
            {
                ds.Tables[TableName].Rows.Clear();
                System.IO.File.WriteAllBytes(Path + "\\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int x = 1; x < Convert.ToInt32(rowBackupFile["OtherFileCount"].ToString()); x++)
                {
                    string address = Path + "\\" + TableName + x + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(address));
                    ds.Tables[TableName].Rows.Clear();

                    System.IO.File.WriteAllBytes(address, DataPacker.PackDataSet(ds));
                }
            }


        }

        /// <summary>
        /// Brings an older backup folder up to date before its tables are loaded. The files are
        /// rewritten on disk, so a restore changes the backup folder itself.
        /// </summary>
        public void RepairBackupDataset(string Path, long orgId)
        {
            // An older table list has no OtherFileCount: each of its tables is in one file, and the
            // list gets that count so the repairs below can read it.
            DataSet dsTables = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            if (!dsTables.Tables[0].Columns.Contains("OtherFileCount"))
            {
                DataColumn otherFileCount = new DataColumn("OtherFileCount");
                // A DataColumn created without a type holds strings. The default "1" fills the
                // existing rows, which means each table has its main file only, and the chunk
                // loops in the repairs run zero times.
                otherFileCount.DefaultValue = "1";
                dsTables.Tables[0].Columns.Add(otherFileCount);
                System.IO.File.WriteAllBytes(Path + "\\BackupTablesName.bak", DataPacker.PackDataSet(dsTables));
            }
            // The repairs run after the table list is saved, because SettingBackupRepair and
            // SmsesBackupRepair read OtherFileCount back from disk.
            this.AccountBackupRepair(Path);
            this.OrgBackupRepair(Path);
            this.StudentShahriePaymentedBackupRepair(Path);
            this.VamsBackupRepair(Path);
            this.StudentChequesBackupRepair(Path);
            this.StudentBackupRepair(Path);
            this.StudentShahrieAghsatBackupRepair(Path);
            this.BestankaranChequesBackupRepair(Path);
            this.EmployeesBackupRepair(Path);
            this.EblaghBackupRepair(Path);
            this.DorehBackupRepair(Path);
            this.LevelShahrieBackupRepair(Path);
            this.ParentJobsBackupRepair(Path);
            this.BankCoveragesBackupRepair(Path);
            this.InsuranceVarizBackupRepair(Path);
            this.EmployeeSalaryPaymentedBackupRepair(Path);
            this.StudentPaymentsBackupRepair(Path);
            this.SettingBackupRepair(Path, orgId);
            this.EduYearBackupRepair(Path);
            this.SmsesBackupRepair(Path);
        }

        /// <summary>
        /// Creates or attaches the database named after orgId when the settings hold no file or
        /// database name yet, and saves the new settings. It returns false with ErrorMsg set when
        /// the database cannot be reached or attached. In every other case, including a database
        /// type not handled here or a name already set, it returns true.
        /// </summary>
        public bool PrepareDatabase(string orgId, ref string  ErrorMsg)
        {
            //در پايگاه داده مشترک مراحل ايجاد فايل ديتابيس انجام نمي شود
            if (ConnectionSetting.IsSingleSchool)
                return true;

            string FileName;
            ConnectionManager cManager;
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                if (ConnectionSetting.AccessFileName.Equals(""))
                {
                    FileName = ConnectionSetting.DatabasesFolder + "\\" + orgId + ".mdb";
                    // The template is copied over any existing file of that name, because the
                    // overwrite argument is true.
                    System.IO.File.Copy(Functions.InstallPath + "\\accountingTemp.mdb", FileName, true);
                    cManager = new ConnectionManager();
                    // The type is set to Access before the first test even when Access2010 was
                    // selected, so the .mdb format is always tried first.
                    ConnectionSetting.CurrentDatabaseType = DatabaseType.Access;
                    ConnectionSetting.AccessPassword = "ACCESS_PASSWORD_PLACEHOLDER";
                    ConnectionSetting.AccessFileName = FileName;
                    cManager.SaveSetting();

                    bool tt = false;
                    // An exception from the test counts as a failed connection and leaves tt
                    // false.
                    try
                    {
                        tt = cManager.TestDBConnection();
                    }
                    catch
                    {

                    }

                    if (!tt)
                    {
                        // The .mdb copy is deleted before the .accdb template is tried under the
                        // same org id.
                        System.IO.File.Delete(FileName);
                        FileName = ConnectionSetting.DatabasesFolder + "\\" + orgId + ".accdb";
                        System.IO.File.Copy(Functions.InstallPath + "\\accountingTemp.accdb", FileName, true);
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.Access2010;
                        ConnectionSetting.AccessFileName = FileName;
                        cManager.SaveSetting();
                        try
                        {
                            tt = cManager.TestDBConnection();
                        }
                        catch
                        {
                        }
                        // ErrorMsg is assigned whether or not the second test passes;
                        // RestoreBackup reads it only after a false return.
                        ErrorMsg = "امکان اتصال به اکسس 2010 وجود ندارد";
                        if (!tt)
                            return false;

                    }
                }
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
            {

                if (ConnectionSetting.SQLExpressDataFileName.Equals(""))
                {
                    string FileName2 = ConnectionSetting.SQLExpressPath + "\\" + orgId + ".mdf";
                    string FileName3 = ConnectionSetting.SQLExpressPath + "\\" + orgId + "_log.ldf";
                    System.IO.File.Copy(Functions.InstallPath + "\\accountingTemp.mdf", FileName2, true);
                    System.IO.File.Copy(Functions.InstallPath + "\\accountingTemp_log.ldf", FileName3, true);
                    cManager = new ConnectionManager();
                    // Only the file names are stored, e.g. 42.mdf from a path ending in \42.mdf;
                    // the folder comes from SQLExpressPath.
                    ConnectionSetting.SQLExpressDataFileName = FileName2.Substring(FileName2.LastIndexOf("\\") + 1);
                    ConnectionSetting.SQLExpressLogFileName = FileName3.Substring(FileName3.LastIndexOf("\\") + 1);
                    cManager.SaveSetting();
                }
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
            {
                if (ConnectionSetting.SQLServerDatabaseName.Equals(""))
                {
                    // The new database takes orgId as its name and uses the server name and
                    // credentials from the saved settings.
                    ConnectionSettingWizard wizard = new ConnectionSettingWizard();
                    if (wizard.AttachSqlServerDatabase(orgId, ConnectionSetting.SQLServerName
                        , ConnectionSetting.SQLServerUsername, ConnectionSetting.SQLServerPassword))
                    {
                        ConnectionSetting.SQLServerDatabaseName = orgId;
                        cManager = new ConnectionManager();
                        // The settings may hold no database list yet, so one is created before the
                        // new name is added.
                        if (ConnectionSetting.Databases == null)
                            ConnectionSetting.Databases = new List<string>();
                        ConnectionSetting.Databases.Add(orgId);
                        cManager.SaveSetting();
                        return true;
                    }
                    else
                    {
                        ErrorMsg = "امکان افزودن ديتابيس جديد وجود ندارد";
                        return false;
                    }
                }
            }



            return true;
        }





        /// <summary>
        /// اضافه کردن اطلاعات موجود در جدول در يک جدول
        /// </summary>
        /// <param name="dtSource"></param>
        /// <param name="dtDistination"></param>
        private void AddTableToTable(DataTable dtSource, ref DataTable dtDistination)
        {
            // Values are copied by position from ItemArray, so both tables need the same column
            // order. A source row with more values than the destination has columns makes Rows.Add
            // throw, and a row with fewer values leaves the remaining columns at their defaults.
            foreach (DataRow row in dtSource.Rows)
            {
                dtDistination.Rows.Add(row.ItemArray);
            }
        }

        /// <summary>
        /// Brackets the name for T-SQL and doubles any closing bracket, so a]b becomes [a]]b].
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            return "[" + tableName.Replace("]", "]]") + "]";
        }









        /// <summary>
        /// فراخوانی توسط فرم دیتابیس
        /// </summary>
        /// <param name="IsNewSchool"></param>
        /// <param name="Path"></param>
        /// <param name="pgs"></param>
        /// <returns></returns>
        public bool RestoreBackup(bool IsNewSchool, string Path, ProgressBar pgs)
        {
            // Loads a backup folder into the current database and reports progress on pgs. Any
            // failed check or write ends in an exception; true is returned only after every listed
            // table has been written.
            this.IsNewSchool = IsNewSchool;
            pgs.Value = 0;

            if (!System.IO.Directory.Exists(Path))
                throw new Exception("چنین پوشه ای وجود ندارد:" + Path);

            if (!System.IO.File.Exists(Path + "\\BackupSetting.bak"))
                throw new Exception("چنین فایلی وجود ندارد:" + Path + "\\BackupSetting.bak");


            DataSet dsSetting = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupSetting.bak"));
            // The first row's SystemName is compared, so a backup made by another system is
            // refused before anything is changed.
            if (!dsSetting.Tables["BackupSetting"].Rows[0]["SystemName"].ToString().Equals(Functions.SystemName))
                throw new Exception("نسخه پشتیبان مربوط به صندوق نمی باشد");

            if (!System.IO.File.Exists(Path + "\\BackupTablesName.bak"))
                throw new Exception("چنین فایلی وجود ندارد:" + Path + "\\BackupTablesName.bak");

            DataSet dsTables = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            // Each table's main file must exist. Its chunk files are checked only when the list
            // has exactly two columns, the layout that carries OtherFileCount.
            foreach (DataRow row in dsTables.Tables[0].Rows)
            {
                if (!System.IO.File.Exists(Path + "\\" + row["TableName"].ToString() + ".bak"))
                    throw new Exception("چنین فایلی وجود ندارد:" + Path + "\\" + row["TableName"].ToString() + ".bak");


                if (dsTables.Tables[0].Columns.Count == 2) //********يعني اين فايل پشتيباني
                {
                    for (int x = 1; x < Convert.ToInt32(row["OtherFileCount"].ToString()); x++)
                    {
                        if (!System.IO.File.Exists(Path + "\\" + row["TableName"].ToString() + x + ".bak"))
                            throw new Exception("چنین فایلی وجود ندارد:" + Path + "\\" + row["TableName"].ToString() + x + ".bak");
                    }
                }
            }

            // org.bak must exist. Its first row's ID becomes the organisation id used for the
            // repairs, for a new database's name and for the currentOrgId setting.
            dsSetting = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\org.bak"));
            long orgId = Convert.ToInt64(dsSetting.Tables[0].Rows[0]["ID"].ToString());
            ZalroNex.Properties.Settings.Default.currentOrgId=orgId;

            // The repairs run before any table is cleared, so a folder that fails to repair leaves
            // the database's tables as they were.
            RepairBackupDataset(Path, orgId); //Recovery Invalid Data


            // For a new school, a database that cannot be prepared stops the restore with its message.
            if (IsNewSchool)
            {
                string ErrorMsg = "";
                if (!this.PrepareDatabase(orgId.ToString(), ref ErrorMsg))
                    throw new Exception(ErrorMsg);
                this.StartUpdate();
            }

            // The bar counts tables: once while clearing, and again after a reset while loading.
            pgs.Maximum = dsTables.Tables[0].Rows.Count;

            try
            {
                DBAccess db = DBAccess.GetDB();
                db.KeepConnection = true;
                ConnectionManager cManager = new ConnectionManager();
                string ConnectionString = cManager.GetConnectionString();
                // UseInternalTransaction puts each batch in its own transaction. With no BatchSize
                // set, a whole table is one batch, so a failed WriteToServer adds none of that
                // table's rows. The timeout is 200 seconds.
                System.Data.SqlClient.SqlBulkCopy bk = new System.Data.SqlClient.SqlBulkCopy(ConnectionString, System.Data.SqlClient.SqlBulkCopyOptions.UseInternalTransaction);
                bk.BulkCopyTimeout = 200;




                //پاک کردن قبلی ترتيب باز عکس روند هميشگي
                for (int x = dsTables.Tables[0].Rows.Count - 1; x >= 0; x--)
                {

                    pgs.Value += 1;

                    db.ShowException = true;
                    // DorehHours is skipped only in this clearing loop, so its restored rows are
                    // added to the rows it already holds.
                    DataRow row = dsTables.Tables[0].Rows[x];

                    //نباشد ضروري براي کار جاری 15 مهر97  چون جدول ساعات دروه اصلاح گردید روتین اصلاح ساعت دوره نمي خواهد اصلاح شود
                    if (row["TableName"].ToString().Equals("DorehHours"))
                        continue;

                    // TRUNCATE is tried first with error display off. SQL Server refuses it on a
                    // table referenced by a foreign key; DELETE is then run with display on, and
                    // its failure stops the restore with the table name.
                    try
                    {
                        db.ShowException = false;
                        db.RunSQL("TRUNCATE TABLE " + QuoteTableName(row["TableName"].ToString()));
                        db.ShowException = true;
                    }
                    catch
                    {
                        db.ShowException = true;
                        try
                        {
                            db.RunSQL("DELETE FROM " + QuoteTableName(row["TableName"].ToString()));
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("خطا در حذف اطلاعات:" + row["TableName"].ToString() + "==\n" + ex.Message);
                        }

                    }
                }
                db.DisConnect();
                db.ResetDB();



                pgs.Value = 0;
                for (int x = 0; x < dsTables.Tables[0].Rows.Count; x++)
                {

                    pgs.Value += 1;
                    DataRow row = dsTables.Tables[0].Rows[x];
                    // The main file is unpacked into the reused dsSetting, and the table is looked
                    // up by its own name; a file without that table is skipped.
                    dsSetting = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + row["TableName"].ToString() + ".bak"));

                    bk.DestinationTableName = row["TableName"].ToString();
                    DataTable dtSource = dsSetting.Tables[row["TableName"].ToString()];
                    if (dtSource == null)
                        continue;

                    // Only the columns of the returned table are used, to map source names below.
                    db.TableName = row["TableName"].ToString();
                    //بازيافت ستونهای حاليت در دستيابي
                    DataTable dtDistination = db.LoadRecords();


                    //اگر فايلهايي داشته باشيم
                    if (dsTables.Tables[0].Columns.Count == 2)
                    {
                        // Chunk rows join the main table before anything is written, so each table
                        // is sent as one whole.
                        for (int xx = 1; xx < Convert.ToInt32(row["OtherFileCount"].ToString()); xx++)
                        {
                            dsSetting = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + row["TableName"].ToString() + xx + ".bak"));
                            AddTableToTable(dsSetting.Tables[0], ref dtSource);
                        }
                    }



                    // Mappings from the previous table are cleared first. A source column is
                    // mapped when a destination column has the same name ignoring case, e.g.
                    // studentid to StudentId, and unmatched source columns are not sent. If
                    // nothing matches, the list stays empty and SqlBulkCopy maps columns by
                    // position.
                    bk.ColumnMappings.Clear();
                    foreach (DataColumn column in dtSource.Columns)
                    {

                        foreach (DataColumn column2 in dtDistination.Columns)
                        {

                            if (column.ColumnName.ToLower().Equals(column2.ColumnName.ToLower()))
                            {
                                bk.ColumnMappings.Add(column.ColumnName, column2.ColumnName);
                            }
                        }
                    }
                    try
                    {
                        // The whole table is sent in one call first; the slice path below runs
                        // only when this call fails.
                        bk.WriteToServer(dtSource);
                    }
                    catch (Exception)
                    {

                        // A top-most progress window is shown and moved up by its own height, and
                        // the two DoEvents calls let it paint before the blocking writes.
                        frmProgress frm = new frmProgress();
                        frm.label1.Text = "در حال ثبت جدول " + bk.DestinationTableName;
                        frm.progressBar1.Value = 0;
                        frm.progressBar1.Maximum = dtSource.Rows.Count + 2;
                        frm.TopLevel = true;
                        frm.TopMost = true;

                        frm.Show();
                        frm.Top = frm.Top - frm.Height;
                        System.Windows.Forms.Application.DoEvents();
                        System.Windows.Forms.Application.DoEvents();

                        try
                        {
                            try
                            {
                                // The table is cleared again before its rows are sent in slices.
                                db.RunSQL("TRUNCATE TABLE " + QuoteTableName(row["TableName"].ToString()));
                            }
                            catch
                            {
                                try
                                {
                                    db.RunSQL("DELETE FROM " + QuoteTableName(row["TableName"].ToString()));
                                }
                                catch (Exception ex1)
                                {
                                    throw new Exception("خطا در ثبت اطلاعات:" + row["TableName"].ToString() + "==\n" + ex1.Message);
                                }

                            }

                            // An empty source sets the flag at once, so no slice is written.
                            bool FinishAllRows = false;
                            if (dtSource.Rows.Count == 0)
                                FinishAllRows = true;

                            // The indices are inclusive, so each slice holds up to 30000 rows. For
                            // example, 70000 rows go as 0-29999, 30000-59999 and 60000-69999,
                            // after which FirstRowIndex is 70000 and the loop ends.
                            int MaxRowInStep = 29999;
                            int FirstRowIndex = 0;
                            int LastRowIndex = FirstRowIndex + MaxRowInStep;
                            if (LastRowIndex >= dtSource.Rows.Count)
                                LastRowIndex = dtSource.Rows.Count - 1;

                            // The slice table copies the source's column names and types, so the
                            // name mappings set above still apply.
                            DataTable dtSource2 = new DataTable();
                            foreach (DataColumn c in dtSource.Columns)
                            {
                                dtSource2.Columns.Add(c.ColumnName, c.DataType);
                            }

                            while (!FinishAllRows)
                            {
                                dtSource2.Rows.Clear();
                                for (int i = FirstRowIndex; i <= LastRowIndex; i++)
                                {
                                    dtSource2.Rows.Add(dtSource.Rows[i].ItemArray);
                                }


                                bk.WriteToServer(dtSource2);

                                FirstRowIndex = LastRowIndex + 1;
                                LastRowIndex = FirstRowIndex + MaxRowInStep;
                                if (LastRowIndex >= dtSource.Rows.Count)
                                    LastRowIndex = dtSource.Rows.Count - 1;

                                if (FirstRowIndex >= dtSource.Rows.Count)
                                    FinishAllRows = true;

                                // FirstRowIndex never passes Rows.Count and the bar's maximum is
                                // Rows.Count + 2, so the value stays in range.
                                frm.progressBar1.Value = FirstRowIndex;
                            }



                            dtSource2.Dispose();
                            dtSource2 = null;




                            frm.Close();
                        }
                        catch (Exception ex1)
                        {
                            // The window is closed before the error is rethrown with the table
                            // name. Tables already written keep their rows, and later tables are
                            // not loaded.
                            frm.Close();
                            throw new Exception("خطا در ثبت اطلاعات:" + row["TableName"].ToString() + "==\n" + ex1.Message);
                        }

                    }


                    dtSource.Dispose();
                    dtSource = null;
                }

                return true;
            }
            catch (Exception ex)
            {

                // Every failure during clearing or loading reaches the caller as an exception.
                throw ex;
            }



        }


    }
}
