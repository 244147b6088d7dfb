namespace StudentTeacherManagment
{
    /// <summary>
    /// Stored in Doreh.DorehState.
    /// </summary>
    public enum DorehStates
    {
        DarHaleEjad = 1,    //در حال ایجاد
        DarHaleTakmil = 2   //در حال تکمیل
    }
}
