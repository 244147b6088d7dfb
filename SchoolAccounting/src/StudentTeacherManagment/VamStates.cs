namespace StudentTeacherManagment
{
    /// <summary>
    /// Only two states, numbered from 1.
    /// </summary>
    public enum VamStates
    {
        Paymented = 1,  //پرداز شده
        Finished = 2    //خاتمه یافته
    }
}
