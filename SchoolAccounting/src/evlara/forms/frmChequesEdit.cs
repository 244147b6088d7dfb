/*
 * A Windows Forms dialog for entering or editing one issued cheque in the Cheques table. The
 * constructor builds the controls and calls loadData. loadData fills the bank-account and
 * cheque-book lists, then either prepares a new cheque or loads the existing row. While the form
 * is being filled, the isLoading flag keeps the book-change handler quiet. Picking a book copies
 * its bank account and, for a new cheque, proposes the next free serial. Saving validates the
 * entries, rejects a serial already used on the same bank account, inserts or updates the row, and
 * then switches the form to edit mode for the saved id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AccountingEngin;
using Commons;
using Commons.Controls;

namespace evlara.forms
{
    /// <summary>
    /// Enters a new issued cheque or edits one (Cheques table). A new cheque is saved with docId,
    /// docNo and docRowId 0, that is, not yet used by any voucher. FormResult is ChangesSaved after
    /// a save, and getChequeId then gives the cheque's id.
    /// </summary>
    public class frmChequesEdit : Form
    {
        private Label label1;
        private Combo cmbChequeBook;
        private Label label2;
        private Combo cmbBankAccount;
        private Label label3;
        private NumberBox numSerialNo;
        private Label label4;
        private FaDate faIssueDate;
        private Label label5;
        private NumberBox numAmount;
        private Label lblAmountText;
        private Label label6;
        private TextBox txtRecieverName;
        private Label label7;
        private TextBox txtRecieverBankNo;
        private Label label8;
        private TextBox txtRecieverBankName;
        private Label label9;
        private TextBox txtRecieverBankBranch;
        private Label label10;
        private TextBox txtCertificateLetterNo;
        private Label label11;
        private FaDate faCertificateLetterDate;
        private Label lblSession;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>
        /// Stays Cancel unless SaveData succeeds; callers read it after the dialog closes.
        /// </summary>
        public Commons.FormResultTypes FormResult = Commons.FormResultTypes.Cancel;
        /// <summary>
        /// Amount shown for a new cheque when the form opens (the bank credit of the voucher that
        /// asks for the cheque). Set it before ShowDialog; 0 leaves the amount empty.
        /// </summary>
        public long preCreditorAmount = 0;

        /// <summary>
        /// Starts from the constructor argument. It becomes true again when the cheque to edit is
        /// missing, and false after a successful insert.
        /// </summary>
        private bool isNew = true;
        /// <summary>
        /// Stays -1 until a new cheque is saved; the duplicate-serial check uses it to exclude the
        /// cheque's own row.
        /// </summary>
        private long chequeId = -1;
        /// <summary>
        /// When the constructor gave none (0 or less), this takes the loaded row's sessionId.
        /// </summary>
        private long sessionId = -1;
        private common.ChequeBookClass chequeBook = null;
        /// <summary>
        /// Mirrors the book combo items other than the 0 entry, so GetChequeBook can map the
        /// combo's SelectedId back to a book.
        /// </summary>
        private List<common.ChequeBookClass> chequeBooks = new List<common.ChequeBookClass>();
        /// <summary>
        /// True while loadData fills the controls, so ChequeBookChanged ignores the
        /// SelectedIndexChanged events that filling raises.
        /// </summary>
        private bool isLoading = false;

        private IContainer components = null;

        /// <summary>
        /// isNew with chequeId -1 enters a new cheque; otherwise chequeId is loaded for editing.
        /// sessionId is the finance council session of a new cheque (-1 for none); when editing, a
        /// positive sessionId replaces the cheque's session. chequeBook, when not null, is the
        /// book a new cheque is issued from; otherwise the user may pick one.
        /// </summary>
        public frmChequesEdit(bool isNew, long chequeId, long sessionId, common.ChequeBookClass chequeBook)
        {
            InitializeComponent();
            this.isNew = isNew;
            this.chequeId = chequeId;
            this.sessionId = sessionId;
            this.chequeBook = chequeBook;
            // loadData runs before the form is shown, and therefore before the Load handler
            // applies preCreditorAmount.
            loadData();
        }

        public long getChequeId()
        {
            return chequeId;
        }

        private void loadData()
        {
            isLoading = true;
            // Both lists must be filled before a book or account id is selected below, or the
            // selection finds no item.
            LoadBankAccounts();
            LoadChequeBooks();
            if (isNew)
            {
                this.Text = "صدور چک جدید";
                faIssueDate.SetDate(DateTimeManager.GetNowDateLong());
                if (chequeBook != null)
                {
                    // This selection fires SelectedIndexChanged while isLoading is still true, so
                    // that event is ignored.
                    cmbChequeBook.SelectedId = chequeBook.ID;
                    // isLoading is lowered only for this call, so the given book fills the account
                    // and the first free serial; it is raised again for the rest of loading.
                    isLoading = false;
                    ChequeBookChanged();
                    isLoading = true;
                }
            }
            else
            {
                this.Text = "ویرایش چک";
                LoadCheque();
            }
            ShowSession();
            // Cleared only now, so later user changes of the book combo run ChequeBookChanged.
            isLoading = false;
            ShowAmountText();
        }

        private void LoadBankAccounts()
        {
            cmbBankAccount.Clear();
            common.AccountClass[] banks = Accounts.getBankAccounts();
            if (banks == null)
                return;
            foreach (common.AccountClass a in banks)
            {
                // Inactive bank accounts are left out; a cheque being edited that is drawn on one
                // gets its account added back in LoadCheque.
                if (!a.isActive)
                    continue;
                cmbBankAccount.AddItem(new ComboItem(a.ID, GetBankTitle(a)));
            }
        }

        private static string GetBankTitle(common.AccountClass a)
        {
            // Example: id 1203, title "Main", account number " 45 " gives "1203 - Main (45)"; a
            // blank or null account number adds no brackets.
            string title = a.ID + " - " + a.title;
            if (a.bankAccountNo != null && !a.bankAccountNo.Trim().Equals(""))
                title += " (" + a.bankAccountNo.Trim() + ")";
            return title;
        }

        private void LoadChequeBooks()
        {
            chequeBooks.Clear();
            cmbChequeBook.Clear();
            // Item 0 stands for "no book" and is saved as chequeBookId 0.
            cmbChequeBook.AddItem(new ComboItem(0, "(بدون دسته چک)"));
            DBAccess db = DBAccess.GetDB("ChequeBooks");
            db.Condition = "IsActive=1";
            if (chequeBook != null)
                db.Condition = "(IsActive=1)OR(ID=" + chequeBook.ID + ")";
            db.OrderBy = "ID";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (!db.IsEmptyTable(dt))
            {
                foreach (DataRow row in dt.Rows)
                {
                    AddChequeBook(row);
                }
            }
            // Resets the combo to no book; a book given by the caller or stored on the cheque is
            // selected afterwards.
            cmbChequeBook.SelectedId = 0;
        }

        private void AddChequeBook(DataRow row)
        {
            common.ChequeBookClass book = new common.ChequeBookClass();
            book.ID = frmSearchCheques.ToLong(row["ID"]);
            book.AccountID = frmSearchCheques.ToLong(row["AccountID"]);
            book.Title = row["Title"].ToString();
            book.StartSerialNo = frmSearchCheques.ToLong(row["StartSerialNo"]);
            book.EndSerialNo = frmSearchCheques.ToLong(row["EndSerialNo"]);
            book.IsActive = row["IsActive"].ToString().Equals("1");
            chequeBooks.Add(book);
            cmbChequeBook.AddItem(new ComboItem(book.ID, book.Title + " (" + book.StartSerialNo + " تا " + book.EndSerialNo + ")"));
        }

        private common.ChequeBookClass GetChequeBook(long id)
        {
            foreach (common.ChequeBookClass book in chequeBooks)
            {
                if (book.ID == id)
                    return book;
            }
            return null;
        }

        private void LoadCheque()
        {
            DBAccess db = DBAccess.GetDB("Cheques");
            db.Condition = "chequeId=" + chequeId;
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
            {
                FarsiMSG.Show("چک مورد نظر یافت نشد");
                // A missing row turns the form into a new-cheque form instead of failing, so a
                // save will insert rather than update.
                isNew = true;
                chequeId = -1;
                this.Text = "صدور چک جدید";
                faIssueDate.SetDate(DateTimeManager.GetNowDateLong());
                return;
            }
            DataRow row = dt.Rows[0];

            long bookId = frmSearchCheques.ToLong(row["chequeBookId"]);
            // The book list holds only active books plus the caller's book, so the cheque's own
            // inactive book is fetched here.
            if (bookId > 0 && GetChequeBook(bookId) == null)
            {
                // A book made inactive later is still shown for its own cheques.
                db = DBAccess.GetDB("ChequeBooks");
                db.Condition = "ID=" + bookId;
                DataTable dtBook = db.LoadRecords();
                db.DisConnect();
                if (!db.IsEmptyTable(dtBook))
                    AddChequeBook(dtBook.Rows[0]);
            }
            // Falls back to no book when the stored book id has no row at all.
            cmbChequeBook.SelectedId = (GetChequeBook(bookId) != null) ? bookId : 0;

            long bankAccountId = frmSearchCheques.ToLong(row["bankAccountId"]);
            cmbBankAccount.SelectedId = bankAccountId;
            // A SelectedIndex below 0 after setting the id means the account is not among the
            // listed active bank accounts.
            if (cmbBankAccount.SelectedIndex < 0 && bankAccountId > 0)
            {
                // The cheque's account is no longer a bank leaf account; it is kept as it is.
                common.AccountClass a = Accounts.getAccountById(bankAccountId);
                // When the account cannot be found at all, its id alone is shown as the title.
                cmbBankAccount.AddItem(new ComboItem(bankAccountId, (a != null) ? GetBankTitle(a) : bankAccountId.ToString()));
                cmbBankAccount.SelectedId = bankAccountId;
            }

            numSerialNo.Value = frmSearchCheques.ToLong(row["serialNo"]);
            faIssueDate.SetDate(frmSearchCheques.ToLong(row["issueDate"]));
            numAmount.Value = frmSearchCheques.ToLong(row["amount"]);
            txtRecieverName.Text = row["recieverName"].ToString();
            txtRecieverBankNo.Text = row["recieverBankNo"].ToString();
            txtRecieverBankName.Text = row["recieverBankName"].ToString();
            txtRecieverBankBranch.Text = row["recieverBankBranch"].ToString();
            txtCertificateLetterNo.Text = row["CertificateLetterNo"].ToString();
            long letterDate = frmSearchCheques.ToLong(row["CertificateLetterDate"]);
            // A letter date of 0 means none, and the date box is left as it is.
            if (letterDate > 0)
                faCertificateLetterDate.SetDate(letterDate);
            // A session given by the caller wins over the one stored on the cheque.
            if (sessionId <= 0)
                sessionId = frmSearchCheques.ToLong(row["sessionId"]);
        }

        private void ShowSession()
        {
            lblSession.Text = "";
            // With no session, or when the session row no longer exists, the label stays blank.
            if (sessionId <= 0)
                return;
            DBAccess db = DBAccess.GetDB("Sessions");
            db.Condition = "sessionId=" + sessionId;
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return;
            lblSession.Text = "مصوب جلسه شورای مالی شماره " + dt.Rows[0]["sessionNo"].ToString()
                + " مورخ " + DateTimeManager.ChangeDate(frmSearchCheques.ToLong(dt.Rows[0]["sessionDate"]));
        }

        /// <summary>
        /// A chosen book sets the bank account to the book's account and, for a new cheque, the
        /// serial to the book's next unused leaf.
        /// </summary>
        private void ChequeBookChanged()
        {
            if (isLoading)
                return;
            common.ChequeBookClass book = GetChequeBook(cmbChequeBook.SelectedId);
            if (book == null)
                return;
            // The account follows the book even when editing, but a serial is proposed only for a
            // new cheque, so an edited cheque keeps its number.
            cmbBankAccount.SelectedId = book.AccountID;
            if (!isNew)
                return;
            long serial = GetNextSerial(book);
            // -1 means the book's range is used up, and the serial box is left unchanged.
            if (serial > 0)
                numSerialNo.Value = serial;
            else
                FarsiMSG.Show("برگ های این دسته چک تمام شده است");
        }

        /// <summary>
        /// One after the highest serial used from the book, counting cancelled leaves; -1 when the
        /// book is used up.
        /// </summary>
        private long GetNextSerial(common.ChequeBookClass book)
        {
            DBAccess db = DBAccess.GetDB("Cheques");
            db.Condition = "chequeBookId=" + book.ID;
            long serial = db.GetProperID("serialNo");
            // The same DBAccess object is reused for the ebtalcheques table by switching
            // TableName; the condition is set again for that table.
            db.TableName = "ebtalcheques";
            db.Condition = "chequeBookId=" + book.ID;
            long serial2 = db.GetProperID("serialNo");
            db.DisConnect();
            // The larger of the two results is kept, so a serial seen only in ebtalcheques is not
            // proposed again.
            if (serial2 > serial)
                serial = serial2;
            // A result below the book's first serial is raised to it, so a fresh book starting at
            // 500 proposes 500.
            if (serial < book.StartSerialNo)
                serial = book.StartSerialNo;
            // EndSerialNo 0 means the book has no upper end. Example: a book from 500 to 549 whose
            // leaf 549 is used gives 550, which is past the end, so -1 is returned.
            if (book.EndSerialNo > 0 && serial > book.EndSerialNo)
                return -1;
            return serial;
        }

        private void ShowAmountText()
        {
            // The words come from Functions.GetCharactricalOfNumber with the currency word
            // appended; an amount of 0 or less clears the label.
            if (numAmount.Value > 0)
                lblAmountText.Text = Functions.GetCharactricalOfNumber(numAmount.Value) + " ریال";
            else
                lblAmountText.Text = "";
        }

        private bool IsDataEntryValid()
        {
            // Checks run in screen order and stop at the first failure, focusing the control that
            // needs fixing.
            if (cmbBankAccount.SelectedId <= 0)
            {
                FarsiMSG.Show("حساب بانکی چک را انتخاب نمائید");
                cmbBankAccount.Focus();
                return false;
            }
            if (numSerialNo.Value <= 0)
            {
                FarsiMSG.Show("شماره سریال چک را وارد نمائید");
                numSerialNo.Focus();
                return false;
            }
            common.ChequeBookClass book = GetChequeBook(cmbChequeBook.SelectedId);
            if (book != null)
            {
                // A cheque tied to a book must be drawn on that book's account.
                if (book.AccountID != cmbBankAccount.SelectedId)
                {
                    FarsiMSG.Show("حساب بانکی با حساب دسته چک انتخاب شده یکسان نیست");
                    cmbBankAccount.Focus();
                    return false;
                }
                // Example: a book from 500 to 549 accepts 500 through 549; with EndSerialNo 0, any
                // serial from 500 up passes.
                if (numSerialNo.Value < book.StartSerialNo || (book.EndSerialNo > 0 && numSerialNo.Value > book.EndSerialNo))
                {
                    FarsiMSG.Show("شماره سریال در محدوده دسته چک انتخاب شده (" + book.StartSerialNo + " تا " + book.EndSerialNo + ") نیست");
                    numSerialNo.Focus();
                    return false;
                }
            }
            if (!faIssueDate.IsValidDate())
            {
                FarsiMSG.Show("تاریخ چک معتبر نیست");
                faIssueDate.Focus();
                return false;
            }
            if (numAmount.Value <= 0)
            {
                FarsiMSG.Show("مبلغ چک را وارد نمائید");
                numAmount.Focus();
                return false;
            }
            if (txtRecieverName.Text.Trim().Equals(""))
            {
                FarsiMSG.Show("نام گیرنده چک (در وجه) را وارد نمائید");
                txtRecieverName.Focus();
                return false;
            }
            // The certificate letter date is optional, but anything typed into it must be a valid
            // date.
            if (!faCertificateLetterDate.IsEmpty() && !faCertificateLetterDate.IsValidDate())
            {
                FarsiMSG.Show("تاریخ نامه گواهی معتبر نیست");
                faCertificateLetterDate.Focus();
                return false;
            }
            DBAccess db = DBAccess.GetDB("Cheques");
            // Serials must be unique per bank account, not across all accounts; the cheque being
            // edited is excluded by its own id, and -1 for a new cheque excludes nothing.
            db.Condition = "(serialNo=" + numSerialNo.Value + ")AND(bankAccountId=" + cmbBankAccount.SelectedId + ")AND(chequeId<>" + chequeId + ")";
            int count = db.GetCount();
            db.DisConnect();
            if (count > 0)
            {
                FarsiMSG.Show("چکی با این شماره سریال از این حساب بانکی قبلا ثبت شده است");
                numSerialNo.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates and writes the cheque, as the save button does. False, with a message, when
        /// something is missing or the database refused the row.
        /// </summary>
        private bool SaveData()
        {
            if (!IsDataEntryValid())
                return false;
            faIssueDate.repairTexts();
            DBAccess db = DBAccess.GetDB("Cheques");
            long newId = chequeId;
            if (isNew)
            {
                // A new id is taken just before the insert, and a value of 0 or less is treated as
                // a failure.
                newId = db.GetProperID("chequeId");
                if (newId <= 0)
                {
                    db.DisConnect();
                    FarsiMSG.Show("خطا در ثبت چک");
                    return false;
                }
                db.AddFieldValue("chequeId", newId);
                db.AddFieldValue("docId", 0);
                db.AddFieldValue("docRowId", 0);
                db.AddFieldValue("docNo", 0);
                // For a new cheque, sessionId is written even when it is -1. On update it is
                // written only when positive, so an existing session is never cleared.
                db.AddFieldValue("sessionId", sessionId);
            }
            else
            {
                db.Condition = "chequeId=" + chequeId;
                if (sessionId > 0)
                    db.AddFieldValue("sessionId", sessionId);
            }
            db.AddFieldValue("chequeBookId", cmbChequeBook.SelectedId);
            db.AddFieldValue("serialNo", numSerialNo.Value);
            db.AddFieldValue("issueDate", faIssueDate.GetDateLong());
            db.AddFieldValue("amount", numAmount.Value);
            db.AddFieldValue("recieverName", txtRecieverName.Text.Trim());
            db.AddFieldValue("recieverBankNo", txtRecieverBankNo.Text.Trim());
            db.AddFieldValue("recieverBankName", txtRecieverBankName.Text.Trim());
            db.AddFieldValue("recieverBankBranch", txtRecieverBankBranch.Text.Trim());
            db.AddFieldValue("bankAccountId", cmbBankAccount.SelectedId);
            db.AddFieldValue("CertificateLetterNo", txtCertificateLetterNo.Text.Trim());
            // Because validation allows only an empty or valid letter date, an empty one is stored
            // as 0.
            db.AddFieldValue("CertificateLetterDate", faCertificateLetterDate.IsValidDate() ? faCertificateLetterDate.GetDateLong() : 0);
            // A negative result from Insert or Update signals failure, and the form stays open
            // with a message.
            int result = isNew ? db.Insert() : db.Update();
            db.DisConnect();
            if (result < 0)
            {
                FarsiMSG.Show("خطا در ثبت چک");
                return false;
            }
            // After a save the form is in edit mode for the saved id, so a second save updates
            // this row instead of inserting another.
            chequeId = newId;
            isNew = false;
            FormResult = Commons.FormResultTypes.ChangesSaved;
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The form closes only after a successful save; on failure the entries stay for
            // correction.
            if (SaveData())
                Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmChequesEdit_Load(object sender, EventArgs e)
        {
            // Applied at Load rather than in the constructor, so a value set after construction
            // and before ShowDialog is used; an edited cheque keeps its stored amount.
            if (isNew && preCreditorAmount > 0)
                numAmount.Value = preCreditorAmount;
        }

        private void cmbChequeBook_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChequeBookChanged();
        }

        private void numAmount_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            ShowAmountText();
        }

        private void frmChequesEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape and Ctrl+S reach the form before the focused control.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
            else if (e.Control && e.KeyCode == Keys.S)
            {
                e.Handled = true;
                // Ctrl+S takes the same path as the Save button, closing the form on success.
                btnSave_Click(sender, e);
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
        /// A fixed-size right-to-left dialog; TabIndex follows each label and its control in screen
        /// order, top to bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cmbChequeBook = new Combo();
            this.label2 = new Label();
            this.cmbBankAccount = new Combo();
            this.label3 = new Label();
            this.numSerialNo = new NumberBox();
            this.label4 = new Label();
            this.faIssueDate = new FaDate();
            this.label5 = new Label();
            this.numAmount = new NumberBox();
            this.lblAmountText = new Label();
            this.label6 = new Label();
            this.txtRecieverName = new TextBox();
            this.label7 = new Label();
            this.txtRecieverBankNo = new TextBox();
            this.label8 = new Label();
            this.txtRecieverBankName = new TextBox();
            this.label9 = new Label();
            this.txtRecieverBankBranch = new TextBox();
            this.label10 = new Label();
            this.txtCertificateLetterNo = new TextBox();
            this.label11 = new Label();
            this.faCertificateLetterDate = new FaDate();
            this.lblSession = new Label();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // The form's font is set before the FaDate controls are added: FaDate resets its own
            // font in FontChanged, and under Mono a later change of the parent font makes that
            // handler call itself until the stack overflows.
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            // 
            // label1
            // 
            this.label1.Location = new Point(400, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(108, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "دسته چک:";
            // 
            // cmbChequeBook
            // 
            this.cmbChequeBook.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbChequeBook.Location = new Point(12, 12);
            this.cmbChequeBook.Name = "cmbChequeBook";
            this.cmbChequeBook.Size = new Size(380, 22);
            this.cmbChequeBook.TabIndex = 1;
            this.cmbChequeBook.SelectedIndexChanged += new EventHandler(this.cmbChequeBook_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new Point(400, 45);
            this.label2.Name = "label2";
            this.label2.Size = new Size(108, 18);
            this.label2.TabIndex = 2;
            this.label2.Text = "حساب بانکی:";
            // 
            // cmbBankAccount
            // 
            this.cmbBankAccount.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBankAccount.Location = new Point(12, 42);
            this.cmbBankAccount.Name = "cmbBankAccount";
            this.cmbBankAccount.Size = new Size(380, 22);
            this.cmbBankAccount.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new Point(400, 75);
            this.label3.Name = "label3";
            this.label3.Size = new Size(108, 18);
            this.label3.TabIndex = 4;
            this.label3.Text = "شماره سریال:";
            // 
            // numSerialNo
            // 
            this.numSerialNo.Location = new Point(262, 72);
            this.numSerialNo.Name = "numSerialNo";
            this.numSerialNo.Size = new Size(130, 22);
            this.numSerialNo.TabIndex = 5;
            this.numSerialNo.UseAsCurrency = false;
            // 
            // label4
            // 
            this.label4.Location = new Point(148, 75);
            this.label4.Name = "label4";
            this.label4.Size = new Size(108, 18);
            this.label4.TabIndex = 6;
            this.label4.Text = "تاریخ چک:";
            // 
            // faIssueDate
            // 
            this.faIssueDate.Location = new Point(12, 72);
            this.faIssueDate.Name = "faIssueDate";
            this.faIssueDate.Size = new Size(130, 21);
            this.faIssueDate.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Location = new Point(400, 105);
            this.label5.Name = "label5";
            this.label5.Size = new Size(108, 18);
            this.label5.TabIndex = 8;
            this.label5.Text = "مبلغ (ریال):";
            // 
            // numAmount
            // 
            this.numAmount.Location = new Point(262, 102);
            this.numAmount.Name = "numAmount";
            this.numAmount.Size = new Size(130, 22);
            this.numAmount.TabIndex = 9;
            this.numAmount.UseAsCurrency = true;
            this.numAmount.ValueChanged += new NumberBox.ValueChangedCompletedEventHandler(this.numAmount_ValueChanged);
            // 
            // lblAmountText
            // 
            this.lblAmountText.ForeColor = Color.DarkBlue;
            this.lblAmountText.Location = new Point(12, 130);
            this.lblAmountText.Name = "lblAmountText";
            this.lblAmountText.Size = new Size(380, 18);
            this.lblAmountText.TabIndex = 10;
            this.lblAmountText.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new Point(400, 157);
            this.label6.Name = "label6";
            this.label6.Size = new Size(108, 18);
            this.label6.TabIndex = 11;
            this.label6.Text = "در وجه:";
            // 
            // txtRecieverName
            // 
            this.txtRecieverName.Location = new Point(12, 154);
            this.txtRecieverName.MaxLength = 100;
            this.txtRecieverName.Name = "txtRecieverName";
            this.txtRecieverName.Size = new Size(380, 22);
            this.txtRecieverName.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.Location = new Point(400, 187);
            this.label7.Name = "label7";
            this.label7.Size = new Size(108, 18);
            this.label7.TabIndex = 13;
            this.label7.Text = "شماره حساب گیرنده:";
            // 
            // txtRecieverBankNo
            // 
            this.txtRecieverBankNo.Location = new Point(262, 184);
            this.txtRecieverBankNo.MaxLength = 50;
            this.txtRecieverBankNo.Name = "txtRecieverBankNo";
            this.txtRecieverBankNo.Size = new Size(130, 22);
            this.txtRecieverBankNo.TabIndex = 14;
            // 
            // label8
            // 
            this.label8.Location = new Point(148, 187);
            this.label8.Name = "label8";
            this.label8.Size = new Size(108, 18);
            this.label8.TabIndex = 15;
            this.label8.Text = "بانک گیرنده:";
            // 
            // txtRecieverBankName
            // 
            this.txtRecieverBankName.Location = new Point(12, 184);
            this.txtRecieverBankName.MaxLength = 50;
            this.txtRecieverBankName.Name = "txtRecieverBankName";
            this.txtRecieverBankName.Size = new Size(130, 22);
            this.txtRecieverBankName.TabIndex = 16;
            // 
            // label9
            // 
            this.label9.Location = new Point(400, 217);
            this.label9.Name = "label9";
            this.label9.Size = new Size(108, 18);
            this.label9.TabIndex = 17;
            this.label9.Text = "شعبه:";
            // 
            // txtRecieverBankBranch
            // 
            this.txtRecieverBankBranch.Location = new Point(262, 214);
            this.txtRecieverBankBranch.MaxLength = 50;
            this.txtRecieverBankBranch.Name = "txtRecieverBankBranch";
            this.txtRecieverBankBranch.Size = new Size(130, 22);
            this.txtRecieverBankBranch.TabIndex = 18;
            // 
            // label10
            // 
            this.label10.Location = new Point(400, 247);
            this.label10.Name = "label10";
            this.label10.Size = new Size(108, 18);
            this.label10.TabIndex = 19;
            this.label10.Text = "شماره نامه گواهی:";
            // 
            // txtCertificateLetterNo
            // 
            this.txtCertificateLetterNo.Location = new Point(262, 244);
            this.txtCertificateLetterNo.MaxLength = 50;
            this.txtCertificateLetterNo.Name = "txtCertificateLetterNo";
            this.txtCertificateLetterNo.Size = new Size(130, 22);
            this.txtCertificateLetterNo.TabIndex = 20;
            // 
            // label11
            // 
            this.label11.Location = new Point(148, 247);
            this.label11.Name = "label11";
            this.label11.Size = new Size(108, 18);
            this.label11.TabIndex = 21;
            this.label11.Text = "تاریخ نامه:";
            // 
            // faCertificateLetterDate
            // 
            this.faCertificateLetterDate.Location = new Point(12, 244);
            this.faCertificateLetterDate.Name = "faCertificateLetterDate";
            this.faCertificateLetterDate.Size = new Size(130, 21);
            this.faCertificateLetterDate.TabIndex = 22;
            // 
            // lblSession
            // 
            this.lblSession.BackColor = Color.FromArgb(255, 255, 192);
            this.lblSession.Location = new Point(12, 278);
            this.lblSession.Name = "lblSession";
            this.lblSession.Size = new Size(496, 22);
            this.lblSession.TabIndex = 23;
            this.lblSession.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(416, 312);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(92, 28);
            this.btnSave.TabIndex = 24;
            this.btnSave.Text = "ثبت";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(318, 312);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(92, 28);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmChequesEdit
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(520, 350);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbChequeBook);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbBankAccount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numSerialNo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.faIssueDate);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numAmount);
            this.Controls.Add(this.lblAmountText);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtRecieverName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtRecieverBankNo);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtRecieverBankName);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtRecieverBankBranch);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtCertificateLetterNo);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.faCertificateLetterDate);
            this.Controls.Add(this.lblSession);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChequesEdit";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "صدور چک";
            this.KeyDown += new KeyEventHandler(this.frmChequesEdit_KeyDown);
            this.Load += new EventHandler(this.frmChequesEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
