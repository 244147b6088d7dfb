/*
 * Builds a list of the school databases the application can open, and checks whether the currently
 * configured database already holds a school. GetAllSchools points the shared static
 * ConnectionSetting at each candidate database in turn and saves that setting through
 * ConnectionManager. It then loads the "Org" table through DBAccess and records the ID and title
 * it finds, or a fixed placeholder entry when the table is empty. Because every probe overwrites
 * and saves the global settings, the connection configuration afterwards refers to the last
 * database tried, not to the one in use before the call. ExecuteSql is a separate helper that runs
 * one statement inside its own transaction.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using Commons;

namespace common
{
    public class DatabaseFileManager
    {
        /// <summary>
        /// Id given to a database whose Org table has no rows, so callers can tell it apart from a
        /// database that already defines a school.
        /// </summary>
        private const long EmptyDbOrgId = 0;
        /// <summary>
        /// Display name paired with EmptyDbOrgId for databases with an empty Org table, so the list
        /// still shows a selectable row for them.
        /// </summary>
        private const string EmptyDbOrgName = "جهت تعريف آموزشگاه جديد، اين رديف را انتخاب نمائيد";

        /// <summary>
        /// Uses whatever database ConnectionSetting currently points at, and returns true only when
        /// its Org table has at least one record.
        /// </summary>
        public bool ExistSchool()
        {
            DBAccess OrgDB = DBAccess.GetDB("Org");
            DataTable dt = OrgDB.LoadRecords();
            // The connection is closed before the emptiness check, which only inspects the
            // DataTable that was already loaded.
            OrgDB.DisConnect();
            return !OrgDB.IsEmptyTable(dt);
        }

        /// <summary>
        /// Runs the statement in its own transaction on the given connection, opening the
        /// connection if needed. It stays open afterwards. Failures are rethrown to the caller
        /// after an attempted rollback.
        /// </summary>
        public void ExecuteSql(OleDbConnection connection, string sql)
        {
            OleDbCommand command = new OleDbCommand();
            OleDbTransaction transaction = null;
            command.Connection = connection;
            try
            {
                if (connection.State != ConnectionState.Open)
                    connection.Open();
                transaction = connection.BeginTransaction();
                command.Connection = connection;
                command.Transaction = transaction;
                command.CommandText = sql;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception)
            {
                try
                {
                    // A failure before BeginTransaction leaves transaction null; the resulting
                    // exception is swallowed here.
                    transaction.Rollback();
                }
                catch
                {
                }
                // A bare throw rethrows the original exception with its stack trace, whether or
                // not the rollback succeeded.
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list when the configured folder is missing or the database type is none
        /// of the four handled ones. Databases that fail to open or read are skipped without any
        /// error reaching the caller.
        /// </summary>
        public List<SchoolFileClass> GetAllSchools()
        {
            List<SchoolFileClass> list = new List<SchoolFileClass>();
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                if (!Directory.Exists(ConnectionSetting.DatabasesFolder))
                    return list;
                string[] files = Directory.GetFiles(ConnectionSetting.DatabasesFolder, "*.accdb");
                ConnectionManager cm = new ConnectionManager();
                if (files != null)
                {
                    if (files.Length > 0)
                    {
                        // Each probe below connects using the global settings, so the type must be
                        // switched to the right Access format before any file is opened.
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.Access2010;
                        foreach (string filepath in files)
                        {
                            string fileName = filepath;
                            try
                            {
                                // Each probe saves the setting before it connects, so
                                // DBAccess.GetDB opens this file rather than the previous one.
                                ConnectionSetting.AccessFileName = fileName;
                                cm.SaveSetting();
                                SchoolFileClass sfc = new SchoolFileClass();
                                sfc.Filename = fileName;
                                DBAccess accessDB = DBAccess.GetDB("Org");
                                DataTable dt = accessDB.LoadRecords();
                                accessDB.DisConnect();
                                if (accessDB.IsEmptyTable(dt))
                                {
                                    sfc.Id = EmptyDbOrgId;
                                    sfc.Name = EmptyDbOrgName;
                                }
                                else
                                {
                                    // Reads the values through accessDB from the records loaded
                                    // above. These reads come after DisConnect, so they depend on
                                    // the loaded data and not on a live connection.
                                    sfc.Id = accessDB.GetValueAsLong("ID");
                                    sfc.Name = accessDB.GetValueAsString("Title");
                                }
                                list.Add(sfc);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // The .mdb files are opened with this password. The .accdb pass above used
                // whatever password was already configured.
                ConnectionSetting.AccessPassword = "ACCESS_PASSWORD_PLACEHOLDER";
                // The .accdb and .mdb scans are not exclusive, so one list can mix both formats.
                // CurrentDatabaseType ends as Access if any .mdb exists, otherwise it stays
                // Access2010 from the first pass.
                files = Directory.GetFiles(ConnectionSetting.DatabasesFolder, "*.mdb");
                if (files != null)
                {
                    if (files.Length > 0)
                    {
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.Access;
                        foreach (string filepath in files)
                        {
                            string fileName = filepath;
                            try
                            {
                                ConnectionSetting.AccessFileName = fileName;
                                cm.SaveSetting();
                                SchoolFileClass sfc = new SchoolFileClass();
                                sfc.Filename = fileName;
                                DBAccess accessDB = DBAccess.GetDB("Org");
                                DataTable dt = accessDB.LoadRecords();
                                accessDB.DisConnect();
                                if (accessDB.IsEmptyTable(dt))
                                {
                                    sfc.Id = EmptyDbOrgId;
                                    sfc.Name = EmptyDbOrgName;
                                }
                                else
                                {
                                    sfc.Id = accessDB.GetValueAsLong("ID");
                                    sfc.Name = accessDB.GetValueAsString("Title");
                                }
                                list.Add(sfc);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return list;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
            {
                if (!Directory.Exists(ConnectionSetting.SQLExpressPath))
                    return list;
                string[] files = Directory.GetFiles(ConnectionSetting.SQLExpressPath, "*.mdf");
                ConnectionManager cm = new ConnectionManager();
                if (files != null)
                {
                    if (files.Length > 0)
                    {
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.SQLExpress;
                        foreach (string filepath in files)
                        {
                            string fileName = filepath;
                            string name = fileName.Substring(fileName.LastIndexOf("\\") + 1);
                            try
                            {
                                ConnectionSetting.SQLExpressDataFileName = name;
                                ConnectionSetting.SQLExpressLogFileName = name.Replace(".mdf", "_log.ldf");
                                cm.SaveSetting();
                                SchoolFileClass sfc = new SchoolFileClass();
                                // Unlike the Access branch, Filename here holds the bare .mdf
                                // name, not the full path.
                                sfc.Filename = name;
                                DBAccess accessDB = DBAccess.GetDB("Org");
                                DataTable dt = accessDB.LoadRecords();
                                accessDB.DisConnect();
                                if (accessDB.IsEmptyTable(dt))
                                {
                                    sfc.Id = EmptyDbOrgId;
                                    sfc.Name = EmptyDbOrgName;
                                }
                                else
                                {
                                    sfc.Id = accessDB.GetValueAsLong("ID");
                                    sfc.Name = accessDB.GetValueAsString("Title");
                                }
                                list.Add(sfc);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return list;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
            {
                ConnectionManager cm = new ConnectionManager();
                // Database names come from the configured ConnectionSetting.Databases list instead
                // of a folder scan; a null or empty list gives an empty result.
                if (ConnectionSetting.Databases != null)
                {
                    if (ConnectionSetting.Databases.Count > 0)
                    {
                        ConnectionSetting.CurrentDatabaseType = DatabaseType.SqlServer;
                        foreach (string filepath in ConnectionSetting.Databases)
                        {
                            string fileName = filepath;
                            try
                            {
                                // Each name is saved as the current SQL Server database before
                                // probing, so after the loop the setting refers to the last name
                                // in the list.
                                ConnectionSetting.SQLServerDatabaseName = fileName;
                                cm.SaveSetting();
                                SchoolFileClass sfc = new SchoolFileClass();
                                sfc.Filename = fileName;
                                DBAccess accessDB = DBAccess.GetDB("Org");
                                DataTable dt = accessDB.LoadRecords();
                                accessDB.DisConnect();
                                if (accessDB.IsEmptyTable(dt))
                                {
                                    sfc.Id = EmptyDbOrgId;
                                    sfc.Name = EmptyDbOrgName;
                                }
                                else
                                {
                                    sfc.Id = accessDB.GetValueAsLong("ID");
                                    sfc.Name = accessDB.GetValueAsString("Title");
                                }
                                list.Add(sfc);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                return list;
            }
            else
            {
                return list;
            }
        }
    }

    /// <summary>
    /// One entry per probed database. Filename is a full path for Access, a bare .mdf name for SQL
    /// Express, or a database name for SQL Server.
    /// </summary>
    public class SchoolFileClass
    {
        public string Name;
        /// <summary>
        /// Equals EmptyDbOrgId (0) when the database's Org table was empty.
        /// </summary>
        public long Id;
        public string Filename;
    }
}
