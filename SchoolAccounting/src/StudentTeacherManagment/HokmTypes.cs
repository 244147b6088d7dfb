namespace StudentTeacherManagment
{
    /// <summary>انواع حکم کارگزینی</summary>
    public enum HokmTypes
    {
        Estekhdam = 1,		//حکم استخدام
        SalaryChange = 2,	//تغییر حقوق
        WorkFinish = 3,	    //پایان خدمت
    }
}
