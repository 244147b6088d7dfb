// Stands in for the error-report service (Commons.ErrorMessageReference.ErrorMessageWebService,
// called by Commons/src/ErrorMessage.cs SendMessage). Each report received is kept as
// <received>/errors/<time>_<n>.info (the bytes exactly as sent) and the answer is true;
// an empty upload is not a report and is answered false.
using System;
using System.IO;
using System.Threading;

namespace WebServices
{
    class ErrorMessageService : SoapService
    {
        readonly StandInServer server;
        static int counter;
        public ErrorMessageService(StandInServer server) { this.server = server; }

        public override string Namespace => "http://errors.example/";

        public override object Call(string operation, SoapArgs args)
        {
            if (operation != "UploadErrorMessage") throw Unknown(operation);
            byte[] file = args.Bytes("file");
            if (file.Length == 0) return false;
            string dir = Path.Combine(server.ReceivedFolder, "errors");
            Directory.CreateDirectory(dir);
            string name = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + Interlocked.Increment(ref counter) + ".info";
            File.WriteAllBytes(Path.Combine(dir, name), file);
            return true;
        }
    }
}
