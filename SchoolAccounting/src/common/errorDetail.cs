namespace common
{
    /// <summary>
    /// One entry per validation error found, pointing at the voucher and account concerned.
    /// </summary>
    public class errorDetail
    {
        public int errorType;//نوع ختای زده شده را مشخص می کنه
        public long docId;//سندی که خطا روی اون داده شده
        public int docNo;//شماره سندی که خطا روی ان داده شده
        public long docDate;//تاریخ سندی که خطا روی ان داده شده
        public string msg;//پیام خطا
        public string accountTitle;//حسابی که خطا روی ان داده شده
    }
}
