using ReaportGenerator;

namespace SchoolAccounting
{
    /// <summary>
    /// گزارش ساز از منوی اصلی
    /// </summary>
    partial class frmHome
    {
        /// <summary>
        /// جدولها و فیلدهای گزارش ساز: فرم، آنچه قبلا ثبت شده را از ReaportManager می خواند و با "ثبت"
        /// در همان فایل (ReaportManager.TablesFieldsFileName در پوشه برنامه) می نویسد
        /// </summary>
        void DesignReaport()
        {
            frmCreateBasicInfo frm = new frmCreateBasicInfo();
            frm.ShowDialog();
            frm.Dispose();
        }
    }
}
