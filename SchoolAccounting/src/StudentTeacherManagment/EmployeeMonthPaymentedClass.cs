/*
 * One recorded payment to an employee for a month, identified by cheque serial or FishNo, from a
 * bank account, with its PaymentTypes kind.
 */
namespace StudentTeacherManagment
{
    public class EmployeeMonthPaymentedClass
    {
        public long ID;
        public long EmployeeId;
        public int MonthNo;
        public long PayDate = 0;
        public long ChequeSerial = 0;
        public string FishNo = "";

        public long Amount = 0;
        public long BankAccountId = 0;
        public PaymentTypes PayType;
        public string Comment;
    }
}
