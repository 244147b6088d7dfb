using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Commons;
using Commons.Print;
using AccountingEngin;
using accounting.report;
using StudentTeacherManagment;
using AppSettings = ZalroNex.Properties.Settings;

namespace SchoolAccounting
{
    /// <summary>
    /// The printed books and lists of the main menu, for the current school and fiscal year.
    /// Each job is shown in a print preview from which the user prints.
    /// </summary>
    partial class frmHome
    {
        /// <summary>
        /// دفتر روزنامه: every daily page of the year. The work table DocRowsTemp is rebuilt and
        /// paged first, so the book shows the documents as they are now.
        /// </summary>
        public void PrintDailyBook()
        {
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            string schoolName = AppSettings.Default.currentOrgTitle;
            DocManager docManager = new DocManager();
            docManager.PrepareDataForSingleSchool(0);
            docManager.generateDailyPageNoTemp(fiscalYearId);
            long[] pageNos = docManager.getDailyPageNos(AppSettings.Default.currentOrgId, fiscalYearId);
            if (pageNos.Length == 0)
            {
                FarsiMSG.Show("سندي براي چاپ در دفتر روزنامه وجود ندارد");
                return;
            }
            ShowReport("دفتر روزنامه",
                delegate(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
                {
                    return new rptDailys(doc, schoolName, fiscalYearId, pageNos, 0, 0, paperType);
                });
        }

        /// <summary>
        /// دفتر كل over the whole fiscal year of the main account (the top of the tree) that holds
        /// the account the user picks; the account picker offers only accounts without sub
        /// accounts.
        /// </summary>
        public void PrintGeneralBook()
        {
            long accountId = 0;
            if (!SelectPrintAccount(ref accountId))
                return;
            common.AccountClass account = Accounts.getAccountById(accountId);
            while (account != null && account.parentId > 0)
            {
                accountId = account.parentId;
                account = Accounts.getAccountById(accountId);
            }
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            string schoolName = AppSettings.Default.currentOrgTitle;
            long startDate = FiscalYears.getFiscalYearStartDate(fiscalYearId);
            long endDate = FiscalYears.getFiscalYearEndDate(fiscalYearId);
            new DocManager().PrepareDataForSingleSchool(0);
            ShowReport("دفتر كل",
                delegate(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
                {
                    return new rptGenerals(doc, schoolName, fiscalYearId, accountId, 0, 0, 0, startDate, endDate, true, paperType);
                });
        }

        /// <summary>
        /// دفتر معين of one account, picked by the user, over the whole fiscal year.
        /// </summary>
        public void PrintMiddleBook()
        {
            long accountId = 0;
            if (!SelectPrintAccount(ref accountId))
                return;
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            string schoolName = AppSettings.Default.currentOrgTitle;
            long startDate = FiscalYears.getFiscalYearStartDate(fiscalYearId);
            long endDate = FiscalYears.getFiscalYearEndDate(fiscalYearId);
            new DocManager().PrepareDataForSingleSchool(0);
            ShowReport("دفتر معين",
                delegate(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
                {
                    return new rptMedium(doc, schoolName, fiscalYearId, accountId, 0, 0, 0, startDate, endDate, paperType);
                });
        }

        /// <summary>
        /// تراز آزمايشي چهار ستوني of the whole fiscal year.
        /// </summary>
        public void PrintBalances()
        {
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            string schoolName = AppSettings.Default.currentOrgTitle;
            long startDate = FiscalYears.getFiscalYearStartDate(fiscalYearId);
            long endDate = FiscalYears.getFiscalYearEndDate(fiscalYearId);
            new DocManager().PrepareDataForSingleSchool(0);
            ShowReport("تراز آزمايشي",
                delegate(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
                {
                    return new rptBalance(doc, schoolName, fiscalYearId, startDate, endDate, paperType);
                });
        }

        /// <summary>
        /// اسناد تجميع شده: the documents summed per month, as a daily book (rptDailysTajmi)
        /// followed by the monthly ledger of every main account (rptGeneralsTajmi), in one job.
        /// </summary>
        public void AsnadeTajmiShode()
        {
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            string schoolName = AppSettings.Default.currentOrgTitle;
            DocManager docManager = new DocManager();
            docManager.PrepareDataForSingleSchool(0);
            bool hasFirst = false;
            docManager.PrepareDataPerMonthes(ref hasFirst);
            // Pages the monthly rows again and keeps the DocRowsTemp3 copy that rptDailysTajmi
            // counts each month's rows in.
            docManager.generateDailyPageNoTempTajmi();
            long[] pageNos = docManager.getDailyPageNosTajmi(AppSettings.Default.currentOrgId, fiscalYearId);
            if (pageNos.Length == 0)
            {
                FarsiMSG.Show("سندي براي تجميع در اين سال مالي وجود ندارد");
                return;
            }

            List<CreateReport> reports = new List<CreateReport>();
            reports.Add(delegate(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
            {
                return new rptDailysTajmi(doc, schoolName, fiscalYearId, pageNos, 0, 0, hasFirst, paperType);
            });
            DBAccess db = DBAccess.GetDB();
            db.SelectSql = "SELECT DISTINCT AccountID FROM DocRowsTemp WHERE AccountID IN (SELECT ID FROM Account WHERE ParentId=0)";
            db.OrderBy = "AccountID";
            List<long> accountIds = db.GetValuesArrayAsLong("AccountID");
            db.DisConnect();
            foreach (long id in accountIds)
            {
                long accountId = id;
                reports.Add(delegate(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
                {
                    return new rptGeneralsTajmi(doc, schoolName, fiscalYearId, accountId, hasFirst, paperType);
                });
            }
            ShowReport("اسناد تجميع شده", reports.ToArray());
        }

        /// <summary>
        /// The active documents of the fiscal year, one voucher after another by document number.
        /// The daily-book pages of the document rows are set first, as بازسازي اسناد sets them,
        /// so each voucher names the page it is on.
        /// </summary>
        public void DocsList()
        {
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            long orgId = AppSettings.Default.currentOrgId;
            PaperTypeClass paper = PaperTypeClass.Load(PrintManagment.GetPrintFontsFileName());
            new DocManager().generateDailyPageNo(fiscalYearId, paper.Width - (paper.MarginLeft + paper.MarginRight));
            DBAccess db = DBAccess.GetDB("Docs");
            db.Condition = "(fiscalYearId=" + fiscalYearId + ")AND(IsActive=1)";
            db.OrderBy = "docNo";
            long[] docIds = db.GetValuesArrayAsLong("docId").ToArray();
            db.DisConnect();
            if (docIds.Length == 0)
            {
                FarsiMSG.Show("در اين سال مالي سندي ثبت نشده است");
                return;
            }
            ShowReport("ليست اسناد",
                delegate(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
                {
                    return new rptDocs(doc, orgId, fiscalYearId, docIds, paperType);
                });
        }

        /// <summary>
        /// The minutes of every finance council session of the fiscal year, one after another.
        /// </summary>
        public void SessionList()
        {
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            long orgId = AppSettings.Default.currentOrgId;
            DBAccess db = DBAccess.GetDB("sessions");
            db.Condition = "fiscalYearId=" + fiscalYearId;
            db.OrderBy = "sessionDate, sessionNo";
            List<CreateReport> reports = new List<CreateReport>();
            foreach (long id in db.GetValuesArrayAsLong("sessionId"))
            {
                long sessionId = id;
                reports.Add(delegate(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
                {
                    return new rptSessions(doc, orgId, fiscalYearId, sessionId, paperType);
                });
            }
            db.DisConnect();
            if (reports.Count == 0)
            {
                FarsiMSG.Show("در اين سال مالي صورتجلسه اي ثبت نشده است");
                return;
            }
            ShowReport("ليست صورتجلسات", reports.ToArray());
        }

        /// <summary>
        /// Fonts and paper of the printed reports; the next print uses what is saved here.
        /// </summary>
        public void PaperAndFontSetting()
        {
            frmSetPrintFonts frm = new frmSetPrintFonts(PrintManagment.GetPrintFontsFileName());
            frm.ShowDialog(this);
        }

        private bool SelectPrintAccount(ref long accountId)
        {
            return STVariables.docWorker.SelectAccount(ref accountId, true, common.FilterAccountTypes.All);
        }

        private void ShowReport(string title, params CreateReport[] reports)
        {
            new ReportPrinter(title, reports).ShowPreview(this);
        }
    }
}
