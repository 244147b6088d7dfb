/*
 * Data for an Eblagh: EmployeeEblaghClass ties an employee to a Doreh, Dars, level and field over
 * a date range, at weekly hours and a price per hour. Its Hours list holds EblaghHoursClass rows
 * per fiscal year and month, each pointing back through EblaghId.
 */
using System.Collections.Generic;

namespace StudentTeacherManagment
{
    public class EblaghHoursClass
    {
        public long ID;
        public long EblaghId;
        public long FiscalYearId;
        public long MonthNo;
        public long Amount;
        public long HoursCount;
        public string Comment;
    }

    public class EmployeeEblaghClass
    {
        public long ID;
        public long EmployeeId;
        public long DorehId;
        public long DarsId;
        public long LevelId;
        public long FieldId;
        public int Degree;

        public long StartDate;
        public long EndDate;

        public long HoursPerWeek;
        public long PricePerHour;

        public string Comment;

        public bool HasInsurance;
        public bool HasMaliat;

        public List<EblaghHoursClass> Hours;
    }
}
