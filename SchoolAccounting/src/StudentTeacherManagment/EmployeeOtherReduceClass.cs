/*
 * A titled deduction from an employee's pay for a given month, posted to AccountId.
 */
namespace StudentTeacherManagment
{
    public class EmployeeOtherReduceClass
    {
        public long EmployeeId;
        public long ID;
        public long AccountId;
        public long Amount;
        public string Title;
        public int MonthNo;
    }
}
