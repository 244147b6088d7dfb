/*
 * Lists two fiscal-year start choices, numbered one and two.
 */
namespace StudentTeacherManagment
{
    public enum FiscalYearStartTypes
    {
        Farvardin = 1,
        Mehr = 2,
    };
}
