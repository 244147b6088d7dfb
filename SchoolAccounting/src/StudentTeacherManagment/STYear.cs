/*
 * Static helpers that turn dates stored as yyyymmdd numbers into fiscal-year IDs read from the
 * fiscalYear table, and into education years, which run from 0701 of one year to 0631 of the next.
 * They also build education-year titles and fill combos with them. Closed checks from FiscalYears
 * are combined with the current IDs in Settings and STVariables to decide whether a year may still
 * be changed. Methods that take a DBAccess reset it and mostly leave it open for the caller, while
 * the others open and disconnect their own. FS_StartDate and FS_EndDate are shared static results
 * that the fiscal-year date readers overwrite.
 */
using System;
using System.Collections.Generic;
using Commons;
using Commons.Controls;
using System.Data;
using AccountingEngin;
using ZalroNex.Properties;

namespace StudentTeacherManagment
{
    public class STYear
    {
        /// <summary>
        /// Hold the start and end dates last read by GetFiscalYearStartDate(db, id) and
        /// GetFiscalYearEndDate. They are shared by all callers and overwritten on each call.
        /// </summary>
        public static long FS_StartDate = 0;
        public static long FS_EndDate = 0;

        #region FiscalYear

        /// <summary>
        /// Loads the fiscal year whose StartDate to EndDate range includes InDate and returns the
        /// ID of the first row, or -1 when no row matches. The passed db is reset but not
        /// disconnected.
        /// </summary>
        public static int GetFiscalYearId(DBAccess db, long InDate)
        {
            db.ResetDB();
            db.TableName = "fiscalYear";
            db.Condition = "(StartDate<=" + InDate + ")AND(EndDate>=" + InDate + ")";

            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt)) return -1;
            int FiscalYearId = Convert.ToInt32(dt.Rows[0]["ID"].ToString());
            return FiscalYearId;
        }

        /// <summary>
        /// Reads InDate as yyyymmdd digits. A month-day after 0631 stays in the same year, and
        /// anything up to 0631 belongs to the previous one. Example: 14000815 gives 815 &gt; 631,
        /// so 1400, while 14000520 gives 520, so 1399. InDate needs at least eight digits, or
        /// Substring throws.
        /// </summary>
        public static int GetEduYearId(long InDate)
        {
            int day = Convert.ToInt32(InDate.ToString().Substring(4,4));
            int EduYear = Convert.ToInt32(InDate.ToString().Substring(0, 4));
            if (day > 631) return EduYear;
           
            EduYear--;
            return EduYear;
        }

        /// <summary>
        /// Appends 0701 to the year, so 1400 gives 14000701. GetEduYearEndDate gives 0631 of the
        /// following year, 14010631, and GetEduYearId maps both of these back to 1400.
        /// </summary>
        public static long GetEduYearStartDate(long EduYearId)
        {
            return Convert.ToInt64(EduYearId.ToString() + "0701");
        }

        public static long GetEduYearEndDate(long EduYearId)
        {
            EduYearId++;
            return Convert.ToInt64(EduYearId.ToString() + "0631");
        }

        /// <summary>
        /// Reads StartDate of the fiscal year with that ID into the shared FS_StartDate and returns
        /// it. The caller's db is reset first and not disconnected.
        /// </summary>
        public static long GetFiscalYearStartDate(DBAccess db, long fiscalYearId)
        {
            db.ResetDB();
            db.TableName = "fiscalYear";
            string condition = "(ID=" + fiscalYearId.ToString() + ")";
            db.Condition=condition;
   
            FS_StartDate = db.GetValueAsLong("StartDate");

            return FS_StartDate;
        }

        /// <summary>
        /// Opens its own DBAccess, delegates to the overload above and then disconnects. The local
        /// FS_StartDate shadows the static field, which the inner call has already updated.
        /// </summary>
        public static long GetFiscalYearStartDate(long fiscalYearId)
        {
            DBAccess db = DBAccess.GetDB();

            long FS_StartDate = GetFiscalYearStartDate(db, fiscalYearId);
           
            db.DisConnect();
            return FS_StartDate;
        }

        /// <summary>
        /// Reads EndDate of that fiscal year through its own DBAccess, stores it in the shared
        /// FS_EndDate and disconnects before returning it.
        /// </summary>
        public static long GetFiscalYearEndDate(long fiscalYearId)
        {
            DBAccess db = DBAccess.GetDB("FiscalYear");
            string condition = "(ID=" + fiscalYearId.ToString() + ")";
            db.Condition=condition;

            FS_EndDate = db.GetValueAsLong("EndDate");

            db.DisConnect();
            return FS_EndDate;
        }

        /// <summary>
        /// Reads the Title of that fiscal year through its own DBAccess and disconnects before
        /// returning it.
        /// </summary>
        public static string GetFiscalYearTitle(long fiscalYearId)
        {
            DBAccess db = DBAccess.GetDB("FiscalYear");

            string condition = "(ID=" + fiscalYearId.ToString() + ")";
            db.Condition = condition;
           
            string FS_Title = db.GetValueAsString("Title");


            db.DisConnect();
            return FS_Title;
        }

        /// <summary>
        /// Steps back 10 from this year's start date with DateTimeManager.subtractInteger and
        /// returns the ID of the fiscal year that covers that point, or -1. A gap between the two
        /// years wider than that step therefore yields -1.
        /// </summary>
        public static int GetPreFiscalYearId(int fiscalYearId)
        {
            long EarlyStartDate = GetFiscalYearStartDate(fiscalYearId);
            EarlyStartDate = DateTimeManager.subtractInteger(EarlyStartDate, 10);

            DBAccess db = DBAccess.GetDB("fiscalYear");
            db.Condition = "(StartDate<=" + EarlyStartDate + ")AND(EndDate>=" + EarlyStartDate + ")";
            // Counting first means GetValueAsInt is reached only when a row exists, and both exit
            // paths disconnect.
            if (db.GetCount() == 0) 
            {
                db.DisConnect();
                return -1;
            }
           
            int retVal = db.GetValueAsInt("ID");
            db.DisConnect();
            return retVal;

        }

       
        /// <summary>
        /// Mirror of GetPreFiscalYearId: moves 10 past the end date with DateTimeManager.addInteger
        /// and returns the fiscal year covering that point, or -1.
        /// </summary>
        public static int GetNextFiscalYearId(int fiscalYearId)
        {
            long LateEndDate = GetFiscalYearEndDate(fiscalYearId);
            LateEndDate = DateTimeManager.addInteger(LateEndDate, 10);

            DBAccess db = DBAccess.GetDB("fiscalYear");
            db.Condition = "(StartDate<=" + LateEndDate + ")AND(EndDate>=" + LateEndDate + ")";
            if (db.GetCount() == 0)
            {
                db.DisConnect();
                return -1;
            }

            int retVal = db.GetValueAsInt("ID");
            db.DisConnect();
            return retVal;

        }

        /// <summary>
        /// Steps a month back by one across fiscal years. The incoming FiscalYearId is ignored and
        /// replaced by STVariables.FiscalYearId. When MonthNo equals that year's first month
        /// (digits five and six of its start date), FiscalYearId becomes the previous year's ID,
        /// which may be -1. MonthNo then drops by one, with 0 wrapping to 12. Example: for a year
        /// starting in month 07, MonthNo 7 gives the previous year and 6, while MonthNo 1 stays in
        /// this year and gives 12.
        /// </summary>
        public static void CalcPreMonth(ref int MonthNo, ref long FiscalYearId)
        {
            FiscalYearId = STVariables.FiscalYearId;
            //------------------------------------------- SEARCH FOR FIRST MONTH OF THIS FISCAL YEAR ---------------------------------------------
            long FiscalYearStartDate = GetFiscalYearStartDate(STVariables.FiscalYearId);
            int FirstMonthNoInFiscalYear = Convert.ToInt32(FiscalYearStartDate.ToString().Substring(4, 2));
            //---------------------------------------- CHANGE FISCALYEAR NO & MONTHNO WHEN IT IS FIRST ROW ---------------------------------
            if (MonthNo == FirstMonthNoInFiscalYear)
            {
                FiscalYearId = GetPreFiscalYearId((int)STVariables.FiscalYearId);
            }
            MonthNo = MonthNo - 1;
            if (MonthNo == 0) MonthNo = 12;
        }

        /// <summary>
        /// Returns Farvardin only when the start date's month-day is exactly 0101; every other
        /// start, not just 0701, is reported as Mehr.
        /// </summary>
        public static FiscalYearStartTypes GetFiscalYearStartType(long fiscalYearId)
        {
            if(GetFiscalYearStartDate(fiscalYearId).ToString().Substring(4,4).Equals("0101"))
                return FiscalYearStartTypes.Farvardin;
            return FiscalYearStartTypes.Mehr;
        }

        #endregion

        #region EduYear

        /// <summary>
        /// Builds the title from a four-digit year, and any other length gets the fixed text.
        /// Example: 1398 takes digits 98, adds one and ends in 99-1398, while 1400 ends in
        /// 1401-1400. A year such as 1305 gives 6, not 06.
        /// </summary>
        public static string GetEduYearTitle(long EduYearId)
        {
            if(EduYearId.ToString().Length != 4)
            {
                return "سال تحصيلي نامشخص";
            }
            int Tahsil = Convert.ToInt32(EduYearId.ToString().Substring(2, 2));
            string retVal = "سال تحصيلي ";
            Tahsil++;
            // From 1399 on the two-digit counter no longer fits, so the full next year is used.
            if (EduYearId >= 1399) Tahsil = (int)EduYearId + 1;
            retVal += Tahsil;
            retVal += "-" + EduYearId;
            return retVal;
        }

        /// <summary>
        /// Returns an empty list when STVariables has no fiscal year selected. Otherwise it reads
        /// every ID from EduYearsToShow and pairs each one with its GetEduYearTitle text, keeping
        /// the order returned.
        /// </summary>
        public static List<EduYearClass> GetEduYears()
        {
            List<EduYearClass> retVal = new List<EduYearClass>();

            if (STVariables.FiscalYearId <= 0) return retVal;

           
            DBAccess db = DBAccess.GetDB("EduYearsToShow");

            List<long> years = db.GetValuesArrayAsLong("ID");
            foreach (long EduYearId in years)
            {
                string Title = GetEduYearTitle(EduYearId);
                retVal.Add(new EduYearClass(EduYearId, Title));
            }
            
            return retVal;
        }

        /// <summary>
        /// Copies each year into a ComboItem with the same Id and Title, keeping order.
        /// </summary>
        public static List<ComboItem> ConvertYears(List<EduYearClass> years)
        {
            List<ComboItem> retVal = new List<ComboItem>();
            foreach (EduYearClass year in years)
            {
                retVal.Add(new ComboItem(year.Id, year.Title));
            }
            return retVal;
        }

        /// <summary>
        /// Refills the combo and selects the only item when exactly one year results.
        /// </summary>
        public static void LoadEduYears(Combo cmb)
        {
            cmb.Clear();
            cmb.AddItems(ConvertYears(GetEduYears()));
            if (cmb.ComboItems != null)
            {
                if (cmb.ComboItems.Count == 1) cmb.SelectedId = cmb.ComboItems[0].Id;
            }
        }

        /// <summary>
        /// With AddEmpty, an item with Id 0 and empty text goes first and counts toward the
        /// single-item check. One year plus the empty item makes two, so nothing is selected. With
        /// no years, only the empty item is left, and it is selected.
        /// </summary>
        public static void LoadEduYears(Combo cmb, bool AddEmpty)
        {
            cmb.Clear();
            if (AddEmpty)
            {
                cmb.AddItem(new ComboItem(0, ""));
            }
            cmb.AddItems(ConvertYears(GetEduYears()));
            if (cmb.ComboItems != null)
            {
                if (cmb.ComboItems.Count == 1) cmb.SelectedId = cmb.ComboItems[0].Id;
            }
        }

        /// <summary>
        /// Finds the fiscal year containing the education year's first day, EduYearId followed by
        /// 0701, and returns its ID or -1. The caller owns db, which is reset but not disconnected.
        /// </summary>
        public static long GetEduFiscalYearId(DBAccess db, long EduYearId)
        {
            db.ResetDB();
            string EduStartDate = EduYearId + "0701";

            db.TableName = "FiscalYear";
            db.Condition = "(StartDate<=" + EduStartDate + ")AND(EndDate>=" + EduStartDate + ")";
           
            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt)) return -1;
            long FiscalYearId = Convert.ToInt64(dt.Rows[0]["ID"].ToString());
            return FiscalYearId;
        }

        /// <summary>
        /// Asks FiscalYears whether the year is closed for the organization in
        /// Settings.Default.currentOrgId.
        /// </summary>
        public static bool IsClosedFiscalYear(DBAccess db , long fsId)
        {
            return FiscalYears.isFiscalYearClosed(db, Settings.Default.currentOrgId, fsId);
        }

        /// <summary>
        /// Returns true when no fiscal year covers the education year's start. It returns false,
        /// without any closed check, when that year is the current one in Settings, and otherwise
        /// returns whether that year is closed. Example: an education year in the current fiscal
        /// year is never reported closed, even if that year has been closed.
        /// </summary>
        public static bool IsClosedFiscalYearForEdu(long EduYearId)
        {
            DBAccess db = DBAccess.GetDB();
            db.ResetDB();
            db.KeepConnection = true;

            bool retVal = false;
            long fiscalYearId = STYear.GetEduFiscalYearId(db, EduYearId);
            if (fiscalYearId <= 0) return true;
            if (fiscalYearId != Settings.Default.currentFiscalYearId)
            {
                if(STYear.IsClosedFiscalYear(db, fiscalYearId))
                {
                    retVal = true;
                }
            }

            db.DisConnect();
            return retVal;

        }
       
        #endregion
        
        /// <summary>
        /// Counts Docs rows for that fiscal year and reports whether any exist. Unlike the other
        /// methods that take a db, this one disconnects the passed db.
        /// </summary>
        public static bool ExistDocInFiscalYear(DBAccess db, long fsId)
        {
            db.ResetDB();
            db.TableName = "Docs";
            db.Condition = "FiscalYearId=" + fsId;
            int Count = db.GetCount();
            db.DisConnect();

            return Count > 0;
        }

        /// <summary>
        /// Decides whether Shahrie values of an education year may still be changed. The result is
        /// false for ids up to 0 or when no fiscal year covers the education year. For the current
        /// fiscal year, the result is whether that year is open. For any other year, the result is
        /// true when either that year or the current year is open, and false only when both are
        /// closed.
        /// </summary>
        public static bool IsChangeableShahrie(long EduYearId)
        {
            if (EduYearId <= 0)
            {
                return false;
            }

            DBAccess db = DBAccess.GetDB("LevelShahrie");
            db.ResetDB();
            db.KeepConnection = true;

            bool retVal = false;
            long fiscalYearId = STYear.GetEduFiscalYearId(db, EduYearId);
            if (fiscalYearId <= 0) return false;
            if (fiscalYearId == Settings.Default.currentFiscalYearId)
            {
                if (!STYear.IsClosedFiscalYear(db, fiscalYearId))
                {
                    retVal = true;
                }
            }
            else
            {
                if (!STYear.IsClosedFiscalYear(db, fiscalYearId))
                {
                    retVal = true;
                }
                else if (!STYear.IsClosedFiscalYear(db, Settings.Default.currentFiscalYearId))
                {
                    retVal = true;
                }
            }

            db.DisConnect();
            return retVal;
        }

        /// <summary>
        /// Returns a fixed message made of two lines joined by a newline.
        /// </summary>
        public static string GetCloseEduYearMessage()
        {
            string Message = "بعلت بسته بودن سال مالي نمي توانيد عمليات بازسازي را بصورت دسته جمعي انجام دهيد";
            Message += "\nتغيرات را بصورت تکي اعمال نمایید";
            return Message;
        }

    }
    /// <summary>
    /// Pairs an education-year ID with its display title; GetEduYears builds these and ConvertYears
    /// turns them into combo items.
    /// </summary>
    public class EduYearClass
    {
        public long Id;
        public string Title;

        public EduYearClass(long Id, string Title)
        {
            this.Id = Id;
            this.Title = Title;
        }
    }
}
