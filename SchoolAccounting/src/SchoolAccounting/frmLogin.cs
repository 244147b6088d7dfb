/*
 * Shows a small right-to-left dialog that asks for a user name and password and checks them
 * against the rows of the Users table. When the check matches an active row, Login fills a
 * UserDetail with the names and stores it in MyVariables.User. It also records the user name
 * through Variables. The OK handler then closes the dialog with DialogResult.OK, while a failed
 * check keeps it open with a message. Cancel closes through the button's own DialogResult.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Commons;
using common;

namespace SchoolAccounting
{
    /// <summary>
    /// ورود کاربر با نام کاربری و رمز عبور جدول Users
    /// </summary>
    public class frmLogin : Form
    {
        public TextBox txtUsername;
        public TextBox txtPassword;
        private Label label1;
        private Label label2;
        private Button btnOK;
        private Button btnCancel;

        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks the pair against the Users table and, when it matches an active user, makes him
        /// the current user.
        /// </summary>
        public static bool Login(string username, string password)
        {
            DBAccess db = DBAccess.GetDB("Users");
            DataTable users = db.LoadRecords();
            // When IsEmptyTable reports the loaded table empty, no login is possible and false is
            // returned.
            if (db.IsEmptyTable(users)) return false;
            foreach (DataRow row in users.Rows)
            {
                // Both comparisons are exact, case-sensitive string matches, so "Ali" and "ali"
                // are different users.
                if (!row["Username"].ToString().Equals(username) || !row["Password"].ToString().Equals(password)) continue;
                // The first row matching both fields decides: when its IsActive text is "0" the
                // login fails at once, and no later duplicate row is looked at.
                if (row["IsActive"].ToString().Equals("0")) return false;
                UserDetail user = new UserDetail();
                user.Username = username;
                user.FirstName = row["FirstName"].ToString();
                user.LastName = row["LastName"].ToString();
                MyVariables.User = user;
                // Besides the in-memory user, the name is also set under the "Username" key
                // through a new Variables instance.
                new Variables().Set("Username", username);
                return true;
            }
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The user name is trimmed but the password is not, so spaces around the password
            // count as part of it.
            if (Login(txtUsername.Text.Trim(), txtPassword.Text))
            {
                this.DialogResult = DialogResult.OK;
                // DialogResult is set before Close so the caller of ShowDialog receives OK.
                this.Close();
            }
            else
                FarsiMSG.Show("نام کاربری یا رمز عبور نادرست است");
        }

        /// <summary>
        /// AcceptButton and CancelButton make Enter run the OK check and Escape close the dialog
        /// with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtUsername = new TextBox();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(200, 20);
            this.label1.Size = new Size(80, 20);
            this.label1.Text = "نام کاربری :";
            this.txtUsername.Location = new Point(20, 18);
            this.txtUsername.Size = new Size(170, 22);
            this.txtUsername.Name = "txtUsername";
            this.label2.Location = new Point(200, 52);
            this.label2.Size = new Size(80, 20);
            this.label2.Text = "رمز عبور :";
            this.txtPassword.Location = new Point(20, 50);
            this.txtPassword.Size = new Size(170, 22);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.btnOK.Location = new Point(110, 90);
            this.btnOK.Size = new Size(80, 27);
            this.btnOK.Text = "ورود";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(20, 90);
            this.btnCancel.Size = new Size(80, 27);
            this.btnCancel.Text = "انصراف";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(300, 130);
            this.Controls.AddRange(new Control[] { this.label1, this.txtUsername, this.label2, this.txtPassword, this.btnOK, this.btnCancel });
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.RightToLeft = RightToLeft.Yes;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ورود به سیستم";
            this.ResumeLayout(false);
        }
    }
}
