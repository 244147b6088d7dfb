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
    /// Loan received voucher, first half: the loan account is made creditor for the amount
    /// received. The payment-type step then adds the cash or bank row the money went into.
    /// </summary>
    public class frmCreateDocWizard_DaryaftVam : Form
    {
        public Label lblHeader;
        public Label lblDate;
        public FaDate dteDate;
        public Label lblVamAccount;
        public TextBox txtVamAccount;
        public Button btnSelectVamAccount;
        public Label lblAmount;
        public NumberBox numAmount;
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
        /// The loan account credited with the amount.
        /// </summary>
        public long VamAccountId = -1;

        docClass doc;
        bool createMode;

        private IContainer components = null;

        public frmCreateDocWizard_DaryaftVam(docClass doc, bool createMode)
        {
            InitializeComponent();
            this.doc = doc;
            if (this.doc == null)
            {
                this.doc = new docClass();
                this.doc.docId = -1;
                this.doc.attachment = "";
                this.doc.DocType = frmCreateDocWizard_DocType.DaryaftVamDocType;
            }
            this.createMode = createMode;
            LoadData();
        }

        void LoadData()
        {
            VamAccountId = Accounts.VamDaryaftiAccountId;
            dteDate.SetDate(DateTimeManager.GetNowDateLong());
            if (!createMode)
            {
                if (doc.issueDate > 0)
                    dteDate.SetDate(doc.issueDate);
                txtTitle.Text = doc.title;
                if (doc.docRows != null)
                {
                    long amount = 0;
                    foreach (docRowClass row in doc.docRows)
                    {
                        if (row.creditor > 0)
                        {
                            VamAccountId = row.accountId;
                            amount += row.creditor;
                        }
                    }
                    numAmount.Value = amount;
                }
            }
            ShowAccounts();
        }

        public void ShowAccounts()
        {
            txtVamAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(VamAccountId);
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
                FarsiMSG.Show("مبلغ را وارد نمایید");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the voucher rows with one creditor row for the amount; the next step balances it.
        /// </summary>
        public void FillDoc()
        {
            long amount = numAmount.Value;
            doc.issueDate = dteDate.GetDateLong();
            doc.title = txtTitle.Text.Trim();
            if (doc.title.Equals(""))
                doc.title = "بابت دریافت وام " + frmCreateDocWizard_DocType.GetAccountTitle(VamAccountId);

            List<docRowClass> rows = new List<docRowClass>();
            rows.Add(frmCreateDocWizard_DocType.CreateDocRow(VamAccountId, 0, amount, 5));
            doc.docRows = rows;
            frmCreateDocWizard_DocType.SetDocSums(doc);
        }

        private void btnSelectVamAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref VamAccountId, txtVamAccount, FilterAccountTypes.All);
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

        private void frmCreateDocWizard_DaryaftVam_VisibleChanged(object sender, EventArgs e)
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
            this.lblHeader.Text = "دریافت وام" + Environment.NewLine + "حساب وام و مبلغ دریافتی را مشخص نمایید؛ صندوق یا بانکی که وام به آن واریز شده در مرحله بعد تعیین می شود";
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
            this.lblAmount.Text = "مبلغ وام (ریال):";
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
            // lblTitle
            // 
            this.lblTitle.Location = new Point(400, 166);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(111, 20);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "شرح سند:";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new Point(50, 165);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(344, 22);
            this.txtTitle.TabIndex = 9;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrevious.Location = new Point(419, 226);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(92, 28);
            this.btnPrevious.TabIndex = 12;
            this.btnPrevious.Text = "قبلی";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(321, 226);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(92, 28);
            this.btnNext.TabIndex = 10;
            this.btnNext.Text = "بعدی";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(236, 226);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(79, 28);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmCreateDocWizard_DaryaftVam
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightSteelBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(520, 264);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dteDate);
            this.Controls.Add(this.lblVamAccount);
            this.Controls.Add(this.txtVamAccount);
            this.Controls.Add(this.btnSelectVamAccount);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.numAmount);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPrevious);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateDocWizard_DaryaftVam";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ایجاد سند - دریافت وام";
            this.VisibleChanged += new EventHandler(this.frmCreateDocWizard_DaryaftVam_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
