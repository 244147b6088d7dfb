/*
 * Plain data holders for accounting documents. An STDocClass header carries ids, an issue date, a
 * total, a title, a type key and an attachment, and owns a list of STDocRowClass rows. Each row
 * posts debtor and creditor amounts against accounts, with optional FishClass entries that pair a
 * number with an amount. StudentDocTypes and EmployeeDocTypes hold static string pairs: one
 * DocType key and one DocTitle text per kind of document. AccountRemainClass pairs a debtor total
 * with a creditor total, and none of the types has behavior beyond field defaults and one
 * constructor.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
namespace StudentTeacherManagment
{
    /// <summary>
    /// Holds one debtor and one creditor amount together as long integers; both start at zero,
    /// because long fields default to zero without an initializer.
    /// </summary>
    public class AccountRemainClass
    {
        public long Debtor;
        public long Creditor;
    }
    public class STDocClass
    {
        /// <summary>
        /// MonthNo and the other numeric header fields all start at zero, whether or not they have
        /// an explicit initializer, such as OtherId and EduYearId.
        /// </summary>
        public int MonthNo = 0;
        public long OtherId;
        public long EduYearId;
        public long IssueDate = 0;
        public long Amount = 0;
        public string Title = "";
        public string DocType = "";
        /// <summary>
        /// Unlike STDocRowClass.FishNos, Rows has no initializer, so it is null on a new instance
        /// and must be assigned before rows are added or enumerated.
        /// </summary>
        public List<STDocRowClass> Rows;
        /// <summary>
        /// Attachment starts as an empty string rather than null, like Title and DocType.
        /// </summary>
        public string Attachment = "";
    }
    public class STDocRowClass
    {
        public long AccountId = 0;
        public long OtherAccountId = 0;
        public long PayDate;
        /// <summary>
        /// A row carries both a Debtor and a Creditor amount; nothing here checks that only one is
        /// set or that the rows add up to the header Amount.
        /// </summary>
        public long Debtor = 0;
        public long Creditor = 0;
        public long BankAccountId = 0;
        public long TankhahAccountId = 0;
        public long SandooghAccountId = 0;
        public long ChequeSerialNo = 0;
        public string FishNo = "";
        public long SchoolId = 0;
        /// <summary>
        /// Each row gets its own new empty list, so entries can be added straight away and the list
        /// is never shared between rows.
        /// </summary>
        public List<FishClass> FishNos = new List<FishClass>();
    }
    public class FishClass
    {
        public long Amount = 0;
        public string No = "";
        /// <summary>
        /// The parameters come as number first, amount second, which is the reverse of the field
        /// order above. There is no parameterless constructor, so every FishClass must be built
        /// with both values.
        /// </summary>
        public FishClass(string No, long Amount)
        {
            this.Amount = Amount;
            this.No = No;
        }
    }
    /// <summary>
    /// Each kind of student document is a pair of static fields: a DocType key in Latin letters and
    /// a DocTitle text.
    /// </summary>
    public class StudentDocTypes
    {
        public static string DocType_SaveStudentDebtor = "SaveStudentDebtor";
        public static string DocTitle_SaveStudentDebtor = "بابت ثبت شهريه دانش آموزان";
        public static string DocType_SaveStudentPayment = "SaveStudentPayment";
        public static string DocTitle_SaveStudentPayment = "بابت ثبت دريافتي ها از دانش آموزان";
        public static string DocType_SaveStudentPishPardakht = "SaveStudentPishPardakht";
        public static string DocTitle_SaveStudentPishPardakht = "بابت ثبت پيش دريافتي ها از دانش آموزان";
        public static string DocType_StudentPishPardakhtTahaghogh = "StudentPishPardakhtTahaghogh";
        public static string DocTitle_StudentPishPardakhtTahaghogh = "ثبت سند پرداخت بدهي دانش آموز از محل پيش دريافت";
        public static string DocType_StudentChequesPishPardakhtTahaghogh = "StudentChequesPishPardakhtTahaghogh";
        public static string DocTitle_StudentChequesPishPardakhtTahaghogh = "ثبت سند پرداخت بدهي دانش آموز از محل چکهاي پيش دريافت شده";
        public static string DocType_SaveStudentSpecificPayment = "SaveStudentSpecificPayment";
        public static string DocTitle_SaveStudentSpecificPayment = "بابت ثبت دريافتي ها ويژه از دانش آموزان";
        public static string DocType_SaveStudentRebate = "SaveStudentRebate";
        public static string DocTitle_SaveStudentRebate = "بابت ثبت تخفيف هاي دانش آموزان";
        public static string DocType_SaveStudentCheques = "SaveStudentCheques";
        public static string DocTitle_SaveStudentCheques = "بابت ثبت چک هاي دانش آموزان";
        public static string DocType_SaveStudentChequesPishPardakht = "SaveStudentChequesPishPardakht";
        /// <summary>
        /// This title is the same text as DocTitle_SaveStudentCheques, so only the DocType key
        /// tells those two kinds of document apart.
        /// </summary>
        public static string DocTitle_SaveStudentChequesPishPardakht = "بابت ثبت چک هاي دانش آموزان";
        public static string DocType_SaveStudentChequesPassed = "SaveStudentChequesPassed";
        public static string DocTitle_SaveStudentChequesPassed = "بابت ثبت چک هاي وصول شده دانش آموزان";
        public static string DocType_SaveStudentGhestPassed = "SaveStudentGhestPassed";
        public static string DocTitle_SaveStudentGhestPassed = "بابت ثبت وصول قسط شهريه دانش آموز";
        public static string DocType_SaveStudentChequesForoosh = "SaveStudentChequesForoosh";
        public static string DocTitle_SaveStudentChequesForoosh = "بابت ثبت فروش چک به بستانکاران";
        public static string DocType_SaveStudentChequesReturnBack = "SaveStudentChequesReturnBack";
        public static string DocTitle_SaveStudentChequesReturnBack= "بابت پس دادن چک به دانش آموزان";
        public static string DocType_SaveStudentDebtorEdit = "SaveStudentDebtorEdit";
        public static string DocTitle_SaveStudentDebtorEdit = "بابت اصلاح ثبت شهريه دانش آموزان";
        public static string DocType_SaveStudentRebateEdit = "SaveStudentRebateEdit";
        public static string DocTitle_SaveStudentRebateEdit = "بابت اصلاح ثبت تخفيف هاي دانش آموزان";
        public static string DocType_StudentShahrieReturnBack = "StudentShahrieReturnBack";
        public static string DocTitle_StudentShahrieReturnBack = "بابت برگشت شهريه دانش آموز";
        public static string DocType_StudentShahrieReturnBackDaramad = "StudentShahrieReturnBackDaramad";
        public static string DocTitle_StudentShahrieReturnBackDaramad = "بابت تسويه حساب و برگشت شهريه دانش آموز";
        public static string DocType_StudentShahrieReturnBackPayment = "StudentShahrieReturnBackPayment";
        public static string DocTitle_StudentShahrieReturnBackPayment = "بابت پرداخت شهريه برگشتي به دانش آموز";

    }
    /// <summary>
    /// Uses the same DocType key and DocTitle text pairing as StudentDocTypes, for employee
    /// documents and for DorehCreate.
    /// </summary>
    public class EmployeeDocTypes
    {
        public static string DocType_SaveEmployeeCreditor = "SaveEmployeeCreditor";
        public static string DocTitle_SaveEmployeeCreditor = "بابت ثبت حقوق پرسنل";
        public static string DocType_SaveEmployeeMaliat = "SaveEmployeeMaliat";
        public static string DocTitle_SaveEmployeeMaliat = "بابت ثبت ماليات بر درآمد پرسنل";
        public static string DocType_SaveEmployeeInsurance = "SaveEmployeeInsurance";
        public static string DocTitle_SaveEmployeeInsurance = "بابت ثبت بيمه پرسنل";
        public static string DocType_SaveSchoolInsurance = "SaveSchoolInsurance";
        public static string DocTitle_SaveSchoolInsurance = "بابت ثبت بيمه پرسنل سهم مدرسه";
        public static string DocType_SaveEmployeePayment = "SaveEmployeePayment";
        public static string DocTitle_SaveEmployeePayment = "بابت پرداخت موردي";
        public static string DocType_SaveEmployeeSpecificPayment = "SaveEmployeeSpecificPayment";
        public static string DocTitle_SaveEmployeeSpecificPayment = "بابت پرداخت ويژه";
        public static string DocType_SaveEmployeeVam = "SaveEmployeeVam";
        public static string DocTitle_SaveEmployeeVam = "بابت پرداخت وام";
        public static string DocType_SaveEmployeeVamGhest = "SaveEmployeeVamGhest";
        public static string DocTitle_SaveEmployeeVamGhest = "بابت پرداخت قسط";
        public static string DocType_SaveEmployeeInsurancePayment = "SaveEmployeeInsurancePayment";
        public static string DocTitle_SaveEmployeeInsurancePayment = "بابت پرداخت بيمه پرسنل";
        public static string DocType_SaveEmployeeSalary = "SaveEmployeeSalary";
        public static string DocTitle_SaveEmployeeSalary = "بابت پرداخت حقوق";
        public static string DocType_DorehCreate = "DorehCreate";
        /// <summary>
        /// The title text ends with a space, and an exact string comparison treats that space as
        /// part of the value.
        /// </summary>
        public static string DocTitle_DorehCreate = "بابت تشکيل دوره ";
    }
}
