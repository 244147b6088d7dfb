/*
 * Works out what a student has been charged and what they have paid, either for one education year
 * or across all years. DebtorClass fills EduYears with one EduYearDebtorClass per selected
 * StudentFiscalYears row, taking all rows, one EduYearId, or the one or two EduYearIds derived
 * from a fiscal year. Each entry holds the fixed and hidden amounts plus SQL sums of other charges
 * and course charges, and GetDebtor(bool) totals them. EduYearPaymentsClass runs five loaders that
 * fill cash, cheque, installment, rebate and refund sums, treating an EduYearId of 0 or less as
 * every year. GetPurPaymented then combines these sums, and the two flags decide how uncleared and
 * guarantee cheques count. All queries share one Commons.DBAccess.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace StudentTeacherManagment
{
    /// <summary>
    /// Charged amounts across years; EduYears is null until a load method creates it, and the loads
    /// append to it without clearing earlier entries.
    /// </summary>
    public class DebtorClass
    {
        public System.Collections.Generic.List<EduYearDebtorClass> EduYears;
        /// <summary>
        /// Sums ShahrieSabet + OtherShahrie + HiddenAmount for each year and adds Doreh only when
        /// ContainDoreh is true; payments are not subtracted. Example: years (1000, 50, 0, course
        /// 200) and (800, 0, 100, course 0) give 1950 without courses and 2150 with them. Returns 0
        /// when EduYears is null.
        /// </summary>
        public long GetDebtor(bool ContainDoreh)
        {
            // محاسبه میزان کل بدهکاری در تمام سال ها
            long TotalDebtor = 0;
            if (EduYears != null)
            {
                foreach (EduYearDebtorClass EduYear in EduYears)
                { 
                    TotalDebtor += EduYear.ShahrieSabet + EduYear.OtherShahrie + EduYear.HiddenAmount;
                    if (ContainDoreh) TotalDebtor += EduYear.Doreh;
                }
            }
            return TotalDebtor;
        }

        /// <summary>
        /// Builds one entry per StudentFiscalYears row of the student by calling GetDebtor(db, ...)
        /// for each row; that call resets db and runs its own queries, so the outer rows are read
        /// from dtStd. Entries are appended to whatever EduYears already holds, so loading twice
        /// lists each year twice.
        /// </summary>
        public void LoadAllDebtor(Commons.DBAccess db, long StudentId)
        {
            // برنامه مبلغ بدهکاری دانش آموز را در همه سال تحصیلی اجرا میکند
            db.ResetDB();

            string Condition = "(StudentId=" + StudentId + ")";
            string sql = "SELECT * FROM " + " " +
                         " StudentFiscalYears " + " " +
                         " WHERE " + Condition;

            db.SelectSql = sql;
            DataTable dtStd = db.LoadRecords();

            if (!db.IsEmptyTable(dtStd))
            {
                long eduyearid; EduYearDebtorClass EduYearDebtor=null;
                foreach (DataRow dr in dtStd.Rows)
                {
                    eduyearid = Convert.ToInt64(dr["EduYearId"].ToString());
                    EduYearDebtor = GetDebtor(db, eduyearid, StudentId);
                    // Created on the first row, so this method leaves EduYears null only when the
                    // student has no StudentFiscalYears rows.
                    if (EduYears == null) EduYears = new List<EduYearDebtorClass>();
                    if (EduYearDebtor != null)
                    {
                        EduYears.Add(EduYearDebtor);
                    }
                } // foreach
            }//if
        }

        /// <summary>
        /// Chooses which education years to load by reading the digits of the value returned by
        /// CF.GetFiscalYearStartDate, then loads each matching row the same way LoadAllDebtor does.
        /// </summary>
        public void LoadDebtorForFiscalYear(Commons.DBAccess db, long FiscalYearId, long StudentId)
        {
            // برنامه مبلغ بدهکاری دانش آموز را در یک سال تحصیلی باز میکند

            db.ResetDB();

            string Condition = "(StudentId=" + StudentId + ")";
            long SheteStart = CF.GetFiscalYearStartDate(FiscalYearId);
            int SheteStartEduYearID; 

            // If the digits 0701 first occur at index 4, the first four digits alone give the
            // EduYearId; otherwise that four-digit prefix and the number one below it are both
            // selected. Example: 13990701 selects 1399 only, while 14000115 selects 1400 or 1399.
            if (SheteStart.ToString().IndexOf("0701") == 4)
            { // در ابتدای سال تحصیلی هستیم
                Condition += "AND(EduYearId=" + SheteStart.ToString().Substring(0, 4) + ")";
            }else
            {
                // Substring(0, 4) needs at least four digits; a shorter value throws
                // ArgumentOutOfRangeException.
                SheteStartEduYearID = Convert.ToInt32(SheteStart.ToString().Substring(0, 4));
                // The extra parentheses keep the OR inside the AND with StudentId:
                // (StudentId=s)AND((EduYearId=a)OR(EduYearId=a-1)).
                Condition += "AND((EduYearId=" + SheteStartEduYearID + ")" ;
                SheteStartEduYearID--;
                Condition += "OR(EduYearId=" + SheteStartEduYearID + "))";
            }

            string sql = "SELECT * FROM " + " " +
                         " StudentFiscalYears " + " " +
                         " WHERE " + Condition;
            db.SelectSql = sql;
            DataTable dtStd = db.LoadRecords();

            if (!db.IsEmptyTable(dtStd))
            {
                long eduyearid; EduYearDebtorClass EduYearDebtor=null;
                foreach (DataRow dr in dtStd.Rows)
                {
                    eduyearid = Convert.ToInt64(dr["EduYearId"].ToString());
                    EduYearDebtor = GetDebtor(db, eduyearid, StudentId);
                    if (EduYears == null) EduYears = new List<EduYearDebtorClass>();
                    if (EduYearDebtor != null)
                    {
                        EduYears.Add(EduYearDebtor);
                    }
                } // foreach
            }//if

        }

        /// <summary>
        /// Adds the single year when the student has a StudentFiscalYears row for it; EduYears is
        /// created here even when nothing is added, so it is non-null afterwards.
        /// </summary>
        public void LoadDebtorForEduYear(Commons.DBAccess db, long EduYearId, long StudentId)
        {
            // برنامه مبلغ بدهکاری دانش آموز را در یک سال تحصیلی باز میکند
            EduYearDebtorClass EduYearDebtor = GetDebtor(db, EduYearId, StudentId);
            if (EduYears == null) EduYears = new List<EduYearDebtorClass>();
            if (EduYearDebtor != null)
            {
                EduYears.Add(EduYearDebtor);
            }
        }

        /// <summary>
        /// Returns null when the student has no StudentFiscalYears row for EduYearId. Otherwise it
        /// reads the fixed and hidden amounts from the first matching row and adds two SQL sums:
        /// StudentOtherShahrie.Amount for the year, and DorehStudents.Amount for courses whose
        /// Doreh.FiscalYearId equals the year. These are charged totals, with no payments or
        /// rebates subtracted.
        /// </summary>
        public EduYearDebtorClass GetDebtor(Commons.DBAccess db, long EduYearId, long StudentId)
        {
            db.ResetDB();

            string Condition = "(StudentId=" + StudentId + ")";
            Condition += "AND(EduYearId=" + EduYearId + ")";
            string sql = "SELECT * FROM " + " " +
                         " StudentFiscalYears " + " " +
                         " WHERE " + Condition;
            db.SelectSql = sql;
            DataTable dtStd = db.LoadRecords();

            if (!db.IsEmptyTable(dtStd))
            {
                DataRow drStd = dtStd.Rows[0];
                long theEduYearId = Convert.ToInt64(drStd["EduYearId"].ToString());
                EduYearDebtorClass EduYearDebtor = new EduYearDebtorClass();
                EduYearDebtor.EduYearId = theEduYearId;

                // A NULL column reads as DBNull.Value, whose ToString() is empty, so the inner
                // check leaves the field at 0.
                if (drStd["ShahrieForLevel"] != null)
                {
                    if (!drStd["ShahrieForLevel"].ToString().Equals(""))
                    {
                        EduYearDebtor.ShahrieSabet = Convert.ToInt64(drStd["ShahrieForLevel"].ToString());
                    }
                }

                if (drStd["HiddenAmount"] != null)
                {
                    if (!drStd["HiddenAmount"].ToString().Equals(""))
                    {
                        EduYearDebtor.HiddenAmount = Convert.ToInt64(drStd["HiddenAmount"].ToString());
                    }
                }

                // The filter is embedded in SelectSql here instead of going through db.Condition;
                // SUM over no matching rows yields one NULL row, which the empty-string check maps
                // to 0.
                sql = "SELECT Sum(StudentOtherShahrie.Amount) AS Debtor " +
                 " FROM StudentOtherShahrie " +
                 " WHERE (StudentId=" + StudentId + ")" +
                 "AND(EduYearId=" + theEduYearId + ")";
                db.SelectSql = sql;

                DataTable dtOtherShahrie = db.LoadRecords();
                if (!db.IsEmptyTable(dtOtherShahrie))
                {

                    if (dtOtherShahrie.Rows[0]["Debtor"] != null)
                    {
                        if (!dtOtherShahrie.Rows[0]["Debtor"].ToString().Equals(""))
                        {
                            EduYearDebtor.OtherShahrie = Convert.ToInt64(dtOtherShahrie.Rows[0]["Debtor"].ToString());
                        }
                    }
                }

                // Course charges count toward this year when Doreh.FiscalYearId equals the
                // EduYearId read from the row.
                sql = "SELECT Sum(DorehStudents.Amount) AS Debtor " +
                     " FROM         Doreh INNER JOIN " +
                     "                        DorehStudents ON Doreh.ID = DorehStudents.DorehId " +
                     " WHERE (StudentId=" + StudentId + ")" +
                     "AND(FiscalYearId=" + theEduYearId + ")";
                db.SelectSql = sql;

                dtOtherShahrie = db.LoadRecords();
                if (!db.IsEmptyTable(dtOtherShahrie))
                {
                    if (dtOtherShahrie.Rows[0]["Debtor"] != null)
                    {
                        if (!dtOtherShahrie.Rows[0]["Debtor"].ToString().Equals(""))
                        {
                            EduYearDebtor.Doreh = Convert.ToInt64(dtOtherShahrie.Rows[0]["Debtor"].ToString());
                        }
                    }
                }

                return EduYearDebtor;
            }

            return null;
        }
    }

    /// <summary>
    /// Charged amounts for one year as filled by DebtorClass.GetDebtor; any field whose sum is NULL
    /// stays 0.
    /// </summary>
    public class EduYearDebtorClass
    {
        public long EduYearId;
        public long ShahrieSabet;
        public long OtherShahrie;
        public long HiddenAmount;
        public long Doreh;
    }

    /// <summary>
    /// Payment totals for one student, for one EduYearId or, when EduYearId is 0 or less, across
    /// every year. StudentId and EduYearId must be set before the individual loaders run; both Load
    /// overloads set them and then call all five loaders.
    /// </summary>
    public class EduYearPaymentsClass
    { 
        public long StudentId;
        public long EduYearId;

        public long Naghdi; 
        public long Cheque; 
        /// <summary>
        /// Cheques with IsZemanati=1, cleared or not.
        /// </summary>
        public long ZemanatiCheque; 
        /// <summary>
        /// Cheques with PassDate &gt; 0, guarantee or not.
        /// </summary>
        public long PassedCheque; 
        public long ReturnBackCheque;
        /// <summary>
        /// Cheques with PassDate &gt; 0 or IsZemanati = 0: every non-guarantee cheque plus the
        /// guarantee cheques that have cleared.
        /// </summary>
        public long PassedOrNotZemanatiCheque;
        public long PassedGhest; 
        /// <summary>
        /// Installments whose PayDate is NULL; one with PayDate 0 falls into neither this nor
        /// PassedGhest.
        /// </summary>
        public long NotPassedGhest; 
        public long Rebate; 
        public long DorehRebate;
        public long ReturnBack;
        
        /// <summary>
        /// Rebate sums StudentRebates.Amount for the student and year, and DorehRebate sums
        /// DorehStudents.Rebate for courses whose Doreh.FiscalYearId matches. With EduYearId 0 or
        /// less, both queries drop the year test.
        /// </summary>
        public void LoadRebates(Commons.DBAccess db)
        {
            db.ResetDB(); 
            db.SelectSql = "SELECT SUM(Amount) As Paymented FROM StudentRebates ";
            string Condition = "(StudentId=" + StudentId + ")" +
                  "AND(EduYearId=" + EduYearId + ")";
            if (EduYearId <= 0) Condition = "(StudentId=" + StudentId + ")";
            db.Condition = Condition;
            DataTable dtPaymented = db.LoadRecords();
            if (!db.IsEmptyTable(dtPaymented))
            {
                DataRow drPayment = dtPaymented.Rows[0];
                if (drPayment["Paymented"] != null)
                {
                    if (!drPayment["Paymented"].ToString().Equals(""))
                    {
                        Rebate = Convert.ToInt64(drPayment["Paymented"].ToString());
                    }
                }
            }

            // db is not reset before this query, but SelectSql and Condition are both overwritten.
            db.SelectSql = "SELECT SUM(Rebate) As Paymented FROM Doreh INNER JOIN DorehStudents ON DorehStudents.DorehId=Doreh.id ";
            Condition = "(DorehStudents.StudentId=" + StudentId + ")" +
                  "AND(Doreh.FiscalYearId=" + EduYearId + ")";
            if (EduYearId <= 0) Condition = "(DorehStudents.StudentId=" + StudentId + ")";
            db.Condition = Condition;
            dtPaymented = db.LoadRecords();
            if (!db.IsEmptyTable(dtPaymented))
            {
                DataRow drPayment = dtPaymented.Rows[0];
                if (drPayment["Paymented"] != null)
                {
                    if (!drPayment["Paymented"].ToString().Equals(""))
                    {
                        DorehRebate = Convert.ToInt64(drPayment["Paymented"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Cash payments are tied to a year through StudentPayments.FutureFiscalYearId; the year
        /// filter is appended only when EduYearId is positive.
        /// </summary>
        public void LoadNaghdi(Commons.DBAccess db)
        {
            // مبالغ نقدی پرداخت شده توسط دانش آموز

            db.ResetDB();

            string Condition = "";
            if (EduYearId > 0) Condition = "AND (StudentPayments.FutureFiscalYearId=" + EduYearId + ")";
            DataTable dtPayments;
            string sql = "SELECT Sum(StudentPayments.Amount) AS Payment " +
                         " FROM StudentPayments " +
                         " WHERE (StudentPayments.StudentId=" + this.StudentId + ") " + Condition;
           
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();

            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        Naghdi = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Runs five SUM queries over StudentCheques, each using the same student and optional year
        /// filter plus one more test. The categories overlap, so a cleared guarantee cheque counts
        /// in Cheque, ZemanatiCheque, PassedCheque and PassedOrNotZemanatiCheque.
        /// </summary>
        public void LoadCheques(Commons.DBAccess db)
        {
            // مبالغ چک های پرداخت شده توسط دانش آموز

            db.ResetDB();

            DataTable dtPayments;
            // The leading AND lets this filter be appended after the StudentId test, or replaced
            // by an empty string to cover all years.
            string Condition = "AND (StudentCheques.EduYearId=" + EduYearId + ")";
            if (EduYearId <= 0) Condition = "";
            string sql = "SELECT Sum(StudentCheques.Amount) AS Payment " +
                         " FROM StudentCheques " +
                         " WHERE (StudentCheques.StudentId=" + this.StudentId + ") " + Condition;

            /// همه چک های پرداخت شده
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();

            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        Cheque = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }

            /// همه چک های پرداخت شده زمانتی
            sql = "SELECT Sum(StudentCheques.Amount) AS Payment " +
                         " FROM StudentCheques " +
                         " WHERE (StudentCheques.StudentId=" + this.StudentId + ") " + Condition +
                         " AND (StudentCheques.IsZemanati=1) ";
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();
            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        ZemanatiCheque = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }

            /// همه چک های پاس شده 
            sql = "SELECT Sum(StudentCheques.Amount) AS Payment " +
                        " FROM StudentCheques " +
                        " WHERE (StudentCheques.StudentId=" + this.StudentId + ") " + Condition +
                        " AND (StudentCheques.PassDate>0) ";
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();
            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        PassedCheque = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }

            /// همه چک های برگشت شده 
            sql = "SELECT Sum(StudentCheques.Amount) AS Payment " +
                        " FROM StudentCheques " +
                        " WHERE (StudentCheques.StudentId=" + this.StudentId + ") " + Condition +
                        " AND (StudentCheques.ReturnBackDate>0) ";
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();
            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        ReturnBackCheque = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }

            // همه چک های پاس شده و پاس نشده زمانتی 
            sql = "SELECT Sum(StudentCheques.Amount) AS Payment " +
                        " FROM StudentCheques " +
                        " WHERE (StudentCheques.StudentId=" + this.StudentId + ") " + Condition +
                       " AND ((StudentCheques.PassDate>0)OR(StudentCheques.IsZemanati=0)) ";
            // Example: normal cheques of 100 cleared and 50 uncleared, plus guarantee cheques of
            // 40 cleared and 30 uncleared, give 100 + 50 + 40 = 190; only the uncleared guarantee
            // cheque is left out.
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();
            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        PassedOrNotZemanatiCheque = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Splits installments by PayDate: PassedGhest sums those with PayDate &gt; 0 and
        /// NotPassedGhest those with PayDate NULL, each with the same optional year filter.
        /// </summary>
        public void LoadAghsat(Commons.DBAccess db)
        {
            // مبالغ قسظ پرداخت شده توسط دانش آموز

            db.ResetDB();

            DataTable dtPayments;
            string Condition = "AND (StudentShahrieAghsat.EduYearId=" + EduYearId + ")";
            if (EduYearId <= 0) Condition = "";

            /// همه قسط های پاس شده (که پول قسط به حساب رسیده)
            string sql = "SELECT Sum(StudentShahrieAghsat.Amount) AS Payment " +
                         " FROM StudentShahrieAghsat " +
                         " WHERE (StudentShahrieAghsat.StudentId=" + this.StudentId + ") " + Condition +
                         " AND (StudentShahrieAghsat.PayDate>0) ";
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();
            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        PassedGhest = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }

            /// همه قسط هایی که هنوز پولشان به حساب واریز نشده
            sql = "SELECT Sum(StudentShahrieAghsat.Amount) AS Payment " +
                        " FROM StudentShahrieAghsat " +
                        " WHERE (StudentShahrieAghsat.StudentId=" + this.StudentId + ") " + Condition +
                        " AND (StudentShahrieAghsat.PayDate IS NULL) ";
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();
            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        NotPassedGhest = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }
        }


        /// <summary>
        /// Sums StudentShahrieReturnBack.Amount for the student, for one year or all years;
        /// GetPurPaymented subtracts this value.
        /// </summary>
        public void LoadReturnBack(Commons.DBAccess db)
        {
            // مقدار مبالغ برگشت خورده به دانش آموز را لود میکند

            db.ResetDB();

            DataTable dtPayments;
            string Condition = "AND (StudentShahrieReturnBack.EduYearId=" + EduYearId + ")";
            if (EduYearId <= 0) Condition = "";

            /// همه مبالغ برگشت خورده
            string sql = "SELECT Sum(StudentShahrieReturnBack.Amount) AS Payment " +
                         " FROM StudentShahrieReturnBack " +
                         " WHERE (StudentShahrieReturnBack.StudentId=" + this.StudentId + ") " + Condition;
            db.SelectSql = sql;
            dtPayments = db.LoadRecords();
            if (!db.IsEmptyTable(dtPayments))
            {
                if (dtPayments.Rows[0]["Payment"] != null)
                {
                    if (!dtPayments.Rows[0]["Payment"].ToString().Equals(""))
                    {
                        ReturnBack = Convert.ToInt64(dtPayments.Rows[0]["Payment"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Sets the ids first because every loader reads them from fields. Each loader resets db
        /// and writes only its own fields, and a field is assigned only when its sum is non-NULL,
        /// so a value from an earlier load of the same object survives a later NULL sum.
        /// </summary>
        public void Load(Commons.DBAccess db, long EduYearId, long StudentId)
        {
            // پرداختی های دانش آموز را در سال تحصیلی داده شده لود میکند
            db.ResetDB();
            this.EduYearId = EduYearId;
            this.StudentId = StudentId;
            LoadNaghdi(db);
            LoadCheques(db);
            LoadAghsat(db);
            LoadRebates(db);
            LoadReturnBack(db);
        }

        public void Load(Commons.DBAccess db, long StudentId)
        {
            // پرداختی های دانش آموز را در همه سال های لود میکند
            db.ResetDB();
            this.StudentId = StudentId;
            // Setting EduYearId to 0 makes every loader drop its year filter, so all totals cover
            // every year.
            EduYearId = 0;
            LoadNaghdi(db);
            LoadCheques(db);
            LoadAghsat(db);
            LoadRebates(db);
            LoadReturnBack(db);
        }

        /// <summary>
        /// Adds cash, the chosen cheque total and cleared installments, then subtracts refunds and
        /// returned cheques. The flags choose the cheque total: both true uses Cheque, only
        /// guarantee uses PassedCheque, only uncleared uses PassedOrNotZemanatiCheque, and neither
        /// uses PassedCheque. NotPassedGhest and the rebates are not part of any branch.
        /// </summary>
        public long GetPurPaymented(bool ContainUnPassedCheque, bool ContainZemanatiCheque)
        {
            /// تمام پرداخت های انجام شده (مثل شهریه پرداخت شده) را نشان میدهد
            if (ContainUnPassedCheque && ContainZemanatiCheque)
            {
                // Every cheque counts, cleared or not, guarantee or not. For example, 100 cleared
                // normal + 40 cleared guarantee + 30 uncleared guarantee gives 170.
                return Naghdi + Cheque + PassedGhest - ReturnBack - ReturnBackCheque;
            }
            else if (!ContainUnPassedCheque && ContainZemanatiCheque)
            {
                // PassedCheque already holds cleared guarantee cheques; uncleared ones are left
                // out with the other uncleared cheques.
                return Naghdi + PassedCheque + PassedGhest - ReturnBack - ReturnBackCheque;
            }
            else if (ContainUnPassedCheque && !ContainZemanatiCheque)
            {
                // Uncleared cheques count unless they are guarantee cheques; with the earlier
                // example this cheque term is 190.
                return Naghdi +  PassedOrNotZemanatiCheque + PassedGhest - ReturnBack - ReturnBackCheque;
            }

            // With neither flag only cleared cheques count, giving the same total as the
            // guarantee-only branch. Example: Naghdi 500 + PassedCheque 140 + PassedGhest 200 −
            // ReturnBack 20 − ReturnBackCheque 30 = 790.
            return Naghdi + PassedCheque + PassedGhest - ReturnBack - ReturnBackCheque;

        }
    
    }
}
