/*
 * Brings an existing school-accounting database up to the layout the rest of the program expects,
 * with one method per area: menu groups and menus with their rule and user links, cheque tables,
 * employee columns, lookup tables and the Eblagh tables. Each method takes a shared DBAccess and
 * first clears its Condition, OrderBy and query state, so settings left by an earlier call do not
 * leak in. Most steps check for a table, column or row through ExistTable, ExistColumn or
 * db.GetCount before creating or altering it, so a second run of those steps adds nothing. Most
 * changes branch on ConnectionSetting.CurrentDatabaseType, because Access and the other databases
 * need different literal prefixes and ALTER TABLE syntax.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Commons;

namespace common
{
    partial class DatabaseUpdater
    {
        /// <summary>
        /// Adds the menu groups and menus that are missing, links each new menu to RuleIds 1 and 2
        /// and to the current user, and moves listed menus to new groups. The Access and non-Access
        /// branches do the same steps in the same order and differ only in the DBAccess.NN prefix
        /// on every string literal. When IsNewSchool is true, only the title update and the group
        /// inserts take effect, because all three menu lists are emptied.
        /// </summary>
        public void MenusRepair(DBAccess db)
        {
            // "1" is the username written to UserMenus when no user is set on MyVariables. A null
            // Username becomes an empty string, and each single quote is doubled so the name fits
            // inside a SQL literal: ab'c becomes ab''c.
            string cUsername = "1";
            if (MyVariables.User != null)
                cUsername = MyVariables.User.Username;
            cUsername = (cUsername ?? "").Replace("'", "''");

            // This is the table name set before every existence check in the menu loops, so
            // GetCount there counts Menus rows rather than the MenuGroups rows counted earlier.
            string menuTableName = "Menus";

            // The condition and order are cleared and the query state is reset before a table is
            // chosen, so nothing set on db by an earlier repair method affects the group counts
            // below.
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            // The group checks that follow rely on this table name. GetCount with a GroupKey
            // condition then counts MenuGroups rows, and the menu loops switch to Menus later.
            db.TableName = "MenuGroups";


            // Access gets plain quoted literals, and every other database prefixes them with
            // DBAccess.NN (N'' on SQL Server, so the non-Latin title is stored as Unicode). This same split repeats through the whole
            // method.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {

                //حل باگ اشتباه در نوشن عنوان
                db.RunSQL("UPDATE Menus SET Title='ثبت اسناد بدهي و تخفيف دانش آموزان' WHERE MenuKey='CreateStudentEmployeeDocs'");
            }
            else
            {
                //حل باگ اشتباه در نوشن عنوان
                db.RunSQL("UPDATE Menus SET Title=" + DBAccess.NN + "'ثبت اسناد بدهي و تخفيف دانش آموزان' WHERE MenuKey='CreateStudentEmployeeDocs'");
            }


            /////------------- Add new menu groups
            string sql;

            // Each of the five groups is inserted only when no row with its GroupKey exists. Its
            // Title and ToolTipText use the same text. RowOrder values 0, 4, 5, 6 and 7 set where
            // each group sorts.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                 || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                //Add new Groups
                db.Condition = "GroupKey='Accounting'";
                // A count of zero means the Accounting group is absent. Any nonzero count,
                // including duplicates, skips the insert.
                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES('Accounting','عمليات حسابداري'" +
                ",'عمليات حسابداري',0) ";
                    db.RunSQL(sql);
                }

                db.Condition = "GroupKey='StudentAndTeachers'";
                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES('StudentAndTeachers','ليست دانش آموزان و پرسنل'" +
                ",'ليست دانش آموزان و پرسنل',4) ";
                    db.RunSQL(sql);
                }

                db.Condition = "GroupKey='PaymentAndReceive'";
                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES('PaymentAndReceive','دريافت ها و پرداخت ها'" +
                ",'دريافت ها و پرداخت ها',5) ";
                    db.RunSQL(sql);
                }

                db.Condition = "GroupKey='ShahrieSetting'";
                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES('ShahrieSetting','تنظيمات شهريه و تخفيف ها'" +
                ",'تنظيمات شهريه و تخفيف ها',6) ";
                    db.RunSQL(sql);
                }

                db.Condition = "GroupKey='PaymentSetting'";
                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES('PaymentSetting','تنظيمات پرداخت حقوق'" +
                ",'تنظيمات پرداخت حقوق',7) ";
                    db.RunSQL(sql);
                }

                //---------add or update menus
                Common.ShowMenu menudata = new Common.ShowMenu();

                // One ShowMenu instance supplies all three lists used below: right menus to add,
                // other menus to add, and menus whose group has changed.
                List<MenuClass> menus;
                //---add Right Menus to this user
                menus = menudata.GetNewRightMenusToAdd();
                // On a new school the list is emptied, so the loop inserts no menus and no rule or
                // user links.
                if (IsNewSchool)
                    menus.Clear();
                // For each menu whose MenuKey is not yet in Menus, four rows are written: the
                // Menus row, two RuleDefaultMenus rows and one UserMenus row. A menu that already
                // exists gets none of them, so links missing for an existing menu are not added
                // here.
                foreach (MenuClass item in menus)
                {
                    MenuClass mn = item;
                    // The table is set on every pass because the GetCount that follows must look
                    // at Menus.
                    db.TableName = menuTableName;
                    db.Condition = "MenuKey='" + mn.Key + "'";
                    // Zero rows with this MenuKey means the menu is new. Any existing row stops
                    // all four inserts for it.
                    if (db.GetCount() == 0)
                    {
                        // The key filter is dropped once the check is done, so no MenuKey
                        // condition stays on db while the raw inserts run.
                        db.Condition = "";

                        // Right menus get RowOrder 30 and IsExplorerMenu 1. The other-menus loop
                        // uses 10 and 0, which is the only difference between the two inserts.
                        sql = "INSERT INTO Menus "
                    + "     ([GroupKey] "
                    + "     ,[MenuKey] "
                    + "     ,[Title] "
                    + "     ,[ToolTipText] "
                    + "     ,[RowOrder] "
                    + "     ,[IsExplorerMenu])"
                    + "  VALUES   ('" + mn.GroupKey + "', '" + mn.Key + "'"
                    + "     ,'" + mn.Title + "'"
                    + "     ,'" + mn.ToolTipText + "'"
                    + "     ,30,1) ";

                        db.RunSQL(sql);

                        // Both RuleId 1 and RuleId 2 get the new menu by default, through one
                        // insert each.
                        sql = "INSERT INTO RuleDefaultMenus (RuleId,MenuKey)"
                                          + "VALUES(" + 1 + ",'" + mn.Key + "') ";
                        db.RunSQL(sql);
                        sql = "INSERT INTO RuleDefaultMenus (RuleId,MenuKey)"
                                          + "VALUES(" + 2 + ",'" + mn.Key + "') ";
                        db.RunSQL(sql);

                        // The current user gets the menu at once. With no user set, the row goes
                        // under username "1".
                        sql = "INSERT INTO UserMenus (Username,MenuKey)"
                              + "VALUES('" + cUsername + "','" + mn.Key + "') ";
                        db.RunSQL(sql);
                    }
                }


                //--add other menus
                menus = menudata.GetNewOtherMenusToAdd();
                // Emptied on a new school, as with the right menus.
                if (IsNewSchool)
                    menus.Clear();
                // Works like the right-menu loop: a menu is added only when its MenuKey is
                // missing, and with it come the same two rule links and one user link.
                foreach (MenuClass item in menus)
                {
                    MenuClass mn = item;
                    db.TableName = menuTableName;
                    db.Condition = "MenuKey='" + mn.Key + "'";
                    if (db.GetCount() == 0)
                    {
                        db.Condition = "";

                        // Other menus are written with RowOrder 10 and IsExplorerMenu 0.
                        sql = "INSERT INTO Menus "
                                       + "     ([GroupKey] "
                                       + "     ,[MenuKey] "
                                       + "     ,[Title] "
                                       + "     ,[ToolTipText] "
                                       + "     ,[RowOrder] "
                                       + "     ,[IsExplorerMenu])"
                                       + "  VALUES   ('" + mn.GroupKey + "', '" + mn.Key + "'"
                                       + "     ,'" + mn.Title + "'"
                                       + "     ,'" + mn.ToolTipText + "'"
                                       + "     ,10,0) ";

                        db.RunSQL(sql);

                        // The rule links are the same as for right menus: one row for RuleId 1 and
                        // one for RuleId 2.
                        sql = "INSERT INTO RuleDefaultMenus (RuleId,MenuKey)"
                                       + "VALUES(" + 1 + ",'" + mn.Key + "') ";
                        db.RunSQL(sql);
                        sql = "INSERT INTO RuleDefaultMenus (RuleId,MenuKey)"
                                              + "VALUES(" + 2 + ",'" + mn.Key + "') ";
                        db.RunSQL(sql);

                        // The UserMenus row uses the same escaped cUsername as the right menus.
                        sql = "INSERT INTO UserMenus (Username,MenuKey)"
                         + "VALUES('" + cUsername + "','" + mn.Key + "') ";
                        db.RunSQL(sql);
                    }
                }

                //----Update old menus on GroupKey
                menus = menudata.GetMenusToUpdateGroup();
                // Emptied on a new school, so no GroupKey is changed.
                if (IsNewSchool)
                    menus.Clear();
                // Unlike the insert loops, this loop has no existence check. Update applies to
                // whatever Menus rows match the key, and a key with no row changes nothing.
                foreach (MenuClass item in menus)
                {
                    MenuClass mn = item;
                    // The state is reset at the start of each pass, so each Update is built only
                    // from this menu's table, condition and single field value.
                    db.ResetDB();
                    db.TableName = menuTableName;
                    db.Condition = "MenuKey='" + mn.Key + "'";
                    // GroupKey is the only field set, so Update changes the group of matching rows
                    // and leaves their title and order as they were.
                    db.AddFieldValue("GroupKey", mn.GroupKey);
                    db.Update();
                }
            }
            else
            {
                //Add new Groups

                db.Condition = "GroupKey=" + DBAccess.NN + "'Accounting'";

                // As in the Access branch, a count of zero leads to the insert and any existing
                // row skips it.
                if (db.GetCount() == 0)
                {
                    // Same group, title and RowOrder 0 as the Access branch, with each literal
                    // prefixed.
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES(" + DBAccess.NN + "'Accounting'," + DBAccess.NN + "'عمليات حسابداري'" +
                "," + DBAccess.NN + "'عمليات حسابداري',0) ";
                    db.RunSQL(sql);
                }

                db.Condition = "GroupKey=" + DBAccess.NN + "'StudentAndTeachers'";

                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES(" + DBAccess.NN + "'StudentAndTeachers'," + DBAccess.NN + "'ليست دانش آموزان و پرسنل'" +
                "," + DBAccess.NN + "'ليست دانش آموزان و پرسنل',4) ";
                    db.RunSQL(sql);
                }

                db.Condition = "GroupKey=" + DBAccess.NN + "'PaymentAndReceive'";

                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES(" + DBAccess.NN + "'PaymentAndReceive'," + DBAccess.NN + "'دريافت ها و پرداخت ها'" +
                "," + DBAccess.NN + "'دريافت ها و پرداخت ها',5) ";
                    db.RunSQL(sql);
                }

                db.Condition = "GroupKey=" + DBAccess.NN + "'ShahrieSetting'";

                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES(" + DBAccess.NN + "'ShahrieSetting'," + DBAccess.NN + "'تنظيمات شهريه و تخفيف ها'" +
                "," + DBAccess.NN + "'تنظيمات شهريه و تخفيف ها',6) ";
                    db.RunSQL(sql);
                }

                db.Condition = "GroupKey=" + DBAccess.NN + "'PaymentSetting'";

                if (db.GetCount() == 0)
                {
                    sql = "INSERT INTO MenuGroups (GroupKey,Title,ToolTipText,RowOrder)" +
                "VALUES(" + DBAccess.NN + "'PaymentSetting'," + DBAccess.NN + "'تنظيمات پرداخت حقوق'" +
                "," + DBAccess.NN + "'تنظيمات پرداخت حقوق',7) ";
                    db.RunSQL(sql);
                }
                //----------- Add or update Menus
                Common.ShowMenu menudata = new Common.ShowMenu();
                List<MenuClass> menus;

                //---add Right Menus to this user
                menus = menudata.GetNewRightMenusToAdd();

                // A new school gets no menu inserts in this branch either.
                if (IsNewSchool)
                    menus.Clear();

                foreach (MenuClass item in menus)
                {
                    MenuClass mn = item;
                    db.TableName = menuTableName;
                    // The existence check uses the same key literal as the insert, so both refer
                    // to the same MenuKey.
                    db.Condition = "MenuKey=" + DBAccess.NN + "'" + mn.Key + "'";
                    if (db.GetCount() == 0)
                    {
                        db.Condition = "";

                        // Every string value in the insert is prefixed, including GroupKey and
                        // MenuKey, with the same RowOrder 30 and IsExplorerMenu 1 as the Access
                        // branch.
                        sql = "INSERT INTO Menus "
                    + "     ([GroupKey] "
                    + "     ,[MenuKey] "
                    + "     ,[Title] "
                    + "     ,[ToolTipText] "
                    + "     ,[RowOrder] "
                    + "     ,[IsExplorerMenu])"
                    + "  VALUES   (" + DBAccess.NN + "'" + mn.GroupKey + "', " + DBAccess.NN + "'" + mn.Key + "'"
                    + "     ," + DBAccess.NN + "'" + mn.Title + "'"
                    + "     ," + DBAccess.NN + "'" + mn.ToolTipText + "'"
                    + "     ,30,1) ";

                        db.RunSQL(sql);

                        // The RuleId stays a bare number, and only the MenuKey literal gets the
                        // prefix.
                        sql = "INSERT INTO RuleDefaultMenus (RuleId,MenuKey)"
                                          + "VALUES(" + 1 + "," + DBAccess.NN + "'" + mn.Key + "') ";
                        db.RunSQL(sql);
                        sql = "INSERT INTO RuleDefaultMenus (RuleId,MenuKey)"
                                          + "VALUES(" + 2 + "," + DBAccess.NN + "'" + mn.Key + "') ";
                        db.RunSQL(sql);

                        // Both the username and the key are prefixed literals here.
                        sql = "INSERT INTO UserMenus (Username,MenuKey)"
                              + "VALUES(" + DBAccess.NN + "'" + cUsername + "'," + DBAccess.NN + "'" + mn.Key + "') ";
                        db.RunSQL(sql);
                    }
                }

                //--add other menus
                menus = menudata.GetNewOtherMenusToAdd();
                if (IsNewSchool)
                    menus.Clear();

                foreach (MenuClass item in menus)
                {
                    MenuClass mn = item;
                    db.TableName = menuTableName;
                    // The existence check uses the prefixed key, matching the key form of the
                    // insert below it.
                    db.Condition = "MenuKey=" + DBAccess.NN + "'" + mn.Key + "'";
                    if (db.GetCount() == 0)
                    {
                        db.Condition = "";

                        // Other menus keep RowOrder 10 and IsExplorerMenu 0.
                        sql = "INSERT INTO Menus "
                                       + "     ([GroupKey] "
                                       + "     ,[MenuKey] "
                                       + "     ,[Title] "
                                       + "     ,[ToolTipText] "
                                       + "     ,[RowOrder] "
                                       + "     ,[IsExplorerMenu])"
                                       + "  VALUES   (" + DBAccess.NN + "'" + mn.GroupKey + "', " + DBAccess.NN + "'" + mn.Key + "'"
                                       + "     ," + DBAccess.NN + "'" + mn.Title + "'"
                                       + "     ," + DBAccess.NN + "'" + mn.ToolTipText + "'"
                                       + "     ,10,0) ";

                        db.RunSQL(sql);

                        sql = "INSERT INTO RuleDefaultMenus (RuleId,MenuKey)"
                                       + "VALUES(" + 1 + "," + DBAccess.NN + "'" + mn.Key + "') ";
                        db.RunSQL(sql);
                        sql = "INSERT INTO RuleDefaultMenus (RuleId,MenuKey)"
                                              + "VALUES(" + 2 + "," + DBAccess.NN + "'" + mn.Key + "') ";
                        db.RunSQL(sql);

                        sql = "INSERT INTO UserMenus (Username,MenuKey)"
                         + "VALUES(" + DBAccess.NN + "'" + cUsername + "'," + DBAccess.NN + "'" + mn.Key + "') ";
                        db.RunSQL(sql);
                    }
                }

                //----Update old menus on GroupKey
                menus = menudata.GetMenusToUpdateGroup();
                if (IsNewSchool)
                    menus.Clear();

                foreach (MenuClass item in menus)
                {
                    MenuClass mn = item;
                    // As in the Access loop, the state is reset and a single field is set per
                    // menu, so each Update carries only GroupKey.
                    db.ResetDB();
                    db.TableName = menuTableName;
                    // The prefixed key selects the rows whose GroupKey changes.
                    db.Condition = "MenuKey=" + DBAccess.NN + "'" + mn.Key + "'";
                    db.AddFieldValue("GroupKey", mn.GroupKey);
                    db.Update();
                }
            }
        }

        /// <summary>
        /// Adds the SpecialReports menu group once, when no row has that GroupKey, and clears the
        /// db state again when done.
        /// </summary>
        public void MenuGroupsRepair(DBAccess db)
        {
            string menuGroupsTableName = "MenuGroups";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = menuGroupsTableName;

            ////Add SpecialReports Menu Group
            db.Condition = "GroupKey=" + DBAccess.NN + "'SpecialReports'";
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
               || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                db.Condition = "GroupKey='SpecialReports'";
            }
            // The group is inserted only when the count is zero. An existing row, whatever its
            // title, is left unchanged.
            if (db.GetCount() == 0)
            {
                // The same text is used for both Title and ToolTipText in the insert.
                string titleStr = "گزارشات ويژه";
                string sql="INSERT INTO MenuGroups ([GroupKey],[Title],[ToolTipText],[RowOrder]) "
                +"VALUES(" + DBAccess.NN + "'SpecialReports'," + DBAccess.NN + "'"+titleStr+"'," + DBAccess.NN + "'"+titleStr+"',91)";



                // On Access the insert is rebuilt without the DBAccess.NN prefixes, with the same
                // columns and title.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                   || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sql = "INSERT INTO MenuGroups ([GroupKey],[Title],[ToolTipText],[RowOrder]) "
                    + "VALUES('SpecialReports','" + titleStr + "','" + titleStr + "',92)";
                }

                db.RunSQL(sql);
            }

            // The state is reset after the insert, so the next method does not start with this
            // method's SpecialReports condition on db.
            db.ResetDB();
        }

        /// <summary>
        /// Creates the BestankaranCheques table when it is absent, adds RealChequeId when it lacks
        /// it, and on every call retypes CreditorAccountId for the current database type.
        /// </summary>
        public void BestankaranChequesRepair(DBAccess db)
        {
            string cTableName = "BestankaranCheques";

            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            // The table is created only when absent; an existing one gets RealChequeId below when
            // it lacks it.
            if (!ExistTable(cTableName))
            {
                // The CREATE statement uses the same long and text(n) types whatever the database
                // type. Dates and Amount are stored as long, and ID is the primary key with no
                // default.
                string sql = "CREATE TABLE " + cTableName + "(" +
                           "" +
                           "	[ID] long PRIMARY KEY NOT NULL," +
                           "	[IssueDate] long NOT NULL," +
                           "	[ChequeDate] long NOT NULL," +
                           "	[PassDate] long NULL," +
                           "	[ReturnBackDate] long NULL," +
                           "	[NotPassDate] long NULL," +
                           "	[Amount] long NOT NULL," +
                           "	[SerialNo] long NOT NULL," +
                           "	[CreditorName] text(50) NULL," +
                           "	[Comment] text(150) NULL," +
                           "	[BankAccountId] long NULL," +
                           "	[CreditorAccountId] long NULL," +
                           "	[docId] long NULL," +
                           "	[docId2] long NULL" +
                           "  ) ";

                db.RunSQL(sql);
            }

            //----------------V3: (V1,V2) add RealChequeId field
            if (!ExistColumn(cTableName, "RealChequeId"))
            {
                // The new column has no default, so existing rows keep no value in RealChequeId.
                db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN RealChequeId long");
            }

            // This step has no existence check, so CreditorAccountId is retyped on every call:
            // decimal(18,0) on Access, bigint on other databases, and unchanged on SQLite.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                  || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                db.RunSQL("ALTER TABLE " + cTableName + " ALTER COLUMN CreditorAccountId decimal(18,0)");
            }
            else if (ConnectionSetting.CurrentDatabaseType != DatabaseType.SqLite) // SQLite takes any value in a column; it has no ALTER COLUMN
            {
                db.RunSQL("ALTER TABLE " + cTableName + " ALTER COLUMN CreditorAccountId bigint");
            }
        }
        /// <summary>
        /// Adds any missing Employees columns and fills the ones that need a starting value on
        /// existing rows. Each column is added only when ExistColumn reports it missing.
        /// </summary>
        public void EmployeesRepair(DBAccess db)
        {
            string cTableName = "Employees";

            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;

            // IsIrani is added as byte, and every existing row is then set to 1. The UPDATE runs
            // only in the same pass that adds the column, so values entered later are not
            // overwritten.
            if (!ExistColumn(cTableName, "IsIrani"))
            {
                db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN IsIrani byte");

                db.RunSQL("UPDATE " + cTableName + " SET IsIrani=1");
            }

            // The three Mosalsal columns start as empty strings rather than NULL on existing rows.
            // On non-Access databases the empty literal carries DBAccess.NN (N'' on SQL Server).
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                // Each Mosalsal column is added with its own text length (3, 4 and 10), and
                // existing rows are set to an empty string right after.
                if (!ExistColumn(cTableName, "MosalsalHarf"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN MosalsalHarf text(3)");

                    db.RunSQL("UPDATE " + cTableName + " SET MosalsalHarf=''");
                }

                if (!ExistColumn(cTableName, "MosalsalAdad"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN MosalsalAdad text(4)");
                    db.RunSQL("UPDATE " + cTableName + " SET MosalsalAdad=''");
                }

                if (!ExistColumn(cTableName, "MosalsalSerial"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN MosalsalSerial text(10)");

                    db.RunSQL("UPDATE " + cTableName + " SET MosalsalSerial=''");
                }
            }
            else
            {
                // These are the same three columns as the Access branch, with the same lengths,
                // and each empty-string update carries the prefix.
                if (!ExistColumn(cTableName, "MosalsalHarf"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN MosalsalHarf text(3)");
                    db.RunSQL("UPDATE " + cTableName + " SET MosalsalHarf=" + DBAccess.NN + "''");
                }

                if (!ExistColumn(cTableName, "MosalsalAdad"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN MosalsalAdad text(4)");
                    db.RunSQL("UPDATE " + cTableName + " SET MosalsalAdad=" + DBAccess.NN + "''");
                }

                if (!ExistColumn(cTableName, "MosalsalSerial"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN MosalsalSerial text(10)");
                    db.RunSQL("UPDATE " + cTableName + " SET MosalsalSerial=" + DBAccess.NN + "''");
                }
            }


            // The identity, birth and contact columns are added only on Access. On other databases
            // this method adds none of them.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                 || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                // Like the columns after it, this one is added without a default, so existing
                // employees keep no value in it.
                if (!ExistColumn(cTableName, "IssueCityId"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN IssueCityId long");
                }

                if (!ExistColumn(cTableName, "IssueBakhsh"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN IssueBakhsh text(30)");
                }

                if (!ExistColumn(cTableName, "BirthCityId"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN BirthCityId long");
                }

                if (!ExistColumn(cTableName, "BirthCountryId"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN BirthCountryId long");
                }

                if (!ExistColumn(cTableName, "MeliCode"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN MeliCode text(10)");
                }

                if (!ExistColumn(cTableName, "BirthDate"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN BirthDate long");
                }

                if (!ExistColumn(cTableName, "PostCode"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN PostCode text(10)");
                }

                if (!ExistColumn(cTableName, "Email"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN Email text(70)");
                }

                if (!ExistColumn(cTableName, "HomeTel"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN HomeTel text(10)");
                }

                if (!ExistColumn(cTableName, "PhonePreCode"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN PhonePreCode text(4)");
                }

                if (!ExistColumn(cTableName, "Mobile"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN Mobile text(11)");
                }

                if (!ExistColumn(cTableName, "Address"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN Address text(100)");
                }

                if (!ExistColumn(cTableName, "Photo"))
                {
                    // Photo uses the Access OLEOBJECT type, which is possible only because this
                    // block runs on Access alone.
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN Photo OLEOBJECT");
                }
            }


            // SchoolId uses ADD COLUMN with long on Access and ADD with int elsewhere. Right after
            // it is added, every existing employee gets the currentOrgId setting: a setting of 3
            // gives every current row SchoolId=3.
            if (!ExistColumn(cTableName, "SchoolId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                   || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN SchoolId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD SchoolId int");
                }

                db.RunSQL("UPDATE " + cTableName + " SET SchoolId="
                     + ZalroNex.Properties.Settings.Default.currentOrgId);
            }

        }

        /// <summary>
        /// Adds PostID, MadrakId and ReshteId to EmployeeHokms, each only when it is missing. These
        /// columns are added only on Access, so on other databases the method changes nothing
        /// beyond resetting db.
        /// </summary>
        public void EmployeeHokmsRepair(DBAccess db)
        {
            string cTableName = "EmployeeHokms";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;

            /////-----------

            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                 || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                // PostID and ReshteId are text(10), and MadrakId is byte.
                if (!ExistColumn(cTableName, "PostID"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN PostID Text(10)");
                }

                if (!ExistColumn(cTableName, "MadrakId"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN MadrakId byte");
                }

                if (!ExistColumn(cTableName, "ReshteId"))
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN ReshteId Text(10)");
                }
            }





        }

        /// <summary>
        /// Makes sure Cities has an OstanId column filled with 0. When every city row has a null
        /// OstanId, it also sets them all to 0 and drops a set of Org columns.
        /// </summary>
        public void CitiesRepair(DBAccess db)
        {
            string cTableName = "Cities";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;


            /////-----------
            if (!ExistTable(cTableName))
            {
                // The table is created only on Access. On other databases a missing Cities table
                // is not created here.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                         || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    string sql = "CREATE TABLE " + cTableName + "(" +
                             "" +
                             "	[ID] long PRIMARY KEY NOT NULL," +
                             "	[Title] text(80)  NULL" +
                             ") ";
                    db.RunSQL(sql);
                }
            }

            // When OstanId is added, Access gets long and others get int, and every existing row
            // is set to 0 right after.
            if (!ExistColumn(cTableName, "OstanId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                   || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN OstanId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD OstanId int");
                }
                db.RunSQL("UPDATE " + cTableName + " SET OstanId=0");
            }

            //---------وضعيت شهر 13 دی ه
            db.ResetDB();
            db.TableName = cTableName;
            db.Condition = "";
            // This count covers all Cities rows, because the condition has just been emptied.
            int exist1 = db.GetCount();

            db.ResetDB();
            db.Condition = "(OstanId IS NULL)";
            // ResetDB runs before the filter, so this count covers only the rows whose OstanId is
            // null.
            int exist2 = db.GetCount();

            // Equal counts mean every row has a null OstanId. With 40 rows all null, the counts
            // are 40 and 40, so the block runs and sets them to 0, and the next run sees 40 and 0
            // and skips it. If the column was just added and set to 0 above, the block runs only
            // when the table is empty (0 and 0), and then on every call.
            if (exist1 == exist2)
            {

                ///علامت گزاری، بروز شدن بانک اطلاعاتی

                db.RunSQL("UPDATE " + cTableName + " SET OstanId=0");


                #region  Drop any database version2 field if exist

                // Each Org column is dropped only when ExistColumn finds it, so repeated runs do
                // not try to drop a column that is already gone.
                if (ExistColumn("Org", "LatestNowDate"))
                {
                    db.RunSQL("ALTER TABLE Org DROP COLUMN LatestNowDate");
                }

                if (ExistColumn("Org", "ContractFinishDate"))
                {
                    db.RunSQL("ALTER TABLE Org DROP COLUMN ContractFinishDate");
                }


                if (ExistColumn("Org", "LatestNowDateSecurity"))
                {
                    db.RunSQL("ALTER TABLE Org DROP COLUMN LatestNowDateSecurity");
                }

                if (ExistColumn("Org", "ContractFinishDateSecurity"))
                {
                    db.RunSQL("ALTER TABLE Org DROP COLUMN ContractFinishDateSecurity");
                }

                if (ExistColumn("Org", "RunNoSecurity"))
                {
                    db.RunSQL("ALTER TABLE Org DROP COLUMN RunNoSecurity");
                }


                #endregion
            }
        }
        /// <summary>
        /// Creates Countries with an ID primary key and a Title of text(81) when it is absent. An
        /// existing table is not checked for columns.
        /// </summary>
        public void CountriesRepair(DBAccess db)
        {
            string cTableName = "Countries";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;


            /////-----------
            if (!ExistTable(cTableName))
            {
                string sql = "CREATE TABLE " + cTableName + "(" +
                         "" +
                         "	[ID] long PRIMARY KEY NOT NULL," +
                         "	[Title] text(81)  NULL" +
                         ") ";
                db.RunSQL(sql);
            }
        }

        /// <summary>
        /// Madrak gets the same ID and text(81) Title shape as Countries, created only when
        /// missing.
        /// </summary>
        public void MadrakRepair(DBAccess db)
        {
            string cTableName = "Madrak";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;


            /////-----------
            if (!ExistTable(cTableName))
            {
                string sql = "CREATE TABLE " + cTableName + "(" +
                         "" +
                         "	[ID] long PRIMARY KEY NOT NULL," +
                         "	[Title] text(81)  NULL" +
                         ") ";
                db.RunSQL(sql);
            }
        }

        /// <summary>
        /// Reshte uses the same two-column shape, created only when the table is absent.
        /// </summary>
        public void ReshteRepair(DBAccess db)
        {
            string cTableName = "Reshte";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;


            /////-----------
            if (!ExistTable(cTableName))
            {
                string sql = "CREATE TABLE " + cTableName + "(" +
                         "" +
                         "	[ID] long PRIMARY KEY NOT NULL," +
                         "	[Title] text(81)  NULL" +
                         ") ";
                db.RunSQL(sql);
            }
        }

        /// <summary>
        /// Posts adds an ItemCode text(10) column between ID and Title, and is created only when
        /// missing.
        /// </summary>
        public void PostsRepair(DBAccess db)
        {
            string cTableName = "Posts";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;


            /////-----------
            if (!ExistTable(cTableName))
            {
                string sql = "CREATE TABLE " + cTableName + "(" +
                         "" +
                         "	[ID] long PRIMARY KEY NOT NULL," +
                         "	[ItemCode] text(10)  NULL," +
                         "	[Title] text(81)  NULL" +
                         ") ";
                db.RunSQL(sql);
            }
        }

        /// <summary>
        /// Creates Eblagh when it is absent, then adds any of DorehId, DarsId, LevelId, Degree and
        /// FieldId that an older table lacks. All columns in the CREATE statement are NOT NULL.
        /// </summary>
        public void EblaghRepair(DBAccess db)
        {
            string cTableName = "Eblagh";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;

            /////-----------
            if (!ExistTable(cTableName))
            {
                string sql = "CREATE TABLE " + cTableName + "(" +
                         "" +
                         "	[ID] long PRIMARY KEY NOT NULL," +
                         "	[EmployeeId] long NOT  NULL," +
                         "	[DorehId] long NOT  NULL," +
                         "	[StartDate] long NOT  NULL," +
                         "	[EndDate] long NOT  NULL," +
                         "	[HoursPerWeek] long NOT  NULL," +
                         "	[PricePerHour] decimal NOT  NULL," +
                         "	[Comment] text(100) NOT  NULL,"
                        + "	[HasInsurance] byte NOT  NULL,"
                         + "	[HasMaliat] byte NOT  NULL"
                         + ") ";
                db.RunSQL(sql);
            }


            // DorehId is already in the CREATE statement, so this step adds it only to a table
            // that existed without it. Unlike the columns after it, it gets no starting value.
            if (!ExistColumn(cTableName, "DorehId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN DorehId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD DorehId int");
                }
            }

            // DarsId, LevelId and FieldId follow the same pattern: long on Access or int
            // elsewhere, then 0 on every existing row in the same pass.
            if (!ExistColumn(cTableName, "DarsId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN DarsId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD DarsId int");
                }

                db.RunSQL("UPDATE " + cTableName + " SET DarsId=0");

            }

            if (!ExistColumn(cTableName, "LevelId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN LevelId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD LevelId int");
                }

                db.RunSQL("UPDATE " + cTableName + " SET LevelId=0");

            }

            if (!ExistColumn(cTableName, "Degree"))
            {
                // Degree is a small integer: byte on Access and tinyint on other databases, then 0
                // on existing rows.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN Degree byte");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD Degree tinyint");
                }

                db.RunSQL("UPDATE " + cTableName + " SET Degree=0");

            }

            if (!ExistColumn(cTableName, "FieldId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN FieldId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + cTableName + " ADD FieldId int");
                }


                db.RunSQL("UPDATE " + cTableName + " SET FieldId=0");

            }

        }

        /// <summary>
        /// Creates EblaghHours when it is absent, with every column NOT NULL. An existing table is
        /// left as it is.
        /// </summary>
        public void EblaghHoursRepair(DBAccess db)
        {
            string cTableName = "EblaghHours";


            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            db.TableName = cTableName;

            /////-----------
            if (!ExistTable(cTableName))
            {
                string sql = "CREATE TABLE " + cTableName + "(" +
                         "" +
                         "	[ID] long PRIMARY KEY NOT NULL," +
                         "	[EblaghId] long NOT  NULL," +
                         "	[FiscalYearId] long NOT  NULL," +
                         "	[MonthNo] long NOT  NULL," +
                         "	[HoursCount] long NOT  NULL," +
                         "	[Amount] decimal NOT  NULL," +
                         "	[Comment] text(100) NOT  NULL " +
                         ") ";
                db.RunSQL(sql); 
            }

        }

        /// <summary>
        /// RealChequeId Field
        /// </summary>
        /// <param name="db"></param>
        public void RealChequeIdRepair(DBAccess db)
        {
            // One name variable is reused for the five tables in turn. Each table gets
            // RealChequeId as long only when ExistColumn reports it missing, and without a
            // default, so existing rows keep no value in it.
            string cTableName = "";

            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";

            cTableName = "Vams";
            if (!ExistColumn(cTableName, "RealChequeId"))
            {
                db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN RealChequeId long");
            }

            cTableName = "InsuranceVariz";
            if (!ExistColumn(cTableName, "RealChequeId"))
            {
                db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN RealChequeId long");
            }

            cTableName = "EmployeeSpecificPayments";
            if (!ExistColumn(cTableName, "RealChequeId"))
            {
                db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN RealChequeId long");
            }

            cTableName = "EmployeeSalaryPaymented";
            if (!ExistColumn(cTableName, "RealChequeId"))
            {
                db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN RealChequeId long");
            }

            cTableName = "EmployeePayments";
            if (!ExistColumn(cTableName, "RealChequeId"))
            {
                db.RunSQL("ALTER TABLE " + cTableName + " ADD COLUMN RealChequeId long");
            }


        }
    }
}
