/*
 * Starts the accounting program: it sets install paths and defaults, checks and updates the
 * database, loads the current school, and runs the home form only after a successful login.
 * LoadSchool copies the first Org row into the saved settings and STVariables, loads settings,
 * fiscal years and accounts in that order, then saves the settings.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Commons;
using common;
using StudentTeacherManagment;
using AppSettings = ZalroNex.Properties.Settings;

namespace SchoolAccounting
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Functions.InstallPath = Application.StartupPath;
            Functions.SystemName = Application.ProductName;
            Functions.SystemVersion = MyVariables.SoftwareVersion.ToString();
            // An empty name means none was set; it then defaults to a file in the install folder.
            if (Functions.DatabaseConnectionFileName.Equals(""))
                Functions.DatabaseConnectionFileName = Functions.InstallPath + "\\Connection.info";
            if (Functions.SqLiteDefaultFile.Equals(""))
                Functions.SqLiteDefaultFile = Functions.InstallPath + "\\accountingTemp.db";
            InternetConnection.CheckInternetConnection = AppSettings.Default.CheckInternetConnection;

            // If the connection check fails, the program exits before any update or login.
            if (!new ConnectionSettingWizard().CheckDatabaseSetting()) return;
            new DatabaseUpdater().StartUpdate();
            evlara.forms.frmSendToPortal.SetDBAccessSentTables();
            LoadSchool();

            frmLogin login = new frmLogin();
            // Any result but OK, such as a closed login window, ends the program.
            if (login.ShowDialog() != DialogResult.OK) return;
            Application.Run(new frmHome());
        }

        /// <summary>
        /// مدرسه جاری، تنظیمات، سالهای مالی و حسابها
        /// </summary>
        public static void LoadSchool()
        {
            DBAccess db = DBAccess.GetDB("Org");
            DataTable org = db.LoadRecords();
            // With no Org row, the saved org id and title keep their earlier values and
            // STVariables is not given them.
            if (!db.IsEmptyTable(org))
            {
                AppSettings.Default.currentOrgId = Convert.ToInt64(org.Rows[0]["ID"]);
                AppSettings.Default.currentOrgTitle = org.Rows[0]["Title"].ToString();
                STVariables.CurrentOrgId = AppSettings.Default.currentOrgId;
                STVariables.CurrentOrgName = AppSettings.Default.currentOrgTitle;
                STVariables.VabastegiType = (VabastegiTypes)db.GetValueAsInt("VabastegiType");
            }
            frmSetting.LoadSetting();
            STVariables.docWorker = new DocWorker();
            AccountingEngin.FiscalYears.loadFiscalYears();
            // The fiscal year is read only after the fiscal years are loaded.
            STVariables.FiscalYearId = AppSettings.Default.currentFiscalYearId;
            AccountingEngin.Accounts.loadAccounts();
            // Saving keeps the org id and title set above.
            AppSettings.Default.Save();
        }
    }
}
