/*
 * Lists the two kinds of Excel sample file, numbered from one.
 */
namespace StudentTeacherManagment
{
    public enum ExcelFileSamples
    {
        Students = 1,
        Teachers = 2
    }
}
