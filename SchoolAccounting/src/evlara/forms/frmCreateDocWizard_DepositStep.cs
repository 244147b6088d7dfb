/*
 * Builds the two-row voucher for wizard steps in which an amount leaves the step's account and
 * goes into a cash or bank account. The base constructor gets an empty next-step name, the step's
 * account is set as creditor, and the deposit account starts as the cash box account. For a loaded
 * voucher, LoadRows reads the accounts, amount and bill number back from its rows.
 * IsOtherAccountsValid checks the deposit account, and CreateDocRows writes the pair of rows. The
 * two AddRows overrides place the deposit account and bill number controls before and after the
 * amount.
 */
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
    /// The steps in which money goes into a cash or bank account (debtor) from the step's account
    /// (creditor), with an optional bill number. They are the last step of their kind.
    /// </summary>
    public class frmCreateDocWizard_DepositStep : frmCreateDocWizard_AccountStep
    {
        public Label lblDepositAccount;
        public TextBox txtDepositAccount;
        public Button btnSelectDepositAccount;
        public Label lblBillNo;
        public TextBox txtBillNo;

        /// <summary>
        /// The cash or bank account the money goes into (debtor row).
        /// </summary>
        public long DepositAccountId = -1;

        protected frmCreateDocWizard_DepositStep(docClass doc, bool createMode, string docType)
            : base(doc, createMode, docType, "")
        {
            accountIsDebtor = false;
            DepositAccountId = Accounts.SandooghAccountId;
        }

        /// <summary>
        /// Any debtor row sets the deposit account. Every creditor row adds to the amount, and the
        /// last one names the step's account. For rows bank 500 debtor, loan 300 creditor and loan
        /// 200 creditor, this yields bank, loan and 500. Rows with neither side above zero are
        /// skipped. This method writes into txtBillNo, so AddRowsAfterAmount must have created that
        /// box first.
        /// </summary>
        protected override void LoadRows(List<docRowClass> rows)
        {
            long amount = 0;
            foreach (docRowClass row in rows)
            {
                if (row.debtor > 0)
                    DepositAccountId = row.accountId;
                else if (row.creditor > 0)
                {
                    AccountId = row.accountId;
                    amount += row.creditor;
                    if (row.docRowDetails != null && row.docRowDetails.Count > 0)
                        txtBillNo.Text = row.docRowDetails[0].billNo;
                }
            }
            numAmount.Value = amount;
        }

        public override void ShowAccounts()
        {
            base.ShowAccounts();
            txtDepositAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(DepositAccountId);
        }

        protected override bool IsOtherAccountsValid()
        {
            // CheckAccount shows its own message, so only the same-account case needs one here; a
            // debtor and a creditor row of the same amount on one account would cancel out.
            if (!frmCreateDocWizard_DocType.CheckAccount(DepositAccountId, "واریز به")) return false;
            if (AccountId == DepositAccountId)
            {
                FarsiMSG.Show("حساب " + accountName + " و حساب واریز به نباید یکی باشند");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Debtor cash/bank, creditor the step's account, both for the amount. The bill number,
        /// when given, becomes a detail of the creditor row.
        /// </summary>
        protected override List<docRowClass> CreateDocRows(long amount)
        {
            List<docRowClass> rows = new List<docRowClass>();
            // Row orders 5 and 10 put the debtor row first.
            docRowClass item = frmCreateDocWizard_DocType.CreateDocRow(DepositAccountId, amount, 0, 5);
            rows.Add(item);
            item = frmCreateDocWizard_DocType.CreateDocRow(AccountId, 0, amount, 10);
            // A blank or whitespace-only bill number adds no detail; the trimmed number is both
            // the detail's bill number and part of its title.
            if (!txtBillNo.Text.Trim().Equals(""))
                frmCreateDocWizard_DocType.AddDocRowDetail(item, "فیش شماره " + txtBillNo.Text.Trim(), amount, txtBillNo.Text.Trim());
            rows.Add(item);
            return rows;
        }

        private void btnSelectDepositAccount_Click(object sender, EventArgs e)
        {
            // A cancelled pick leaves DepositAccountId and the text box unchanged.
            frmCreateDocWizard_DocType.SelectAccount(ref DepositAccountId, txtDepositAccount, FilterAccountTypes.All);
        }

        protected override void AddRowsBeforeAmount()
        {
            this.lblDepositAccount = new Label();
            this.txtDepositAccount = new TextBox();
            this.btnSelectDepositAccount = new Button();
            AddAccountRow(this.lblDepositAccount, this.txtDepositAccount, this.btnSelectDepositAccount, "DepositAccount", "واریز به حساب:", new EventHandler(this.btnSelectDepositAccount_Click));
        }

        protected override void AddRowsAfterAmount()
        {
            this.lblBillNo = new Label();
            this.txtBillNo = new TextBox();
            AddTextRow(this.lblBillNo, this.txtBillNo, "BillNo", "شماره فیش:", 254, 140);
        }
    }
}
