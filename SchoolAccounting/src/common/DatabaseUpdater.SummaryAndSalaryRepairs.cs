/*
 * Schema repair steps that bring an existing database up to the table and column layout the rest
 * of the program reads, each working through the shared DBAccess passed in. Most methods branch on
 * ConnectionSetting.CurrentDatabaseType between SQL Server DDL and Access DDL: SQL Server text
 * uses bracketed types and [dbo], while Access text maps int to long, bigint to decimal(18,0) and
 * tinyint to byte. The table- and column-creating methods first clear Condition and OrderBy, reset
 * the DBAccess and set its TableName. They then act only when ExistTable or ExistColumn says the
 * target is absent, so calling them again on an upgraded database changes nothing.
 * RepairAccountIdType widens account-id columns across many tables, CheckStudentDebtor rebuilds
 * student documents for old database versions, and the last three methods replace a table's old
 * key with a numbered ID column.
 */
using Commons;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using AccountingEngin;
using StudentTeacherManagment;
using Janus.Windows.GridEX;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Data.SqlClient;

namespace common
{
    partial class DatabaseUpdater
    {

        /// <summary>
        /// Creates SchoolClassStudents when it is missing, with no primary key on either engine; if
        /// the table already exists it is left exactly as found, whatever its columns.
        /// </summary>
        public void SchoolClassStudentsRepair(DBAccess db)
        {
            string TableName = "SchoolClassStudents";
            // Clearing Condition and OrderBy and setting TableName points the shared DBAccess at
            // this table with no filter or sort, so values left by an earlier repair call do not
            // carry into this one.
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            // The whole body is guarded by the table check, so nothing in the table definition is
            // ever applied to a table that already exists.
            if (!ExistTable(TableName))
            {
                string mySql = "CREATE TABLE [dbo].[" + TableName + "](" +
                     "\t[ClassID] [int] NOT NULL," +
                     "\t[StudentId] [bigint] NOT NULL," +
                     "\t[SendId] [int] NULL," +
                     "\t[SendState] [tinyint] NULL" +
                     " ) ";
                // Both Access types share one DDL text; the SQL Server text built above is
                // replaced, not extended.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    mySql = "CREATE TABLE " + TableName + "(" +
                         "\t[ClassID] long NOT NULL," +
                         "\t[StudentId] decimal(18,0) NOT NULL," +
                         "\t[SendId] long NULL," +
                         "\t[SendState] byte NULL" +
                         " ) ";
                }
                db.RunSQL(mySql);
            }
        }

        /// <summary>
        /// Changes every account-id column in the list below to a 64-bit type: bigint on SQL
        /// Server, decimal(18,0) on Access. Nullability comes from each entry. Keys that would
        /// block the change are dropped first and added back afterwards.
        /// </summary>
        public void RepairAccountIdType(DBAccess db)
        {
            db.ResetDB();
            try
            {
                // ShowException is switched off only for this first constraint drop. If the call
                // throws, the catch turns it back on and the method returns before any column is
                // touched, so this drop decides whether the rest of the repair runs at all.
                db.ShowException = false;
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE BankAccount DROP CONSTRAINT AccountBankAccount");
                else
                    db.RunSQL("ALTER TABLE BankAccount DROP CONSTRAINT FK_BankAccount_Account");
                // Restored right after the drop, so every later statement in this method runs with
                // ShowException on.
                db.ShowException = true;


            }
            catch
            {
                db.ShowException = true;
                return;
            }
            // Each entry is a table, a column holding an account id, and whether the column allows
            // nulls; a new column that stores an account id must be added here or it keeps its old
            // type after this repair.
            List<TableFieldClass> MyList = new List<TableFieldClass>();
            MyList.Add(new TableFieldClass("Account", "ID", false));
            MyList.Add(new TableFieldClass("Account", "ParentId", false));
            MyList.Add(new TableFieldClass("AutoAccountSetting", "accountId", false));
            MyList.Add(new TableFieldClass("BankAccount", "AccountId", false));
            MyList.Add(new TableFieldClass("BankCoverages", "accountId", false));
            MyList.Add(new TableFieldClass("BankCoveragesManual", "accountId", false));
            // The third argument true makes the ALTER COLUMN below emit NULL; false entries get
            // NOT NULL, which requires every existing row in that column to already hold a value.
            MyList.Add(new TableFieldClass("BestankaranCheques", "BankAccountId", true));
            MyList.Add(new TableFieldClass("ChequeBooks", "AccountID", false));
            MyList.Add(new TableFieldClass("Cheques", "bankAccountId", false));
            MyList.Add(new TableFieldClass("DocRows", "AccountID", false));
            MyList.Add(new TableFieldClass("EmployeePayments", "BankAccountId", true));
            MyList.Add(new TableFieldClass("Employees", "DebtorAccountId", false));
            MyList.Add(new TableFieldClass("Employees", "CreditorAccountId", false));
            MyList.Add(new TableFieldClass("EmployeeSalaryPaymented", "BankAccountId", true));
            MyList.Add(new TableFieldClass("EmployeeSalaryPaymented", "TankhahAccountId", true));
            MyList.Add(new TableFieldClass("EmployeeSalaryPaymented", "SandooghAccountId", true));
            MyList.Add(new TableFieldClass("EmployeeSpecificPayments", "BankAccountId", true));
            MyList.Add(new TableFieldClass("InsuranceVariz", "BankAccountId", true));
            MyList.Add(new TableFieldClass("InsuranceVariz", "TankhahAccountId", true));
            MyList.Add(new TableFieldClass("InsuranceVariz", "SandooghAccountId", true));
            MyList.Add(new TableFieldClass("OtherPayment", "AccountId", false));
            MyList.Add(new TableFieldClass("OtherReduce", "AccountId", false));
            MyList.Add(new TableFieldClass("OtherShahrie", "AccountId", false));
            MyList.Add(new TableFieldClass("Student", "DebtorAccountId", false));
            MyList.Add(new TableFieldClass("Student", "CreditorAccountId", false));
            MyList.Add(new TableFieldClass("StudentCheques", "BankAccountId", true));
            MyList.Add(new TableFieldClass("StudentCheques", "CreditorAccountId", true));
            MyList.Add(new TableFieldClass("StudentPayments", "BankAccountId", false));
            MyList.Add(new TableFieldClass("StudentShahrieAghsat", "BankAccountId", true));
            MyList.Add(new TableFieldClass("StudentSpecificPayments", "BankAccountId", false));
            MyList.Add(new TableFieldClass("VamGhest", "BankAccountId", true));
            MyList.Add(new TableFieldClass("Setting", "DaramadShahrieAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "TankhahAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "SandooghAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "MaliatAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "MaliatPardakhtaniAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "AsnadDayaftaniAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "TakhfifAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "BedehkaranAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "BestankaranAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "InsuranceAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "HoghoghAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "InsurancePardakhtaniAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "CapitalAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "SalaryHoursAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "KarmozdVamAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "SoodZianAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "SayerMazayaAccountID", false));
            MyList.Add(new TableFieldClass("Setting", "SchoolInsuranceAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "BedehkaranEmployeeAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "AsnadPardakhtaniAccountId", false));
            MyList.Add(new TableFieldClass("Setting", "EblaghAccountId", false));

            // On Access, only foreign keys are dropped around the type change. BankAccount's key
            // was already removed at the start of the method, so ChequeBooks and DocRows are the
            // remaining two here.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                db.RunSQL("ALTER TABLE ChequeBooks DROP CONSTRAINT AccountChequeBooks");
                db.RunSQL("ALTER TABLE DocRows DROP CONSTRAINT AccountDocRows");
                foreach (TableFieldClass item in MyList)
                {
                    // The cast is a no-op because the loop variable is already a TableFieldClass;
                    // tfc and item are the same object.
                    TableFieldClass tfc = item as TableFieldClass;
                    if (tfc.IsNull)
                        db.RunSQL("ALTER TABLE " + tfc.table + " ALTER COLUMN " + tfc.Field + " decimal(18,0) NULL");
                    else
                        db.RunSQL("ALTER TABLE " + tfc.table + " ALTER COLUMN " + tfc.Field + " decimal(18,0) NOT NULL");
                }

                // BankAccount's foreign key comes back as AccountBankAccount2, a different name
                // from the AccountBankAccount dropped at the top, so any later drop of this key
                // must use the new name.
                db.RunSQL("ALTER TABLE BankAccount ADD CONSTRAINT AccountBankAccount2 FOREIGN KEY ([AccountId]) REFERENCES Account ([Id])");
                db.RunSQL("ALTER TABLE ChequeBooks ADD CONSTRAINT AccountChequeBooks FOREIGN KEY ([AccountID]) REFERENCES Account ([Id])");
                db.RunSQL("ALTER TABLE DocRows ADD CONSTRAINT AccountDocRows FOREIGN KEY ([AccountId]) REFERENCES Account ([Id])");
            }
            else
            {

                //clear FK from TABLE 
                db.RunSQL("ALTER TABLE ChequeBooks DROP CONSTRAINT FK_ChequeBooks_Account");
                // The foreign keys that reference Account.ID are dropped before PK_Account,
                // because SQL Server will not drop a primary key that a foreign key still
                // references.
                db.RunSQL("ALTER TABLE DocRows DROP CONSTRAINT FK_DocRows_Account");
                //clear PK frome TABLE
                db.RunSQL("ALTER TABLE Account DROP CONSTRAINT PK_Account");
                // SQL Server refuses ALTER COLUMN on a column that belongs to a primary key.
                // Account, BankAccount, BankCoverages and BankCoveragesManual each have listed
                // columns inside their keys, so these keys must go first.
                db.RunSQL("ALTER TABLE BankAccount DROP CONSTRAINT PK_BankAccount");
                db.RunSQL("ALTER TABLE BankCoverages DROP CONSTRAINT PK_BankCoverages");
                db.RunSQL("ALTER TABLE BankCoveragesManual DROP CONSTRAINT PK_BankCoveragesManual");
                foreach (TableFieldClass item in MyList)
                {
                    TableFieldClass tfc = item as TableFieldClass;
                    // Each entry becomes one ALTER TABLE statement. For example ("Student",
                    // "DebtorAccountId", false) yields ALTER TABLE Student ALTER COLUMN
                    // DebtorAccountId bigint NOT NULL.
                    if (tfc.IsNull)
                        db.RunSQL("ALTER TABLE " + tfc.table + " ALTER COLUMN " + tfc.Field + " bigint NULL");
                    else
                        db.RunSQL("ALTER TABLE " + tfc.table + " ALTER COLUMN " + tfc.Field + " bigint NOT NULL");
                }
                // Primary keys are re-added before the foreign keys below, since a foreign key
                // needs the referenced Account.Id key to exist. The BankCoverages tables get
                // composite keys over docId, accountId and isDebtor.
                db.RunSQL("ALTER TABLE Account ADD CONSTRAINT PK_Account Primary KEY ([ID])");
                db.RunSQL("ALTER TABLE BankAccount ADD CONSTRAINT PK_BankAccount Primary KEY ([AccountId])");
                db.RunSQL("ALTER TABLE BankCoverages ADD CONSTRAINT PK_BankCoverages Primary KEY ([docId],[accountId],[isDebtor])");
                db.RunSQL("ALTER TABLE BankCoveragesManual ADD CONSTRAINT PK_BankCoveragesManual Primary KEY ([docId],[accountId],[isDebtor])");
                // Like the Access branch, BankAccount's foreign key is re-created under a new
                // name, FK_BankAccount_Account2, not the FK_BankAccount_Account dropped at the
                // start.
                db.RunSQL("ALTER TABLE BankAccount ADD CONSTRAINT FK_BankAccount_Account2 FOREIGN KEY ([AccountId]) REFERENCES Account ([Id])");
                db.RunSQL("ALTER TABLE ChequeBooks ADD CONSTRAINT FK_ChequeBooks_Account FOREIGN KEY ([AccountID]) REFERENCES Account ([Id])");
                db.RunSQL("ALTER TABLE DocRows ADD CONSTRAINT FK_DocRows_Account FOREIGN KEY ([AccountId]) REFERENCES Account ([Id])");
            }
        }

        /// <summary>
        /// Creates EduYearsToShow with ID as its primary key and seeds it; on Access the primary
        /// key is declared inline on the column.
        /// </summary>
        public void EduYearsToShowRepair(DBAccess db)
        {
            string TableName = "EduYearsToShow";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            if (!ExistTable(TableName))
            {
                string mySql = "CREATE TABLE [dbo].[" + TableName + "](" +
                     "\t[ID] [int] NOT NULL," +
                     " CONSTRAINT [" + "PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                     "(" +
                     "\t[ID] ASC" +
                     ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                     ") ON [PRIMARY] ";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    mySql = "CREATE TABLE " + TableName + "(" +
                         "\t[ID] long PRIMARY KEY NOT NULL" +
                         " ) ";
                }
                db.RunSQL(mySql);
                // The two seed rows are inserted only in the same pass that creates the table, so
                // an existing EduYearsToShow is never re-seeded or topped up.
                db.RunSQL("INSERT INTO EduYearsToShow (ID) VALUES(1391)");
                db.RunSQL("INSERT INTO EduYearsToShow (ID) VALUES(1392)");
            }
        }

        /// <summary>
        /// Creates StudentsDocsSummary when missing. ID is the clustered primary key on SQL Server
        /// and an inline primary key on Access, and all amount columns are NOT NULL.
        /// </summary>
        public void StudentsDocsSummaryRepair(DBAccess db)
        {
            string TableName = "StudentsDocsSummary";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            if (!ExistTable(TableName))
            {
                string mySql = "CREATE TABLE [dbo].[" + TableName + "](" +
                     "\t[ID] [bigint] NOT NULL," +
                     "\t[StudentID] [bigint] NOT NULL," +
                     "\t[docId] [int] NOT NULL," +
                     "\t[DebtDebtor] [bigint] NOT NULL," +
                     "\t[DebtCreditor] [bigint] NOT NULL," +
                     "\t[CredDebtor] [bigint] NOT NULL," +
                     "\t[CredCreditor] [bigint] NOT NULL," +
                     "\t[EduYearId] int NOT NULL," +
                     "\t[FiscalYearId] int NOT NULL," +
                     "\t[SendId] [int] NULL," +
                     "\t[SendState] [tinyint] NULL," +
                     " CONSTRAINT [" + "PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                     "(" +
                     "\t[ID] ASC" +
                     ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                     ") ON [PRIMARY] ";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    mySql = "CREATE TABLE " + TableName + "(" +
                         "\t[ID] decimal(18,0) PRIMARY KEY NOT NULL," +
                         "\t[StudentID] decimal(18,0) NOT NULL," +
                         "\t[docId] long NOT NULL," +
                         "\t[DebtDebtor] decimal(18,0) NOT NULL," +
                         "\t[DebtCreditor] decimal(18,0) NOT NULL," +
                         "\t[CredDebtor] decimal(18,0) NOT NULL," +
                         "\t[CredCreditor] decimal(18,0) NOT NULL," +
                         "\t[EduYearId] long NOT NULL," +
                         "\t[FiscalYearId] long NOT NULL," +
                         "\t[SendId] long NULL," +
                         "\t[SendState] byte NULL" +
                         " ) ";
                }
                db.RunSQL(mySql);
            }
        }

        /// <summary>
        /// Creates StudentsShahrieSummary when missing, using the same pattern and type mapping as
        /// StudentsDocsSummaryRepair; on Access every bigint column becomes decimal(18,0).
        /// </summary>
        public void StudentsShahrieSummaryRepair(DBAccess db)
        {
            string TableName = "StudentsShahrieSummary";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            if (!ExistTable(TableName))
            {
                string mySql = "CREATE TABLE [dbo].[" + TableName + "](" +
                     "\t[ID] [bigint] NOT NULL," +
                     "\t[StudentID] [bigint] NOT NULL," +
                     "\t[EduYearId] int NOT NULL," +
                     "\t[ShahrieSabet] [bigint] NOT NULL," +
                     "\t[OtherShahrie] [bigint] NOT NULL," +
                     "\t[Doreh] [bigint] NOT NULL," +
                     "\t[Rebate] [bigint] NOT NULL," +
                     "\t[SendId] [int] NULL," +
                     "\t[SendState] [tinyint] NULL," +
                     " CONSTRAINT [" + "PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                     "(" +
                     "\t[ID] ASC" +
                     ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                     ") ON [PRIMARY] ";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    mySql = "CREATE TABLE " + TableName + "(" +
                         "\t[ID] decimal(18,0) PRIMARY KEY NOT NULL," +
                         "\t[StudentID] decimal(18,0) NOT NULL," +
                         "\t[EduYearId] long NOT NULL," +
                         "\t[ShahrieSabet] decimal(18,0) NOT NULL," +
                         "\t[OtherShahrie] decimal(18,0) NOT NULL," +
                         "\t[Doreh] decimal(18,0) NOT NULL," +
                         "\t[Rebate] decimal(18,0) NOT NULL," +
                         "\t[SendId] long NULL," +
                         "\t[SendState] byte NULL" +
                         " ) ";
                }
                db.RunSQL(mySql);
            }
        }

        /// <summary>
        /// Creates UnChechedBalanceAccounts and, only in that same pass, fills it with one row per
        /// fiscal year for each Account row where HasChild is 0 and AccountBase is at most 1.
        /// </summary>
        public void UnChechedBalanceAccountsRepair(DBAccess db)
        {
            string TableName = "UnChechedBalanceAccounts";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            if (!ExistTable(TableName))
            {
                string mySql = "CREATE TABLE [dbo].[" + TableName + "](" +
                    "\t[ID] [bigint] NOT NULL," +
                    "\t[FiscalYearId] [int] NOT NULL," +
                    "\t[AccountId] [bigint] NOT NULL," +
                    "  \t[AccountBase] [tinyint] NOT NULL," +
                    " CONSTRAINT [" + "PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                    "(" +
                    "\t[ID] ASC" +
                    ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                    ") ON [PRIMARY] ";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    mySql = "CREATE TABLE " + TableName + "(" +
                        "\t[ID] decimal(18,0) PRIMARY KEY NOT NULL," +
                        "\t[FiscalYearId] long NOT NULL," +
                        "\t[AccountId] decimal(18,0) NOT NULL," +
                        "  \t[AccountBase] byte NOT NULL" +
                         " ) ";
                }
                db.RunSQL(mySql);
                // SelectSql is set after the table is created, so LoadRecords reads every
                // FiscalYear row; an empty FiscalYear table leaves the new table empty.
                db.SelectSql = "SELECT * FROM FiscalYear";
                DataTable dt = db.LoadRecords();
                // lID is the offset added to Account.ID to form each inserted row's ID. It is 0
                // for the first fiscal year and afterwards whatever GetProperID returns. For
                // example, with lID at 100, the account with ID 7 gets row ID 107.
                long lID = 0;
                foreach (DataRow dr in dt.Rows)
                {

                    // Any rows already stored for this fiscal year are removed before the insert,
                    // so the insert is the only source of rows for that year.
                    mySql = "delete from UnChechedBalanceAccounts where FiscalYearId=" + dr["ID"].ToString();
                    db.RunSQL(mySql);
                    mySql = "INSERT INTO " + TableName + " (ID, FiscalYearId, AccountId, AccountBase)";
                    // SQL Server gets the SELECT wrapped in parentheses after the column list,
                    // while Access gets a bare INSERT ... SELECT; the condition is tested twice so
                    // the closing parenthesis is added only when the opening one was.
                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress || ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
                    {
                        mySql += "(";
                    }
                    // The fiscal year ID is written into the SELECT as a constant column, so every
                    // copied account row is stamped with the year from the current loop row.
                    mySql += "SELECT (ID+" + lID + ")AS ID2, " + dr["ID"].ToString() + " AS FiscalYearId, ID AS AccountId, AccountBase FROM Account WHERE (HasChild=0)AND(AccountBase<=1)";
                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress || ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
                    {
                        mySql += ")";
                    }
                    db.RunSQL(mySql);
                    // ResetDB drops the SelectSql and other state set for the FiscalYear read, and
                    // TableName is set again, so GetProperID works against
                    // UnChechedBalanceAccounts after the rows just inserted.
                    db.ResetDB();
                    db.TableName = "UnChechedBalanceAccounts";
                    lID = db.GetProperID("ID");
                }
            }
        }

        /// <summary>
        /// Runs only when GetDatabaseVersion() is at most 13920620 and the loaded AccountingType is
        /// 1. It deletes every DOCS row of the four student debtor and rebate document types, then
        /// has DocWorker create those documents again for each year in the loop.
        /// </summary>
        public void CheckStudentDebtor(DBAccess db)
        {
            if (GetDatabaseVersion() <= 13920620)
            {
                // Settings are loaded before STVariables.AccountingType is read, so the test below
                // sees the stored value.
                frmSetting.LoadSetting();
                if (STVariables.AccountingType == 1)
                {
                    db.ResetDB();
                    db.TableName = "DOCS";
                    // The condition ORs together four DocType comparisons; any DOCS row matching
                    // one of them is removed by the Delete call that follows.
                    db.Condition = "(DocType=" + DBAccess.NN + "'" + StudentDocTypes .DocType_SaveStudentDebtor  + "') OR(DocType=" + DBAccess.NN + "'" + StudentDocTypes .DocType_SaveStudentDebtorEdit + "') OR(DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentRebate + "') OR(DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentRebateEdit + "')";
                    db.Delete();
                    // A DocWorker is created only when none exists yet, and it is stored in
                    // STVariables, so later code reuses the same instance.
                    if (STVariables.docWorker == null)
                        STVariables.docWorker = new DocWorker();
                    // Three passes, for 1390, 1391 and 1392; each pass creates the debtor document
                    // and then the rebate document for that value.
                    for (int lYear = 1390; lYear <= 1392; lYear++)
                    {
                        STVariables.docWorker.CreateStudentDebtorDoc(lYear);
                        STVariables.docWorker.CreateStudentRebateDoc(lYear);

                    }
                }
            }
        }

        /// <summary>
        /// Runs only while EmployeeMaliat has no ID column. It drops the existing key, adds ID,
        /// numbers every existing row from 1, then makes ID the primary key. After that the column
        /// exists, so later calls return at the check.
        /// </summary>
        public void EmployeeMaliatRepair(DBAccess db)
        {
            string TableName = "EmployeeMaliat";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            if (!ExistColumn(TableName, "ID"))
            {
                string mySql;
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // On Access the old key is an index named PrimaryKey, which is dropped with
                    // DROP INDEX and not DROP CONSTRAINT.
                    mySql = "DROP INDEX PrimaryKey ON " + TableName;
                    db.RunSQL(mySql);
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN ID long");
                    // The load uses the table name and empty condition set at the top of the
                    // method, so it returns every row, each still lacking an ID.
                    DataTable dt = db.LoadRecords();
                    // On an empty table, numbering is skipped and the primary key is still added
                    // over the new, empty ID column.
                    if (!db.IsEmptyTable (dt))
                    {
                        // IDs follow the order LoadRecords returns: with three rows, they get 1, 2
                        // and 3. Each update finds its row by that row's EmployeeId, FiscalYearId
                        // and MonthNo values.
                        long ll = 1;
                        foreach (DataRow dr in dt.Rows)
                        {
                            // ResetDB runs before each update so the previous row's condition and
                            // field values are not reused.
                            db.ResetDB();
                            db.Condition = "(EmployeeId=" + dr["EmployeeId"].ToString() + ")AND(FiscalYearId=" + dr["FiscalYearId"].ToString() + ")AND(MonthNo=" + dr["MonthNo"].ToString() + ")";
                            db.AddFieldValue("ID", ll);
                            db.Update();
                            ll++;
                        }
                    }

                    // The new key reuses the name PrimaryKey, the index dropped at the start of
                    // this branch.
                    mySql = "Alter Table " + TableName + " Add CONSTRAINT PrimaryKey PRIMARY KEY  (ID)";
                    db.RunSQL(mySql);
                }
                else
                {
                    mySql = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_EmployeeMaliat ";
                    db.RunSQL(mySql);
                    // ID is added as a nullable int because existing rows have no value for it
                    // yet; it is made NOT NULL only after every row has been numbered.
                    db.RunSQL("ALTER TABLE " + TableName + " ADD ID int");
                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable (dt))
                    {
                        long ll = 1;
                        foreach (DataRow dr in dt.Rows)
                        {
                            db.ResetDB();
                            db.Condition = "(EmployeeId=" + dr["EmployeeId"].ToString() + ")AND(FiscalYearId=" + dr["FiscalYearId"].ToString() + ")AND(MonthNo=" + dr["MonthNo"].ToString() + ")";
                            db.AddFieldValue("ID", ll);
                            db.Update();
                            ll++;
                        }
                    }
                    // SQL Server requires primary key columns to be NOT NULL, so this ALTER must
                    // run before the constraint is added and after the numbering loop has filled
                    // every row.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");
                    mySql = "Alter Table " + TableName + " Add CONSTRAINT PK_EmployeeMaliat PRIMARY KEY  (ID)";
                    db.RunSQL(mySql);
                }
            }
        }

        /// <summary>
        /// Same key replacement as EmployeeMaliatRepair, applied to EmployeeHoursSalary; on Access
        /// the old index dropped and re-created is named EmployeeSalaryPK.
        /// </summary>
        public void EmployeeHoursSalaryRepair(DBAccess db)
        {
            string TableName = "EmployeeHoursSalary";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            if (!ExistColumn(TableName, "ID"))
            {
                string mySql;
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    mySql = "DROP INDEX EmployeeSalaryPK ON " + TableName;
                    db.RunSQL(mySql);
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN ID long");
                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable (dt))
                    {
                        long ll = 1;
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Rows are matched by EmployeeId, FiscalYearId and MonthNo, the same
                            // three columns used for EmployeeMaliat.
                            db.ResetDB();
                            db.Condition = "(EmployeeId=" + dr["EmployeeId"].ToString() + ")AND(FiscalYearId=" + dr["FiscalYearId"].ToString() + ")AND(MonthNo=" + dr["MonthNo"].ToString() + ")";
                            db.AddFieldValue("ID", ll);
                            db.Update();
                            ll++;
                        }
                    }

                    mySql = "Alter Table " + TableName + " Add CONSTRAINT EmployeeSalaryPK PRIMARY KEY  (ID)";
                    db.RunSQL(mySql);
                }
                else
                {
                    // The SQL Server key dropped here and re-added below is
                    // PK_EmployeeHoursSalary; ID goes in as nullable int and is tightened to NOT
                    // NULL before the key is restored.
                    mySql = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_EmployeeHoursSalary ";
                    db.RunSQL(mySql);
                    db.RunSQL("ALTER TABLE " + TableName + " ADD ID int");
                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable (dt))
                    {
                        long ll = 1;
                        foreach (DataRow dr in dt.Rows)
                        {
                            db.ResetDB();
                            db.Condition = "(EmployeeId=" + dr["EmployeeId"].ToString() + ")AND(FiscalYearId=" + dr["FiscalYearId"].ToString() + ")AND(MonthNo=" + dr["MonthNo"].ToString() + ")";
                            db.AddFieldValue("ID", ll);
                            db.Update();
                            ll++;
                        }
                    }
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");
                    mySql = "Alter Table " + TableName + " Add CONSTRAINT PK_EmployeeHoursSalary PRIMARY KEY  (ID)";
                    db.RunSQL(mySql);
                }
            }
        }

        /// <summary>
        /// Same key replacement for EmployeeOtherPayment. The difference is that each row is
        /// matched by four columns, with OtherPaymentId added to EmployeeId, FiscalYearId and
        /// MonthNo.
        /// </summary>
        public void EmployeeOtherPaymentRepair(DBAccess db)
        {
            string TableName = "EmployeeOtherPayment";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            if (!ExistColumn(TableName, "ID"))
            {
                string mySql;
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    mySql = "DROP INDEX PrimaryKey ON " + TableName;
                    db.RunSQL(mySql);
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN ID long");
                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable (dt))
                    {
                        long ll = 1;
                        foreach (DataRow dr in dt.Rows)
                        {
                            db.ResetDB();
                            // OtherPaymentId is part of the match, so the same employee, fiscal
                            // year and month with different other-payment ids are updated
                            // separately and get different IDs.
                            db.Condition = "(EmployeeId=" + dr["EmployeeId"].ToString() + ")AND(OtherPaymentId=" + dr["OtherPaymentId"].ToString() + ")AND(FiscalYearId=" + dr["FiscalYearId"].ToString() + ")AND(MonthNo=" + dr["MonthNo"].ToString() + ")";
                            db.AddFieldValue("ID", ll);
                            db.Update();
                            ll++;
                        }
                    }

                    mySql = "Alter Table " + TableName + " Add CONSTRAINT PrimaryKey PRIMARY KEY  (ID)";
                    db.RunSQL(mySql);
                }
                else
                {
                    // The SQL Server key is PK_EmployeeOtherPayment. As in the two methods above,
                    // ID starts nullable, is numbered from 1, made NOT NULL, and only then becomes
                    // the primary key.
                    mySql = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_EmployeeOtherPayment ";
                    db.RunSQL(mySql);
                    db.RunSQL("ALTER TABLE " + TableName + " ADD ID int");
                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable (dt))
                    {
                        long ll = 1;
                        foreach (DataRow dr in dt.Rows)
                        {
                            db.ResetDB();
                            db.Condition = "(EmployeeId=" + dr["EmployeeId"].ToString() + ")AND(OtherPaymentId=" + dr["OtherPaymentId"].ToString() + ")AND(FiscalYearId=" + dr["FiscalYearId"].ToString() + ")AND(MonthNo=" + dr["MonthNo"].ToString() + ")";
                            db.AddFieldValue("ID", ll);
                            db.Update();
                            ll++;
                        }
                    }
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");
                    mySql = "Alter Table " + TableName + " Add CONSTRAINT PK_EmployeeOtherPayment PRIMARY KEY  (ID)";
                    db.RunSQL(mySql);
                }
            }
        }
    }
}
