// Stands in for the school portal (ZalroNex.PortalReference.Accounting, Accounting.asmx, reached
// through SendAndRecieveManager.GetPortalWebService). Uploads are kept per school in
// <received>/portal/<school code, URL-escaped>/:
//   UploadStudentsBill(schoolEDUID, From, xmlFile bytes) -> bill_<time>_<n>.xml (.zip when the
//       bytes are a zip, as CF.ConvertDataSetToXmlFile(ds, true) makes); answers 1, or 0 when the
//       school code or the file is empty (nothing kept).
//   UploadStudentsCheques(schoolEDUID, From, xmlFile text) -> cheques_<time>_<n>.xml; same answers.
//   getStudentsList(schoolCode, studenID) -> the distinct StudentId values found in that school's
//       kept bills (DataSet XML, or the .xml entries of a zipped one), in numeric order;
//       studenID > 0 keeps only that student. No bills: an empty list.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebServices
{
    class PortalService : SoapService
    {
        readonly StandInServer server;
        static int counter;
        public PortalService(StandInServer server) { this.server = server; }

        public override string Namespace => "http://portal.example/";

        public override object Call(string operation, SoapArgs args)
        {
            switch (operation)
            {
                case "UploadStudentsBill":
                    {
                        byte[] data = args.Bytes("xmlFile");
                        bool zip = data.Length > 1 && data[0] == 'P' && data[1] == 'K';
                        return Keep(args.Str("schoolEDUID"), "bill", zip ? ".zip" : ".xml", data);
                    }
                case "UploadStudentsCheques":
                    {
                        string xml = args.Str("xmlFile") ?? "";
                        return Keep(args.Str("schoolEDUID"), "cheques", ".xml", Encoding.UTF8.GetBytes(xml));
                    }
                case "getStudentsList":
                    return StudentsList(args.Str("schoolCode"), args.Long("studenID"));
                default:
                    throw Unknown(operation);
            }
        }

        string SchoolFolder(string school) =>
            Path.Combine(server.ReceivedFolder, "portal", Uri.EscapeDataString(school));

        int Keep(string school, string kind, string ext, byte[] data)
        {
            if (string.IsNullOrEmpty(school) || data.Length == 0) return 0;
            string dir = SchoolFolder(school);
            Directory.CreateDirectory(dir);
            string name = kind + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + Interlocked.Increment(ref counter) + ext;
            File.WriteAllBytes(Path.Combine(dir, name), data);
            return 1;
        }

        string[] StudentsList(string school, long studentId)
        {
            if (string.IsNullOrEmpty(school)) return new string[0];
            string dir = SchoolFolder(school);
            if (!Directory.Exists(dir)) return new string[0];
            HashSet<string> ids = new HashSet<string>();
            foreach (string file in Directory.GetFiles(dir, "bill_*"))
                foreach (XDocument doc in Documents(file))
                    foreach (XElement e in doc.Descendants())
                        if (e.Name.LocalName.Equals("StudentId", StringComparison.OrdinalIgnoreCase) && !e.HasElements)
                            ids.Add(e.Value.Trim());
            return ids.Where(id => id.Length > 0 && (studentId <= 0 || id == studentId.ToString()))
                      .OrderBy(id => { long n; return long.TryParse(id, out n) ? n : long.MaxValue; })
                      .ThenBy(id => id, StringComparer.Ordinal)
                      .ToArray();
        }

        static IEnumerable<XDocument> Documents(string file)
        {
            List<XDocument> docs = new List<XDocument>();
            try
            {
                if (file.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    using (ZipArchive zip = ZipFile.OpenRead(file))
                        foreach (ZipArchiveEntry entry in zip.Entries)
                            if (entry.FullName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                                using (Stream s = entry.Open())
                                    docs.Add(XDocument.Load(s));
                }
                else
                {
                    docs.Add(XDocument.Load(file));
                }
            }
            catch
            {
                // A kept file that is not readable XML lists no students.
            }
            return docs;
        }
    }
}
