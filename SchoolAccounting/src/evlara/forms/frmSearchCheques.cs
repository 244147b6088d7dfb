/*
 * Shows the cheques returned by one query on the Cheques table in a grid and lets the user pick
 * one. The constructor loads every matching row once into dtCheques, and each edit of the search
 * box refilters that in-memory table into the grid without querying again. The OK button, a double
 * click and the Return key all go through AcceptSelected. It finds the picked row by the hidden
 * cheque id, builds the cheque object and sets FormResult before closing. Callers read FormResult
 * and then getCheque after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AccountingEngin;
using Commons;

namespace evlara.forms
{
    /// <summary>
    /// Lists the issued cheques (Cheques table) that match a SQL condition and lets the user pick
    /// one. FormResult is ChangesSaved when a cheque was picked; getCheque then returns it.
    /// </summary>
    public class frmSearchCheques : Form
    {
        private Label label1;
        private TextBox txtSearch;
        private DataGridView dgv1;
        private DataGridViewTextBoxColumn colChequeId;
        private DataGridViewTextBoxColumn colSerialNo;
        private DataGridViewTextBoxColumn colIssueDate;
        private DataGridViewTextBoxColumn colAmount;
        private DataGridViewTextBoxColumn colRecieverName;
        private DataGridViewTextBoxColumn colBankAccount;
        private DataGridViewTextBoxColumn colDocNo;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Starts as Cancel, so closing the window any other way than by accepting a row reads as a
        /// cancel.
        /// </summary>
        public Commons.FormResultTypes FormResult = Commons.FormResultTypes.Cancel;

        private string condition = "";
        /// <summary>
        /// Holds every row the query returned; the grid shows only the subset that passes the
        /// search text.
        /// </summary>
        private DataTable dtCheques = null;
        /// <summary>
        /// Set only by AcceptSelected.
        /// </summary>
        private common.ChequeClass selectedCheque = null;

        private IContainer components = null;

        /// <summary>
        /// condition is raw SQL on the Cheques table (an empty string lists every cheque).
        /// </summary>
        public frmSearchCheques(string condition)
        {
            // The controls must exist before loadData, because ShowCheques reads txtSearch and
            // fills dgv1.
            InitializeComponent();
            this.condition = (condition == null) ? "" : condition;
            loadData();
        }

        /// <summary>
        /// Null until a cheque is picked.
        /// </summary>
        public common.ChequeClass getCheque()
        {
            return selectedCheque;
        }

        private void loadData()
        {
            DBAccess db = DBAccess.GetDB("Cheques");
            db.Condition = condition;
            // Newest issue date first, and the higher serial first within one date.
            db.OrderBy = "issueDate DESC, serialNo DESC";
            dtCheques = db.LoadRecords();
            // The connection is closed before the grid is filled; ShowCheques works only on the
            // loaded DataTable.
            db.DisConnect();
            ShowCheques();
        }

        /// <summary>
        /// Fills the grid from the loaded rows, keeping those whose serial number, payee or amount
        /// contains the search text.
        /// </summary>
        private void ShowCheques()
        {
            dgv1.Rows.Clear();
            if (dtCheques == null)
                return;
            // The serial number is compared raw, while the payee name passes through the same
            // RepairFarsiText call as the search text, so both sides are in one form.
            string search = Functions.RepairFarsiText(txtSearch.Text.Trim());
            foreach (DataRow row in dtCheques.Rows)
            {
                string serialNo = row["serialNo"].ToString();
                string recieverName = row["recieverName"].ToString();
                long amount = ToLong(row["amount"]);
                // Commas are stripped only for the amount test, so typing "1,500" matches an
                // amount of 1500000, whose digit string contains "1500".
                if (!search.Equals("") && !serialNo.Contains(search)
                    && !Functions.RepairFarsiText(recieverName).Contains(search)
                    && !amount.ToString().Contains(search.Replace(",", "")))
                    continue;
                string bankTitle = "";
                // A missing or zero bankAccountId that resolves to no account leaves the bank
                // column empty.
                common.AccountClass bank = Accounts.getAccountById(ToLong(row["bankAccountId"]));
                if (bank != null)
                    bankTitle = bank.title;
                long docNo = ToLong(row["docNo"]);
                // Values go in the designer's column order, with the hidden chequeId first. A
                // docNo of 0 or less shows as an empty cell.
                dgv1.Rows.Add(new object[] {
                    ToLong(row["chequeId"]),
                    serialNo,
                    DateTimeManager.ChangeDate(ToLong(row["issueDate"])),
                    Functions.SeparateNumber(amount),
                    recieverName,
                    bankTitle,
                    docNo > 0 ? docNo.ToString() : "" });
            }
        }

        /// <summary>
        /// Null, DBNull and empty text give 0. The cheque and session dialogs read their rows with it.
        /// </summary>
        internal static long ToLong(object value)
        {
            // The text goes through decimal first, so "12.7" becomes 13 under Convert.ToInt64
            // rounding. Non-numeric text makes Convert.ToDecimal throw.
            if (value == null || value == DBNull.Value)
                return 0;
            string s = value.ToString().Trim();
            if (s.Equals(""))
                return 0;
            return Convert.ToInt64(Convert.ToDecimal(s));
        }

        /// <summary>
        /// Builds a ChequeClass from a Cheques row; sessionNo is read from the Sessions table.
        /// </summary>
        private static common.ChequeClass GetChequeFromRow(DataRow row)
        {
            // Each call opens one extra query on Sessions when the cheque has a session.
            common.ChequeClass cheque = new common.ChequeClass();
            cheque.chequeId = ToLong(row["chequeId"]);
            cheque.docId = ToLong(row["docId"]);
            cheque.docRowId = ToLong(row["docRowId"]);
            cheque.docNo = (int)ToLong(row["docNo"]);
            cheque.chequeBookId = ToLong(row["chequeBookId"]);
            cheque.serialNo = ToLong(row["serialNo"]);
            cheque.issueDate = ToLong(row["issueDate"]);
            cheque.amount = ToLong(row["amount"]);
            cheque.recieverName = row["recieverName"].ToString();
            cheque.recieverBankNo = row["recieverBankNo"].ToString();
            cheque.recieverBankName = row["recieverBankName"].ToString();
            cheque.recieverBankBranch = row["recieverBankBranch"].ToString();
            cheque.bankAccountId = ToLong(row["bankAccountId"]);
            cheque.sessionId = ToLong(row["sessionId"]);
            // sessionNo stays 0 when sessionId is 0 or less or no Sessions row matches.
            cheque.sessionNo = 0;
            if (cheque.sessionId > 0)
            {
                DBAccess db = DBAccess.GetDB("Sessions");
                db.Condition = "sessionId=" + cheque.sessionId;
                DataTable dt = db.LoadRecords();
                db.DisConnect();
                if (!db.IsEmptyTable(dt))
                    cheque.sessionNo = ToLong(dt.Rows[0]["sessionNo"]);
            }
            cheque.CertificateLetterNo = row["CertificateLetterNo"].ToString();
            cheque.CertificateLetterDate = ToLong(row["CertificateLetterDate"]);
            return cheque;
        }

        private long GetCurrentChequeId()
        {
            // -1 with no current row; AcceptSelected treats any id of 0 or less as nothing chosen.
            if (dgv1.CurrentRow == null)
                return -1;
            // Reads the invisible colChequeId cell, which ShowCheques filled with the row's
            // chequeId.
            return ToLong(dgv1.CurrentRow.Cells[colChequeId.Index].Value);
        }

        /// <summary>
        /// Accepts the current row, as the OK button does.
        /// </summary>
        private void AcceptSelected()
        {
            long chequeId = GetCurrentChequeId();
            if (chequeId <= 0 || dtCheques == null)
            {
                FarsiMSG.Show("چکی انتخاب نشده است");
                return;
            }
            // Scans the full loaded table rather than the grid, so every field is read from the
            // database row and not from the formatted cells.
            foreach (DataRow row in dtCheques.Rows)
            {
                if (ToLong(row["chequeId"]) == chequeId)
                {
                    selectedCheque = GetChequeFromRow(row);
                    break;
                }
            }
            // When no loaded row has that id, the dialog stays open without a message.
            if (selectedCheque == null)
                return;
            FormResult = Commons.FormResultTypes.ChangesSaved;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            AcceptSelected();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            FormResult = Commons.FormResultTypes.Cancel;
            Close();
        }

        private void dgv1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Negative row indexes come from the column header and are ignored.
            if (e.RowIndex >= 0)
                AcceptSelected();
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            ShowCheques();
        }

        private void frmSearchCheques_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Return and Escape reach this handler even while the grid or
            // search box has focus.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                AcceptSelected();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                btnCancel_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Down && txtSearch.Focused)
            {
                // Down in the search box moves focus to the grid so the arrows can then walk the
                // rows.
                e.Handled = true;
                dgv1.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// colChequeId is added first and kept invisible; GetCurrentChequeId reads the id from it.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtSearch = new TextBox();
            this.dgv1 = new DataGridView();
            this.colChequeId = new DataGridViewTextBoxColumn();
            this.colSerialNo = new DataGridViewTextBoxColumn();
            this.colIssueDate = new DataGridViewTextBoxColumn();
            this.colAmount = new DataGridViewTextBoxColumn();
            this.colRecieverName = new DataGridViewTextBoxColumn();
            this.colBankAccount = new DataGridViewTextBoxColumn();
            this.colDocNo = new DataGridViewTextBoxColumn();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.dgv1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.Location = new Point(580, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(160, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "جستجو (سریال، در وجه، مبلغ):";
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSearch.Location = new Point(12, 12);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(562, 22);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            // 
            // colChequeId
            // 
            this.colChequeId.HeaderText = "کد چک";
            this.colChequeId.Name = "colChequeId";
            this.colChequeId.ReadOnly = true;
            this.colChequeId.Visible = false;
            // 
            // colSerialNo
            // 
            this.colSerialNo.HeaderText = "شماره سریال";
            this.colSerialNo.Name = "colSerialNo";
            this.colSerialNo.ReadOnly = true;
            this.colSerialNo.Width = 100;
            // 
            // colIssueDate
            // 
            this.colIssueDate.HeaderText = "تاریخ چک";
            this.colIssueDate.Name = "colIssueDate";
            this.colIssueDate.ReadOnly = true;
            this.colIssueDate.Width = 90;
            // 
            // colAmount
            // 
            this.colAmount.HeaderText = "مبلغ (ریال)";
            this.colAmount.Name = "colAmount";
            this.colAmount.ReadOnly = true;
            this.colAmount.Width = 110;
            // 
            // colRecieverName
            // 
            this.colRecieverName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colRecieverName.HeaderText = "در وجه";
            this.colRecieverName.MinimumWidth = 120;
            this.colRecieverName.Name = "colRecieverName";
            this.colRecieverName.ReadOnly = true;
            // 
            // colBankAccount
            // 
            this.colBankAccount.HeaderText = "حساب بانکی";
            this.colBankAccount.Name = "colBankAccount";
            this.colBankAccount.ReadOnly = true;
            this.colBankAccount.Width = 150;
            // 
            // colDocNo
            // 
            this.colDocNo.HeaderText = "شماره سند";
            this.colDocNo.Name = "colDocNo";
            this.colDocNo.ReadOnly = true;
            this.colDocNo.Width = 70;
            // 
            // dgv1
            // 
            this.dgv1.AllowUserToAddRows = false;
            this.dgv1.AllowUserToDeleteRows = false;
            this.dgv1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv1.BackgroundColor = Color.White;
            this.dgv1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv1.Columns.AddRange(new DataGridViewColumn[] {
                this.colChequeId,
                this.colSerialNo,
                this.colIssueDate,
                this.colAmount,
                this.colRecieverName,
                this.colBankAccount,
                this.colDocNo});
            this.dgv1.Location = new Point(12, 42);
            this.dgv1.MultiSelect = false;
            this.dgv1.Name = "dgv1";
            this.dgv1.ReadOnly = true;
            this.dgv1.RowHeadersWidth = 25;
            this.dgv1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv1.Size = new Size(728, 360);
            this.dgv1.TabIndex = 2;
            this.dgv1.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv1_CellDoubleClick);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(648, 410);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(92, 28);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "انتخاب";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(550, 410);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(92, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmSearchCheques
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(752, 448);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.dgv1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(500, 300);
            this.Name = "frmSearchCheques";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "جستجوی چک های صادر شده";
            this.KeyDown += new KeyEventHandler(this.frmSearchCheques_KeyDown);
            ((ISupportInitialize)(this.dgv1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
