/*
 * An EmployeeHokmClass holds one Hokm for an employee taking effect from AfterDate, with weekly
 * hours, price per hour, and insurance, Maliat and hidden amounts. It also carries two lists of
 * titled HokmItemClass amounts, Payments and Reduces.
 */
using System.Collections.Generic;

namespace StudentTeacherManagment
{
    public class HokmItemClass
    {
        public long ID;
        public string Title;
        public long Amount;
    }

    public class EmployeeHokmClass
    {
        public long ID;
        public HokmTypes HokmType;
        public long EmployeeId;
        /// <summary>
        /// The Post, Madrak and Reshte ids default to 0, and the post strings default to empty.
        /// </summary>
        public long PostID = 0;
        public string PostCode = "";
        public string PostTitle = "";
        public long MadrakId = 0;
        public long ReshteId = 0;
       
        public long AfterDate;
        public long HoursPerWeek;
        public long PricePerHour;
        public long InsuranceAmount;
        public long InsuranceSchoolAmount;
        public long MaliatAmount;
        public long HiddenAmount;

        public List<HokmItemClass> Payments;
        public List<HokmItemClass> Reduces;

    }
}
