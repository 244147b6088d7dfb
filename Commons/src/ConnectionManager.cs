/*
 * Loads, saves and tests the database connection settings, all of which live in the static fields
 * of ConnectionSetting and are therefore shared by every ConnectionManager instance. LoadSetting
 * unpacks the settings file with DataPacker into those fields, falling back to defaults when it
 * cannot, and SaveSetting writes the fields back into the same file. GetConnectionString turns the
 * fields into a provider-specific connection string for the selected DatabaseType. The two test
 * methods build on it, either checking folders or opening and closing a real connection.
 * LoadSetting, or direct assignment of the fields, has to happen before strings are built;
 * otherwise the field initializers of ConnectionSetting apply.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace Commons
{
    /// <summary>
    /// کلاس آماده سازی و راه اندازی اتصال به دیتابیس موردنظر
    /// </summary>
    public class ConnectionManager
    {
        /// <summary>
        /// Path of the packed settings file, set once in the constructor and used by LoadSetting,
        /// SaveSetting and both tests, so a later change to Functions.DatabaseConnectionFileName is
        /// not seen by an existing instance.
        /// </summary>
        private string filename = "";
        /// <summary>
        /// سازنده کلاس
        /// </summary>
        public ConnectionManager()
        {
            filename = Functions.DatabaseConnectionFileName;
        }

        /// <summary>
        /// بارگیری تنظیمات اتصال از فایل تنظیمات
        /// </summary>
        /// <returns>نتیجه بارگیری</returns>
        public bool LoadSetting()
        {
            // Any exception that reaches the outer catch discards everything read so far and
            // applies the defaults in the catch block. Causes include a missing or unpackable
            // file, a missing connection table or row, or a missing required column.
            try
            {
                //بارگیری فایل تنظیمات اتصال از مسیر بدست آمده 
                DataSet Connection = DataPacker.UnpackData(File.ReadAllBytes(filename));
                //جدول تنظیمات ، که فقط دارای یک سطر است
                DataRow conSetting = Connection.Tables["connection"].Rows[0];
                //بارگیری تنظیمات
                try
                {
                    // Columns read inside their own try/catch may be absent from the file: the
                    // DataRow indexer throws for an unknown column name, and the catch supplies a
                    // default instead of failing the whole load. A flag is true only for the exact
                    // text "1"; a DBNull value turns into an empty string and so reads as false.
                    ConnectionSetting.IsSingleSchool = (conSetting["IsSingleSchool"].ToString().Equals("1"));
                }
                catch
                {
                    ConnectionSetting.IsSingleSchool = false;
                }
                try
                {
                    ConnectionSetting.DatabasesFolder = conSetting["DatabasesFolder"].ToString();
                }
                catch
                {
                    // The default folder is the Data subfolder of the install path, so install
                    // path X gives "X\Data".
                    ConnectionSetting.DatabasesFolder = Functions.InstallPath + "\\Data";
                }
                // These columns have no fallback of their own, so a file missing any one of them
                // makes the whole load fail and return false.
                ConnectionSetting.CanUseAccess = (conSetting["CanUseAccess"].ToString().Equals("1"));
                ConnectionSetting.CanUseSQLExpress = (conSetting["CanUseSQLExpress"].ToString().Equals("1"));
                ConnectionSetting.CanUseSQLServer = (conSetting["CanUseSQLServer"].ToString().Equals("1"));
                ConnectionSetting.AccessFileName = conSetting["AccessFileName"].ToString();
                ConnectionSetting.AccessPassword = conSetting["AccessPassword"].ToString();
                ConnectionSetting.SQLExpressPath = conSetting["SQLExpressPath"].ToString();
                ConnectionSetting.SQLExpressDataFileName = conSetting["SQLExpressDataFileName"].ToString();
                ConnectionSetting.SQLExpressLogFileName = conSetting["SQLExpressLogFileName"].ToString();
                ConnectionSetting.SQLServerName = conSetting["SQLServerName"].ToString();
                ConnectionSetting.SQLServerDatabaseName = conSetting["SQLServerDatabaseName"].ToString();
                ConnectionSetting.SQLServerUsername = conSetting["SQLServerUsername"].ToString();
                ConnectionSetting.SQLServerPassword = conSetting["SQLServerPassword"].ToString();
                try
                {
                    ConnectionSetting.SqLiteFileName = conSetting["SqLiteFileName"].ToString();
                    ConnectionSetting.SqLitePassword = conSetting["SqLitePassword"].ToString();
                }
                catch
                {
                    ConnectionSetting.SqLiteFileName = "";
                    ConnectionSetting.SqLitePassword = "";
                }
                try
                {
                    ConnectionSetting.CanUseSQLite = (conSetting["CanUseSQLite"].ToString().Equals("1"));
                }
                catch
                {
                    ConnectionSetting.CanUseSQLite = false;
                }
                try
                {
                    ConnectionSetting.SQLExpressInstance = conSetting["SQLExpressInstance"].ToString();
                }
                catch
                {
                    ConnectionSetting.SQLExpressInstance = @".\SQLEXPRESS";
                }
                // The stored text is parsed as an integer and cast directly to DatabaseType. An
                // empty value makes Convert.ToInt32 throw a FormatException, which lands in the
                // outer catch and resets everything.
                ConnectionSetting.CurrentDatabaseType = (DatabaseType)Convert.ToInt32(conSetting["CurrentDatabaseType"].ToString());
                // The list is cleared before refilling so repeated loads do not accumulate names.
                // If the Databases table is missing, the empty catch leaves the list empty and the
                // load still returns true.
                ConnectionSetting.Databases.Clear();
                try
                {
                    foreach (DataRow db in Connection.Tables["Databases"].Rows)
                    {
                        ConnectionSetting.Databases.Add(db["DatabaseName"].ToString());
                    }
                }
                catch
                {
                }
                return true;
            }
            catch (Exception)
            {
                // Defaults after a failed load: all three provider flags enabled, paths and
                // passwords empty, the default SQL Express instance name, and Access as the
                // selected type. FixConnection is not touched here.
                ConnectionSetting.IsSingleSchool = false;
                ConnectionSetting.DatabasesFolder = Functions.InstallPath + "\\Data";
                ConnectionSetting.CanUseAccess = true;
                ConnectionSetting.CanUseSQLExpress = true;
                ConnectionSetting.CanUseSQLServer = true;

                ConnectionSetting.AccessFileName = "";
                ConnectionSetting.AccessPassword = "";
                ConnectionSetting.SQLExpressPath = "";
                ConnectionSetting.SQLExpressDataFileName = "";
                ConnectionSetting.SQLExpressLogFileName = "";
                ConnectionSetting.SQLExpressInstance = @".\SQLEXPRESS";
                ConnectionSetting.SQLServerName = "";
                ConnectionSetting.SQLServerDatabaseName = "";
                ConnectionSetting.SQLServerUsername = "";
                ConnectionSetting.SQLServerPassword = "";
                ConnectionSetting.SqLiteFileName = "";
                ConnectionSetting.SqLitePassword = "";
                ConnectionSetting.CurrentDatabaseType = DatabaseType.Access;
                ConnectionSetting.Databases.Clear();
                return false;
            }
        }

        /// <summary>
        /// ذخیره تنظمات اتصال در فایل تنظیمات
        /// </summary>
        /// <returns>نتیجه ذخیره</returns>
        public bool SaveSetting()
        {
            // The dataset starts as null and stays null when the file is missing or cannot be
            // unpacked; the code below uses that null to decide to start a new dataset.
            DataSet SettingDataSet = null;

            if (File.Exists(filename))
            {
                try
                {
                    SettingDataSet = DataPacker.UnpackData(File.ReadAllBytes(filename));
                    // Only the connection and Databases tables are removed, so any other tables
                    // already in the file are kept and written back. If the connection table is
                    // missing, Remove throws before the Databases table is removed, and the catch
                    // keeps the dataset as unpacked.
                    SettingDataSet.Tables.Remove(SettingDataSet.Tables["connection"]);
                    SettingDataSet.Tables.Remove(SettingDataSet.Tables["Databases"]);
                }
                catch
                {
                }
            }
            DataRow con = null;
            bool IsNew = false;
            if (SettingDataSet == null)
            {
                SettingDataSet = new DataSet();
                IsNew = true;
            }
            else
            {
                // After the removal above the connection table is normally gone, so the indexer
                // returns null and accessing Rows throws. The catch then marks the row as new, and
                // the tables are rebuilt from the current static settings.
                try
                {
                    con = SettingDataSet.Tables["connection"].Rows[0];
                }
                catch
                {
                    IsNew = true;
                }
            }
            // Every column is stored as text: flags become "1" or "0" and the database type
            // becomes a digit, which is the form LoadSetting parses back.
            if (IsNew)
            {
                DataTable t = new DataTable("connection");
                t.Columns.Add("IsSingleSchool");
                t.Columns.Add("DatabasesFolder");
                t.Columns.Add("CanUseAccess");
                t.Columns.Add("CanUseSQLExpress");
                t.Columns.Add("CanUseSQLServer");
                t.Columns.Add("CanUseSQLite");
                t.Columns.Add("AccessFileName");
                t.Columns.Add("AccessPassword");
                t.Columns.Add("SQLExpressPath");
                t.Columns.Add("SQLExpressDataFileName");
                t.Columns.Add("SQLExpressLogFileName");
                t.Columns.Add("SQLExpressInstance");
                t.Columns.Add("SQLServerName");
                t.Columns.Add("SQLServerDatabaseName");
                t.Columns.Add("SQLServerUsername");
                t.Columns.Add("SQLServerPassword");
                t.Columns.Add("SqLiteFileName");
                t.Columns.Add("SqLitePassword");
                t.Columns.Add("CurrentDatabaseType");
                con = t.NewRow();
                t.Rows.Add(con);
                SettingDataSet.Tables.Add(t);
                DataTable t2 = new DataTable("Databases");
                t2.Columns.Add("DatabaseName");
                // Database names are copied only when the tables are rebuilt here, so this branch
                // is the only path by which the list reaches the file.
                foreach (string s in ConnectionSetting.Databases)
                {
                    DataRow r2 = t2.NewRow();
                    r2["DatabaseName"] = s;
                    t2.Rows.Add(r2);
                }
                SettingDataSet.Tables.Add(t2);
            }
            // A failure while filling the row, packing the dataset or writing the file returns
            // false; the static settings are left unchanged either way.
            try
            {
                //ذخیره تنظیمات تبدیل شده در سطر جدول تنظیمات
                con["IsSingleSchool"] = (ConnectionSetting.IsSingleSchool ? "1" : "0");
                con["CanUseAccess"] = (ConnectionSetting.CanUseAccess ? "1" : "0");
                con["CanUseSQLExpress"] = (ConnectionSetting.CanUseSQLExpress ? "1" : "0");
                con["CanUseSQLServer"] = (ConnectionSetting.CanUseSQLServer ? "1" : "0");
                con["CanUseSQLite"] = (ConnectionSetting.CanUseSQLite ? "1" : "0");
                con["DatabasesFolder"] = ConnectionSetting.DatabasesFolder;
                con["AccessFileName"] = ConnectionSetting.AccessFileName;
                con["AccessPassword"] = ConnectionSetting.AccessPassword;
                con["SQLExpressPath"] = ConnectionSetting.SQLExpressPath;
                con["SQLExpressDataFileName"] = ConnectionSetting.SQLExpressDataFileName;
                con["SQLExpressLogFileName"] = ConnectionSetting.SQLExpressLogFileName;
                con["SQLExpressInstance"] = ConnectionSetting.SQLExpressInstance;
                con["SQLServerName"] = ConnectionSetting.SQLServerName;
                con["SQLServerDatabaseName"] = ConnectionSetting.SQLServerDatabaseName;
                con["SQLServerUsername"] = ConnectionSetting.SQLServerUsername;
                con["SQLServerPassword"] = ConnectionSetting.SQLServerPassword;
                con["SqLiteFileName"] = ConnectionSetting.SqLiteFileName;
                con["SqLitePassword"] = ConnectionSetting.SqLitePassword;
                // Each DatabaseType maps to a fixed digit, from Access as 1 through SqLite as 5. A
                // type not listed here leaves the column with its earlier value, which for a
                // freshly built row is DBNull.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access)
                    con["CurrentDatabaseType"] = "1";
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
                    con["CurrentDatabaseType"] = "2";
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
                    con["CurrentDatabaseType"] = "3";
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    con["CurrentDatabaseType"] = "4";
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite)
                    con["CurrentDatabaseType"] = "5";

                //نوشتن مقادیر تنظیمات جدید در فایل تنظیمات
                File.WriteAllBytes(filename, DataPacker.PackDataSet(SettingDataSet));
                // The whole dataset is packed and overwrites the file, so the file then holds
                // exactly what this method built.
                return true;
            }
            catch
            { return false; }

        }

        /// <summary>
        /// بدست آوردن رشته پایگاه داده
        /// </summary>
        /// <returns>رشته پایگاه داده</returns>
        public string GetConnectionString()
        {
            // A non-empty FixConnection overrides every other setting and is returned as is,
            // whatever type is selected.
            if (!ConnectionSetting.FixConnection.Equals(""))
            {
                return ConnectionSetting.FixConnection;
            }
            // Each branch returns an empty string instead of throwing when a required setting is
            // blank or, for file-based databases, when the file does not exist; callers treat ""
            // as failure. A type with no branch also yields "".
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access)
            {
                string sConnection = "";

                //بررسی موجود بودن مسیر و فایل ماکروسافت اكسس
                if (ConnectionSetting.AccessFileName.Equals("")) return "";
                if (!File.Exists(ConnectionSetting.AccessFileName)) return "";


                // For example, AccessFileName "db.mdb" with password "p" gives
                // Provider=Microsoft.Jet.OLEDB.4.0;Data source= db.mdb;Jet OLEDB:Database
                // Password=p; and the password part is dropped when the password is empty.
                sConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Data source= " + ConnectionSetting.AccessFileName + ";";
                if (!ConnectionSetting.AccessPassword.Equals(""))
                {
                    sConnection += "Jet OLEDB:Database Password=" + ConnectionSetting.AccessPassword + ";";
                }
                return sConnection;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                string sConnection = "";
                //بررسی موجود بودن مسیر و فایل ماکروسافت اكسس
                if (ConnectionSetting.AccessFileName.Equals("")) return "";
                if (!File.Exists(ConnectionSetting.AccessFileName)) return "";

                // Same as the Access branch, but with the ACE 12.0 OLE DB provider and Persist
                // Security Info=False added; the password keyword stays the Jet OLEDB one.
                sConnection = "Provider=Microsoft.ACE.OLEDB.12.0;Data source= " + ConnectionSetting.AccessFileName + ";Persist Security Info=False;";
                if (!ConnectionSetting.AccessPassword.Equals(""))
                {
                    sConnection += "Jet OLEDB:Database Password=" + ConnectionSetting.AccessPassword + ";";
                }
                return sConnection;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
            {
                string sConnection = "";

                //بررسی موجود نبودن مسیر و فایل سرور اس کیو ال ایکسپرس
                if (ConnectionSetting.SQLExpressInstance.Equals("")) return "";
                if (ConnectionSetting.SQLExpressPath.Equals("")) return "";
                if (ConnectionSetting.SQLExpressDataFileName.Equals("")) return "";
                // Folder and file name are joined with a single backslash, so folder "D" and file
                // "school.mdf" give "D\school.mdf", and that file must exist.
                if (!File.Exists(ConnectionSetting.SQLExpressPath + "\\" + ConnectionSetting.SQLExpressDataFileName)) return "";


                // The file is attached through AttachDbFilename on the configured instance, using
                // Windows authentication, pooling off, a 200-second connect timeout and User
                // Instance=True.
                sConnection = "Data Source=" + ConnectionSetting.SQLExpressInstance + ";AttachDbFilename=" + ConnectionSetting.SQLExpressPath + "\\" + ConnectionSetting.SQLExpressDataFileName + ";Integrated Security=True;Pooling=False;Connect Timeout=200;User Instance=True";

                return sConnection;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
            {
                string sConnection = "";
                if (ConnectionSetting.SQLServerName.Equals("")) return "";
                if (ConnectionSetting.SQLServerDatabaseName.Equals("")) return "";

                // A blank user name selects Windows authentication (SSPI); otherwise SQL Server
                // authentication is used with the stored user name and password. Both forms turn
                // pooling off and use a 500-second connect timeout.
                if (ConnectionSetting.SQLServerUsername.Equals(""))
                {
                    sConnection = "Pooling=False;Connect Timeout=500;Data Source=" + ConnectionSetting.SQLServerName + ";Initial Catalog=" + ConnectionSetting.SQLServerDatabaseName + ";Persist Security Info=True;Integrated Security=SSPI";
                }
                else
                {
                    sConnection = "Pooling=False;Connect Timeout=500;Data Source=" + ConnectionSetting.SQLServerName + ";Initial Catalog=" + ConnectionSetting.SQLServerDatabaseName + ";Persist Security Info=True;User ID=" + ConnectionSetting.SQLServerUsername + ";Password=" + ConnectionSetting.SQLServerPassword;
                }
                return sConnection;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite)
            {
                string sConnection = "";
                if (ConnectionSetting.SqLiteFileName.Equals("")) return "";
                if (!File.Exists(ConnectionSetting.SqLiteFileName)) return "";

                // Builds a SQLite string for an existing file with Version=3 and New=False;
                // Password is appended only when one is set.
                sConnection = "Data source= " + ConnectionSetting.SqLiteFileName + ";Version=3;New=False;Compress=True;";
                if (!ConnectionSetting.SqLitePassword.Equals(""))
                {
                    sConnection += "Password=" + ConnectionSetting.SqLitePassword + ";";
                }
                return sConnection;
            }
            // Reached only when CurrentDatabaseType matches none of the branches above.
            return "";
        }

        /// <summary>
        /// Builds a second SQL Express connection string, which TestConnection tries when the first
        /// one fails to open. It names the instance with Server=, attaches the same file and adds
        /// an explicit Database name with Trusted_Connection, without User Instance. Its
        /// preconditions match the SQLExpress branch of GetConnectionString.
        /// </summary>
        public string GetConnectionStringWay2ForExpress()
        {
            string sConnection = "";
            if (ConnectionSetting.SQLExpressInstance.Equals("")) return "";
            if (ConnectionSetting.SQLExpressPath.Equals("")) return "";
            if (ConnectionSetting.SQLExpressDataFileName.Equals("")) return "";
            if (!File.Exists(ConnectionSetting.SQLExpressPath + "\\" + ConnectionSetting.SQLExpressDataFileName)) return "";

            string DatabaseName = ConnectionSetting.SQLExpressDataFileName;
            // The database name comes from the data file name: first the text after the last
            // backslash, then the text before the last dot, so "sub\school.mdf" gives "school.mdf"
            // and then "school". A name without a dot makes LastIndexOf return -1, and Substring
            // then throws.
            DatabaseName = DatabaseName.Substring(DatabaseName.LastIndexOf("\\") + 1);
            DatabaseName = DatabaseName.Substring(0, DatabaseName.LastIndexOf("."));
            sConnection = "Server=" + ConnectionSetting.SQLExpressInstance + ";AttachDbFilename=" + ConnectionSetting.SQLExpressPath + "\\" + ConnectionSetting.SQLExpressDataFileName + ";Database=" + DatabaseName + "; Trusted_Connection=Yes;";

            return sConnection;
        }

        /// <summary>
        /// تست اتصال به پایگاه داده
        /// </summary>
        /// <returns>نتیجه تست اتصال</returns>
        public bool TestConnection()
        {
            // Outside single-school mode only folder or server settings are checked and no
            // database file is opened; SQL Server is the one case where the server itself is
            // contacted.
            if (!ConnectionSetting.IsSingleSchool)
            {
                // File-based types pass when DatabasesFolder is set and exists as a directory; the
                // selected database file itself is not checked.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010 || ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite)
                {
                    if (!ConnectionSetting.DatabasesFolder.Equals(""))
                    {
                        if (Directory.Exists(ConnectionSetting.DatabasesFolder))
                        {
                            return true;
                        }
                    }
                }
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
                {
                    // SQL Express passes when an instance name is set and SQLExpressPath exists as
                    // a directory.
                    if (ConnectionSetting.SQLExpressInstance.Equals("")) return false;

                    if (!ConnectionSetting.SQLExpressPath.Equals(""))
                    {
                        if (Directory.Exists(ConnectionSetting.SQLExpressPath))
                        {
                            return true;
                        }
                    }
                }
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
                {

                    // The null check comes before Equals, which would throw on a null name.
                    // GetConnectionString returns FixConnection when it is set, so in that case
                    // that string is the one tested.
                    if (ConnectionSetting.SQLServerName == null) return false;
                    if (ConnectionSetting.SQLServerName.Equals("")) return false;

                    SqlConnection conn = new SqlConnection();
                    string scon = GetConnectionString();
                    if (scon.Equals("")) return false;

                    // Every occurrence of the configured database name in the string is replaced
                    // with "master". Opening therefore succeeds when the server and credentials
                    // are valid, even if the configured database does not exist yet.
                    scon = scon.Replace(ConnectionSetting.SQLServerDatabaseName, "master");
                    try
                    {
                        conn.ConnectionString = scon;
                        conn.Open();
                        conn.Close();
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
                // Any unmet condition in the branches above ends here as false.
                return false;
            }
            else
            {
                try
                {
                    // Single-school mode opens and closes a real connection for the selected type,
                    // and any exception from opening is caught below and reported as false. The
                    // settings file must exist, although its content is not read here.
                    if (!File.Exists(filename)) return false;
                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access)
                    {
                        OleDbConnection conn = new OleDbConnection();
                        string scon = GetConnectionString();
                        if (scon.Equals("")) return false;
                        conn.ConnectionString = scon;
                        conn.Open();
                        conn.Close();
                        return true;
                    }
                    else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    {
                        OleDbConnection conn = new OleDbConnection();
                        string scon = GetConnectionString();
                        if (scon.Equals("")) return false;
                        conn.ConnectionString = scon;
                        conn.Open();
                        conn.Close();
                        return true;
                    }
                    else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
                    {
                        if (ConnectionSetting.SQLExpressInstance.Equals("")) return false;

                        SqlConnection conn = new SqlConnection();
                        string scon = GetConnectionString();
                        if (scon.Equals("")) return false;
                        conn.ConnectionString = scon;
                        // If the AttachDbFilename string fails to open, the alternative string is
                        // tried. An exception from that second attempt, including one thrown while
                        // building it, goes to the outer catch and returns false.
                        try
                        {
                            conn.Open();
                        }
                        catch
                        {
                            scon = GetConnectionStringWay2ForExpress();
                            conn.ConnectionString = scon;
                            conn.Open();
                        }
                        conn.Close();
                        return true;
                    }
                    else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
                    {

                        if (ConnectionSetting.SQLServerName == null) return false;
                        if (ConnectionSetting.SQLServerName.Equals("")) return false;

                        SqlConnection conn = new SqlConnection();
                        string scon = GetConnectionString();
                        if (scon.Equals("")) return false;
                        conn.ConnectionString = scon;
                        conn.Open();
                        conn.Close();
                        return true;
                    }
                    else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite)
                    {
                        SQLiteConnection conn = new SQLiteConnection();
                        string scon = GetConnectionString();
                        if (scon.Equals("")) return false;
                        conn.ConnectionString = scon;
                        conn.Open();
                        conn.Close();
                        return true;
                    }
                    // No branch handles the selected type, so the test fails.
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Runs the same checks as the single-school branch of TestConnection, but regardless of
        /// IsSingleSchool. It has no SQL Express fallback and no separate instance-name check.
        /// </summary>
        public bool TestDBConnection()
        {
            try
            {
                if (!File.Exists(filename)) return false;
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access)
                {
                    OleDbConnection conn = new OleDbConnection();
                    string scon = GetConnectionString();
                    if (scon.Equals("")) return false;
                    conn.ConnectionString = scon;
                    conn.Open();
                    conn.Close();
                    return true;
                }
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    OleDbConnection conn = new OleDbConnection();
                    string scon = GetConnectionString();
                    if (scon.Equals("")) return false;
                    conn.ConnectionString = scon;
                    conn.Open();
                    conn.Close();
                    return true;
                }
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
                {
                    // Only the AttachDbFilename string from GetConnectionString is tried here.
                    SqlConnection conn = new SqlConnection();
                    string scon = GetConnectionString();
                    if (scon.Equals("")) return false;
                    conn.ConnectionString = scon;
                    conn.Open();
                    conn.Close();
                    return true;
                }
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
                {

                    if (ConnectionSetting.SQLServerName == null) return false;
                    if (ConnectionSetting.SQLServerName.Equals("")) return false;

                    SqlConnection conn = new SqlConnection();
                    string scon = GetConnectionString();
                    if (scon.Equals("")) return false;
                    conn.ConnectionString = scon;
                    conn.Open();
                    conn.Close();
                    return true;
                }
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite)
                {
                    SQLiteConnection conn = new SQLiteConnection();
                    string scon = GetConnectionString();
                    if (scon.Equals("")) return false;
                    conn.ConnectionString = scon;
                    conn.Open();
                    conn.Close();
                    return true;
                }
                return false;
            }
            catch
            {
                // Any exception while opening, such as a provider or file error, is reported as
                // false instead of reaching the caller.
                return false;
            }
        }
    }
}
