/*
 * Turns a DataSet, with its schema, into gzip-compressed XML bytes, and turns those bytes back
 * into a DataSet; UnpackData expects bytes made by PackDataSet.
 */
using System.Data;
using System.IO;
using System.IO.Compression;

namespace Commons
{
    /// <summary>
    /// بسته بندی یک دیتاست (XML همراه با ساختار) بصورت فشرده و بازگرداندن آن
    /// </summary>
    public static class DataPacker
    {
        public static byte[] PackDataSet(DataSet ds)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                {
                    ds.WriteXml(zip, XmlWriteMode.WriteSchema);
                }
                // ToArray is read after the GZipStream is disposed, because disposing flushes the
                // last compressed block into ms; ToArray still works on the closed MemoryStream.
                return ms.ToArray();
            }
        }

        public static DataSet UnpackData(byte[] data)
        {
            DataSet ds = new DataSet();
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                // ReadSchema rebuilds the tables and columns from the written schema before
                // loading the rows.
                ds.ReadXml(zip, XmlReadMode.ReadSchema);
            }
            return ds;
        }
    }
}
