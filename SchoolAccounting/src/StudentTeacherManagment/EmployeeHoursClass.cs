/*
 * Holds one employee's hour count for one month, with the total amount and the amount per hour.
 */
namespace StudentTeacherManagment
{
    public class EmployeeHoursClass
    {
        public long EmployeeId;
        public int MonthNO;
        public long Amount;
        public int Count;
        public long AmountPerHour;

    }
}
