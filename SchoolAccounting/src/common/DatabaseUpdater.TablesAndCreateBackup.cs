/*
 * Schema upgrades, an Access 2010 migration and a file backup, all within DatabaseUpdater.
 * CreateSendAbleTables and StudentCancelEduRepair check the schema through ExistTable/ExistColumn
 * and issue DDL in Access or SQL Server syntax, chosen from ConnectionSetting.CurrentDatabaseType.
 * ChangeDatabaseToAcess2010 copies an empty .accdb template, empties its tables, refills them row
 * by row from the current database over OleDb, then places the file beside the current one and
 * switches the saved connection settings to it. CreateBackup writes each table named by
 * GetDBTables into one or more packed .bak files, split by GetTopRows into chunks of
 * MaxRowsPerTable rows, followed by a settings file and an index file of table names and chunk
 * counts. The remaining helpers return account id lists and test or add DataTable columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Commons;
using Commons.Forms;
using StudentTeacherManagment;
using evlara.forms;
using ZalroNex.Properties;
using System.Windows.Forms;

namespace common
{
    partial class DatabaseUpdater
    {
        #region Sep

        /// <summary>
        /// Brings the database to the layout used for sending data: SentTables and SentSteps, an
        /// OldMinPkValue column, the MinPkValue type, and SendId/SendState columns on every sent
        /// table. Each ADD or CREATE is guarded by an existence check, so calling this again on an
        /// upgraded database adds nothing twice.
        /// </summary>
        public void CreateSendAbleTables(DBAccess db)
        {
            // Condition and OrderBy are cleared on the caller's DBAccess so filters or ordering
            // left by earlier work do not apply to the inserts below.
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            // A docs table with SendState but no SendId has the older column set; on server
            // databases it is dropped here. On Access nothing is done, and because the loop at the
            // end adds SendState only when missing, the existing Access column is kept.
            if (ExistColumn("docs", "SendState") && !ExistColumn("docs", "SendId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                }
                else
                {
                    db.RunSQL("alter table docs drop column SendState");
                }
            }

            // SentTables and SentSteps are created together and only when SentTables is missing;
            // SentSteps has no separate existence check.
            if (!ExistTable("SentTables"))
            {
                string table, cmd;
                // Access DDL uses long, byte, text and decimal(18,0) where the server branch uses
                // int, tinyint, nvarchar and bigint. TableName is the primary key of SentTables,
                // so each table name can be registered once.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    table = "SentTables";
                    cmd = "CREATE TABLE " + table +
                    "(" +
                    "  \t[SendID] long NULL,  \t[TableName] text(50) PRIMARY KEY NOT NULL,  \t[PK] text(50) NOT NULL,  \t[MinPkValue] decimal(18,0) NULL,  \t[SendState] byte NULL) ";



                    db.RunSQL(cmd);


                    table = "SentSteps";
                    cmd = "CREATE TABLE " + table +
                    "(" + "  \t[ID] long PRIMARY KEY NOT NULL,  \t[StartDate] long NOT NULL,  \t[EndDate] long NULL,  \t[SendState] byte NULL) ";



                    db.RunSQL(cmd);
                }
                else
                {
                    table = "SentTables";
                    cmd = "CREATE TABLE [dbo].[" + table + "]" +
                    "(" +
                    "  \t[SendID] [int] NULL,  \t[TableName] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,  \t[PK] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,  \t[MinPkValue] [bigint] NULL,  \t[SendState] [tinyint] NULL,   CONSTRAINT [PK_" + table + "] PRIMARY KEY CLUSTERED   (  \t[TableName] ASC  )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]  ) ON [PRIMARY] ";

                    db.RunSQL(cmd);


                   
                    table = "SentSteps";
                    cmd = "CREATE TABLE [dbo].[" + table + "]" +
                        "(  \t[ID] [int] NOT NULL,  \t[StartDate] [int] NOT NULL,  \t[EndDate] [int] NULL,  \t[SendState] [tinyint] NULL,   CONSTRAINT [PK_" + table + "] PRIMARY KEY CLUSTERED   (  \t[ID] ASC  )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]  ) ON [PRIMARY] ";

                    db.RunSQL(cmd);
                }



                
                // Seeds one row per entry of frmSendToPortal.GetSentTables(), storing the table
                // name in lower case together with its primary key column; SendID, MinPkValue and
                // SendState stay null. Since TableName is the key, two entries whose names differ
                // only in case would collide on insert.
                db.TableName = "SentTables";
                foreach (TablePKClass o in frmSendToPortal.GetSentTables())
                {
                    TablePKClass item = o;

                    db.ResetDB();

                    db.AddFieldValue("TableName", item.table.ToLower());
                    db.AddFieldValue("PK", item.PK);

                    db.Insert();
                }

            }



            // A SentTables created before OldMinPkValue existed gets it here, typed like
            // MinPkValue in each dialect.
            if (!ExistColumn("SentTables", "OldMinPkValue"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE SentTables ADD COLUMN OldMinPkValue decimal(18,0) NULL");

                }
                else
                {
                    db.RunSQL("ALTER TABLE SentTables ADD OldMinPkValue bigint NULL");

                }

            }

            // Runs on every call, not only at creation, so MinPkValue is set to decimal(18,0) on
            // Access or bigint on the server each time; repeating it on a column already of that
            // type changes nothing.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                db.RunSQL("ALTER TABLE SentTables Alter COLUMN MinPkValue decimal(18,0) NULL ");

            }
            else if (ConnectionSetting.CurrentDatabaseType != DatabaseType.SqLite) // SQLite takes any value in a column; it has no ALTER COLUMN
            {
                db.RunSQL("ALTER TABLE SentTables Alter COLUMN MinPkValue bigint NULL ");

            }


            // Every table in the sent list gets SendId and SendState, each added only when
            // missing, so a table newly returned by GetSentTables receives both columns on the
            // next call.
            foreach (TablePKClass o in frmSendToPortal.GetSentTables())
            {
                TablePKClass item = o;
                string table = item.table;
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {


                    if (!ExistColumn(table, "SendId"))
                    {
                        db.RunSQL("ALTER TABLE " + table + " ADD COLUMN SendId long");

                    }


                    if (!ExistColumn(table, "SendState"))
                    {
                        db.RunSQL("ALTER TABLE " + table + " ADD COLUMN SendState byte");

                    }
                }
                else
                {
                    if (!ExistColumn(table, "SendId"))
                    {
                        db.RunSQL("ALTER TABLE " + table + " ADD SendId int");

                    }


                    if (!ExistColumn(table, "SendState"))
                    {
                        db.RunSQL("ALTER TABLE " + table + " ADD SendState tinyint");

                    }
                }
            }


        }

        /// <summary>
        /// Rebuilds UserMenus from scratch: its rows are deleted, then refilled from the
        /// rule-to-menu mapping. KeepConnection keeps one connection open across the delete and the
        /// insert until DisConnect at the end.
        /// </summary>
        public void RepairMenuContents()
        {
            frmProgress f = frmProgress.ShowProgress(9, "در حال ايجاد منوها...");
            string table = "MenuGroups";

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            f.Increase();
            db.TableName = "UserMenus"; db.Delete();
            f.Increase();
            table = "MenuGroups";
            db.TableName = table;
            f.Increase();
            table = "Menus"; db.TableName = table;
            f.Increase();
            table = "RuleDefaultMenus"; db.TableName = table;




            f.Increase();

            // SELECT DISTINCT yields each MenuKey once even when several rules grant it; rules 2
            // and 5 both mapping menu key K give a single row. Every row gets Username 1, and
            // UserRules is joined only on RuleId, so keys from any rule present in UserRules go to
            // that username. The parenthesised first join is the nested form Access needs for two
            // joins, which SQL Server also accepts.
            string cmd = "INSERT INTO UserMenus ( MenuKey, Username )  SELECT DISTINCT Menus.MenuKey, 1 AS Expr1  FROM (RuleDefaultMenus INNER JOIN UserRules ON RuleDefaultMenus.RuleId = UserRules.RuleId) INNER JOIN Menus ON RuleDefaultMenus.MenuKey = Menus.MenuKey";


            db.RunSQL(cmd);

            f.Close();
            db.DisConnect();
        }
        #endregion

        /// <summary>
        /// The copy overwrites any earlier one with the same name, so each migration starts from
        /// the untouched template; the returned path is the copy, named after the current
        /// organisation id.
        /// </summary>
        private string GetAccess2010EmptyDatabase()
        {
            string source = Functions.InstallPath + "\\accountingTemp.accdb";
            System.IO.File.Copy(source, Functions.InstallPath + "\\" + ZalroNex.Properties.Settings.Default.currentOrgId + ".accdb", true);

            return Functions.InstallPath + "\\" + ZalroNex.Properties.Settings.Default.currentOrgId + ".accdb";
        }

        /// <summary>
        /// Migrates to an .accdb file in phases: open the template copy through the ACE OLEDB 12.0
        /// provider, empty its tables, then copy every row from the current database. Only after
        /// both passes succeed is the file placed, the settings switched to Access2010 and the old
        /// file deleted; an earlier failure returns with the settings untouched.
        /// </summary>
        public void ChangeDatabaseToAcess2010()
        {
            // Only these tables are emptied and copied; any other table in the template keeps
            // whatever rows the template holds.
            List<string> tables = new List<string>();
            tables.Add("Account");
            tables.Add("AutoAccountSetting");
            tables.Add("BankAccount");
            tables.Add("BankCoverages");
            tables.Add("BankCoveragesManual");
            tables.Add("BankInfo");
            tables.Add("BankInfoManual");
            tables.Add("BestankaranCheques");
            tables.Add("ChequeBooks");
            tables.Add("Cheques");
            tables.Add("CourceTypePrices");
            tables.Add("CourseTypes");
            tables.Add("FiscalYear");
            tables.Add("Docs");
            tables.Add("DocRows");
            tables.Add("DocRowDetails");
            tables.Add("DocRowPayments");
            tables.Add("DocTitles");
            tables.Add("Eblagh");
            tables.Add("EblaghHours");
            tables.Add("ebtalcheques");
            tables.Add("EmployeeHokmOtherPayments");
            tables.Add("EmployeeHokmOtherReduces");
            tables.Add("EmployeeHokms");
            tables.Add("EmployeeHoursSalary");
            tables.Add("EmployeeInsuranceDocs");
            tables.Add("EmployeeMaliat");
            tables.Add("EmployeeMaliatDocs");
            tables.Add("EmployeeOtherPayment");
            tables.Add("EmployeeOtherReduce");
            tables.Add("EmployeePayments");
            tables.Add("Employees");
            tables.Add("EmployeeSalary");
            tables.Add("EmployeeSalaryEmployees");
            tables.Add("EmployeeSalaryPaymented");
            tables.Add("EmployeeSallaryDocs");
            tables.Add("EmployeeSpecificPayments");
            tables.Add("errorHelps");
            tables.Add("EventsLog");
            tables.Add("InsurancePaymented");
            tables.Add("InsurancePaymentedEmployees");
            tables.Add("InsuranceSchoolDocs");
            tables.Add("InsuranceVariz");
            tables.Add("LevelShahrie");
            tables.Add("MenuGroups");
            tables.Add("Menus");
            tables.Add("Users");
            tables.Add("Org");
            tables.Add("Sessions");
            tables.Add("OrgFiscalYear");
            tables.Add("OtherPayment");
            tables.Add("OtherPaymentFiscalYear");
            tables.Add("OtherReduce");
            tables.Add("OtherReduceFiscalYear");
            tables.Add("OtherShahrie");
            tables.Add("OtherShahrieFiscalYear");
            tables.Add("priceTable");
            tables.Add("Products");
            tables.Add("Propertys");
            tables.Add("PropertyTransmiterInfo");
            tables.Add("PropertyTypeGroups");
            tables.Add("RebateFiscalYear");
            tables.Add("Rebates");
            tables.Add("Reshte");
            tables.Add("RuleDefaultMenus");
            tables.Add("SessionDecisions");
            tables.Add("Setting");
            tables.Add("Signer");
            tables.Add("Student");
            tables.Add("StudentCheques");
            tables.Add("StudentCourses");
            tables.Add("StudentFieldCourses");
            tables.Add("StudentFields");
            tables.Add("StudentFieldShahrie");
            tables.Add("StudentFiscalYears");
            tables.Add("StudentOtherShahrie");
            tables.Add("StudentPayments");
            tables.Add("StudentRebates");
            tables.Add("StudentShahrieAghsat");
            tables.Add("StudentShahriePaymented");
            tables.Add("StudentSpecificPayments");
            tables.Add("UserMenus");
            tables.Add("UserRules");
            tables.Add("VamGhest");
            tables.Add("Vams");
            // Two progress steps per table: one in the emptying pass and one in the copy pass.
            frmProgress f = frmProgress.ShowProgress(tables.Count * 2, "در حال تبديل به اکسس 2010...");

            string dbPath = GetAccess2010EmptyDatabase();


            #region make sure of existens t tables in database

            // The template copy is opened with the same password the current Access database uses,
            // ConnectionSetting.AccessPassword.
            string cnStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data source= " + dbPath + ";Persist Security Info=False;Jet OLEDB:Database Password=" + ConnectionSetting.AccessPassword + ";";
            System.Data.OleDb.OleDbConnection cn;
            try
            {
                cn = new System.Data.OleDb.OleDbConnection();
                cn.ConnectionString = cnStr;
                cn.Open();
            }
            catch
            {
                // A failed open is reported as the provider being absent; the message names the
                // 32-bit and 64-bit engine installers and the migration stops before anything is
                // changed.
                f.Close();
                string msg = "جهت برقراری اتصال به اکسس 2010 بايد برنامه زیر را بر روي کامپيوتر نصب نمائيد";
                msg += "\n\nAccessDatabaseEngine.exe" + " براي ويندوز 32 بيتي ";
                msg += "\n\nAccessDatabaseEngine_x64.exe" + " براي ويندوز 64 بيتي ";
                FarsiMSG.Show(msg);
                return;
            }

            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand();
            cmd.Connection = cn; System.Data.OleDb.OleDbTransaction trans = null;
            string ecmd;
            try
            {
                // Empties the template table by table, walking the list from its end. Each DELETE
                // is committed in its own transaction, so if one fails the tables already emptied
                // stay empty and the method returns without copying.
                for (int i = tables.Count - 1; i >= 0; i--)
                {
                    f.Increase();
                    string targetTable = tables[i];


                    trans = cn.BeginTransaction();
                    cmd.Transaction = trans;
                    cmd.CommandText = "Delete From [" + targetTable + "]";
                    int rn = cmd.ExecuteNonQuery();
                    trans.Commit();
                }
            }
            catch (Exception ex)
            {
                cn.Close();
                f.Close();
                FarsiMSG.Show("خطا در حذف اطلاعات قبلي");
                return;
            }



            #endregion


            // DBAccess reads from the current database while cn writes to the new file;
            // KeepConnection holds the source connection open for the whole loop.
            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            try
            {
                for (int i = 0; i < tables.Count; i++)
                {
                    f.Increase();
                    string targetTable = tables[i];
                    db.TableName = targetTable;
                    DataTable dt = db.LoadRecords();
                    // Empty source tables are skipped; their template tables were already emptied
                    // in the first pass.
                    if (db.IsEmptyTable(dt))
                        continue;

                    // One INSERT and one committed transaction per row, so a failure part-way
                    // leaves the rows before it in the new file.
                    foreach (DataRow dr in dt.Rows)
                    {
                        trans = cn.BeginTransaction();
                        cmd.Transaction = trans;
                        cmd.Parameters.Clear();

                        // Column names are bracketed so names with spaces or reserved words still
                        // parse; the column list and the value list both follow dt.Columns order.
                        ecmd = "INSERT INTO [" + targetTable + "] (";
                        int cn1 = 0;
                        foreach (DataColumn oc in dt.Columns)
                        {
                            DataColumn dc = (DataColumn)oc;
                            string colName = dc.ColumnName;
                            cn1++;
                            if (cn1 == 1)
                                ecmd = ecmd + "[" + colName + "]";
                            else
                                ecmd = ecmd + " ,[" + colName + "]";
                        }
                        ecmd += ") VALUES(";
                        cn1 = 0;
                        foreach (DataColumn odc in dt.Columns)
                        {
                            DataColumn dc = (DataColumn)odc;
                            cn1++;
                            string colName = dc.ColumnName;
                            object val = dr[colName];

                            // A value that tests null is written as a literal Null with no
                            // parameter; every other column gets an @name placeholder and a
                            // parameter added in the next loop.
                            if (val == null)
                            {
                                if (cn1 == 1)
                                    ecmd += "Null";
                                else
                                    ecmd += " ,Null";
                            }
                            else
                            {
                                if (cn1 == 1)
                                    ecmd = ecmd + "@" + colName;
                                else
                                    ecmd = ecmd + " ,@" + colName;
                            }
                        }
                        ecmd += ")";


                        // OleDb binds parameters of a text command by position, not by name, so
                        // they must be added in the same column order and under the same null test
                        // as the placeholders; any mismatch would shift values into the wrong
                        // columns.
                        foreach (DataColumn odc in dt.Columns)
                        {
                            DataColumn dc = (DataColumn)odc;
                            string colName = dc.ColumnName;
                            object val = dr[colName];
                            if (val != null)
                            {
                                cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter(colName, val));
                            }
                        }
                        cmd.CommandText = ecmd;
                        int rn = cmd.ExecuteNonQuery();
                        trans.Commit();

                    }
                }

                cn.Close();
            }
            catch (Exception ex)
            {

                // A failure while copying also leaves the settings and the old file alone; the
                // partly filled copy stays at the template path.
                cn.Close();
                f.Close();
                FarsiMSG.Show("خطا در کپي اطلاعات قبلي");
                return;
            }

            db.DisConnect();

            // Example: AccessFileName D:\Data\school.mdb gives newDbFolder D:\Data and the new
            // file D:\Data\<orgId>.accdb. AccessFileName needs at least one backslash, since
            // LastIndexOf returns -1 otherwise and Substring would throw.
            string currentDb = ConnectionSetting.AccessFileName;
            string newDbFolder = ConnectionSetting.AccessFileName.Substring(0, ConnectionSetting.AccessFileName.LastIndexOf(@"\"));

            string source = dbPath;
            System.IO.File.Copy(source, newDbFolder + @"\" + ZalroNex.Properties.Settings.Default.currentOrgId + ".accdb", true);
            try
            {
                // Removing the working copy in the install folder is best-effort; any failure is
                // ignored.
                System.IO.File.Delete(dbPath);
            }
            catch { }

            // ConnectionSetting now holds the new path and the Access2010 type, and SaveSetting
            // persists them.
            ConnectionManager m = new ConnectionManager();
            ConnectionSetting.AccessFileName = newDbFolder + @"\" + ZalroNex.Properties.Settings.Default.currentOrgId + ".accdb";
            ConnectionSetting.CurrentDatabaseType = DatabaseType.Access2010;
            m.SaveSetting();

            f.Close();

            // Deleting the old file comes last; if it fails, the user is asked to remove it by
            // hand, and the success message is shown either way.
            try
            {
                System.IO.File.Delete(currentDb);
            }
            catch
            {
                FarsiMSG.Show("جهت تکميل عمليات لطفا فايل زير را حذف نمائيد\n\n" + currentDb);
            }
            FarsiMSG.Show("با موفقيت انجام گرديد");
        }

        /// <summary>
        /// Creates StudentCancelEdu when missing. The server DDL is built first and replaced by the
        /// Access form when the type is Access or Access2010; any other database type runs the
        /// server form. Bigint amounts become decimal(18,0) and int columns long on Access; DocId
        /// is the only nullable column.
        /// </summary>
        public void StudentCancelEduRepair(DBAccess db)
        {
            string table = "StudentCancelEdu";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = table;

            if (!ExistTable(table))
            {
                string cmd = "CREATE TABLE [dbo].[" + table + "](" + 
                    "  \t[ID] [int] NOT NULL," +
                    "  \t[StudentId] [bigint] NOT NULL,  \t[EduYearId] [int] NOT NULL,  \t[CancelDate] [int] NOT NULL,  \t[ShahrieAmount] [bigint] NOT NULL,  \t[RebateAmount] [bigint] NOT NULL,  \t[DaramadAmount] [bigint] NOT NULL,  \t[DocId] [int] NULL,   CONSTRAINT [PK_" + table + "] PRIMARY KEY CLUSTERED   (  \t[ID] ASC  )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]  ) ON [PRIMARY] ";


                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    cmd = "CREATE TABLE " + table + 
                        "(" +
                        "  \t[ID] long PRIMARY KEY NOT NULL,  \t[StudentId] decimal(18,0) NOT " +
                        " NULL,  \t[EduYearId] long NOT " +
                        " NULL,  \t[CancelDate] long NOT " +
                        " NULL,  \t[ShahrieAmount] decimal(18,0) NOT " +
                        " NULL,  \t[RebateAmount] decimal(18,0) NOT " +
                        " NULL,  \t[DaramadAmount] decimal(18,0) NOT " +
                        " NULL,  \t[DocId] long" +
                        " NULL )";

                }
                db.RunSQL(cmd);

            }
        }

        #region Helper Functions

        /// <summary>
        /// A new list is built on each call, so callers may change it freely; the last entry is
        /// read from STVariables at call time.
        /// </summary>
        public List<long> GetSystemMainAccountIdsWithChilds()
        {
            return new List<long>() { 
            100, 120, 130, 150, 410, 
            800, 900, 
            4104, 4105, 4106, 4108, 
            9016, 9017, 9018, 9019, 
            STVariables.StudentBestankaranAccountId 
            };
        }

        /// <summary>
        /// Fixed ids returned in a fresh list on each call.
        /// </summary>
        public List<long> GetSoftwareBaseAccountIds()
        {
            List<long> accs = new List<long>() {
                100, 110, 120, 130, 140, 150, 160, 400, 410, 700, 750, 800, 900, 
                941, 942, 943, 944, 945, 
                1001, 1002, 1003, 1206, 1301, 1302, 1303, 1501, 1502, 
                4104, 4105, 4106, 4107, 4108, 4110, 
                8001, 8005, 8006, 8007, 8008, 8009, 8010, 8011, 8012, 8013, 
                9014, 9015, 9016, 9017, 9018, 9019, 
                41041, 41043, 41044, 41045, 41047, 41048, 41049, 41051, 41052, 41061, 41062, 41081, 41082, 
                90161, 90162, 90163, 90164, 90165, 90166, 90167, 90168, 90171, 90172, 90173, 90181, 90182, 90183, 90184, 90185, 90186, 90187, 90188, 90189, 90190, 90191, 90192, 90193, 90194, 90195, 90196, 90197, 90198, 90199, 90200, 90201, 90202, 90203, 90204, 90205, 90206, 90207, 90209, 90210, 90211, 90212, 90214
            };
            return accs;
        }

        /// <summary>
        /// For MojtamaWithNazer the ids are read from the account table, every row with
        /// createmiddleformojtama=1, through a separate DBAccess that is disconnected before
        /// returning; for any other VabastegiType a fixed list is built.
        /// </summary>
        public List<long> GetSoftwareAccountIdsForMojtamaSubAccounts()
        {
            List<long> accs;

            if (STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer)
            {
                DBAccess db1 = DBAccess.GetDB("account");
                db1.Condition = "createmiddleformojtama=1";
                accs = db1.GetValuesArrayAsLong("ID");
                db1.DisConnect();
                return accs;
            }
            else
            {
                accs = new List<long>() { 
                110, 120, 140, 160, 400, 700, 750, 
                941, 942, 943, 944, 945, 
                1001, 1002, 1003, 1302, 1303, 1301, 1501, 1502, 
                4107, 4110, 4111, 
                8001, 8005, 8006, 8007, 8008, 8009, 8010, 8011, 8012, 8013, 8020, 
                9014, 9015, 
                41041, 41043, 41044, 41045, 41047, 41048, 41049, 41051, 41052, 41061, 41062, 41081, 41082, 
                90161, 90162, 90163, 90164, 90165, 90166, 90167, 90168, 90171, 90172, 90173, 90181, 90182, 90183, 90184, 90185, 90186, 90187, 90188, 90189, 90190, 90191, 90192, 90193, 90194, 90195, 90196, 90197, 90198, 90199, 90200, 90201, 90202, 90203, 90204, 90205, 90206, 90207, 90209, 90210, 90211, 90212, 90214
            };

                return accs;
            }
        }

        /// <summary>
        /// Case-insensitive match after stripping square brackets, so "[SendId]" matches a column
        /// named sendid. A table with no columns gives false.
        /// </summary>
        public bool ExistColumn(DataTable dt, string col)
        {
            col = col.Replace("[", "");
            col = col.Replace("]", "");

            foreach (DataColumn dc in dt.Columns)
            {
                if (dc.ColumnName.ToLower().Equals(col.ToLower()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same matching for table names in a DataSet: "[Docs]" finds a table named docs; an empty
        /// DataSet gives false.
        /// </summary>
        public bool ExistTable(DataSet ds, string table)
        {
            table = table.Replace("[", "");
            table = table.Replace("]", "");
            foreach (DataTable odt in ds.Tables)
            {
                DataTable dt = (DataTable)odt;
                if (dt.TableName.ToLower().Equals(table.ToLower()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Existing rows are all set to value; with value null they keep the new column's default,
        /// DBNull. Adding a name already present in dt throws DuplicateNameException.
        /// </summary>
        public void AddColumn(ref DataTable dt, string colName, System.Type type, object value)
        {
            dt.Columns.Add(colName, type);

            if (value != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    dr[colName] = value;
                }
            }
        }

        #endregion

        #region Backup

        /// <summary>
        /// Tables saved by CreateBackup, in the order their files are written and listed in
        /// BackupTablesName; a table not named here is not backed up.
        /// </summary>
        public string[] GetDBTables()
        {
            List<string> res = new List<string>()
            {
                "Account",
                "ChequeBooks",
                "FiscalYear",
                "Docs",
                "DocRows",
                "DocRowDetails",
                "DocRowPayments",
                "MenuGroups",
                "Menus",
                "Rules",
                "Users",
                "ProductTypes",
                "SchoolType",
                "State",
                "Region",
                "Level",
                "Org",
                "Sessions",
                "SubSchools",
                "AutoAccountSetting",
                "BankAccount",
                "BankCoverages",
                "BankCoveragesManual",
                "BankInfo",
                "BankInfoManual",
                "BestankaranCheques",
                "Cheques",
                "Cities",
                "Countries",
                "CourceTypePrices",
                "CourseTypes",
                "DocTitles",
                "Doreh",
                "DorehStudents",
                "Doroos",
                "Eblagh",
                "EblaghHours",
                "ebtalcheques",
                "EmployeeHokmOtherPayments",
                "EmployeeHokmOtherReduces",
                "EmployeeHokms",
                "EmployeeHoursSalary",
                "EmployeeInsuranceDocs",
                "EmployeeMaliat",
                "EmployeeMaliatDocs",
                "EmployeeOtherPayment",
                "EmployeeOtherReduce",
                "EmployeePayments",
                "Employees",
                "EmployeeSalary",
                "EmployeeSalaryEmployees",
                "EmployeeSalaryPaymented",
                "EmployeeSallaryDocs",
                "EmployeeSpecificPayments",
                "errorHelps",
                "EventsLog",
                "HelpFormForward",
                "HelpTitles",
                "InsurancePaymented",
                "InsurancePaymentedEmployees",
                "InsuranceSchoolDocs",
                "InsuranceVariz",
                "LevelShahrie",
                "Madrak",
                "OrgFiscalYear",
                "OtherPayment",
                "OtherPaymentFiscalYear",
                "OtherReduce",
                "OtherReduceFiscalYear",
                "OtherShahrie",
                "OtherShahrieFiscalYear",
                "Posts",
                "priceTable",
                "Products",
                "Propertys",
                "PropertyTransmiterInfo",
                "PropertyTypeGroups",
                "PropertyTypes",
                "RebateFiscalYear",
                "Rebates",
                "Reshte",
                "RuleDefaultMenus",
                "Scale",
                "SessionDecisions",
                "Setting",
                "Signer",
                "Student",
                "StudentCheques",
                "StudentCourses",
                "StudentFieldCourses",
                "StudentFields",
                "StudentFieldShahrie",
                "StudentFiscalYears",
                "StudentOtherShahrie",
                "StudentPayments",
                "StudentRebates",
                "StudentShahrieAghsat",
                "StudentShahriePaymented",
                "StudentShahrieInFuture",
                "StudentSpecificPayments",
                "StudentShahrieReturnBack",
                "StudentShahrieReturnBackDetail",
                "UserMenus",
                "UserRules",
                "VamGhest",
                "Vams",
                "Smses",
                "SchoolClasses",
                "SchoolClassStudents",
                "DorehClasses",
                "DorehGroups",
                "DorehGroupTimes",
                "DorehTypes",
                "DorehMainTypes",
                "EduYearsToShow",
                "StudentsShahrieSummary",
                "StudentsDocsSummary",
                "UnChechedBalanceAccounts",
              "StudentCancelEdu"
            };



            return res.ToArray();
        }

        /// <summary>
        /// Splits dt: returns a copy holding its first MaxRowsPerTable rows and removes those rows
        /// from dt, so repeated calls walk through the table. With MaxRowsPerTable 1000 and 2500
        /// rows, topRows is 1000; dt keeps its last 1500 rows and the result its first 1000. Both
        /// loops remove backwards so a removal never shifts an index still to be visited. With
        /// fewer rows than the limit, topRows is the row count and dt ends empty.
        /// </summary>
        DataTable GetTopRows(ref DataTable dt)
        {
            DataTable res = dt.Copy();
            int topRows = MaxRowsPerTable;
            if (res.Rows.Count < MaxRowsPerTable)
                topRows = res.Rows.Count;

            for (int i = topRows - 1; i >= 0; i--)
                dt.Rows.RemoveAt(i);

            for (int i = res.Rows.Count - 1; i >= topRows; i--)
                res.Rows.RemoveAt(i);

            return res;
        }

        /// <summary>
        /// Writes the backup into folder Path, creating it if needed. Each table becomes table.bak,
        /// table1.bak, table2.bak and so on, at most MaxRowsPerTable rows each; then
        /// BackupSetting.bak records the system name and versions and BackupTablesName.bak lists
        /// each table with its chunk count. Files with the same names are replaced. Returns true on
        /// success; exceptions reach the caller.
        /// </summary>
        public bool CreateBackup(string Path, ProgressBar pgs)
        {
            try
            {
                if (!System.IO.Directory.Exists(Path))
                    System.IO.Directory.CreateDirectory(Path);

                string[] tables = GetDBTables();
                pgs.Value = 0;
                // One step per table plus one for each of the two trailing files, so the
                // increments end exactly at Maximum.
                pgs.Maximum = tables.Length + 2;

                DBAccess db = DBAccess.GetDB();
                db.KeepConnection = true;

                DataSet ds;
                DataTable dt;
                DataTable backupTablesInfo = new DataTable("BackupTablesName");
                backupTablesInfo.Columns.Add("TableName");
                backupTablesInfo.Columns.Add("OtherFileCount");
                foreach (string table in tables)
                {
                    if (table.ToLower().Equals("org"))
                    {
                        pgs.Value += 1;
                        pgs.Value -= 1;
                    }

                    if (pgs.Value == 33)
                    {
                        pgs.Value += 1;
                    }
                    else
                    {
                        pgs.Value += 1;
                    }

                    DataRow dr = backupTablesInfo.NewRow();
                    dr["TableName"] = table;

                    // The brackets quote the name, the form both Access and SQL Server accept for
                    // identifiers such as Level or State.
                    db.TableName = "[" + table + "]";
                    dt = db.LoadRecords();
                    // OtherFileCount is the number of chunks rounded up when the table exceeds
                    // MaxRowsPerTable, else 0. With MaxRowsPerTable 1000: 2500 rows give 2, then 3
                    // since 2*1000 != 2500, and three files are written; 2000 rows give 2 and two
                    // files; 800 rows give 0 and only table.bak.
                    int till = 0;
                    if (dt.Rows.Count > MaxRowsPerTable)
                    {
                        till = dt.Rows.Count / MaxRowsPerTable;
                        if (till * MaxRowsPerTable != dt.Rows.Count)
                            till++;
                    }
                    dr["OtherFileCount"] = till;
                    backupTablesInfo.Rows.Add(dr);

                    int order = 0;

                    string fileName;
                    // An empty table still produces table.bak holding its columns and no rows, so
                    // every listed table has a file; order is 0 here, so the name is always
                    // table.bak.
                    if (dt.Rows.Count == 0)
                    {
                        ds = new DataSet();
                        dt.TableName = table;
                        ds.Tables.Add(dt.Copy());
                        if (order == 0)
                            fileName = Path + "\\" + table + ".bak";
                        else
                            fileName = Path + "\\" + table + order.ToString() + ".bak";
                        if (System.IO.File.Exists(fileName))
                            System.IO.File.Delete(fileName);
                        System.IO.File.WriteAllBytes(fileName, DataPacker.PackDataSet(ds));
                        ds.Dispose();
                        ds = null;
                    }
                    else
                    {
                        // Each pass takes the next chunk out of dt through GetTopRows until dt is
                        // empty; order picks the file name, 0 giving table.bak, then table1.bak,
                        // table2.bak.
                        while (dt.Rows.Count > 0)
                        {
                            DataTable dtx = GetTopRows(ref dt);
                            // The chunk gets the bare table name, without the brackets used for
                            // loading, since this name is stored in the file.
                            dtx.TableName = table;
                            ds = new DataSet();
                            ds.Tables.Add(dtx.Copy());
                            if (order == 0)
                                fileName = Path + "\\" + table + ".bak";
                            else
                                fileName = Path + "\\" + table + order.ToString() + ".bak";
                            if (System.IO.File.Exists(fileName))
                                System.IO.File.Delete(fileName);
                            System.IO.File.WriteAllBytes(fileName, DataPacker.PackDataSet(ds));
                            ds.Dispose();
                            ds = null;

                            dtx.Dispose();
                            dtx = null;
                            order++;
                        }
                    }

                    dt.Dispose();
                    dt = null;
                }

                pgs.Value += 1;

                // BackupSetting.bak holds one row with the system name, database version and
                // software version at backup time.
                ds = new DataSet();

                string tableName = "BackupSetting";
                dt = new DataTable(tableName);
                dt.Columns.Add("SystemName");
                dt.Columns.Add("dbVersion");
                dt.Columns.Add("SoftwareVersion");


                DataRow dr1 = dt.NewRow();
                dr1["SystemName"] = Functions.SystemName;
                dr1["dbVersion"] = MyVariables.dbVersion.ToString();
                dr1["SoftwareVersion"] = MyVariables.SoftwareVersion.ToString();
                dt.Rows.Add(dr1);
                ds.Tables.Add(dt.Copy());
                if (System.IO.File.Exists(Path + "\\" + tableName + ".bak"))
                    System.IO.File.Delete(Path + "\\" + tableName + ".bak");
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", DataPacker.PackDataSet(ds));

                pgs.Value += 1;

                // The table index is written last, after every table file, listing each table in
                // GetDBTables order with its OtherFileCount.
                tableName = "BackupTablesName";
                ds = new DataSet();

                ds.Tables.Add(backupTablesInfo.Copy());

                if (System.IO.File.Exists(Path + "\\" + tableName + ".bak"))
                    System.IO.File.Delete(Path + "\\" + tableName + ".bak");
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", DataPacker.PackDataSet(ds));

                db.DisConnect();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
