using System;
using System.Windows.Forms;

using Commons;
using common;

namespace evlara.forms
{
    /// <summary>
    /// Receipt voucher: the money goes into a cash or bank account (debtor) and comes from the
    /// chosen revenue or receivable account (creditor). This is the last step of its kind.
    /// </summary>
    public class frmCreateDocWizard_Recieve : frmCreateDocWizard_DepositStep
    {
        public frmCreateDocWizard_Recieve(docClass doc, bool createMode)
            : base(doc, createMode, frmCreateDocWizard_DocType.SaveRecievesDocType)
        {
            accountName = "دریافت از";
            accountFilter = FilterAccountTypes.Revenue;
            InitializeComponent("frmCreateDocWizard_Recieve", "ایجاد سند - سند دریافت",
                "سند دریافت" + Environment.NewLine + "حسابی که وجه از آن دریافت شده و صندوق یا بانکی که وجه به آن واریز شده را مشخص نمایید",
                "RecieveAccount", "دریافت از حساب:", "مبلغ (ریال):");
            LoadData();
        }

        protected override string GetDefaultTitle()
        {
            return "بابت دریافت از " + frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }
    }
}
