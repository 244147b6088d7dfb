using System.Drawing;

namespace Commons.Properties
{
    /// <summary>
    /// تصاویر برنامه؛ تصاویر اصلی در دست نیست و هر کدام یک تصویر خالی 16 در 16 است
    /// </summary>
    internal class Resources
    {
        private static Bitmap Blank() { return new Bitmap(16, 16); }

        internal static Bitmap jostojoie_check2 { get { return Blank(); } }
        internal static Bitmap upRed { get { return Blank(); } }
        internal static Bitmap Delete_Cancel_16 { get { return Blank(); } }
        internal static Bitmap OK_16 { get { return Blank(); } }
        internal static Bitmap Change_16 { get { return Blank(); } }
        internal static Bitmap navigate_down_icon { get { return Blank(); } }
    }
}
