/*
 * Pairs an employee id with a paid amount, both held as long integers.
 */
namespace StudentTeacherManagment
{
    #region Accounting
    public class EmployeePaymentedGhest
    {
        public long EmployeeId;
        public long Amount;
    }
    #endregion
}
