/*
 * An extra titled payment to an employee in a given month, posted to AccountId and tagged with an
 * OtherPaymentTypes value.
 */
namespace StudentTeacherManagment
{
    public class EmployeeOtherPaymentClass
    {
        public long EmployeeId;
        public long ID;
        public long AccountId;
        public long Amount;
        public string Title;
        public int MonthNo;
        public OtherPaymentTypes OtherPaymentType;
    }
}
