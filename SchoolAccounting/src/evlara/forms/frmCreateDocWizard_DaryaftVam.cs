using System;
using System.Windows.Forms;

using AccountingEngin;
using Commons;
using common;

namespace evlara.forms
{
    /// <summary>
    /// Loan received voucher, first half: the loan account is made creditor for the amount
    /// received. The payment-type step then adds the cash or bank row the money went into.
    /// </summary>
    public class frmCreateDocWizard_DaryaftVam : frmCreateDocWizard_AccountStep
    {
        public frmCreateDocWizard_DaryaftVam(docClass doc, bool createMode)
            : base(doc, createMode, frmCreateDocWizard_DocType.DaryaftVamDocType, CreateDocWizardSteps.SetPaymentTypeStep)
        {
            accountName = "وام";
            accountFilter = FilterAccountTypes.All;
            accountIsDebtor = false;
            AccountId = Accounts.VamDaryaftiAccountId;
            InitializeComponent("frmCreateDocWizard_DaryaftVam", "ایجاد سند - دریافت وام",
                "دریافت وام" + Environment.NewLine + "حساب وام و مبلغ دریافتی را مشخص نمایید؛ صندوق یا بانکی که وام به آن واریز شده در مرحله بعد تعیین می شود",
                "VamAccount", "حساب وام:", "مبلغ وام (ریال):");
            LoadData();
        }

        protected override string GetDefaultTitle()
        {
            return "بابت دریافت وام " + frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }
    }
}
