/*
 * Downloads a file from a URL into a local path and returns that path, or an error message in the
 * first overload. The first overload fetches the whole body into memory and then writes it to
 * disk. The second hands the transfer to DownLoader and polls it while a ProgressBar shows the
 * progress. Both overloads clear and recreate the same temp folder under Functions.InstallPath, so
 * each call deletes files from earlier calls.
 */
using Commons;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Commons
{
    public class FileDownloader
    {
        /// <summary>
        /// Returns the saved path on success, but the exception message on failure, so callers can
        /// only tell the two apart by the string's content.
        /// </summary>
        public string DownloadFile(string fileUrl, string fileName)
        {
            byte[] data = null;
            try
            {
                using (WebClient wc = new WebClient())
                    data = wc.DownloadData(fileUrl);
                
            }
            catch (Exception ex)
            {
                new ErrorMessage("FileDownloader", "DownloadFile With 2 String Parameters", ex.Message, "خطا در دانلود فایل", ex.StackTrace);
                return ex.Message;
            }
            try
            {
                // A name without a backslash counts as bare and goes into the emptied temp folder.
                // A name with a backslash is used as given.
                if (fileName.IndexOf("\\") < 0)
                {
                    string tempDir = Functions.InstallPath + "\\temp";
                    if (Directory.Exists(tempDir))
                    {
                        Directory.Delete(tempDir, true);
                        Directory.CreateDirectory(tempDir);
                    }
                    else
                        Directory.CreateDirectory(tempDir);
                    fileName = tempDir + "\\" + fileName;
                }
                // FileMode.Create overwrites any existing file at that path.
                FileStream FW = new FileStream(fileName, FileMode.Create);
                FW.Write(data, 0, data.Length);
                FW.Close();
                return (fileName);
            }
            catch (Exception ex)
            {
                new ErrorMessage("FileDownloader", "DownloadFile With 2 String Parameters", ex.Message, "خطا در ثبت فايل پس از دريافت اطلاعات", ex.StackTrace);
                return ex.Message;
            }
        }
       
        public string DownloadFile(string fileUrl, ProgressBar progress)
        {
            string tempDir = Functions.InstallPath + "\\temp";
            if (Directory.Exists(tempDir))
            {
                Directory.Delete(tempDir, true);
                Directory.CreateDirectory(tempDir);
            }
            else
                Directory.CreateDirectory(tempDir);
            string e = fileUrl;
            if (e.IndexOf("/") >= 0)
                e = e.Substring(e.LastIndexOf("/") + 1);
            else
                e = e.Substring(e.LastIndexOf("\\") + 1);
            DownLoader dl = new DownLoader();
            if (progress != null)
            {
                progress.Value = 0;
                progress.Maximum = 100;
            }
            dl.StartDownload(fileUrl, tempDir + "\\" + e);
            // The loop exits only once dl.IsFinished is true. Application.DoEvents keeps the UI
            // processing messages while it waits.
            while (!dl.IsFinished)
            {
                if (dl.FileSize > 0)
                {
                    if (progress != null)
                        progress.Value = (int)(dl.ReadedSize * 100 / dl.FileSize) % 101;
                }
                else
                {
                    if (progress != null)
                        progress.Value = 0;
                }
                Application.DoEvents();
            }
            if (dl.HasError)
            {
                new Commons.ErrorMessage("FileDownloader", "DownloadFile With Progress", "خطا در دانلود", "خطا در دانلود فايل " + "[" + "شماره : " + dl.errorNumber + "]" + dl.errorText, "");
            }
            else
                if (dl.IsCanceled)
                {
                    new Commons.ErrorMessage("FileDownloader", "DownloadFile With Progress", "خطا در دانلود", "خطا در دانلود فايل " + "[" + "توقف دريافت اطلاعات از پايگاه" + "[", "");
                }

            // The path is returned even after an error or a cancel.
            return tempDir + "\\" + e;
        }
    }

}
