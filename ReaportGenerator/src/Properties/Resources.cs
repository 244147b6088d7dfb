using System.Drawing;

namespace ReaportGenerator.Properties
{
    /// <summary>
    /// تصاویر گزارش ساز؛ تصاویر اصلی در دست نیست و هر کدام یک تصویر خالی 16 در 16 است
    /// </summary>
    internal class Resources
    {
        private static Bitmap Blank() { return new Bitmap(16, 16); }

        internal static Bitmap UP2 { get { return Blank(); } }
        internal static Bitmap Down2 { get { return Blank(); } }
        internal static Bitmap Accept_16 { get { return Blank(); } }
        internal static Bitmap Delete_16 { get { return Blank(); } }
    }
}
