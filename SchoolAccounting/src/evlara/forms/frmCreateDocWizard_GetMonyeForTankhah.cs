/*
 * Builds a two-row petty-cash advance voucher in a document-creation wizard step. LoadData starts
 * from the default petty-cash and cash accounts and, in edit mode, reads them back from the
 * voucher rows. The payment-type radios and the cheque button change PayAccountId and the cheque
 * fields, and SetControlsState keeps the buttons and text boxes in step with them.
 * IsDataEntryValid checks the entered values, and FillDoc rebuilds doc.docRows from them without
 * checking them again.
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
    /// Petty-cash advance voucher: the petty-cash account is debtor for the amount given to its
    /// holder, and the cash account, or a bank account through a newly issued cheque, is creditor.
    /// This is the last step of its kind.
    /// </summary>
    public class frmCreateDocWizard_GetMonyeForTankhah : frmCreateDocWizard_Step
    {
        public Label lblDate;
        public FaDate dteDate;
        public Label lblTankhahAccount;
        public TextBox txtTankhahAccount;
        public Button btnSelectTankhahAccount;
        public Label lblAmount;
        public NumberBox numAmount;
        public GroupBox grpPaymentType;
        public RadioButton rdoNaghdi;
        public RadioButton rdoCheque;
        public Label lblPayAccount;
        public TextBox txtPayAccount;
        public Button btnSelectPayAccount;
        public Button btnIssueCheque;
        public Label lblCheque;
        public Label lblTitle;
        public TextBox txtTitle;

        /// <summary>
        /// The petty-cash account (debtor row).
        /// </summary>
        public long TankhahAccountId = -1;
        /// <summary>
        /// The cash or bank account the advance is paid from (creditor row).
        /// </summary>
        public long PayAccountId = -1;
        /// <summary>
        /// The cheque issued in this step, -1 for none, with what was read back from Cheques.
        /// </summary>
        public long ChequeId = -1;
        /// <summary>
        /// These are set only by LoadData and btnIssueCheque_Click. A ChequeId may stay set after
        /// switching to cash, and getChequeId hides it in that case.
        /// </summary>
        public long ChequeBankAccountId = -1;
        public long ChequeSerialNo = 0;
        public long ChequeAmount = 0;


        public frmCreateDocWizard_GetMonyeForTankhah(docClass doc, bool createMode)
        {
            InitializeComponent();
            // SetDoc runs before LoadData because LoadData reads doc and createMode.
            SetDoc(doc, createMode, frmCreateDocWizard_DocType.GetMonyForTankhahDocType);
            LoadData();
        }

        void LoadData()
        {
            TankhahAccountId = Accounts.TankhahAccountId;
            // Checking this radio can fire rdoPaymentType_CheckedChanged, which sets PayAccountId
            // and refreshes the controls before the date is set.
            rdoNaghdi.Checked = true;
            PayAccountId = Accounts.SandooghAccountId;
            dteDate.SetDate(DateTimeManager.GetNowDateLong());
            if (!createMode)
            {
                if (doc.issueDate > 0)
                    dteDate.SetDate(doc.issueDate);
                txtTitle.Text = doc.title;
                if (doc.docRows != null)
                {
                    foreach (docRowClass row in doc.docRows)
                    {
                        // A row with neither amount is ignored. If there are several debtor rows,
                        // the last one gives the account and the amount.
                        if (row.debtor > 0)
                        {
                            TankhahAccountId = row.accountId;
                            numAmount.Value = row.debtor;
                        }
                        else if (row.creditor > 0)
                        {
                            // A cheque row keeps its cheque, so the voucher can be saved again
                            // without issuing another one.
                            if (row.IsCheque && row.payment != null && row.payment.chequeId > 0)
                            {
                                rdoCheque.Checked = true;
                                ChequeId = row.payment.chequeId;
                                ChequeBankAccountId = row.accountId;
                                ChequeAmount = row.creditor;
                                lblCheque.Text = "چک به مبلغ " + ChequeAmount.ToString("#,0") + " صادر شده است";
                            }
                            // Runs for cash and cheque rows alike, after the radio handler, so the
                            // account read from the row is the one that stays.
                            PayAccountId = row.accountId;
                        }
                    }
                }
            }
            SetControlsState();
        }

        /// <summary>
        /// Cash mode allows picking any pay account. Cheque mode takes the account from the issued
        /// cheque, so only the cheque button is enabled.
        /// </summary>
        void SetControlsState()
        {
            btnIssueCheque.Enabled = rdoCheque.Checked;
            btnSelectPayAccount.Enabled = rdoNaghdi.Checked;
            lblCheque.Visible = rdoCheque.Checked;
            ShowAccounts();
        }

        public void ShowAccounts()
        {
            txtTankhahAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(TankhahAccountId);
            txtPayAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(PayAccountId);
        }

        /// <summary>
        /// The cheque the advance was paid with, or -1 when it was paid in cash.
        /// </summary>
        public long getChequeId()
        {
            // Returns -1 in cash mode even if a cheque was issued earlier in this step.
            if (!rdoCheque.Checked || ChequeId <= 0)
                return -1;
            return ChequeId;
        }

        public override bool IsDataEntryValid()
        {
            if (!dteDate.IsValidDate())
            {
                FarsiMSG.Show("تاریخ سند معتبر نیست");
                return false;
            }
            if (!frmCreateDocWizard_DocType.CheckAccount(TankhahAccountId, "تنخواه")) return false;
            if (numAmount.Value <= 0)
            {
                FarsiMSG.Show("مبلغ را وارد نمایید");
                return false;
            }
            if (rdoCheque.Checked)
            {
                if (ChequeId <= 0)
                {
                    FarsiMSG.Show("ابتدا چک را صادر نمایید");
                    return false;
                }
                // For example, a cheque issued for 1,000,000 and an amount later changed to
                // 1,200,000 is rejected until the two match again.
                if (ChequeAmount != numAmount.Value)
                {
                    FarsiMSG.Show("مبلغ چک صادر شده با مبلغ سند برابر نیست");
                    return false;
                }
            }
            if (!frmCreateDocWizard_DocType.CheckAccount(PayAccountId, "پرداخت")) return false;
            // The same account on both rows would make the debit and credit cancel.
            if (TankhahAccountId == PayAccountId)
            {
                FarsiMSG.Show("حساب تنخواه و حساب پرداخت نباید یکی باشند");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the voucher rows with: debtor petty cash, creditor cash or bank, both for the
        /// amount. A cheque row is marked as a cheque and linked to the cheque through its payment.
        /// </summary>
        public override void FillDoc()
        {
            long amount = numAmount.Value;
            doc.issueDate = dteDate.GetDateLong();
            // The educational year is derived from the issue date, so it follows any change of
            // date.
            doc.EduYearId = STYear.GetEduYearId(doc.issueDate);
            doc.title = txtTitle.Text.Trim();
            // An empty or blank title gets a default built from the petty-cash account's title.
            if (doc.title.Equals(""))
                doc.title = "بابت پرداخت تنخواه به " + frmCreateDocWizard_DocType.GetAccountTitle(TankhahAccountId);

            List<docRowClass> rows = new List<docRowClass>();
            // The debtor row is added first and the creditor row second. Both carry the same
            // amount, so the voucher balances.
            docRowClass item = frmCreateDocWizard_DocType.CreateDocRow(TankhahAccountId, amount, 0, 5);
            rows.Add(item);
            item = frmCreateDocWizard_DocType.CreateDocRow(PayAccountId, 0, amount, 10);
            if (rdoCheque.Checked)
            {
                item.IsCheque = true;
                item.payment = new DocRowPaymentClass();
                item.payment.docRowId = -1;
                item.payment.chequeId = ChequeId;
                item.payment.fishNo = "";
                // The serial is 0 when the cheque details could not be read back, and then no
                // detail line is added.
                if (ChequeSerialNo > 0)
                    frmCreateDocWizard_DocType.AddDocRowDetail(item, "چک شماره " + ChequeSerialNo, amount, "");
            }
            rows.Add(item);
            doc.docRows = rows;
            frmCreateDocWizard_DocType.SetDocSums(doc);
        }

        private void rdoPaymentType_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rdo = (RadioButton)sender;
            // Switching radios raises CheckedChanged on both of them. The one being unchecked
            // returns here, so the logic runs once.
            if (!rdo.Checked) return;
            if (rdoNaghdi.Checked)
                PayAccountId = Accounts.SandooghAccountId;
            else
                PayAccountId = ChequeBankAccountId;
            SetControlsState();
        }

        private void btnSelectTankhahAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref TankhahAccountId, txtTankhahAccount, FilterAccountTypes.All);
        }

        private void btnSelectPayAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref PayAccountId, txtPayAccount, FilterAccountTypes.All);
        }

        /// <summary>
        /// Issues a cheque for the amount, then takes its bank account, serial and amount from the
        /// saved cheque, since the user may change them in the cheque form.
        /// </summary>
        private void btnIssueCheque_Click(object sender, EventArgs e)
        {
            if (numAmount.Value <= 0)
            {
                FarsiMSG.Show("ابتدا مبلغ را وارد نمایید");
                return;
            }
            long id = STVariables.docWorker.IssueCheque(numAmount.Value);
            // No cheque was issued, so all previous cheque state is kept.
            if (id <= 0)
                return;
            ChequeId = id;
            long bankAccountId = -1;
            long serialNo = 0;
            long amount = numAmount.Value;
            // If the read fails, the bank account stays unchanged, the serial stays 0 and the
            // amount stays the entered value.
            if (frmCreateDocWizard_DocType.GetChequeInfo(ChequeId, ref bankAccountId, ref serialNo, ref amount))
            {
                if (bankAccountId > 0)
                {
                    ChequeBankAccountId = bankAccountId;
                    PayAccountId = bankAccountId;
                }
            }
            ChequeSerialNo = serialNo;
            ChequeAmount = amount;
            // The amount follows the saved cheque, which may differ from what was requested, so
            // the amount check in IsDataEntryValid passes.
            numAmount.Value = ChequeAmount;
            lblCheque.Text = "چک شماره " + ChequeSerialNo + " به مبلغ " + ChequeAmount.ToString("#,0") + " صادر شد";
            ShowAccounts();
        }

        private void InitializeComponent()
        {
            this.lblDate = new Label();
            this.dteDate = new FaDate();
            this.lblTankhahAccount = new Label();
            this.txtTankhahAccount = new TextBox();
            this.btnSelectTankhahAccount = new Button();
            this.lblAmount = new Label();
            this.numAmount = new NumberBox();
            this.grpPaymentType = new GroupBox();
            this.rdoNaghdi = new RadioButton();
            this.rdoCheque = new RadioButton();
            this.lblPayAccount = new Label();
            this.txtPayAccount = new TextBox();
            this.btnSelectPayAccount = new Button();
            this.btnIssueCheque = new Button();
            this.lblCheque = new Label();
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.grpPaymentType.SuspendLayout();
            this.SuspendLayout();
            InitializeHeader("پرداخت تنخواه" + Environment.NewLine + "حساب تنخواه، مبلغ و نحوه پرداخت آن (نقدی یا با صدور چک) را مشخص نمایید");
            // 
            // lblDate
            // 
            this.lblDate.Location = new Point(400, 70);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new Size(111, 20);
            this.lblDate.TabIndex = 1;
            this.lblDate.Text = "تاریخ سند:";
            this.lblDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dteDate
            // 
            this.dteDate.Location = new Point(278, 69);
            this.dteDate.Name = "dteDate";
            this.dteDate.Size = new Size(116, 21);
            this.dteDate.TabIndex = 2;
            // 
            // lblTankhahAccount
            // 
            this.lblTankhahAccount.Location = new Point(400, 102);
            this.lblTankhahAccount.Name = "lblTankhahAccount";
            this.lblTankhahAccount.Size = new Size(111, 20);
            this.lblTankhahAccount.TabIndex = 3;
            this.lblTankhahAccount.Text = "حساب تنخواه:";
            this.lblTankhahAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtTankhahAccount
            // 
            this.txtTankhahAccount.Location = new Point(90, 101);
            this.txtTankhahAccount.Name = "txtTankhahAccount";
            this.txtTankhahAccount.ReadOnly = true;
            this.txtTankhahAccount.Size = new Size(304, 22);
            this.txtTankhahAccount.TabIndex = 4;
            this.txtTankhahAccount.TabStop = false;
            // 
            // btnSelectTankhahAccount
            // 
            this.btnSelectTankhahAccount.Location = new Point(50, 100);
            this.btnSelectTankhahAccount.Name = "btnSelectTankhahAccount";
            this.btnSelectTankhahAccount.Size = new Size(34, 24);
            this.btnSelectTankhahAccount.TabIndex = 5;
            this.btnSelectTankhahAccount.Text = "...";
            this.btnSelectTankhahAccount.UseVisualStyleBackColor = true;
            this.btnSelectTankhahAccount.Click += new EventHandler(this.btnSelectTankhahAccount_Click);
            // 
            // lblAmount
            // 
            this.lblAmount.Location = new Point(400, 134);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new Size(111, 20);
            this.lblAmount.TabIndex = 6;
            this.lblAmount.Text = "مبلغ (ریال):";
            this.lblAmount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numAmount
            // 
            this.numAmount.BackColor = Color.White;
            this.numAmount.BorderStyle = BorderStyle.FixedSingle;
            this.numAmount.Location = new Point(254, 133);
            this.numAmount.Name = "numAmount";
            this.numAmount.Size = new Size(140, 22);
            this.numAmount.TabIndex = 7;
            // 
            // grpPaymentType
            // 
            this.grpPaymentType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpPaymentType.Controls.Add(this.rdoNaghdi);
            this.grpPaymentType.Controls.Add(this.rdoCheque);
            this.grpPaymentType.Location = new Point(9, 162);
            this.grpPaymentType.Name = "grpPaymentType";
            this.grpPaymentType.Size = new Size(502, 52);
            this.grpPaymentType.TabIndex = 8;
            this.grpPaymentType.TabStop = false;
            this.grpPaymentType.Text = "نحوه پرداخت";
            // 
            // rdoNaghdi
            // 
            this.rdoNaghdi.Location = new Point(262, 20);
            this.rdoNaghdi.Name = "rdoNaghdi";
            this.rdoNaghdi.Size = new Size(230, 24);
            this.rdoNaghdi.TabIndex = 0;
            this.rdoNaghdi.Text = "نقدی (صندوق)";
            this.rdoNaghdi.UseVisualStyleBackColor = true;
            this.rdoNaghdi.CheckedChanged += new EventHandler(this.rdoPaymentType_CheckedChanged);
            // 
            // rdoCheque
            // 
            this.rdoCheque.Location = new Point(12, 20);
            this.rdoCheque.Name = "rdoCheque";
            this.rdoCheque.Size = new Size(230, 24);
            this.rdoCheque.TabIndex = 1;
            this.rdoCheque.Text = "صدور چک";
            this.rdoCheque.UseVisualStyleBackColor = true;
            this.rdoCheque.CheckedChanged += new EventHandler(this.rdoPaymentType_CheckedChanged);
            // 
            // lblPayAccount
            // 
            this.lblPayAccount.Location = new Point(400, 224);
            this.lblPayAccount.Name = "lblPayAccount";
            this.lblPayAccount.Size = new Size(111, 20);
            this.lblPayAccount.TabIndex = 9;
            this.lblPayAccount.Text = "پرداخت از حساب:";
            this.lblPayAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPayAccount
            // 
            this.txtPayAccount.Location = new Point(90, 223);
            this.txtPayAccount.Name = "txtPayAccount";
            this.txtPayAccount.ReadOnly = true;
            this.txtPayAccount.Size = new Size(304, 22);
            this.txtPayAccount.TabIndex = 10;
            this.txtPayAccount.TabStop = false;
            // 
            // btnSelectPayAccount
            // 
            this.btnSelectPayAccount.Location = new Point(50, 222);
            this.btnSelectPayAccount.Name = "btnSelectPayAccount";
            this.btnSelectPayAccount.Size = new Size(34, 24);
            this.btnSelectPayAccount.TabIndex = 11;
            this.btnSelectPayAccount.Text = "...";
            this.btnSelectPayAccount.UseVisualStyleBackColor = true;
            this.btnSelectPayAccount.Click += new EventHandler(this.btnSelectPayAccount_Click);
            // 
            // btnIssueCheque
            // 
            this.btnIssueCheque.Location = new Point(254, 254);
            this.btnIssueCheque.Name = "btnIssueCheque";
            this.btnIssueCheque.Size = new Size(140, 26);
            this.btnIssueCheque.TabIndex = 12;
            this.btnIssueCheque.Text = "صدور چک...";
            this.btnIssueCheque.UseVisualStyleBackColor = true;
            this.btnIssueCheque.Click += new EventHandler(this.btnIssueCheque_Click);
            // 
            // lblCheque
            // 
            this.lblCheque.Location = new Point(9, 257);
            this.lblCheque.Name = "lblCheque";
            this.lblCheque.Size = new Size(239, 20);
            this.lblCheque.TabIndex = 13;
            this.lblCheque.Text = "";
            this.lblCheque.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new Point(400, 290);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(111, 20);
            this.lblTitle.TabIndex = 14;
            this.lblTitle.Text = "شرح سند:";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new Point(50, 289);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(344, 22);
            this.txtTitle.TabIndex = 15;
            // 
            // buttons
            // 
            InitializeButtons(328, 16, "پایان");
            // 
            // frmCreateDocWizard_GetMonyeForTankhah
            // 
            InitializeForm("frmCreateDocWizard_GetMonyeForTankhah", "ایجاد سند - پرداخت تنخواه", 366,
                this.lblDate,
                this.dteDate,
                this.lblTankhahAccount,
                this.txtTankhahAccount,
                this.btnSelectTankhahAccount,
                this.lblAmount,
                this.numAmount,
                this.grpPaymentType,
                this.lblPayAccount,
                this.txtPayAccount,
                this.btnSelectPayAccount,
                this.btnIssueCheque,
                this.lblCheque,
                this.lblTitle,
                this.txtTitle);
            this.grpPaymentType.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
