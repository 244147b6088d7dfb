/*
 * Records an application error as an exception that fills in customer and system details from
 * settings when created. It then saves itself to a packed file under the install path and shows
 * itself in a modal error form. SaveMessage writes a one-row DataSet, SendMessage uploads the
 * saved bytes through a web service and rewrites the file with the sent flag, and Delete removes
 * the file. LoadErrorMessage rebuilds an instance from a saved file without saving again or
 * opening the form. SavedFileName ties these steps together, so later calls act on the file
 * recorded by the constructor or the loader.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Commons
{
    public class ErrorMessage : System.Exception
    {
        public string CostumerEmail = "";
        public string CostumerPhone = "";
        public string CostumerID = "";
        public string SystemVersion = "";
        public string SystemName = "";
        public string FileName = "";
        public string Function = "";
        public string Describtion = "";
        public string Stack = "";
        public long HappenDate;
        public long HappenTime;
        public bool SendToCompany = false;
        public string SavedFileName = "";

        /// <summary>
        /// If reading CostumerID from settings throws, the constructor returns at once. The other
        /// fields keep their empty defaults, nothing is saved, no form is shown, and SavedFileName
        /// stays empty.
        /// </summary>
        public ErrorMessage(string FileName, string Function, string Message, string Describtion, string Stack): base(Message)
        {
            try
            {
                CostumerID = Commons.Properties.Settings.Default.CostumerID;
            }
            catch
            {
                return;
            }
            CostumerEmail = Commons.Properties.Settings.Default.CostumerEmail;
            CostumerPhone = Commons.Properties.Settings.Default.CostumerPhone;
            SystemVersion = Commons.Properties.Settings.Default.SystemVersion;
            SystemName = Commons.Properties.Settings.Default.SystemName;

            this.FileName = FileName;
            this.Function = Function;
            this.Describtion = Describtion;
            this.Stack = Stack;
            this.HappenDate = DateTimeManager.GetNowDateLong();
            this.HappenTime = DateTimeManager.GetNowTime();

            this.SendToCompany = false;
            // Saving comes before the form, so the form receives an instance whose SavedFileName
            // already names the written file.
            SavedFileName = SaveMessage(true);

            Commons.Forms.frmShowErrorMessage f = new Commons.Forms.frmShowErrorMessage(this);
            // ShowDialog blocks the constructor until the form closes, so code creating this error
            // continues only after that.
            f.ShowDialog();

        }

        /// <summary>
        /// Skips the settings, the save and the dialog. LoadErrorMessage uses it to rebuild
        /// instances from saved files.
        /// </summary>
        private ErrorMessage(string Message) : base(Message)
        {
        }


        public string SaveMessage(bool IsNew)
        {
            //ذخيره اطلاعات در يک دي اس
            System.Data.DataTable t = new System.Data.DataTable();
            // These column names are the keys that LoadErrorMessage reads back.
            t.Columns.Add("CostumerID");
            t.Columns.Add("CostumerEmail");
            t.Columns.Add("CostumerPhone");
            t.Columns.Add("SystemVersion");
            t.Columns.Add("SystemName");
            t.Columns.Add("FileName");
            t.Columns.Add("Function");
            t.Columns.Add("Describtion");
            t.Columns.Add("Stack");
            t.Columns.Add("Message");
            t.Columns.Add("HappenDate");
            t.Columns.Add("HappenTime");
            t.Columns.Add("SendToCompany");

            System.Data.DataRow r = t.NewRow();
            r["CostumerID"] = this.CostumerID;
            r["CostumerEmail"] = this.CostumerEmail;
            r["CostumerPhone"] = this.CostumerPhone;
            r["SystemVersion"] = this.SystemVersion;
            r["SystemName"] = this.SystemName;
            r["FileName"] = this.FileName;
            r["Function"] = this.Function;
            r["Describtion"] = this.Describtion;
            r["Stack"] = this.Stack;
            r["Message"] = this.Message;
            r["HappenDate"] = this.HappenDate;
            r["HappenTime"] = this.HappenTime;
            // Stored as text "1" or "0". LoadErrorMessage treats only "1" as sent.
            r["SendToCompany"] = this.SendToCompany ? "1" : "0";
            t.Rows.Add(r);

            System.Data.DataSet d = new System.Data.DataSet();
            d.Tables.Add(t);
            string di = Commons.Properties.Settings.Default.InstallPath + "\\ErrorsMessage";
            if (!Directory.Exists(di)) { Directory.CreateDirectory(di); }
            byte[] b = DataPacker.PackDataSet(d);

            // Example: SystemName "S", HappenDate 20 and HappenTime 5 give
            // ...\ErrorsMessage\S_20_5.info. Two errors with the same system, date and time values
            // share a name, and the later write replaces the earlier file.
            string fileName = di + "\\" + SystemName + "_" + HappenDate + "_" + HappenTime + ".info";
            // When IsNew is false, the file recorded earlier is overwritten in place. The
            // directory is still checked and created above.
            if (!IsNew) fileName = SavedFileName;
            File.WriteAllBytes(fileName, b);

            return fileName;
        }

        /// <summary>
        /// Returns true only when the service replies true. In that case the flag is persisted by
        /// rewriting the same file. A false reply or any exception returns false and leaves the
        /// file unchanged.
        /// </summary>
        public bool SendMessage()
        {
            try
            {
                string fileName = SavedFileName;
                byte[] b = File.ReadAllBytes(fileName);
                Commons.ErrorMessageReference.ErrorMessageWebService ws = new Commons.ErrorMessageReference.ErrorMessageWebService();
                if (Commons.Properties.Settings.Default.UseProxyServer)
                {
                    ws.Proxy = Functions.GetProxySetting();
                }
                if (ws.UploadErrorMessage(b) == true)
                {
                    this.SendToCompany = true;
                    SaveMessage(false);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Returns false only if File.Delete throws. A file that does not exist still yields true.
        /// </summary>
        public bool Delete()
        {
            try
            {
                string fileName = SavedFileName;
                File.Delete(fileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the first row of the first table in the unpacked DataSet. Any failure in reading,
        /// unpacking or parsing makes it return null.
        /// </summary>
        static public ErrorMessage LoadErrorMessage(string fileName)
        {
            try
            {
                System.Data.DataSet d;
                System.Data.DataRow r;

                byte[] b = File.ReadAllBytes(fileName);
                d = DataPacker.UnpackData(b);
                r = d.Tables[0].Rows[0];

                ErrorMessage em = new ErrorMessage(r["Message"].ToString());
                em.CostumerEmail = r["CostumerEmail"].ToString();
                // These three columns fall back to the current settings when reading them throws,
                // for example when the saved table has no such column.
                try
                {
                    em.SystemVersion = r["SystemVersion"].ToString();
                }
                catch
                {
                    em.SystemVersion = Commons.Properties.Settings.Default.SystemVersion;
                }
                try
                {
                    em.CostumerPhone = r["CostumerPhone"].ToString();
                }
                catch
                {
                    em.CostumerPhone = Commons.Properties.Settings.Default.CostumerPhone;
                }
                try
                {
                    em.CostumerID = r["CostumerID"].ToString();
                }
                catch
                {
                    em.CostumerID = Commons.Properties.Settings.Default.CostumerID;
                }
                em.SystemName = r["SystemName"].ToString();
                em.FileName = r["FileName"].ToString();
                em.Function = r["Function"].ToString();
                em.Describtion = r["Describtion"].ToString();
                em.Stack = r["Stack"].ToString();
                // The date and time are parsed from text. Non-numeric values throw, and the outer
                // catch turns that into null.
                em.HappenDate = Convert.ToInt64(r["HappenDate"].ToString());
                em.HappenTime = Convert.ToInt64(r["HappenTime"].ToString());
                em.SendToCompany = r["SendToCompany"].ToString().Equals("1");
                em.SavedFileName = fileName;

                return em;
            }
            catch
            {
                return null;
            }
        }

    }
}
