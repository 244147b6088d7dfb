/*
 * Fetches and checks an organisation certificate from the accounting web service, and downloads
 * files into a temp folder under the install path. GetOrgCertificate sends a SHA1 hash of the
 * lowercased user name and password. It maps known reply codes to messages, strips "ok;", and
 * reverses EncryptWithHex on the payload. It then splits the payload on ';' and checks an embedded
 * hash before returning a fixed-layout array. On failure, instance methods return null or nothing
 * and leave a message in the shared errorTitle field. The static cipher helpers are paired:
 * EncryptWithHex output is exactly what DecryptWithHex expects.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Net;
using System.Data;
using System.Windows.Forms;

namespace AccountingEngin
{
    public class SendAndRecieveManager
    {
        /// <summary>
        /// Empties the "temp" table, then inserts one row per id. KeepConnection holds a single
        /// connection across the loop until DisConnect. An empty array just leaves the table
        /// cleared.
        /// </summary>
        public static void SaveIdsInTempTable(long[] Ids)
        {
            Commons.DBAccess db = Commons.DBAccess.GetDB("temp");
            db.Delete();

            db.KeepConnection = true;
            for (int i = 0; i < Ids.Length; i++)
            {
                db.ResetDB();
                db.AddFieldValue("ID", Ids[i]);
                db.Insert();
            }
            db.DisConnect();
        }

        public ZalroNex.PortalReference.Accounting GetPortalWebService()
        {
            ZalroNex.PortalReference.Accounting webService = new ZalroNex.PortalReference.Accounting();
            // The endpoint comes from application settings, so the same proxy can target different
            // servers without rebuilding.
            webService.Url = global::ZalroNex.Properties.Settings.Default.PortalWebService;

            return webService;
        }

        public ZalroNex.CompanyReference.DradarelAccountingWS GetDradarelAccountingWS()
        {
            ZalroNex.CompanyReference.DradarelAccountingWS webService = new ZalroNex.CompanyReference.DradarelAccountingWS();
            webService.Url = global::ZalroNex.Properties.Settings.Default.CompanyWebService;

            return webService;
        }

        /// <summary>
        /// Unlike the two factories above, no Url is assigned here, so the proxy keeps whatever
        /// default it was built with.
        /// </summary>
        public ZalroNex.PortalSendRecievService.PortalSendRecievWebService GetSendRecievWebService()
        {
            ZalroNex.PortalSendRecievService.PortalSendRecievWebService webService = new ZalroNex.PortalSendRecievService.PortalSendRecievWebService();
            return webService;
        }

        /// <summary>
        /// GetOrgCertificate and SetOrgUseCertificate clear this at the start of each call. The
        /// DownloadFile overloads only write it on failure, so an old message can remain after a
        /// successful download; check their return values instead.
        /// </summary>
        public string errorTitle = "";

        /// <summary>
        /// Returns 40 lowercase hex characters (20 SHA1 bytes). Characters outside ASCII are
        /// encoded as '?' before hashing, so the server must hash the same way for values to match.
        /// </summary>
        public static string Hash(string value)
        {
            SHA1CryptoServiceProvider x = new SHA1CryptoServiceProvider();
            byte[] bs = x.ComputeHash(Encoding.ASCII.GetBytes(value));

            return (BytesToHex(bs)).ToLower();
        }

        /// <summary>
        /// Each byte becomes two uppercase digits, e.g. 10 becomes "0A"; Hash lowercases the
        /// result.
        /// </summary>
        private static string BytesToHex(byte[] bytes)
        {
            return String.Concat(Array.ConvertAll(bytes, x => x.ToString("X2")));
        }
        public int GetHashedPassword(string pass)
        {
            return Commons.Functions.GetHashId(pass);        
        }




        public string[] GetOrgCertificate(string userName, string password, long OfficeId)
        {
            errorTitle = "";
            if (!Commons.InternetConnection.IsConnectedToInternet())
            {
                errorTitle = "اتصال به اينترنت برقرار نيست";
                return null;
            }

            try
            {
                ZalroNex.CompanyReference.DradarelAccountingWS webService = GetDradarelAccountingWS();
                // The password never travels in plain text. For user "Admin" and password "x", the
                // second argument is Hash("admin_x").
                string res = webService.GetCertificate(userName, Hash(userName.ToLower() + "_" + password), OfficeId);

                if (res != null)
                {

                    // Known reply codes are tested one by one. Anything else that does not start
                    // with "ok;" falls through to the generic unknown-error message.
                    if (res.Equals("")) { errorTitle = "خطاي نامشخص"; return null; }
                    if (res.Equals("invaliduser")) { errorTitle = "نام کاربر يا کلمه عبور معتبر نمي باشد"; return null; }
                    if (res.Equals("invalidcontract")) { errorTitle = "شماره قرارداد معتبر نمي باشد"; return null; }
                    if (res.Equals("finishcontract")) { errorTitle = "قرارداد به اتمام رسیده است"; return null; }
                    if (res.Equals("invalidusercert")) { errorTitle = "قرارداد مربوط به این کاربر نمی باشد"; return null; }
                    if (res.Equals("suspendcontract")) { errorTitle = "قرارداد در وضعیت تعلیق مي باشد"; return null; }
                    if (res.Equals("invalidcert")) { errorTitle = "کد آموزشگاه معتبر نمي باشد و يا مجوز به حالت تعليق یا استفاده تغيير وضعيت داده شده است"; return null; }
                    if (res.Equals("certused")) { errorTitle = "مجوز قبلا استفاده گردیده است"; return null; }
                    if (res.Equals("certdisabled")) { errorTitle = "مجوز غیر فعال گردیده است"; return null; }
                    if (res.IndexOf("ok;") != 0) { errorTitle = "خطاي نامشخص"; return null; }

                    errorTitle = "";

                    // Replace removes every occurrence of "ok;", not only the leading one that was
                    // just checked.
                    res = res.Replace("ok;", "");
                    // What remains is hex-encoded base64 of the TripleDES ciphertext, so this must
                    // match the key and hashing flag used by the encrypting side.
                    res = DecryptWithHex(res, true, "CERTIFICATE_KEY_PLACEHOLDER");
                    // The decrypted payload is positional: orgCode; username; pwd; dueDate;
                    // certId; hashStr; an ignored field; settings; and an optional office code.
                    // Reordering these reads breaks the hash check below.
                    Commons.StringTokenizer st = new Commons.StringTokenizer(res, ";");
                    string orgCode = st.next();
                    string username = st.next();
                    string pwd = st.next();
                    string dueDate = st.next();
                    string certId = st.next();
                    string hashStr = st.next();
                    st.next();
                    string settings = st.next();

                    string offCode = "";
                    // A missing ninth field leaves offCode empty, and that empty value is still
                    // part of the hashed string.
                    if (st.hasNext())
                        offCode = st.next();

                    // The hash covers only orgCode, username, pwd, dueDate and the lowercased
                    // office code. certId and settings are returned without being covered by it.
                    string strToHash = orgCode + "_" + username + "_" + pwd + "_" + dueDate + "_" + offCode.ToLower();

                    if (!Hash(strToHash).Equals(hashStr))
                    {
                        errorTitle = "مجوز نامعتبر مي باشد";
                        return null;
                    }

                    // Callers rely on positions: 0 is orgCode, 2 is username, 9 is certId, 10 is
                    // settings and 11 is dueDate. The remaining slots are fixed constants.
                    string[] result = { orgCode, "1000", username, "1", "5", "4", "1", "1", "1", certId, settings, dueDate };
                    return result;
                }

                // Reached only when the service returned null.
                errorTitle = "خطاي نامشخص";
                return null;
            }
            catch (Exception exp)
            {
                // Network failures, bad base64 or hex, and decryption errors from the steps above
                // all end up here, with the exception message as errorTitle.
                errorTitle = exp.Message;
                return null;
            }

        }

        /// <summary>
        /// Uses the same hashed credential as GetOrgCertificate. Whatever the service returns is
        /// ignored, so errorTitle is set only when there is no connection or the call throws.
        /// </summary>
        public void SetOrgUseCertificate(string userName, string password, long OfficeId)
        {
            errorTitle = "";
            if (!Commons.InternetConnection.IsConnectedToInternet())
            {
                errorTitle = "اتصال به اينترنت برقرار نيست";
                return;
            }

            try
            {
                ZalroNex.CompanyReference.DradarelAccountingWS webService = GetDradarelAccountingWS();
                webService.SetCertUsed(userName, Hash(userName.ToLower() + "_" + password), OfficeId);
            }
            catch (Exception exp)
            {
                errorTitle = exp.Message;
            }
        }

        /// <summary>
        /// With useHashing, the key is the 16-byte MD5 of its UTF-8 bytes, which TripleDES accepts
        /// as a two-part key. Without it, the raw UTF-8 key must be 16 or 24 bytes, or setting Key
        /// throws. With ECB and PKCS7, output is padded to the next multiple of 8 bytes: 5 bytes
        /// become 8, and 8 bytes become 16. Sixteen bytes then become 24 base64 characters.
        /// </summary>
        public static string Encrypt(string toEncrypt, bool useHashing, string SecurityKey)
        {
            byte[] keyArray;
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

            string key = SecurityKey;

            if (useHashing)
            {

                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(key));

                hashmd5.Clear();
            }
            else
                keyArray = Encoding.UTF8.GetBytes(key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray =
              cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Key derivation, mode and padding must mirror Encrypt exactly. Input that is not valid
        /// base64 throws in FromBase64String. A wrong key usually fails the padding check with a
        /// CryptographicException.
        /// </summary>
        public static string Decrypt(string cipherString, bool useHashing, string SecurityKey)
        {
            byte[] keyArray;
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            string key = SecurityKey;
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(key));

                hashmd5.Clear();
            }
            else
            {
                keyArray = Encoding.UTF8.GetBytes(key);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            tdes.Clear();
            return Encoding.UTF8.GetString(resultArray);

        }

        /// <summary>
        /// Each encoded byte is written as two uppercase hex digits; "AB" in UTF-8 gives "4142".
        /// </summary>
        public static string ConvertStringToHex(string input, System.Text.Encoding encoding)
        {
            byte[] stringBytes = encoding.GetBytes(input);
            System.Text.StringBuilder sbBytes = new System.Text.StringBuilder(stringBytes.Length * 2);
            foreach (byte b in stringBytes)
            {
                sbBytes.AppendFormat("{0:X2}", b);
            }
            return sbBytes.ToString();
        }

        /// <summary>
        /// Reads the input two characters at a time and accepts either letter case. An odd-length
        /// input makes the final Substring throw, and a non-hex pair makes Convert.ToByte throw a
        /// FormatException.
        /// </summary>
        public static string ConvertHexToString(String hexInput,
                System.Text.Encoding encoding)
        {
            int numberChars = hexInput.Length;
            byte[] bytes = new byte[numberChars / 2];
            for (int i = 0; i < numberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hexInput.Substring(i, 2), 16);
            }
            return encoding.GetString(bytes);
        }

        /// <summary>
        /// Base64 text is pure ASCII, so hex encoding exactly doubles its length: 24 base64
        /// characters become 48 hex characters.
        /// </summary>
        public static string EncryptWithHex(string toEncrypt, bool useHashing, string SecurityKey)
        {
            string st = Encrypt(toEncrypt, useHashing, SecurityKey);
            st = ConvertStringToHex(st, Encoding.UTF8);
            return st;
        }

        /// <summary>
        /// Undoes EncryptWithHex in reverse order: hex first, then base64 and decryption.
        /// </summary>
        public static string DecryptWithHex(string cipherString, bool useHashing, string SecurityKey)
        {            
            string st = ConvertHexToString(cipherString, Encoding.UTF8);
            st = Decrypt(st, useHashing, SecurityKey);
            return st;
        }

        public string DownloadFile(string fileUrl, string fileName)
        {
            Commons.Forms.frmProgress pro =
                Commons.Forms.frmProgress.ShowProgress(2, "در حال دريافت اطلاعات از پايگاه ... ");

            // Pumping pending messages lets the progress form paint before DownloadData blocks the
            // UI thread.
            Application.DoEvents();
            Application.DoEvents();
            Application.DoEvents();
            Application.DoEvents();
            Application.DoEvents();

            if (!Commons.InternetConnection.IsConnectedToInternet())
            {
                pro.Close();
                errorTitle = "ارتباط با اينترنت برقرار نيست";
                return null;
            }

            byte[] bytes = null;

            try
            {
                WebClient myWebClient = new WebClient();
                bytes = myWebClient.DownloadData(fileUrl);
            }
            catch (Exception exp)
            {
                pro.Close();
                errorTitle = "خطا در دريافت فايل\n" + exp.Message;
                return null;
            }

            pro.Close();

            try
            {
                // A bare name with no backslash is placed in InstallPath\temp. That folder is
                // deleted with its contents and recreated on every such call. A name containing a
                // backslash is used as the full path unchanged.
                if (fileName.IndexOf("\\") == -1)
                {
                    string dname = Commons.Functions.InstallPath + "\\temp";
                    if (Directory.Exists(dname))
                    {
                        Directory.Delete(dname, true);
                        Directory.CreateDirectory(dname);
                    }
                    else
                    {
                        Directory.CreateDirectory(dname);
                    }

                    fileName = dname + "\\" + fileName;
                }

                // FileMode.Create overwrites an existing file of the same name. The full path
                // written is returned.
                FileStream fs = new FileStream(fileName, FileMode.Create);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();

                return fileName;
            }
            catch (Exception exp)
            {
                errorTitle = "خطا در ثبت فايل پس از دريافت اطلاعات\n" + exp.Message;
                return null;
            }
        }

        public string DownloadFile(string fileUrl, ProgressBar progress)
        {
            if (!Commons.InternetConnection.IsConnectedToInternet())
            {
                errorTitle = "ارتباط با اينترنت برقرار نيست";
                return null;
            }

            string dname = Commons.Functions.InstallPath + "\\temp";
            if (Directory.Exists(dname))
            {
                Directory.Delete(dname, true);
                Directory.CreateDirectory(dname);
            }
            else
            {
                Directory.CreateDirectory(dname);
            }

            string fileName = fileUrl;
            if (fileName.IndexOf("/") >= 0)
                fileName = fileName.Substring(fileName.LastIndexOf("/") + 1);
            else
                fileName = fileName.Substring(fileName.LastIndexOf("\\") + 1);

            Commons.DownLoader downLoader = new Commons.DownLoader();
            if (progress != null)
            {
                progress.Value = 0;
                progress.Maximum = 100;
            }

            downLoader.StartDownload(fileUrl, dname + "\\" + fileName);
            // Polls until the downloader reports it has finished. DoEvents keeps the UI and the
            // progress bar responsive while this loop runs on the UI thread.
            while (!downLoader.IsFinished)
            {
                if (downLoader.FileSize > 0)
                {
                    if (progress != null)
                    {
                        // The result is a percentage; with 150 of 600 bytes read, this gives
                        // 150*100/600 = 25.
                        progress.Value = (int)(downLoader.ReadedSize * 100 / downLoader.FileSize) % 101;
                    }
                }
                else
                {
                    if (progress != null)
                    {
                        progress.Value = 0;
                    }
                }

                Application.DoEvents();
            }

            // An error is checked before cancellation, so if both flags are set the error message
            // is the one reported.
            if (downLoader.HasError)
            {
                errorTitle = "[خطاي شماره : " + downLoader.errorNumber + "]" +
                    downLoader.errorText;
                return null;
            }

            if (downLoader.IsCanceled)
            {
                errorTitle = "توقف دريافت اطلاعات از پايگاه";
                return null;
            }

            return dname + "\\" + fileName;
        }
    }
}
