namespace common
{
    //
    // Summary:
    //     Defines constants that are used when rules of employees
    public enum Rules
    {
        SchoolManager = 1,      //مدیر مدرسه مافوق همه
        AccountingManager = 2,  //مدیر حسابداری قشر دیگه نمی بینه البته دستیارش
        PropertyManager = 3,    //مدیر اموال قشر دیگه نمی بینه البته دستیارش
        RepositoryManager = 4,  //مدیر انبار قشر دیگه نمی بینه البته دستیارش
    }
}
