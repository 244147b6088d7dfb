/*
 * Shows the sessions of the current fiscal year in one grid and, below it, the voucher-free
 * cheques of whichever session is current. The caller reads the outcome from the public fields and
 * getSessionId after the form closes. The constructor loads the sessions and, through them, the
 * first cheque list. Each change of session selection reloads the cheque grid and resets both
 * accept buttons. Of the two accept paths, AcceptNewCheque sets only sessionId and FormResult,
 * while AcceptExistingCheque also sets LastChequeId and winState2. Cancel and Escape reset both
 * result fields before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Commons;

namespace evlara.forms
{
    /// <summary>
    /// Picks the finance council session (Sessions table) that a new cheque is issued in. Two ways
    /// out besides cancel:
    /// "new cheque" sets FormResult to ChangesSaved and getSessionId gives the session;
    /// "use this cheque" leaves FormResult at Cancel, sets winState2 to ChangesSaved and puts the
    /// chosen cheque of the session, one with no voucher yet, in LastChequeId.
    /// </summary>
    public class frmSelectSession : Form
    {
        private Label label1;
        private DataGridView dgvSessions;
        private DataGridViewTextBoxColumn colSessionId;
        private DataGridViewTextBoxColumn colSessionNo;
        private DataGridViewTextBoxColumn colSessionDate;
        private DataGridViewTextBoxColumn colSessionDay;
        private DataGridViewTextBoxColumn colComment;
        private Label label2;
        private DataGridView dgvCheques;
        private DataGridViewTextBoxColumn colChequeId;
        private DataGridViewTextBoxColumn colSerialNo;
        private DataGridViewTextBoxColumn colIssueDate;
        private DataGridViewTextBoxColumn colAmount;
        private DataGridViewTextBoxColumn colRecieverName;
        private Button btnNewCheque;
        private Button btnSelectCheque;
        private Button btnCancel;

        /// <summary>
        /// Stays Cancel unless AcceptNewCheque succeeds; AcceptExistingCheque forces it back to
        /// Cancel.
        /// </summary>
        public Commons.FormResultTypes FormResult = Commons.FormResultTypes.Cancel;
        /// <summary>
        /// ChangesSaved when an existing cheque of the session was chosen instead of a new one.
        /// </summary>
        public Commons.FormResultTypes winState2 = Commons.FormResultTypes.Cancel;
        /// <summary>
        /// The existing cheque chosen with winState2; -1 otherwise.
        /// </summary>
        public long LastChequeId = -1;

        /// <summary>
        /// Remains -1 until one of the accept paths stores the chosen session, so getSessionId
        /// returns -1 after a cancel.
        /// </summary>
        private long sessionId = -1;

        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because loadSessions fills dgvSessions and relies on
        /// the SelectionChanged handler wired there.
        /// </summary>
        public frmSelectSession()
        {
            InitializeComponent();
            loadSessions();
        }

        public long getSessionId()
        {
            return sessionId;
        }

        /// <summary>
        /// Sessions of the current fiscal year, newest first.
        /// </summary>
        private void loadSessions()
        {
            dgvSessions.Rows.Clear();
            DBAccess db = DBAccess.GetDB("Sessions");
            // A value of zero or less adds no condition, so sessions of every fiscal year are
            // listed.
            int fiscalYearId = ZalroNex.Properties.Settings.Default.currentFiscalYearId;
            if (fiscalYearId > 0)
                db.Condition = "fiscalYearId=" + fiscalYearId;
            db.OrderBy = "sessionDate DESC, sessionNo DESC";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (!db.IsEmptyTable(dt))
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Line breaks are flattened so each comment fits on one grid line. A
                    // 150-character comment is then cut to its first 100 characters plus "...",
                    // 103 characters in all.
                    string comment = row["comment"].ToString().Replace("\r", " ").Replace("\n", " ");
                    if (comment.Length > 100)
                        comment = comment.Substring(0, 100) + "...";
                    dgvSessions.Rows.Add(new object[] {
                        frmSearchCheques.ToLong(row["sessionId"]),
                        row["sessionNo"].ToString(),
                        DateTimeManager.ChangeDate(frmSearchCheques.ToLong(row["sessionDate"])),
                        row["sessionDay"].ToString(),
                        comment });
                }
            }
            // Adding rows may already have raised SelectionChanged. This explicit call still
            // refreshes the cheque grid and buttons when no row was added, for example when the
            // table is empty.
            loadCheques();
        }

        /// <summary>
        /// Cheques of the current session that no voucher uses yet.
        /// </summary>
        private void loadCheques()
        {
            dgvCheques.Rows.Clear();
            long id = GetCurrentSessionId();
            // With no current session both buttons end up disabled, so neither accept path can be
            // triggered from the buttons.
            btnNewCheque.Enabled = id > 0;
            btnSelectCheque.Enabled = false;
            if (id <= 0)
                return;
            DBAccess db = DBAccess.GetDB("Cheques");
            // A docId of zero or less, or null, is what marks a cheque as not yet used by a
            // voucher.
            db.Condition = "(sessionId=" + id + ")AND((docId<=0)OR(docId IS Null))";
            db.OrderBy = "serialNo";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return;
            foreach (DataRow row in dt.Rows)
            {
                dgvCheques.Rows.Add(new object[] {
                    frmSearchCheques.ToLong(row["chequeId"]),
                    row["serialNo"].ToString(),
                    DateTimeManager.ChangeDate(frmSearchCheques.ToLong(row["issueDate"])),
                    Functions.SeparateNumber(frmSearchCheques.ToLong(row["amount"])),
                    row["recieverName"].ToString() });
            }
            // Enabled only once at least one cheque row exists; an empty result returns early and
            // leaves it disabled.
            btnSelectCheque.Enabled = true;
        }

        private long GetCurrentSessionId()
        {
            if (dgvSessions.CurrentRow == null)
                return -1;
            // Reads the hidden id column rather than the visible session number.
            return frmSearchCheques.ToLong(dgvSessions.CurrentRow.Cells[colSessionId.Index].Value);
        }

        private long GetCurrentChequeId()
        {
            if (dgvCheques.CurrentRow == null)
                return -1;
            return frmSearchCheques.ToLong(dgvCheques.CurrentRow.Cells[colChequeId.Index].Value);
        }

        /// <summary>
        /// Chooses the current session for a new cheque, as the "new cheque" button does.
        /// </summary>
        private void AcceptNewCheque()
        {
            long id = GetCurrentSessionId();
            if (id <= 0)
            {
                // Reached from a double-click or the button when no session row is current; the
                // form stays open.
                FarsiMSG.Show("جلسه شورای مالی را انتخاب نمائید");
                return;
            }
            // Stored only after validation, so a failed attempt leaves sessionId at its previous
            // value.
            sessionId = id;
            FormResult = Commons.FormResultTypes.ChangesSaved;
            Close();
        }

        /// <summary>
        /// Chooses the current cheque of the session, as the "use this cheque" button does.
        /// </summary>
        private void AcceptExistingCheque()
        {
            long id = GetCurrentChequeId();
            if (id <= 0)
            {
                FarsiMSG.Show("چکی انتخاب نشده است");
                return;
            }
            // The session is kept as well, so getSessionId also reports the session of an existing
            // cheque.
            sessionId = GetCurrentSessionId();
            LastChequeId = id;
            winState2 = Commons.FormResultTypes.ChangesSaved;
            // Reset explicitly so a caller testing only FormResult does not treat this path as a
            // new cheque.
            FormResult = Commons.FormResultTypes.Cancel;
            Close();
        }

        private void dgvSessions_SelectionChanged(object sender, EventArgs e)
        {
            loadCheques();
        }

        private void dgvSessions_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the column header, so header double-clicks are ignored.
            if (e.RowIndex >= 0)
                AcceptNewCheque();
        }

        private void dgvCheques_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                AcceptExistingCheque();
        }

        private void btnNewCheque_Click(object sender, EventArgs e)
        {
            AcceptNewCheque();
        }

        private void btnSelectCheque_Click(object sender, EventArgs e)
        {
            AcceptExistingCheque();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            FormResult = Commons.FormResultTypes.Cancel;
            winState2 = Commons.FormResultTypes.Cancel;
            Close();
        }

        private void frmSelectSession_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // KeyPreview is set on the form, so Escape arrives here before the focused grid;
                // Handled stops the key going further.
                e.Handled = true;
                btnCancel_Click(sender, e);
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

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.dgvSessions = new DataGridView();
            this.colSessionId = new DataGridViewTextBoxColumn();
            this.colSessionNo = new DataGridViewTextBoxColumn();
            this.colSessionDate = new DataGridViewTextBoxColumn();
            this.colSessionDay = new DataGridViewTextBoxColumn();
            this.colComment = new DataGridViewTextBoxColumn();
            this.label2 = new Label();
            this.dgvCheques = new DataGridView();
            this.colChequeId = new DataGridViewTextBoxColumn();
            this.colSerialNo = new DataGridViewTextBoxColumn();
            this.colIssueDate = new DataGridViewTextBoxColumn();
            this.colAmount = new DataGridViewTextBoxColumn();
            this.colRecieverName = new DataGridViewTextBoxColumn();
            this.btnNewCheque = new Button();
            this.btnSelectCheque = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.dgvSessions)).BeginInit();
            ((ISupportInitialize)(this.dgvCheques)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(600, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "جلسه شورای مالی که چک در آن تصویب شده است را انتخاب نمائید:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // colSessionId
            // 
            this.colSessionId.HeaderText = "کد جلسه";
            this.colSessionId.Name = "colSessionId";
            this.colSessionId.ReadOnly = true;
            this.colSessionId.Visible = false;
            // 
            // colSessionNo
            // 
            this.colSessionNo.HeaderText = "شماره جلسه";
            this.colSessionNo.Name = "colSessionNo";
            this.colSessionNo.ReadOnly = true;
            this.colSessionNo.Width = 80;
            // 
            // colSessionDate
            // 
            this.colSessionDate.HeaderText = "تاریخ جلسه";
            this.colSessionDate.Name = "colSessionDate";
            this.colSessionDate.ReadOnly = true;
            this.colSessionDate.Width = 90;
            // 
            // colSessionDay
            // 
            this.colSessionDay.HeaderText = "روز";
            this.colSessionDay.Name = "colSessionDay";
            this.colSessionDay.ReadOnly = true;
            this.colSessionDay.Width = 70;
            // 
            // colComment
            // 
            this.colComment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colComment.HeaderText = "مشروح مذاکرات";
            this.colComment.Name = "colComment";
            this.colComment.ReadOnly = true;
            // 
            // dgvSessions
            // 
            this.dgvSessions.AllowUserToAddRows = false;
            this.dgvSessions.AllowUserToDeleteRows = false;
            this.dgvSessions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvSessions.BackgroundColor = Color.White;
            this.dgvSessions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSessions.Columns.AddRange(new DataGridViewColumn[] {
                this.colSessionId,
                this.colSessionNo,
                this.colSessionDate,
                this.colSessionDay,
                this.colComment});
            this.dgvSessions.Location = new Point(12, 32);
            this.dgvSessions.MultiSelect = false;
            this.dgvSessions.Name = "dgvSessions";
            this.dgvSessions.ReadOnly = true;
            this.dgvSessions.RowHeadersWidth = 25;
            this.dgvSessions.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvSessions.Size = new Size(600, 190);
            this.dgvSessions.TabIndex = 1;
            this.dgvSessions.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvSessions_CellDoubleClick);
            this.dgvSessions.SelectionChanged += new EventHandler(this.dgvSessions_SelectionChanged);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label2.Location = new Point(12, 230);
            this.label2.Name = "label2";
            this.label2.Size = new Size(600, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "چک های صادر شده در این جلسه که هنوز به سندی متصل نشده اند:";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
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
            this.colRecieverName.Name = "colRecieverName";
            this.colRecieverName.ReadOnly = true;
            // 
            // dgvCheques
            // 
            this.dgvCheques.AllowUserToAddRows = false;
            this.dgvCheques.AllowUserToDeleteRows = false;
            this.dgvCheques.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvCheques.BackgroundColor = Color.White;
            this.dgvCheques.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCheques.Columns.AddRange(new DataGridViewColumn[] {
                this.colChequeId,
                this.colSerialNo,
                this.colIssueDate,
                this.colAmount,
                this.colRecieverName});
            this.dgvCheques.Location = new Point(12, 253);
            this.dgvCheques.MultiSelect = false;
            this.dgvCheques.Name = "dgvCheques";
            this.dgvCheques.ReadOnly = true;
            this.dgvCheques.RowHeadersWidth = 25;
            this.dgvCheques.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvCheques.Size = new Size(600, 140);
            this.dgvCheques.TabIndex = 3;
            this.dgvCheques.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvCheques_CellDoubleClick);
            // 
            // btnNewCheque
            // 
            this.btnNewCheque.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNewCheque.Location = new Point(452, 401);
            this.btnNewCheque.Name = "btnNewCheque";
            this.btnNewCheque.Size = new Size(160, 28);
            this.btnNewCheque.TabIndex = 4;
            this.btnNewCheque.Text = "صدور چک جدید در این جلسه";
            this.btnNewCheque.UseVisualStyleBackColor = true;
            this.btnNewCheque.Click += new EventHandler(this.btnNewCheque_Click);
            // 
            // btnSelectCheque
            // 
            this.btnSelectCheque.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSelectCheque.Location = new Point(286, 401);
            this.btnSelectCheque.Name = "btnSelectCheque";
            this.btnSelectCheque.Size = new Size(160, 28);
            this.btnSelectCheque.TabIndex = 5;
            this.btnSelectCheque.Text = "استفاده از چک انتخاب شده";
            this.btnSelectCheque.UseVisualStyleBackColor = true;
            this.btnSelectCheque.Click += new EventHandler(this.btnSelectCheque_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(188, 401);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(92, 28);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmSelectSession
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 439);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvSessions);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dgvCheques);
            this.Controls.Add(this.btnNewCheque);
            this.Controls.Add(this.btnSelectCheque);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(500, 400);
            this.Name = "frmSelectSession";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "انتخاب جلسه شورای مالی";
            this.KeyDown += new KeyEventHandler(this.frmSelectSession_KeyDown);
            ((ISupportInitialize)(this.dgvSessions)).EndInit();
            ((ISupportInitialize)(this.dgvCheques)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
