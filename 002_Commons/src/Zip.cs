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
            new FastZip().CreateZip(zipFileName, sourceFolder, true, null);
        }
    }
}
