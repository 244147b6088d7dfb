/*
 * Works out and adds the single row that balances a voucher whose earlier rows do not balance.
 * loadData takes out the row added on an earlier visit, sums the remaining rows, sets IsPayment
 * and Amount and relabels the controls for paying or receiving. The radio buttons, the account
 * picker and cheque issuing set AccountId and the cheque fields. IsDataEntryValid checks them, and
 * FillDoc appends the row and remembers it in paymentRow. loadData must run before each display
 * and FillDoc only after validation, so the rows measured never include this step's own row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AccountingEngin;
using Commons;
using Commons.Controls;
using common;
using StudentTeacherManagment;

namespace evlara.forms
{
    /// <summary>
    /// Last step of the payment-like vouchers (payment, tax, loan instalment, loan received). The
    /// previous step leaves its rows unbalanced; this step adds the one row that balances them, on
    /// the cash account, a bank account, or a bank account through a newly issued cheque. When the
    /// rows lack a creditor, money is paid out (creditor row); when they lack a debtor, money came
    /// in (debtor row), and a cheque cannot be used.
    /// </summary>
    public class frmCreateDocWizard_SetPaymnetType : frmCreateDocWizard_Step
    {
        public Label lblAmount;
        public NumberBox numAmount;
        public GroupBox grpPaymentType;
        public RadioButton rdoNaghdi;
        public RadioButton rdoBank;
        public RadioButton rdoCheque;
        public Label lblAccount;
        public TextBox txtAccount;
        public Button btnSelectAccount;
        public Label lblFishNo;
        public TextBox txtFishNo;
        public Button btnIssueCheque;
        public Label lblCheque;

        /// <summary>
        /// The cash or bank account of the balancing row.
        /// </summary>
        public long AccountId = -1;
        /// <summary>
        /// The cheque issued in this step, -1 for none, with what was read back from Cheques.
        /// </summary>
        public long ChequeId = -1;
        /// <summary>
        /// Bank account of the issued cheque, read back after issuing; picking the cheque option
        /// again restores AccountId to it, and it stays -1 until a cheque with a bank account is
        /// issued.
        /// </summary>
        public long ChequeBankAccountId = -1;
        public long ChequeSerialNo = 0;
        public long ChequeAmount = 0;
        /// <summary>
        /// True when the balancing row is a creditor row (money paid out).
        /// </summary>
        public bool IsPayment = true;
        /// <summary>
        /// The amount of the balancing row: the difference of the other rows.
        /// </summary>
        public long Amount = 0;

        /// <summary>
        /// The row this step added last time, so a later visit can take it out again.
        /// </summary>
        docRowClass paymentRow = null;

        public frmCreateDocWizard_SetPaymnetType(docClass doc, bool createMode)
        {
            // Controls are created first because the lines below use them. Checking rdoNaghdi
            // fires rdoPaymentType_CheckedChanged, which already selects the cash account and
            // shows its title.
            InitializeComponent();
            SetDoc(doc, createMode, frmCreateDocWizard_DocType.PaymentDocType);
            rdoNaghdi.Checked = true;
            AccountId = Accounts.SandooghAccountId;
            loadData();
        }

        /// <summary>
        /// Takes out the row added on an earlier visit and measures what the other rows lack. The
        /// wizard calls it before every display, because the previous step may have changed.
        /// </summary>
        public void loadData()
        {
            if (doc.docRows == null)
                doc.docRows = new List<docRowClass>();
            // Without this removal a second visit would count this step's own row, find the
            // voucher balanced and get Amount 0.
            if (paymentRow != null)
            {
                doc.docRows.Remove(paymentRow);
                paymentRow = null;
                frmCreateDocWizard_DocType.SetDocSums(doc);
            }
            long debtor = 0;
            long creditor = 0;
            foreach (docRowClass row in doc.docRows)
            {
                debtor += row.debtor;
                creditor += row.creditor;
            }
            // Example: a principal debtor row of 1,000,000 and a fee debtor row of 50,000 give
            // IsPayment true and Amount 1,050,000, so a creditor row follows. A single creditor
            // row of 5,000,000 gives IsPayment false and a debtor row. Equal sums give IsPayment
            // true with Amount 0, which IsDataEntryValid rejects.
            IsPayment = debtor >= creditor;
            Amount = Math.Abs(debtor - creditor);
            numAmount.Value = Amount;

            if (IsPayment)
            {
                lblHeader.Text = "نحوه پرداخت" + Environment.NewLine + "مبلغ سند از کجا پرداخت شده است؟ صندوق، حواله بانکی یا صدور چک";
                lblAccount.Text = "پرداخت از حساب:";
                grpPaymentType.Text = "نحوه پرداخت";
                rdoBank.Text = "حواله بانکی";
                rdoCheque.Enabled = true;
            }
            else
            {
                lblHeader.Text = "نحوه دریافت" + Environment.NewLine + "مبلغ سند به کجا واریز شده است؟ صندوق یا حساب بانکی";
                lblAccount.Text = "واریز به حساب:";
                grpPaymentType.Text = "نحوه دریافت";
                rdoBank.Text = "واریز به بانک";
                // Cash is checked before the cheque option is disabled, so a disabled option never
                // stays checked. That change also resets AccountId to the cash account through the
                // CheckedChanged handler.
                if (rdoCheque.Checked)
                    rdoNaghdi.Checked = true;
                rdoCheque.Enabled = false;
            }
            SetControlsState();
        }

        /// <summary>
        /// Only a bank transfer takes a bill number, and only a cheque can be issued or reported.
        /// </summary>
        void SetControlsState()
        {
            txtFishNo.Enabled = rdoBank.Checked;
            btnIssueCheque.Enabled = rdoCheque.Checked;
            lblCheque.Visible = rdoCheque.Checked;
            ShowAccounts();
        }

        public void ShowAccounts()
        {
            txtAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }

        /// <summary>
        /// The cheque issued here, or null when the voucher is not paid by cheque.
        /// </summary>
        public IEnumerable<long> getChequeIds()
        {
            // Gives null rather than an empty list, both when another option is chosen and when no
            // cheque has been issued yet.
            if (!rdoCheque.Checked || ChequeId <= 0)
                return null;
            List<long> ids = new List<long>();
            ids.Add(ChequeId);
            return ids;
        }

        public override bool IsDataEntryValid()
        {
            if (Amount <= 0)
            {
                FarsiMSG.Show("مبلغی برای پرداخت وجود ندارد");
                return false;
            }
            if (rdoCheque.Checked)
            {
                if (ChequeId <= 0)
                {
                    FarsiMSG.Show("ابتدا چک را صادر نمایید");
                    return false;
                }
                // ChequeAmount is read back from the saved cheque, so a change made in the cheque
                // form shows up here.
                if (ChequeAmount != Amount)
                {
                    FarsiMSG.Show("مبلغ چک صادر شده با مبلغ سند برابر نیست");
                    return false;
                }
            }
            if (!frmCreateDocWizard_DocType.CheckAccount(AccountId, IsPayment ? "پرداخت" : "واریز")) return false;
            // doc.docRows holds only the earlier rows here, because loadData took this step's row
            // out and FillDoc has not yet run.
            foreach (docRowClass row in doc.docRows)
            {
                if (row.accountId == AccountId)
                {
                    FarsiMSG.Show("حساب " + (IsPayment ? "پرداخت" : "واریز") + " با حساب مرحله قبل یکی است");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the balancing row: a creditor row when paying, a debtor row when receiving. A bank
        /// transfer keeps its bill number, and a cheque row is marked as a cheque and linked to
        /// the cheque through its payment.
        /// </summary>
        public override void FillDoc()
        {
            if (doc.docRows == null)
                doc.docRows = new List<docRowClass>();
            // Order grows in steps of 5 after the existing rows; for example, two rows give 15.
            int rowOrder = (doc.docRows.Count + 1) * 5;
            docRowClass item;
            if (IsPayment)
                item = frmCreateDocWizard_DocType.CreateDocRow(AccountId, 0, Amount, rowOrder);
            else
                item = frmCreateDocWizard_DocType.CreateDocRow(AccountId, Amount, 0, rowOrder);

            // A bank transfer with an empty bill number gets a plain row with no payment or detail
            // attached.
            if (rdoBank.Checked && !txtFishNo.Text.Trim().Equals(""))
            {
                item.payment = new DocRowPaymentClass();
                item.payment.docRowId = -1;
                item.payment.chequeId = -1;
                item.payment.fishNo = txtFishNo.Text.Trim();
                frmCreateDocWizard_DocType.AddDocRowDetail(item, "فیش شماره " + txtFishNo.Text.Trim(), Amount, txtFishNo.Text.Trim());
            }
            else if (rdoCheque.Checked)
            {
                // The cheque row carries the cheque id in its payment, so the saved row can be
                // tied to the issued cheque.
                item.IsCheque = true;
                item.payment = new DocRowPaymentClass();
                item.payment.docRowId = -1;
                item.payment.chequeId = ChequeId;
                item.payment.fishNo = "";
                frmCreateDocWizard_DocType.AddDocRowDetail(item, "چک شماره " + ChequeSerialNo, Amount, "");
            }
            doc.docRows.Add(item);
            // Remembered so that returning to this step lets loadData remove exactly this row.
            paymentRow = item;
            frmCreateDocWizard_DocType.SetDocSums(doc);
        }

        private void rdoPaymentType_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rdo = (RadioButton)sender;
            // Each switch raises the event for the button that lost its check as well, so only the
            // newly checked one is handled.
            if (!rdo.Checked) return;
            // Cash sets the cash account. A bank transfer clears the account, so the cash or
            // cheque account is not carried over and a bank account must be picked. A cheque
            // restores the issued cheque's bank account, or -1 if none has been issued.
            if (rdoNaghdi.Checked)
                AccountId = Accounts.SandooghAccountId;
            else if (rdoBank.Checked)
                AccountId = -1;
            else if (rdoCheque.Checked)
                AccountId = ChequeBankAccountId;
            SetControlsState();
        }

        private void btnSelectAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref AccountId, txtAccount, FilterAccountTypes.All);
        }

        /// <summary>
        /// Issues a cheque for the amount, then takes its bank account, serial and amount from the
        /// saved cheque, since the user may change them in the cheque form.
        /// </summary>
        private void btnIssueCheque_Click(object sender, EventArgs e)
        {
            // An id of 0 or less means no cheque was issued, and any earlier cheque fields stay as
            // they were.
            long id = STVariables.docWorker.IssueCheque(Amount);
            if (id <= 0)
                return;
            ChequeId = id;
            long bankAccountId = -1;
            long serialNo = 0;
            // When GetChequeInfo fails, the amount falls back to Amount and the serial stays 0.
            long amount = Amount;
            if (frmCreateDocWizard_DocType.GetChequeInfo(ChequeId, ref bankAccountId, ref serialNo, ref amount))
            {
                // A cheque without a bank account leaves AccountId and ChequeBankAccountId
                // unchanged.
                if (bankAccountId > 0)
                {
                    ChequeBankAccountId = bankAccountId;
                    AccountId = bankAccountId;
                }
            }
            ChequeSerialNo = serialNo;
            ChequeAmount = amount;
            lblCheque.Text = "چک شماره " + ChequeSerialNo + " به مبلغ " + ChequeAmount.ToString("#,0") + " صادر شد";
            ShowAccounts();
        }

        /// <summary>
        /// The amount box is read-only because its value comes from the other rows. The buttons
        /// take tab indexes 11 to 13, after lblCheque's 10.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAmount = new Label();
            this.numAmount = new NumberBox();
            this.grpPaymentType = new GroupBox();
            this.rdoNaghdi = new RadioButton();
            this.rdoBank = new RadioButton();
            this.rdoCheque = new RadioButton();
            this.lblAccount = new Label();
            this.txtAccount = new TextBox();
            this.btnSelectAccount = new Button();
            this.lblFishNo = new Label();
            this.txtFishNo = new TextBox();
            this.btnIssueCheque = new Button();
            this.lblCheque = new Label();
            this.grpPaymentType.SuspendLayout();
            this.SuspendLayout();
            InitializeHeader("نحوه پرداخت");
            // 
            // lblAmount
            // 
            this.lblAmount.Location = new Point(400, 70);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new Size(111, 20);
            this.lblAmount.TabIndex = 1;
            this.lblAmount.Text = "مبلغ (ریال):";
            this.lblAmount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numAmount
            // 
            this.numAmount.BackColor = Color.White;
            this.numAmount.BorderStyle = BorderStyle.FixedSingle;
            this.numAmount.Location = new Point(254, 69);
            this.numAmount.Name = "numAmount";
            this.numAmount.ReadOnly = true;
            this.numAmount.Size = new Size(140, 22);
            this.numAmount.TabIndex = 2;
            this.numAmount.TabStop = false;
            // 
            // grpPaymentType
            // 
            this.grpPaymentType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpPaymentType.Controls.Add(this.rdoNaghdi);
            this.grpPaymentType.Controls.Add(this.rdoBank);
            this.grpPaymentType.Controls.Add(this.rdoCheque);
            this.grpPaymentType.Location = new Point(9, 100);
            this.grpPaymentType.Name = "grpPaymentType";
            this.grpPaymentType.Size = new Size(502, 56);
            this.grpPaymentType.TabIndex = 3;
            this.grpPaymentType.TabStop = false;
            this.grpPaymentType.Text = "نحوه پرداخت";
            // 
            // rdoNaghdi
            // 
            this.rdoNaghdi.Location = new Point(340, 22);
            this.rdoNaghdi.Name = "rdoNaghdi";
            this.rdoNaghdi.Size = new Size(150, 24);
            this.rdoNaghdi.TabIndex = 0;
            this.rdoNaghdi.Text = "نقدی (صندوق)";
            this.rdoNaghdi.UseVisualStyleBackColor = true;
            this.rdoNaghdi.CheckedChanged += new EventHandler(this.rdoPaymentType_CheckedChanged);
            // 
            // rdoBank
            // 
            this.rdoBank.Location = new Point(180, 22);
            this.rdoBank.Name = "rdoBank";
            this.rdoBank.Size = new Size(150, 24);
            this.rdoBank.TabIndex = 1;
            this.rdoBank.Text = "حواله بانکی";
            this.rdoBank.UseVisualStyleBackColor = true;
            this.rdoBank.CheckedChanged += new EventHandler(this.rdoPaymentType_CheckedChanged);
            // 
            // rdoCheque
            // 
            this.rdoCheque.Location = new Point(20, 22);
            this.rdoCheque.Name = "rdoCheque";
            this.rdoCheque.Size = new Size(150, 24);
            this.rdoCheque.TabIndex = 2;
            this.rdoCheque.Text = "صدور چک";
            this.rdoCheque.UseVisualStyleBackColor = true;
            this.rdoCheque.CheckedChanged += new EventHandler(this.rdoPaymentType_CheckedChanged);
            // 
            // lblAccount
            // 
            this.lblAccount.Location = new Point(400, 168);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new Size(111, 20);
            this.lblAccount.TabIndex = 4;
            this.lblAccount.Text = "پرداخت از حساب:";
            this.lblAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new Point(90, 167);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.ReadOnly = true;
            this.txtAccount.Size = new Size(304, 22);
            this.txtAccount.TabIndex = 5;
            this.txtAccount.TabStop = false;
            // 
            // btnSelectAccount
            // 
            this.btnSelectAccount.Location = new Point(50, 166);
            this.btnSelectAccount.Name = "btnSelectAccount";
            this.btnSelectAccount.Size = new Size(34, 24);
            this.btnSelectAccount.TabIndex = 6;
            this.btnSelectAccount.Text = "...";
            this.btnSelectAccount.UseVisualStyleBackColor = true;
            this.btnSelectAccount.Click += new EventHandler(this.btnSelectAccount_Click);
            // 
            // lblFishNo
            // 
            this.lblFishNo.Location = new Point(400, 200);
            this.lblFishNo.Name = "lblFishNo";
            this.lblFishNo.Size = new Size(111, 20);
            this.lblFishNo.TabIndex = 7;
            this.lblFishNo.Text = "شماره فیش/حواله:";
            this.lblFishNo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtFishNo
            // 
            this.txtFishNo.Location = new Point(254, 199);
            this.txtFishNo.Name = "txtFishNo";
            this.txtFishNo.Size = new Size(140, 22);
            this.txtFishNo.TabIndex = 8;
            // 
            // btnIssueCheque
            // 
            this.btnIssueCheque.Location = new Point(254, 230);
            this.btnIssueCheque.Name = "btnIssueCheque";
            this.btnIssueCheque.Size = new Size(140, 26);
            this.btnIssueCheque.TabIndex = 9;
            this.btnIssueCheque.Text = "صدور چک...";
            this.btnIssueCheque.UseVisualStyleBackColor = true;
            this.btnIssueCheque.Click += new EventHandler(this.btnIssueCheque_Click);
            // 
            // lblCheque
            // 
            this.lblCheque.Location = new Point(9, 233);
            this.lblCheque.Name = "lblCheque";
            this.lblCheque.Size = new Size(239, 20);
            this.lblCheque.TabIndex = 10;
            this.lblCheque.Text = "";
            this.lblCheque.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttons
            // 
            InitializeButtons(290, 11, "پایان");
            // 
            // frmCreateDocWizard_SetPaymnetType
            // 
            InitializeForm("frmCreateDocWizard_SetPaymnetType", "ایجاد سند - نحوه پرداخت", 328,
                this.lblAmount,
                this.numAmount,
                this.grpPaymentType,
                this.lblAccount,
                this.txtAccount,
                this.btnSelectAccount,
                this.lblFishNo,
                this.txtFishNo,
                this.btnIssueCheque,
                this.lblCheque);
            this.grpPaymentType.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
