/*
 * Wraps the remote updater web service and the local download folder. Every remote call first gets
 * a new proxy from GetSystemUpdater, aimed at the endpoint in application settings, then queries
 * it by the current system name. ExistSystemUpdate compares the published version with the local
 * one. The other methods fetch update file URLs, with or without credentials, and change data, or
 * check whether a file already sits locally.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace common
{
    public class SystemUpdater
    {
        public ZalroNex.SestemUpdaterReference.SystemUpdaterWebService GetSystemUpdater()
        {
            ZalroNex.SestemUpdaterReference.SystemUpdaterWebService WebService = 
                new ZalroNex.SestemUpdaterReference.SystemUpdaterWebService();

            // The endpoint is read from settings on every call, so a changed setting applies to
            // the next proxy created.
            WebService.Url = ZalroNex.Properties.Settings.Default.UpdaterWebService;
            return WebService;
        }

        public bool ExistSystemUpdate(ref long RemoteVersion, ref long PublishDate)
        {
            ZalroNex.SestemUpdaterReference.SystemUpdaterWebService WebService = GetSystemUpdater();
            if (WebService.ExistUpdate(Commons.Functions.SystemName))
            {
                RemoteVersion = WebService.GetLastVersion(Commons.Functions.SystemName);
                PublishDate = WebService.GetLastPublishDate(Commons.Functions.SystemName);
                // The ref outputs are filled whenever the service reports an update, even if this
                // returns false. The comparison is strict: remote 105 against local 104 gives
                // true, while equal versions give false.
                if (RemoteVersion > MyVariables.SoftwareVersion)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public string[] GetUpdatedFilesURL(string username, string pass)
        {
            ZalroNex.SestemUpdaterReference.SystemUpdaterWebService WebService = GetSystemUpdater();
            return WebService.GetUpdatedFilesURL(Commons.Functions.SystemName,
                username,
                AccountingEngin.SendAndRecieveManager.Hash(username.ToLower() + "_" + pass));
        }

        public string[] GetUpdatedFilesURL()
        {
            ZalroNex.SestemUpdaterReference.SystemUpdaterWebService WebService = GetSystemUpdater();
            return WebService.GetUpdatedFilesURLWithotPass(Commons.Functions.SystemName);
        }

        public bool IsDownloaded(string FileName)
        {
            // Only whether the file exists is checked, not its contents or size.
            if (!Directory.Exists(Commons.Functions.InstallPath + "\\SystemUpdate\\DownLoaded")) return false;
            if (!File.Exists(Commons.Functions.InstallPath + "\\SystemUpdate\\DownLoaded\\" + FileName))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public byte[] GetUpdateChanges()
        {
            ZalroNex.SestemUpdaterReference.SystemUpdaterWebService WebService = GetSystemUpdater();
            byte[] FileData;
            FileData = WebService.GetUpdateChanges(Commons.Functions.SystemName);
            return FileData;


        }

    }
}
