namespace StudentTeacherManagment
{
    /// <summary>
    /// Zero is None, so an unset field reads as no payment type.
    /// </summary>
    public enum PaymentTypes
    {
        None = 0,
        Cheque = 1,           //چک
        VarizBeHesab = 2,     //واریز به حساب
        NaghdiSandoogh = 3,   //نقدی از صندوق مدرسه
        NaghdiTankhah = 4     //نقدی از تنخواه مدرسه
    }
}
