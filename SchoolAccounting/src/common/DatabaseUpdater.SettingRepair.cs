/*
 * Upgrades the Setting table in place and seeds the Account rows that its new columns point at.
 * Most steps first ask ExistColumn, so a column and its starting value are added once and a later
 * call skips that step. The PortalAddress update and the dbVersion-gated web service update are
 * exceptions and run whenever they are reached. Access statements use ADD COLUMN, other databases
 * use ADD with different type names, and every non-Access string literal carries a DBAccess.NN
 * prefix. Account seeding follows GetSchools: with no schools, or a VabastegiType other than
 * Mojtama, one flat account is made; otherwise a parent account gets one child per school. The
 * shared db object keeps TableName, Condition and SelectSql between calls, so each step resets or
 * sets them before it queries.
 */
using System;
using System.Data;
using Commons;
using StudentTeacherManagment;
using System.Collections.Generic;

namespace common
{
    partial class DatabaseUpdater
    {
        /// <summary>
        /// Steps run top to bottom and return nothing. Each guarded step checks the columns as they
        /// stand at that moment, so a second call skips any column an earlier call added.
        /// </summary>
        public void SettingRepair(DBAccess db)
        {
            string SettingTitle = "Setting";
            // Clears any Condition and OrderBy left by a previous caller and points db at Setting.
            // Later GetValueAsLong and GetCount calls read with whatever TableName and Condition
            // are set at that time.
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = SettingTitle;

            // Access databases get a batch of columns here that the other branch does not add.
            // Both branches add PortalSchoolId and PortalLevelId, typed long on Access and int
            // elsewhere.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                // Each pair below adds one long column and fills it with a fixed starting account
                // ID. The UPDATE has no WHERE, so every Setting row gets the same value.
                if (!ExistColumn(SettingTitle, "SayerMazayaAccountID"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SayerMazayaAccountID long");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SayerMazayaAccountID=9014");
                }

                if (!ExistColumn(SettingTitle, "SchoolInsuranceAccountId"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SchoolInsuranceAccountId long");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SchoolInsuranceAccountId=9015");
                }

                if (!ExistColumn(SettingTitle, "EblaghAccountId"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN EblaghAccountId long");
                    // Unlike its neighbours, EblaghAccountId is seeded from the HoghoghAccountId
                    // column of the same row, so that column must already exist when this runs.
                    db.RunSQL("UPDATE " + SettingTitle + " SET EblaghAccountId=HoghoghAccountId");
                }

                if (!ExistColumn(SettingTitle, "BedehkaranEmployeeAccountId"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN BedehkaranEmployeeAccountId long");
                    db.RunSQL("UPDATE " + SettingTitle + " SET BedehkaranEmployeeAccountId=1302");
                }

                if (!ExistColumn(SettingTitle, "AsnadPardakhtaniAccountId"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN AsnadPardakhtaniAccountId long");
                    db.RunSQL("UPDATE " + SettingTitle + " SET AsnadPardakhtaniAccountId=400");
                }

                if (!ExistColumn(SettingTitle, "IntegrateSaveStudentChequesDocs"))
                {
                    // On Access this flag column is tinyint and starts at 1 for every row.
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN IntegrateSaveStudentChequesDocs tinyint");
                    db.RunSQL("UPDATE " + SettingTitle + " SET IntegrateSaveStudentChequesDocs=1");
                }

                if (!ExistColumn(SettingTitle, "PortalSchoolId"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN PortalSchoolId long");
                    db.RunSQL("UPDATE " + SettingTitle + " SET PortalSchoolId=30");
                }

                if (!ExistColumn(SettingTitle, "PortalLevelId"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN PortalLevelId long");
                    // PortalLevelId starts at 0 and PortalSchoolId at 30. The non-Access branch
                    // below uses the same two values.
                    db.RunSQL("UPDATE " + SettingTitle + " SET PortalLevelId=0");
                }
            }
            else
            {
                // Non-Access databases get only the two portal columns in this block, typed int
                // rather than long.
                if (!ExistColumn(SettingTitle, "PortalSchoolId"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD PortalSchoolId int");
                    db.RunSQL("UPDATE " + SettingTitle + " SET PortalSchoolId=30");
                }

                if (!ExistColumn(SettingTitle, "PortalLevelId"))
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD PortalLevelId int");
                    db.RunSQL("UPDATE " + SettingTitle + " SET PortalLevelId=0");
                }
            }

            // Adds StudentTasvieDaramadAccountId, first set to -1, then creates account 8020 if no
            // account has that ID. The setting is switched to 8020 only when this step inserts the
            // account, so an existing 8020 leaves the value at -1.
            if (!ExistColumn(SettingTitle, "StudentTasvieDaramadAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN StudentTasvieDaramadAccountId long");
                else
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD StudentTasvieDaramadAccountId bigint");

                db.RunSQL("UPDATE " + SettingTitle + " SET StudentTasvieDaramadAccountId=-1");

                VabastegiTypes VabastegiType = VabastegiTypes.Mostaghel;
                // GetSchools returns the school list and writes the school grouping into
                // VabastegiType through ref. The Mostaghel start value is what the test below sees
                // if GetSchools leaves it unchanged.
                List<SubSchoolClass> lstSchools = GetSchools(db, ref VabastegiType);
                // Flat layout, taken when there are no schools or the grouping is anything but
                // Mojtama. Account 8020 then carries the first school's ID, or 0 when the list is
                // empty.
                if (lstSchools.Count == 0 || VabastegiType != VabastegiTypes.Mojtama)
                {
                    db.ResetDB();
                    db.TableName = "Account";
                    db.Condition = "ID=8020";

                    // GetCount runs on the Account table with Condition ID=8020, so the insert
                    // happens only when that ID is free.
                    if (db.GetCount() == 0)
                    {
                        long ParentID = 800;
                        long SchoolID = 0;
                        if (lstSchools.Count > 0)
                            SchoolID = lstSchools[0].ID;

                        // Reads DaramadShahrieAccountId from Setting with no condition. That ID is
                        // then looked up in Account so its ParentId can be borrowed.
                        db.TableName = SettingTitle;
                        db.Condition = "";
                        ParentID = db.GetValueAsLong("DaramadShahrieAccountId");

                        db.TableName = "Account";
                        // Example: if DaramadShahrieAccountId is 8010 and account 8010 has
                        // ParentId 800, account 8020 is inserted under 800, beside 8010. If the
                        // lookup throws, the catch sets the parent to 0.
                        db.Condition = "ID=" + ParentID;
                        try
                        {
                            ParentID = Convert.ToInt64(db.GetValueAsLong("ParentId"));
                        }
                        catch
                        {
                            ParentID = 0;
                        }

                        // Clears the ID filter so it does not stay on db after the insert.
                        db.Condition = "";
                        string Title = "درآمد ناشي از تسويه دانش آموزان";
                        // Column order of the INSERT, shared by every account insert in this
                        // method. The VALUES lists below must match it position by position.
                        String query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                        if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                        {
                            // Values after the title, in column order: IsActive 1, AccountBase 1,
                            // AccountType 2, IsCost 0, IsRevenue 1, IsPermanent 0, HasMaliat 0,
                            // HasChild 0, AccountOwnerType 1, then SchoolId.
                            query += " VALUES(8020, " + ParentID + ", '" + Title + "', 1, 1, 2, 0, 1, 0, 0, 0, 1, " + SchoolID + ") ";
                        }
                        else
                        {
                            // Same row for non-Access databases. The only difference is
                            // DBAccess.NN placed before the quoted title.
                            query += " VALUES(8020, " + ParentID + ", " + DBAccess.NN + "'" + Title + "', 1, 1, 2, 0, 1, 0, 0, 0, 1, " + SchoolID + ") ";
                        }
                        db.RunSQL(query);
                        db.RunSQL("UPDATE " + SettingTitle + " SET StudentTasvieDaramadAccountId=8020");
                    }
                }
                else
                {
                    // Mojtama layout with at least one school. Account 8020 becomes a parent and
                    // each school gets its own child account under it.
                    db.ResetDB();
                    db.TableName = "Account";
                    db.Condition = "ID=8020";

                    if (db.GetCount() == 0)
                    {
                        long ParentID = 800;
                        long SchoolID = 0;
                        if (lstSchools.Count > 0)
                            SchoolID = lstSchools[0].ID;

                        db.TableName = SettingTitle;
                        db.Condition = "";
                        ParentID = db.GetValueAsLong("DaramadShahrieAccountId");

                        db.TableName = "Account";
                        db.Condition = "ID=" + ParentID;
                        try
                        {
                            ParentID = Convert.ToInt64(db.GetValueAsLong("ParentId"));
                        }
                        catch
                        {
                            ParentID = 0;
                        }

                        db.Condition = "";
                        string Title = "درآمد ناشي از تسويه دانش آموزان";
                        String query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                        if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                        {
                            // HasChild is 1 here and SchoolId is written as 0. The school IDs
                            // appear on the child rows inserted below instead.
                            query += " VALUES(8020, " + ParentID + ", '" + Title + "', 1, 1, 2, 0, 1, 0, 0, 1, 1, " + 0 + ") ";
                        }
                        else
                        {
                            query += " VALUES(8020, " + ParentID + ", " + DBAccess.NN + "'" + Title + "', 1, 1, 2, 0, 1, 0, 0, 1, 1, " + 0 + ") ";
                        }
                        db.RunSQL(query);
                        db.RunSQL("UPDATE " + SettingTitle + " SET StudentTasvieDaramadAccountId=8020");

                        // Child IDs count up from 8020001 in list order. With three schools they
                        // are 8020001, 8020002 and 8020003, all with ParentID 8020.
                        long ChildID = 8020001;
                        ParentID = 8020;
                        foreach (SubSchoolClass SSC in lstSchools)
                        {
                            SubSchoolClass subClass = SSC;
                            query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                            {
                                // Child rows use AccountOwnerType 4 and the school's own ID.
                                // Single quotes in the school title are doubled so they do not end
                                // the SQL string literal early.
                                query += " VALUES(" + ChildID + ", " + ParentID + ", '" + subClass.Title.Replace("'", "''") + "', 1, 1, 2, 0, 1, 0, 0, 0, 4, " + subClass.ID + ") ";
                            }
                            else
                            {
                                query += " VALUES(" + ChildID + ", " + ParentID + ", " + DBAccess.NN + "'" + subClass.Title.Replace("'", "''") + "', 1, 1, 2, 0, 1, 0, 0, 0, 4, " + subClass.ID + ") ";
                            }
                            db.RunSQL(query);
                            // ChildID only ever grows by one, so the school children get
                            // consecutive IDs with no gaps.
                            ChildID++;
                        }
                    }
                }
            }

            // Adds VamDaryaftiAccountId, first set to -1, and seeds a top-level account 750
            // (ParentID 0) only when no account 750 exists. The setting becomes 750 only in that
            // case.
            if (!ExistColumn(SettingTitle, "VamDaryaftiAccountId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN VamDaryaftiAccountId long");
                else
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD VamDaryaftiAccountId bigint");

                db.RunSQL("UPDATE " + SettingTitle + " SET VamDaryaftiAccountId=-1");

                VabastegiTypes VabastegiType = VabastegiTypes.Mostaghel;
                List<SubSchoolClass> lstSchools = GetSchools(db, ref VabastegiType);

                db.ResetDB();
                db.TableName = "Account";
                // IsAddThis is true only when GetCount finds no Account row with ID 750.
                db.Condition = "ID=750";
                bool IsAddThis = false;
                if (db.GetCount() == 0)
                {
                    IsAddThis = true;
                }
                if (IsAddThis)
                {
                    // Same school test as for 8020. The flat layout stores the first school's ID
                    // or 0; the Mojtama layout makes 750 a parent with per-school children.
                    if (lstSchools.Count == 0 || VabastegiType != VabastegiTypes.Mojtama)
                    {
                        long SchoolID = 0;
                        if (lstSchools.Count > 0)
                            SchoolID = lstSchools[0].ID;
                        db.ResetDB();

                        string Title = "وامهاي دريافتي";
                        String query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                        if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                        {
                            // Account 750 is inserted with AccountType 1, IsRevenue 0 and
                            // IsPermanent 1, unlike the 8020 row above.
                            query += " VALUES(750, 0,  '" + Title + "', 1, 1, 1, 0, 0, 1, 0, 0, 1, " + SchoolID + ") ";
                        }
                        else
                        {
                            query += " VALUES(750, 0, " + DBAccess.NN + "'" + Title + "', 1, 1, 1, 0, 0, 1, 0, 0, 1, " + SchoolID + ") ";
                        }
                        db.RunSQL(query);
                        db.RunSQL("UPDATE " + SettingTitle + " SET VamDaryaftiAccountId=750");
                    }
                    else
                    {
                        db.ResetDB();
                        string Title = "وامهاي دريافتني";
                        String query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                        if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                        {
                            // Here 750 has HasChild 1 and SchoolId 0. The school IDs go on the
                            // children inserted below.
                            query += " VALUES(750, 0, '" + Title + "', 1, 1, 1, 0, 0, 1, 0, 1, 1, 0) ";
                        }
                        else
                        {
                            query += " VALUES(750, 0, " + DBAccess.NN + "'" + Title + "', 1, 1, 1, 0, 0, 1, 0, 1, 1, 0) ";
                        }
                        db.RunSQL(query);
                        db.RunSQL("UPDATE " + SettingTitle + " SET VamDaryaftiAccountId=750");

                        // Per-school loan accounts take IDs from 750001 upward, and sit under
                        // account 750.
                        long ChildID = 750001;
                        long ParentID = 750;
                        foreach (SubSchoolClass SSC in lstSchools)
                        {
                            SubSchoolClass subClass = SSC;
                            query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                            {
                                // Each school's child of 750 gets AccountOwnerType 4 and that
                                // school's ID. With two schools the rows are 750001 and 750002.
                                query += " VALUES(" + ChildID + ", " + ParentID + ", '" + subClass.Title.Replace("'", "''") + "', 1, 1, 1, 0, 0, 1, 0, 0, 4, " + subClass.ID + ") ";
                            }
                            else
                            {
                                query += " VALUES(" + ChildID + ", " + ParentID + ", " + DBAccess.NN + "'" + subClass.Title.Replace("'", "''") + "', 1, 1, 1, 0, 0, 1, 0, 0, 4, " + subClass.ID + ") ";
                            }
                            db.RunSQL(query);
                            ChildID++;
                        }
                    }
                }
            }

            // IsExistBestankaran becomes true only when the column is present and Setting holds a
            // positive account ID in it. A missing column, -1 or 0 all lead to building the
            // account tree below.
            bool IsColumn = ExistColumn(SettingTitle, "StudentBestankaranAccountId");
            bool IsExistBestankaran = false;
            if (IsColumn)
            {
                db.ResetDB();
                db.SelectSql = "SELECT StudentBestankaranAccountId FROM Setting";
                if (db.GetValueAsLong("StudentBestankaranAccountId") > 0)
                {
                    IsExistBestankaran = true;
                }
            }

            // A new column is filled with -1 and IsExistBestankaran stays false, so a freshly
            // added column always leads to the account being built.
            if (!IsColumn)
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN StudentBestankaranAccountId long");
                else
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD StudentBestankaranAccountId bigint");

                db.RunSQL("UPDATE " + SettingTitle + " SET StudentBestankaranAccountId=-1");
            }

            if (!IsExistBestankaran)
            {
                VabastegiTypes VabastegiType = VabastegiTypes.Mostaghel;
                List<SubSchoolClass> lstSchools = GetSchools(db, ref VabastegiType);

                db.ResetDB();
                db.TableName = "Account";
                db.Condition = "(ParentID=410)";

                // A candidate ID comes from db.GetProperID under the ParentID=410 condition. It is
                // then raised one at a time until no Account row has that ID. Example: a candidate
                // of 4103, with 4103 and 4104 taken, ends as 4105.
                long NewID = db.GetProperID("ID");
                db.Condition = "(ID=" + NewID + ")";
                while (db.GetCount() > 0)
                {
                    NewID++;
                    db.Condition = "(ID=" + NewID + ")";
                }
                // ResetDB drops the ID condition left by the loop before the inserts.
                db.ResetDB();

                // Flat layout: one account under parent 410, then one child account per student in
                // the whole Student table.
                if (lstSchools.Count == 0 || VabastegiType != VabastegiTypes.Mojtama)
                {
                    long SchoolID = 0;
                    if (lstSchools.Count > 0)
                        SchoolID = lstSchools[0].ID;

                    db.ResetDB();
                    string Title = "پيش دريافت شهريه";
                    String query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    {
                        query += " VALUES(" + NewID + ", 410,  '" + Title + "', 1, 1, 1, 0, 0, 1, 0, 0, 1, " + SchoolID + ") ";
                    }
                    else
                    {
                        query += " VALUES(" + NewID + ", 410, " + DBAccess.NN + "'" + Title + "', 1, 1, 1, 0, 0, 1, 0, 0, 1, " + SchoolID + ") ";
                    }
                    db.RunSQL(query);
                    // The setting points at NewID straight after the parent row is inserted.
                    db.RunSQL("UPDATE " + SettingTitle + " SET StudentBestankaranAccountId=" + NewID);

                    db.ResetDB();
                    // Students are read in DebtorAccountId order, so their new account IDs follow
                    // that order.
                    db.SelectSql = "SELECT ID, FirstName, LastName, DebtorAccountId FROM Student ORDER BY DebtorAccountId";
                    DataTable dtbl = db.LoadRecords();
                    // With no students, no student accounts are made, but the parent account and
                    // the setting above are already written.
                    if (!db.IsEmptyTable(dtbl))
                    {
                        int Counter = 0;
                        // Student account IDs are NewID's digits followed by 00001, counting up.
                        // For NewID 4105 the first student gets 410500001 and the next 410500002.
                        long NewAccID = Convert.ToInt64(NewID.ToString() + "00001");
                        foreach (DataRow row in dtbl.Rows)
                        {
                            DataRow drow = row;
                            // The title is the first and last name joined by a space, with single
                            // quotes doubled for the SQL literal.
                            Title = (drow["FirstName"].ToString() + " " + drow["LastName"].ToString()).Replace("'", "''");

                            query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                            {
                                query += " VALUES(" + NewAccID + ", " + NewID + ",  '" + Title + "', 1, 1, 1, 0, 0, 1, 0, 0, 1, " + SchoolID + ") ";
                            }
                            else
                            {
                                query += " VALUES(" + NewAccID + ", " + NewID + ", " + DBAccess.NN + "'" + Title + "', 1, 1, 1, 0, 0, 1, 0, 0, 1, " + SchoolID + ") ";
                            }
                            db.RunSQL(query);
                            // Each student's CreditorAccountId is set to the account just inserted
                            // for them, matched by the student's ID.
                            db.RunSQL("UPDATE Student SET CreditorAccountId=" + NewAccID + " WHERE ID=" + drow["ID"].ToString());
                            NewAccID++;
                            Counter++;
                            // After every 30 students, db.DisConnect is called and Counter
                            // restarts. With 65 students it is called after the 30th and the 60th.
                            if (Counter == 30)
                            {
                                Counter = 0;
                                db.DisConnect();
                            }
                        }
                    }
                    db.ResetDB();
                }
                else //اگر مجتمع آموزشي باشد
                {
                    String query;

                    // NewID becomes a parent. One child per school sits under it, and each
                    // school's students sit under that school's child.
                    db.ResetDB();
                    string Title = "پيش دريافت شهريه";
                    query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    {
                        // Values match the flat parent row except HasChild 1 and SchoolId 0.
                        query += " VALUES(" + NewID + ", 410, '" + Title + "', 1, 1, 1, 0, 0, 1, 0, 1, 1, 0) ";
                    }
                    else
                    {
                        query += " VALUES(" + NewID + ", 410, " + DBAccess.NN + "'" + Title + "', 1, 1, 1, 0, 0, 1, 0, 1, 1, 0) ";
                    }
                    db.RunSQL(query);
                    db.RunSQL("UPDATE " + SettingTitle + " SET StudentBestankaranAccountId=" + NewID);

                    // School child IDs are NewID followed by 001 and upward. For NewID 4105 they
                    // are 4105001, 4105002 and so on, in list order.
                    long ChildID = Convert.ToInt64(NewID.ToString() + "001");
                    long ParentID = NewID;
                    foreach (SubSchoolClass SSC in lstSchools)
                    {
                        SubSchoolClass subClass = SSC;
                        query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                        if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                        {
                            query += " VALUES(" + ChildID + ", " + ParentID + ", '" + subClass.Title.Replace("'", "''") + "', 1, 1, 1, 0, 0, 1, 0, 0, 4, " + subClass.ID + ") ";
                        }
                        else
                        {
                            query += " VALUES(" + ChildID + ", " + ParentID + ", " + DBAccess.NN + "'" + subClass.Title.Replace("'", "''") + "', 1, 1, 1, 0, 0, 1, 0, 0, 4, " + subClass.ID + ") ";
                        }
                        db.RunSQL(query);

                        db.ResetDB();
                        // Reads only the students whose SchoolId matches this school, again in
                        // DebtorAccountId order.
                        db.SelectSql = "SELECT ID, FirstName, LastName, DebtorAccountId FROM Student WHERE SchoolId=" + subClass.ID + " ORDER BY DebtorAccountId";
                        DataTable dtbl = db.LoadRecords();
                        if (!db.IsEmptyTable(dtbl))
                        {
                            int Counter = 0;
                            // Student IDs extend the school child's ID with 00001. Under school
                            // child 4105001, the first student gets 410500100001.
                            long NewAccID = Convert.ToInt64(ChildID.ToString() + "00001");
                            foreach (DataRow row in dtbl.Rows)
                            {
                                DataRow drow = row;
                                Title = (drow["FirstName"].ToString() + " " + drow["LastName"].ToString()).Replace("'", "''");

                                query = "INSERT INTO Account ( ID, ParentID, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId )";
                                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                                {
                                    // Student rows here take the school's ID rather than 0, and
                                    // their parent is the school's child account.
                                    query += " VALUES(" + NewAccID + ", " + ChildID + ",  '" + Title + "', 1, 1, 1, 0, 0, 1, 0, 0, 1, " + subClass.ID + ") ";
                                }
                                else
                                {
                                    query += " VALUES(" + NewAccID + ", " + ChildID + ", " + DBAccess.NN + "'" + Title + "', 1, 1, 1, 0, 0, 1, 0, 0, 1, " + subClass.ID + ") ";
                                }
                                db.RunSQL(query);
                                db.RunSQL("UPDATE Student SET CreditorAccountId=" + NewAccID + " WHERE ID=" + drow["ID"].ToString());
                                NewAccID++;
                                Counter++;
                                // The 30-student DisConnect counter restarts for each school,
                                // since Counter is declared inside the per-school loop.
                                if (Counter == 30)
                                {
                                    Counter = 0;
                                    db.DisConnect();
                                }
                            }
                        }
                        // ResetDB clears the per-school SelectSql before ChildID moves to the next
                        // school.
                        db.ResetDB();
                        ChildID++;
                    }
                }
            }

            // AccountingType is added as byte on Access and tinyint elsewhere, then set to 1 for
            // every row.
            if (!ExistColumn(SettingTitle, "AccountingType"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN AccountingType byte");
                else
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD AccountingType tinyint");

                db.RunSQL("UPDATE " + SettingTitle + " SET AccountingType=1");
            }

            // Runs only when MyVariables.dbVersion equals 13901010 and has no ExistColumn check.
            // The CompanyWebService and UpdaterWebService columns must already exist in Setting.
            if (common.MyVariables.dbVersion == 13901010)
            {
                string SelStr = ZalroNex.Properties.Settings.Default.CompanyWebService;
                // Keeps everything before the last slash of the configured address, so
                // "a/b/Service.asmx" becomes "a/b". An address with no slash makes LastIndexOf
                // return -1, and Substring then throws.
                SelStr = SelStr.Substring(0, SelStr.LastIndexOf("/"));
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("UPDATE " + SettingTitle + " SET CompanyWebService='" + SelStr + "'");
                else
                    db.RunSQL("UPDATE " + SettingTitle + " SET CompanyWebService=" + DBAccess.NN + "'" + SelStr + "'");

                SelStr = ZalroNex.Properties.Settings.Default.UpdaterWebService;
                SelStr = SelStr.Substring(0, SelStr.LastIndexOf("/"));
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("UPDATE " + SettingTitle + " SET UpdaterWebService='" + SelStr + "'");
                else
                    db.RunSQL("UPDATE " + SettingTitle + " SET UpdaterWebService=" + DBAccess.NN + "'" + SelStr + "'");
            }

            // PortalAddress is overwritten on every call, with no column or version check, so any
            // value stored there is replaced each time this method runs.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                db.RunSQL("UPDATE " + SettingTitle + " SET PortalAddress='http://www.portal.example/service/Accounting.asmx'");
            else
                db.RunSQL("UPDATE " + SettingTitle + " SET PortalAddress=" + DBAccess.NN + "'http://www.portal.example/service/Accounting.asmx'");

            // HeaderImage is a binary column, OLEOBJECT on Access and varbinary(MAX) elsewhere,
            // and gets no starting value.
            if (!ExistColumn(SettingTitle, "HeaderImage"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN HeaderImage OLEOBJECT");
                else
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD HeaderImage varbinary(MAX)");
            }

            // Each Sms column below is a 250-character text column seeded with a template. The
            // Latin words inside each template, for example sch, stu and bed, are stored literally
            // as part of the text.
            if (!ExistColumn(SettingTitle, "SmsStudentBill"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SmsStudentBill text(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentBill='صورتحساب مدرسه sch دانش آموز: stu  بدهکار: bed بستانکار: bes مانده: mande'");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD SmsStudentBill nvarchar(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentBill=" + DBAccess.NN + "'صورتحساب مدرسه sch دانش آموز: stu  بدهکار: bed بستانکار: bes مانده: mande'");
                }
            }

            if (!ExistColumn(SettingTitle, "SmsStudentDebtor"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SmsStudentDebtor text(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentDebtor='بدهي در sch دانش آموز: stu  بدهکار: bed'");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD SmsStudentDebtor nvarchar(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentDebtor=" + DBAccess.NN + "'بدهي در sch دانش آموز: stu  بدهکار: bed'");
                }
            }

            // The cheque and installment templates that follow use the same sch and stu words and
            // add mablagh and date, plus serial or mande.
            if (!ExistColumn(SettingTitle, "SmsStudentChequeToPass"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SmsStudentChequeToPass text(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentChequeToPass='سررسيد چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial'");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD SmsStudentChequeToPass nvarchar(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentChequeToPass=" + DBAccess.NN + "'سررسيد چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial'");
                }
            }

            if (!ExistColumn(SettingTitle, "SmsStudentChequeNotPass"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SmsStudentChequeNotPass text(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentChequeNotPass='وصول نشدن چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial'");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD SmsStudentChequeNotPass nvarchar(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentChequeNotPass=" + DBAccess.NN + "'وصول نشدن چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial'");
                }
            }

            if (!ExistColumn(SettingTitle, "SmsStudentChequePassed"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SmsStudentChequePassed text(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentChequePassed='وصول چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial'");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD SmsStudentChequePassed nvarchar(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentChequePassed=" + DBAccess.NN + "'وصول چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: Serial'");
                }
            }

            if (!ExistColumn(SettingTitle, "SmsStudentShahrieGhest"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SmsStudentShahrieGhest text(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentShahrieGhest='سررسيد قسط شهريه در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date مانده: mande'");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD SmsStudentShahrieGhest nvarchar(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentShahrieGhest=" + DBAccess.NN + "'سررسيد قسط شهريه در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date مانده: mande'");
                }
            }

            if (!ExistColumn(SettingTitle, "SmsStudentShahrieGhestPassed"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SmsStudentShahrieGhestPassed text(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentShahrieGhestPassed='وصول قسط شهريه در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date مانده: mande'");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD SmsStudentShahrieGhestPassed nvarchar(250)");
                    db.RunSQL("UPDATE " + SettingTitle + " SET SmsStudentShahrieGhestPassed=" + DBAccess.NN + "'وصول قسط شهريه در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date مانده: mande'");
                }
            }

            // Adds TarazEftetahieAccountId and fills it with 945 only if an Account row has both
            // ID 945 and the exact title in the query; otherwise every row gets -1. Access uses
            // decimal(18,0), other databases bigint.
            if (!ExistColumn(SettingTitle, "TarazEftetahieAccountId"))
            {
                long AccountID = -1;
                db.ResetDB();
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN TarazEftetahieAccountId decimal(18,0)");
                    db.SelectSql = "SELECT * FROM Account WHERE (ID=945)AND(Title='تراز افتتاحي')";
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD TarazEftetahieAccountId bigint");
                    db.SelectSql = "SELECT * FROM Account WHERE (ID=945)AND(Title=" + DBAccess.NN + "'تراز افتتاحي')";
                }
                System.Data.DataTable TableID = db.LoadRecords();
                if (!db.IsEmptyTable(TableID))
                {
                    // Only the first row of the result is read, and its ID is converted to long
                    // through its string form.
                    AccountID = Convert.ToInt64(TableID.Rows[0]["ID"].ToString());
                }

                // ResetDB clears the lookup's SelectSql before the UPDATE.
                db.ResetDB();
                db.TableName = SettingTitle;
                db.RunSQL("UPDATE " + SettingTitle + " SET TarazEftetahieAccountId=" + AccountID);
            }

            // Same pattern for TarazEkhtetamieAccountId, matching account 944 by ID and title.
            if (!ExistColumn(SettingTitle, "TarazEkhtetamieAccountId"))
            {
                long AccountID = -1;
                db.ResetDB();
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN TarazEkhtetamieAccountId decimal(18,0)");
                    db.SelectSql = "SELECT * FROM Account WHERE (ID=944)AND(Title='تراز اختتامي')";
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD TarazEkhtetamieAccountId bigint");
                    db.SelectSql = "SELECT * FROM Account WHERE (ID=944)AND(Title=" + DBAccess.NN + "'تراز اختتامي')";
                }
                System.Data.DataTable TableID = db.LoadRecords();
                if (!db.IsEmptyTable(TableID))
                {
                    AccountID = Convert.ToInt64(TableID.Rows[0]["ID"].ToString());
                }

                db.ResetDB();
                db.TableName = SettingTitle;
                db.RunSQL("UPDATE " + SettingTitle + " SET TarazEkhtetamieAccountId=" + AccountID);
            }

            // Same pattern for account 942, with one extra step afterwards.
            if (!ExistColumn(SettingTitle, "SoodZianSanavatiAccountId"))
            {
                long AccountID = -1;
                db.ResetDB();
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD COLUMN SoodZianSanavatiAccountId decimal(18,0)");
                    db.SelectSql = "SELECT * FROM Account WHERE (ID=942)AND(Title='سود و زيان سنواتي')";
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + SettingTitle + " ADD SoodZianSanavatiAccountId bigint");
                    db.SelectSql = "SELECT * FROM Account WHERE (ID=942)AND(Title=" + DBAccess.NN + "'سود و زيان سنواتي')";
                }
                System.Data.DataTable TableID = db.LoadRecords();
                if (!db.IsEmptyTable(TableID))
                {
                    AccountID = Convert.ToInt64(TableID.Rows[0]["ID"].ToString());
                }

                db.ResetDB();
                db.TableName = SettingTitle;
                db.RunSQL("UPDATE " + SettingTitle + " SET SoodZianSanavatiAccountId=" + AccountID);

                // Sets AccountBase to 2 on the matched account. When nothing matched, AccountID is
                // -1 and the UPDATE targets ID -1.
                db.RunSQL("UPDATE Account SET AccountBase=2 WHERE ID=" + AccountID);
            }
        }
    }
}
