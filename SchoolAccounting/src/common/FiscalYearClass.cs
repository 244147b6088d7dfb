/*
 * Holds a fiscal year's id, title, and start and end dates.
 */
namespace common
{
    public class FiscalYearClass
    {
        public long fiscalYearId;
        public string title;
        public long startDate;
        public long endDate;
    }
}
