namespace StudentTeacherManagment
{
    /// <summary>
    /// Payment methods two to four match PaymentTypes numbers in Cheque.cs.
    /// </summary>
    public enum GhestPayTypes
    {
        WithSalary = 1,     //به صورت ماهانه با فیش حقوقی
        VarizBeHesab = 2,   //واریزبه حساب
        NaghdiSandoogh = 3, //پرداخت نقدی
        NaghdiTankhah = 4   //پرداخت نقدی
    }

    public enum OtherPaymentTypes
    {
        /// <summary>
        /// Numbered from 1; the trailing comma is allowed in C#.
        /// </summary>
        HoghoghAsli = 1,	//حقوق اصلی
        Mazaya = 2,         //مزایا
        Sayer = 3,          //سایر موارد
    }
}
