/*
 * Holds one employee's totals for amount, Maliat, insurance, reductions and payment, with the
 * per-month EmployeeMonthMaliClass rows in detail.
 */
using System.Collections.Generic;

namespace StudentTeacherManagment
{
    public class EmployeeMaliClass
    {
        public long EmployeeId;
        public long Amount;
        public long Maliat;
        public long Insurance;
        public long Reduce;
        public long Payment;
        public long GhestPaymented = 0;
        public long VamRemain = 0;

        public List<EmployeeMonthMaliClass> detail;

    }
}
