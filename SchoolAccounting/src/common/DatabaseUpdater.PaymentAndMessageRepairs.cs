/*
 * Brings a school-accounting database schema up to date by creating missing tables and adding
 * missing columns. Each public method handles one table or one closely related group of tables.
 * Each method points the shared DBAccess at its table, checks what exists with ExistTable or
 * ExistColumn, and runs DDL through db.RunSQL, followed by an UPDATE that backfills existing rows.
 * ConnectionSetting.CurrentDatabaseType selects the dialect: Access and Access2010 get Access DDL,
 * and every other type gets the T-SQL script. Because of these existence guards, a method can run
 * again on a database it has already updated. StudentShahrieInFutureRepair reads
 * StudentPayments.IsPishPardakht, so that column has to exist before the move in that method runs.
 */
using System;
using System.Windows.Forms;
using Commons;

namespace common
{
    partial class DatabaseUpdater
    {
        /// <summary>
        /// Creates ParentJobs with an ID key and a Title of up to 81 characters when the table is
        /// missing. It then makes sure the IsSystemic flag column exists.
        /// </summary>
        public void ParentJobsRepair(DBAccess db)
        {
            string TableName = "ParentJobs";
            // The same DBAccess instance is passed to every repair method. Each method clears
            // Condition and OrderBy around ResetDB and sets TableName first, so a filter or sort
            // left by an earlier method does not carry into this one.
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            if (!this.ExistTable(TableName))
            {
                // The T-SQL script is built first as the default. It is replaced below for Access,
                // which has no COLLATE, [dbo] schema or clustered-index options.
                string sqlNewTable = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[ID] [int] NOT NULL," +
                 "	[Title] [nvarchar](81) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, " +

                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[ID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                ") ON [PRIMARY] ";

                // Access maps int to long, nvarchar(n) to text(n) and tinyint to byte. The key is
                // declared inline on the ID column, so no constraint name is needed.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sqlNewTable = "CREATE TABLE " + TableName + "(" +
                             "	[ID] long PRIMARY KEY NOT NULL," +
                 "	[Title] text(81) NOT NULL) ";
                }

                db.RunSQL(sqlNewTable);
            }
            //---------------IsSystemic
            if (!this.ExistColumn(TableName, "IsSystemic"))
            {
                // Access uses ADD COLUMN, while T-SQL omits the COLUMN keyword. That is why every
                // column addition in this file is split into two statements.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN IsSystemic byte");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD IsSystemic tinyint");
                // Only rows that exist when the column is first added are marked 1. This includes
                // every row of a table that was just created empty above. Rows inserted later get
                // whatever their insert supplies.
                db.RunSQL("UPDATE " + TableName + " SET IsSystemic=1");
            }
        }
        /// <summary>
        /// Adds docRowDetailId to BankCoverages and widens the primary key from (docId, accountId,
        /// isDebtor) to include it. Rows can then repeat the first three values as long as the
        /// detail id differs.
        /// </summary>
        public void BankCoveragesRepair(DBAccess db)
        {
            string TableName = "BankCoverages";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            // The whole key rebuild sits inside this guard. It therefore runs exactly once, on the
            // run that first adds the column.
            if (!this.ExistColumn(TableName, "docRowDetailId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN docRowDetailId long");
                }
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD docRowDetailId int");
                // Filling the new column with 0 comes before the key change. A primary-key column
                // cannot hold NULL, and freshly added rows would otherwise be NULL.
                db.RunSQL("UPDATE " + TableName + " SET docRowDetailId=0");
                string sql;
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // On Access the existing key index is dropped by the name PrimaryKey. A
                    // constraint with the same name is then added over the four columns. The drop
                    // has to come first because a table can have only one primary key.
                    sql = "DROP INDEX PrimaryKey ON " + TableName;
                    db.RunSQL(sql);
                    sql="Alter Table " + TableName+" Add CONSTRAINT PrimaryKey PRIMARY KEY  (docId, accountId, isDebtor, docRowDetailId)";
                    db.RunSQL(sql);
                }
                else
                {
                    // On T-SQL the order is drop the key, make the column NOT NULL, then re-add
                    // the key. The NOT NULL change succeeds only because the UPDATE above left no
                    // NULLs.
                    sql = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_BankCoverages ";
                    db.RunSQL(sql);

                    sql = "ALTER TABLE " + TableName + " ALTER COLUMN docRowDetailId int NOT NULL ";
                    db.RunSQL(sql);

                    // Example: rows (docId 7, accountId 1001, isDebtor 1) could appear only once
                    // under the old key. Now (7, 1001, 1, 0) and (7, 1001, 1, 2) can both exist.
                    sql = "Alter Table " + TableName + " Add CONSTRAINT PK_BankCoverages PRIMARY KEY  (docId, accountId, isDebtor, docRowDetailId)";
                    db.RunSQL(sql);
                }
            }
        }
        /// <summary>
        /// Creates SubSchools when it is missing, with a Title and three tinyint/byte code columns
        /// for gender, level and school type. Nothing is done when the table already exists.
        /// </summary>
        public void SubSchoolsRepair(DBAccess db)
        {
            string TableName = "SubSchools";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            if (!this.ExistTable(TableName))
            {
                string sqlNewTable = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[ID] [int] NOT NULL," +
                 "	[Title] [nvarchar](81) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, " +
                 "	[Gender] [tinyint] NOT NULL, " +
                 "	[LevelId] [tinyint] NOT NULL, " +
                 "	[SchoolType] [tinyint] NOT NULL, " +

                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[ID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                ") ON [PRIMARY] ";

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sqlNewTable = "CREATE TABLE " + TableName + "(" +
                             "	[ID] long PRIMARY KEY NOT NULL," +
                 "	[Title] text(81) NOT NULL, " +
                 "	[Gender] byte NOT NULL, " +
                 "	[LevelId] byte NOT NULL, " +
                 "	[SchoolType] byte NOT NULL) ";
                }

                db.RunSQL(sqlNewTable);
            }
        }
        /// <summary>
        /// Adds TankhahAccountId and SandooghAccountId to InsuranceVariz. Each is backfilled with
        /// the matching account id from AccountingEngin.Accounts. Each column is checked and added
        /// on its own, so a table that already has one still gets the other.
        /// </summary>
        public void InsuranceVarizRepair(DBAccess db)
        {
            string TableName = "InsuranceVariz";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            // Account-id columns use decimal(18,0) on Access and bigint on T-SQL. The same pairing
            // is used for every account or amount column in this file.
            if (!this.ExistColumn(TableName, "TankhahAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN TankhahAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD TankhahAccountId bigint");
                // The account id is read when this runs and concatenated into the SQL text. Every
                // row existing at that moment gets that single value.
                db.RunSQL("UPDATE " + TableName + " SET TankhahAccountId=" + AccountingEngin.Accounts.TankhahAccountId );
 
            }
            if (!this.ExistColumn(TableName, "SandooghAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN SandooghAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD SandooghAccountId bigint");
                db.RunSQL("UPDATE " + TableName + " SET SandooghAccountId=" + AccountingEngin.Accounts.SandooghAccountId);

            }
        }
        /// <summary>
        /// Does the same two-column addition and backfill as InsuranceVarizRepair, this time for
        /// EmployeeSalaryPaymented.
        /// </summary>
        public void EmployeeSalaryPaymentedRepair(DBAccess db)
        {
            string TableName = "EmployeeSalaryPaymented";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            if (!this.ExistColumn(TableName, "TankhahAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN TankhahAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD TankhahAccountId bigint");
                db.RunSQL("UPDATE " + TableName + " SET TankhahAccountId=" + AccountingEngin.Accounts.TankhahAccountId);

            }
            if (!this.ExistColumn(TableName, "SandooghAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN SandooghAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD SandooghAccountId bigint");
                db.RunSQL("UPDATE " + TableName + " SET SandooghAccountId=" + AccountingEngin.Accounts.SandooghAccountId);

            }

        }
        /// <summary>
        /// Adds several columns to StudentPayments: the two cash-account ids, the IsPishPardakht
        /// flag with its linked document id, AccountingType, FutureFiscalYearId and ExtraAmount.
        /// Each column has its own guard and backfill rule.
        /// </summary>
        public void StudentPaymentsRepair(DBAccess db)
        {
            string TableName = "StudentPayments";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            // TankhahAccountId is added without a backfill. Existing rows are left NULL in this
            // column.
            if (!this.ExistColumn(TableName, "TankhahAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN TankhahAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD TankhahAccountId bigint");
            }
            if (!this.ExistColumn(TableName, "SandooghAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN SandooghAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD SandooghAccountId bigint");
                // Only payments with no bank account get the SandooghAccountId, which means
                // BankAccountId is 0, negative or NULL. For example, a row with BankAccountId 0
                // gets the account id, while a row with BankAccountId 12 keeps NULL.
                db.RunSQL("UPDATE " + TableName + " SET SandooghAccountId=" + AccountingEngin.Accounts.SandooghAccountId + " WHERE (BankAccountId<=0)OR(BankAccountId IS NULL)");
            }
            if (!this.ExistColumn(TableName, "IsPishPardakht"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN IsPishPardakht byte");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD IsPishPardakht tinyint");
                // Zero is written right after the column is added, so every pre-existing payment
                // starts with the flag off.
                db.RunSQL("UPDATE " + TableName + " SET IsPishPardakht=0");
            }
            // This runs outside the guard on every call. It turns any NULL flag into 0, including
            // NULLs from rows inserted after the column was added. Queries that test
            // IsPishPardakht=1 or =0 then see every row.
            db.RunSQL("UPDATE " + TableName + " SET IsPishPardakht=0 WHERE (IsPishPardakht IS NULL)");
            if (!this.ExistColumn(TableName, "PishPardakhtDocId"))
            {
                // PishPardakhtDocId gets no backfill. It stays NULL until something writes a
                // document id.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN PishPardakhtDocId long");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD PishPardakhtDocId int");
            }
            if (!this.ExistColumn(TableName, "AccountingType"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN AccountingType byte");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD AccountingType tinyint");
                // Every existing payment gets AccountingType 1.
                db.RunSQL("UPDATE " + TableName + " SET AccountingType=1");
            }
            if (!this.ExistColumn(TableName, "FutureFiscalYearId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN FutureFiscalYearId long");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD FutureFiscalYearId int");
                // The column is added as nullable, filled with 1391 for all existing rows, and
                // only then altered to NOT NULL. Making it NOT NULL before the fill would fail on
                // a table that already has rows.
                db.RunSQL("UPDATE " + TableName + " SET FutureFiscalYearId=1391");
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // Access and T-SQL both use ALTER COLUMN here, with long on Access and int on
                    // T-SQL to match the types used when adding the column.
                    db.RunSQL("ALTER TABLE " + TableName + " ALTER COLUMN FutureFiscalYearId long NOT NULL");
                }
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ALTER COLUMN FutureFiscalYearId int NOT NULL");
            }
            if (!this.ExistColumn(TableName, "ExtraAmount"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN ExtraAmount decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD ExtraAmount bigint");
                // ExtraAmount starts at 0 for every existing payment.
                db.RunSQL("UPDATE " + TableName + " SET ExtraAmount=0");
            }
        }
        /// <summary>
        /// Creates DocRowsTemp and two copies with the same columns, DocRowsTemp2 and DocRowsTemp3,
        /// in one pass. This happens only when DocRowsTemp itself is missing.
        /// </summary>
        public void DocRowsTempRepair(DBAccess db)
        {
            string TableName = "DocRowsTemp";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            if (!this.ExistTable(TableName))
            {
                string sqlNewTable = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[docRowID] [int] NOT NULL," +
                             "	[ParentRowId] [int] NOT NULL,"+
	                         "	[DocID] [int] NOT NULL,"+
	                         "	[AccountID] [bigint] NOT NULL,"+
	                         "	[Debtor] [bigint] NOT NULL,"+
	                         "	[Creditor] [bigint] NOT NULL,"+
	                         "	[DailyPageNo] [int] NOT NULL,"+
	                         "	[rowOrder] [int] NOT NULL,"+
							 "	[autoAccountItemCode] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,"+
	                         "	[IsCheque] [tinyint] NOT NULL,"+
	                         "	[SendId] [int] NULL,"+
	                         "	[SendState] [tinyint] NULL, "+
                
                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[docRowID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                ") ON [PRIMARY] ";

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // The Access version declares DailyPageNo, autoAccountItemCode and IsCheque as
                    // NULL, while the T-SQL version declares them NOT NULL. The two engines
                    // therefore accept different rows into these tables.
                    sqlNewTable = "CREATE TABLE " + TableName + "(" +
                                 "	[docRowID] long PRIMARY KEY NOT NULL," +
                                 "	[ParentRowId] long  NOT NULL,"+
	                             "	[DocID] long  NOT NULL,"+
	                             "	[AccountID] decimal(18,0)  NOT NULL,"+
	                             "	[Debtor] decimal(18,0)  NOT NULL,"+
	                             "	[Creditor] decimal(18,0)  NOT NULL,"+
	                             "	[DailyPageNo] long  NULL,"+
	                             "	[rowOrder] long  NOT NULL,"+
							     "	[autoAccountItemCode] text(50) NULL,"+
	                             "	[IsCheque] byte  NULL,"+
	                             "	[SendId] long  NULL,"+
	                             "	[SendState] byte  NULL  ) ";

                }

                db.RunSQL(sqlNewTable);


                // String.Replace changes every occurrence of the table name. On T-SQL this covers
                // the PK_DocRowsTemp constraint name too, so each copy gets its own constraint
                // name, such as PK_DocRowsTemp2.
                sqlNewTable = sqlNewTable.Replace(TableName, TableName + "2");
                db.RunSQL(sqlNewTable);

                // The replace starts from the DocRowsTemp2 text, so it has to search for the name
                // with the 2 suffix. Searching for the bare name would turn DocRowsTemp2 into
                // DocRowsTemp22.
                sqlNewTable = sqlNewTable.Replace(TableName+"2", TableName + "3");
                db.RunSQL(sqlNewTable);
            }
        }
        /// <summary>
        /// Creates Messages when it is missing, with an integer ID and a required Message text.
        /// </summary>
        public void MessagesRepair(DBAccess db)
        {
            string TableName = "Messages";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            if (!this.ExistTable(TableName))
            {
                string sqlNewTable = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[ID] [int] NOT NULL," +
                 "	[Message] [nvarchar](1000) NOT NULL, " +

                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[ID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                ") ON [PRIMARY] ";

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // Access stores the message as MEMO rather than text(n), since Access text
                    // columns are limited to 255 characters and the T-SQL side allows 1000.
                    sqlNewTable = "CREATE TABLE " + TableName + "(" +
                             "	[ID] long PRIMARY KEY NOT NULL," +
                 "	[Message] MEMO NOT NULL) ";
                }

                db.RunSQL(sqlNewTable);
            }
        }
        /// <summary>
        /// Creates StudentShahrieReturnBack when it is missing. It then adds the later columns
        /// DaramadAmount, AllDebtor, docId2, docId3 and ExtraAmount one at a time.
        /// </summary>
        public void StudentShahrieReturnBackRepair(DBAccess db)
        {
            string TableName = "StudentShahrieReturnBack";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            if (!this.ExistTable(TableName))
            {
                string sqlNewTable = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[ID] [int] NOT NULL," +
                             "	[FiscalYearId] [int] NOT NULL," +

                             "	[PayDate] [int] NOT NULL," +
                             "	[ChequeSerial] [int] NULL," +

                             "	[BankAccountId] [bigint] NULL, " +
                             "	[PayType] [tinyint] NULL, " +

                             "	[Comment] [nvarchar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, " +

                             "	[StudentId] [bigint] NOT NULL, " +
                             "	[Amount] [bigint] NOT NULL, " +

                             "	[docId] [int] NULL, " +
                             "	[RealChequeId] [int] NULL, "+
                             "	[SendId] [int] NULL, " +
                             "	[SendState] [tinyint] NULL, " +
                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[ID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                ") ON [PRIMARY] ";

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sqlNewTable = "CREATE TABLE " + TableName + "(" +
                           "	[ID] long PRIMARY KEY NOT NULL," +
                           "	[FiscalYearId] long NOT NULL," +

                           "	[PayDate] long NOT NULL," +
                           "	[ChequeSerial] long NULL," +

                           "	[BankAccountId] decimal(18,0) NULL, " +
                           "	[PayType] byte NULL, " +

                           "	[Comment] Text(100) NOT NULL, " +

                           "	[StudentId] decimal(18,0) NOT NULL, " +
                           "	[Amount] decimal(18,0) NOT NULL, " +

                           "	[docId] long NULL, " +
                           "	[RealChequeId] long NULL, " +
                           "	[SendId] long NULL, " +
                           "	[SendState] byte NULL ) ";
                }

                // A freshly created table does not include the later columns in its CREATE
                // statement. It therefore passes through every ALTER block below, which leaves new
                // and upgraded databases with the same final column set.
                db.RunSQL(sqlNewTable);
            }
            //---درآمد
            if (!this.ExistColumn(TableName, "DaramadAmount"))
            {
                // DaramadAmount is an int/long column and is backfilled with 0. The other amount
                // columns in this table, Amount and ExtraAmount, use bigint/decimal(18,0).
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN DaramadAmount long");
                }
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD DaramadAmount int");
                db.RunSQL("UPDATE " + TableName + " SET DaramadAmount=0");
            }
            //---AllDebtor
            if (!this.ExistColumn(TableName, "AllDebtor"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN AllDebtor long");
                }
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD AllDebtor int");
                // AllDebtor also starts at 0 for every existing row.
                db.RunSQL("UPDATE " + TableName + " SET AllDebtor=0");
            }
            // docId2 and docId3 are added without a backfill. Existing rows are left NULL in both.
            if (!this.ExistColumn(TableName, "docId2"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN docId2 long");
                }
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD docId2 int");
            }
            if (!this.ExistColumn(TableName, "docId3"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN docId3 long");
                }
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD docId3 int");
            }
            if (!this.ExistColumn(TableName, "ExtraAmount"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                   ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN ExtraAmount decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD ExtraAmount bigint");
                // ExtraAmount is zeroed for existing rows, matching the same column on
                // StudentPayments.
                db.RunSQL("UPDATE " + TableName + " SET ExtraAmount=0");
            }
        }
        /// <summary>
        /// Creates StudentShahrieReturnBackDetail when it is missing. Each row carries the
        /// StudentShahrieReturnBack ID it belongs to, along with other-shahrie, doreh and amount
        /// columns.
        /// </summary>
        public void StudentShahrieReturnDetailBackRepair(DBAccess db)
        {
            string TableName = "StudentShahrieReturnBackDetail";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            if (!this.ExistTable(TableName))
            {
                string sqlNewTable = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[ID] [int] NOT NULL," +
                             "	[StudentShahrieReturnBackId] [int] NOT NULL," +
                             "	[OtherShahrieId] [int] NOT NULL," +
                             "	[DorehId] [int] NOT NULL," +
                             "	[Amount] [bigint] NOT NULL, " +
                             "	[SendId] [int] NULL, " +
                             "	[SendState] [tinyint] NULL, " +

                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[ID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                ") ON [PRIMARY] ";

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sqlNewTable = "CREATE TABLE " + TableName + "(" +
                             "	[ID] long PRIMARY KEY NOT NULL," +
                             "	[StudentShahrieReturnBackId] long NOT NULL," +
                             "	[OtherShahrieId] long NOT NULL," +
                             "	[DorehId] long NOT NULL," +
                             "	[Amount] decimal(18,0) NOT NULL, " +
                             "	[SendId] long NULL, " +
                             "	[SendState] byte NULL ) ";
                }

                db.RunSQL(sqlNewTable);
            }
        }
        /// <summary>
        /// Creates StudentShahrieInFuture when it is missing. Unless OnlyClreate is true, it then
        /// moves rows from StudentShahriePaymented into it whenever the linked payment or cheque is
        /// flagged IsPishPardakht=1.
        /// </summary>
        public void StudentShahrieInFutureRepair(DBAccess db,bool OnlyClreate)
        {
            string TableName = "StudentShahrieInFuture";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;
            string sql = "";
            if (!this.ExistTable(TableName))
            {
                sql = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[ID] [int] NOT NULL," +

                             "	[StudentID] [bigint] NOT NULL," +
                             "	[FiscalYearId] [int] NOT NULL," +
                             "	[StudentPaymentID] [int] NULL," +
                             "	[StudentChequeID] [int] NULL," +

                             "	[OtherShahrieId] [int] NOT NULL," +
                             "	[DorehId] [int] NOT NULL," +
                             "	[Amount] [bigint] NOT NULL, " +
                             "	[SendId] [int] NULL, " +
                             "	[SendState] [tinyint] NULL, " +

                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[ID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                ") ON [PRIMARY] ";

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sql = "CREATE TABLE " + TableName + "(" +
                             "	[ID] long PRIMARY KEY NOT NULL," +

                             "	[StudentID] decimal(18,0) NOT NULL," +
                             "	[FiscalYearId] long NOT NULL," +
                             "	[StudentPaymentID] long NULL," +
                             "	[StudentChequeID] long NULL," +

                             "	[OtherShahrieId] long NOT NULL," +
                             "	[DorehId] long NOT NULL," +
                             "	[Amount] decimal(18,0) NOT NULL, " +
                             "	[SendId] long NULL, " +
                             "	[SendState] byte NULL ) ";
                }

                db.RunSQL(sql);
            }
            // With OnlyClreate true the method stops after the table check, and the
            // copy-and-delete below is skipped.
            if (OnlyClreate)
                return;

            //----------------- انتقال درمیان پرداخت ها
            string OpenKala = " ( ";
            // The SELECT feeding the INSERT is wrapped in parentheses for T-SQL. For Access and
            // SqLite the parentheses are replaced by spaces, so those engines get a bare INSERT
            // ... SELECT.
            string CloseKala = " ) ";
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                OpenKala = " ";
                CloseKala = " ";
            }

            // ResetDB is called again here. TableName is still StudentShahrieInFuture, so
            // GetProperID works against the destination table.
            db.ResetDB();
            // The value returned is added to every source ID to form the new ID. For example, if
            // it returns 500, source row 3 is inserted as ID 503.
            long LatestPaymentsID = db.GetProperID("ID");
            // A row qualifies when it has a positive StudentPaymentID pointing at a
            // StudentPayments row with IsPishPardakht=1. A positive StudentChequeID pointing at a
            // StudentCheques row with that flag also qualifies it. This relies on IsPishPardakht
            // existing in both tables.
            sql = 
    "INSERT INTO [StudentShahrieInFuture] " +
     " ([ID],[StudentID],[StudentPaymentID],[StudentChequeID],[OtherShahrieId],[DorehId],[Amount],[EduYearId]) " +
 OpenKala +
 " SELECT (ID+" + LatestPaymentsID + ")AS ID,[StudentID],[StudentPaymentID],[StudentChequeID],[OtherShahrieId],[DorehId],[Amount],[EduYearId] " +
 " FROM StudentShahriePaymented  " +
 " WHERE  ((StudentPaymentID>0)AND(StudentPaymentID IN(SELECT ID FROM StudentPayments WHERE IsPishPardakht=1))) " +
 " OR(       (StudentChequeID>0)AND(StudentChequeID IN(SELECT ID FROM StudentCheques WHERE IsPishPardakht=1))) " +
CloseKala;
            db.RunSQL(sql);
            // The delete uses exactly the same predicate as the insert and runs after it. The rows
            // just copied are removed from StudentShahriePaymented, so each one ends up in only
            // one of the two tables.
            sql =
 "Delete FROM StudentShahriePaymented  " +
 " WHERE  ((StudentPaymentID>0)AND(StudentPaymentID IN(SELECT ID FROM StudentPayments WHERE IsPishPardakht=1))) " +
 " OR(       (StudentChequeID>0)AND(StudentChequeID IN(SELECT ID FROM StudentCheques WHERE IsPishPardakht=1))) ";
            db.RunSQL(sql);
        }
        /// <summary>
        /// Creates Smses when it is missing, with a creation and a send date/time pair stored as
        /// integers, a mobile number, a message, and state and type codes. It then adds the
        /// required StudentId and Melicode columns.
        /// </summary>
        public void SmsesRepair(DBAccess db)
        {
            string TableName = "Smses";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            if (!this.ExistTable(TableName))
            {
                string sqlNewTable = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[ID] [bigint] NOT NULL," +
                             "	[CreateDate] [int] NOT NULL," +
                             "	[CreateTime] [int] NOT NULL," +

                             "	[Mobile] nvarchar(12) NOT NULL, " +
                             "	[Message] nvarchar(250) NOT NULL, " +

                             "	[SmsState] [tinyint] NOT NULL, " +
                             "	[SmsType] [tinyint] NOT NULL, " +

                             "	[SendDate] [int] NOT NULL, " +
                             "	[SendTime] [int] NOT NULL, " +

                             "	[SendId] [int] NULL, " +
                             "	[SendState] [tinyint] NULL, " +

                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[ID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                ") ON [PRIMARY] ";

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sqlNewTable = "CREATE TABLE " + TableName + "(" +
                 "	[ID] decimal(18,0) PRIMARY KEY NOT NULL," +
                 "	[CreateDate] long NOT NULL," +
                 "	[CreateTime] long NOT NULL," +

                 "	[Mobile] text(12) NOT NULL, " +
                 "	[Message] text(250) NOT NULL, " +

                 "	[SmsState] byte NOT NULL, " +
                 "	[SmsType] byte NOT NULL, " +

                 "	[SendDate] long NOT NULL, " +
                 "	[SendTime] long NOT NULL, " +

                 "	[SendId] long NULL, " +
                 "	[SendState] byte NULL ) ";
                }

                db.RunSQL(sqlNewTable);
            }

            //---StudentId:
            if (!this.ExistColumn(TableName, "StudentId"))
            {
                // All rows are deleted before the NOT NULL column is added. The ALTER gives no
                // default, and the engine cannot add a required column with no value to a table
                // that already has rows.
                db.RunSQL("DELETE FROM " + TableName );

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN StudentId decimal(18,0) NOT NULL");
                }
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD StudentId bigint NOT NULL");

            }
            //---MeliCode:
            if (!this.ExistColumn(TableName, "Melicode"))
            {
                // The table is emptied again for Melicode, for the same reason. Any messages
                // stored since StudentId was added are lost when this column is first added.
                db.RunSQL("DELETE FROM " + TableName);

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN Melicode text(10) NOT NULL");
                }
                else
                    db.RunSQL("ALTER TABLE " + TableName + " ADD Melicode nvarchar(10) NOT NULL");

            }

        }
        /// <summary>
        /// Creates SchoolClasses when it is missing. Each class has a title and links to an
        /// EduYearId and a SchoolId, plus the SendId and SendState columns used by most tables in
        /// this file.
        /// </summary>
        public void SchoolClassesRepair(DBAccess db)
        {
            string TableName = "SchoolClasses";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = TableName;

            if (!this.ExistTable(TableName))
            {
                string sqlNewTable = "CREATE TABLE [dbo].[" + TableName + "](" +
                             "	[ID] [int] NOT NULL," +
                             "	[EduYearId] [int] NOT NULL," +
                             "	[SchoolId] [int] NOT NULL," +
                             "	[Title] nvarchar(50) NOT NULL, " +
                             "	[SendId] [int] NULL, " +
                             "	[SendState] [tinyint] NULL, " +

                "CONSTRAINT [PK_" + TableName + "] PRIMARY KEY CLUSTERED " +
                "(" +
                "	[ID] ASC" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                ") ON [PRIMARY] ";

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sqlNewTable = "CREATE TABLE " + TableName + "(" +
                 "	[ID] long PRIMARY KEY NOT NULL," +
                             "	[EduYearId] long NOT NULL," +
                             "	[SchoolId] long NOT NULL," +
                             "	[Title] text(50) NOT NULL, " +
                             "	[SendId] long NULL, " +
                             "	[SendState] byte NULL ) ";
                }

                db.RunSQL(sqlNewTable);
            }
        }
      
    }
}
