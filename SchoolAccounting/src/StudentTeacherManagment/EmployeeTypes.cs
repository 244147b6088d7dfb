namespace StudentTeacherManagment
{
    /// <summary>انواع همکاران</summary>
    public enum EmployeeTypes
    {
        Rasmi = 1,			//رسمی قطعی غیر هیات علمی
        Bazneshaste = 2, 	//بازنشسته
        GhararDadi = 3,		//قرارداد موقت
        General = 4,        //تمام همکار            
    };
}
