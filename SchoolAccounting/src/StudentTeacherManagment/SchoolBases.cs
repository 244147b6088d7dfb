namespace StudentTeacherManagment
{
    /// <summary>
    /// Both equals 3, the sum of the other two values, though no Flags attribute is declared.
    /// </summary>
    public enum SchoolBases
    {
        LevelAndDegree = 1, //مقطع و پایه تحصیلی
        Field = 2,         //رشته تحصیلی
        Both = 3           //هر دو
    }
}
