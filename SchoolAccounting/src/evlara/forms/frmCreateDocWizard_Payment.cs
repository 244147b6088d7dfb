using System;
using System.Windows.Forms;

using Commons;
using common;

namespace evlara.forms
{
    /// <summary>
    /// Payment voucher, first half: the cost (or other) account paid is made debtor for the
    /// amount. The payment-type step then adds the cash, bank or cheque row that balances it.
    /// </summary>
    public class frmCreateDocWizard_Payment : frmCreateDocWizard_AccountStep
    {
        public frmCreateDocWizard_Payment(docClass doc, bool createMode)
            : base(doc, createMode, frmCreateDocWizard_DocType.PaymentDocType, CreateDocWizardSteps.SetPaymentTypeStep)
        {
            accountName = "هزینه";
            accountFilter = FilterAccountTypes.Costs;
            InitializeComponent("frmCreateDocWizard_Payment", "ایجاد سند - سند پرداخت",
                "سند پرداخت" + Environment.NewLine + "حسابی را که وجه بابت آن پرداخت می شود و مبلغ را مشخص نمایید؛ نحوه پرداخت در مرحله بعد تعیین می شود",
                "CostAccount", "بابت (حساب هزینه):", "مبلغ (ریال):");
            LoadData();
        }

        protected override string GetDefaultTitle()
        {
            return "بابت پرداخت " + frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }
    }
}
