using System;
using System.Collections.Generic;
using Commons;
using Commons.Forms;
using Commons.Print;
using AccountingEngin;
using common;
using StudentTeacherManagment;
using AppSettings = ZalroNex.Properties.Settings;

namespace SchoolAccounting
{
    /// <summary>
    /// The document jobs of the accounting menu: renumbering, rebuilding the books, checking the
    /// documents and closing the year, each on the current school and fiscal year.
    /// </summary>
    partial class frmHome
    {
        /// <summary>
        /// The most errors listed in one message; the rest are only counted.
        /// </summary>
        private const int MAX_LISTED_ERRORS = 15;

        /// <summary>
        /// مرتب نمودن اسناد: numbers the documents of the year again, in the order of their dates.
        /// </summary>
        public void OrderDocs()
        {
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            if (FarsiMSG.Show("شماره اسناد " + FiscalYears.getFiscalYearTitle(fiscalYearId) + " بر اساس تاريخ سند از نو داده شود؟", "مرتب نمودن اسناد", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.NO) != System.Windows.Forms.DialogResult.Yes)
                return;
            DocManager docManager = new DocManager();
            docManager.generateDocNo(fiscalYearId);
            FarsiMSG.Show("اسناد سال مالي بر اساس تاريخ مرتب و شماره گذاري شدند");
        }

        /// <summary>
        /// بازسازي اسناد: the cost, revenue and permanent flags of the accounts are passed down the
        /// tree, then the books are rebuilt: empty documents removed and the daily-book pages set.
        /// </summary>
        public void RestoreInformation()
        {
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            if (FarsiMSG.Show("بازسازي حسابها و اسناد " + FiscalYears.getFiscalYearTitle(fiscalYearId) + " انجام شود؟", "بازسازي اسناد", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.NO) != System.Windows.Forms.DialogResult.Yes)
                return;
            Accounts.RestoreAccounts();
            frmProgress progress = frmProgress.ShowProgress(6, "در حال بازسازي اسناد...");
            DocManager docManager = new DocManager();
            docManager.restoring_books(progress.progressBar1, PaperTypeClass.Load(PrintManagment.GetPrintFontsFileName()));
            progress.Close();
            STVariables.AccountsChanged = true;
            FarsiMSG.Show("بازسازي اسناد با موفقيت انجام شد" + Environment.NewLine + "تعداد صفحات دفتر روزنامه: " + docManager.getDailyEndPageNo(AppSettings.Default.currentOrgId, fiscalYearId));
        }

        /// <summary>
        /// بررسي اشکالات: the checks of CheckErrors on the current fiscal year, and what they find.
        /// </summary>
        public void CleanDocsBug()
        {
            errorDetail[] errors = new CheckErrors().getErrors();
            if (errors == null)
            {
                FarsiMSG.Show("اشکالي در اسناد سال مالي جاري يافت نشد");
                return;
            }
            FarsiMSG.Show(GetErrorsText(errors), "بررسي اشکالات", FarsiMSGBtn.OK, FarsiMSGDefaultBtn.YES);
        }

        /// <summary>
        /// عمليات بستن سال مالي: when the year is fit to close, the temporary accounts are closed
        /// into the profit and loss summary, the closing document empties every permanent account
        /// into the closing balance account, the documents are made final and the year is marked
        /// closed.
        /// </summary>
        public void CloseFiscalYear()
        {
            long orgId = AppSettings.Default.currentOrgId;
            int fiscalYearId = AppSettings.Default.currentFiscalYearId;
            string fiscalYearTitle = FiscalYears.getFiscalYearTitle(fiscalYearId);
            if (FiscalYears.isFiscalYearClosed(orgId, fiscalYearId))
            {
                FarsiMSG.Show(fiscalYearTitle + " قبلا بسته شده است");
                return;
            }
            DocManager docManager = new DocManager();
            int closeAble = docManager.isCloseAble(fiscalYearId);
            if (closeAble == 1)
            {
                FarsiMSG.Show("در " + fiscalYearTitle + " سندي ثبت نشده است");
                return;
            }
            if (closeAble == 2)
            {
                FarsiMSG.Show("همه اسناد " + fiscalYearTitle + " قطعي نشده اند");
                return;
            }
            if (closeAble == 3)
            {
                FarsiMSG.Show("اسناد " + fiscalYearTitle + " داراي اشکال هستند" + Environment.NewLine + "ابتدا اشکالات را از منوي بررسي اشکالات رفع نمائيد");
                return;
            }
            if (Accounts.getAccountById(Accounts.SoodZianAccountId) == null || Accounts.getAccountById(Accounts.TarazEkhtetamieAccountId) == null)
            {
                FarsiMSG.Show("حساب خلاصه سود و زيان و حساب تراز اختتامي در تنظيمات تعيين نشده اند");
                return;
            }
            if (FarsiMSG.Show("پس از بستن سال مالي سند بستن حسابهاي موقت و سند اختتاميه ثبت مي شوند" + Environment.NewLine + fiscalYearTitle + " بسته شود؟", "بستن سال مالي", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.NO) != System.Windows.Forms.DialogResult.Yes)
                return;

            frmProgress progress = frmProgress.ShowProgress(4, "در حال بستن سال مالي...");
            long endDate = FiscalYears.getFiscalYearEndDate(fiscalYearId);
            string yearCondition = "(docs.fiscalYearId=" + fiscalYearId + ")";

            docClass temporaryDoc = CreateCloseDoc(fiscalYearId, endDate, evlara.forms.frmCreateDocWizard_DocType.CloseTemporaryAccountsDocType,
                yearCondition + "AND(docrows.accountId IN (SELECT ID FROM Account WHERE (HasChild=0)AND(IsPermanent=0)))",
                Accounts.SoodZianAccountId, false);
            progress.Increase();
            docClass lastDoc = CreateCloseDoc(fiscalYearId, endDate, evlara.forms.frmCreateDocWizard_DocType.LastDocType,
                yearCondition + "AND(docrows.accountId IN (SELECT ID FROM Account WHERE (HasChild=0)AND(IsPermanent=1)AND(ID<>" + Accounts.TarazEkhtetamieAccountId + ")))",
                Accounts.TarazEkhtetamieAccountId, true);
            progress.Increase();

            DBAccess db = DBAccess.GetDB("docs");
            db.Condition = "(fiscalYearId=" + fiscalYearId + ")";
            List<long> docIds = db.GetValuesArrayAsLong("docId");
            db.DisConnect();
            foreach (long docId in docIds)
                docManager.SetFinalized(docId);
            progress.Increase();
            FiscalYears.setClosed(orgId, fiscalYearId);
            progress.Increase();
            progress.Close();

            string result = fiscalYearTitle + " بسته شد";
            if (temporaryDoc != null)
                result += Environment.NewLine + "سند بستن حسابهاي موقت به شماره " + temporaryDoc.docNo;
            if (lastDoc != null)
                result += Environment.NewLine + "سند اختتاميه به شماره " + lastDoc.docNo;
            FarsiMSG.Show(result);
        }

        /// <summary>
        /// One document that brings the remainder of every leaf account the condition selects to
        /// zero, dated at the end of the year. The other side goes to closeAccountId: as one row
        /// for the difference, or, with twoSided, as one row for all the debtor remainders and
        /// one for all the creditor remainders. Returns null when no account has a remainder.
        /// </summary>
        private docClass CreateCloseDoc(int fiscalYearId, long issueDate, string docType, string condition, long closeAccountId, bool twoSided)
        {
            DocManager docManager = new DocManager();
            amountSumClass[] sums = docManager.getAccountsSum(condition);
            if (sums == null)
                return null;

            docClass doc = new docClass();
            doc.fiscalYearId = fiscalYearId;
            doc.issueDate = issueDate;
            doc.title = docType;
            doc.DocType = docType;
            doc.attachment = "";
            doc.docRows = new List<docRowClass>();
            long debtorSum = 0;
            long creditorSum = 0;
            foreach (amountSumClass sum in sums)
            {
                if (sum.DebtorRemainder == 0 && sum.CreditorRemainder == 0)
                    continue;
                docRowClass row = new docRowClass();
                row.accountId = sum.accountId;
                row.autoAccountItemCode = "";
                // A debtor remainder is credited and a creditor remainder is debited.
                row.creditor = sum.DebtorRemainder;
                row.debtor = sum.CreditorRemainder;
                debtorSum += row.debtor;
                creditorSum += row.creditor;
                doc.docRows.Add(row);
            }
            if (doc.docRows.Count == 0)
                return null;

            if (twoSided)
            {
                if (creditorSum > 0)
                    doc.docRows.Add(new docRowClass() { accountId = closeAccountId, debtor = creditorSum, autoAccountItemCode = "" });
                if (debtorSum > 0)
                    doc.docRows.Add(new docRowClass() { accountId = closeAccountId, creditor = debtorSum, autoAccountItemCode = "" });
                doc.debtorSum = debtorSum + creditorSum;
            }
            else
            {
                // Revenues left over are the profit, credited to the summary account; costs left
                // over are the loss, debited to it.
                if (debtorSum > creditorSum)
                    doc.docRows.Add(new docRowClass() { accountId = closeAccountId, creditor = debtorSum - creditorSum, autoAccountItemCode = "" });
                else if (creditorSum > debtorSum)
                    doc.docRows.Add(new docRowClass() { accountId = closeAccountId, debtor = creditorSum - debtorSum, autoAccountItemCode = "" });
                doc.debtorSum = Math.Max(debtorSum, creditorSum);
            }
            doc.creditorSum = doc.debtorSum;
            doc.docNo = docManager.getProperDocNo(fiscalYearId);
            return docManager.createDoc(doc);
        }

        /// <summary>
        /// The errors one to a line: the document or the account, then the message.
        /// </summary>
        private static string GetErrorsText(errorDetail[] errors)
        {
            string text = "تعداد " + errors.Length + " اشکال يافت شد:";
            for (int i = 0; i < errors.Length && i < MAX_LISTED_ERRORS; i++)
            {
                text += Environment.NewLine + (i + 1) + "- ";
                if (errors[i].docNo > 0)
                    text += "سند شماره " + errors[i].docNo + " تاريخ " + DateTimeManager.ChangeDate(errors[i].docDate) + " : ";
                if (errors[i].accountTitle != null && !errors[i].accountTitle.Equals("-"))
                    text += errors[i].accountTitle + " : ";
                text += errors[i].msg;
            }
            if (errors.Length > MAX_LISTED_ERRORS)
                text += Environment.NewLine + "و " + (errors.Length - MAX_LISTED_ERRORS) + " مورد ديگر";
            return text;
        }
    }
}
