/*
 * Declares, as abstract members only, the voucher operations a concrete worker must supply. These
 * cover student debtor, rebate, payment, cheque and Shahrie return entries, and staff salary,
 * payment, insurance, loan and Doreh entries. The class holds no state and no logic. Callers work
 * through a reference of this type, so every signature, including each overload pair, must be
 * overridden. Most student operations take an EduYearId so the voucher lands in that year.
 */
using StudentTeacherManagment;

namespace common
{
    /// <summary>
    /// سندزن خودکار اسناد دانش آموزان و پرسنل؛ DocWorker آن را پیاده سازی می کند
    /// </summary>
    public abstract class SEDocWorker
    {
        public abstract long SearchCheque(long CurrentChequeId);
        public abstract long IssueCheque(long CurrentAmount);
        public abstract void DeleteDoc(long docId, bool DeleteFromRelated);
        public abstract int GetProperDocNo();
        /// <summary>
        /// SelectedId is passed by ref, so an implementation can read the starting id and write the
        /// chosen id back into the caller's variable.
        /// </summary>
        public abstract bool SelectAccount(ref long SelectedId, bool SaveLastAccount, FilterAccountTypes FilterType);
        /// <summary>
        /// Two overloads: one takes only the year, the other also takes the amount and both account
        /// ids from the caller.
        /// </summary>
        public abstract void CreateStudentDebtorDoc(int EduYearId);
        public abstract void CreateStudentDebtorDoc(int EduYearId, long Amount, long ShahrieAccountId, long StudentDebtorAccountId);
        public abstract void CreateStudentRebateDoc(int EduYearId);
        public abstract void CreateStudentRebateDoc(int EduYearId, long Amount, long StudentDebtorAccountId);
        /// <summary>
        /// Each student payment and cheque operation has a Way2 twin with identical parameters;
        /// both must be overridden.
        /// </summary>
        public abstract void CreateStudentPaymentDoc(long PayDate, bool IsPishPardakht, int AccountingType, long EduYearId);
        public abstract void CreateStudentPaymentWay2Doc(long PayDate, bool IsPishPardakht, int AccountingType, long EduYearId);
        /// <summary>
        /// Unlike the other Create members, the two Tahaghogh members take a prepared STDocClass
        /// and a document number and return a long.
        /// </summary>
        public abstract long CreateStudentPaymentTahaghoghDoc(STDocClass inDoc, int docNo);
        public abstract long CreateStudentPaymentTahaghoghWay2Doc(STDocClass inDoc, int docNo);
        public abstract void CreateStudentSpecificPaymentDoc(long PayDate, long EduYearId);
        public abstract void CreateStudentGhestPassedDoc(long GhestId, long EduYearId);
        public abstract void CreateStudentChequeDoc(long ChequeId, long IssueDate, bool IsPishPardakht, long EduYearId);
        public abstract void CreateStudentChequeWay2Doc(long ChequeId, long IssueDate, bool IsPishPardakht, long EduYearId);
        public abstract void CreateStudentChequePassedDoc(long ChequeId, long PassDate, long EduYearId);
        public abstract void CreateStudentChequeReturnBackDoc(long ChequeId, long EduYearId);
        /// <summary>
        /// The cheque Foroosh entry is the only student cheque member with no EduYearId parameter.
        /// </summary>
        public abstract void CreateStudentChequeForooshDoc(long ChequeId, long ForooshDate);
        public abstract void CreateStudentShahrieReturnBackDoc(long StudentShahrieReturnBackId, long EduYearId);
        public abstract void CreateStudentShahrieReturnBackDocDaramad(long StudentCancelEduId, long DaramadDate, long EduYearId);
        public abstract void CreateStudentShahrieReturnBackDocPayment(long StudentShahrieReturnBackId, long PayDate, long EduYearId);
        /// <summary>
        /// The employee members take either a month number with a date or the id of the row the
        /// voucher is built from.
        /// </summary>
        public abstract void CreateEmployeeSallarySetDoc(int MonthNo, long SetDate);
        public abstract void CreateEmployeePaymentDoc(long PaymentId);
        public abstract void CreateEmployeeSpecificPaymentDoc(long SpecificPaymentId);
        public abstract void CreateInsuranceVarizDoc(long VarizId);
        public abstract void CreateEmployeeSalaryPaymentDoc(long PaymentId);
        public abstract void CreateEmployeeVamDoc(long VamId);
        public abstract void CreateEmployeeGhestDoc(long GhestId);
        public abstract void CreateDorehCreateDoc(long DorehId, long EduYearId);
    }
}
