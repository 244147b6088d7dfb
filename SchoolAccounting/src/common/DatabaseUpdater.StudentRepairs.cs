/*
 * Brings the student tables (cheques, students and instalments) up to the current schema on an
 * existing database. Each method checks for a column or table with ExistColumn/ExistTable and,
 * only when it is missing, adds it and usually backfills existing rows. The DDL syntax and types
 * depend on ConnectionSetting.CurrentDatabaseType: Access/Access2010 uses "ADD COLUMN" with Access
 * types (long, byte, text), and most other branches use "ADD" with SQL Server-style types (int,
 * tinyint, nvarchar). Because most steps are guarded, the methods can be rerun, but a few
 * statements run on every call. All three methods share the one DBAccess passed in and clear its
 * Condition and OrderBy before use.
 */
using System;
using System.Collections.Generic;
using Commons;
using AccountingEngin;
namespace common
{
    partial class DatabaseUpdater
    {
        
        /// <summary>
        /// Adds missing columns to StudentCheques, derives ChequeState from the date columns, and
        /// removes payment links to cheques that no longer exist. The ChequeState backfill reads
        /// PassDate, ReturnBackDate, ForooshDate and NotPassDate, so those columns must already
        /// exist when it runs. On Access, ForooshDate is added in the block just before it.
        /// </summary>
        public void StudentChequesRepair(DBAccess db)
        {
            string TableName="StudentCheques";

            // The DBAccess is shared with the other repair methods, so any Condition and OrderBy
            // left by an earlier caller are cleared before this table is worked on.
            db.Condition="";
            db.ResetDB();
            db.OrderBy="";

            db.TableName=TableName;
            // These four columns are added only for Access databases; other database types get no
            // step for them here.
            if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
            {
                if (!ExistColumn(TableName,"ForooshDate"))
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN ForooshDate long");
                }
                if (!ExistColumn(TableName,"CreditorAccountId"))
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN CreditorAccountId long");
                }
                if (!ExistColumn(TableName,"CreditorName"))
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN CreditorName text(50)");
                }
                if (!ExistColumn(TableName,"docId4"))
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN docId4 long");
                }
                

            }
            // ChequeState is computed only once, when the column is first created.
            if (!ExistColumn(TableName,"ChequeState"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN ChequeState byte");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD ChequeState tinyint");
                // Later UPDATEs overwrite earlier ones, so the last matching rule wins. Every row
                // starts at 1; a passed cheque becomes 3, a returned one 5, a ForooshDate one 6,
                // and a NotPassDate one 7. For example, a row with PassDate>0 and NotPassDate>0
                // ends at 7. A row with only ReturnBackDate>0 ends at 5.
                db.RunSQL("UPDATE "+TableName+" SET ChequeState="+Convert.ToString(1));
                db.RunSQL("UPDATE "+TableName+" SET ChequeState="+Convert.ToString(3)+" WHERE (PassDate>0)");
                db.RunSQL("UPDATE "+TableName+" SET ChequeState="+Convert.ToString(5)+" WHERE (ReturnBackDate>0)");
                db.RunSQL("UPDATE "+TableName+" SET ChequeState="+Convert.ToString(6)+" WHERE (ForooshDate>0)");
                db.RunSQL("UPDATE "+TableName+" SET ChequeState="+Convert.ToString(7)+" WHERE (NotPassDate>0)");
            }
            // When BankId is added, the BankBranch text of every row is set to '0'. No value is
            // written to BankId itself.
            if (!ExistColumn(TableName,"BankId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN BankId long");
                    db.RunSQL("UPDATE "+TableName+" SET BankBranch='0'");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD BankId int");
                    // DBAccess.NN gives the N prefix on SQL Server, making the literal a Unicode
                    // string to suit its nvarchar columns.
                    db.RunSQL("UPDATE "+TableName+" SET BankBranch=" + DBAccess.NN + "'0'");
                }
            }
            // Access stores this account id as decimal(18,0), other types as bigint. There is no
            // backfill, so existing rows keep NULL.
            if (!ExistColumn(TableName,"TankhahAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN TankhahAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD TankhahAccountId bigint");
            }
            if (!ExistColumn(TableName,"SandooghAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN SandooghAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD SandooghAccountId bigint");
                // Only cheques with no bank account (BankAccountId zero, negative or NULL) get
                // Accounts.SandooghAccountId, which is concatenated into the SQL as text. Cheques
                // that have a bank account keep NULL.
                db.RunSQL("UPDATE "+TableName+" SET SandooghAccountId="+Accounts.SandooghAccountId+" WHERE (BankAccountId<=0)OR(BankAccountId IS NULL)");
            }
            if (!ExistColumn(TableName,"IsPishPardakht"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN IsPishPardakht byte");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD IsPishPardakht tinyint");
                // Existing cheques are marked as not IsPishPardakht (0).
                db.RunSQL("UPDATE "+TableName+" SET IsPishPardakht=0");
            }
            // There is no backfill, so existing rows keep NULL for PishPardakhtDocId.
            if (!ExistColumn(TableName,"PishPardakhtDocId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN PishPardakhtDocId long");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD PishPardakhtDocId int");
            }
            if (!ExistColumn(TableName,"AccountingType"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN AccountingType byte");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD AccountingType tinyint");
                // Every existing cheque gets AccountingType 1.
                db.RunSQL("UPDATE "+TableName+" SET AccountingType=1");
            }

            // The column is first added as nullable, then filled with 0, and only then altered to
            // NOT NULL. Making it NOT NULL before the fill would meet NULLs in existing rows.
            if (!ExistColumn(TableName,"FutureFiscalYearId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN FutureFiscalYearId long");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD FutureFiscalYearId int");
                db.RunSQL("UPDATE "+TableName+" SET FutureFiscalYearId=0");
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ALTER COLUMN FutureFiscalYearId long NOT NULL");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ALTER COLUMN FutureFiscalYearId int NOT NULL");
            }
            // Existing cheques get ExtraAmount 0, so later arithmetic on the column doesn't meet
            // NULL.
            if (!ExistColumn(TableName,"ExtraAmount"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN ExtraAmount decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD ExtraAmount bigint");
                db.RunSQL("UPDATE "+TableName+" SET ExtraAmount=0");
            }

            // This runs on every call, not only when ChequeState is created. Each rerun therefore
            // resets returned cheques to 5, even if a later rule had set them to 6 or 7. For
            // example, a row with ReturnBackDate>0 and NotPassDate>0 gets 7 at creation and then 5
            // here.
            db.RunSQL("UPDATE " + TableName + " SET ChequeState=" + 5 + " WHERE ReturnBackDate>0");
            // This runs on every call and deletes StudentShahriePaymented rows whose
            // StudentChequeID matches no cheque ID. Under SQL NOT IN semantics, rows whose
            // StudentChequeID is NULL are not deleted.
            db.RunSQL("DELETE FROM StudentShahriePaymented WHERE StudentChequeID NOT IN (SELECT ID FROM "+TableName+")");
        }

        /// <summary>
        /// On Access, widens Student.ID and the StudentID columns of the related tables to
        /// decimal(18,0) NOT NULL. It then adds the contact, identity and family columns that are
        /// missing, fills each with an empty or zero default, and widens IDNo to 15 characters.
        /// </summary>
        public void StudentRepair(DBAccess db)
        {
            string TableName="Student";
            db.Condition="";
            db.ResetDB();
            db.OrderBy="";
            db.TableName=TableName;
            // This is not guarded and runs on every call, but only for Access.
            if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                db.RunSQL("ALTER TABLE "+TableName+" Alter COLUMN ID decimal(18,0) NOT NULL ");
            // The loop walks the list for every database type, but its body issues SQL only on
            // Access.
            foreach (string stTbl in new List<String>(new string[]{"StudentCheques","StudentCourses","StudentFiscalYears","StudentOtherShahrie","StudentPayments",
                "StudentRebates","StudentShahrieAghsat","StudentShahriePaymented","StudentSpecificPayments","StudentShahriePaymented"}))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+stTbl+" Alter COLUMN StudentID decimal(18,0) NOT NULL ");
                
            }
            // Phone, Mobile and Address are added with "ADD COLUMN ... text(n)" whatever the
            // database type. Only their backfill literals differ by type.
            if (!ExistColumn(TableName,"Phone"))
            {
                db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN Phone text(50)");
                // Existing rows get an empty string instead of NULL. Outside Access the literal
                // carries DBAccess.NN (N'' on SQL Server only).
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("UPDATE "+TableName+" SET Phone=''");
                else
                    db.RunSQL("UPDATE "+TableName+" SET Phone=" + DBAccess.NN + "''");
            }
            // Mobile is limited to 12 characters. Existing rows get an empty string.
            if (!ExistColumn(TableName,"Mobile"))
            {
                db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN Mobile text(12)");
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("UPDATE "+TableName+" SET Mobile=''");
                else
                    db.RunSQL("UPDATE "+TableName+" SET Mobile=" + DBAccess.NN + "''");
            }
            // Address is limited to 100 characters. Existing rows get an empty string.
            if (!ExistColumn(TableName,"Address"))
            {
                db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN Address text(100)");
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("UPDATE "+TableName+" SET Address=''");
                else
                    db.RunSQL("UPDATE "+TableName+" SET Address=" + DBAccess.NN + "''");
            }
            // From here on, the ALTER statement itself differs by type: Access uses text(n) and
            // the others use nvarchar(n) with the DBAccess.NN prefix on the empty literal.
            if (!ExistColumn(TableName,"MeliCode"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN MeliCode text(10)");
                    db.RunSQL("UPDATE "+TableName+" SET MeliCode=''");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD MeliCode nvarchar(10)");
                    db.RunSQL("UPDATE "+TableName+" SET MeliCode=" + DBAccess.NN + "''");
                }
            }
            // IDNo is created with 10 characters; the unguarded ALTER further down widens it to
            // 15.
            if (!ExistColumn(TableName,"IDNo"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN IDNo text(10)");
                    db.RunSQL("UPDATE "+TableName+" SET IDNo=''");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD IDNo nvarchar(10)");
                    db.RunSQL("UPDATE "+TableName+" SET IDNo=" + DBAccess.NN + "''");
                }
            }
            // BirthPlace holds up to 30 characters. Existing rows get an empty string.
            if (!ExistColumn(TableName,"BirthPlace"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN BirthPlace text(30)");
                    db.RunSQL("UPDATE "+TableName+" SET BirthPlace=''");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD BirthPlace nvarchar(30)");
                    db.RunSQL("UPDATE "+TableName+" SET BirthPlace=" + DBAccess.NN + "''");
                }
            }
            // BirthDate is stored as an integer (long on Access, int otherwise), and existing rows
            // get 0 rather than NULL.
            if (!ExistColumn(TableName,"BirthDate"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN BirthDate long");
                    db.RunSQL("UPDATE "+TableName+" SET BirthDate=0");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD BirthDate int");
                    db.RunSQL("UPDATE "+TableName+" SET BirthDate=0");
                }
            }
            // Gender, FatherJobId and MotherJobId are one-byte codes (byte/tinyint), and existing
            // rows are set to 0.
            if (!ExistColumn(TableName,"Gender"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN Gender byte");
                    db.RunSQL("UPDATE "+TableName+" SET Gender=0");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD Gender tinyint");
                    db.RunSQL("UPDATE "+TableName+" SET Gender=0");
                }
            }
            // Same byte/tinyint pattern as Gender, defaulting existing rows to 0.
            if (!ExistColumn(TableName,"FatherJobId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN FatherJobId byte");
                    db.RunSQL("UPDATE "+TableName+" SET FatherJobId=0");

                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD FatherJobId tinyint");
                    db.RunSQL("UPDATE "+TableName+" SET FatherJobId=0");

                }
            }
            // Same byte/tinyint pattern as Gender, defaulting existing rows to 0.
            if (!ExistColumn(TableName,"MotherJobId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN MotherJobId byte");
                    db.RunSQL("UPDATE "+TableName+" SET MotherJobId=0");

                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD MotherJobId tinyint");
                    db.RunSQL("UPDATE "+TableName+" SET MotherJobId=0");

                }
            }
            // Moadel is floating point: double on Access, real otherwise. The fill to 0 runs after
            // either branch.
            if (!ExistColumn(TableName,"Moadel"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN Moadel double");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD Moadel real");
                }
                db.RunSQL("UPDATE "+TableName+" SET Moadel=0");

            }
            // This runs on every call, after the IDNo block, so IDNo already exists when it is
            // altered. Moving it above that block would make the ALTER target a missing column on
            // a database being upgraded for the first time.
            if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                db.RunSQL("ALTER TABLE "+TableName+" Alter COLUMN IDNo text(15) ");
            else if (ConnectionSetting.CurrentDatabaseType != DatabaseType.SqLite) // SQLite takes any value in a column; it has no ALTER COLUMN
                db.RunSQL("ALTER TABLE "+TableName+" Alter COLUMN IDNo nvarchar(15) ");
            // All existing students are assigned to the organisation id stored in the application
            // settings (currentOrgId) at the time of the upgrade.
            if (!ExistColumn(TableName,"SchoolId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN SchoolId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD SchoolId int");
                    
                }
                // The setting value is concatenated into the statement as its string form.
                db.RunSQL("UPDATE "+TableName+" SET SchoolId="+ZalroNex.Properties.Settings.Default.currentOrgId);

            }
            // When BastankaranAccountId is added, each row copies its own CreditorAccountId. The
            // UPDATE therefore relies on Student having a CreditorAccountId column.
            if (!ExistColumn(TableName,"BastankaranAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN BastankaranAccountId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD BastankaranAccountId bigint");
                    
                }
                db.RunSQL("UPDATE "+TableName+" SET BastankaranAccountId=CreditorAccountId");

            }
            // FatherMobile and MotherMobile follow the 12-character Mobile size. Existing rows get
            // an empty string.
            if (!ExistColumn(TableName,"FatherMobile"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN FatherMobile text(12)");
                    db.RunSQL("UPDATE "+TableName+" SET FatherMobile=''");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD FatherMobile nvarchar(12)");
                    db.RunSQL("UPDATE "+TableName+" SET FatherMobile=" + DBAccess.NN + "''");
                }
            }
            // Same pattern as FatherMobile: a 12-character column, with existing rows set to an
            // empty string.
            if (!ExistColumn(TableName,"MotherMobile"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN MotherMobile text(12)");
                    db.RunSQL("UPDATE "+TableName+" SET MotherMobile=''");
                }
                else
                {
                    db.RunSQL("ALTER TABLE "+TableName+" ADD MotherMobile nvarchar(12)");
                    db.RunSQL("UPDATE "+TableName+" SET MotherMobile=" + DBAccess.NN + "''");
                }
            }
        }
        /// <summary>
        /// Creates StudentShahrieAghsat if it doesn't exist, then adds the account and ExtraAmount
        /// columns also added to StudentCheques. It uses the same types, and SandooghAccountId gets
        /// the same bank-account backfill.
        /// </summary>
        public void StudentShahrieAghsatRepair(DBAccess db)
        {
            string TableName="StudentShahrieAghsat";
            db.Condition="";
            db.ResetDB();
            db.OrderBy="";

            // The CREATE statement uses Access types (long, text(50)) for every database type.
            if (!ExistTable(TableName))
            {
                // ID is a plain primary key with no auto-number, so inserts must supply it.
                // Bracketed identifiers quote the column names.
                string sql="CREATE TABLE "+TableName+"( " +
                    " \t[ID] long PRIMARY KEY NOT NULL, "  +
                    " \t[FiscalYearId] long NOT NULL, "  +
                    " \t[StudentID] long NOT NULL, "  +
                    " \t[GhestDate] long NOT NULL, " +
                    " \t[PayDate] long NULL, "  +
                    " \t[FishNo] text(50) NULL, "  +
                    " \t[BankAccountId] long NULL, "  +
                    " \t[docId] long NULL, "  +
                    " \t[Amount] long NULL"  +
                    ") ";
                db.RunSQL(sql);
            }
			
			// There is no backfill, so existing instalments keep NULL for TankhahAccountId.
			if (!ExistColumn(TableName,"TankhahAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN TankhahAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD TankhahAccountId bigint");
            }
            // As for cheques, only instalments with BankAccountId zero, negative or NULL are given
            // Accounts.SandooghAccountId.
            if (!ExistColumn(TableName,"SandooghAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN SandooghAccountId decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD SandooghAccountId bigint");
                db.RunSQL("UPDATE "+TableName+" SET SandooghAccountId="+Accounts.SandooghAccountId+" WHERE (BankAccountId<=0)OR(BankAccountId IS NULL)");
            }
            // Existing instalments get ExtraAmount 0, so the column holds no NULLs after it is
            // added.
            if (!ExistColumn(TableName,"ExtraAmount"))
            {
                if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || ConnectionSetting.CurrentDatabaseType==DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE "+TableName+" ADD COLUMN ExtraAmount decimal(18,0)");
                else
                    db.RunSQL("ALTER TABLE "+TableName+" ADD ExtraAmount bigint");
                db.RunSQL("UPDATE "+TableName+" SET ExtraAmount=0");
            }
        }
    }
}
