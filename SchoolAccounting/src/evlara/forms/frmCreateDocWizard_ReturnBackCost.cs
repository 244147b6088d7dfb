using System;
using System.Windows.Forms;

using Commons;
using common;

namespace evlara.forms
{
    /// <summary>
    /// Returned-cost voucher: money paid for a cost comes back. The cash or bank account is debtor
    /// and the cost account is creditor. This is the last step of its kind.
    /// </summary>
    public class frmCreateDocWizard_ReturnBackCost : frmCreateDocWizard_DepositStep
    {
        public frmCreateDocWizard_ReturnBackCost(docClass doc, bool createMode)
            : base(doc, createMode, frmCreateDocWizard_DocType.ReturnBackCostDocType)
        {
            accountName = "هزینه";
            accountFilter = FilterAccountTypes.Costs;
            InitializeComponent("frmCreateDocWizard_ReturnBackCost", "ایجاد سند - برگشت هزینه",
                "سند برگشت هزینه" + Environment.NewLine + "حساب هزینه ای که وجه آن برگشت داده شده و صندوق یا بانکی که وجه به آن واریز شده را مشخص نمایید",
                "CostAccount", "حساب هزینه:", "مبلغ (ریال):");
            LoadData();
        }

        protected override string GetDefaultTitle()
        {
            return "بابت برگشت هزینه " + frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }
    }
}
