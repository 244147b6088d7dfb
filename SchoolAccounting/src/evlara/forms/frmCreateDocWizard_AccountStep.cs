using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AccountingEngin;
using Commons;
using Commons.Controls;
using common;

namespace evlara.forms
{
    /// <summary>
    /// The part the single-account steps of the wizard share: date, one account, amount and
    /// title, the navigation buttons, and a voucher of one row for the amount on that account.
    /// Each step gives its texts, its account and the rows it adds; the rows are laid out one
    /// under another in the order the step adds them.
    /// </summary>
    public class frmCreateDocWizard_AccountStep : frmCreateDocWizard_Step
    {
        public Label lblDate;
        public FaDate dteDate;
        public Label lblAccount;
        public TextBox txtAccount;
        public Button btnSelectAccount;
        public Label lblAmount;
        public NumberBox numAmount;
        public Label lblTitle;
        public TextBox txtTitle;

        /// <summary>
        /// The step's account.
        /// </summary>
        public long AccountId = -1;

        /// <summary>
        /// The account's name in the messages, e.g. "هزینه".
        /// </summary>
        protected string accountName = "";
        protected FilterAccountTypes accountFilter = FilterAccountTypes.All;
        /// <summary>
        /// The side of the account's row in the one-row voucher.
        /// </summary>
        protected bool accountIsDebtor = true;
        protected string amountMessage = "مبلغ را وارد نمایید";
        /// <summary>
        /// The step after this one; "" makes this the last step, whose Next button finishes.
        /// </summary>
        string nextStep;

        // The rows are placed while the form is built: the top of the next row, the next tab
        // index, and the controls in the order they are added to the form.
        int rowTop = 70;
        int tabIndex = 1;
        List<Control> rowControls = new List<Control>();

        protected frmCreateDocWizard_AccountStep(docClass doc, bool createMode, string docType, string nextStep)
        {
            SetDoc(doc, createMode, docType);
            this.nextStep = nextStep;
        }

        protected void LoadData()
        {
            dteDate.SetDate(DateTimeManager.GetNowDateLong());
            if (!createMode)
            {
                if (doc.issueDate > 0)
                    dteDate.SetDate(doc.issueDate);
                txtTitle.Text = doc.title;
                if (doc.docRows != null)
                    LoadRows(doc.docRows);
            }
            ShowAccounts();
        }

        /// <summary>
        /// Takes the account and the amount from the rows on the account's side.
        /// </summary>
        protected virtual void LoadRows(List<docRowClass> rows)
        {
            long amount = 0;
            foreach (docRowClass row in rows)
            {
                long value = accountIsDebtor ? row.debtor : row.creditor;
                if (value > 0)
                {
                    AccountId = row.accountId;
                    amount += value;
                }
            }
            numAmount.Value = amount;
        }

        public virtual void ShowAccounts()
        {
            txtAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }

        public override bool IsDataEntryValid()
        {
            if (!dteDate.IsValidDate())
            {
                FarsiMSG.Show("تاریخ سند معتبر نیست");
                return false;
            }
            if (!frmCreateDocWizard_DocType.CheckAccount(AccountId, accountName)) return false;
            if (!IsOtherAccountsValid()) return false;
            if (numAmount.Value <= 0)
            {
                FarsiMSG.Show(amountMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the step's other accounts, after its own account and before the amount.
        /// </summary>
        protected virtual bool IsOtherAccountsValid()
        {
            return true;
        }

        /// <summary>
        /// The title used when the user gives none.
        /// </summary>
        protected virtual string GetDefaultTitle()
        {
            return "";
        }

        /// <summary>
        /// Replaces the voucher rows with the step's rows for the amount.
        /// </summary>
        public override void FillDoc()
        {
            long amount = numAmount.Value;
            doc.issueDate = dteDate.GetDateLong();
            doc.EduYearId = StudentTeacherManagment.STYear.GetEduYearId(doc.issueDate);
            doc.title = txtTitle.Text.Trim();
            if (doc.title.Equals(""))
                doc.title = GetDefaultTitle();
            doc.docRows = CreateDocRows(amount);
            frmCreateDocWizard_DocType.SetDocSums(doc);
        }

        /// <summary>
        /// One row for the amount on the account's side; the payment-type step balances it.
        /// </summary>
        protected virtual List<docRowClass> CreateDocRows(long amount)
        {
            List<docRowClass> rows = new List<docRowClass>();
            if (accountIsDebtor)
                rows.Add(frmCreateDocWizard_DocType.CreateDocRow(AccountId, amount, 0, 5));
            else
                rows.Add(frmCreateDocWizard_DocType.CreateDocRow(AccountId, 0, amount, 5));
            return rows;
        }

        private void btnSelectAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref AccountId, txtAccount, accountFilter);
        }

        protected override string GetNextStepName()
        {
            return nextStep;
        }

        /// <summary>
        /// Rows a step adds between its account and the amount.
        /// </summary>
        protected virtual void AddRowsBeforeAmount()
        {
        }

        /// <summary>
        /// Rows a step adds between the amount and the title.
        /// </summary>
        protected virtual void AddRowsAfterAmount()
        {
        }

        /// <summary>
        /// Builds the form: header, date, the account, the step's own rows around the amount, the
        /// title and the buttons under the last row. accountRowName names the account's controls,
        /// e.g. "CostAccount" for txtCostAccount.
        /// </summary>
        protected void InitializeComponent(string formName, string formText, string headerText, string accountRowName, string accountText, string amountText)
        {
            this.lblHeader = new Label();
            this.lblDate = new Label();
            this.dteDate = new FaDate();
            this.lblAccount = new Label();
            this.txtAccount = new TextBox();
            this.btnSelectAccount = new Button();
            this.lblAmount = new Label();
            this.numAmount = new NumberBox();
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.SuspendLayout();
            InitializeHeader(headerText);
            // 
            // dteDate
            // 
            AddRowLabel(this.lblDate, "lblDate", "تاریخ سند:");
            this.dteDate.Location = new Point(278, rowTop - 1);
            this.dteDate.Name = "dteDate";
            this.dteDate.Size = new Size(116, 21);
            AddRowControl(this.dteDate);
            // 
            // account
            // 
            AddAccountRow(this.lblAccount, this.txtAccount, this.btnSelectAccount, accountRowName, accountText, new EventHandler(this.btnSelectAccount_Click));
            AddRowsBeforeAmount();
            AddNumberRow(this.lblAmount, this.numAmount, "Amount", amountText);
            AddRowsAfterAmount();
            AddTextRow(this.lblTitle, this.txtTitle, "Title", "شرح سند:", 50, 344);
            int buttonsTop = rowTop + 28;
            InitializeButtons(buttonsTop, tabIndex, nextStep.Equals("") ? "پایان" : "بعدی");
            InitializeForm(formName, formText, buttonsTop + 38, rowControls.ToArray());
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Starts a new row with its caption on the right.
        /// </summary>
        void AddRowLabel(Label lbl, string name, string text)
        {
            lbl.Location = new Point(400, rowTop);
            lbl.Name = name;
            lbl.Size = new Size(111, 20);
            lbl.Text = text;
            lbl.TextAlign = ContentAlignment.MiddleLeft;
            AddRowControl(lbl);
        }

        /// <summary>
        /// Adds a control of the current row; the last one of a row ends it.
        /// </summary>
        void AddRowControl(Control control)
        {
            control.TabIndex = tabIndex++;
            rowControls.Add(control);
            if (!(control is Label))
                rowTop += 32;
        }

        /// <summary>
        /// An account row: caption, the account's title (read only) and the button that picks it.
        /// </summary>
        protected void AddAccountRow(Label lbl, TextBox txt, Button btn, string name, string text, EventHandler selectClick)
        {
            AddRowLabel(lbl, "lbl" + name, text);
            txt.Location = new Point(90, rowTop - 1);
            txt.Name = "txt" + name;
            txt.ReadOnly = true;
            txt.Size = new Size(304, 22);
            txt.TabStop = false;
            txt.TabIndex = tabIndex++;
            rowControls.Add(txt);
            btn.Location = new Point(50, rowTop - 2);
            btn.Name = "btnSelect" + name;
            btn.Size = new Size(34, 24);
            btn.Text = "...";
            btn.UseVisualStyleBackColor = true;
            btn.Click += selectClick;
            AddRowControl(btn);
        }

        protected void AddNumberRow(Label lbl, NumberBox num, string name, string text)
        {
            AddRowLabel(lbl, "lbl" + name, text);
            num.BackColor = Color.White;
            num.BorderStyle = BorderStyle.FixedSingle;
            num.Location = new Point(254, rowTop - 1);
            num.Name = "num" + name;
            num.Size = new Size(140, 22);
            AddRowControl(num);
        }

        protected void AddTextRow(Label lbl, TextBox txt, string name, string text, int left, int width)
        {
            AddRowLabel(lbl, "lbl" + name, text);
            txt.Location = new Point(left, rowTop - 1);
            txt.Name = "txt" + name;
            txt.Size = new Size(width, 22);
            AddRowControl(txt);
        }

        /// <summary>
        /// A button beside the amount that fills it in; it shares the amount's place in the tab
        /// order. Called first in AddRowsAfterAmount.
        /// </summary>
        protected Button AddAmountButton(string name, string text, EventHandler click)
        {
            Button btn = new Button();
            btn.Location = new Point(150, lblAmount.Top - 2);
            btn.Name = name;
            btn.Size = new Size(98, 24);
            btn.TabIndex = numAmount.TabIndex;
            btn.Text = text;
            btn.UseVisualStyleBackColor = true;
            btn.Click += click;
            rowControls.Add(btn);
            return btn;
        }
    }
}
