/*
 * Holds one employee's figures for one month: amount, Eblagh price and hours, Maliat, both
 * insurance shares and reductions. It also keeps the payment flag and dates, the Vam and Ghest
 * amounts, the month's hours record, and lists of other payments, other reductions and recorded
 * payments.
 */
using System.Collections.Generic;

namespace StudentTeacherManagment
{
    public class EmployeeMonthMaliClass
    {
        public long EmployeeId;
        public int MonthNO;
        public long Amount;
        public long EblaghPricePerHour;
        public long HoursCount;
        public long Eblagh;

        public long Maliat;
        public long Insurance;
        public long SchoolInsurance;
        public long Reduce;

        public bool IsPaymented;
        public long SetDate ;
        /// <summary>
        /// PayDate and the Vam and Ghest amounts start at 0, while SetDate has no initializer.
        /// </summary>
        public long PayDate = 0;

        public long Payment;

        public long VamPaymented = 0;

        public long GhestAmount = 0;
        public long GhestPaymented = 0;

        public EmployeeHoursClass hours;
        public List<EmployeeOtherPaymentClass> OtherPayments;
        public List<EmployeeOtherReduceClass> OtherReduces;
        public List<EmployeeMonthPaymentedClass> Payments;
    }
}
