/*
 * Holds accounting enums for account owner kinds, account filters, document sort order and payment
 * kinds.
 */
namespace common
{
    public enum AccountOwnerTypes
    {
        Software = 1,   //نرم افزار
        School = 2,     //مدرسه
        Parent = 3,     //اولیا
        MojtamaSubSchools = 4,  //زیرمجموعه مجتمع    
        Student = 5,    //دانش آموز
        isDarmadeh = 6,
        isSandoogh = 7  //صندوق
    }

    public enum FilterAccountTypes
    {
        All = 1,
        Costs,
        Revenue
    }

    public enum DocSortType
    {
        Date = 1,
        DocNo
    }

    /// <summary>
    /// Kept apart from StudentTeacherManagment.PaymentTypes by namespace; its values are 10 and 20.
    /// </summary>
    public enum PaymentTypes
    {
        VarizBeHesab = 10,
        Naghdi = 20
    }
}
