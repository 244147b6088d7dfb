namespace StudentTeacherManagment
{
    /// <summary>
    /// Stored in Cheques.ChequeState; DatabaseUpdater derives 1, 3, 5, 6 and 7 from the cheque dates.
    /// </summary>
    public enum ChequeStates
    {
        Normal = 1,                     //عادی
        SendToPass = 2,                 //در جریان وصول
        Passed = 3,                     //وصول شده
        UnableToPass = 4,               //غیر قابل وصول
        ReturnBackToOwner = 5,          //برگشت به صاحب
        Sold = 6,                       //فروخته شده
        UnableToPassAndReturnBack = 7   //فرم خورده-برگشتی
    }
}
