using System;
using System.Windows.Forms;

using AccountingEngin;
using Commons;
using common;

namespace evlara.forms
{
    /// <summary>
    /// Tax payment voucher, first half: the tax payable account is made debtor for the amount
    /// paid. The payment-type step then adds the cash, bank or cheque row that balances it.
    /// </summary>
    public class frmCreateDocWizard_Maliat : frmCreateDocWizard_AccountStep
    {
        public Button btnMaliatRemain;

        public frmCreateDocWizard_Maliat(docClass doc, bool createMode)
            : base(doc, createMode, frmCreateDocWizard_DocType.MaliatDocType, CreateDocWizardSteps.SetPaymentTypeStep)
        {
            accountName = "مالیات پرداختنی";
            accountFilter = FilterAccountTypes.All;
            AccountId = Accounts.MaliatPardakhtaniAccountId;
            InitializeComponent("frmCreateDocWizard_Maliat", "ایجاد سند - پرداخت مالیات",
                "پرداخت مالیات" + Environment.NewLine + "مبلغ مالیات پرداختی را مشخص نمایید؛ نحوه پرداخت در مرحله بعد تعیین می شود",
                "MaliatAccount", "مالیات پرداختنی:", "مبلغ (ریال):");
            LoadData();
        }

        protected override string GetDefaultTitle()
        {
            return "بابت پرداخت مالیات";
        }

        /// <summary>
        /// Fills the amount with the creditor remainder of the tax payable account in this fiscal
        /// year, i.e. the tax still owed.
        /// </summary>
        private void btnMaliatRemain_Click(object sender, EventArgs e)
        {
            long maliatAmount = 0;
            long payAmount = 0;
            DocManager man = new DocManager();
            man.CheckMaliatMaxAmount(ZalroNex.Properties.Settings.Default.currentFiscalYearId, ref maliatAmount, ref payAmount);
            numAmount.Value = maliatAmount;
        }

        protected override void AddRowsAfterAmount()
        {
            this.btnMaliatRemain = AddAmountButton("btnMaliatRemain", "مانده مالیات", new EventHandler(this.btnMaliatRemain_Click));
        }
    }
}
