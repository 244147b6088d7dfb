/*
 * Builds a student's tuition accounts from the database: it loads per-year and multi-year tuition,
 * sums debts, rebates and payments, and lists payments, installments, cheques, withdrawals and
 * refunds. Every reader shares one DBAccess and sets SelectSql and Condition, and usually OrderBy,
 * before each LoadRecords call. Three aggregators sit on top of these readers.
 * GetFirstHalfStudentBill builds a running ledger for the stretch before the start year's "0631"
 * boundary. GetStudentBill(DataRow) writes summary totals into a student row. The long
 * GetStudentBill walks a fixed range of years and returns a sorted statement table with a closing
 * total row. A separate group of writers rebuilds StudentsShahrieSummary by deleting and
 * re-inserting one row per student and year.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Commons;
using Commons.Forms;

namespace StudentTeacherManagment
{
    /// <summary>
    /// Holds no fields. Each result depends only on the arguments, the DBAccess passed in, and
    /// static helpers such as STYear, CF and STVariables.FiscalYearId, so one instance can serve
    /// any number of calls.
    /// </summary>
    public class ShahrieManagmer
    {
        /// <summary>
        /// A positive EduYearId loads that one year through LoadShahrieForEduYear. Zero or a
        /// negative value loads every year of the student through LoadAllShahrie. KeepConnection is
        /// set true so the connection stays open across the loader's queries. It is never set back
        /// here, so the caller still owns the open connection after return.
        /// </summary>
        public ShahrieClass GetStudentShahrie(DBAccess db, long EduYearId,long StudentId)
        {
            db.KeepConnection = true;
            ShahrieClass rv = new ShahrieClass();
            if (EduYearId > 0)
            {
                rv.LoadShahrieForEduYear(db,EduYearId,StudentId);
            }
            else
            {
                rv.LoadAllShahrie(db,StudentId);
            }

            return rv;
        }
        /// <summary>
        /// Loads the years from startEduYearId to endEduYearId in one call; GetStudentBill(DataRow)
        /// passes the student's minimum and maximum years here. KeepConnection is left true
        /// afterwards, as in the other overload.
        /// </summary>
        public ShahrieClass GetStudentShahrie(DBAccess db, long startEduYearId, long endEduYearId, long StudentId)
        {
            db.KeepConnection = true;
            ShahrieClass rv = new ShahrieClass();
            rv.LoadShahrie(db, startEduYearId, endEduYearId, StudentId);
            return rv;
        }
        /// <summary>
        /// Picks the same year-or-all split as GetStudentShahrie, but through DebtorClass.
        /// GetDebtor decides from ContainDoreh whether course (Doreh) amounts count toward the
        /// debt. KeepConnection is not touched here.
        /// </summary>
        public long GetStudentAllDebtor(DBAccess db,long StudentId, bool ContainDoreh,long EduYearId)
        {
            DebtorClass rv = new DebtorClass();
            if (EduYearId > 0)
            {
                rv.LoadDebtorForEduYear(db, EduYearId, StudentId);
            }
            else
            {
                rv.LoadAllDebtor(db, StudentId);
            }

            return rv.GetDebtor(ContainDoreh);
        }
        /// <summary>
        /// EduYearId goes to EduYearPaymentsClass unchanged, with no positive-or-all branch. What a
        /// zero year means is up to LoadRebates.
        /// </summary>
        public long GetStudentRebateSum(DBAccess db,long StudentId, long EduYearId, bool ContainDoreh)
        {
            EduYearPaymentsClass rv = new EduYearPaymentsClass();
            rv.StudentId = StudentId;
            rv.EduYearId = EduYearId;
            rv.LoadRebates(db);
            // With ContainDoreh true, a Rebate of 500 and a DorehRebate of 200 give 700; with it
            // false, the result is 500.
            if (ContainDoreh)
                return rv.Rebate + rv.DorehRebate;
            else
                return rv.Rebate;
        }
        /// <summary>
        /// A ShahrieId of zero or less returns the summed fixed tuition (ShahrieForLevel) of all
        /// students in the year. A positive ShahrieId returns the sum of that one extra-tuition
        /// item over StudentOtherShahrie. Either branch can be narrowed to one school.
        /// </summary>
        public long GetShahrieAmount(DBAccess db, long ShahrieId, long SchoolId, long EduYearId)
        {
            // The SelectSql built below already has its own WHERE clause. Any Condition or OrderBy
            // left from an earlier query on the same db would otherwise be combined with it by
            // LoadRecords, the way the list readers further down combine them.
            db.Condition = "";
            db.OrderBy = "";
            long rv = 0;
            if (ShahrieId <= 0)
            {
                string SchoolSql = "";
                // The school filter works through a subquery on Student.SchoolId. A SchoolId of
                // zero or less keeps every school.
                if (SchoolId > 0)
                    SchoolSql = "AND(StudentFiscalYears.StudentId IN (SELECT ID FROM Student WHERE SchoolId=" + SchoolId+"))";
                // The WHERE clause fixes a single EduYearId and the query groups by EduYearId, so
                // at most one row comes back. No matching students means no rows, and rv stays 0.
                db.SelectSql = "SELECT EduYearId, Sum(ShahrieForLevel) AS ShahrieForLevel,  Sum(ShahrieForFieldUnits) AS ShahrieForFieldUnits, Sum(ShahrieForTerm1) AS ShahrieForTerm1,  Sum(ShahrieForTerm2) AS ShahrieForTerm2, Sum(ShahrieForTerm3) AS ShahrieForTerm3,  Sum(HiddenAmount) AS HiddenAmount  FROM StudentFiscalYears  WHERE (EduYearId=" + EduYearId + ") " + SchoolSql + "  GROUP BY StudentFiscalYears.EduYearId ";
                
                DataTable dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    DataRow row = dt.Rows[0];
                    // A database NULL arrives as DBNull, whose text is empty. The inner test is
                    // what skips such a value and keeps rv at 0 instead of making Convert throw.
                    if (row["ShahrieForLevel"] != null)
                    {
                        if (!row["ShahrieForLevel"].ToString().Equals(""))
                            rv += Convert.ToInt64(row["ShahrieForLevel"].ToString());
                    }
                }
            }
            else
            {
                string SchoolSql = "";
                if (SchoolId > 0)
                    SchoolSql = "AND(StudentOtherShahrie.StudentId IN (SELECT ID FROM Student WHERE SchoolId=" + SchoolId+"))";
                // A SUM without GROUP BY returns exactly one row even when nothing matches, and
                // its value is then NULL. The empty-text test below is what turns that case into
                // 0.
                db.SelectSql = "SELECT Sum(StudentOtherShahrie.Amount) AS SumOfAmount  FROM StudentOtherShahrie  WHERE (StudentOtherShahrie.EduYearId=" + EduYearId + ")  AND (StudentOtherShahrie.OtherShahrieId=" + ShahrieId + ") " + SchoolSql;
                DataTable dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    DataRow row = dt.Rows[0];
                    if (row["SumOfAmount"] != null)
                    {
                        if (!row["SumOfAmount"].ToString().Equals(""))
                            rv += Convert.ToInt64(row["SumOfAmount"].ToString());

                    }
                }
            }
            // The result is 0 when no rows match or the sum is NULL; otherwise it is the database
            // sum, e.g. three students with 2,000,000 each give 6,000,000.
            return rv;
        }
        /// <summary>
        /// The returned object carries StudentId, EduYearId and whatever LoadCheques fills in.
        /// Nothing here sums or filters its contents.
        /// </summary>
        public EduYearPaymentsClass GetStudentPaymentsWithCheque(DBAccess db,long StudentId, long EduYearId)
        {
            EduYearPaymentsClass rv = new EduYearPaymentsClass();
            rv.StudentId = StudentId;
            rv.EduYearId = EduYearId;
            rv.LoadCheques(db);
            return rv;
        }
        /// <summary>
        /// Unlike GetStudentPaymentsWithCheque, the ids go through Load's parameters rather than
        /// being set as properties first.
        /// </summary>
        public EduYearPaymentsClass GetStudentPaymentSum(DBAccess db,long StudentId, long EduYearId)
        {
            EduYearPaymentsClass rv = new EduYearPaymentsClass();
            rv.Load(db,EduYearId, StudentId);
            return rv;
        }
        /// <summary>
        /// Returns null, not an empty list, when the student has no rebates, so every caller tests
        /// for null before looping. A positive EduYearId limits the result to that year; otherwise
        /// every year's rebates come back.
        /// </summary>
        public List<StudentRebateClass> GetStudentRebates(DBAccess db, long StudentId, long EduYearId)
        {
            List<StudentRebateClass> rv = new List<StudentRebateClass>();
            db.Condition = "";
            db.OrderBy = "";
            db.SelectSql = "SELECT StudentRebates.RebateId, StudentRebates.Amount, StudentRebates.EduYearId, Rebates.Title  FROM Rebates INNER JOIN StudentRebates ON Rebates.ID = StudentRebates.RebateId ";
            db.Condition = "(StudentRebates.StudentId=" + StudentId + ")";
            if (EduYearId>0)
                db.Condition += "AND(EduYearId="+EduYearId+")";
            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt)) return null;
            foreach (DataRow row in dt.Rows)
            {
                StudentRebateClass p = new StudentRebateClass();
                // Amount, RebateId and EduYearId are parsed without an empty check, so these
                // columns must be non-NULL or Convert.ToInt64 throws.
                p.Amount = Convert.ToInt64(row["Amount"].ToString());
                p.ID = Convert.ToInt64(row["RebateId"].ToString());
                p.EduYearId = Convert.ToInt64(row["EduYearId"].ToString());
                // The year's title is appended in brackets, so a rebate titled T in year 1395
                // reads T[title of 1395]. This keeps rebates from different years apart when
                // EduYearId is 0.
                p.Title = row["Title"].ToString() + "[" + STYear.GetEduYearTitle(p.EduYearId)+"]";
                rv.Add(p);
            }

            return rv;
        }
        /// <summary>
        /// Returns the student's StudentPayments rows inside a date window, or null when none
        /// match. A positive EduYearId uses the education-year window built below. Otherwise it
        /// uses the dates of the global STVariables.FiscalYearId.
        /// </summary>
        public List<StudentPaymentClass> GetStudentPayments(DBAccess db, long StudentId, long EduYearId)
        {
            long          FiscalYearId  = STYear.GetEduFiscalYearId(db, EduYearId);
            // Dates are yyyymmdd numbers built by string concatenation. For EduYearId 1395,
            // StartDate is 13950701 and EndDate is 13960631. Comparing them as longs keeps
            // calendar order as long as every date has eight digits.
            long StartDate = Convert.ToInt64( EduYearId.ToString() + "0701");
            long EndDate = Convert.ToInt64(Convert.ToString(EduYearId + 1) + "0631");
            // These two bounds are used only when EduYearId is zero or negative.
            long FiscalStartDate = CF.GetFiscalYearStartDate(STVariables.FiscalYearId);
            long FiscalEndDate = CF.GetFiscalYearEndDate(STVariables.FiscalYearId);
           
            
            List<StudentPaymentClass> rv = new List<StudentPaymentClass>();
            db.Condition = "";
            db.OrderBy = "";
            db.SelectSql = "SELECT StudentPayments.*  FROM StudentPayments ";
            if (EduYearId > 0)
            { 
                db.Condition = "(StudentId=" + StudentId + ") AND(FutureFiscalYearId=" + EduYearId + ")";
                // Picks payments whose PayDate lies between StartDate and EndDate inclusive, e.g.
                // 13950701 through 13960631 for year 1395.
                db.Condition = "(StudentId=" + StudentId + ") AND(PayDate>=" + StartDate + ")AND(PayDate<=" + EndDate + ")";
            }
            else
            {
                // With no year given, the window is the current fiscal year taken from
                // STVariables.FiscalYearId.
                db.Condition = "(StudentId=" + StudentId + ") AND(PayDate>=" + FiscalStartDate + ")AND(PayDate<=" + FiscalEndDate + ")";
            }
            
            DataTable dt = db.LoadRecords();
            // Null on no rows, matching the other list readers. GetFirstHalfStudentBill and
            // GetStudentBill(DataRow) both test for it.
            if (db.IsEmptyTable(dt)) return null;
            foreach (DataRow row in dt.Rows)
            {
                StudentPaymentClass p = new StudentPaymentClass();
                // Amount, ExtraAmount and PayDate are parsed without an empty check. These columns
                // must hold numbers in every row, or Convert.ToInt64 throws FormatException.
                p.Amount = Convert.ToInt64(row["Amount"].ToString());
                p.ExtraAmount = Convert.ToInt64(row["ExtraAmount"].ToString());
                // Zero means no bank account. GetFirstHalfStudentBill titles a payment as a bank
                // deposit only when this is above 0.
                p.BankAccountId = 0;
                if (row["BankAccountId"] != null)
                {
                    if (!row["BankAccountId"].ToString().Equals(""))
                        p.BankAccountId = Convert.ToInt64(row["BankAccountId"].ToString());
                }
                p.Comment = "";
                if (row["Comment"] != null)
                    p.Comment = row["Comment"].ToString();
                p.FishNo = "";
                if (row["FishNo"] != null)
                    p.FishNo = row["FishNo"].ToString();
                p.PayDate = Convert.ToInt64(row["PayDate"].ToString());
                rv.Add(p);
            }
            return rv;
        }
        /// <summary>
        /// Reads paid installments from StudentShahrieAghsat, or returns null when none match. A
        /// positive EduYearId selects by the installment's own EduYearId and requires PayDate&gt;0,
        /// so unpaid installments (PayDate 0) are left out. Otherwise the PayDate window of the
        /// current fiscal year is used.
        /// </summary>
        public List<StudentPaymentClass> GetStudentAghsatPayments(DBAccess db, long StudentId, long EduYearId)
        {
            List<StudentPaymentClass> rv = new List<StudentPaymentClass>();
            db.Condition = "";
            db.OrderBy = "";
            db.SelectSql = "SELECT StudentShahrieAghsat.* FROM StudentShahrieAghsat ";
            if (EduYearId > 0)
            { 
                db.Condition = "(StudentId=" + StudentId + ") AND(EduYearId=" + EduYearId + ")AND (PayDate>0)";
            }
            else
            {
                long FiscalStartDate = CF.GetFiscalYearStartDate(STVariables.FiscalYearId);
                long FiscalEndDate = CF.GetFiscalYearEndDate(STVariables.FiscalYearId);
                db.Condition = "(StudentId=" + StudentId + ") AND(PayDate>=" + FiscalStartDate + ")AND(PayDate<=" + FiscalEndDate + ")";
            }

            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt)) return null;
            foreach (DataRow row in dt.Rows)
            {
                StudentPaymentClass p = new StudentPaymentClass();
                p.Amount = Convert.ToInt64(row["Amount"].ToString());
                p.ExtraAmount = Convert.ToInt64(row["ExtraAmount"].ToString());
                p.BankAccountId = 0;
                if (row["BankAccountId"] != null)
                {
                    if (!row["BankAccountId"].ToString().Equals(""))
                        p.BankAccountId = Convert.ToInt64(row["BankAccountId"].ToString());
                }
                // Installment rows get an empty Comment, since this table's Comment column is not
                // read.
                p.Comment = "";
                p.FishNo = "";
                if (row["FishNo"] != null)
                    p.FishNo = row["FishNo"].ToString();
                p.PayDate = Convert.ToInt64(row["PayDate"].ToString());
                rv.Add(p);
            }
            return rv;
        }
        /// <summary>
        /// A positive EduYearId matches cheques whose EduYearId or FutureFiscalYearId equals it.
        /// Otherwise it matches cheques of the current fiscal year. Returns null when nothing
        /// matches.
        /// </summary>
        public List<StudentChequeClass> GetStudentCheques(DBAccess db, long StudentId, long EduYearId)
        {
            List<StudentChequeClass> rv = new List<StudentChequeClass>();
            db.Condition = "";
            db.OrderBy = "";
            db.SelectSql = "SELECT StudentCheques.*  FROM StudentCheques ";
            if (EduYearId > 0)
                db.Condition = "((EduYearId="+EduYearId+")OR(FutureFiscalYearId="+EduYearId+")) AND(StudentId=" + StudentId + ")";
            else
                db.Condition = "(FiscalYearId=" + STVariables.FiscalYearId + ") AND(StudentId=" + StudentId + ")";
            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt)) return null;
            foreach (DataRow row in dt.Rows)
            {
                StudentChequeClass p = new StudentChequeClass();
                p.TakeDate = Convert.ToInt64(row["TakeDate"].ToString());
                p.ChequeDate = Convert.ToInt64(row["ChequeDate"].ToString());
                // PassDate starts at 0 so a cheque that was never passed reads as PassDate <= 0.
                // The bill builders use exactly that test to drop unpassed cheques when
                // AddUnPassCheque is false.
                p.PassDate = 0;
                p.SerialNo = Convert.ToInt64(row["SerialNo"].ToString());
                // The flag comes back as a number (1 for a guarantee cheque), so it is compared as
                // text, as the other flags are.
                p.IsZemanati = row["IsZemanati"].ToString().Equals("1");
                if (row["PassDate"] != null)
                {
                    if (!row["PassDate"].ToString().Equals(""))
                        p.PassDate = Convert.ToInt64(row["PassDate"].ToString());
                }

                // ReturnBackDate and NotPassDate are assigned only when the column has a value.
                // GetFirstHalfStudentBill and GetStudentBill(DataRow) test each for > 0 to add a
                // reversing entry.
                if (row["ReturnBackDate"] != null)
                {
                    if (!row["ReturnBackDate"].ToString().Equals(""))
                        p.ReturnBackDate = Convert.ToInt64(row["ReturnBackDate"].ToString());
                }
                if (row["NotPassDate"] != null)
                {
                    if (!row["NotPassDate"].ToString().Equals(""))
                        p.NotPassDate = Convert.ToInt64(row["NotPassDate"].ToString());
                }
                
                p.Amount = Convert.ToInt64(row["Amount"].ToString());
                p.ExtraAmount = Convert.ToInt64(row["ExtraAmount"].ToString());
                rv.Add(p);
            }
            return rv;
        }
        /// <summary>
        /// Returns the tuition amount removed for a student and year, and reports the cancellation
        /// date through CancelDate. A StudentCancelEdu record takes priority. Without one, the
        /// amount comes from StudentShahrieReturnBack and CancelDate stays 0.
        /// GetStudentBill(DataRow) relies on that 0 to tell the two sources apart.
        /// </summary>
        public long GetStudentRemoveShahrieAmount(DBAccess db, long StudentId, long EduYearId, ref long CancelDate)
        {
            CancelDate = 0;
            long rv = 0;
            // ResetDB clears the fields left by the previous query, since this method shares db
            // with its callers.
            db.ResetDB();
            db.SelectSql = "SELECT * FROM StudentCancelEdu ";
            db.Condition = "(StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                // Only the first cancellation row counts. For example, ShahrieAmount 10,000,000
                // minus RebateAmount 1,000,000 minus DaramadAmount 500,000 gives 8,500,000.
                DataRow row = dt.Rows[0];
                CancelDate = Convert.ToInt64(row["CancelDate"].ToString());
                rv = Convert.ToInt64(row["ShahrieAmount"].ToString()) - Convert.ToInt64(row["RebateAmount"].ToString()) - Convert.ToInt64(row["DaramadAmount"].ToString()); ;
            }
            else
            {
                db.ResetDB();
                db.SelectSql = "SELECT * FROM StudentShahrieReturnBack ";
                db.Condition = "(StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
                dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    long AllDebtor = 0;
                    long DaramadAmount = 0;
                    foreach (DataRow row in dt.Rows)
                    {
                        // Each refund row is classed by its two document ids. docId2 of 0 with
                        // docId3 above 0 adds only AllDebtor; both above 0 adds AllDebtor and
                        // DaramadAmount; a docId3 of 0 adds nothing. Rows (0,7,AllDebtor 3000) and
                        // (4,9,AllDebtor 2000,Daramad 500) give 5000 - 500 = 4500.
                        long DocId2 = 0;
                        long DocId3 = 0;
                        if (row["docId2"] != null) if (!row["docId2"].ToString().Equals("")) DocId2 = Convert.ToInt64(row["docId2"].ToString());
                        if (row["docId3"] != null) if (!row["docId3"].ToString().Equals("")) DocId3 = Convert.ToInt64(row["docId3"].ToString());
                        if ((DocId2 == 0) && (DocId3 > 0))
                        {
                            AllDebtor += Convert.ToInt64(row["AllDebtor"].ToString());
                        }
                        else if ((DocId2 > 0) && (DocId3 > 0))
                        {
                            AllDebtor += Convert.ToInt64(row["AllDebtor"].ToString());
                            DaramadAmount += Convert.ToInt64(row["DaramadAmount"].ToString());
                        }
                    }
                    rv = AllDebtor - DaramadAmount;
                }
            }
            return rv;
        }
        /// <summary>
        /// Turns each StudentShahrieReturnBack row of the year into one to three ledger entries,
        /// chosen by which of docId2 and docId3 are set. IsDebt marks entries that raise the
        /// student's balance. Entries with IsDebt false lower it. Returns null when the table has
        /// no rows for the student and year.
        /// </summary>
        public List<StudentShahrieReturnBackClass> GerStudentShahrieReturnBacks(DBAccess db,long StudentId,long EduYearId)
        {
            List<StudentShahrieReturnBackClass> rv = null;
            db.SelectSql = "SELECT * FROM StudentShahrieReturnBack ";
            string Condition = "(StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            db.Condition = Condition;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                rv = new List<StudentShahrieReturnBackClass>();
                StudentShahrieReturnBackClass p;
                foreach (DataRow row in dt.Rows)
                {
                    p = new StudentShahrieReturnBackClass();
                    p.EduYearId = Convert.ToInt64(row["EduYearId"].ToString());
                    p.FiscalYearId = Convert.ToInt64(row["FiscalYearId"].ToString());
                    p.Amount = Convert.ToInt64(row["Amount"].ToString());
                    p.Id = Convert.ToInt64(row["ID"].ToString());
                    p.PayDate = Convert.ToInt64(row["PayDate"].ToString());
                    long DocId2 = 0;
                    long DocId3 = 0;
                    if (row["docId2"] != null)
                        if(!row["docId2"].ToString().Equals(""))
                        DocId2 = Convert.ToInt64(row["docId2"].ToString());
                    if (row["docId3"] != null)
                        if(!row["docId3"].ToString().Equals(""))
                        DocId3 = Convert.ToInt64(row["docId3"].ToString());
                    // Neither document id is set, so the row becomes a single debit entry: the
                    // refund title plus the row's Comment, for Amount.
                    if ((DocId2 == 0) && (DocId3 == 0))
                    {
                        p.IsDebt = true;
                        p.Title = "بابت برگشت شهريه";
                        p.Title = p.Title + "-" + row["Comment"].ToString();
                        rv.Add(p);
                        
                    }
                    else if ((DocId2 > 0) && (DocId3 == 0))
                    {
                        p.IsDebt = true;
                        p.Title = "بابت برگشت شهريه";
                        PaymentTypes payType = (PaymentTypes)Convert.ToInt32(row["PayType"].ToString());
                        if (payType == PaymentTypes.Cheque)
                        {
                            p.Title = p.Title + "-چک شماره " + row["ChequeSerial"].ToString();
                        }
                        else if (payType == PaymentTypes.NaghdiSandoogh)
                        {
                            p.Title += "-نقدي";
                        }
                        else if (payType == PaymentTypes.NaghdiTankhah)
                        {
                            p.Title += "-نقدي";
                        }
                        
                        p.Title = p.Title + "-" + row["Comment"].ToString();
                        rv.Add(p);
                        
                    }
                    else if ((DocId2 == 0) && (DocId3 > 0))
                    {
                        p.IsDebt = false;
                        p.Title = "بابت تسويه";
                        p.Title = p.Title + "-" + row["Comment"].ToString();
                        p.Amount = Convert.ToInt64(row["AllDebtor"].ToString());
                        rv.Add(p);
                        
                        
                        // A new object is needed here because p is already in the list. Changing p
                        // itself would overwrite the settlement entry just added.
                        p = new StudentShahrieReturnBackClass();
                        p.Amount = Convert.ToInt64(row["Amount"].ToString());
                        p.Id = Convert.ToInt64(row["ID"].ToString());
                        p.PayDate = Convert.ToInt64(row["PayDate"].ToString());
                        p.IsDebt = true;
                        p.Title = "بابت برگشت شهريه";
                        p.Title = p.Title + "-" + row["Comment"].ToString();
                        rv.Add(p);
                    }
                    else if ((DocId2 > 0) && (DocId3 > 0))
                    {
                        p.IsDebt = false;
                        p.Title = "بابت تسويه";
                        p.Title = p.Title + "-" + row["Comment"].ToString();
                        p.Amount = Convert.ToInt64(row["AllDebtor"].ToString());
                        rv.Add(p);

                        p = new StudentShahrieReturnBackClass();
                        p.Amount = Convert.ToInt64(row["DaramadAmount"].ToString());
                        p.Id = Convert.ToInt64(row["ID"].ToString());
                        p.PayDate = Convert.ToInt64(row["PayDate"].ToString());
                        p.IsDebt = true;
                        p.Title = "بابت کسورات برگشت شهريه";
                        p.Title = p.Title + "-" + row["Comment"].ToString();
                        rv.Add(p);

                        p = new StudentShahrieReturnBackClass();
                        p.Amount = Convert.ToInt64(row["Amount"].ToString());
                        p.Id = Convert.ToInt64(row["ID"].ToString());
                        p.PayDate = Convert.ToInt64(row["PayDate"].ToString());
                        p.IsDebt = true;
                        p.Title = "بابت برگشت شهريه";
                        p.Amount = Convert.ToInt64(row["Amount"].ToString());
                        PaymentTypes payType = (PaymentTypes)Convert.ToInt32(row["PayType"].ToString());
                        if (payType == PaymentTypes.Cheque)
                        {
                            p.Title = p.Title + "-چک شماره " + row["ChequeSerial"].ToString();
                        }
                        else if (payType == PaymentTypes.NaghdiSandoogh)
                        {
                            p.Title += "-نقدي";
                        }
                        else if (payType == PaymentTypes.NaghdiTankhah)
                        {
                            p.Title += "-نقدي";
                        }

                        p.Title = p.Title + "-" + row["Comment"].ToString();
                        rv.Add(p);
                    }
                }
            }
            return rv;
        }
        /// <summary>
        /// Collapses the first-half ledger into one balance. Unpassed cheques are included and
        /// guarantee cheques excluded. Debtor 3000 against Creditor 5000 returns 2000 with IsDebtor
        /// false. When the two are equal it returns 0 and leaves IsDebtor as the caller set it.
        /// </summary>
        public long GetStudentFirstHalfAmount(DBAccess db, long StudentId, long SatrtDate, long EndDate, long EduYearId, ref bool IsDebtor)
        {
            long Debtor = 0;
            long Creditor = 0;
            long ReturnBackAmount = 0;
            long RemoveAmount = 0;
            DataTable dt = GetFirstHalfStudentBill(db, StudentId, EduYearId,true, false, ref ReturnBackAmount, ref RemoveAmount);
            foreach (DataRow row in dt.Rows)
            {
                Debtor += Convert.ToInt64(row["Debtor"].ToString());
                Creditor += Convert.ToInt64(row["Creditor"].ToString());
            }
            if (Debtor > Creditor)
            {
                IsDebtor = true;
                return (Debtor - Creditor);
            }
            else if (Creditor > Debtor)
            {
                IsDebtor = false;
                return (Creditor - Debtor);
            }
            else
                return 0;

        }
        /// <summary>
        /// Builds a running ledger table for the days after the end of the previous education
        /// year's fiscal year, up to the "0631" date of startEduYearId. All entries are read from
        /// the year before startEduYearId. Each row stores an absolute Remain, with its sign
        /// carried in State. ReturnBackAmount and RemoveAmount are reset and then filled for the
        /// caller.
        /// </summary>
        public DataTable GetFirstHalfStudentBill(DBAccess db, long StudentId, long startEduYearId, bool AddUnPassCheque, bool AddZemanatiCheque, ref long ReturnBackAmount, ref long RemoveAmount)
        {
            ReturnBackAmount = 0;
            RemoveAmount = 0;
            db.Condition = "";
            db.OrderBy = "";
            DataTable rv = new DataTable("Data");
            rv.Columns.Add("StudentId",typeof(long));
            rv.Columns.Add("DocNo",typeof(long));
            rv.Columns.Add("IssueDate",typeof(long));
            rv.Columns.Add("DocTitle");
            rv.Columns.Add("Debtor",typeof(long));
            rv.Columns.Add("Creditor",typeof(long));
            rv.Columns.Add("Remain",typeof(long));
            rv.Columns.Add("State");
            rv.Columns.Add("EduYearId",typeof(long));
            rv.Columns.Add("EduYearTitle");
            DataRow dtRow;
            int DocNo = 0;
            long Debtor = 0;
            long Creditor = 0;
            long Remain = 0;
            // Steps back one year to find the fiscal year of the previous education year. -1 means
            // there is none, and the empty table is returned. The year is then restored before the
            // end date is built.
            startEduYearId=startEduYearId-1;
            long FiscalYearId = STYear.GetEduFiscalYearId(db, startEduYearId);
            if (FiscalYearId == -1) return rv;
            long FiscalYearEndDate = STYear.GetFiscalYearEndDate(FiscalYearId);
            // The previous fiscal year's end is moved on by DateTimeManager.addInteger(…, 1).
            // Entries dated before the result are skipped below, so the lower bound of the window
            // is that moved date.
            FiscalYearEndDate = DateTimeManager.addInteger(FiscalYearEndDate, 1);
            startEduYearId=startEduYearId+1;
            FiscalYearId = STYear.GetEduFiscalYearId(db, startEduYearId);
            // For startEduYearId 1396, EndDate is 13960631 and FiscalStartDate is "13960701".
            long EndDate = Convert.ToInt64(startEduYearId.ToString() + "0631");
            string FiscalStartDate = (startEduYearId).ToString() + "0701";
            // When the fiscal year of startEduYearId begins on exactly the "0701" date, there is
            // nothing to collect and the empty table is returned. Rows appear only when the fiscal
            // start date differs from that date.
            if (Convert.ToInt64(FiscalStartDate) == STYear.GetFiscalYearStartDate(FiscalYearId))
            return rv;
            // Every list below is read for this previous year, i, and each row is tagged with it
            // as EduYearId.
            int i = (int)(startEduYearId - 1);
            DocsWorker worker = new DocsWorker();
            
            

            List<StudentPaymentClass> list2 = GetStudentPayments(db, StudentId, i);
            if (list2 != null)
            {
                foreach (StudentPaymentClass p in list2)
                {
                    // Zero payments are skipped. Payments outside the window from
                    // FiscalYearEndDate to EndDate are skipped too, since they belong to the
                    // full-year bill instead.
                    if (p.Amount == 0) continue;
                    if (p.PayDate < FiscalYearEndDate) continue;
                    if (p.PayDate > EndDate) continue;
                    dtRow = rv.NewRow();
                    DocNo++;
                    dtRow["DocNo"] = DocNo;
                    dtRow["EduYearId"] = i;
                    dtRow["IssueDate"] = p.PayDate;
                    if (p.BankAccountId > 0)
                        dtRow["DocTitle"] = "پرداخت - واريز به حساب" + "-" + p.Comment;
                    else
                        dtRow["DocTitle"] = "پرداخت - نقدي" + "-" + p.Comment;
                    dtRow["Debtor"] = 0;
                    // Payments only ever add to Creditor, so Remain = Debtor - Creditor moves down
                    // with each one. For example, after two payments of 1000 and 500 with no
                    // debits, Remain is -1500. It is stored as 1500 under the credit label.
                    dtRow["Creditor"] = p.Amount;
                    Creditor += p.Amount;
                    Remain = Debtor - Creditor;
                    
                    // The sign of Remain picks State: positive gives the debtor label, negative is
                    // negated and gives the creditor label, and zero gives the settled label. The
                    // Remain column therefore never holds a negative value in these rows.
                    if (Remain > 0)
                    {
                        dtRow["State"] = "بدهکار";
                    }
                    else if (Remain < 0)
                    {
                        Remain = Remain * -1;
                        dtRow["State"] = "بستانکار";
                    }
                    else
                    {
                        dtRow["State"] = "تسويه";
                    }
                    dtRow["Remain"] = Remain;
                    rv.Rows.Add(dtRow);
                }
            }
            // Installments follow the same window and balance rules as plain payments, but their
            // titles are fixed and carry no comment.
            list2 = (List<StudentPaymentClass>)GetStudentAghsatPayments(db, StudentId, i);
            if (list2 != null)
            {
                foreach (StudentPaymentClass p in list2)
                {
                    if (p.Amount == 0) continue;
                    if (p.PayDate < FiscalYearEndDate) continue;
                    if (p.PayDate > EndDate) continue;
                    dtRow = rv.NewRow();
                    DocNo++;
                    dtRow["DocNo"] = DocNo;
                    dtRow["EduYearId"] = i;
                    dtRow["IssueDate"] = p.PayDate;
                    if (p.BankAccountId > 0)
                        dtRow["DocTitle"] = "پرداخت قسط - واريز به حساب";
                    else
                        dtRow["DocTitle"] = "پرداخت قسط - نقدي";
                    dtRow["Debtor"] = 0;
                    dtRow["Creditor"] = p.Amount;
                    Creditor += p.Amount;
                    Remain = Debtor - Creditor;
                    if (Remain > 0)
                    {
                        dtRow["State"] = "بدهکار";
                    }
                    else if (Remain < 0)
                    {
                        Remain = Remain * -1;
                        dtRow["State"] = "بستانکار";
                    }
                    else
                    {
                        dtRow["State"] = "تسويه";
                    }
                    dtRow["Remain"] = Remain;
                    rv.Rows.Add(dtRow);
                }
            }
            List<StudentChequeClass> list = GetStudentCheques(db, StudentId, i);
            if (list != null)
            {
                foreach (StudentChequeClass p in list)
                {
                    if (p.Amount == 0) continue;
                    // Guarantee cheques are skipped unless AddZemanatiCheque is set. Cheques with
                    // PassDate <= 0 are skipped unless AddUnPassCheque is set. A cheque must also
                    // have a nonzero Amount and a TakeDate inside the window.
                    if (p.IsZemanati)
                        if(!AddZemanatiCheque)
                            continue;
                    if (p.PassDate <= 0)
                        if (!AddUnPassCheque)
                            continue;
                    if (p.TakeDate < FiscalYearEndDate) continue;
                    if (p.TakeDate > EndDate) continue;
                    dtRow = rv.NewRow();
                    DocNo++;
                    dtRow["DocNo"] = DocNo;
                    dtRow["EduYearId"] = i;
                    dtRow["IssueDate"] = p.TakeDate;
                    if (p.PassDate > 0)
                        dtRow["DocTitle"] = "چک شماره " + p.SerialNo;
                    else
                        dtRow["DocTitle"] = "چک شماره " + p.SerialNo + "-وصول نشده";
                    // The cheque's own date, formatted by DateTimeManager.ChangeDate, is appended
                    // to the title after a space.
                    dtRow["DocTitle"] = dtRow["DocTitle"].ToString() +" "+ DateTimeManager.ChangeDate(p.ChequeDate);
                    dtRow["Debtor"] = 0;
                    dtRow["Creditor"] = p.Amount;
                    Creditor += p.Amount;
                    Remain = Debtor - Creditor;
                    if (Remain > 0)
                    {
                        dtRow["State"] = "بدهکار";
                    }
                    else if (Remain < 0)
                    {
                        Remain = Remain * -1;
                        dtRow["State"] = "بستانکار";
                    }
                    else
                    {
                        dtRow["State"] = "تسويه";
                    }
                    dtRow["Remain"] = Remain;
                    rv.Rows.Add(dtRow);

                    // A returned cheque adds a debit of the same amount right after its credit,
                    // which cancels it. If Remain was 0 before a 1000 cheque, it goes to 1000
                    // credit and then back to 0. The ReturnBackDate itself is not checked against
                    // the window.
                    if (p.ReturnBackDate > 0)
                    {
                        dtRow = rv.NewRow();
                        DocNo++;
                        dtRow["DocNo"] = DocNo;
                        dtRow["EduYearId"] = i;
                        dtRow["IssueDate"] = p.ReturnBackDate;
                        dtRow["DocTitle"] = "چک شماره " + p.SerialNo + "-پس داده شده";
                        dtRow["Debtor"] = p.Amount;
                        dtRow["Creditor"] = 0;
                        Debtor += p.Amount;
                        Remain = Debtor - Creditor;
                        if (Remain > 0)
                        {
                            dtRow["State"] = "بدهکار";
                        }
                        else if (Remain < 0)
                        {
                            Remain = Remain * -1;
                            dtRow["State"] = "بستانکار";
                        }
                        else
                        {
                            dtRow["State"] = "تسويه";
                        }
                        dtRow["Remain"] = Remain;
                        rv.Rows.Add(dtRow);
                    }

                    // A bounced cheque is reversed in the same way, with its own dated debit row.
                    // A cheque that was both returned and bounced would be reversed twice.
                    if (p.NotPassDate > 0)
                    {
                        dtRow = rv.NewRow();
                        DocNo++;
                        dtRow["DocNo"] = DocNo;
                        dtRow["EduYearId"] = i;
                        dtRow["IssueDate"] = p.NotPassDate;
                        dtRow["DocTitle"] = "چک شماره " + p.SerialNo + "-برگشت خورده";
                        dtRow["Debtor"] = p.Amount;
                        dtRow["Creditor"] = 0;
                        Debtor += p.Amount;
                        Remain = Debtor - Creditor;
                        if (Remain > 0)
                        {
                            dtRow["State"] = "بدهکار";
                        }
                        else if (Remain < 0)
                        {
                            Remain = Remain * -1;
                            dtRow["State"] = "بستانکار";
                        }
                        else
                        {
                            dtRow["State"] = "تسويه";
                        }
                        dtRow["Remain"] = Remain;
                        rv.Rows.Add(dtRow);
                    }
                }
            }

            // GetStudentRemoveShahrieAmount may return a cancellation amount or a refund-based
            // amount. Either is booked as a credit only when it is positive and RemoveCancel lies
            // in the window. RemoveAmount reports it to the caller.
            long RemoveCancel = 0;
            long lRemove = GetStudentRemoveShahrieAmount(db, StudentId, i, ref RemoveCancel);
            if (lRemove > 0)
            {
                if ((RemoveCancel >= FiscalYearEndDate) && (RemoveCancel <= EndDate))
                {
                    dtRow = rv.NewRow();
                    DocNo++;
                    dtRow["DocNo"] = DocNo;
                    dtRow["EduYearId"] = i;
                    dtRow["IssueDate"] = RemoveCancel;
                    dtRow["DocTitle"] = "بابت تسویه و حذف شهریه ها";
                    dtRow["Debtor"] = 0;
                    dtRow["Creditor"] = lRemove;
                    RemoveAmount +=  lRemove;
                    Creditor += lRemove;
                    Remain = Debtor - Creditor;
                    dtRow["Remain"] = Remain;
                    if (Remain < 0)
                    {
                        dtRow["State"] = "بدهکار";
                    }
                    else if (Remain > 0)
                    {
                        dtRow["State"] = "بستانکار";
                    }
                    else
                    {
                        dtRow["State"] = "تسويه";
                    }
                    rv.Rows.Add(dtRow);
                }
            }
            // Refund entries are dated by PayDate and filtered to the window. Debit entries add to
            // ReturnBackAmount and credit entries add to RemoveAmount, the two totals
            // GetStudentBill(DataRow) seeds from this method.
            List<StudentShahrieReturnBackClass> list3 = GerStudentShahrieReturnBacks(db,StudentId,i);
            if (list3 != null)
            {
                foreach(StudentShahrieReturnBackClass p in list3)
                {
                    if (p.Amount == 0) continue;
                    if (p.PayDate < FiscalYearEndDate) continue;
                    if (p.PayDate > EndDate) continue;
                    dtRow = rv.NewRow();
                    DocNo++;
                    dtRow["DocNo"] = DocNo;
                    dtRow["EduYearId"] = i;
                    dtRow["IssueDate"] = p.PayDate;
                    dtRow["DocTitle"] = p.Title;
                    if (p.IsDebt)
                    {
                        dtRow["Debtor"] = p.Amount;
                        dtRow["Creditor"] = 0;
                        Debtor += p.Amount;
                        ReturnBackAmount += p.Amount;
                    }
                    else
                    {
                        dtRow["Debtor"] = 0;
                        dtRow["Creditor"] = p.Amount;
                        Creditor += p.Amount;
                        RemoveAmount += p.Amount;
                    }
                    Remain = Debtor - Creditor;
                    dtRow["Remain"] = Remain;
                    if (Remain < 0)
                    {
                        dtRow["State"] = "بدهکار";
                    }
                    else if (Remain > 0)
                    {
                        dtRow["State"] = "بستانکار";
                    }
                    else
                    {
                        dtRow["State"] = "تسويه";
                    }
                    rv.Rows.Add(dtRow);
                }
            }
            // StudentId is filled in only after every row exists, so each row carries it without
            // each add step setting it.
            foreach (DataRow dr in rv.Rows)
            {
                dr["StudentId"] = StudentId;

            }
            return rv;
        }
        /// <summary>
        /// Fills a student row from the detailed statement table. The ref totals are copied into
        /// their columns. Remain, State, Debtor and Creditor come from the table's last row, which
        /// is the closing total row whenever any amount is nonzero. IsDebtor is 1 only when that
        /// row's Debtor exceeds its Creditor.
        /// </summary>
        public DataRow GetStudentBill_Old(DBAccess db, DataRow row, bool AddUnPassCheque, bool AddZemanatiCheque, long FirstFiscalYearId, long FirstDocId, long FirstDocNo, long FirstDocDate, string FirstDocTitle, bool AddOldData, int StartEdu,int EndEdu)
        {
            long PreYearDebtorAmount = 0;
            long PreYearCreditorAmount = 0;
            long ShahrieAmount = 0;
            long RebateAmount = 0;
            long PaymentAmount = 0;
            long ReturnBackAmount = 0;
            long RemoveAmount = 0;
            DataTable dt = GetStudentBill(db, Convert.ToInt64(row["ID"].ToString()), AddUnPassCheque, AddZemanatiCheque, ref PreYearDebtorAmount, ref PreYearCreditorAmount, ref ShahrieAmount, ref RebateAmount, ref PaymentAmount, ref ReturnBackAmount,ref RemoveAmount, FirstFiscalYearId, FirstDocId, FirstDocNo, FirstDocDate, FirstDocTitle, AddOldData, StartEdu, EndEdu);
            row["PreYearDebtorAmount"] = PreYearDebtorAmount;
            row["PreYearCreditorAmount"] = PreYearCreditorAmount;
            row["ShahrieAmount"] = ShahrieAmount;
            row["RebateAmount"] = RebateAmount;
            row["PaymentAmount"] = PaymentAmount;
            row["ReturnBackAmount"] = ReturnBackAmount;
            row["RemoveAmount"] = RemoveAmount;
            row["RemainAmount"] = 0;
            row["BillState"] = "";
            row["Debtor"] = 0;
            row["Creditor"] = 0;
            row["IsDebtor"] = 0;
            if (!db.IsEmptyTable(dt))
            {
                DataRow eRow = dt.Rows[dt.Rows.Count - 1];
                row["RemainAmount"] = Convert.ToInt64(eRow["Remain"].ToString());
                row["BillState"] = eRow["State"];
                row["Debtor"] = Convert.ToInt64(eRow["Debtor"].ToString());
                row["Creditor"] = Convert.ToInt64(eRow["Creditor"].ToString());
                row["IsDebtor"] = 0;
                if ((Convert.ToInt64(eRow["Debtor"].ToString())-Convert.ToInt64(eRow["Creditor"].ToString()))> 0)
                {
                    row["IsDebtor"] = 1;
                }
            }
            return row;
        }

        /// <summary>
        /// Fills the summary columns of a student row without building a statement table. The years
        /// come from StudentFiscalYears. The first-half ledger seeds the totals, the opening
        /// document gives the prior-year balance, and each loaded year adds tuition, rebates,
        /// payments, cheques, withdrawals and refunds. The closing formula then sets RemainAmount,
        /// BillState and IsDebtor.
        /// </summary>
        public DataRow GetStudentBill(DBAccess db, DataRow row, bool AddUnPassCheque, bool AddZemanatiCheque,long SchoolId)
        {
            long StudentId = Convert.ToInt64(row["ID"].ToString());
           
            db.ResetDB();
            // Finds the first and last years the student is enrolled. When SchoolId is positive,
            // the filter uses the SchoolId stored in the row itself, not the parameter's value.
            // TryParse leaves 0 when that column is not numeric.
            db.SelectSql = "SELECT     MIN(EduYearId) AS MinEduYear, MAX(EduYearId) AS MaxEduYear  FROM         StudentFiscalYears  WHERE     (StudentID =" + StudentId + ") ";
            if (SchoolId > 0)
            {
                long RowSchoolId = 0;
                long.TryParse(row["SchoolId"].ToString(), out RowSchoolId);
                db.SelectSql += " AND (SchoolId = " + RowSchoolId + ")";
            }
            DataTable dt = db.LoadRecords();
            long MinEduYear = 0; long MaxEduYear = 0; 
            // With no enrolment rows, MinEduYear and MaxEduYear stay 0. GetStudentShahrie then
            // receives a 0..0 range.
            if (!db.IsEmptyTable(dt))
            {
                DataRow eRow = dt.Rows[0];
                if (eRow["MinEduYear"] != null)
                    if (!eRow["MinEduYear"].ToString().Equals(""))
                        MinEduYear = Convert.ToInt64(eRow["MinEduYear"].ToString());
                if (eRow["MaxEduYear"] != null)
                    if (!eRow["MaxEduYear"].ToString().Equals(""))
                        MaxEduYear = Convert.ToInt64(eRow["MaxEduYear"].ToString());
            }
            
            
            long DebtorAccountId = 0;
            long CreditorAccountId = 0;
            long BastankaranAccountId = 0;
            // The three account ids are read from the row, not from the database. Empty cells
            // leave 0, which GetAccountDebtorAmountInFirstDoc receives as-is.
            if (row["DebtorAccountId"] != null)
                if (!row["DebtorAccountId"].ToString().Equals(""))
                DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
            if (row["CreditorAccountId"] != null)
                if (!row["CreditorAccountId"].ToString().Equals(""))
                CreditorAccountId = Convert.ToInt64(row["CreditorAccountId"].ToString());
            if (row["BastankaranAccountId"] != null)
                if (!row["BastankaranAccountId"].ToString().Equals(""))
                    BastankaranAccountId = Convert.ToInt64(row["BastankaranAccountId"].ToString());
            // Every summary column is reset to zero, with the settled label, before any early
            // return below. A student with no tuition therefore ends up with a clean zero row
            // instead of stale values.
            row["PreYearDebtorAmount"] = 0;
            row["PreYearCreditorAmount"] = 0;
            row["ShahrieAmount"] = 0;
            row["RebateAmount"] = 0;
            row["PaymentAmount"] = 0;
            row["ReturnBackAmount"] = 0;
            row["RemoveAmount"] = 0;
            row["RemainAmount"] = 0;
            row["BillState"] = "تسويه";
            row["IsDebtor"] = "0";
            long PreYearDebtorAmount = 0;
            long PreYearCreditorAmount = 0;
            long ShahrieAmount = 0;
            long RebateAmount = 0;
            long PaymentAmount = 0;
            long ReturnBackAmount = 0;
            long RemoveAmount = 0;
            long TotalRemainAmount = 0;
           
            #region FirstHalfCode
            // The first-half ledger starts from MinEduYear. Its credits seed PaymentAmount, and
            // its ref outputs seed ReturnBackAmount and RemoveAmount before the per-year loop adds
            // to them.
            DataTable dtt = GetFirstHalfStudentBill(db,StudentId,MinEduYear,AddUnPassCheque,AddZemanatiCheque,ref ReturnBackAmount,ref RemoveAmount);
            foreach (DataRow eRow in dtt.Rows)
            {
                PaymentAmount += Convert.ToInt64(eRow["Creditor"].ToString());
            }
            #endregion

             #region MostafadGhabli
            // Each early return leaves the zeroed columns written above; the amounts gathered so
            // far are not written to the row.
            ShahrieClass rv2 = null ;
            rv2=GetStudentShahrie(db, MinEduYear, MaxEduYear,StudentId);
            if (rv2 == null)
                return row;
            if (rv2.ShahrieHa == null)
                return row;
            if (rv2.ShahrieHa.Count == 0)
                return row;
            // The opening balance comes from the first document of the fiscal year tied to the
            // first loaded year. A positive result is prior debt. A negative one is negated into
            // prior credit; for example -3000 becomes PreYearCreditorAmount 3000.
            long PreviousYearFiscalId = STYear.GetEduFiscalYearId(db, rv2.ShahrieHa[0].EduYearId);
            DocsWorker worker = new DocsWorker();
            bool IsDebtor = true;
            long FirstDocDebtorAm = worker.GetAccountDebtorAmountInFirstDoc(db, DebtorAccountId, CreditorAccountId, BastankaranAccountId, PreviousYearFiscalId, ref IsDebtor);
            if (FirstDocDebtorAm > 0)
            {
                PreYearDebtorAmount=FirstDocDebtorAm;
            }
            else if (FirstDocDebtorAm < 0)
            {
                FirstDocDebtorAm = FirstDocDebtorAm * -1;
                PreYearCreditorAmount = FirstDocDebtorAm;
            }
            #endregion MostafadGhabli

            #region Hisaboodavari
            // Adds each loaded year's figures into the seven totals. The per-year reads go through
            // the list methods above, so their null-on-empty results are tested before each loop.
            foreach (EduYearShahrieClass p in rv2.ShahrieHa)
            {

                #region Shahrie
                // Only a positive fixed tuition is added; zero or negative ShahrieSabet values are
                // ignored.
                if (p.ShahrieSabet > 0)
                {
                    ShahrieAmount += p.ShahrieSabet;
                }
               
                #endregion
                #region OtherShahrie
                if (p.Others != null)
                {
                    foreach (OtherShahrieClass r in p.Others)
                    {
                        if (r.Amount == 0) continue;
                        ShahrieAmount += r.Amount;
                    }
                }
                #endregion
                #region StudentRebate
                List<StudentRebateClass> rs = GetStudentRebates(db, StudentId, p.EduYearId);
                if (rs != null)
                {
                    foreach (StudentRebateClass r in rs)
                    {
                        if (r.Amount == 0) continue;
                        RebateAmount += r.Amount;
                    }
                }
                #endregion

                #region Payment
                List<StudentPaymentClass> list2 = GetStudentPayments(db, StudentId, p.EduYearId);
                if (list2 != null)
                {
                    foreach (StudentPaymentClass r in list2)
                    {
                        if (r.Amount == 0) continue;
                        PaymentAmount += r.Amount;
                     
                    }
                }
                list2 = (List<StudentPaymentClass>)GetStudentAghsatPayments(db, StudentId, p.EduYearId);
                if (list2 != null)
                {
                    foreach (StudentPaymentClass r in list2)
                    {
                        if (r.Amount == 0) continue;
                        PaymentAmount += r.Amount;

                    }
                }
                #endregion

                #region Cheque
                List<StudentChequeClass> list = GetStudentCheques(db, StudentId, p.EduYearId);
                if (list != null)
                {
                    foreach (StudentChequeClass r in list)
                    {
                        if (r.Amount == 0) continue;
                        // Cheques are filtered with the same two options as in the first-half
                        // ledger. A passed-in cheque counts as payment, and each return or bounce
                        // adds its amount to ReturnBackAmount. A 1000 cheque that bounced adds
                        // 1000 to both totals and nets to 0 in the formula.
                        if (r.IsZemanati)
                            if (!AddZemanatiCheque)
                                continue;
                        if (r.PassDate <= 0)
                            if (!AddUnPassCheque)
                                continue;
                        
                        PaymentAmount += r.Amount;
                        if (r.ReturnBackDate > 0)
                        {
                            ReturnBackAmount += r.Amount;
                            
                        }
                        if (r.NotPassDate > 0)
                        {
                            ReturnBackAmount += r.Amount;
                        }
                    }
                }
                #endregion

                #region DellStudentEdu
                long CancelDate = 0;
                long RemoveEduYearAmount = GetStudentRemoveShahrieAmount(db, StudentId, p.EduYearId, ref CancelDate);
                // The amount counts as a removal only when CancelDate is set, which happens only
                // when a StudentCancelEdu record exists. The refund-based amount (CancelDate 0) is
                // left out here because the ReturnBack region below counts those refunds itself.
                if ((RemoveEduYearAmount > 0) && (CancelDate > 0))
                {
                    RemoveAmount += RemoveEduYearAmount;
                }
                #endregion

                #region ReturnBack
                // Debit entries add to ReturnBackAmount and credit entries add to RemoveAmount,
                // following the IsDebt split made in GerStudentShahrieReturnBacks.
                List<StudentShahrieReturnBackClass> list3 =GerStudentShahrieReturnBacks(db,StudentId,p.EduYearId);
                if (list3 != null)
                {
                    foreach (StudentShahrieReturnBackClass r in list3)
                    {

                        if (r.Amount == 0) continue;
                        if (r.IsDebt)
                        {
                            ReturnBackAmount += r.Amount;
                        }
                        else
                        {
                            RemoveAmount += r.Amount;
                        }
                        
                    }
                }
                #endregion

                #region Doreh
                // Course (Doreh) charges add to tuition, and their rebates are added to
                // RebateAmount in the next region, so both sides of each course appear in the
                // totals.
                if (p.Doreha != null)
                {
                    foreach (DorehShahrieClass d in p.Doreha)
                    {
                        if (d.Amount == 0) continue;
                        ShahrieAmount += d.Amount;
                        
                    }
                }
                #endregion

                #region DorehRebate
                if (p.Doreha != null)
                {
                    foreach (DorehShahrieClass d in p.Doreha)
                    {
                        if (d.Rebate == 0) continue;
                        RebateAmount += d.Rebate;
                        
                    }
                }
                #endregion
            }
            #endregion

            // Net balance is the prior balance plus charges and reversals, minus rebates, payments
            // and removals. For example, prior debt 2000, tuition 10000, return-back 1000, rebate
            // 1500, payments 9000 and removals 0 give 2000 + 10000 + 1000 - 10500 = 2500, a
            // debtor.
            TotalRemainAmount = (PreYearDebtorAmount - PreYearCreditorAmount) +
                ShahrieAmount + ReturnBackAmount - (RebateAmount + PaymentAmount + RemoveAmount);
            row["PreYearDebtorAmount"] = PreYearDebtorAmount;
            row["PreYearCreditorAmount"] = PreYearCreditorAmount;
            row["ShahrieAmount"] = ShahrieAmount;
            row["RebateAmount"] = RebateAmount;
            row["PaymentAmount"] = PaymentAmount;
            row["ReturnBackAmount"] = ReturnBackAmount;
            row["RemoveAmount"] = RemoveAmount;
            if (TotalRemainAmount > 0) 
            { 
                row["RemainAmount"] = TotalRemainAmount;
                row["BillState"] = "بدهکار";
                row["IsDebtor"] = "1";
            }
            else if (TotalRemainAmount < 0)
            {
                // A credit balance is stored as a positive RemainAmount. BillState then says
                // creditor and IsDebtor is "0". For example, -700 is written as 700.
                TotalRemainAmount *= -1;
                row["RemainAmount"] = TotalRemainAmount;
                row["BillState"] = "بستانکار";
                row["IsDebtor"] = "0";
            }
            else
            {
                row["RemainAmount"] = TotalRemainAmount;
                row["BillState"] = "تسويه";
                row["IsDebtor"] = "0";
            }

            return row;
        }

        /// <summary>
        /// Convenience overload that discards the seven ref totals of the full statement builder
        /// and returns only its table.
        /// </summary>
        public DataTable GetStudentBill(DBAccess db, long StudentId, bool AddUnPassCheque, bool AddZemanatiCheque,long FirstFiscalYearId,long FirstDocId,long FirstDocNo,long FirstDocDate,string FirstDocTitle,
            bool AddOldData, int StartEdu, int EndEdu)
        {
            long PreYearDebtorAmount = 0;
            long PreYearCreditorAmount = 0;
            long ShahrieAmount = 0;
            long RebateAmount = 0;
            long PaymentAmount = 0;
            long ReturnBackAmount = 0;
            long RemoveAmount = 0;
            DataTable dt = GetStudentBill(db, StudentId, AddUnPassCheque, AddZemanatiCheque, ref PreYearDebtorAmount, ref PreYearCreditorAmount, ref ShahrieAmount, ref RebateAmount, ref PaymentAmount, ref ReturnBackAmount, ref RemoveAmount, FirstFiscalYearId, FirstDocId, FirstDocNo, FirstDocDate, FirstDocTitle, AddOldData, StartEdu, EndEdu);
            return dt;
        }

        /// <summary>
        /// Looks up the fixed tuition for a level, field, degree and year in LevelShahrie on a
        /// connection it opens and closes itself. Returns 0 when no row matches; otherwise it
        /// returns the first row's Amount.
        /// </summary>
        public long GetShahrieSabetAmount(long EduYearId, long LevelId, long FieldId, long Degree)
        {
            DBAccess db = DBAccess.GetDB("LevelShahrie");
            db.Condition = "(LevelId=" + LevelId + ")AND(Degree=" + Degree + ")AND(FieldId=" + FieldId + ")AND(EduYearId=" + EduYearId + ")";
            DataTable dt = db.LoadRecords();
            // The connection is closed before the emptiness check, so both return paths leave it
            // closed.
            db.DisConnect();
            if (db.IsEmptyTable(dt))return 0;
            return Convert.ToInt64(dt.Rows[0]["Amount"].ToString());

            
        }
        /// <summary>
        /// Rebuilds one StudentsShahrieSummary row from four sources. ShahrieSabet comes from
        /// StudentFiscalYears, OtherShahrie from the StudentOtherShahrie sum, and Doreh from the
        /// course charges. Rebate is the course rebates plus the StudentRebates sum. newId is the
        /// id to insert; when it is zero or negative, a fresh id is fetched first.
        /// </summary>
        public void SetStudentShahrieSummary(DBAccess db, long StudentId, long EduYearId, ref long newId)
        {
            db.ResetDB();
            long ShahrieSabet = 0;
            long Other = 0;
            long Doreh = 0;
            long Rebate = 0;
            db.SelectSql = "SELECT * FROM  StudentFiscalYears  WHERE (StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["ShahrieForLevel"] != null)
                {
                    if (!row["ShahrieForLevel"].ToString().Equals(""))
                        ShahrieSabet =Convert.ToInt64( row["ShahrieForLevel"].ToString());
                }
            }
            db.ResetDB();
            db.SelectSql = "SELECT SUM(Amount) AS Amount FROM StudentOtherShahrie  WHERE (StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["Amount"] != null)
                {
                    if (!row["Amount"].ToString().Equals(""))
                        Other = Convert.ToInt64(row["Amount"].ToString());
                }
            }
            db.ResetDB();
            // Courses are matched on their FiscalYearId column against EduYearId, the same pairing
            // the statement builder uses for courses.
            db.SelectSql = "SELECT SUM(Amount) AS Amount,SUM(Rebate) AS Rebate FROM Doreh INNER JOIN DorehStudents ON Doreh.ID = DorehStudents.DorehId " +
                " WHERE (StudentId=" + StudentId + ")AND(FiscalYearId=" + EduYearId + ")";
             
           
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["Amount"] != null)
                {
                    if (!row["Amount"].ToString().Equals(""))
                        Doreh = Convert.ToInt64(row["Amount"].ToString());
                }
                if (row["Rebate"] != null)
                {
                    if (!row["Rebate"].ToString().Equals(""))
                        Rebate = Convert.ToInt64(row["Rebate"].ToString());
                }
            }
            db.ResetDB();
            db.SelectSql = "SELECT SUM(Amount) AS Amount FROM StudentRebates  WHERE (StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["Amount"] != null)
                {
                    if (!row["Amount"].ToString().Equals(""))
                        Rebate += Convert.ToInt64(row["Amount"].ToString());
                }
            }

            // Any existing summary for the student and year is deleted before the insert, so
            // running this again leaves one row instead of duplicates.
            db.TableName = "StudentsShahrieSummary";
            db.Condition = "(StudentID=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            db.Delete();

            db.ResetDB();
            // newId is fetched from GetProperID only when the caller has none.
            // ReStoreShahrieSummary starts it at -1 and increments it after each call. If the
            // first fetch returns 50, students are inserted as 50, 51, 52 without another lookup.
            if (newId <= 0)
                newId = db.GetProperID("ID");
            db.AddFieldValue("ID", newId);
            db.AddFieldValue("StudentID", StudentId);
            db.AddFieldValue("EduYearId", EduYearId);
            db.AddFieldValue("ShahrieSabet", ShahrieSabet);
            db.AddFieldValue("OtherShahrie", Other);
            db.AddFieldValue("Doreh", Doreh);
            db.AddFieldValue("Rebate", Rebate);
            db.Insert();
        }
        /// <summary>
        /// Recomputes the summaries of every student enrolled in a year, with a progress window. A
        /// positive LevelId also narrows by Degree and FieldId together. A positive SchoolId
        /// narrows by school. The connection is opened with KeepConnection so the per-student
        /// queries share it.
        /// </summary>
        public void ReStoreShahrieSummary(long SchoolId,long LevelId,long FieldId,long Degree,long EduYearId)
        {
            frmProgress p = frmProgress.ShowProgress(2, "در حال باز سازي شهريه دانش آموزان...");
            string SelectSql = "SELECT StudentId FROM StudentFiscalYears  " +
               " WHERE (EduYearId=" + EduYearId+") ";
            if(LevelId>0)
            {
                SelectSql += " AND (LevelId = " + LevelId + ") ";
                SelectSql += " AND (Degree = " + Degree + ") ";
                SelectSql += " AND (FieldId = " + FieldId + ") ";
            }
            if (SchoolId > 0)
                SelectSql += " AND (SchoolId = " + SchoolId + ") ";
             
               
            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            db.SelectSql = SelectSql;
            DataTable dt = db.LoadRecords();
            // With no students, the progress window is closed and the connection released before
            // returning, as the normal path does at the end.
            if (db.IsEmptyTable(dt))
            {
                p.Close();
                db.DisConnect();
                return;
            }
            
            p.progressBar1.Maximum = dt.Rows.Count;
            db.KeepConnection = true;
            db.TableName = "StudentFiscalYears";
            long newId = -1;
            foreach (DataRow row in dt.Rows)
            {
                // The bar's Maximum is the student count, so one Increase per student fills it
                // exactly.
                p.Increase();
                SetStudentShahrieSummary(db, Convert.ToInt64(row["StudentId"].ToString()), EduYearId, ref newId);
                // newId is advanced after each insert so the next student gets the following id
                // without another GetProperID call.
                newId++;
            }
            db.DisConnect();
            p.Close();
            return;
        }
        /// <summary>
        /// Follows the same steps as SetStudentShahrieSummary: the same four sums, the same
        /// delete-then-insert, and the same newId rule.
        /// </summary>
        public void AddStudentDocSummary(DBAccess db, long StudentId, long EduYearId, ref long newId)
        {
            db.ResetDB();
            long ShahrieSabet = 0;
            long Other = 0;
            long Doreh = 0;
            long Rebate = 0;
            db.SelectSql = "SELECT * FROM  StudentFiscalYears  WHERE (StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["ShahrieForLevel"] != null)
                {
                    if (!row["ShahrieForLevel"].ToString().Equals(""))
                        ShahrieSabet = Convert.ToInt64(row["ShahrieForLevel"].ToString());
                }
            }
            db.ResetDB();
            db.SelectSql = "SELECT SUM(Amount) AS Amount FROM StudentOtherShahrie  WHERE (StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["Amount"] != null)
                {
                    if (!row["Amount"].ToString().Equals(""))
                        Other = Convert.ToInt64(row["Amount"].ToString());
                }
            }
            db.ResetDB();
            db.SelectSql = "SELECT SUM(Amount) AS Amount,SUM(Rebate) AS Rebate FROM Doreh INNER JOIN DorehStudents ON Doreh.ID = DorehStudents.DorehId " +
                " WHERE (StudentId=" + StudentId + ")AND(FiscalYearId=" + EduYearId + ")";


            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["Amount"] != null)
                {
                    if (!row["Amount"].ToString().Equals(""))
                        Doreh = Convert.ToInt64(row["Amount"].ToString());
                }
                if (row["Rebate"] != null)
                {
                    if (!row["Rebate"].ToString().Equals(""))
                        Rebate = Convert.ToInt64(row["Rebate"].ToString());
                }
            }
            db.ResetDB();
            db.SelectSql = "SELECT SUM(Amount) AS Amount FROM StudentRebates  WHERE (StudentId=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["Amount"] != null)
                {
                    if (!row["Amount"].ToString().Equals(""))
                        Rebate += Convert.ToInt64(row["Amount"].ToString());
                }
            }
            db.TableName = "StudentsShahrieSummary";
            db.Condition = "(StudentID=" + StudentId + ")AND(EduYearId=" + EduYearId + ")";
            db.Delete();

            db.ResetDB();
            if (newId <= 0)
                newId = db.GetProperID("ID");
            db.AddFieldValue("ID", newId);
            db.AddFieldValue("StudentID", StudentId);
            db.AddFieldValue("EduYearId", EduYearId);
            db.AddFieldValue("ShahrieSabet", ShahrieSabet);
            db.AddFieldValue("OtherShahrie", Other);
            db.AddFieldValue("Doreh", Doreh);
            db.AddFieldValue("Rebate", Rebate);
            db.Insert();
        }
        /// <summary>
        /// Finds the opening document of the earliest fiscal year that has any documents. All five
        /// outputs are preset to -1 or empty, and they stay that way unless exactly one document of
        /// the first-document type exists in that year. GetStudentBill tests FirstDocId &gt; 0
        /// before using them.
        /// </summary>
        public void SetFirstDocDetailForStudentBill(DBAccess db, ref long FirstFiscalYearId, ref long FirstDocId, ref long FirstDocNo, ref long FirstDocDate, ref string FirstDocTitle)
        {
            FirstFiscalYearId = -1;
            FirstDocId = -1;
            FirstDocNo = -1;
            FirstDocDate = -1;
            FirstDocTitle = "";

            db.ResetDB();
            db.TableName = "FiscalYear";
            // Years are walked in StartDate order, so the first year with any documents is the
            // earliest one.
            db.OrderBy = "StartDate";
            DataTable dt = db.LoadRecords();
            foreach (DataRow row in dt.Rows)
            {
                long FiscalYearRowId = 0;
                long.TryParse(row["ID"].ToString(), out FiscalYearRowId);
                db.ResetDB();
                db.TableName = "Docs";
                db.Condition = "(FiscalYearID=" + FiscalYearRowId + ")";
                if (db.GetCount() > 0)
                {
                    db.ResetDB();
                    db.TableName = "Docs";
                    db.Condition = "(FiscalYearID=" + FiscalYearRowId + ")AND(DocType=" + DBAccess.NN + "'" + evlara.forms.frmCreateDocWizard_DocType.FirstDocType + "')";
                    if (db.GetCount() == 1)
                    {
                        FirstFiscalYearId = Convert.ToInt64(row["ID"].ToString());
                        // The values are read through the TableName and Condition just used for
                        // the count, which match that single opening document.
                        FirstDocId = db.GetValueAsLong("docID");
                        FirstDocNo = db.GetValueAsLong("DocNo");
                        FirstDocDate = db.GetValueAsLong("IssueDate");
                        FirstDocTitle = db.GetValueAsString("Title");
                    }
                    // The loop stops at the first year with any documents, even when that year has
                    // no single opening document. Later years are never searched.
                    break;
                }
            }
        }
        /// <summary>
        /// Appends one summary row holding the balances carried in from before the shown years. The
        /// larger side sets Remain and State. Equal sides give Remain 0 and an empty State.
        /// EduYearId is "0", so the sort in GetStudentBill keeps the row ahead of every real year.
        /// </summary>
        private void AddOldDataToBill(ref DataTable dt,long debt,long cred)
        {
           DataRow Newrow = dt.NewRow();
            Newrow["DocNo"] = 0;
            Newrow["IssueDate"] = 0;
            Newrow["DocTitle"] = "مانده های قبلی";
            Newrow["Debtor"] = debt;
            Newrow["Creditor"] = cred;
            if (debt > cred)
            {
                Newrow["Remain"] = debt - cred;
                Newrow["State"] = "بدهکار";
            }
            else if (cred > debt)
            {
                Newrow["Remain"] = cred - debt;
                Newrow["State"] = "بستانکار";
            }
            else if (cred == debt)
            {
                Newrow["Remain"] = 0;
                Newrow["State"] = "";
            }
            Newrow["EduYearId"] = "0";
            Newrow["EduYearTitle"] = "";
            dt.Rows.Add(Newrow);

        }
        /// <summary>
        /// Builds the full statement table. It takes the opening-document rows first, then for each
        /// year in a fixed range it takes fixed tuition, extra tuition, rebates, courses, payments,
        /// installments, cheques, withdrawal and refunds. The rows are then sorted by year and
        /// date, a total row is appended, and the EduYear labels are filled in. TotalDebtor and
        /// TotalCreditor run across every counted entry, hidden or shown.
        /// </summary>
        public DataTable GetStudentBill(DBAccess db, long StudentId, bool AddUnPassCheque, bool AddZemanatiCheque, ref long PreYearDebtorAmount,
            ref long PreYearCreditorAmount, ref long ShahrieAmount, ref long RebateAmount, ref long PaymentAmount, ref long ReturnBackAmount, ref long RemoveAmount, 
            long FirstFiscalYearId, long FirstDocId, long FirstDocNo, long FirstDocDate, string FirstDocTitle, bool AddOldData, int StartEdu, int EndEdu)
        {
            // Without a StartEdu, old data is always included. The year filter below then shows
            // every year.
            if (StartEdu <= 0) AddOldData = true;
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "ID=" + StudentId;
               
            // The three account ids are read from the student's own record. They select which
            // lines of the opening document belong to this student.
            long DebtorAccountId = db.GetValueAsLong("DebtorAccountId");
            long CreditorAccountId = db.GetValueAsLong("CreditorAccountId");
            long BastankaranAccountId = db.GetValueAsLong("BastankaranAccountId");
            DataTable dt;
            DataTable rTable = new DataTable();
            rTable.Columns.Add("EduYear");
            rTable.Columns.Add("DocNo");
            rTable.Columns.Add("IssueDate",typeof(long));
            rTable.Columns.Add("DocTitle");
            rTable.Columns.Add("Debtor",typeof(long));
            rTable.Columns.Add("Creditor",typeof(long));
            rTable.Columns.Add("Remain",typeof(long));
            rTable.Columns.Add("State");
            rTable.Columns.Add("EduYearId");
            rTable.Columns.Add("EduYearTitle");
            DataRow row;
            long TotalDebtor = 0;
            long TotalCreditor = 0;
            string Condition = "";

            // Each line of the opening document on one of the student's accounts adds to the
            // running totals. PreYearDebtorAmount and PreYearCreditorAmount are assigned, not
            // summed, so they end up holding the last matching line. The lines are shown only when
            // StartEdu <= 0; otherwise they reach the statement through the summary row added at
            // StartEdu.
            if ((FirstDocId > 0)&&(AddOldData))
            {
                #region First Doc Account
                db.ResetDB();
                db.TableName = "DocRows";
                db.Condition = "(DocID=" + FirstDocId + ")" +
                    "AND((AccountID=" + DebtorAccountId + ")OR(AccountID=" + CreditorAccountId + ")OR(AccountID=" + BastankaranAccountId + "))";
                dt = db.LoadRecords();
                foreach (DataRow lRow in dt.Rows)
                {
                    long D = Convert.ToInt64(lRow["Debtor"].ToString());
                    long C = Convert.ToInt64(lRow["Creditor"].ToString());
                    TotalDebtor += D;
                    TotalCreditor += C;
                    PreYearDebtorAmount = D;
                    PreYearCreditorAmount = C;
                    row = rTable.NewRow();
                    row["DocNo"] = FirstDocNo;
                    row["IssueDate"] = FirstDocDate;
                    row["DocTitle"] = FirstDocTitle;
                    row["Debtor"] = D;
                    row["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        row["Remain"] = TotalDebtor - TotalCreditor;
                        row["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        row["Remain"] = TotalCreditor - TotalDebtor;
                        row["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        row["Remain"] = 0;
                        row["State"] = "";
                    }
                    row["EduYearId"] = "0";
                    row["EduYearTitle"] = "";
                    row["EduYear"] = "";
                    if (StartEdu <= 0)
                    {
                        rTable.Rows.Add(row);
                    }
                    
                }
                #endregion
            }
            // Walks EduYearId values 1391 to 1399; years outside this range are never read.
            for (int i=1391;i<1400;i++)
            {
                bool IsEnabled = false;
                bool IsAdded = false;
                // IsEnabled decides whether a year's amounts count at all, and IsAdded decides
                // whether its rows are shown. With AddOldData, StartEdu 1394 and EndEdu 1396,
                // years 1391–1393 count but stay hidden, 1394–1396 are shown, and 1397–1399 are
                // skipped. Without AddOldData, only StartEdu through EndEdu count (EndEdu <= 0
                // means no upper bound).
                if (AddOldData)
                {
                    if (EndEdu > 0)
                    {
                        if (i > EndEdu)
                        {
                            IsEnabled = false;
                            IsAdded = false;
                        }
                        else if (i < StartEdu)
                        {
                            IsEnabled = true;
                            IsAdded = false;
                        }
                        else
                        {
                            IsEnabled = true;
                            IsAdded = true;
                        }
                    }
                    else if (i < StartEdu)
                    {
                        IsEnabled = true;
                        IsAdded = false;
                    }
                    else
                    {
                        IsEnabled = true;
                        IsAdded = true;
                    }
                }
                else
                {
                    if (i < StartEdu)
                    {
                        IsEnabled = false;
                        IsAdded = false;
                    }
                    else if ((i > EndEdu) && (EndEdu > 0))
                    {
                        IsEnabled = false;
                        IsAdded = false;
                    }
                    else
                    {
                        IsEnabled = true;
                        IsAdded = true;
                    }
                }
                // Hidden-but-enabled years still add to the ref totals such as ShahrieAmount and
                // PaymentAmount, not only to the running balance.
                if (!IsEnabled) continue;
                if (StartEdu > 0)
                {
                    if (StartEdu==i)
                    { 
                        if (AddOldData)
                        {
                            // At the first shown year, if nothing has been shown yet but earlier
                            // amounts exist, one summary row carries those totals. Every later
                            // Remain then continues from the opening document plus the hidden
                            // years.
                            if ((rTable.Rows.Count == 0) && ((TotalDebtor > 0) || (TotalCreditor > 0)))
                            {
                                AddOldDataToBill(ref rTable, TotalDebtor, TotalCreditor);
                            }
                        }
                    }
                }
                string EduYearTitle = STYear.GetEduYearTitle(i);
                // For year 1395 the window is 13950701 to 13960631. It is used only for the
                // payment and cheque queries; the other sources are matched by their year column.
                long FiscalStartDate = Convert.ToInt64(i.ToString() + "0701");
                long FiscalEndDate = Convert.ToInt64(Convert.ToString(i+1) + "0631");
                db.ResetDB();
                Condition = "(StudentId=" + StudentId + ")";
                Condition += "AND(EduYearId=" + i + ")";
                string SelectSql = "SELECT * FROM  StudentFiscalYears  WHERE " + Condition;
                db.SelectSql = SelectSql;
                dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    long ShahrieForLevel = 0;
                    long HiddenAmount = 0;
                    DataRow ldRow = dt.Rows[0];
                    if (ldRow["ShahrieForLevel"] != null)
                    {
                        if (!ldRow["ShahrieForLevel"].ToString().Equals(""))
                            ShahrieForLevel = Convert.ToInt64(ldRow["ShahrieForLevel"].ToString());
                    }
                    if (ldRow["HiddenAmount"] != null)
                    {
                        if (!ldRow["HiddenAmount"].ToString().Equals(""))
                        {
                            HiddenAmount = Convert.ToInt64(ldRow["HiddenAmount"].ToString());
                        }
                    }


                    // Fixed tuition and HiddenAmount are booked together as one debit row. For
                    // example, 8,000,000 plus 500,000 gives a single 8,500,000 row. Nothing is
                    // added when their sum is 0.
                    if ((ShahrieForLevel + HiddenAmount) > 0)
                    {
                        long D = ShahrieForLevel + HiddenAmount;
                        long C = 0;
                        TotalDebtor += D;
                        TotalCreditor += C;
                        ShahrieAmount += D;
                        row = rTable.NewRow();
                        row["DocNo"] = 0;
                        row["IssueDate"] = 0;
                        row["DocTitle"] = "شهریه ثابت";
                        row["Debtor"] = D;
                        row["Creditor"] = C;
                        if (TotalDebtor > TotalCreditor)
                        {
                            row["Remain"] = TotalDebtor - TotalCreditor;
                            row["State"] = "بدهکار";
                        }
                        else if (TotalCreditor > TotalDebtor)
                        {
                            row["Remain"] = TotalCreditor - TotalDebtor;
                            row["State"] = "بستانکار";
                        }
                        else if (TotalCreditor == TotalDebtor)
                        {
                            row["Remain"] = 0;
                            row["State"] = "";
                        }
                        row["EduYearId"] = i;
                        row["EduYearTitle"] = EduYearTitle;
                        if (IsAdded)
                        {
                            rTable.Rows.Add(row);
                        }
                    }

                }
                // Each extra-tuition item becomes its own debit row, titled from OtherShahrie
                // through the join.
                db.ResetDB();
                db.SelectSql = "SELECT StudentOtherShahrie.*, OtherShahrie.Title, OtherShahrie.AccountId " +
                    " FROM StudentOtherShahrie INNER JOIN OtherShahrie ON OtherShahrie.ID=StudentOtherShahrie.OtherShahrieId ";
                Condition = "(StudentId=" + StudentId + ")";
                Condition += "AND(EduYearId=" + i + ")";
                db.Condition = Condition;
                dt = db.LoadRecords();
                foreach (DataRow ldRow in dt.Rows)
                {
                    long D = Convert.ToInt64(ldRow["Amount"].ToString());
                    long C = 0;
                    TotalDebtor += D;
                    TotalCreditor += C;
                    ShahrieAmount += D;
                    row = rTable.NewRow();
                    row["DocNo"] = 0;
                    row["IssueDate"] = 0;
                    row["DocTitle"] = ldRow["Title"].ToString();
                    row["Debtor"] = D;
                    row["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        row["Remain"] = TotalDebtor - TotalCreditor;
                        row["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        row["Remain"] = TotalCreditor - TotalDebtor;
                        row["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        row["Remain"] = 0;
                        row["State"] = "";
                    }
                    row["EduYearId"] = i;
                    row["EduYearTitle"] = EduYearTitle;
                    if (IsAdded)
                    {
                        rTable.Rows.Add(row);
                    }
                }

                #region StudentRebate
                // Each rebate becomes a credit row with its Rebates title, and it adds to
                // RebateAmount.
                db.ResetDB();
                db.SelectSql = "SELECT StudentRebates.RebateId, StudentRebates.Amount, StudentRebates.EduYearId, Rebates.Title " +
                    " FROM Rebates INNER JOIN StudentRebates ON Rebates.ID = StudentRebates.RebateId ";
                Condition = "(StudentRebates.StudentId=" + StudentId + ")";
                db.Condition = Condition;
                db.Condition += "AND(EduYearId="+i+")";
                dt = db.LoadRecords();
                foreach(DataRow ldRow in dt.Rows)
                {
                    long D = 0;
                    long C = Convert.ToInt64(ldRow["Amount"].ToString());
                    TotalDebtor += D;
                    TotalCreditor += C;
                    RebateAmount += C;
                    row = rTable.NewRow();
                    row["DocNo"] = 0;
                    row["IssueDate"] = 0;
                    row["DocTitle"] = ldRow["Title"].ToString();
                    row["Debtor"] = D;
                    row["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        row["Remain"] = TotalDebtor - TotalCreditor;
                        row["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        row["Remain"] = TotalCreditor - TotalDebtor;
                        row["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        row["Remain"] = 0;
                        row["State"] = "";
                    }
                    row["EduYearId"] = i;
                    row["EduYearTitle"] = EduYearTitle;
                    if (IsAdded)
                    {
                        rTable.Rows.Add(row);
                    }
                }
                
                #endregion

                #region DorehTakhif
                // Each course enrolment yields a debit row for its Amount. When the enrolment's
                // Rebate is positive, a second credit row follows, titled with the discount
                // prefix.
                db.ResetDB();
                db.SelectSql = "SELECT     Doreh.ID, Doreh.FiscalYearId, DorehStudents.Amount, DorehStudents.StudentId, DorehStudents.Rebate, Doreh.Comment, DorehTypes.Title " +
                    " FROM         (Doreh INNER JOIN                        DorehStudents ON Doreh.ID = DorehStudents.DorehId) INNER JOIN                        DorehTypes ON Doreh.DorehTypeId = DorehTypes.ID ";
                Condition = "(StudentId=" + StudentId + ")";
                Condition += "AND(FiscalYearId=" + i + ")";
                db.Condition = Condition;
                dt = db.LoadRecords();
                foreach (DataRow ldRow in dt.Rows)
                {
                    long D = Convert.ToInt64(ldRow["Amount"].ToString());
                    long C = 0;
                    TotalDebtor += D;
                    TotalCreditor += C;
                    ShahrieAmount += D;
                    row = rTable.NewRow();
                    row["DocNo"] = 0;
                    row["IssueDate"] = 0;
                    row["DocTitle"] = ldRow["Title"].ToString();
                    row["Debtor"] = D;
                    row["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        row["Remain"] = TotalDebtor - TotalCreditor;
                        row["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        row["Remain"] = TotalCreditor - TotalDebtor;
                        row["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        row["Remain"] = 0;
                        row["State"] = "";
                    }
                    row["EduYearId"] = i;
                    row["EduYearTitle"] = EduYearTitle;
                    if (IsAdded)
                    {
                        rTable.Rows.Add(row);
                    }

                    C = Convert.ToInt64(ldRow["Rebate"].ToString());
                    if (C > 0)
                    {
                        D = 0;
                        TotalDebtor += D;
                        TotalCreditor += C;
                        RebateAmount += C;
                        row = rTable.NewRow();
                        row["DocNo"] = 0;
                        row["IssueDate"] = 0;
                        row["DocTitle"] = "تخفيف " + ldRow["Title"].ToString();
                        row["Debtor"] = D;
                        row["Creditor"] = C;
                        if (TotalDebtor > TotalCreditor)
                        {
                            row["Remain"] = TotalDebtor - TotalCreditor;
                            row["State"] = "بدهکار";
                        }
                        else if (TotalCreditor > TotalDebtor)
                        {
                            row["Remain"] = TotalCreditor - TotalDebtor;
                            row["State"] = "بستانکار";
                        }
                        else if (TotalCreditor == TotalDebtor)
                        {
                            row["Remain"] = 0;
                            row["State"] = "";
                        }
                        row["EduYearId"] = i;
                        row["EduYearTitle"] = EduYearTitle;
                        if (IsAdded)
                        {
                            rTable.Rows.Add(row);
                        }
                    }

                }
                #endregion

                #region Payment
                // Plain payments are taken by PayDate within this year's window, not by a year
                // column. A payment counts in the year whose window contains its date.
                db.ResetDB();
                db.SelectSql = "SELECT StudentPayments.*  FROM StudentPayments ";
                db.Condition = "(StudentId=" + StudentId + ") AND(PayDate>=" + FiscalStartDate + ")AND(PayDate<=" + FiscalEndDate + ")";
                dt = db.LoadRecords();
                foreach(DataRow ldRow in dt.Rows)
                {
                    long D = 0;
                    long C = Convert.ToInt64(ldRow["Amount"].ToString());
                    TotalDebtor += D;
                    TotalCreditor += C;
                    PaymentAmount += C;
                    row = rTable.NewRow();
                    row["DocNo"] = 0;
                    row["IssueDate"] = Convert.ToInt64(ldRow["PayDate"].ToString());
                    row["DocTitle"] = "پرداخت نقدی " + ldRow["FishNo"].ToString() + " " + ldRow["Comment"].ToString();
                    row["Debtor"] = D;
                    row["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        row["Remain"] = TotalDebtor - TotalCreditor;
                        row["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        row["Remain"] = TotalCreditor - TotalDebtor;
                        row["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        row["Remain"] = 0;
                        row["State"] = "";
                    }
                    row["EduYearId"] = i;
                    row["EduYearTitle"] = EduYearTitle;
                    if (IsAdded)
                    {
                        rTable.Rows.Add(row);
                    }
                }
                // Installments are matched by their own EduYearId and must be paid (PayDate > 0);
                // their dates are not checked against the window.
                db.ResetDB();
                db.SelectSql = "SELECT StudentShahrieAghsat.* FROM StudentShahrieAghsat ";
                db.Condition = "(StudentId=" + StudentId + ") AND(EduYearId=" + i + ")AND (PayDate>0)";
                dt = db.LoadRecords();
                foreach (DataRow ldRow in dt.Rows)
                {
                    long D = 0;
                    long C = Convert.ToInt64(ldRow["Amount"].ToString());
                    TotalDebtor += D;
                    TotalCreditor += C;
                    PaymentAmount += C;
                    row = rTable.NewRow();
                    row["DocNo"] = 0;
                    row["IssueDate"] = Convert.ToInt64(ldRow["PayDate"].ToString());
                    row["DocTitle"] = "پرداخت قسط " + ldRow["FishNo"].ToString();
                    row["Debtor"] = D;
                    row["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        row["Remain"] = TotalDebtor - TotalCreditor;
                        row["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        row["Remain"] = TotalCreditor - TotalDebtor;
                        row["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        row["Remain"] = 0;
                        row["State"] = "";
                    }
                    row["EduYearId"] = i;
                    row["EduYearTitle"] = EduYearTitle;
                    if (IsAdded)
                    {
                        rTable.Rows.Add(row);
                    }
                }

                #endregion

                #region StudentCheques

                // The cheque filter applies each of the two options on its own. Unpassed cheques
                // are dropped by PassDate>0 and guarantee cheques by IsZemanati=0.
                Condition = "(StudentId=" + StudentId + ")";
                if (!AddUnPassCheque)
                {
                    Condition += "AND(PassDate>0)";
                }
                if (!AddZemanatiCheque)
                {
                    Condition += "AND(IsZemanati=0)";
                }
                // Cheques are assigned to the year whose window contains their ChequeDate, and
                // each row is dated by that same ChequeDate.
                Condition += "AND(ChequeDate>=" + FiscalStartDate + ")AND(ChequeDate<=" + FiscalEndDate + ")";
                
                db.ResetDB();
                db.SelectSql = "SELECT StudentCheques.* FROM StudentCheques ";
               
                db.Condition = Condition;
                dt = db.LoadRecords();
                foreach(DataRow ldRow in dt.Rows)
                {
                    long TakeDate=0;
                    // Each optional date stays 0 when its cell is empty. A 0 then means the event
                    // has not happened: not passed, not returned, not bounced.
                    if (ldRow["TakeDate"] != null) if (!ldRow["TakeDate"].ToString().Equals("")) TakeDate = Convert.ToInt64(ldRow["TakeDate"].ToString());
                    long PassDate=0;
                    if (ldRow["PassDate"] != null) if (!ldRow["PassDate"].ToString().Equals("")) PassDate = Convert.ToInt64(ldRow["PassDate"].ToString());
                    long ChequeDate = 0;
                    if (ldRow["ChequeDate"] != null) if (!ldRow["ChequeDate"].ToString().Equals("")) ChequeDate = Convert.ToInt64(ldRow["ChequeDate"].ToString());
                    long ReturnBackDate = 0;
                    if (ldRow["ReturnBackDate"] != null) if (!ldRow["ReturnBackDate"].ToString().Equals("")) ReturnBackDate = Convert.ToInt64(ldRow["ReturnBackDate"].ToString());
                    long NotPassDate = 0;
                    if (ldRow["NotPassDate"] != null) if (!ldRow["NotPassDate"].ToString().Equals("")) NotPassDate = Convert.ToInt64(ldRow["NotPassDate"].ToString());
                    long D = 0;
                    long C = Convert.ToInt64(ldRow["Amount"].ToString());
                    TotalDebtor += D;
                    TotalCreditor += C;
                    PaymentAmount += C;
                    row = rTable.NewRow();
                    row["DocNo"] = 0;
                    row["IssueDate"] = ChequeDate;
                    // The title lists the serial with the take, cheque and pass dates as raw
                    // yyyymmdd numbers; an unpassed cheque shows 0 for its pass date.
                    row["DocTitle"] = "چک " + ldRow["SerialNo"].ToString() +
                        "-ت تحويل" + TakeDate + "-ت چک" + ChequeDate + "-ت وصول" + PassDate;
                    row["Debtor"] = D;
                    row["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        row["Remain"] = TotalDebtor - TotalCreditor;
                        row["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        row["Remain"] = TotalCreditor - TotalDebtor;
                        row["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        row["Remain"] = 0;
                        row["State"] = "";
                    }
                    row["EduYearId"] = i;
                    row["EduYearTitle"] = EduYearTitle;
                    if (IsAdded)
                    {
                        rTable.Rows.Add(row);
                    }
                    // A returned cheque adds a debit of the full amount, which cancels its credit
                    // in the running balance. PaymentAmount is not reduced, since only C (0) is
                    // added to it.
                    if (ReturnBackDate > 0)
                    {
                         D = Convert.ToInt64(ldRow["Amount"].ToString());
                         C = 0;
                        TotalDebtor += D;
                        TotalCreditor += C;
                        PaymentAmount += C;
                        row = rTable.NewRow();
                        row["DocNo"] = 0;
                        row["IssueDate"] = ReturnBackDate;
                        row["DocTitle"] = "استرداد چک " + ldRow["SerialNo"].ToString();
                        row["Debtor"] = D;
                        row["Creditor"] = C;
                        if (TotalDebtor > TotalCreditor)
                        {
                            row["Remain"] = TotalDebtor - TotalCreditor;
                            row["State"] = "بدهکار";
                        }
                        else if (TotalCreditor > TotalDebtor)
                        {
                            row["Remain"] = TotalCreditor - TotalDebtor;
                            row["State"] = "بستانکار";
                        }
                        else if (TotalCreditor == TotalDebtor)
                        {
                            row["Remain"] = 0;
                            row["State"] = "";
                        }
                        row["EduYearId"] = i;
                        row["EduYearTitle"] = EduYearTitle;
                        if (IsAdded)
                        {
                            rTable.Rows.Add(row);
                        }
                    }
                    if (NotPassDate > 0)
                    {
                        D = Convert.ToInt64(ldRow["Amount"].ToString());
                        C = 0;
                        TotalDebtor += D;
                        TotalCreditor += C;
                        PaymentAmount += C;
                        row = rTable.NewRow();
                        row["DocNo"] = 0;
                        row["IssueDate"] = NotPassDate;
                        row["DocTitle"] = "برگشت چک " + ldRow["SerialNo"].ToString();
                        row["Debtor"] = D;
                        row["Creditor"] = C;
                        if (TotalDebtor > TotalCreditor)
                        {
                            row["Remain"] = TotalDebtor - TotalCreditor;
                            row["State"] = "بدهکار";
                        }
                        else if (TotalCreditor > TotalDebtor)
                        {
                            row["Remain"] = TotalCreditor - TotalDebtor;
                            row["State"] = "بستانکار";
                        }
                        else if (TotalCreditor == TotalDebtor)
                        {
                            row["Remain"] = 0;
                            row["State"] = "";
                        }
                        row["EduYearId"] = i;
                        row["EduYearTitle"] = EduYearTitle;
                        if (IsAdded)
                        {
                            rTable.Rows.Add(row);
                        }
                    }
                }
                #endregion

                #region DellStudentEdu

                
                // A withdrawal record becomes one credit of ShahrieAmount minus RebateAmount minus
                // DaramadAmount, dated CancelDate. Only the first row for the year is used, as in
                // GetStudentRemoveShahrieAmount.
                db.ResetDB();
                db.SelectSql = "SELECT * FROM StudentCancelEdu ";
                db.Condition = "(StudentId=" + StudentId + ")AND(EduYearId=" + i + ")";
                dt = db.LoadRecords();
                bool DeleteInserted=false;
                if (!db.IsEmptyTable(dt))
                {
                    DeleteInserted = true;
                    row = dt.Rows[0];
                    long D = 0;
                    long C = Convert.ToInt64(row["ShahrieAmount"].ToString()) - Convert.ToInt64(row["RebateAmount"].ToString()) - Convert.ToInt64(row["DaramadAmount"].ToString()); ;
                    TotalDebtor += D;
                    TotalCreditor += C;
                    RemoveAmount += C;
                    DataRow ndr = rTable.NewRow();
                    ndr["DocNo"] = 0;
                    ndr["IssueDate"] = Convert.ToInt64(row["CancelDate"].ToString());
                    ndr["DocTitle"] = "برگشت شهریه بابت انصراف از تحصیل";
                    ndr["Debtor"] = D;
                    ndr["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        ndr["Remain"] = TotalDebtor - TotalCreditor;
                        ndr["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        ndr["Remain"] = TotalCreditor - TotalDebtor;
                        ndr["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        ndr["Remain"] = 0;
                        ndr["State"] = "";
                    }
                    ndr["EduYearId"] = i;
                    ndr["EduYearTitle"] = EduYearTitle;
                    if (IsAdded)
                    {
                        rTable.Rows.Add(ndr);
                    }
                }
                #endregion
                #region ReturnBack
                // All refund rows of the year are collapsed into one debit of their summed Amount.
                // For example, refunds of 2000 and 1000 give one 3000 row. mMaxDate holds the
                // PayDate of the last row read, and that becomes the row's date.
                bool ReturnBackInserted = false;
                db.ResetDB();
                db.SelectSql = "SELECT StudentShahrieReturnBack.*  FROM StudentShahrieReturnBack ";
                db.Condition = "(StudentId=" + StudentId + ")AND(EduYearId=" + i + ")";
                dt = db.LoadRecords();
                long mAllDebtor = 0;
                long mAllCreditor = 0;
                long mMaxDate = 0;
                foreach(DataRow ldRow in dt.Rows)
                {
                    long DocId2 = 0;
                    long DocId3 = 0;
                    if (ldRow["docId2"] != null) if (!ldRow["docId2"].ToString().Equals("")) DocId2 = Convert.ToInt64(ldRow["docId2"].ToString());
                    if (ldRow["docId3"] != null) if (!ldRow["docId3"].ToString().Equals("")) DocId3 = Convert.ToInt64(ldRow["docId3"].ToString());
                    mAllDebtor=mAllDebtor+Convert.ToInt64(ldRow["Amount"].ToString());
                    mAllCreditor=mAllCreditor+Convert.ToInt64(ldRow["DaramadAmount"].ToString());
                    mMaxDate = Convert.ToInt64(ldRow["PayDate"].ToString());
                }
                if (mAllDebtor > 0)
                {
                    long D = mAllDebtor;
                    long C = 0;
                    TotalDebtor += D;
                    TotalCreditor += C;
                    ReturnBackAmount += D;
                    row = rTable.NewRow();
                    row["DocNo"] = 0;
                    row["IssueDate"] = mMaxDate;
                    row["DocTitle"] = "برگشت شهریه";
                    row["Debtor"] = D;
                    row["Creditor"] = C;
                    if (TotalDebtor > TotalCreditor)
                    {
                        row["Remain"] = TotalDebtor - TotalCreditor;
                        row["State"] = "بدهکار";
                    }
                    else if (TotalCreditor > TotalDebtor)
                    {
                        row["Remain"] = TotalCreditor - TotalDebtor;
                        row["State"] = "بستانکار";
                    }
                    else if (TotalCreditor == TotalDebtor)
                    {
                        row["Remain"] = 0;
                        row["State"] = "";
                    }
                    row["EduYearId"] = i;
                    row["EduYearTitle"] = EduYearTitle;
                    if (IsAdded)
                    {
                        rTable.Rows.Add(row);
                    }
                }
                #endregion
            }
            #region SortingRTAble
            // Selection sort by EduYearId, then IssueDate within a year. Opening rows (year 0)
            // come first, and undated entries such as tuition (IssueDate 0) lead their year. Each
            // Remain was computed in insertion order and moves with its row, so it shows the
            // balance when that entry was generated, not its position after sorting.
            int min = 0;
            for (int i = 0; i < rTable.Rows.Count - 1; i++)
            {
                min = i;
                for (int j = i + 1; j < rTable.Rows.Count; j++)
                {
                    row = rTable.Rows[j];
                    if (Convert.ToInt64(rTable.Rows[j]["EduYearId"].ToString()) < Convert.ToInt64(rTable.Rows[min]["EduYearId"].ToString()))
                    {
                        min = j;
                    }
                    else if (Convert.ToInt64(rTable.Rows[j]["EduYearId"].ToString()) == Convert.ToInt64(rTable.Rows[min]["EduYearId"].ToString()))
                    {
                        if (Convert.ToInt64(rTable.Rows[j]["IssueDate"].ToString()) < Convert.ToInt64(rTable.Rows[min]["IssueDate"].ToString()))
                        {
                            min = j;
                        }

                    }

                }
                if (min != i)
                {
                    // firstRow is a detached scratch row: NewRow does not attach it to the table,
                    // so copying through it swaps two rows' values without adding a row.
                    DataRow firstRow = rTable.NewRow();
                    
                    foreach (DataColumn col in rTable.Columns)
                    {
                        firstRow[col.ColumnName] = rTable.Rows[min][col.ColumnName];
                        rTable.Rows[min][col.ColumnName] = rTable.Rows[i][col.ColumnName];
                        rTable.Rows[i][col.ColumnName] = firstRow[col.ColumnName];
                    }
                }
            }
            #endregion
           
            #region AddTotalRow to RTable
            // The total row is appended after sorting, so it always stays last. GetStudentBill_Old
            // reads the closing balance from that last row. Equal totals give Remain 0 with the
            // settled label.
            if ((TotalDebtor > 0)||(TotalCreditor>0))
            {
                row = rTable.NewRow();
                row["DocNo"] = 0;
                row["IssueDate"] = 0;
                row["DocTitle"] = "    جمع کل    ";
                row["Debtor"] = TotalDebtor;
                row["Creditor"] = TotalCreditor;
                if (TotalDebtor >  TotalCreditor)
                {
                    row["Remain"] = TotalDebtor -TotalCreditor;
                    row["State"] = "بدهکار";
                }
                else if (TotalCreditor > TotalDebtor)
                {
                    row["Remain"] = TotalCreditor - TotalDebtor;
                    row["State"] = "بستانکار";
                }
                else if (TotalCreditor == TotalDebtor)
                {
                    row["Remain"] = 0;
                    row["State"] = "تسویه";
                }
                row["EduYearId"] = "0";
                row["EduYearTitle"] = "";
                row["EduYear"] = "";
                rTable.Rows.Add(row);
            }
            #endregion 

            #region EduYear sortvalue
            // Rows with a four-digit positive EduYearId get a two-year label built from its last
            // two digits. For example, 1395 gives "95-96" and 1399 gives "99-100". The opening,
            // summary and total rows (year 0) keep an empty label.
            foreach (DataRow ldRow in rTable.Rows)
            {
                ldRow["EduYear"] = "";
                if (ldRow["EduYearId"] != null)
                    if (!ldRow["EduYearId"].ToString().Equals(""))
                        if (ldRow["EduYearId"].ToString().Length == 4)
                            if (Convert.ToInt64(ldRow["EduYearId"].ToString()) > 0)
                            {
                                int y = Convert.ToInt32(ldRow["EduYearId"].ToString().Substring(2));
                                ldRow["EduYear"] = y.ToString() + "-" + Convert.ToString(y + 1);
                            }
                            
            }
            #endregion 

            return rTable;
        }
        
    }

}
