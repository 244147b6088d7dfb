using System;
using System.Windows.Forms;
using Commons;
using Commons.Forms;
using common;
using AppSettings = ZalroNex.Properties.Settings;

namespace SchoolAccounting
{
    /// <summary>
    /// پشتيبان گيري از اطلاعات آموزشگاه جاري و بازيابي آن از منوي اصلي.
    /// A backup is a folder of packed files, one per table plus BackupSetting.bak and
    /// BackupTablesName.bak, written and read by DatabaseUpdater.
    /// </summary>
    partial class frmHome
    {
        /// <summary>
        /// تهيه نسخه پشتيبان: every table of the current school is written into the folder the
        /// user picks; files of an older backup with the same names are replaced.
        /// </summary>
        public void CreateBackup()
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "پوشه ذخيره نسخه پشتيبان را انتخاب کنيد";
            fd.ShowNewFolderButton = true;
            if (fd.ShowDialog() != DialogResult.OK)
                return;
            CreateBackup(fd.SelectedPath);
        }

        private void CreateBackup(string path)
        {
            frmProgress frm = frmProgress.ShowProgress(1, "در حال تهيه نسخه پشتيبان...");
            try
            {
                new DatabaseUpdater().CreateBackup(path, frm.progressBar1);
            }
            catch (Exception exp)
            {
                frm.Close();
                FarsiMSG.Show("تهيه نسخه پشتيبان انجام نشد\n" + exp.Message);
                return;
            }
            frm.Close();
            FarsiMSG.Show("نسخه پشتيبان با موفقيت ذخيره گرديد\nمحل ذخيره : " + path);
        }

        /// <summary>
        /// بازيابي نسخه پشتيبان: the backup in the folder the user picks is checked and repaired,
        /// then replaces every table of the current database. The load is done by SqlBulkCopy,
        /// so it works on SQL Server only; on another database the user is told so.
        /// </summary>
        public void RestoreBackup()
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "پوشه نسخه پشتيبان را انتخاب کنيد";
            fd.ShowNewFolderButton = false;
            if (fd.ShowDialog() != DialogResult.OK)
                return;
            if (FarsiMSG.Show("تمام اطلاعات فعلي حذف و اطلاعات نسخه پشتيبان جايگزين آن مي شود\nآيا ادامه مي دهيد؟", "بازيابي نسخه پشتيبان", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.NO) != DialogResult.Yes)
                return;
            RestoreBackup(fd.SelectedPath);
        }

        private void RestoreBackup(string path)
        {
            // RestoreBackup switches the current school to the one of the backup before it loads;
            // when the restore fails the program stays on its own school.
            long orgId = AppSettings.Default.currentOrgId;
            frmProgress frm = frmProgress.ShowProgress(1, "در حال بازيابي نسخه پشتيبان...");
            try
            {
                new DatabaseUpdater().RestoreBackup(false, path, frm.progressBar1);
            }
            catch (Exception exp)
            {
                frm.Close();
                AppSettings.Default.currentOrgId = orgId;
                string msg = "بازيابي نسخه پشتيبان انجام نشد\n" + exp.Message;
                if (ConnectionSetting.CurrentDatabaseType != DatabaseType.SqlServer
                    && ConnectionSetting.CurrentDatabaseType != DatabaseType.SQLExpress)
                    msg += "\nثبت اطلاعات نسخه پشتيبان فقط در بانک اطلاعاتي SQL Server امکان پذير است";
                FarsiMSG.Show(msg);
                return;
            }
            frm.Close();
            FarsiMSG.Show("بازيابي نسخه پشتيبان با موفقيت انجام شد\nبراي ادامه کار برنامه را دوباره اجرا کنيد");
        }
    }
}
