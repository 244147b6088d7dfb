using System;
using System.Collections.Generic;
using System.Windows.Forms;

using AccountingEngin;
using Commons;
using Commons.Controls;
using common;

namespace evlara.forms
{
    /// <summary>
    /// Loan instalment voucher, first half: the loan account is made debtor for the principal
    /// part of the instalment and the loan fee account for its fee part. The payment-type step
    /// then adds the cash, bank or cheque row that balances them.
    /// </summary>
    public class frmCreateDocWizard_PardakhtGhestVam : frmCreateDocWizard_AccountStep
    {
        public Label lblKarmozdAccount;
        public TextBox txtKarmozdAccount;
        public Button btnSelectKarmozdAccount;
        public Label lblKarmozdAmount;
        public NumberBox numKarmozdAmount;

        /// <summary>
        /// The loan fee (cost) account, debited with the fee part.
        /// </summary>
        public long KarmozdAccountId = -1;

        public frmCreateDocWizard_PardakhtGhestVam(docClass doc, bool createMode)
            : base(doc, createMode, frmCreateDocWizard_DocType.PardakhtGhestVamDocType, CreateDocWizardSteps.SetPaymentTypeStep)
        {
            accountName = "وام";
            accountFilter = FilterAccountTypes.All;
            amountMessage = "مبلغ اصل قسط را وارد نمایید";
            AccountId = Accounts.VamDaryaftiAccountId;
            InitializeComponent("frmCreateDocWizard_PardakhtGhestVam", "ایجاد سند - پرداخت قسط وام",
                "پرداخت قسط وام" + Environment.NewLine + "حساب وام، مبلغ اصل قسط و کارمزد آن را مشخص نمایید؛ نحوه پرداخت در مرحله بعد تعیین می شود",
                "VamAccount", "حساب وام:", "اصل قسط (ریال):");
            LoadData();
        }

        protected override void LoadRows(List<docRowClass> rows)
        {
            // The first debtor row is the principal, a second one the fee.
            int debtorRows = 0;
            foreach (docRowClass row in rows)
            {
                if (row.debtor <= 0)
                    continue;
                debtorRows++;
                if (debtorRows == 1)
                {
                    AccountId = row.accountId;
                    numAmount.Value = row.debtor;
                }
                else if (debtorRows == 2)
                {
                    KarmozdAccountId = row.accountId;
                    numKarmozdAmount.Value = row.debtor;
                }
            }
        }

        public override void ShowAccounts()
        {
            base.ShowAccounts();
            txtKarmozdAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(KarmozdAccountId);
        }

        public override bool IsDataEntryValid()
        {
            if (!base.IsDataEntryValid()) return false;
            if (numKarmozdAmount.Value > 0)
            {
                if (!frmCreateDocWizard_DocType.CheckAccount(KarmozdAccountId, "کارمزد وام")) return false;
            }
            return true;
        }

        protected override string GetDefaultTitle()
        {
            return "بابت پرداخت قسط وام " + frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }

        /// <summary>
        /// A debtor row for the principal and, when a fee is given, a debtor row for the fee; the
        /// next step balances them.
        /// </summary>
        protected override List<docRowClass> CreateDocRows(long amount)
        {
            List<docRowClass> rows = base.CreateDocRows(amount);
            if (numKarmozdAmount.Value > 0)
                rows.Add(frmCreateDocWizard_DocType.CreateDocRow(KarmozdAccountId, numKarmozdAmount.Value, 0, 10));
            return rows;
        }

        private void btnSelectKarmozdAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref KarmozdAccountId, txtKarmozdAccount, FilterAccountTypes.Costs);
        }

        protected override void AddRowsAfterAmount()
        {
            this.lblKarmozdAccount = new Label();
            this.txtKarmozdAccount = new TextBox();
            this.btnSelectKarmozdAccount = new Button();
            this.lblKarmozdAmount = new Label();
            this.numKarmozdAmount = new NumberBox();
            AddAccountRow(this.lblKarmozdAccount, this.txtKarmozdAccount, this.btnSelectKarmozdAccount, "KarmozdAccount", "حساب کارمزد وام:", new EventHandler(this.btnSelectKarmozdAccount_Click));
            AddNumberRow(this.lblKarmozdAmount, this.numKarmozdAmount, "KarmozdAmount", "کارمزد (ریال):");
        }
    }
}
