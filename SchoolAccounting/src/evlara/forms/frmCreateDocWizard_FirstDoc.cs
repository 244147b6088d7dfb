/*
 * Collects opening balances as a list of single-sided rows and turns them into the voucher's rows.
 * Rows lives on the form: LoadData fills it from a loaded voucher, AddRow and the delete button
 * change it, and ShowRows redraws the list and both sums after each change. IsDataEntryValid
 * requires a valid date, at least one row and equal sums. FillDoc then rebuilds doc.docRows from
 * Rows and sets the voucher sums.
 */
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
    /// Opening voucher: the user enters the opening balance of each account as a debtor or a
    /// creditor row. The voucher can be finished only when both sides are equal. This is the last
    /// step of its kind.
    /// </summary>
    public class frmCreateDocWizard_FirstDoc : frmCreateDocWizard_Step
    {
        public Label lblDate;
        public FaDate dteDate;
        public Label lblTitle;
        public TextBox txtTitle;
        public Label lblAccount;
        public TextBox txtAccount;
        public Button btnSelectAccount;
        public Label lblDebtor;
        public NumberBox numDebtor;
        public Label lblCreditor;
        public NumberBox numCreditor;
        public Button btnAddRow;
        public Button btnDeleteRow;
        public ListView lvRows;
        public ColumnHeader colAccount;
        public ColumnHeader colDebtor;
        public ColumnHeader colCreditor;
        public Label lblSums;

        /// <summary>
        /// The account of the row being entered.
        /// </summary>
        public long AccountId = -1;
        /// <summary>
        /// The rows entered so far, in the order shown.
        /// </summary>
        public List<docRowClass> Rows = new List<docRowClass>();


        public frmCreateDocWizard_FirstDoc(docClass doc, bool createMode)
        {
            InitializeComponent();
            SetDoc(doc, createMode, frmCreateDocWizard_DocType.FirstDocType);
            LoadData();
        }

        void LoadData()
        {
            // Today's date and the default title are set first and are overwritten only for a
            // loaded voucher.
            dteDate.SetDate(DateTimeManager.GetNowDateLong());
            txtTitle.Text = frmCreateDocWizard_DocType.FirstDocType;
            if (!createMode)
            {
                if (doc.issueDate > 0)
                    dteDate.SetDate(doc.issueDate);
                txtTitle.Text = doc.title;
                if (doc.docRows != null)
                {
                    foreach (docRowClass row in doc.docRows)
                    {
                        // Loaded rows are copied through CreateDocRow, so they get fresh -1 ids
                        // and orders 5, 10, 15 and so on in list order.
                        Rows.Add(frmCreateDocWizard_DocType.CreateDocRow(row.accountId, row.debtor, row.creditor, (Rows.Count + 1) * 5));
                    }
                }
            }
            ShowAccounts();
            ShowRows();
        }

        public void ShowAccounts()
        {
            txtAccount.Text = frmCreateDocWizard_DocType.GetAccountTitle(AccountId);
        }

        void ShowRows()
        {
            long debtorSum = 0;
            long creditorSum = 0;
            lvRows.Items.Clear();
            foreach (docRowClass row in Rows)
            {
                ListViewItem item = new ListViewItem(frmCreateDocWizard_DocType.GetAccountTitle(row.accountId));
                item.SubItems.Add(row.debtor.ToString("#,0"));
                item.SubItems.Add(row.creditor.ToString("#,0"));
                item.Tag = row;
                lvRows.Items.Add(item);
                debtorSum += row.debtor;
                creditorSum += row.creditor;
            }
            lblSums.Text = "جمع بدهکار: " + debtorSum.ToString("#,0") + "     جمع بستانکار: " + creditorSum.ToString("#,0");
            // Unequal sums turn the label red, and IsDataEntryValid later rejects them.
            if (debtorSum == creditorSum)
                lblSums.ForeColor = Color.Black;
            else
                lblSums.ForeColor = Color.Red;
        }

        /// <summary>
        /// Adds one opening balance row. Exactly one of debtor and creditor must be given.
        /// </summary>
        public bool AddRow(long accountId, long debtor, long creditor)
        {
            if (!frmCreateDocWizard_DocType.CheckAccount(accountId, "ردیف")) return false;
            // Both zero and both positive fail the first test: debtor 1000 with creditor 0 passes,
            // but 0 with 0 and 1000 with 1000 do not.
            if ((debtor > 0) == (creditor > 0) || debtor < 0 || creditor < 0)
            {
                FarsiMSG.Show("برای هر ردیف فقط یکی از مبالغ بدهکار یا بستانکار را وارد نمایید");
                return false;
            }
            // This order is used only for display; FillDoc renumbers the rows.
            Rows.Add(frmCreateDocWizard_DocType.CreateDocRow(accountId, debtor, creditor, (Rows.Count + 1) * 5));
            ShowRows();
            return true;
        }

        /// <summary>
        /// The sums are worked out again from Rows rather than read from lblSums.
        /// </summary>
        public override bool IsDataEntryValid()
        {
            if (!dteDate.IsValidDate())
            {
                FarsiMSG.Show("تاریخ سند معتبر نیست");
                return false;
            }
            if (Rows.Count == 0)
            {
                FarsiMSG.Show("ردیفهای سند را وارد نمایید");
                return false;
            }
            long debtorSum = 0;
            long creditorSum = 0;
            foreach (docRowClass row in Rows)
            {
                debtorSum += row.debtor;
                creditorSum += row.creditor;
            }
            if (debtorSum != creditorSum)
            {
                FarsiMSG.Show("جمع بدهکار و جمع بستانکار سند برابر نیست");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the voucher rows with the rows entered, numbered in the order shown.
        /// </summary>
        public override void FillDoc()
        {
            doc.issueDate = dteDate.GetDateLong();
            // EduYearId follows the issue date, so changing the date can change the education
            // year.
            doc.EduYearId = StudentTeacherManagment.STYear.GetEduYearId(doc.issueDate);
            doc.title = txtTitle.Text.Trim();
            if (doc.title.Equals(""))
                doc.title = frmCreateDocWizard_DocType.FirstDocType;

            List<docRowClass> rows = new List<docRowClass>();
            // Numbering from the list means deleted rows leave no gaps: after the middle one of
            // three rows is removed, the saved orders are 5 and 10.
            int rowOrder = 5;
            foreach (docRowClass row in Rows)
            {
                rows.Add(frmCreateDocWizard_DocType.CreateDocRow(row.accountId, row.debtor, row.creditor, rowOrder));
                rowOrder += 5;
            }
            doc.docRows = rows;
            // SetDocSums must run after docRows is replaced, since it sums whatever rows the
            // voucher holds at that moment.
            frmCreateDocWizard_DocType.SetDocSums(doc);
        }

        private void btnSelectAccount_Click(object sender, EventArgs e)
        {
            frmCreateDocWizard_DocType.SelectAccount(ref AccountId, txtAccount, FilterAccountTypes.All);
        }

        private void btnAddRow_Click(object sender, EventArgs e)
        {
            // The inputs are cleared only when the row was accepted, so a rejected row stays on
            // screen for correction.
            if (!AddRow(AccountId, numDebtor.Value, numCreditor.Value)) return;
            AccountId = -1;
            numDebtor.Value = 0;
            numCreditor.Value = 0;
            ShowAccounts();
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            if (lvRows.SelectedItems.Count == 0)
                return;
            // Tag holds the same row object that is in Rows, so Remove finds it by reference;
            // MultiSelect is off, so at most one item is selected.
            Rows.Remove((docRowClass)lvRows.SelectedItems[0].Tag);
            ShowRows();
        }

        private void InitializeComponent()
        {
            this.lblDate = new Label();
            this.dteDate = new FaDate();
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.lblAccount = new Label();
            this.txtAccount = new TextBox();
            this.btnSelectAccount = new Button();
            this.lblDebtor = new Label();
            this.numDebtor = new NumberBox();
            this.lblCreditor = new Label();
            this.numCreditor = new NumberBox();
            this.btnAddRow = new Button();
            this.btnDeleteRow = new Button();
            this.lvRows = new ListView();
            this.colAccount = new ColumnHeader();
            this.colDebtor = new ColumnHeader();
            this.colCreditor = new ColumnHeader();
            this.lblSums = new Label();
            this.SuspendLayout();
            InitializeHeader("سند افتتاحیه" + Environment.NewLine + "مانده اول دوره هر حساب را به صورت بدهکار یا بستانکار وارد نمایید؛ جمع دو طرف باید برابر باشد");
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
            // lblTitle
            // 
            this.lblTitle.Location = new Point(400, 102);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(111, 20);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "شرح سند:";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new Point(50, 101);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(344, 22);
            this.txtTitle.TabIndex = 4;
            // 
            // lblAccount
            // 
            this.lblAccount.Location = new Point(400, 134);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new Size(111, 20);
            this.lblAccount.TabIndex = 5;
            this.lblAccount.Text = "حساب:";
            this.lblAccount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new Point(90, 133);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.ReadOnly = true;
            this.txtAccount.Size = new Size(304, 22);
            this.txtAccount.TabIndex = 6;
            this.txtAccount.TabStop = false;
            // 
            // btnSelectAccount
            // 
            this.btnSelectAccount.Location = new Point(50, 132);
            this.btnSelectAccount.Name = "btnSelectAccount";
            this.btnSelectAccount.Size = new Size(34, 24);
            this.btnSelectAccount.TabIndex = 7;
            this.btnSelectAccount.Text = "...";
            this.btnSelectAccount.UseVisualStyleBackColor = true;
            this.btnSelectAccount.Click += new EventHandler(this.btnSelectAccount_Click);
            // 
            // lblDebtor
            // 
            this.lblDebtor.Location = new Point(400, 166);
            this.lblDebtor.Name = "lblDebtor";
            this.lblDebtor.Size = new Size(111, 20);
            this.lblDebtor.TabIndex = 8;
            this.lblDebtor.Text = "بدهکار (ریال):";
            this.lblDebtor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numDebtor
            // 
            this.numDebtor.BackColor = Color.White;
            this.numDebtor.BorderStyle = BorderStyle.FixedSingle;
            this.numDebtor.Location = new Point(254, 165);
            this.numDebtor.Name = "numDebtor";
            this.numDebtor.Size = new Size(140, 22);
            this.numDebtor.TabIndex = 9;
            // 
            // lblCreditor
            // 
            this.lblCreditor.Location = new Point(160, 166);
            this.lblCreditor.Name = "lblCreditor";
            this.lblCreditor.Size = new Size(88, 20);
            this.lblCreditor.TabIndex = 10;
            this.lblCreditor.Text = "بستانکار (ریال):";
            this.lblCreditor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numCreditor
            // 
            this.numCreditor.BackColor = Color.White;
            this.numCreditor.BorderStyle = BorderStyle.FixedSingle;
            this.numCreditor.Location = new Point(14, 165);
            this.numCreditor.Name = "numCreditor";
            this.numCreditor.Size = new Size(140, 22);
            this.numCreditor.TabIndex = 11;
            // 
            // btnAddRow
            // 
            this.btnAddRow.Location = new Point(391, 196);
            this.btnAddRow.Name = "btnAddRow";
            this.btnAddRow.Size = new Size(120, 26);
            this.btnAddRow.TabIndex = 12;
            this.btnAddRow.Text = "افزودن ردیف";
            this.btnAddRow.UseVisualStyleBackColor = true;
            this.btnAddRow.Click += new EventHandler(this.btnAddRow_Click);
            // 
            // btnDeleteRow
            // 
            this.btnDeleteRow.Location = new Point(265, 196);
            this.btnDeleteRow.Name = "btnDeleteRow";
            this.btnDeleteRow.Size = new Size(120, 26);
            this.btnDeleteRow.TabIndex = 13;
            this.btnDeleteRow.Text = "حذف ردیف";
            this.btnDeleteRow.UseVisualStyleBackColor = true;
            this.btnDeleteRow.Click += new EventHandler(this.btnDeleteRow_Click);
            // 
            // lvRows
            // 
            this.lvRows.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvRows.Columns.AddRange(new ColumnHeader[] { this.colAccount, this.colDebtor, this.colCreditor });
            this.lvRows.FullRowSelect = true;
            this.lvRows.GridLines = true;
            this.lvRows.HideSelection = false;
            this.lvRows.Location = new Point(9, 230);
            this.lvRows.MultiSelect = false;
            this.lvRows.Name = "lvRows";
            this.lvRows.Size = new Size(502, 150);
            this.lvRows.TabIndex = 14;
            this.lvRows.UseCompatibleStateImageBehavior = false;
            this.lvRows.View = View.Details;
            // 
            // colAccount
            // 
            this.colAccount.Text = "حساب";
            this.colAccount.Width = 250;
            // 
            // colDebtor
            // 
            this.colDebtor.Text = "بدهکار";
            this.colDebtor.Width = 115;
            // 
            // colCreditor
            // 
            this.colCreditor.Text = "بستانکار";
            this.colCreditor.Width = 115;
            // 
            // lblSums
            // 
            this.lblSums.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSums.Location = new Point(9, 386);
            this.lblSums.Name = "lblSums";
            this.lblSums.Size = new Size(502, 20);
            this.lblSums.TabIndex = 15;
            this.lblSums.Text = "";
            this.lblSums.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttons
            // 
            InitializeButtons(414, 16, "پایان");
            // 
            // frmCreateDocWizard_FirstDoc
            // 
            InitializeForm("frmCreateDocWizard_FirstDoc", "ایجاد سند - سند افتتاحیه", 452,
                this.lblDate,
                this.dteDate,
                this.lblTitle,
                this.txtTitle,
                this.lblAccount,
                this.txtAccount,
                this.btnSelectAccount,
                this.lblDebtor,
                this.numDebtor,
                this.lblCreditor,
                this.numCreditor,
                this.btnAddRow,
                this.btnDeleteRow,
                this.lvRows,
                this.lblSums);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
