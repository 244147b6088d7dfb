/*
 * Creates missing tables, adds missing columns and seeds fixed rows in the database through one
 * shared DBAccess object, so each method can be called on a database at any earlier schema stage.
 * Each method points db at one table, checks it with ExistTable or ExistColumn, and then runs DDL
 * chosen by ConnectionSetting.CurrentDatabaseType: Access dialect for Access and Access2010, and
 * the SQL Server-style text for every other type. The guards make most steps do nothing on a
 * rerun. Some methods depend on others' tables: DorehTypesRepair reads Doroos and writes
 * Doreh.DorehTypeId, and DorehMainTypesRepair reads DorehTypes. DorehRepair drops Doreh while a
 * DorehHours table exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Commons;
using ZalroNex;
using StudentTeacherManagment;

namespace common
{
	partial class DatabaseUpdater
	{
       /// <summary>
       /// Builds DorehTypes from Doroos the first time it is missing and links Doreh rows to it.
       /// Nothing runs if the table already exists, so the copy and link happen once. Doroos and
       /// Doreh must exist, and Doreh must already have DorehTypeId.
       /// </summary>
       public void DorehTypesRepair(Commons.DBAccess db)
       {
           string tableName = "DorehTypes";
           string sq;
           // Prepares the shared db object for this table: the condition and ordering are emptied
           // around ResetDB and TableName is set, so that state left by an earlier method does not
           // carry over.
           db.Condition = "";
           db.ResetDB();
           db.OrderBy = "";
           db.TableName = tableName;
           if (!this.ExistTable(tableName))
           {

               // The SQL Server form is built first and kept for every non-Access type; the Access
               // branch below replaces it with Access types (long, text).
               sq = "CREATE TABLE [dbo].[" + tableName + "](" +
                        "	[ID] [int] NOT NULL," +
                        "	[DarsId] [int] NULL," +
                        "	[Title] [nvarchar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, " +
                        " CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED " +
                        "(" +
                        "	[ID] ASC" +
                        ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                        ") ON [PRIMARY]";
               if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                   || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                   sq = "CREATE TABLE " + tableName + "(" +
                        "	[ID] long PRIMARY KEY NOT NULL," +
                        "	[DarsId] long  NULL," +
                        "	[Title] text(100) NOT  NULL" +
                        ")";

               db.RunSQL(sq);

               // Copies only the Doroos rows that some Doreh row uses as DarsId, keeping the same
               // ID and storing it again as DarsId. Example: if a Doreh row has DarsId 5 and
               // Doroos has a row with ID 5, DorehTypes gets the row (5, 5, that title).
               sq = "INSERT INTO DorehTypes(ID, DarsId, Title) " +
                    " (  SELECT  ID, ID AS DarsId, Title From Doroos WHERE ID IN(SELECT DarsId FROM Doreh)  )";

               // The Access form of the same insert differs only in having no parentheses around
               // the SELECT.
               if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                   || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                   sq = "INSERT INTO DorehTypes(ID, DarsId, Title) " +
                        " SELECT  ID, ID AS DarsId, Title From Doroos WHERE ID IN(SELECT DarsId FROM Doreh) ";

               db.RunSQL(sq);

               // Since every copied DorehTypes ID equals a Doroos ID used by Doreh, setting
               // DorehTypeId to DarsId points each Doreh row at the DorehTypes row made from its
               // own DarsId.
               sq = "UPDATE Doreh SET DorehTypeId=DarsId";
               db.RunSQL(sq);
           }

       }

       /// <summary>
       /// Builds DorehMainTypes from DorehTypes the first time it is missing. DorehTypes must exist
       /// already, so DorehTypesRepair has to run earlier. Nothing runs on later calls.
       /// </summary>
       public void DorehMainTypesRepair(Commons.DBAccess db)
       {
           string tableName = "DorehMainTypes";
           string sq;
           db.Condition = "";
           db.ResetDB();
           db.OrderBy = "";
           db.TableName = tableName;
           if (!this.ExistTable(tableName))
           {

               sq = "CREATE TABLE [dbo].[" + tableName + "](" +
                        "	[ID] [int] NOT NULL," +
                        "	[Title] [nvarchar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, " +
                        " CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED " +
                        "(" +
                        "	[ID] ASC" +
                        ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                        ") ON [PRIMARY]";
               if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                   || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                   sq = "CREATE TABLE " + tableName + "(" +
                        "	[ID] long PRIMARY KEY NOT NULL," +
                        "	[Title] text(100) NOT  NULL" +
                        ")";

               db.RunSQL(sq);

               // Every DorehTypes row is copied with the same ID and title, so each main type
               // matches one existing type one-to-one.
               sq = "INSERT INTO DorehMainTypes(ID, Title) " +
                    " (  SELECT  ID, Title From DorehTypes "+
                    "   )";

               if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                   || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                   sq = "INSERT INTO DorehMainTypes(ID, Title) " +
                        " SELECT  ID, Title From DorehTypes ";

               db.RunSQL(sq);

               // After the copy, each DorehTypes row's DarsId is set to its own ID, which is also
               // the ID of the matching DorehMainTypes row.
               sq = "UPDATE DorehTypes SET DarsId=ID";
               db.RunSQL(sq);
           }

       }

       /// <summary>
       /// Brings the Doreh table up to date. It drops and recreates it while DorehHours exists,
       /// adds FiscalYearId, SchoolId and DorehTypeId when they are absent, and then remaps
       /// FiscalYearId values using the FiscalYear table.
       /// </summary>
       public void DorehRepair(Commons.DBAccess db)
		{
			string tableName = "Doreh";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
            // While a DorehHours table exists, Doreh is dropped here and then recreated empty by
            // the next block. DorehHoursRepair drops DorehHours, so calling it before this method
            // keeps Doreh's rows.
            if (ExistTable("DorehHours"))
            {
                sq = "drop TABLE " + tableName;
                db.RunSQL(sq);
            }

			if(!this.ExistTable(tableName))
			{								
				sq = "CREATE TABLE [dbo].[" + tableName + "](" +
						"	[ID] [int] NOT NULL," +
						"	[FiscalYearId] [int] NOT NULL," +
						"	[DarsId] [int] NOT NULL," +
						"	[StartDate] [int] NOT NULL," +
						"	[EndDate] [int] NOT NULL," +
						"	[StudentCost] [bigint] NOT NULL," +
						"	[DorehState] [tinyint] NOT NULL," +
						"	[Comment] [nvarchar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL," +
						"	[docId] [int] NULL, " +
						" CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED " +
					"(" +
						"	[ID] ASC" +
					")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
					") ON [PRIMARY]";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    sq = "CREATE TABLE " + tableName + "(" +
                            "	[ID] long PRIMARY KEY NOT NULL," +
                            "	[FiscalYearId] long NOT  NULL," +
                            "	[DarsId] long NOT  NULL," +
                            "	[StartDate] long NOT  NULL," +
                            "	[EndDate] long NOT  NULL," +
                            "	[StudentCost] decimal NOT  NULL," +
                            "	[DorehState] byte NOT  NULL," +
                            "	[Comment] text(100) NOT  NULL," +
                            "	[docId] long  NULL )";

				db.RunSQL(sq);
			}

            // A Doreh table created by the block above already has FiscalYearId, so this branch
            // only hits older tables that lack it.
            if (!this.ExistColumn(tableName, "FiscalYearId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN FiscalYearId long");
                else
                    db.RunSQL("ALTER TABLE " + tableName + " ADD FiscalYearId int");
                // Existing rows get the current fiscal year id from the application settings, so
                // they are not left NULL.
                db.RunSQL("UPDATE " + tableName + " SET FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId);
            }
            // SchoolId is not in the CREATE statement, so even a newly created table gets it here.
            // Its rows are filled with the current org id from settings.
            if (!this.ExistColumn(tableName, "SchoolId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN SchoolId long");
                else
                    db.RunSQL("ALTER TABLE " + tableName + " ADD SchoolId int");
                db.RunSQL("UPDATE " + tableName + " SET SchoolId=" + ZalroNex.Properties.Settings.Default.currentOrgId);
            }
            // DorehTypeId is added with no value; DorehTypesRepair later fills it from DarsId.
            if (!this.ExistColumn(tableName, "DorehTypeId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN DorehTypeId long");
                else
                    db.RunSQL("ALTER TABLE " + tableName + " ADD DorehTypeId int");
            }

            // This block runs on every call. For each FiscalYear row, Doreh rows that hold that
            // row's ID are rewritten to a number taken from the first four characters of its
            // StartDate.
            db.ResetDB();
            db.SelectSql = "SELECT * FROM FiscalYear ";
            DataTable dataTable = db.LoadRecords();
            foreach (DataRow dr in dataTable.Rows)
            {
                int firstFiscalYearId = Convert.ToInt32(dr["ID"].ToString());
                // Example: for a row with ID 3 and StartDate "13990101", the first four characters
                // give 1399. The text contains "0101", so the next step lowers it to 1398, and
                // Doreh rows with FiscalYearId 3 become 1398. A StartDate shorter than four
                // characters makes Substring throw.
                int secondFiscalYearId = Convert.ToInt32(dr["StartDate"].ToString().Substring(0, 4));
                // IndexOf checks the whole StartDate text, not only a fixed position, so "0101"
                // anywhere in it triggers the decrement.
                if (dr["StartDate"].ToString().IndexOf("0101") >= 0)
                    secondFiscalYearId--;
                db.RunSQL("UPDATE Doreh SET FiscalYearId=" + secondFiscalYearId + " WHERE FiscalYearId=" + firstFiscalYearId);
            }
        }

        /// <summary>
        /// Drops the DorehHours table if it exists and does nothing otherwise. Calling it before
        /// DorehRepair stops that method from dropping Doreh.
        /// </summary>
        public void DorehHoursRepair(Commons.DBAccess db)
        {
            string tableName = "DorehHours";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
            if (ExistTable(tableName))
            {
               sq = "drop TABLE " + tableName;
               db.RunSQL(sq);
            }


        }


        /// <summary>
        /// Creates DorehStudents if it is missing, then adds the IsBalanced and DorehGroupID
        /// columns when they are absent. StudentId is wide (bigint, or decimal on Access).
        /// </summary>
        public void DorehStudentsRepair(Commons.DBAccess db)
		{
			string tableName = "DorehStudents";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
			if(!this.ExistTable(tableName))
			{				
				sq = "CREATE TABLE [dbo].[DorehStudents](" +
						"	[ID] [int] NOT NULL,"+
						"	[DorehId] [int] NOT NULL,"+
						"	[StudentId] [bigint] NOT NULL,"+
						"	[Amount] [bigint] NOT NULL,"+
						"	[Rebate] [bigint] NOT NULL, "+
						" CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED "+
						"("+
						"	[ID] ASC"+
						")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" + 
						") ON [PRIMARY]";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    sq = "CREATE TABLE " + tableName + "(" +
                            "	[ID] long PRIMARY KEY NOT NULL," +
                            "	[DorehId] long NOT  NULL," +
                            "	[StudentId] decimal NOT  NULL," +
                            "	[Amount] decimal NOT  NULL," +
                            "	[Rebate] decimal NOT  NULL )";

				db.RunSQL(sq);
			}

            // Unlike the other steps, this ALTER COLUMN is not guarded, so it runs on every call
            // and re-applies StudentId's type and NOT NULL to existing tables. Access gets
            // decimal(18,0); SQLite is skipped.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                db.RunSQL("ALTER TABLE " + tableName + " Alter COLUMN "
                + "StudentId decimal(18,0) NOT NULL ");
            else if (ConnectionSetting.CurrentDatabaseType != DatabaseType.SqLite) // SQLite takes any value in a column; it has no ALTER COLUMN
                db.RunSQL("ALTER TABLE " + tableName + " Alter COLUMN "
                    + "StudentId bigint NOT NULL ");

            // IsBalanced and DorehGroupID are added as nullable columns with no values written, so
            // existing rows keep NULL in them.
            if (!this.ExistColumn(tableName, "IsBalanced"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN IsBalanced byte");
                else
                db.RunSQL("ALTER TABLE " + tableName + " ADD IsBalanced tinyint");
            }
            if (!this.ExistColumn(tableName, "DorehGroupID"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN DorehGroupID long");
                else
                db.RunSQL("ALTER TABLE " + tableName + " ADD DorehGroupID int");
            }
        }



        /// <summary>
        /// Creates the DorehClasses table (ID, Title up to 50 characters) when it is missing. It
        /// does nothing else.
        /// </summary>
        public void DorehClassesRepair(Commons.DBAccess db)
        {
            string tableName = "DorehClasses";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
            if (!this.ExistTable(tableName))
            {
                sq = "CREATE TABLE [dbo].[" + tableName + "](" +
                        "	[ID] [int] NOT NULL," +
                        "	[Title] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, " +
                        " CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED " +
                        "(" +
                        "	[ID] ASC" +
                        ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                        ") ON [PRIMARY]";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    sq = "CREATE TABLE " + tableName + "(" +
                            "	[ID] long PRIMARY KEY NOT NULL," +
                            "	[Title] text(50) NOT  NULL )";

                db.RunSQL(sq);
            }

        }
        /// <summary>
        /// Creates DorehGroups when it is missing. Each row holds a group number, an optional
        /// EmployeeId and the owning DorehId.
        /// </summary>
        public void DorehGroupsRepair(Commons.DBAccess db)
        {
            string tableName = "DorehGroups";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
            if (!this.ExistTable(tableName))
            {
                sq = "CREATE TABLE [dbo].[" + tableName + "](" +
                        "	[ID] [int] NOT NULL," +
                        "	[GroupNo] [tinyint] NOT NULL," +
                        "	[EmployeeId] [int] NULL," +
                        "	[DorehId] [int] NOT NULL, " +
                        " CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED " +
                        "(" +
                        "	[ID] ASC" +
                        ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                        ") ON [PRIMARY]";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    sq = "CREATE TABLE " + tableName + "(" +
                            "	[ID] long PRIMARY KEY NOT NULL," +
                            "	[GroupNo] byte NOT  NULL," +
                            "	[EmployeeId] long  NULL," +
                            "	[DorehId] long NOT  NULL )";

                db.RunSQL(sq);

            }

        }

        /// <summary>
        /// Creates DorehGroupTimes when it is missing. Each row holds a DorehGroupID, a ClassId, a
        /// Day byte and integer StartTime and EndTime values.
        /// </summary>
        public void DorehGroupTimesRepair(Commons.DBAccess db)
        {
            string tableName = "DorehGroupTimes";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
            if (!this.ExistTable(tableName))
            {
                sq = "CREATE TABLE [dbo].[" + tableName + "](" +
                        "	[ID] [int] NOT NULL," +
                        "	[DorehGroupID] [int] NOT NULL," +
                        "	[ClassId] [int] NOT NULL," +
                        "	[Day] [tinyint] NOT NULL," +
                        "	[StartTime] [int] NOT NULL," +
                        "	[EndTime] [int] NOT NULL, " +
                        " CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED " +
                        "(" +
                        "	[ID] ASC" +
                        ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                        ") ON [PRIMARY]";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    sq = "CREATE TABLE " + tableName + "(" +
                            "	[ID] long PRIMARY KEY NOT NULL," +
                            "	[DorehGroupID] long NOT NULL," +
                            "	[ClassId] long NOT NULL," +
                            "	[Day] byte NOT  NULL," +
                            "	[StartTime] long NOT  NULL," +
                            "	[EndTime] long NOT  NULL )";

                db.RunSQL(sq);

            }

        }


        /// <summary>
        /// Creates Doroos when it is missing and seeds it with one row. That row is written only in
        /// the same call that creates the table.
        /// </summary>
        public void DoroosRepair(Commons.DBAccess db)
		{
			string tableName = "Doroos";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
			if(!this.ExistTable(tableName))
			{				
				sq = "CREATE TABLE [dbo].[" + tableName + "](" +
					  "	[ID] [int] NOT NULL," +
					  "	[Title] [nvarchar](81) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL," +
					  "	[IsSystemic] [tinyint] NOT NULL, " +
					  " CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED " +
					  "(" +
					  "	[ID] ASC" +
					  ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
					  ") ON [PRIMARY]";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    sq = "CREATE TABLE " + tableName + "(" +
                          "	[ID] long PRIMARY KEY NOT NULL," +
                          "	[Title] text(81) NOT NULL," +
                          "	[IsSystemic] byte NOT NULL) ";

				db.RunSQL(sq);
			  
			    // The seed row has ID 0, a fixed title and IsSystemic set to true. It goes in
			    // through db's field list and Insert rather than raw SQL.
			    db.ResetDB();
			    db.AddFieldValue("ID",0);
			    db.AddFieldValue("Title","نامشخص");
			    db.AddFieldValue("IsSystemic",true);			  
			    db.Insert();
			}          
		}

      	/// <summary>
      	/// Adds IsSystemic to StudentFields when it is absent and inserts five fixed rows with IDs
      	/// 20 to 24, all marked systemic.
      	/// </summary>
      	public void StudentFieldsRepair(Commons.DBAccess db)
		{
			string tableName = "StudentFields";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
            if (!this.ExistColumn(tableName, "IsSystemic"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN IsSystemic byte");
                else
                db.RunSQL("ALTER TABLE " + tableName + " ADD IsSystemic tinyint");
            }
			
		    // Only ID 20 is checked. If it exists, none of the rows 20 to 24 are inserted, and if
		    // it is missing, all five are inserted even when some of 21 to 24 already exist.
		    db.Condition="ID=20";  
		    if (db.GetCount()==0)
		    {
				// The condition is cleared after the count so it does not stay on db for later
				// calls.
				db.Condition="";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(20, 'علوم تجربي [پيش  دانشگاهي ]', 1)"); 
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(21, 'علوم  انساني [پيش  دانشگاهي ]', 1)");                                  
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(22, 'علوم  رياضي [پيش  دانشگاهي ]', 1)");                       
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(23, 'هنر[پيش  دانشگاهي ]', 1)");                   
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(24, 'علوم ومعارف اسلامي  [پيش دانشگاهي ]', 1)");
                }
                else
                {
                    // The non-Access statements match the Access ones except that DBAccess.NN is
                    // placed before each title literal.
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(20, " + DBAccess.NN + "'علوم تجربي [پيش  دانشگاهي ]', 1)");
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(21, " + DBAccess.NN + "'علوم  انساني [پيش  دانشگاهي ]', 1)");
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(22, " + DBAccess.NN + "'علوم  رياضي [پيش  دانشگاهي ]', 1)");
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(23, " + DBAccess.NN + "'هنر[پيش  دانشگاهي ]', 1)");
                    db.RunSQL("INSERT INTO " + tableName + " (ID, Title, IsSystemic) " +
                         "VALUES(24, " + DBAccess.NN + "'علوم ومعارف اسلامي  [پيش دانشگاهي ]', 1)");
                }
		   }
		}

		/// <summary>
		/// Brings LevelShahrie forward in three guarded stages: add FieldId to the key, replace the
		/// key with a numbered ID, and then duplicate every row once per school with a SchoolId.
		/// Each stage needs the one before it, because later stages read FieldId and ID from the
		/// rows.
		/// </summary>
		public void LevelShahrieRepair(Commons.DBAccess db)
		{
			string tableName = "LevelShahrie";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
            
            
            // The primary key has to be dropped before FieldId can become part of it. Existing
            // rows get FieldId 0, and then the key is rebuilt on LevelId, Degree, FieldId and
            // FiscalYearId.
            if (!this.ExistColumn(tableName, "FieldId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // On Access the key is an index named LevelShahriePK, so it is removed with
                    // DROP INDEX. Other types drop the PK_LevelShahrie constraint instead.
                    sq = "DROP INDEX LevelShahriePK ON " + tableName;
                    db.RunSQL(sq);
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN FieldId long");
                    db.RunSQL("UPDATE " + tableName + " SET FieldId=0");
                    sq = "Alter Table " + tableName + " Add CONSTRAINT LevelShahriePK PRIMARY KEY " +
                         " (LevelId, Degree, FieldId, FiscalYearId)";
                    db.RunSQL(sq);
                }
                else
                { 
                    sq = "ALTER TABLE " + tableName + " DROP CONSTRAINT PK_LevelShahrie ";
                    db.RunSQL(sq);
                    db.RunSQL("ALTER TABLE " + tableName + " ADD FieldId int");
                    db.RunSQL("UPDATE " + tableName + " SET FieldId=0");
                    // The new column is made NOT NULL only after every row holds 0, because a
                    // primary key column cannot allow NULL.
                    db.RunSQL("ALTER TABLE " + tableName + " Alter Column FieldId int NOT NULL");
                    sq = "Alter Table " + tableName + " Add CONSTRAINT PK_LevelShahrie PRIMARY KEY " +
                         " (LevelId, Degree, FieldId, FiscalYearId)";
                    db.RunSQL(sq);

                }
            }

            // Replaces the four-column key with a single ID key. It drops the key, adds ID,
            // numbers the existing rows from 1 upward, and then makes ID the primary key.
            if (!this.ExistColumn(tableName, "ID"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    sq = "DROP INDEX LevelShahriePK ON " + tableName;
                    db.RunSQL(sq);
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN ID long");

                    // The rows are loaded after ID is added, but only their four key columns are
                    // used to address each row.
                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable(dt))
                    {
                        long id = 1;
                        foreach (DataRow dr in dt.Rows)
                        {
                            db.ResetDB();
                            // Each update is filtered on the row's four old key columns, which
                            // were unique under the old key, so each update gives exactly one row
                            // its number. Example: three loaded rows get IDs 1, 2 and 3 in load
                            // order.
                            db.Condition = "(LevelId="+dr["LevelId"].ToString()+")AND(Degree=" + dr["Degree"].ToString() + ")AND(FiscalYearId="+dr["FiscalYearId"].ToString()+")AND(FieldId="+dr["FieldId"].ToString()+")";
                            db.AddFieldValue("ID", id);
                            db.Update();
                            id++;
                        }
                    }
                    sq = "Alter Table " + tableName + " Add CONSTRAINT LevelShahriePK PRIMARY KEY " +
                         " (ID)";
                    db.RunSQL(sq);
                }
                else
                {
                    sq = "ALTER TABLE " + tableName + " DROP CONSTRAINT PK_LevelShahrie ";
                    db.RunSQL(sq);
                    db.RunSQL("ALTER TABLE " + tableName + " ADD ID int");

                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable(dt))
                    {
                        long id = 1;
                        foreach (DataRow dr in dt.Rows)
                        {
                            db.ResetDB();
                            db.Condition = "(LevelId=" + dr["LevelId"].ToString() + ")AND(Degree=" + dr["Degree"].ToString() + ")AND(FiscalYearId=" + dr["FiscalYearId"].ToString() + ")AND(FieldId=" + dr["FieldId"].ToString() + ")";
                            db.AddFieldValue("ID", id);
                            db.Update();
                            id++;
                        }
                    }
                    // On non-Access types ID is made NOT NULL only after every row has a number,
                    // so that the primary key can then be added.
                    db.RunSQL("ALTER TABLE " + tableName + " Alter Column ID int NOT NULL");
                    sq = "Alter Table " + tableName + " Add CONSTRAINT PK_LevelShahrie PRIMARY KEY " +
                         " (ID)";
                    db.RunSQL(sq);

                }

            }


            // Adds SchoolId and, when there are rows and school ids, replaces every existing row
            // with one copy per school, renumbering IDs from 1.
            if (!this.ExistColumn(tableName, "SchoolId"))
            {
                db.ResetDB();
                List<long> schoolIds = new List<long>();
                db.TableName = "Org";
                DataTable dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    // The default is overwritten at once by the VabastegiType value read through
                    // db from the loaded Org records.
                    VabastegiTypes type= VabastegiTypes.Mostaghel;
                    type = (VabastegiTypes)db.GetValueAsInt("VabastegiType");
                    if (type == VabastegiTypes.Mojtama)
                    {
                        // For the Mojtama type, the school ids are the IDs of the SubSchools rows.
                        // If that table exists but is empty, the list stays empty and no rows are
                        // rewritten below.
                        if (this.ExistTable("SubSchools"))
                        {
                            db.TableName = "SubSchools";
                            dt = db.LoadRecords();
                            if (!db.IsEmptyTable(dt))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    schoolIds.Add(Convert.ToInt64(dr["ID"].ToString()));
                                }
                            }
                        }
                        else
                        {
                            // When SubSchools does not exist, the org's own ID is used as the only
                            // school, as for every other type.
                            schoolIds.Add(db.GetValueAsLong ("ID"));
                        }
                    }
                    else
                    {
                        schoolIds.Add(db.GetValueAsLong("ID"));
                    }
                }
                db.TableName = tableName;
                // The rows are loaded before SchoolId is added to the table, so the in-memory
                // table has no SchoolId column until it is added below.
                dt = db.LoadRecords();
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    db.RunSQL("ALTER TABLE " + tableName + " ADD COLUMN SchoolId long");
                else
                db.RunSQL("ALTER TABLE " + tableName + " ADD SchoolId int");
                // If LevelShahrie has no rows or no school id was found, the column stays added
                // but every row keeps a NULL SchoolId.
                if (!db.IsEmptyTable(dt) && schoolIds.Count > 0)
                {
                    // The copy keeps the original rows while dt is cleared and reused with the
                    // extra SchoolId column. Example: 3 rows and schools 7 and 9 give 6 rows with
                    // IDs 1 to 6, and each original row appears once with SchoolId 7 and once with
                    // 9.
                    DataTable dtCopy = dt.Copy();
                    dt.Columns.Add("SchoolId", System.Type.GetType("System.Int64"));
                    dt.Rows.Clear();
                    long schoolIdNumber = 1;
                    foreach (DataRow drStudy in dtCopy.Rows)
                    {
                        foreach (long id in schoolIds)
                        {
                            DataRow dr = dt.NewRow();
                            dr["LevelId"] = drStudy["LevelId"];
                            dr["Degree"] = drStudy["Degree"];
                            dr["FiscalYearId"] = drStudy["FiscalYearId"];
                            dr["Amount"] = drStudy["Amount"];
                            dr["FieldId"] = drStudy["FieldId"];
                            dr["ID"] =schoolIdNumber++;
                            dr["SchoolId"] = id;
                            dt.Rows.Add(dr);
                        }
                    }
                    
                    db.TableName = tableName;
                    // The stored rows are deleted through db so the expanded set can replace them.
                    db.Delete();
                    // When a sendid column exists, in any letter case, the SendId and SendState
                    // columns are dropped from the rows to insert. The loop breaks at once because
                    // removing columns from the collection being enumerated would make the next
                    // step of the foreach throw.
                    foreach (DataColumn dc in dt.Columns)
                    {
                        if (dc.ColumnName.ToLower().Equals("sendid"))
                        {
                            dt.Columns.Remove("SendId");
                            dt.Columns.Remove("SendState");
                            break;
                        }
                    }
                    
                    // Each row is inserted column by column with its values as strings. db is
                    // reset for each row so that field values from the previous row are not sent
                    // again.
                    foreach (DataRow dr in dt.Rows)
                    {
                        db.ResetDB();
                        foreach (DataColumn dc in dt.Columns)
                        {
                            db.AddFieldValue(dc.ColumnName, dr[dc.ColumnName].ToString());
                        }
                        db.Insert();
                    }
                }
            }
		}
        /// <summary>
        /// Creates Banks when it is missing and then makes sure twelve fixed banks with IDs 70 to
        /// 81 exist. This check runs on every call, whether or not the table already existed.
        /// </summary>
        public void BanksRepair(Commons.DBAccess db)
        {
            string tableName = "Banks";
            string sq;
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = tableName;
            if (!this.ExistTable(tableName))
            {
                sq = "CREATE TABLE [dbo].[" + tableName + "](" +
                      "	[ID] [int] NOT NULL," +
                      "	[Title] [nvarchar](81) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, " +
                      " CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED " +
                      "(" +
                      "	[ID] ASC" +
                      ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                      ") ON [PRIMARY]";
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    sq = "CREATE TABLE " + tableName + "(" +
                          "	[ID] long PRIMARY KEY NOT NULL," +
                          "	[Title] text(81) NOT NULL) ";

                db.RunSQL(sq);
            }

            // The two lists are parallel: index i pairs banksId[i] with banksTitle[i], so an entry
            // added to one list needs a matching entry in the other at the same position.
            List<long> banksId = new List<long>();
            List<string> banksTitle = new List<string>();
            banksId.Add(70);
            banksTitle.Add("توسعه تعاون");
            banksId.Add(71);
            banksTitle.Add("سينا");
            banksId.Add(72);
            banksTitle.Add("آينده");
            banksId.Add(73);
            banksTitle.Add("شهر");
            banksId.Add(74);
            banksTitle.Add("دی");
            banksId.Add(75);
            banksTitle.Add("انصار");
            banksId.Add(76);
            banksTitle.Add("حکمت ايرانیان");
            banksId.Add(77);
            banksTitle.Add("گردشگری");
            banksId.Add(78);
            banksTitle.Add("ايران زمين");
            banksId.Add(79);
            banksTitle.Add("قوامين");
            banksId.Add(80);
            banksTitle.Add("قرضالحسنه مهر ايران");
            banksId.Add(81);
            banksTitle.Add("قرض الحسنه رسالت");
            for (int i = 0; i < banksId.Count; i++)
            {
                // Each ID is checked on its own, so only missing banks are inserted and titles of
                // existing rows are never changed. ResetDB comes before the field values, and the
                // next pass sets its own condition.
                db.Condition = "id=" + banksId[i];
                if (db.GetCount() == 0)
                {
                    db.ResetDB();
                    db.AddFieldValue("ID", banksId[i]);
                    db.AddFieldValue("Title", banksTitle[i]);   
                    db.Insert();
                }
            }
        }
	}
}
