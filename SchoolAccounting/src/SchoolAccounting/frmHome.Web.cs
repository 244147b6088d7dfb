using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Commons;
using AccountingEngin;
using common;
using AppSettings = ZalroNex.Properties.Settings;

namespace SchoolAccounting
{
    /// <summary>
    /// The jobs of the main menu that talk to the company's web services: program update, error
    /// reports and the school's certificate. The service addresses are in the program's settings.
    /// </summary>
    partial class frmHome
    {
        /// <summary>
        /// بروزرساني نرم افزار: asks the updater service for a version newer than
        /// MyVariables.SoftwareVersion and downloads its files into SystemUpdate\DownLoaded under
        /// the install folder.
        /// </summary>
        public void UpdateSoftware()
        {
            if (!InternetConnection.IsConnectedToInternet())
            {
                FarsiMSG.Show("ارتباط با اینترنت برقرار نیست");
                return;
            }

            SystemUpdater updater = new SystemUpdater();
            long remoteVersion = 0;
            long publishDate = 0;
            string[] urls;
            try
            {
                if (!updater.ExistSystemUpdate(ref remoteVersion, ref publishDate))
                {
                    FarsiMSG.Show("نسخه جديدتري براي نرم افزار وجود ندارد\nنسخه فعلي : " + MyVariables.SoftwareVersion);
                    return;
                }
                string str = "نسخه جديد نرم افزار موجود است\n";
                str = str + "شماره نسخه : " + remoteVersion + "\n";
                str = str + "تاريخ انتشار : " + DateTimeManager.ChangeDate(publishDate) + "\n\n";
                str = str + "فايلهاي بروزرساني دريافت شوند؟";
                if (FarsiMSG.Show(str, "بروزرساني نرم افزار", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.YES) != DialogResult.Yes)
                    return;
                urls = updater.GetUpdatedFilesURL();
            }
            catch (Exception exp)
            {
                FarsiMSG.Show("خطا در ارتباط با سرور بروزرساني\n" + exp.Message);
                return;
            }

            string dname = Functions.InstallPath + "\\SystemUpdate\\DownLoaded";
            if (!Directory.Exists(dname)) Directory.CreateDirectory(dname);

            SendAndRecieveManager manager = new SendAndRecieveManager();
            foreach (string url in urls)
            {
                string fileName = Uri.UnescapeDataString(url.Substring(url.LastIndexOf("/") + 1));
                if (manager.DownloadFile(url, dname + "\\" + fileName) == null)
                {
                    FarsiMSG.Show(manager.errorTitle);
                    return;
                }
            }

            FarsiMSG.Show("فايلهاي بروزرساني دريافت گرديد\nتعداد فايلها : " + urls.Length + "\nمحل ذخيره : " + dname);
        }

        /// <summary>
        /// ارسال خطاها به شرکت: the saved error reports; the dialog's send button uploads them.
        /// </summary>
        public void SendError()
        {
            new Commons.Forms.frmShowAllErrorMessages().ShowDialog();
        }

        /// <summary>
        /// دريافت مشخصات آموزشگاه: asks the company's licence service for the current school's
        /// certificate with the user's account there, and shows the answer.
        /// </summary>
        public void GetOrgSpecification()
        {
            string userName;
            string password;
            if (!AskCompanyUser(out userName, out password))
                return;

            SendAndRecieveManager manager = new SendAndRecieveManager();
            string[] cert = manager.GetOrgCertificate(userName, password, AppSettings.Default.currentOrgId);
            if (cert == null)
            {
                FarsiMSG.Show("دريافت مشخصات آموزشگاه انجام نشد\n" + manager.errorTitle);
                return;
            }
            FarsiMSG.Show("مشخصات آموزشگاه دريافت گرديد\nکد آموزشگاه : " + cert[0] + "\nتاريخ اعتبار : " + cert[11]);
        }

        /// <summary>
        /// User name and password of the school's account with the company.
        /// </summary>
        private bool AskCompanyUser(out string userName, out string password)
        {
            Form frm = new Form();
            Label label1 = new Label();
            Label label2 = new Label();
            TextBox txtUsername = new TextBox();
            TextBox txtPassword = new TextBox();
            Button btnOK = new Button();
            Button btnCancel = new Button();
            label1.Location = new Point(200, 20);
            label1.Size = new Size(80, 20);
            label1.Text = "نام کاربری :";
            txtUsername.Location = new Point(20, 18);
            txtUsername.Size = new Size(170, 22);
            txtUsername.Name = "txtUsername";
            label2.Location = new Point(200, 52);
            label2.Size = new Size(80, 20);
            label2.Text = "رمز عبور :";
            txtPassword.Location = new Point(20, 50);
            txtPassword.Size = new Size(170, 22);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(110, 90);
            btnOK.Size = new Size(80, 27);
            btnOK.Text = "تائيد";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(20, 90);
            btnCancel.Size = new Size(80, 27);
            btnCancel.Text = "انصراف";
            frm.AcceptButton = btnOK;
            frm.CancelButton = btnCancel;
            frm.ClientSize = new Size(300, 130);
            frm.Controls.AddRange(new Control[] { label1, txtUsername, label2, txtPassword, btnOK, btnCancel });
            frm.Font = this.Font;
            frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            frm.MaximizeBox = false;
            frm.MinimizeBox = false;
            frm.Name = "frmCompanyUser";
            frm.RightToLeft = RightToLeft.Yes;
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.Text = "دريافت مشخصات آموزشگاه";

            bool ok = frm.ShowDialog() == DialogResult.OK;
            userName = txtUsername.Text.Trim();
            password = txtPassword.Text;
            frm.Dispose();
            return ok;
        }
    }
}
