/*
 * Converts between DateTime values and Persian calendar dates packed into longs as the year
 * followed by a two-digit month and day, with times packed as the hour followed by a two-digit
 * minute and second. It also validates, formats and shifts those packed values. Every method is
 * static and builds its own PersianCalendar, so calls share no state. Methods that read a packed
 * date take characters 0–3, 4–5 and 6–7 of its decimal string, so they need a four-digit year.
 */
using System;
using System.Globalization;
namespace Commons
{
    public class DateTimeManager
    {
        /// <summary>
        /// The year is unpadded while month and day are padded to two digits, so Persian 1402,
        /// month 3, day 7 gives "1402"+"03"+"07" = 14020307.
        /// </summary>
        public static long GetDateLong(DateTime date)
        {
            PersianCalendar pc = new PersianCalendar();
            int year = pc.GetYear(date);
            int month = pc.GetMonth(date);
            int day = pc.GetDayOfMonth(date);

            string yyyy = year.ToString();
            string mm = ((month < 10) ? "0" + month.ToString() : month.ToString());
            string dd = ((day < 10) ? "0" + day.ToString() : day.ToString());
            return Convert.ToInt64(yyyy + mm + dd);
        }
        /// <summary>
        /// The hour is not padded, so 9:05:03 gives 90503 and 14:05:03 gives 140503. These are the
        /// five- and six-digit forms that ChangeTime formats.
        /// </summary>
        public static long GetTimeLong(DateTime date)
        {
            PersianCalendar pc = new PersianCalendar();
            int hour = pc.GetHour(date);
            int minute = pc.GetMinute(date);
            int second = pc.GetSecond(date);

            string hh = hour.ToString();
            string mm = ((minute < 10) ? "0" + minute.ToString() : minute.ToString());
            string ss = ((second < 10) ? "0" + second.ToString() : second.ToString());
            return Convert.ToInt64(hh + mm + ss);
        }
        public static long GetNowDateLong()
        {
            return GetDateLong(DateTime.Now);
        }
        /// <summary>
        /// These inputs throw a plain Exception with one shared message: a length other than 10 or
        /// 8, a non-numeric part, a month outside 1–12, or a day outside 1–31. The day is not
        /// checked against the month's real length.
        /// </summary>
        public static long GetDateLong(string date)
        {
            if (date.Length != 8 && date.Length != 10)
            {
                throw new Exception("تاريخ نامعتبر است");
            }
            int year;
            int month;
            int day;
            try
            {
                // The year is at 0–3, the month at 5–6 and the day at 8–9. Characters 4 and 7 are
                // skipped unchecked, so "1402/03/07" and "1402-03-07" both give 14020307.
                if (date.Length == 10)
                {
                    year = Convert.ToInt32(date.Substring(0, 4));
                    month = Convert.ToInt32(date.Substring(5, 2));
                    day = Convert.ToInt32(date.Substring(8, 2));
                }
                else
                {
                    // The two-digit year is kept as is and not padded, so "02/03/07" yields
                    // "2"+"03"+"07" = 20307.
                    year = Convert.ToInt32(date.Substring(0, 2));
                    month = Convert.ToInt32(date.Substring(3, 2));
                    day = Convert.ToInt32(date.Substring(6, 2));
                }
            }
            catch
            {
                throw new Exception("تاريخ نامعتبر است");
            }

            if (month <= 0 || month > 12)
            {
                throw new Exception("تاريخ نامعتبر است");
            }
            if (day <= 0 || day > 31)
            {
                throw new Exception("تاريخ نامعتبر است");
            }
            string yyyy = year.ToString();
            string mm = ((month < 10) ? "0" + month.ToString() : month.ToString());
            string dd = ((day < 10) ? "0" + day.ToString() : day.ToString());
            return Convert.ToInt64(yyyy + mm + dd);
        }
        /// <summary>
        /// Ordering the two values first makes the result non-negative, so 14020101 and 14020110
        /// give 9 in either order. GetDate gives both the same time of day, so Days counts whole
        /// days.
        /// </summary>
        public static int GetDateDiff(long date1, long date2)
        {
            PersianCalendar pc = new PersianCalendar();

            long minDate = date1;
            long maxDate = date2;
            if (date1 > date2)
            {
                minDate = date2;
                maxDate = date1;
            }
            DateTime d1 = GetDate(minDate);
            DateTime d2 = GetDate(maxDate);

            TimeSpan ts = d2.Subtract(d1);
            return ts.Days;
        }
        public static long GetNowTime()
        {
            return GetTimeLong(DateTime.Now);
        }
        /// <summary>
        /// Returns today's civil date with its time set to 01:01:01.001, the same time GetDate
        /// uses, so the two can be compared directly.
        /// </summary>
        public static DateTime GetNowDate()
        {
            DateTime now = DateTime.Now;
            PersianCalendar pc = new PersianCalendar();
            int year = pc.GetYear(now);
            int month = pc.GetMonth(now);
            int day = pc.GetDayOfMonth(now);
            return pc.ToDateTime(year, month, day, 1, 1, 1, 1);
        }
        /// <summary>
        /// Turns 14020307 into Persian 1402-03-07 at 01:01:01.001. Fewer than eight digits makes
        /// Substring throw, and an impossible month or day makes ToDateTime throw.
        /// </summary>
        public static DateTime GetDate(long date)
        {
            PersianCalendar pc = new PersianCalendar();
            String fDate = date.ToString();
            int syear = Convert.ToInt32(fDate.Substring(0, 4));
            int smonth = Convert.ToInt32(fDate.Substring(4, 2));
            int sday = Convert.ToInt32(fDate.Substring(6, 2));
            return pc.ToDateTime(syear, smonth, sday, 1, 1, 1, 1);

        }

        /// <summary>
        /// Months 1–6 have 31 days, months 7–11 have 30, and month 12 has 29 or 30 depending on the
        /// leap year.
        /// </summary>
        public static int GetMonthDays(int year, int month)
        {
            PersianCalendar pc = new PersianCalendar();
            return pc.GetDaysInMonth(year, month);
        }
        /// <summary>
        /// Returns 0 for Saturday up to 6 for Friday, the same indexing getDayName uses.
        /// </summary>
        public static int GetMonthFirstDay(int yy, int mm)
        {
            PersianCalendar pc = new PersianCalendar();
            DateTime date = pc.ToDateTime(yy, mm, 1, 1, 1, 1, 1);
            if (pc.GetDayOfWeek(date) == DayOfWeek.Saturday) return 0;
            else if (pc.GetDayOfWeek(date) == DayOfWeek.Sunday) return 1;
            else if (pc.GetDayOfWeek(date) == DayOfWeek.Monday) return 2;
            else if (pc.GetDayOfWeek(date) == DayOfWeek.Tuesday) return 3;
            else if (pc.GetDayOfWeek(date) == DayOfWeek.Wednesday) return 4;
            else if (pc.GetDayOfWeek(date) == DayOfWeek.Thursday) return 5;
            else if (pc.GetDayOfWeek(date) == DayOfWeek.Friday) return 6;
            else return 0;
        }

        /// <summary>
        /// Goes through a real DateTime so the calendar handles month and year boundaries: 14020131
        /// plus 1 gives 14020201. Negative counts move backwards, which subtractInteger relies on.
        /// </summary>
        public static long addInteger(long date, int additional)
        {
            int yy = Convert.ToInt32(date.ToString().Substring(0, 4));
            int mm = Convert.ToInt32(date.ToString().Substring(4, 2));
            int dd = Convert.ToInt32(date.ToString().Substring(6, 2));

            PersianCalendar pc = new PersianCalendar();
            DateTime d = pc.ToDateTime(yy, mm, dd, 1, 1, 1, 1);
            return GetDateLong(pc.AddDays(d, additional));
        }
        /// <summary>
        /// Uses digit arithmetic only. Each excess over 12 months is carried into the year, and the
        /// day is copied without checking the new month's length. For example, 14021015 plus 3
        /// gives month 13, which is carried to 14030115.
        /// </summary>
        public static long addMonth(long date, int additional)
        {
            int syear = Convert.ToInt32(date.ToString().Substring(0, 4));
            int smonth = Convert.ToInt32(date.ToString().Substring(4, 2));
            int sday = Convert.ToInt32(date.ToString().Substring(6, 2));

            smonth += additional;
            while (smonth > 12)
            {
                syear++;
                smonth -= 12;
            }
            String retVal = syear.ToString();
            if (smonth < 10) retVal += "0";
            retVal += smonth.ToString();
            if (sday < 10) retVal += "0";
            retVal += sday.ToString();

            return Convert.ToInt64(retVal);
        }
        /// <summary>
        /// Month and day are copied unchecked, so 14020307 plus 2 gives 14040307.
        /// </summary>
        public static long addYear(long date, int additional)
        {
            int syear = Convert.ToInt32(date.ToString().Substring(0, 4));
            int smonth = Convert.ToInt32(date.ToString().Substring(4, 2));
            int sday = Convert.ToInt32(date.ToString().Substring(6, 2));

            syear += additional;

            String retVal = syear.ToString();
            if (smonth < 10) retVal += "0";
            retVal += smonth.ToString();
            if (sday < 10) retVal += "0";
            retVal += sday.ToString();

            return Convert.ToInt64(retVal);
        }

        public static long subtractInteger(long inDate, int subtraction)
        {
            return addInteger(inDate, -1 * subtraction);
        }

        public static string getDayName(int index)
        {
            switch (index)
            {
                case 0: return "شنبه";
                case 1: return "يکشنبه";
                case 2: return "دوشنبه";
                case 3: return "سه شنبه";
                case 4: return "چهارشنبه";
                case 5: return "پنجشنبه";
                case 6: return "جمعه";
                default: throw new Exception("invalid day index");
            }
        }
        /// <summary>
        /// Eight digits become yyyy/MM/dd, six become yy/MM/dd and five become y/MM/dd, while other
        /// lengths are returned as is. Calling ToString on the first char makes + join strings
        /// rather than add char codes.
        /// </summary>
        public static string ChangeDate(long inDate)
        {
            string outD = Convert.ToString(inDate);
            if (outD.Length == 6)
                outD = outD[0].ToString() + outD[1] + "/" + outD[2] + outD[3] + "/" + outD[4] + outD[5];
            else if (outD.Length == 5)
                outD = outD[0] + "/" + outD[1] + outD[2] + "/" + outD[3] + outD[4];
            else if (outD.Length == 8)
                outD = outD[0].ToString() + outD[1] + outD[2] + outD[3] + "/" + outD[4] + outD[5] + "/" + outD[6] + outD[7];

            return outD;
        }
        /// <summary>
        /// Six digits become HH:mm:ss and five become H:mm:ss, so 90503 gives "9:05:03". Four and
        /// three digits are read as HH:mm and H:mm.
        /// </summary>
        public static string ChangeTime(int inTime)
        {
            string outD = Convert.ToString(inTime);
            if (outD.Length == 4)
                outD = outD[0].ToString() + outD[1] + ":" + outD[2] + outD[3];
            else if (outD.Length == 3)
                outD = outD[0] + ":" + outD[1] + outD[2];
            else if (outD.Length == 5)
                outD = outD[0] + ":" + outD[1] + outD[2] + ":" + outD[3] + outD[4];
            else if (outD.Length == 6)
                outD = outD[0].ToString() + outD[1] + ":" + outD[2] + outD[3] + ":" + outD[4] + outD[5];

            return outD;
        }
        public static string getDayOfWeek(long date)
        {
            PersianCalendar pc = new PersianCalendar();
            DateTime d = GetDate(date);
            switch (pc.GetDayOfWeek(d))
            {
                case DayOfWeek.Saturday: return getDayName(0);
                case DayOfWeek.Sunday: return getDayName(1);
                case DayOfWeek.Monday: return getDayName(2);
                case DayOfWeek.Tuesday: return getDayName(3);
                case DayOfWeek.Wednesday: return getDayName(4);
                case DayOfWeek.Thursday: return getDayName(5);
                case DayOfWeek.Friday: return getDayName(6);
                default: return getDayName(-1);
            }
        }

        /// <summary>
        /// Every failure returns false instead of throwing, and only the first eight digits are
        /// examined.
        /// </summary>
        public static bool IsValidDate(long date)
        {
            string year;
            string month;
            string day;
            try
            {
                year = date.ToString().Substring(0, 4);
                month = date.ToString().Substring(4, 2);
                day = date.ToString().Substring(6, 2);
            }
            catch
            {
                return false;
            }
            try
            {
                Convert.ToInt32(year.Trim());
                Convert.ToInt32(month.Trim());
                Convert.ToInt32(day.Trim());
            }
            catch
            {
                return false;
            }
            int _year = Convert.ToInt32(year.Trim());
            int _month = Convert.ToInt32(month.Trim());
            int _day = Convert.ToInt32(day.Trim());
            // Leaves only two-digit and four-digit years.
            if (_year <= 9 || _year > 9999 || (_year >= 100 && _year <= 999))
            {
                return false;
            }
            else if (_month <= 0 || _month > 12)
            {
                return false;
            }
            else if (_day <= 0 || _day > GetMonthDays(_year, _month))
            {
                return false;
            }
            else return true;
        }
    }
}
