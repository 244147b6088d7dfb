/*
 * Checks the database schema and repairs or upgrades it at startup. StartUpdate() always runs a
 * few data cleanups first. It then compares the dbVersion stored in the Setting table with
 * MyVariables.dbVersion. Only when they differ does it show a progress form and run the overload,
 * which passes one shared DBAccess through a long fixed sequence of per-table repair methods.
 * After that it stores the new version. ExistTable and ExistColumn probe by running a query and
 * treating any exception as absence, and the version readers fall back to 1 when their column is
 * missing.
 */
namespace common
{
    internal partial class DatabaseUpdater
    {
        /// <summary>
        /// Loads every row of the table with exception display turned off. It returns true if the
        /// load completes and false if anything throws; the loaded rows themselves are discarded.
        /// </summary>
        public bool ExistTable(string table)
        {
            try
            {
                Commons.DBAccess dbAccess = Commons.DBAccess.GetDB(table);
                dbAccess.ShowException = false;
                System.Data.DataTable dt = dbAccess.LoadRecords();
                dbAccess.DisConnect();

                return true;
            }
            catch
            {
                return false;
            }
        }
        
        public bool ExistColumn(string table, string col)
        {
            try
            {
                Commons.DBAccess dbAccess = Commons.DBAccess.GetDB(table);
                dbAccess.ShowException = false;
                // The column and table names are placed directly into the select text, so an
                // unknown column makes LoadRecords throw, which the catch turns into false.
                dbAccess.SelectSql = "select " + col + " from " + table;
                System.Data.DataTable dt = dbAccess.LoadRecords();
                dbAccess.DisConnect();

                return true;
            }
            catch
            {
                return false;
            }
        }

        public long GetDatabaseVersion()
        {
            // A Setting table without a dbVersion column is reported as version 1.
            if (!ExistColumn("Setting", "dbVersion")) return 1;

            Commons.DBAccess dbAccess = Commons.DBAccess.GetDB("Setting");
            long val = 1;

            // If the read throws, val keeps its default of 1, and the connection is still closed
            // below.
            try
            {
                val = dbAccess.GetValueAsLong("dbVersion");
            }
            catch
            {
            }

            dbAccess.DisConnect();
            return val;
        }

        public long GetSettingVersion()
        {
            // Unlike GetDatabaseVersion, a failure while reading the value here is not caught and
            // reaches the caller.
            if (!ExistColumn("Setting", "SettingVersion")) return 1;

            Commons.DBAccess dbAccess = Commons.DBAccess.GetDB("Setting");
            long val = dbAccess.GetValueAsLong("SettingVersion");
            dbAccess.DisConnect();

            return val;
        }

        public void SetDatabaseVersion()
        {
            Commons.DBAccess dbAccess = Commons.DBAccess.GetDB("Setting");
            // Stores the program's expected version. On the next startup the comparison in
            // StartUpdate then matches and the repair pass is skipped.
            dbAccess.AddFieldValue("dbVersion", MyVariables.dbVersion);
            dbAccess.Update();
            dbAccess.DisConnect();
        }

        public void RestorDocs()
        {
            Commons.DBAccess dbAccess = Commons.DBAccess.GetDB();
            // Forces every revenue or cost account to be non-permanent.
            dbAccess.RunSQL("UPDATE Account SET IsPermanent=0 WHERE (IsRevenue=1)OR(IsCost=1)");
            // Removes document headers that have no rows in docrows. The two deletes after it drop
            // student links whose OtherShahrie or Rebates record no longer exists.
            dbAccess.RunSQL("delete from docs where docid not in (select docid from docrows)");
            dbAccess.RunSQL("delete from StudentOtherShahrie where OtherShahrieId not in (select ID from OtherShahrie)");
            dbAccess.RunSQL("delete from StudentRebates where RebateId not in (select ID from Rebates)");
            dbAccess.DisConnect();
        }

        public void StartUpdate()
        {
            // These two run on every call, before the version check, so they apply even when the
            // schema is already current.
            RestorDocs();
            EduYearDataCheck();

            // Example: if the stored dbVersion equals MyVariables.dbVersion, no progress form is
            // shown and no repairs run.
            if (MyVariables.dbVersion == GetDatabaseVersion()) return;
            
            Commons.Forms.frmProgress pgs = Commons.Forms.frmProgress.ShowProgress(70, "در حال بازسازي بانک اطلاعاتي...");
            StartUpdate(pgs);
            
            // A failure while writing the version is swallowed so the progress form still closes.
            // The stored version stays old, so the repair pass runs again next time.
            try
            {
                SetDatabaseVersion();
            }
            catch
            {
            }

            pgs.Close();
        }

        public void StartUpdate(Commons.Forms.frmProgress pgs)
        {
            // Send tables are cleared before the repairs. They are registered again through
            // frmSendToPortal at the end, after CreateSendAbleTables.
            Commons.DBAccess.ClearSendTables();

            Commons.DBAccess dbAccess = Commons.DBAccess.GetDB();
            // The same dbAccess object is passed to every repair method, and DisConnect is called
            // on it between groups of repairs and once at the end.
            dbAccess.KeepConnection = true;

            // Each step calls pgs.Increase() after its repair, 68 calls in total across this
            // method.
            SettingRepair(dbAccess); pgs.Increase();
            AccountRepair(dbAccess); pgs.Increase();
            OrgRepair(dbAccess); pgs.Increase();
            StudentShahrieReturnBackRepair(dbAccess); pgs.Increase();
            StudentShahriePaymentedRepair(dbAccess); pgs.Increase();

            // EduYearRepair has no Increase of its own, so it shares one progress step with
            // VamsRepair.
            EduYearRepair(dbAccess);
            VamsRepair(dbAccess); pgs.Increase();

            StudentChequesRepair(dbAccess); pgs.Increase();
            StudentRepair(dbAccess); pgs.Increase();
            StudentShahrieAghsatRepair(dbAccess); pgs.Increase();
            MenuGroupsRepair(dbAccess); pgs.Increase();
            MenusRepair(dbAccess); pgs.Increase();
            BestankaranChequesRepair(dbAccess); pgs.Increase();
            EmployeesRepair(dbAccess); pgs.Increase();
            EmployeeHokmsRepair(dbAccess); pgs.Increase();
            CitiesRepair(dbAccess); pgs.Increase();
            DocsRepair(dbAccess); pgs.Increase();
            dbAccess.DisConnect();

            CountriesRepair(dbAccess); pgs.Increase();
            MadrakRepair(dbAccess); pgs.Increase();
            ReshteRepair(dbAccess); pgs.Increase();
            PostsRepair(dbAccess); pgs.Increase();
            EblaghRepair(dbAccess); pgs.Increase();
            EblaghHoursRepair(dbAccess); pgs.Increase();
            RealChequeIdRepair(dbAccess); pgs.Increase();
            DorehRepair(dbAccess); pgs.Increase();
            DorehHoursRepair(dbAccess); pgs.Increase();
            DorehStudentsRepair(dbAccess); pgs.Increase();
            DoroosRepair(dbAccess); pgs.Increase();
            StudentFieldsRepair(dbAccess); pgs.Increase();
            LevelShahrieRepair(dbAccess); pgs.Increase();
            BanksRepair(dbAccess); pgs.Increase();
            SubSchoolsRepair(dbAccess); pgs.Increase();

            dbAccess.DisConnect();

            ParentJobsRepair(dbAccess); pgs.Increase();
            EmployeeMaliatRepair(dbAccess); pgs.Increase();
            EmployeeHoursSalaryRepair(dbAccess); pgs.Increase();
            EmployeeOtherPaymentRepair(dbAccess); pgs.Increase();
            EmployeeOtherReduceRepair(dbAccess); pgs.Increase();
            EmployeeSalaryEmployeesRepair(dbAccess); pgs.Increase();
            InsurancePaymentedEmployeesRepair(dbAccess); pgs.Increase();
            OtherPaymentFiscalYearRepair(dbAccess); pgs.Increase();
            OtherShahrieFiscalYearRepair(dbAccess); pgs.Increase();
            RebateFiscalYearRepair(dbAccess); pgs.Increase();
            StudentFiscalYearsRepair(dbAccess); pgs.Increase();
            BankCoveragesRepair(dbAccess); pgs.Increase();
            StudentCancelEduRepair(dbAccess); pgs.Increase();

            dbAccess.DisConnect();

            InsuranceVarizRepair(dbAccess); pgs.Increase();
            EmployeeSalaryPaymentedRepair(dbAccess); pgs.Increase();
            StudentOtherShahrieRepair(dbAccess); pgs.Increase();
            StudentRebatesRepair(dbAccess); pgs.Increase();
            OtherReduceFiscalYearRepair(dbAccess); pgs.Increase();
            StudentPaymentsRepair(dbAccess); pgs.Increase();
            DocRowsTempRepair(dbAccess); pgs.Increase();
            MessagesRepair(dbAccess); pgs.Increase();
            StudentShahrieReturnDetailBackRepair(dbAccess); pgs.Increase();
            // Unlike the other repair calls, this one also passes false as an extra argument.
            StudentShahrieInFutureRepair(dbAccess, false); pgs.Increase();
            SmsesRepair(dbAccess); pgs.Increase();

            dbAccess.DisConnect();

            SchoolClassesRepair(dbAccess); pgs.Increase();
            SchoolClassStudentsRepair(dbAccess); pgs.Increase();
            DorehClassesRepair(dbAccess); pgs.Increase();
            DorehGroupsRepair(dbAccess); pgs.Increase();
            DorehGroupTimesRepair(dbAccess); pgs.Increase();
            DorehTypesRepair(dbAccess); pgs.Increase();
            DorehMainTypesRepair(dbAccess); pgs.Increase();
            RepairAccountIdType(dbAccess); pgs.Increase();
            EduYearsToShowRepair(dbAccess); pgs.Increase();
            StudentsDocsSummaryRepair(dbAccess); pgs.Increase();
            StudentsShahrieSummaryRepair(dbAccess); pgs.Increase();
            UnChechedBalanceAccountsRepair(dbAccess); pgs.Increase();

            // CheckStudentDebtor and CreateSendAbleTables run after all table repairs and share
            // the single progress step below.
            CheckStudentDebtor(dbAccess);
            CreateSendAbleTables(dbAccess);

            pgs.Increase();
            // Called while dbAccess is still connected, before the final DisConnect.
            evlara.forms.frmSendToPortal.SetDBAccessSentTables();
            dbAccess.DisConnect();
        }
    }
}
