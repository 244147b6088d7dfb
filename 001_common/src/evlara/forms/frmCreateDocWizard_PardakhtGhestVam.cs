using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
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
    public class frmCreateDocWizard_PardakhtGhestVam : Form
    {
        public Label lblHeader;
        public Label lblDate;
        public FaDate dteDate;
        public Label lblVamAccount;
        public TextBox txtVamAccount;
        public Button btnSelectVamAccount;
        public Label lblAmount;
        public NumberBox numAmount;
        public Label lblKarmozdAccount;
        public TextBox txtKarmozdAccount;
        public Button btnSelectKarmozdAccount;
        public Label lblKarmozdAmount;
        public NumberBox numKarmozdAmount;
        public Label lblTitle;
        public TextBox txtTitle;
        public Button btnPrevious;
        public Button btnNext;
        public Button btnCancel;

        public FormResultTypes FormResult = FormResultTypes.Cancel;
        public string nextStepName = "";
        private bool _isPreviousStep = false;
        public bool isPreviousStep
        {
            get { return _isPreviousStep; }
            set { _isPreviousStep = value; }
        }

        /// <summary>
        /// The loan account, debited with the principal part.
        /// </summary>
        public long VamAccountId = -1;
        /// <summary>
        /// The loan fee (cost) account, debited with the fee part.
        /// </summary>
        public long KarmozdAccountId = -1;

        docClass doc;
        bool createMode;

        private IContainer components = null;

        public frmCreateDocWizard_PardakhtGhestVam(docClass doc, bool createMode)
        {
            InitializeComponent();
            this.doc = doc;
            if (this.doc == null)
            {
                this.doc = new docClass();
                this.doc.docId = -1;
                this.doc.attachment = "";
                this.doc.DocType = frmCreateDocWizard_DocType.PardakhtGhestVamDocType;
            }
            this.createMode = createMode;
            LoadData();
        }

        void LoadData()
        {
            VamAccountId = Accounts.VamDaryaftiAccountId;
            KarmozdAccountId = Accounts.KarmozdVamAccountId;
            dteDate.SetDate(DateTimeManager.GetNowDateLong());
            if (!createMode)
            {
                if (doc.issueDate > 0)
                    dteDate.SetDate(doc.issueDate);
                txtTitle.Text = doc.title;
                if (doc.docRows != null)
                {
                    // The first debtor row is the principal, a second one the fee.
                    int debtorRows = 0;
                    foreach (docRowClass row in doc.docRows)
                    {
                        if (row.debtor <= 0)
                            continue;
                        debtorRows++;
                        if (debtorRows == 1)
                        {
                            VamAccountId = row.accountId;
                            numAmount.Value = row.debtor;
                        }
                        else if (debtorRows == 2)
                        {
                            KarmozdAccountId = row.accountId;
                            numKarmozdAmount.Value = row.debtor;
                        }
                    }
                }
            }
            ShowAccounts();
        }

        public void ShowAccounts()
        {
            txtVamAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(VamAccountId);
            txtKarmozdAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(KarmozdAccountId);
        }

        public docClass getDoc()
        {
            return doc;
        }

        public bool IsDataEntryValid()
        {
            if (!dteDate.IsValidDate())
            {
                FarsiMSG.Show("تاریخ سند معتبر نیست");
                return false;
            }
            if (!frmCreateDocWizard_DocType.CheckAccount(VamAccountId, "وام")) return false;
            if (numAmount.Value <= 0)
            {
                FarsiMSG.Show("مبلغ اصل قسط را وارد نمایید");
                return false;
            }
            if (numKarmozdAmount.Value > 0)
            {
                if (!frmCreateDocWizard_DocType.CheckAccount(KarmozdAccountId, "کارمزد وام")) return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the voucher rows with a debtor row for the principal and, when a fee is given,
        /// a debtor row for the fee; the next step balances them.
        /// </summary>
        public void FillDoc()
        {
            long amount = numAmount.Value;
            doc.issueDate = dteDate.GetDateLong();
            doc.title = txtTitle.Text.Trim();
            if (doc.title.Equals(""))
                doc.title = "بابت پرداخت قسط وام " + frmCreateDocWizard_DocType.GetAccountTitle(VamAccountId);

            List<docRowClass> rows = new List<docRowClass>();
            rows.Add(frmCreateDocWizard_DocType.CreateDocRow(VamAccountId, amount, 0, 5));
            if (numKarmozdAmount.Value > 0)
                rows.Add(frmCreateDocWizard_DocType.CreateDocRow(KarmozdAccountId, numKarmozdAmount.Value, 0, 10));
            doc.docRows = rows;
            frmCreateDocWizard_DocType.SetDocSums(doc);
        }

        private void btnSelectVamAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref VamAccountId, txtVamAccount, FilterAccountTypes.All);
        }

        private void btnSelectKarmozdAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref KarmozdAccountId, txtKarmozdAccount, FilterAccountTypes.Costs);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (!IsDataEntryValid()) return;
            FillDoc();
            isPreviousStep = false;
            nextStepName = CreateDocWizardSteps.SetPaymentTypeStep;
            FormResult = FormResultTypes.Next;
            Close();
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            isPreviousStep = true;
            nextStepName = "";
            FormResult = FormResultTypes.Back;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            isPreviousStep = false;
            nextStepName = "";
            FormResult = FormResultTypes.Cancel;
            Close();
        }

        private void frmCreateDocWizard_PardakhtGhestVam_VisibleChanged(object sender, EventArgs e)
        {
            // Each display starts as cancelled, so the close box ends the wizard.
            if (!Visible) return;
            FormResult = FormResultTypes.Cancel;
            nextStepName = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblHeader = new Label();
            this.lblDate = new Label();
            this.dteDate = new FaDate();
            this.lblVamAccount = new Label();
            this.txtVamAccount = new TextBox();
            this.btnSelectVamAccount = new Button();
            this.lblAmount = new Label();
            this.numAmount = new NumberBox();
            this.lblKarmozdAccount = new Label();
            this.txtKarmozdAccount = new TextBox();
            this.btnSelectKarmozdAccount = new Button();
            this.lblKarmozdAmount = new Label();
            this.numKarmozdAmount = new NumberBox();
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.btnPrevious = new Button();
            this.btnNext = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // The form font is set before any control is added. FaDate resets its own font whenever
            // its parent's font changes, and under Mono that handler calls itself without end.
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblHeader.BackColor = Color.White;
            this.lblHeader.Location = new Point(9, 9);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(502, 46);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "پرداخت قسط وام" + Environment.NewLine + "حساب وام، مبلغ اصل قسط و کارمزد آن را مشخص نمایید؛ نحوه پرداخت در مرحله بعد تعیین می شود";
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;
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
            // lblVamAccount
            // 
            this.lblVamAccount.Location = new Point(400, 102);
            this.lblVamAccount.Name = "lblVamAccount";
            this.lblVamAccount.Size = new Size(111, 20);
            this.lblVamAccount.TabIndex = 3;
            this.lblVamAccount.Text = "حساب وام:";
            this.lblVamAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtVamAccount
            // 
            this.txtVamAccount.Location = new Point(90, 101);
            this.txtVamAccount.Name = "txtVamAccount";
            this.txtVamAccount.ReadOnly = true;
            this.txtVamAccount.Size = new Size(304, 22);
            this.txtVamAccount.TabIndex = 4;
            this.txtVamAccount.TabStop = false;
            // 
            // btnSelectVamAccount
            // 
            this.btnSelectVamAccount.Location = new Point(50, 100);
            this.btnSelectVamAccount.Name = "btnSelectVamAccount";
            this.btnSelectVamAccount.Size = new Size(34, 24);
            this.btnSelectVamAccount.TabIndex = 5;
            this.btnSelectVamAccount.Text = "...";
            this.btnSelectVamAccount.UseVisualStyleBackColor = true;
            this.btnSelectVamAccount.Click += new EventHandler(this.btnSelectVamAccount_Click);
            // 
            // lblAmount
            // 
            this.lblAmount.Location = new Point(400, 134);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new Size(111, 20);
            this.lblAmount.TabIndex = 6;
            this.lblAmount.Text = "اصل قسط (ریال):";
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
            // lblKarmozdAccount
            // 
            this.lblKarmozdAccount.Location = new Point(400, 166);
            this.lblKarmozdAccount.Name = "lblKarmozdAccount";
            this.lblKarmozdAccount.Size = new Size(111, 20);
            this.lblKarmozdAccount.TabIndex = 8;
            this.lblKarmozdAccount.Text = "حساب کارمزد وام:";
            this.lblKarmozdAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtKarmozdAccount
            // 
            this.txtKarmozdAccount.Location = new Point(90, 165);
            this.txtKarmozdAccount.Name = "txtKarmozdAccount";
            this.txtKarmozdAccount.ReadOnly = true;
            this.txtKarmozdAccount.Size = new Size(304, 22);
            this.txtKarmozdAccount.TabIndex = 9;
            this.txtKarmozdAccount.TabStop = false;
            // 
            // btnSelectKarmozdAccount
            // 
            this.btnSelectKarmozdAccount.Location = new Point(50, 164);
            this.btnSelectKarmozdAccount.Name = "btnSelectKarmozdAccount";
            this.btnSelectKarmozdAccount.Size = new Size(34, 24);
            this.btnSelectKarmozdAccount.TabIndex = 10;
            this.btnSelectKarmozdAccount.Text = "...";
            this.btnSelectKarmozdAccount.UseVisualStyleBackColor = true;
            this.btnSelectKarmozdAccount.Click += new EventHandler(this.btnSelectKarmozdAccount_Click);
            // 
            // lblKarmozdAmount
            // 
            this.lblKarmozdAmount.Location = new Point(400, 198);
            this.lblKarmozdAmount.Name = "lblKarmozdAmount";
            this.lblKarmozdAmount.Size = new Size(111, 20);
            this.lblKarmozdAmount.TabIndex = 11;
            this.lblKarmozdAmount.Text = "کارمزد (ریال):";
            this.lblKarmozdAmount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numKarmozdAmount
            // 
            this.numKarmozdAmount.BackColor = Color.White;
            this.numKarmozdAmount.BorderStyle = BorderStyle.FixedSingle;
            this.numKarmozdAmount.Location = new Point(254, 197);
            this.numKarmozdAmount.Name = "numKarmozdAmount";
            this.numKarmozdAmount.Size = new Size(140, 22);
            this.numKarmozdAmount.TabIndex = 12;
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new Point(400, 230);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(111, 20);
            this.lblTitle.TabIndex = 13;
            this.lblTitle.Text = "شرح سند:";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new Point(50, 229);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(344, 22);
            this.txtTitle.TabIndex = 14;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrevious.Location = new Point(419, 290);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(92, 28);
            this.btnPrevious.TabIndex = 17;
            this.btnPrevious.Text = "قبلی";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(321, 290);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(92, 28);
            this.btnNext.TabIndex = 15;
            this.btnNext.Text = "بعدی";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(236, 290);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(79, 28);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmCreateDocWizard_PardakhtGhestVam
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightSteelBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(520, 328);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dteDate);
            this.Controls.Add(this.lblVamAccount);
            this.Controls.Add(this.txtVamAccount);
            this.Controls.Add(this.btnSelectVamAccount);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.numAmount);
            this.Controls.Add(this.lblKarmozdAccount);
            this.Controls.Add(this.txtKarmozdAccount);
            this.Controls.Add(this.btnSelectKarmozdAccount);
            this.Controls.Add(this.lblKarmozdAmount);
            this.Controls.Add(this.numKarmozdAmount);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPrevious);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateDocWizard_PardakhtGhestVam";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ایجاد سند - پرداخت قسط وام";
            this.VisibleChanged += new EventHandler(this.frmCreateDocWizard_PardakhtGhestVam_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
