using System;
using System.Windows.Forms;

using AccountingEngin;
using Commons;
using common;

namespace evlara.forms
{
    /// <summary>
    /// Petty-cash return voucher: the holder gives back what is left of the advance. The cash or
    /// bank account is debtor and the petty-cash account is creditor. This is the last step of its
    /// kind.
    /// </summary>
    public class frmCreateDocWizard_ReturnTankhahRemain : frmCreateDocWizard_DepositStep
    {
        public Button btnRemain;

        public frmCreateDocWizard_ReturnTankhahRemain(docClass doc, bool createMode)
            : base(doc, createMode, frmCreateDocWizard_DocType.ReturnTankhahRemainDocType)
        {
            accountName = "تنخواه";
            accountFilter = FilterAccountTypes.All;
            AccountId = Accounts.TankhahAccountId;
            InitializeComponent("frmCreateDocWizard_ReturnTankhahRemain", "ایجاد سند - برگشت مانده تنخواه",
                "برگشت مانده تنخواه" + Environment.NewLine + "حساب تنخواه و صندوق یا بانکی که مانده تنخواه به آن برگشت داده شده را مشخص نمایید",
                "TankhahAccount", "حساب تنخواه:", "مبلغ (ریال):");
            LoadData();
        }

        protected override string GetDefaultTitle()
        {
            return "بابت برگشت مانده تنخواه " + frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }

        /// <summary>
        /// Fills the amount with the debtor remainder of the petty-cash account in this fiscal year.
        /// </summary>
        private void btnRemain_Click(object sender, EventArgs e)
        {
            if (!frmCreateDocWizard_DocType.CheckAccount(AccountId, "تنخواه")) return;
            DocManager man = new DocManager();
            amountSumClass sum = man.getAccountSum(ZalroNex.Properties.Settings.Default.currentFiscalYearId, AccountId);
            if (sum == null)
                numAmount.Value = 0;
            else
                numAmount.Value = sum.DebtorRemainder;
        }

        protected override void AddRowsAfterAmount()
        {
            this.btnRemain = AddAmountButton("btnRemain", "مانده تنخواه", new EventHandler(this.btnRemain_Click));
            base.AddRowsAfterAmount();
        }
    }
}
