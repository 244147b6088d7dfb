/*
 * Schema-upgrade and data-repair steps for the accounting database, run through a DBAccess helper
 * whose query state (TableName, Condition, OrderBy, SelectSql) carries over between calls, which
 * is why most steps call ResetDB and set those fields again before each query. Most repairs check
 * ExistTable or ExistColumn before altering anything, so a rerun skips work already done. Most
 * also branch on ConnectionSetting.CurrentDatabaseType, because Access uses ADD COLUMN with long
 * and byte while the other engines use ADD with int and tinyint. EduYearRepair replaces
 * FiscalYearId links with education-year numbers derived from FiscalYear start dates.
 * AccountRepair adds ownership columns and fixed accounts and, for multi-school organisations,
 * creates one child account per school under 942, using GetSchools to read schools from the live
 * database or from .bak files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Commons;
using System.IO;

namespace common
{
    internal partial class DatabaseUpdater
    {
        public void EduYearDataCheck()
        {
            if (!ExistTable("EduYears")) return;
            string q = "N";
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                q = "";
        }
        /// <summary>
        /// Treats the number's decimal digits as a date whose first four digits are the year; when
        /// the next four characters are "0101" the previous year is returned. Example: 20230101
        /// gives 2022, while 20230921 gives 2023. A value with fewer than eight digits makes
        /// Substring throw.
        /// </summary>
        private int GetEduYear(long fsStartDate)
        {
            int yr = System.Convert.ToInt32(fsStartDate.ToString().Substring(0, 4));
            if(fsStartDate.ToString().Substring(4, 4).Equals("0101"))
                yr--;
            return yr;
        }
        /// <summary>
        /// Converts FiscalYearId references to EduYearId in two groups of tables: the first group
        /// keeps FiscalYearId and the second drops it after copying. A table is converted only
        /// while it lacks EduYearId, so a rerun adds no column and repeats no update.
        /// </summary>
        public void EduYearRepair(DBAccess db)
        {
            StudentShahrieInFutureRepair(db,true);
            db.ResetDB();

            string q = "N";
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                q = "";

            db.TableName = "FiscalYear";
            // ID and StartDate are read as two separate lists and paired by index, so both reads
            // must return the FiscalYear rows in the same order; entry i maps fiscal year
            // FiscalYearIds[i] to GetEduYear(StartDates[i]).
            List<long> FiscalYearIds = db.GetValuesArrayAsLong("ID");
            List<long> StartDates = db.GetValuesArrayAsLong("StartDate");

            List<string> tbls = new List<string>();

            //FiscalYearId to EduYearId
            db.ResetDB();
            
            // First group: EduYearId is added and filled, but FiscalYearId is left in place.
            tbls.Clear();
            tbls.Add("StudentCheques");
            tbls.Add("StudentShahrieReturnBack");            

            tbls.Add("StudentShahriePaymented");
            tbls.Add("StudentShahrieAghsat");                        
                        
            foreach (string tbl in tbls)
            {
                string tn = tbl;

                if (!ExistColumn(tn, "EduYearId"))
                {



                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    {
                        db.RunSQL("ALTER TABLE " + tn + " ADD COLUMN EduYearId long");
                        // One UPDATE per fiscal year fills the new column. For example, fiscal
                        // year 5 starting 20220101 sets EduYearId=2021 on every row with
                        // FiscalYearId=5.
                        for (int i = 0; i < FiscalYearIds.Count; i++)
                        {                            
                            db.RunSQL("UPDATE " + tn + " SET EduYearId=" + GetEduYear(StartDates[i]) + " WHERE FiscalYearId=" + FiscalYearIds[i]);
                        }
                        // Making the column NOT NULL needs every row to have received a value
                        // above, so each row's FiscalYearId must match some FiscalYear ID.
                        db.RunSQL("ALTER TABLE " + tn + " Alter COLUMN EduYearId long NOT NULL ");
                    }
                    else
                    {
                        // Same steps in non-Access syntax: ADD without COLUMN, and int instead of
                        // Access's long.
                        db.RunSQL("ALTER TABLE " + tn + " ADD EduYearId int");
                        for (int i = 0; i < FiscalYearIds.Count; i++)
                        {
                            db.RunSQL("UPDATE " + tn + " SET EduYearId=" + GetEduYear(StartDates[i]) + " WHERE FiscalYearId=" + FiscalYearIds[i]);
                        }
                        db.RunSQL("ALTER TABLE " + tn + " Alter COLUMN EduYearId int NOT NULL ");
                    }
                }
            }

            // Second group: same conversion, after which FiscalYearId is dropped.
            tbls.Clear();
            //FiscalYearId to EduYearId
            tbls.Add("LevelShahrie");
            tbls.Add("OtherShahrieFiscalYear");
            tbls.Add("RebateFiscalYear");
            tbls.Add("StudentShahrieInFuture");
            tbls.Add("StudentOtherShahrie");
            tbls.Add("StudentRebates");
            tbls.Add("StudentFiscalYears");


            foreach (string tbl in tbls)
            {
                string tn = tbl;

                if (!ExistColumn(tn, "EduYearId"))
                {

                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    {
                        db.RunSQL("ALTER TABLE " + tn + " ADD COLUMN EduYearId long");
                        for (int i = 0; i < FiscalYearIds.Count; i++)
                        {
                            db.RunSQL("UPDATE " + tn + " SET EduYearId=" + GetEduYear(StartDates[i]) + " WHERE FiscalYearId=" + FiscalYearIds[i]);
                        }
                        db.RunSQL("ALTER TABLE " + tn + " Alter COLUMN EduYearId long NOT NULL ");
                    }
                    else
                    {
                        db.RunSQL("ALTER TABLE " + tn + " ADD EduYearId int");
                        for (int i = 0; i < FiscalYearIds.Count; i++)
                        {
                            db.RunSQL("UPDATE " + tn + " SET EduYearId=" + GetEduYear(StartDates[i]) + " WHERE FiscalYearId=" + FiscalYearIds[i]);
                        }
                        db.RunSQL("ALTER TABLE " + tn + " Alter COLUMN EduYearId int NOT NULL ");
                    }
                }
                // The drop must come after the fill, because the UPDATEs select rows by
                // FiscalYearId. It is checked on its own so a table that already has EduYearId
                // still loses a leftover FiscalYearId.
                if (ExistColumn(tn, "FiscalYearId"))
                {
                    db.RunSQL("alter table " + tn + " drop column FiscalYearId");
                }
            }
        }

        #region Repairs
        /// <summary>
        /// Reads the organisation type from Org into vt and returns the schools to account for. A
        /// Mojtama organisation gets the SubSchools rows when that table exists; otherwise a single
        /// entry is built from the Org record. An empty Org table leaves vt untouched and returns
        /// an empty list.
        /// </summary>
        public List<SubSchoolClass> GetSchools(DBAccess db, ref  StudentTeacherManagment.VabastegiTypes vt)
        {
            db.ResetDB();
            List<SubSchoolClass> scs = new List<SubSchoolClass>();

            db.TableName = "Org";
            DataTable tbl = db.LoadRecords();

            if (!db.IsEmptyTable(tbl))
            {
                vt = StudentTeacherManagment.VabastegiTypes.Mostaghel;
                // A missing or unconvertible VabastegiType is swallowed, leaving vt as Mostaghel.
                try
                {
                    vt = (StudentTeacherManagment.VabastegiTypes)db.GetValueAsInt("VabastegiType");
                }
                catch
                {
                    
                }
                SubSchoolClass sc;
                // Only Mojtama reads SubSchools here; every other type, MojtamaWithNazer included,
                // gets the single Org entry.
                if (vt == StudentTeacherManagment.VabastegiTypes.Mojtama)
                {
                    if(ExistTable("SubSchools"))
                    {
                        db.TableName = "SubSchools";
                        tbl = db.LoadRecords();
                        // An existing but empty SubSchools table yields an empty list rather than
                        // falling back to the Org record.
                        if (!db.IsEmptyTable(tbl))
                        {
                            foreach (DataRow dr in tbl.Rows)
                            {
                                sc = new SubSchoolClass();
                                sc.ID = System.Convert.ToInt64(dr["ID"].ToString());
                                sc.Title = dr["Title"].ToString();
                                scs.Add(sc);
                            }
                        }
                    }
                    else
                    {
                        // No SubSchools table: db was last pointed at Org, so this builds the same
                        // single entry as the non-Mojtama branch.
                        sc = new SubSchoolClass();
                        sc.ID = db.GetValueAsLong("ID");
                        sc.Title = db.GetValueAsString("Title");
                        scs.Add(sc);
                    }
                    
                }
                else
                {
                    sc = new SubSchoolClass();
                    sc.ID = db.GetValueAsLong("ID");
                    sc.Title = db.GetValueAsString("Title");
                    scs.Add(sc);
                }
            }
            return scs;
        }
        /// <summary>
        /// Same selection as the database overload, but it reads Org.bak and SubSchools.bak from
        /// the folder path through DataPacker.UnpackData and uses the first table of each. There is
        /// no try block here, so an empty Org table or a non-numeric VabastegiType throws to the
        /// caller. An empty SubSchools.bak table returns an empty list.
        /// </summary>
        public List<SubSchoolClass> GetSchools(string path,ref  StudentTeacherManagment.VabastegiTypes vt)
        {
            List<SubSchoolClass> scs = new List<SubSchoolClass>();
            DataSet ds = DataPacker.UnpackData(File.ReadAllBytes(path + "\\Org.bak"));

            DataTable tbl = ds.Tables[0]; 
            vt = StudentTeacherManagment.VabastegiTypes.Mostaghel;
            DataRow dr = tbl.Rows[0];
            vt = (StudentTeacherManagment.VabastegiTypes)System.Convert.ToInt32(dr["VabastegiType"].ToString());
            SubSchoolClass sc;
            if (vt == StudentTeacherManagment.VabastegiTypes.Mojtama)
            {
                if (File.Exists(path + "\\SubSchools.bak"))
                {
                    ds = DataPacker.UnpackData(File.ReadAllBytes(path + "\\SubSchools.bak"));

                    tbl = ds.Tables[0];


                    foreach (DataRow dr2 in tbl.Rows)
                    {
                        sc = new SubSchoolClass();
                        sc.ID = System.Convert.ToInt64(dr2["ID"].ToString());
                        sc.Title = dr2["Title"].ToString();
                        scs.Add(sc);
                    }
                }
                else
                {
                    sc = new SubSchoolClass();
                    sc.ID = System.Convert.ToInt64(dr["ID"].ToString());
                    sc.Title = dr["Title"].ToString();
                    scs.Add(sc);
                }

            }
            else
            {
                sc = new SubSchoolClass();
                sc.ID = System.Convert.ToInt64(dr["ID"].ToString());
                sc.Title = dr["Title"].ToString();
                scs.Add(sc);
            }
          
            return scs;
        }
        /// <summary>
        /// Brings Account up to date in order. It adds columns, inserts accounts 9014 and 9015 when
        /// absent and sets ownership. It then flags the 941 and 942 subtrees and, for Mojtama
        /// organisations, gives each school its own child of 942.
        /// </summary>
        public void AccountRepair(DBAccess db)
        {
            string tblName = "Account";
            db.ResetDB();            

            if (!ExistColumn(tblName, "CreateMiddleForMojtama"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN CreateMiddleForMojtama byte");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD CreateMiddleForMojtama tinyint");
                }
            }

            //Create new accounts
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tblName;

            //Hozine Saier Mazayaa
            db.Condition = "ID=9014";
            // GetCount uses the Condition just set, so the insert runs only when no account with
            // ID 9014 exists. Condition is cleared before the raw SQL runs.
            if (db.GetCount() == 0)
            {
                db.Condition = "";                
                string tit = "هزينه ساير مزايا";
                string sql = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild )";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // Values map by position: ID 9014 under parent 900, then IsActive=1,
                    // AccountBase=0, AccountType=2, IsCost=1, IsRevenue=0, IsPermanent=0,
                    // HasMaliat=0, HasChild=0.
                    sql += " VALUES(9014, 900, '" + tit + "', 1, 0, 2, 1, 0, 0, 0, 0) ";
                }
                else
                {
                    sql += " VALUES(9014, 900, " + DBAccess.NN + "'" + tit + "', 1, 0, 2, 1, 0, 0, 0, 0) ";
                }
                db.RunSQL(sql);
                
            }

            //Hozine Bime Sahm Karfarma
            db.Condition = "ID=9015";
            // Same insert for 9015; only the ID and title differ.
            if (db.GetCount() == 0)
            {
                db.Condition = "";               
                string tit = "هزينه بيمه سهم کارفرما";
                string sql = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild )";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sql += " VALUES(9015, 900, '" + tit + "', 1, 0, 2, 1, 0, 0, 0, 0) ";
                }
                else
                {
                    sql += " VALUES(9015, 900, " + DBAccess.NN + "'" + tit + "', 1, 0, 2, 1, 0, 0, 0, 0) ";
                }
                db.RunSQL(sql);

            }

            //Menshai Hesabha
            db.Condition = "";
            // AccountOwnerType and SchoolId are added under this one check, so SchoolId is taken
            // as present whenever AccountOwnerType exists.
            if (!ExistColumn(tblName, "AccountOwnerType"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN AccountOwnerType byte");
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN SchoolId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD AccountOwnerType tinyint");
                    db.RunSQL("ALTER TABLE " + tblName + " ADD SchoolId int");
                }

                // Delete runs on Temp before GetSoftwareBaseAccountIds is written into it, so the
                // subqueries below test membership against this list.
                db.TableName = "Temp";
                db.Delete();
                foreach (long accId in GetSoftwareBaseAccountIds())
                {
                    db.ResetDB();
                    db.AddFieldValue("ID", accId);
                    db.Insert();
                }

                // Accounts listed in temp get owner type 1 and all others get 2. Every account
                // then gets the current organisation's ID as SchoolId.
                db.RunSQL("UPDATE Account SET AccountOwnerType=" + 1 + " WHERE ID IN (SELECT ID FROM temp)");
                db.RunSQL("UPDATE Account SET AccountOwnerType=" + 2 + " WHERE ID NOT IN (SELECT ID FROM temp)");
                db.RunSQL("UPDATE Account SET SchoolId=" + ZalroNex.Properties.Settings.Default.currentOrgId);
            }

            //RepairSoftwareBaseFlags 
            //For "Hodhoor Moavagheh"
            db.RunSQL("UPDATE Account SET AccountBase=2, CreateMiddleForMojtama=1 WHERE (ID=941)OR(ParentID=941)");
            // The 941 flag update above runs on every call, not only on upgrade. This copies its
            // AccountBase onto the UnChechedBalanceAccounts rows for the same subtree, when that
            // table exists.
            if(ExistTable("UnChechedBalanceAccounts"))
                db.RunSQL("UPDATE UnChechedBalanceAccounts SET AccountBase=2 WHERE AccountId IN(SELECT ID FROM Account WHERE (ID=941)OR(ParentID=941))");

            //Adding data for account 942
            StudentTeacherManagment.VabastegiTypes vt = StudentTeacherManagment.VabastegiTypes.Mostaghel;
            // GetSchools fills vt. MojtamaWithNazer also passes the check below, and for that type
            // GetSchools returns the single Org entry.
            List<SubSchoolClass> scs = GetSchools(db, ref vt);
            if (vt == StudentTeacherManagment.VabastegiTypes.Mojtama || vt == StudentTeacherManagment.VabastegiTypes.MojtamaWithNazer)
            {
                db.ResetDB();
                db.TableName = "Account";
                db.Condition = "(ParentID=942)";
                DataTable tbl2 = db.LoadRecords();
                // Per-school checks run only when the number of children of 942 differs from the
                // number of schools; equal counts skip the whole block.
                if (tbl2.Rows.Count != scs.Count)
                {
                    for (int i = 0; i < scs.Count; i++)
                    {
                        db.ResetDB();
                        db.TableName = "Account";
                        db.Condition = "(ParentID=942)AND(SchoolId=" + scs[i].ID + ")";
                        // A school gets a new account only when no child of 942 already carries
                        // its SchoolId.
                        if (db.GetCount() == 0)
                        {
                            string accId = "942";
                            // The ID is 942 followed by the school's list index padded to two
                            // digits: index 3 gives 94203 and index 12 gives 94212. The index is a
                            // position in the GetSchools list, not the school ID, so IDs follow
                            // that list's order.
                            if (i < 10) accId = "9420" + i;
                            else
                                accId = "942" + i;

                            // Doubling single quotes lets a title containing an apostrophe sit
                            // inside the quoted SQL literal; a null title becomes empty.
                            string safeTitle = (scs[i].Title ?? "").Replace("'", "''");

                            db.ResetDB();
                            string sql = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, SchoolId)";
                            // Values map by position: IsActive=1, AccountBase=2, AccountType=2,
                            // IsCost=0, IsRevenue=0, IsPermanent=1, HasMaliat=0, HasChild=0, then
                            // the school's ID.
                            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                            {
                                sql += " VALUES(" + accId + ", 942, '" + safeTitle + "', 1, 2, 2, 0, 0, 1, 0, 0, " + scs[i].ID + ") ";
                            }
                            else
                            {
                                sql += " VALUES(" + accId + ", 942, " + DBAccess.NN + "'" + safeTitle + "', 1, 2, 2, 0, 0, 1, 0, 0, " + scs[i].ID + ") ";
                            }
                            db.RunSQL(sql);
                            // Existing postings to account 942 are copied only when the account
                            // for index 0 is created here; schools at later indexes start with no
                            // copied rows.
                            if (i == 0)
                            {
                                //Transfer Data ...
                                db.ResetDB();
                                db.TableName = "docrows";
                                db.Condition = "(accountId=942)";
                                DataTable counts = db.LoadRecords();
                                db.Condition = "";
                                // GetProperID supplies the first new docRowID. pId is incremented
                                // after each copy, so the copies get consecutive IDs.
                                long pId = db.GetProperID("docRowID");
                                foreach (DataRow dr in counts.Rows)
                                {
                                    db.Condition = "";
                                    db.TableName = "docrows";
                                    db.ResetDB();
                                    db.AddFieldValue("docRowID", pId);
                                    // Each copy records its source row in ParentRowId and keeps
                                    // the document, debtor, creditor and IsCheque values. It posts
                                    // to the new account with DailyPageNo 0 and a rowOrder one
                                    // higher, while the source rows stay on 942.
                                    db.AddFieldValue("ParentRowId", System.Convert.ToInt64(dr["docRowID"].ToString()));
                                    db.AddFieldValue("docId", System.Convert.ToInt64(dr["docId"].ToString()));
                                    db.AddFieldValue("debtor", System.Convert.ToInt64(dr["debtor"].ToString()));
                                    db.AddFieldValue("creditor", System.Convert.ToInt64(dr["creditor"].ToString()));
                                    db.AddFieldValue("AccountID", accId);
                                    db.AddFieldValue("DailyPageNo", 0);
                                    db.AddFieldValue("rowOrder", System.Convert.ToInt16(dr["rowOrder"].ToString()) + 1);
                                    if (dr["autoAccountItemCode"] != null)
                                        db.AddFieldValue("autoAccountItemCode", dr["autoAccountItemCode"].ToString());
                                    else
                                        db.AddFieldValue("autoAccountItemCode", "");

                                    db.AddFieldValue("IsCheque", System.Convert.ToInt32(dr["IsCheque"].ToString()));
                                    db.Insert();

                                    db.ResetDB();
                                    db.TableName = "DocRowDetails";
                                    db.AddFieldValue("docRowID", pId);
                                    // DocRowDetails rows that referenced the source row are
                                    // re-pointed to its copy, so details follow the posting to the
                                    // school account.
                                    db.Condition = "docRowId=" + dr["docRowID"].ToString();
                                    db.Update();
                                    pId++;

                                }
                            }
                        }
                        // This runs for every school index, whether or not an account was created
                        // for it.
                        db.ResetDB();
                        if (ExistTable("UnChechedBalanceAccounts"))
                            db.RunSQL("UPDATE UnChechedBalanceAccounts SET AccountBase=2 WHERE AccountId IN(SELECT ID FROM Account WHERE (ID=942)OR(ParentID=942))");
                    }
                }
            }
            // Runs for every organisation type, after any 942 children were created, so new
            // children are flagged too.
            db.RunSQL("UPDATE Account SET AccountBase=2, CreateMiddleForMojtama=1 WHERE (ID=942)OR(ParentID=942)");
        }
        /// <summary>
        /// Adds the Org columns VabastegiType (existing rows set to 1), ParentId and
        /// SubSchoolsCount. On Access it also widens Title and Address to text(100) on every call,
        /// not only when a column is missing.
        /// </summary>
        public void OrgRepair(DBAccess db)
        {
            string tblName = "Org";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tblName;

            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                db.RunSQL("ALTER TABLE " + tblName + " Alter COLUMN Title text(100)");
                db.RunSQL("ALTER TABLE " + tblName + " Alter COLUMN Address text(100)");

                if (!ExistColumn(tblName, "VabastegiType"))
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN VabastegiType byte");
                    db.RunSQL("UPDATE " + tblName + " SET VabastegiType=1");
                }
                if (!ExistColumn(tblName, "ParentId"))
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN ParentId long");
                }
            }
            else
            {
                if (!ExistColumn(tblName, "VabastegiType"))
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD VabastegiType tinyint");
                    db.RunSQL("UPDATE " + tblName + " SET VabastegiType=1");
                }
                if (!ExistColumn(tblName, "ParentId"))
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD ParentId int");
                }
            }
            if (!ExistColumn(tblName, "SubSchoolsCount"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN SubSchoolsCount byte");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD SubSchoolsCount tinyint");
                }

                // SubSchoolsCount is set on every Org row to the number of SubSchools rows, or 0
                // when the query returns none.
                db.ResetDB();
                db.SelectSql = "SELECT * FROM SubSchools";
                DataTable tbl = db.LoadRecords();
                int cnt = 0;
                if (!db.IsEmptyTable(tbl))
                    cnt = tbl.Rows.Count;

                db.RunSQL("UPDATE " + tblName + " SET SubSchoolsCount=" + cnt);
                //Update Security Code
                db.ResetDB();
                db.TableName = tblName;
                // The hash input joins fixed markers with ID, RegionID, Title, Gender, LevelID,
                // SchoolTypeID, SubSchoolsCount, PortalState and the two operation flags. That is
                // why it is recomputed only after SubSchoolsCount is filled above; run earlier, it
                // would hash the column before it holds the count.
                if (db.GetCount() > 0)
                {
                    string pt = "spz" + db.GetValue("ID").ToString()
                  + db.GetValue("RegionID")
                   + db.GetValue("Title") 
                  + "co" +   db.GetValue("Gender") 
                   + db.GetValue("LevelID") + db.GetValue("SchoolTypeID") + db.GetValue("SubSchoolsCount") + db.GetValueAsString("PortalState")+ "Vasta" + db.GetValue("HasStudentOperations").ToString() + db.GetValue("HasEmployeeOperations").ToString();
                    db.AddFieldValue("SecurityCode", Functions.GetHashId(pt));
                    db.Update();
                }
                db.ResetDB();
            }
        }
        /// <summary>
        /// Adds a nullable EduYearId to Docs. Unlike EduYearRepair, it leaves existing rows
        /// unfilled.
        /// </summary>
        public void DocsRepair(DBAccess db)
        {
            string tblName = "Docs";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tblName;

            if (!ExistColumn(tblName, "EduYearId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN EduYearId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD EduYearId int");
                }
            }
        }      
        /// <summary>
        /// Creates StudentShahriePaymented when missing, then adds DorehId, with existing rows set
        /// to 0, and GhestId, left empty.
        /// </summary>
        public void StudentShahriePaymentedRepair(DBAccess db)
        {
            string tblName = "StudentShahriePaymented";           
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            if (!ExistTable(tblName))
            {
                string sql = "CREATE TABLE " + tblName + "(  " +
	"\t[ID] long PRIMARY KEY NOT NULL,  " +
	"\t[StudentPaymentID] long  NULL,  " +
	"\t[StudentChequeID] long  NULL,  " +
	"\t[StudentId] long  NULL,  " +
	"\t[OtherShahrieId] long  NULL,  " +
	"\t[FiscalYearId] long  NULL,  " +
	"\t[Amount] long NULL) ";
                // long is Access's type; SQL Server's is bigint.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer || ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
                    sql = sql.Replace(" long ", " bigint ");

                // The replacement matches long only between spaces, which every column definition
                // above has. Engines other than SqlServer and SQLExpress run the text with long
                // unchanged.
                db.RunSQL(sql);
            }
            if (!ExistColumn(tblName, "DorehId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN DorehId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD DorehId int");
                }
                // Rows that existed before the column was added get 0 instead of staying empty.
                db.RunSQL("UPDATE " + tblName + " SET DorehId=0");
            }
            if (!ExistColumn(tblName, "GhestId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN GhestId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + tblName + " ADD GhestId int");
                }
                
            }
        }
        /// <summary>
        /// Adds Title to Vams with the same ADD COLUMN text(150) statement on every engine, then
        /// writes one fixed default title into each existing row. The non-Access branch differs
        /// only by the DBAccess.NN prefix on the literal.
        /// </summary>
        public void VamsRepair(DBAccess db)
        {
            string tblName = "Vams";
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tblName;

            if (!ExistColumn(tblName, "Title"))
            {
                db.RunSQL("ALTER TABLE " + tblName + " ADD COLUMN Title text(150)");

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("UPDATE " + tblName + " SET Title='\u0081وام مساعده'");
                }
                else
                {
                    db.RunSQL("UPDATE " + tblName + " SET Title=" + DBAccess.NN + "'\u0081وام مساعده'");
                }
            }
        }
        #endregion
    }
}
