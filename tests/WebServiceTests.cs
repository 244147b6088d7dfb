/*
 * Runs the program's own web-service clients over HTTP against StandInServer on the loopback
 * address. The constructor points InstallPath at a temp folder and switches off the internet
 * check. It then starts the server on a free port with its updates and received folders under that
 * temp folder, and rewrites every service address setting to point at that port, keeping the old
 * values. Dispose stops the server and puts each changed value back. The tests place files in the
 * updates folder, or read what the server stored in the received folder, to cover updates, error
 * reports, student bills and certificates.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using AccountingEngin;
using Commons;
using common;
using WebServices;
using Xunit;

/// <summary>
/// The web-service tests change program-wide state (install folder, service addresses), so they
/// run on their own.
/// </summary>
[CollectionDefinition("WebServices", DisableParallelization = true)]
public class WebServicesCollection { }

/// <summary>
/// The program's web-service clients against the stand-in server of stubs/WebServices, hosted
/// here on a free 127.0.0.1 port; the service addresses point at that port while a test runs.
/// </summary>
[Collection("WebServices")]
public class WebServiceTests : IDisposable
{
    /// <summary>
    /// Names of address settings in the program's own settings; each becomes url + name + ".asmx".
    /// </summary>
    private static readonly string[] ProgramUrls =
        { "UpdaterWebService", "CompanyWebService", "PortalWebService", "ZalroNex_PortalReference_Accounting" };
    /// <summary>
    /// The error report address lives in Commons' settings, not the program's.
    /// </summary>
    private const string ErrorUrl = "Commons_ErrorMessageReference_ErrorMessageWebService";

    private readonly string folder;
    private readonly string oldInstallPath;
    private readonly bool oldCheckInternet;
    /// <summary>
    /// Old setting values by setting name, written back in Dispose.
    /// </summary>
    private readonly Dictionary<string, object> oldUrls = new Dictionary<string, object>();
    private readonly StandInServer server = new StandInServer();

    public WebServiceTests()
    {
        folder = Path.Combine(Path.GetTempPath(), "WebServiceTests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        oldInstallPath = Functions.InstallPath;
        Functions.InstallPath = folder;
        oldCheckInternet = InternetConnection.CheckInternetConnection;
        // Set off for the test and put back in Dispose.
        InternetConnection.CheckInternetConnection = false;

        // Updates are served from folder/updates; what clients send is stored under
        // folder/received.
        server.Start(FreePort(), Path.Combine(folder, "updates"), Path.Combine(folder, "received"));
        string url = "http://127.0.0.1:" + server.Port + "/WebServices/";
        foreach (string name in ProgramUrls)
        {
            // Saved before it is overwritten, so Dispose can restore the exact value.
            oldUrls[name] = ProgramSettings[name];
            ProgramSettings[name] = url + name + ".asmx";
        }
        oldUrls[ErrorUrl] = Commons.Properties.Settings.Default[ErrorUrl];
        Commons.Properties.Settings.Default[ErrorUrl] = url + "ErrorMessageWebService.asmx";
    }

    public void Dispose()
    {
        server.Stop();
        foreach (string name in ProgramUrls)
            ProgramSettings[name] = oldUrls[name];
        Commons.Properties.Settings.Default[ErrorUrl] = oldUrls[ErrorUrl];
        InternetConnection.CheckInternetConnection = oldCheckInternet;
        Functions.InstallPath = oldInstallPath;
        // Recursive delete; a failure here does not fail the test.
        try { Directory.Delete(folder, true); } catch { }
    }

    [Fact]
    public void Update_is_found_and_its_files_downloaded()
    {
        SystemUpdater updater = new SystemUpdater();
        long version = 0, date = 0;
        // The version offered is the same as the running one, and the assert requires that no
        // update is reported.
        File.WriteAllLines(Path.Combine(server.UpdatesFolder, "version.txt"), new[] { MyVariables.SoftwareVersion.ToString() });
        Assert.False(updater.ExistSystemUpdate(ref version, ref date));

        // The fixed seed 7 gives the same 50000 bytes every run; they are compared after the
        // download.
        byte[] exe = new byte[50000];
        new Random(7).NextBytes(exe);
        File.WriteAllBytes(Path.Combine(server.UpdatesFolder, "SchoolAccounting.exe"), exe);
        File.WriteAllLines(Path.Combine(server.UpdatesFolder, "version.txt"), new[] { "14050301", "14050305" });
        Assert.True(updater.ExistSystemUpdate(ref version, ref date));
        Assert.Equal(14050301L, version);
        Assert.Equal(14050305L, date);

        string[] urls = updater.GetUpdatedFilesURL();
        // Only the exe is listed, because the service leaves out version.txt and changes.txt.
        Assert.Equal(new[] { server.UpdatesUrl + "SchoolAccounting.exe" }, urls);
        string dname = Functions.InstallPath + "\\SystemUpdate\\DownLoaded";
        Directory.CreateDirectory(dname);
        SendAndRecieveManager manager = new SendAndRecieveManager();
        // DownloadFile must return something other than null; if it does not, errorTitle becomes
        // the failure message.
        Assert.True(manager.DownloadFile(urls[0], dname + "\\SchoolAccounting.exe") != null, manager.errorTitle);
        Assert.True(updater.IsDownloaded("SchoolAccounting.exe"));
        // The download must match the served file byte for byte.
        Assert.Equal(exe, File.ReadAllBytes(dname + "\\SchoolAccounting.exe"));
    }

    [Fact]
    public void Error_report_is_sent_and_kept_by_the_service()
    {
        // The timer closes the report dialog the ErrorMessage constructor shows, and is disposed
        // once the constructor returns.
        Timer closer = CloseDialogs();
        ErrorMessage saved = new ErrorMessage("frmHome", "UpdateSoftware", "خطاي آزمايشي", "شرح خطا", "stack");
        closer.Dispose();

        // Reloaded from the file it was saved to; the flag is false before sending and must be
        // true after.
        ErrorMessage msg = ErrorMessage.LoadErrorMessage(saved.SavedFileName);
        Assert.False(msg.SendToCompany);
        Assert.True(msg.SendMessage());

        // The server stores each error report it receives as a file under received/errors; exactly
        // one is expected.
        string[] received = Directory.GetFiles(Path.Combine(server.ReceivedFolder, "errors"));
        Assert.Single(received);
        // UnpackData turns the stored bytes back into a DataSet whose first row holds the report's
        // fields.
        DataRow row = DataPacker.UnpackData(File.ReadAllBytes(received[0])).Tables[0].Rows[0];
        Assert.Equal("خطاي آزمايشي", row["Message"]);
        Assert.Equal("UpdateSoftware", row["Function"]);
        Assert.True(ErrorMessage.LoadErrorMessage(saved.SavedFileName).SendToCompany);
    }

    [Fact]
    public void Student_bill_is_uploaded_and_listed()
    {
        // Three bill rows for two students, with student 12 appearing twice.
        DataTable bill = new DataTable("StudentBill");
        bill.Columns.Add("StudentId", typeof(long));
        bill.Columns.Add("Title");
        bill.Columns.Add("Debtor", typeof(long));
        bill.Rows.Add(12L, "شهريه مهر", 1500000L);
        bill.Rows.Add(7L, "شهريه مهر", 1200000L);
        bill.Rows.Add(12L, "شهريه آبان", 1500000L);
        DataSet ds = new DataSet("Bills");
        ds.Tables.Add(bill);

        // dynamic: the proxy's base class is in System.Web.Services, which this project does not reference.
        dynamic ws = new SendAndRecieveManager().GetPortalWebService();
        byte[] file = StudentTeacherManagment.CF.ConvertDataSetToXmlFile(ds, false);
        // 1 is the value the assert requires back for an accepted upload under school code 1001.
        Assert.Equal(1, (int)ws.UploadStudentsBill("1001", "SchoolAccounting", file));

        // With 0 the list holds each student of school 1001 once; with 12 only that student; the
        // other school code gives nothing.
        Assert.Equal(new[] { "7", "12" }, (string[])ws.getStudentsList("1001", 0L));
        Assert.Equal(new[] { "12" }, (string[])ws.getStudentsList("1001", 12L));
        Assert.Empty((string[])ws.getStudentsList("2002", 0L));
        // The upload is stored as exactly one bill file in the school's own folder.
        Assert.Single(Directory.GetFiles(Path.Combine(server.ReceivedFolder, "portal", "1001"), "bill_*.xml"));
    }

    [Fact]
    public void Certificate_is_refused()
    {
        SendAndRecieveManager manager = new SendAndRecieveManager();
        Assert.Null(manager.GetOrgCertificate("admin", "123", 1));
        Assert.Equal("نام کاربر يا کلمه عبور معتبر نمي باشد", manager.errorTitle);

        manager.SetOrgUseCertificate("admin", "123", 1);
        // The error text must contain "refused".
        Assert.Contains("refused", manager.errorTitle);
    }

    /// <summary>
    /// The program's own settings class is internal to the program; its Default instance by name.
    /// </summary>
    private static SettingsBase ProgramSettings
    {
        get
        {
            // The settings class is internal to the program, so it is looked up by name in the
            // program's assembly.
            Type type = typeof(SendAndRecieveManager).Assembly.GetType("ZalroNex.Properties.Settings");
            return (SettingsBase)type.GetProperty("Default").GetValue(null, null);
        }
    }

    private static int FreePort()
    {
        // Port 0 lets the system choose a free port; the listener is stopped again so that the
        // server can bind to that port.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Closes the modal dialogs the next call opens on this thread (ErrorMessage shows the report
    /// it saves).
    /// </summary>
    private static Timer CloseDialogs()
    {
        // A Windows Forms timer ticks on this thread's message loop, so it still fires while a
        // modal dialog runs its loop, every 200 ms.
        Timer timer = new Timer();
        timer.Interval = 200;
        timer.Tick += delegate
        {
            // Iterates over a copy, because closing a form changes Application.OpenForms.
            foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                if (f.Modal) f.Close();
        };
        timer.Start();
        return timer;
    }
}
