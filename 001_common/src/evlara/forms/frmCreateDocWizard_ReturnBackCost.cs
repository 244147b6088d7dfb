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
    /// Returned-cost voucher: money paid for a cost comes back. The cash or bank account is debtor
    /// and the cost account is creditor. This is the last step of its kind.
    /// </summary>
    public class frmCreateDocWizard_ReturnBackCost : Form
    {
        public Label lblHeader;
        public Label lblDate;
        public FaDate dteDate;
        public Label lblCostAccount;
        public TextBox txtCostAccount;
        public Button btnSelectCostAccount;
        public Label lblDepositAccount;
        public TextBox txtDepositAccount;
        public Button btnSelectDepositAccount;
        public Label lblAmount;
        public NumberBox numAmount;
        public Label lblBillNo;
        public TextBox txtBillNo;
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
        /// The account credited with the amount.
        /// </summary>
        public long CostAccountId = -1;
        /// <summary>
        /// The cash or bank account the money goes into (debtor row).
        /// </summary>
        public long DepositAccountId = -1;

        docClass doc;
        bool createMode;

        private IContainer components = null;

        public frmCreateDocWizard_ReturnBackCost(docClass doc, bool createMode)
        {
            InitializeComponent();
            this.doc = doc;
            if (this.doc == null)
            {
                this.doc = new docClass();
                this.doc.docId = -1;
                this.doc.attachment = "";
                this.doc.DocType = frmCreateDocWizard_DocType.ReturnBackCostDocType;
            }
            this.createMode = createMode;
            LoadData();
        }

        void LoadData()
        {
            DepositAccountId = Accounts.SandooghAccountId;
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
                        if (row.debtor > 0)
                            DepositAccountId = row.accountId;
                        else if (row.creditor > 0)
                        {
                            CostAccountId = row.accountId;
                            amount += row.creditor;
                            if (row.docRowDetails != null && row.docRowDetails.Count > 0)
                                txtBillNo.Text = row.docRowDetails[0].billNo;
                        }
                    }
                    numAmount.Value = amount;
                }
            }
            ShowAccounts();
        }

        public void ShowAccounts()
        {
            txtCostAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(CostAccountId);
            txtDepositAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(DepositAccountId);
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
            if (!frmCreateDocWizard_DocType.CheckAccount(CostAccountId, "هزینه")) return false;
            if (!frmCreateDocWizard_DocType.CheckAccount(DepositAccountId, "واریز به")) return false;
            if (CostAccountId == DepositAccountId)
            {
                FarsiMSG.Show("حساب هزینه و حساب واریز به نباید یکی باشند");
                return false;
            }
            if (numAmount.Value <= 0)
            {
                FarsiMSG.Show("مبلغ را وارد نمایید");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the voucher rows with: debtor cash/bank, creditor the paying account, both for
        /// the amount. The bill number, when given, becomes a detail of the creditor row.
        /// </summary>
        public void FillDoc()
        {
            long amount = numAmount.Value;
            doc.issueDate = dteDate.GetDateLong();
            doc.title = txtTitle.Text.Trim();
            if (doc.title.Equals(""))
                doc.title = "بابت برگشت هزینه " + frmCreateDocWizard_DocType.GetAccountTitle(CostAccountId);

            List<docRowClass> rows = new List<docRowClass>();
            docRowClass item = frmCreateDocWizard_DocType.CreateDocRow(DepositAccountId, amount, 0, 5);
            rows.Add(item);
            item = frmCreateDocWizard_DocType.CreateDocRow(CostAccountId, 0, amount, 10);
            if (!txtBillNo.Text.Trim().Equals(""))
                frmCreateDocWizard_DocType.AddDocRowDetail(item, "فیش شماره " + txtBillNo.Text.Trim(), amount, txtBillNo.Text.Trim());
            rows.Add(item);
            doc.docRows = rows;
            frmCreateDocWizard_DocType.SetDocSums(doc);
        }

        private void btnSelectCostAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref CostAccountId, txtCostAccount, FilterAccountTypes.Costs);
        }

        private void btnSelectDepositAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref DepositAccountId, txtDepositAccount, FilterAccountTypes.All);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (!IsDataEntryValid()) return;
            FillDoc();
            isPreviousStep = false;
            nextStepName = "";
            FormResult = FormResultTypes.OK;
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

        private void frmCreateDocWizard_ReturnBackCost_VisibleChanged(object sender, EventArgs e)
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
            this.lblCostAccount = new Label();
            this.txtCostAccount = new TextBox();
            this.btnSelectCostAccount = new Button();
            this.lblDepositAccount = new Label();
            this.txtDepositAccount = new TextBox();
            this.btnSelectDepositAccount = new Button();
            this.lblAmount = new Label();
            this.numAmount = new NumberBox();
            this.lblBillNo = new Label();
            this.txtBillNo = new TextBox();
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
            this.lblHeader.Text = "سند برگشت هزینه" + Environment.NewLine + "حساب هزینه ای که وجه آن برگشت داده شده و صندوق یا بانکی که وجه به آن واریز شده را مشخص نمایید";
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
            // lblCostAccount
            // 
            this.lblCostAccount.Location = new Point(400, 102);
            this.lblCostAccount.Name = "lblCostAccount";
            this.lblCostAccount.Size = new Size(111, 20);
            this.lblCostAccount.TabIndex = 3;
            this.lblCostAccount.Text = "حساب هزینه:";
            this.lblCostAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtCostAccount
            // 
            this.txtCostAccount.Location = new Point(90, 101);
            this.txtCostAccount.Name = "txtCostAccount";
            this.txtCostAccount.ReadOnly = true;
            this.txtCostAccount.Size = new Size(304, 22);
            this.txtCostAccount.TabIndex = 4;
            this.txtCostAccount.TabStop = false;
            // 
            // btnSelectCostAccount
            // 
            this.btnSelectCostAccount.Location = new Point(50, 100);
            this.btnSelectCostAccount.Name = "btnSelectCostAccount";
            this.btnSelectCostAccount.Size = new Size(34, 24);
            this.btnSelectCostAccount.TabIndex = 5;
            this.btnSelectCostAccount.Text = "...";
            this.btnSelectCostAccount.UseVisualStyleBackColor = true;
            this.btnSelectCostAccount.Click += new EventHandler(this.btnSelectCostAccount_Click);
            // 
            // lblDepositAccount
            // 
            this.lblDepositAccount.Location = new Point(400, 134);
            this.lblDepositAccount.Name = "lblDepositAccount";
            this.lblDepositAccount.Size = new Size(111, 20);
            this.lblDepositAccount.TabIndex = 6;
            this.lblDepositAccount.Text = "واریز به حساب:";
            this.lblDepositAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtDepositAccount
            // 
            this.txtDepositAccount.Location = new Point(90, 133);
            this.txtDepositAccount.Name = "txtDepositAccount";
            this.txtDepositAccount.ReadOnly = true;
            this.txtDepositAccount.Size = new Size(304, 22);
            this.txtDepositAccount.TabIndex = 7;
            this.txtDepositAccount.TabStop = false;
            // 
            // btnSelectDepositAccount
            // 
            this.btnSelectDepositAccount.Location = new Point(50, 132);
            this.btnSelectDepositAccount.Name = "btnSelectDepositAccount";
            this.btnSelectDepositAccount.Size = new Size(34, 24);
            this.btnSelectDepositAccount.TabIndex = 8;
            this.btnSelectDepositAccount.Text = "...";
            this.btnSelectDepositAccount.UseVisualStyleBackColor = true;
            this.btnSelectDepositAccount.Click += new EventHandler(this.btnSelectDepositAccount_Click);
            // 
            // lblAmount
            // 
            this.lblAmount.Location = new Point(400, 166);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new Size(111, 20);
            this.lblAmount.TabIndex = 9;
            this.lblAmount.Text = "مبلغ (ریال):";
            this.lblAmount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numAmount
            // 
            this.numAmount.BackColor = Color.White;
            this.numAmount.BorderStyle = BorderStyle.FixedSingle;
            this.numAmount.Location = new Point(254, 165);
            this.numAmount.Name = "numAmount";
            this.numAmount.Size = new Size(140, 22);
            this.numAmount.TabIndex = 10;
            // 
            // lblBillNo
            // 
            this.lblBillNo.Location = new Point(400, 198);
            this.lblBillNo.Name = "lblBillNo";
            this.lblBillNo.Size = new Size(111, 20);
            this.lblBillNo.TabIndex = 11;
            this.lblBillNo.Text = "شماره فیش:";
            this.lblBillNo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtBillNo
            // 
            this.txtBillNo.Location = new Point(254, 197);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new Size(140, 22);
            this.txtBillNo.TabIndex = 12;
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
            this.btnNext.Text = "پایان";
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
            // frmCreateDocWizard_ReturnBackCost
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightSteelBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(520, 328);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dteDate);
            this.Controls.Add(this.lblCostAccount);
            this.Controls.Add(this.txtCostAccount);
            this.Controls.Add(this.btnSelectCostAccount);
            this.Controls.Add(this.lblDepositAccount);
            this.Controls.Add(this.txtDepositAccount);
            this.Controls.Add(this.btnSelectDepositAccount);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.numAmount);
            this.Controls.Add(this.lblBillNo);
            this.Controls.Add(this.txtBillNo);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPrevious);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateDocWizard_ReturnBackCost";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ایجاد سند - برگشت هزینه";
            this.VisibleChanged += new EventHandler(this.frmCreateDocWizard_ReturnBackCost_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
