/*
 * Gives a group of tables that were keyed by a combination of id columns their own numbered ID
 * column, which becomes the primary key, and adds SchoolId and IsBalanced columns to
 * StudentFiscalYears. Each repair method takes a shared DBAccess, points it at one table, and does
 * work only when the column it adds is not yet there. For each table it drops the old primary key,
 * adds ID, and numbers the loaded rows 1, 2, 3 and so on, finding each row again through its old
 * key columns. It then declares a new primary key on ID. Access databases and the other database
 * type take separate branches because their DDL syntax, column types and constraint names differ.
 */
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Commons;


namespace common
{
    internal partial class DatabaseUpdater
    {
        #region شاهـريه وام
        #region جدول کسورات پرداختی کارمندان
        /// <summary>
        /// Converts EmployeeOtherReduce to a numbered ID key; a row is located by EmployeeId,
        /// OtherReduceId, FiscalYearId and MonthNo together. The whole conversion is guarded by the
        /// ID column check, so once it has run, later calls leave the table as it is.
        /// </summary>
        public void EmployeeOtherReduceRepair(DBAccess db)
        {
            string TableName = "EmployeeOtherReduce";
            // The DBAccess object is shared with the other repairs, so its condition, ordering and
            // table name are set for this table before anything is loaded; LoadRecords further
            // down depends on these settings.
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                // Access and Access2010 share one branch, which uses the long type and the
                // PrimaryKey index name; any other database type takes the else branch with int
                // and the PK_ constraint name.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // The existing primary key is removed first because a table holds only one
                    // primary key, and a new one is declared on ID at the end.
                    SQL = "DROP INDEX PrimaryKey ON " + TableName;
                    db.RunSQL(SQL);

                    // ID is added with no values, so every existing row lacks an ID until the loop
                    // below numbers it.
                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        // Numbering starts at 1 and rises by one per loaded row, in the order
                        // LoadRecords returns the rows; for three rows the IDs are 1, 2 and 3. An
                        // empty table skips the loop and goes straight to declaring the key.
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The row is found again through its four key columns, whose values
                            // are written into the condition unquoted, as numeric literals.
                            db.Condition = "(EmployeeId=" + row["EmployeeId"].ToString() + ")AND(OtherReduceId=" + row["OtherReduceId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")AND(MonthNo=" + row["MonthNo"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The key is declared only after every row has a number, because a primary key
                    // cannot be built over missing or repeated values.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PrimaryKey PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    // On the other database type the old key is the named constraint
                    // PK_EmployeeOtherReduce, and it is dropped before ID is added.
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_EmployeeOtherReduce ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    // The rows are numbered the same way as in the Access branch, starting at 1
                    // for the first loaded row.
                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            db.Condition = "(EmployeeId=" + row["EmployeeId"].ToString() + ")AND(OtherReduceId=" + row["OtherReduceId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")AND(MonthNo=" + row["MonthNo"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // ID was added as a nullable int, and a primary key column must be NOT NULL,
                    // so the column is altered after every row is filled and before the constraint
                    // is created.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_EmployeeOtherReduce PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }
        }
        #endregion

        #region جدول پیمانکاران حقوقی
        /// <summary>
        /// Gives EmployeeSalaryEmployees the same numbered ID key; each row is identified by
        /// EmployeeId and EmployeeSalaryPaymentedId. Nothing happens when ID already exists.
        /// </summary>
        public void EmployeeSalaryEmployeesRepair( DBAccess db)
        {
            string TableName = "EmployeeSalaryEmployees";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // In Access the old key index is named PrimaryKey, and the same name is used
                    // again for the key on ID.
                    SQL = "DROP INDEX PrimaryKey ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // Two key columns locate each row; five loaded rows receive IDs 1 to
                            // 5.
                            db.Condition = "(EmployeeId=" + row["EmployeeId"].ToString() + ")AND(EmployeeSalaryPaymentedId=" + row["EmployeeSalaryPaymentedId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PrimaryKey PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    // On the non-Access database the old key is the constraint
                    // PK_EmployeeSalaryEmployees, which is also the name given to the new key on
                    // ID.
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_EmployeeSalaryEmployees ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // Each row is matched by the same two columns used in the Access
                            // branch.
                            db.Condition = "(EmployeeId=" + row["EmployeeId"].ToString() + ")AND(EmployeeSalaryPaymentedId=" + row["EmployeeSalaryPaymentedId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The column must become NOT NULL before it can carry the primary key, so this
                    // step comes after the numbering loop.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_EmployeeSalaryEmployees PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }
        }
	    #endregion

        #region جدول بیمه کارکنان پرداختی
        /// <summary>
        /// Gives InsurancePaymentedEmployees the numbered ID key, matching rows on EmployeeId and
        /// InsurancePaymentedId. Here the Access key index is named InsurancePaymentedEmployeesPK
        /// rather than PrimaryKey, and that name is dropped and created again.
        /// </summary>
        public void InsurancePaymentedEmployeesRepair(  DBAccess db)
        {
            string TableName = "InsurancePaymentedEmployees";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // The old Access index must be dropped by its exact name,
                    // InsurancePaymentedEmployeesPK.
                    SQL = "DROP INDEX InsurancePaymentedEmployeesPK ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The employee and payment ids are put into the condition without
                            // quotes, so they are compared as numbers.
                            db.Condition = "(EmployeeId=" + row["EmployeeId"].ToString() + ")AND(InsurancePaymentedId=" + row["InsurancePaymentedId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The new Access key keeps the InsurancePaymentedEmployeesPK name, so later
                    // drops by that name find it.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT InsurancePaymentedEmployeesPK PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    // The non-Access branch uses the constraint name
                    // PK_InsurancePaymentedEmployees for both the drop and the later add.
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_InsurancePaymentedEmployees ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // Each update writes the current counter into the one row that has
                            // these employee and payment ids.
                            db.Condition = "(EmployeeId=" + row["EmployeeId"].ToString() + ")AND(InsurancePaymentedId=" + row["InsurancePaymentedId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The nullable int column is made NOT NULL only after the loop, when every row
                    // holds a value.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_InsurancePaymentedEmployees PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }
        }
        #endregion

        #region جدول اختیارات اضافه
        /// <summary>
        /// Gives OtherPaymentFiscalYear the numbered ID key; a row is identified by OtherPaymentId
        /// and FiscalYearId, and the Access index name is OtherPaymentFiscalYearPK.
        /// </summary>
        public void OtherPaymentFiscalYearRepair(  DBAccess db)
        {
            string TableName = "OtherPaymentFiscalYear";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // The Access index is named after the table with a PK suffix, and it must be
                    // removed before another primary key can be declared.
                    SQL = "DROP INDEX OtherPaymentFiscalYearPK ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // A row is matched on its payment id and fiscal year id; with four
                            // rows loaded the counter assigns 1, 2, 3 and 4.
                            db.Condition = "(OtherPaymentId=" + row["OtherPaymentId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The key is added only after the loop, because rows without an ID would block
                    // a primary key.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT OtherPaymentFiscalYearPK PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_OtherPaymentFiscalYear ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // This is the same per-row match as in the Access branch, against the
                            // non-Access table.
                            db.Condition = "(OtherPaymentId=" + row["OtherPaymentId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The column is set NOT NULL so that the PK_OtherPaymentFiscalYear constraint
                    // below can be created on it.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_OtherPaymentFiscalYear PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }

        }
        #endregion

        #region OtherShahrieFiscalYear جدول 
        /// <summary>
        /// Gives OtherShahrieFiscalYear the numbered ID key, matching rows on OtherShahrieId and
        /// FiscalYearId; the Access index is OtherShahrieFiscalYearPK and the non-Access constraint
        /// is PK_OtherShahrieFiscalYear.
        /// </summary>
        public void OtherShahrieFiscalYearRepair(DBAccess db)
        {
            string TableName = "OtherShahrieFiscalYear";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // The existing Access key index is dropped first so that ID can become the
                    // only primary key.
                    SQL = "DROP INDEX OtherShahrieFiscalYearPK ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // Each row is found by its OtherShahrieId and FiscalYearId values and
                            // given the next number.
                            db.Condition = "(OtherShahrieId=" + row["OtherShahrieId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }

                    // The Access key is recreated under the same index name, now covering ID
                    // alone.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT OtherShahrieFiscalYearPK PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_OtherShahrieFiscalYear ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The non-Access branch matches rows on the same two columns and
                            // numbers them from 1.
                            db.Condition = "(OtherShahrieId=" + row["OtherShahrieId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The primary key requires a non-nullable column, so this alter has to precede
                    // the constraint.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_OtherShahrieFiscalYear PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }
        }
        #endregion

        #region جدول تخفیفهای سال مالی
        /// <summary>
        /// Gives RebateFiscalYear the numbered ID key, with each row identified by RebateId and
        /// FiscalYearId. The Access index RebateFiscalYearPK and the constraint PK_RebateFiscalYear
        /// are each dropped and then recreated on ID.
        /// </summary>
        public void RebateFiscalYearRepair(DBAccess db)
        {
            string TableName = "RebateFiscalYear";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // Removes the old Access key so that the table can take a new primary key on
                    // ID.
                    SQL = "DROP INDEX RebateFiscalYearPK ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The rebate id and fiscal year id of the loaded row point the update
                            // at that row.
                            db.Condition = "(RebateId=" + row["RebateId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }

                    // The key is declared once all rows carry a number from the loop.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT RebateFiscalYearPK PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_RebateFiscalYear ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // Matching works as in the Access branch: the loaded row's rebate and
                            // fiscal year ids form the condition.
                            db.Condition = "(RebateId=" + row["RebateId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }

                    // The added int column starts out nullable, so it is tightened to NOT NULL
                    // before it becomes the key.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_RebateFiscalYear PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }
        }
        #endregion

        #region جدول  سال های مالی دانش آموز
        /// <summary>
        /// Brings StudentFiscalYears up to date in three steps, each run only when its column is
        /// missing: a numbered ID key (rows matched on StudentID and FiscalYearId), a SchoolId
        /// column copied from Student, and an IsBalanced flag column. The ID step comes first
        /// because the duplicate clean-up that follows the SchoolId step counts and deletes rows by
        /// ID.
        /// </summary>
        public void StudentFiscalYearsRepair(DBAccess db)
        {
            string TableName = "StudentFiscalYears";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            // These variables are declared outside the first block because the SchoolId step below
            // reuses table.
            string SQL;
            DataTable table;
            long m_sn;

            if (!this.ExistColumn(TableName, "ID"))
            {

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // In Access the old key index is StudentFiscalYearsPK, and it is dropped
                    // before ID is added.
                    SQL = "DROP INDEX StudentFiscalYearsPK ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // Each row is matched by its student id and fiscal year id before it
                            // receives the next number.
                            db.Condition = "(StudentID=" + row["StudentID"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The new Access key on ID keeps the StudentFiscalYearsPK name.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT StudentFiscalYearsPK PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_StudentFiscalYears ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The non-Access branch numbers rows in the same way, matching on
                            // StudentID and FiscalYearId.
                            db.Condition = "(StudentID=" + row["StudentID"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // ID is made NOT NULL so that PK_StudentFiscalYears can be declared on it.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_StudentFiscalYears PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }

            // This check does not depend on the ID step, so a table that already had ID still
            // receives SchoolId.
            if (!this.ExistColumn(TableName, "SchoolId"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // The column type follows the database: long in Access and int otherwise.
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN SchoolId long");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD SchoolId int");
                }

                // Every Student row is loaded, and the table name is then switched back so that
                // the updates in the loop go to StudentFiscalYears.
                db.ResetDB(); db.TableName = "Student";
                table = db.LoadRecords();
                db.TableName = TableName;
                foreach (DataRow row in table.Rows)
                {
                    db.ResetDB();
                    // Every StudentFiscalYears row of the student takes that student's SchoolId;
                    // for a student with ID 12 and SchoolId 3, all rows with StudentId=12 are set
                    // to 3. A student with no fiscal-year rows matches nothing.
                    db.Condition = "StudentId=" + row["ID"].ToString();
                    db.AddFieldValue("SchoolId", row["SchoolId"].ToString());
                    db.Update();
                }
                // Duplicates are removed only after SchoolId is filled, because the duplicate
                // query groups by SchoolId as well.
                this.DeleteRepeatedStudent(db);
            }
            // The IsBalanced flag is added as byte in Access and as tinyint otherwise; no value is
            // written to existing rows here.
            if (!this.ExistColumn(TableName, "IsBalanced"))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD COLUMN IsBalanced byte");
                }
                else
                {
                    db.RunSQL("ALTER TABLE " + TableName + " ADD IsBalanced tinyint");
                }
            }
        }

        /// <summary>
        /// Leaves one row for each StudentID, FiscalYearId and SchoolId combination, keeping the
        /// row with the highest ID and deleting the others. It needs the ID and SchoolId columns to
        /// exist and is called from the SchoolId step of StudentFiscalYearsRepair.
        /// </summary>
        public void DeleteRepeatedStudent(DBAccess db)
        {
            string TableName = "StudentFiscalYears";
            db.ResetDB();
            // The grouping query returns only combinations that occur more than once, so when
            // there are no duplicates the method returns right after loading.
            string SQL = "SELECT StudentFiscalYears.StudentID, StudentFiscalYears.FiscalYearId,  StudentFiscalYears.SchoolId, Count(StudentFiscalYears.ID) AS CountOfID  FROM StudentFiscalYears  GROUP BY StudentFiscalYears.StudentID, StudentFiscalYears.FiscalYearId, StudentFiscalYears.SchoolId  Having (Count(StudentFiscalYears.ID)>1) ";
            db.SelectSql = SQL;
            DataTable table = db.LoadRecords();
            if (db.IsEmptyTable(table)) return;
            // The table name is set after the grouping query has been loaded, because the
            // per-group loads and deletes work directly on StudentFiscalYears.
            db.TableName = TableName;
            foreach (DataRow row in table.Rows)
            {
                db.ResetDB();
                // A group whose SchoolId is null is skipped, so its rows are left as they are.
                if (row.IsNull("SchoolId")) continue;
                // The condition selects every row of one duplicate group, and the descending order
                // puts the highest ID first.
                db.Condition = "(StudentID=" + row["StudentID"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ") AND(SchoolId=" + row["SchoolId"].ToString() + ")";
                db.OrderBy = "ID DESC";
                DataTable table2 = db.LoadRecords();
                db.ResetDB();
                // Row 0, the highest ID, is kept, and each later row is deleted by its own ID; for
                // a group with IDs 9, 7 and 4, rows 7 and 4 are deleted.
                for (int i = 1; i < table2.Rows.Count; i++)
                {
                    db.Condition = "ID=" + table2.Rows[i]["ID"].ToString();
                    db.Delete();
                }
            }
        }
        #endregion

        #region جدول سال های مالی شهریه های دانش آموز
        /// <summary>
        /// Gives StudentOtherShahrie the numbered ID key, matching rows on StudentID,
        /// OtherShahrieId and FiscalYearId; the Access index is StudentOtherShahriePK and the
        /// non-Access constraint is PK_StudentOtherShahrie.
        /// </summary>
        public void StudentOtherShahrieRepair(DBAccess db)
        {
            string TableName = "StudentOtherShahrie";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // The old Access key must be dropped by its exact index name before the table
                    // can take a new primary key.
                    SQL = "DROP INDEX StudentOtherShahriePK ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // Three key columns together locate the row that receives the current
                            // counter value.
                            db.Condition = "(StudentID=" + row["StudentID"].ToString() + ")AND(OtherShahrieId=" + row["OtherShahrieId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The key on ID is declared only after every row has been numbered, keeping
                    // the same index name.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT StudentOtherShahriePK PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_StudentOtherShahrie ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The condition uses the same three columns here as in the Access
                            // branch.
                            db.Condition = "(StudentID=" + row["StudentID"].ToString() + ")AND(OtherShahrieId=" + row["OtherShahrieId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The column is made non-nullable here because the primary key added next
                    // requires it.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_StudentOtherShahrie PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }
        }
        #endregion

        #region جدول سال های مالی تخفیفهای دانش آموز
        /// <summary>
        /// Gives StudentRebates the numbered ID key, identifying each row by StudentID, RebateId
        /// and FiscalYearId; the Access index is StudentRebatesPK and the non-Access constraint is
        /// PK_StudentRebates.
        /// </summary>
        public void StudentRebatesRepair(DBAccess db)
        {
            string TableName = "StudentRebates";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // Removes the old Access key index so that ID can become the primary key.
                    SQL = "DROP INDEX StudentRebatesPK ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The student, rebate and fiscal year ids of the loaded row form the
                            // condition for its update.
                            db.Condition = "(StudentID=" + row["StudentID"].ToString() + ")AND(RebateId=" + row["RebateId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The key is recreated under the same index name once all rows carry IDs.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT StudentRebatesPK PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_StudentRebates ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The non-Access loop matches on the same three columns and counts up
                            // from 1.
                            db.Condition = "(StudentID=" + row["StudentID"].ToString() + ")AND(RebateId=" + row["RebateId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // NOT NULL is set only after the loop, since rows had no ID until they were
                    // numbered.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_StudentRebates PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }
        }
        #endregion

        #region جدول سال های مالی کسورات
        /// <summary>
        /// Gives OtherReduceFiscalYear the numbered ID key, matching rows on OtherReduceId and
        /// FiscalYearId; as with EmployeeOtherReduce, the Access index is named PrimaryKey.
        /// </summary>
        public void OtherReduceFiscalYearRepair(DBAccess db)
        {
            string TableName = "OtherReduceFiscalYear";
            db.Condition = ""; db.ResetDB(); db.OrderBy = ""; db.TableName = TableName;
            if (!this.ExistColumn(TableName, "ID"))
            {
                string SQL;
                DataTable table;
                long m_sn;

                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    // The Access index named PrimaryKey is dropped so that the new key on ID can
                    // take that name.
                    SQL = "DROP INDEX PrimaryKey ON " + TableName;
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD COLUMN ID long";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // The row is located by its OtherReduceId and FiscalYearId and given
                            // the current number.
                            db.Condition = "(OtherReduceId=" + row["OtherReduceId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The key on ID is declared only after all rows are numbered, reusing the
                    // PrimaryKey name.
                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PrimaryKey PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
                else
                {
                    // On the other database type the old key is the constraint
                    // PK_OtherReduceFiscalYear.
                    SQL = "ALTER TABLE " + TableName + " DROP CONSTRAINT PK_OtherReduceFiscalYear ";
                    db.RunSQL(SQL);

                    SQL = "ALTER TABLE " + TableName + " ADD ID int";
                    db.RunSQL(SQL);

                    table = db.LoadRecords();
                    if (!db.IsEmptyTable(table))
                    {
                        m_sn = 1;
                        foreach (DataRow row in table.Rows)
                        {
                            db.ResetDB();
                            // Each loaded row is matched through the same two columns before it
                            // receives its number.
                            db.Condition = "(OtherReduceId=" + row["OtherReduceId"].ToString() + ")AND(FiscalYearId=" + row["FiscalYearId"].ToString() + ")";
                            db.AddFieldValue("ID", m_sn);
                            db.Update();
                            m_sn += 1;
                        }
                    }
                    // The column has to be NOT NULL before the PK_OtherReduceFiscalYear constraint
                    // can be created on it.
                    db.RunSQL("ALTER TABLE " + TableName + " Alter Column ID int NOT NULL");

                    SQL = "Alter Table " + TableName + " Add CONSTRAINT PK_OtherReduceFiscalYear PRIMARY KEY  (ID)";
                    db.RunSQL(SQL);
                }
            }
        }
        #endregion


        #endregion
    }
}
