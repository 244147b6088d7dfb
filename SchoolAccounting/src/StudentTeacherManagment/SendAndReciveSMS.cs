namespace StudentTeacherManagment
{
    public enum SmsStates
    {
        Ready = 1,
        Sent = 2
    };

    /// <summary>
    /// None is zero, so an unset type never matches a real notice.
    /// </summary>
    public enum SmsTypes
    {
        None = 0,
        General = 1,              //عمومی
        StudentBill = 2,          //قبوض شهریه دانش آموزان
        StudentDebtor = 3,        //بدهکاران شهریه دانش آموزان
        StudentChequeToPass = 4,  //اخذ چک دانش آموزان
        StudentChequeNotPass = 5, //چک دانش آموزان پاس نشد
        StudentChequePassed = 6,  //چک دانش آموزان پاس شد
        /// <summary>
        /// Values are explicit, so inserting a new type keeps stored numbers stable.
        /// </summary>
        ShahrieGhest = 7,         //اخطار سر رسید قبض شهریه
        ShahrieGhestPassed = 8    //شهریه از حساب دانش آموز واریز شد
    };
}
