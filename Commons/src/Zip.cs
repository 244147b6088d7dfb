using System.IO;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;

namespace Commons
{
    public static class Zip
    {
        /// <summary>
        /// فشرده سازی همه فایلهای یک پوشه در یک فایل زیپ
        /// </summary>
        public static void CreateZip(string sourceFolder, string zipFileName)
        {
            // The zip may be written inside the folder it packs, so it leaves itself out.
            new FastZip().CreateZip(zipFileName, sourceFolder, true, "-" + Regex.Escape(Path.GetFileName(zipFileName.Replace('\\', '/'))) + "$");
        }
    }
}
