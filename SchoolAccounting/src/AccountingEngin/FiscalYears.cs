/*
 * Keeps the fiscalyear table in a static array ordered by start date, loads it on first lookup,
 * and finds a year's start date, end date and title by scanning that array. If the saved current
 * fiscal year id matches no loaded row, loading switches the setting to the last row, the one with
 * the latest start date, and saves it. The other methods work on the orgFiscalYear and Docs tables
 * through their own DBAccess, disconnecting it afterwards. isFiscalYearClosed creates the org's
 * orgFiscalYear row before it checks Docs.
 */
using System;
using System.Data;

namespace AccountingEngin
{
    public class FiscalYears
    {
        /// <summary>
        /// Null means not loaded yet or the table was empty. While it stays null, each lookup tries
        /// loading again and then throws.
        /// </summary>
        public static common.FiscalYearClass[] fiscalYears = null;
        public static void loadFiscalYears()
        { 
            Commons.DBAccess db = Commons.DBAccess.GetDB("fiscalyear");
            db.OrderBy = "startDate";
            DataTable tbl = db.LoadRecords();
            // The cache is cleared before the empty check, so an empty table leaves it null rather
            // than holding the previous array.
            FiscalYears.fiscalYears = null;
            db.DisConnect();
            if (db.IsEmptyTable(tbl)) return;
            FiscalYears.fiscalYears=new common.FiscalYearClass[tbl.Rows.Count];
            int ic=0;
            bool exist = false;
            // After the loop this is the index of the final row, which is the latest start date
            // under the startDate ordering. For example, with three rows it ends as 2.
            int lastFiscalYear = 0;
            foreach(DataRow dr in tbl.Rows)
            {
                FiscalYears.fiscalYears[ic] = new common.FiscalYearClass();
                FiscalYears.fiscalYears[ic].fiscalYearId = Convert.ToInt64(dr["ID"].ToString());
                FiscalYears.fiscalYears[ic].title = dr["title"].ToString();
                FiscalYears.fiscalYears[ic].startDate = Convert.ToInt64(dr["startDate"].ToString());
                FiscalYears.fiscalYears[ic].endDate = Convert.ToInt64(dr["endDate"].ToString());
                if (fiscalYears[ic].fiscalYearId == ZalroNex.Properties.Settings.Default.currentFiscalYearId)
                    exist = true;
                lastFiscalYear = ic;
                ic++;
            }
            if (!exist)
            {
                // The setting is stored as an int, so the Int64 id is narrowed here, and the
                // student/teacher module's copy is kept in step before saving.
                ZalroNex.Properties.Settings.Default.currentFiscalYearId = (int)fiscalYears[lastFiscalYear].fiscalYearId;
                ZalroNex.Properties.Settings.Default.currentFiscalYearTitle = fiscalYears[lastFiscalYear].title;
                StudentTeacherManagment.STVariables.FiscalYearId = ZalroNex.Properties.Settings.Default.currentFiscalYearId;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }
        public static Int64 getFiscalYearStartDate(Int64 fiscalYearId)
        {
            // Loads the table on first use, so callers need not call loadFiscalYears first.
            if (FiscalYears.fiscalYears == null)
                FiscalYears.loadFiscalYears();
            if (fiscalYears == null)
                throw new Exception("سال مالي جاري وجود ندارد");
            foreach (common.FiscalYearClass fsc in fiscalYears)
                if (fsc.fiscalYearId.Equals(fiscalYearId))
                    return fsc.startDate;
            // An id missing from the array throws the same exception as an empty table.
            throw new Exception("سال مالي جاري وجود ندارد");
        }
        public static Int64 getFiscalYearEndDate(Int64 fiscalYearId)
        {
            if (FiscalYears.fiscalYears == null)
                FiscalYears.loadFiscalYears();
            if (fiscalYears == null)
                throw new Exception("سال مالي جاري وجود ندارد");
            foreach (common.FiscalYearClass fsc in FiscalYears.fiscalYears)
                if (fsc.fiscalYearId.Equals(fiscalYearId))
                    return fsc.endDate;
            throw new Exception("سال مالي جاري وجود ندارد");
        }
        public static string getFiscalYearTitle(Int64 fiscalYearId)
        {
            if (FiscalYears.fiscalYears == null)
                FiscalYears.loadFiscalYears();
            if (fiscalYears == null)
                throw new Exception("سال مالي وجود ندارد");
            foreach (common.FiscalYearClass fsc in FiscalYears.fiscalYears)
                if (fsc.fiscalYearId.Equals(fiscalYearId))
                    return fsc.title;
            throw new Exception("سال مالي وجود ندارد");
        }
        public static void setFiscalYearUpdated(Int64 orgId, Int64 fiscalYearId,bool value)
        {
            Commons.DBAccess db = Commons.DBAccess.GetDB("orgFiscalYear");
            string c = "(orgId=" + orgId.ToString() + ")and(fiscalYearId=" + fiscalYearId.ToString() + ")";
            db.Condition = c;
            db.AddFieldValue("is_updating_done", value?1:0);
            db.Update();
            db.DisConnect();
        }
        public static bool existFiscalYear(Int64 orgId, Int64 fiscalYearId)
        {
            Commons.DBAccess db = Commons.DBAccess.GetDB("orgFiscalYear");
            string c = "(orgId=" + orgId.ToString() + ")AND(fiscalYearId=" + fiscalYearId.ToString() + ")";
            db.Condition = c;
            // Returns true only when exactly one orgFiscalYear row matches; zero rows or several
            // rows give false.
            bool b= db.GetCount() == 1;
            db.DisConnect();
            return b;
        }
        public static bool isFiscalYearUpdated(Int64 orgId, Int64 fiscalYearId)
        {
            Commons.DBAccess db = Commons.DBAccess.GetDB("orgFiscalYear");
            string c = "(orgId=" + orgId.ToString() + ")and(fiscalYearId=" + fiscalYearId.ToString() + ")";
            db.Condition = c;
            // The flag is stored as 1 or 0 by setFiscalYearUpdated, so only 1 counts as updated.
            bool t= db.GetValueAsInt("is_updating_done") == 1;
            db.DisConnect();
            return t;

        }
        public static bool isFiscalYearClosed(Int64 orgId, Int64 fiscalYearId)
        {
            // The org's orgFiscalYear row is created first if it is missing. The year then counts
            // as closed when Docs holds at least one document of type LastDocType in that year.
            // The isClosed column written by setClosed is not read here.
            if (!existFiscalYear(orgId, fiscalYearId))
                createFiscalYearForOrg(orgId, fiscalYearId);
            Commons.DBAccess db = Commons.DBAccess.GetDB("Docs");
            db.Condition = "(DocType=" + Commons.DBAccess.NN + "'" + evlara.forms.frmCreateDocWizard_DocType.LastDocType + "')and(fiscalYearId=" + fiscalYearId.ToString() + ")";
            bool t = db.GetCount() > 0;
            db.DisConnect();
            return t;
        }
        /// <summary>
        /// Reuses the caller's DBAccess but overwrites its TableName and Condition and disconnects
        /// it, so the caller must reset both before using it again.
        /// </summary>
        public static bool isFiscalYearClosed(Commons.DBAccess db, Int64 orgId, Int64 fiscalYearId)
        {
            if (!existFiscalYear(orgId, fiscalYearId))
                createFiscalYearForOrg(orgId, fiscalYearId);
            db.TableName = "Docs";
            db.Condition = "(DocType=" + Commons.DBAccess.NN + "'" + evlara.forms.frmCreateDocWizard_DocType.LastDocType + "')and(fiscalYearId=" + fiscalYearId.ToString() + ")";
            bool t = db.GetCount() > 0;
            db.DisConnect();
            return t;
        }
        public static bool existFiscalYear(int fiscalYearId)
        {
            Commons.DBAccess db = Commons.DBAccess.GetDB("fiscalYear");
            db.Condition = "ID=" + fiscalYearId;
            bool t = db.GetCount() > 0;
            db.DisConnect();
            return t;
        }
        public static void createFiscalYearForOrg(Int64 orgId, Int64 fiscalYearId)
        {
            // Returning early keeps a second call from inserting a duplicate row for the same org
            // and year.
            if (existFiscalYear(orgId, fiscalYearId)) return;
            Commons.DBAccess db = Commons.DBAccess.GetDB("orgFiscalYear");
            db.AddFieldValue("orgId",orgId);
            db.AddFieldValue("fiscalYearId", fiscalYearId);
            db.AddFieldValue("isClosed",false);
            db.AddFieldValue("is_updating_done",false);
            db.AddFieldValue("debtorSum", 0);
            db.AddFieldValue("creditorSum", 0);
            db.AddFieldValue("DebtorRemainder", 0);
            db.AddFieldValue("CreditorRemainder",0);
            db.Insert();
            db.DisConnect();
        }
        public static bool isInFiscalYear(long date,long fiscalYearId)
        {
            long startDate=FiscalYears.getFiscalYearStartDate(fiscalYearId);
            long endDate = FiscalYears.getFiscalYearEndDate(fiscalYearId);
            // Both ends are inclusive. With start 100 and end 200, a date of 200 gives true and
            // 201 gives false. An unknown id throws from the lookups above.
            if (date >= startDate && date <= endDate)
                return true;
            else return false;
        }
        /// <summary>
        /// The previous year is the one with the latest endDate strictly before this year's
        /// startDate, or -1 if none exists. For example, if year A ends at 50 and year B starts at
        /// 60, asking for B gives A's ID.
        /// </summary>
        public static int getPreFiscalYearId(int fiscalYearId)
        {
            Int64 startDate = getFiscalYearStartDate(fiscalYearId);
            Commons.DBAccess db = Commons.DBAccess.GetDB("fiscalYear");
            db.Condition = "(endDate<" + startDate + ")";
            db.OrderBy = "endDate DESC";
            if (db.GetCount() == 0)
            {
                db.DisConnect();
                return -1;
            }
            int r = db.GetValueAsInt("ID");
            db.DisConnect();
            return r;

        }
        public static void setClosed(Int64 orgId,int fiscalYearId)
        {
            Commons.DBAccess db = Commons.DBAccess.GetDB("orgFiscalYear");
            string c = "(orgId=" + orgId + ")and(fiscalYearId=" + fiscalYearId+")";
            db.Condition = c;
            // Only the isClosed column of the matching org/year row is changed. Nothing happens if
            // that row does not exist.
            db.AddFieldValue("isClosed", 1);
            db.Update();
            db.DisConnect();
        }
    }
}
