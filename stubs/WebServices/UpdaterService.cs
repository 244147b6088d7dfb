// Stands in for the program updater service (ZalroNex.SestemUpdaterReference.SystemUpdaterWebService,
// called by SchoolAccounting/src/common/SystemUpdater.cs). It answers from the updates folder:
//   version.txt   line 1: the version on offer (a long, compared with MyVariables.SoftwareVersion,
//                 e.g. 13990101); line 2 (optional): the publish date as yyyymmdd, otherwise the
//                 Persian date of version.txt's last change.
//   changes.txt   (optional) the bytes GetUpdateChanges returns.
//   every other file in the folder is an update file, offered as http://127.0.0.1:<port>/updates/<name>.
// The system name is not checked (one program), and GetUpdatedFilesURL accepts any user.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace WebServices
{
    class UpdaterService : SoapService
    {
        readonly StandInServer server;
        public UpdaterService(StandInServer server) { this.server = server; }

        public override string Namespace => "http://updater.example/";

        string VersionFile => Path.Combine(server.UpdatesFolder, "version.txt");
        string ChangesFile => Path.Combine(server.UpdatesFolder, "changes.txt");

        public override object Call(string operation, SoapArgs args)
        {
            switch (operation)
            {
                case "ExistUpdate": return Version() > 0;
                case "GetLastVersion": return Version();
                case "GetLastPublishDate": return PublishDate();
                case "GetUpdatedFilesURL":
                case "GetUpdatedFilesURLWithotPass": return FileUrls();
                case "GetUpdateChanges": return File.Exists(ChangesFile) ? File.ReadAllBytes(ChangesFile) : new byte[0];
                default: throw Unknown(operation);
            }
        }

        string[] VersionLines() =>
            File.Exists(VersionFile)
                ? File.ReadAllLines(VersionFile).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray()
                : new string[0];

        long Version()
        {
            string[] lines = VersionLines();
            long v;
            return lines.Length > 0 && long.TryParse(lines[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        long PublishDate()
        {
            string[] lines = VersionLines();
            long d;
            if (lines.Length > 1 && long.TryParse(lines[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out d))
                return d;
            if (!File.Exists(VersionFile)) return 0;
            DateTime t = File.GetLastWriteTime(VersionFile);
            PersianCalendar pc = new PersianCalendar();
            return pc.GetYear(t) * 10000L + pc.GetMonth(t) * 100L + pc.GetDayOfMonth(t);
        }

        string[] FileUrls()
        {
            if (Version() <= 0) return new string[0];
            return Directory.GetFiles(server.UpdatesFolder)
                .Select(Path.GetFileName)
                .Where(n => !n.Equals("version.txt", StringComparison.OrdinalIgnoreCase)
                         && !n.Equals("changes.txt", StringComparison.OrdinalIgnoreCase))
                .OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => server.UpdatesUrl + Uri.EscapeDataString(n))
                .ToArray();
        }
    }
}
