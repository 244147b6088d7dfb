/*
 * Collects a server name and login, and tests them by opening a connection built by
 * ConnectionSettingWizard.getConnectionString. The constructor passes false as the second base
 * argument, whereas the two file pages pass true. It also replaces the base TestConnectionText and
 * TestConnectionError, so the test's messages speak of the server rather than a database. When an
 * existing setup is being edited, the three boxes are filled from ConnectionSetting.
 * IsDataEntryValid requires only a server name. This class does not override IsReadyForNext, so
 * the base behaviour decides when the wizard may go on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Wizard step for SQL Server: server name and login. An empty user name means Windows
    /// authentication. The next page lists the databases of this server.
    /// </summary>
    public class frmCnnSet_SqlServer : frmCnnSet_Page
    {
        private Label lblS1;
        private Label lblS3;
        private Label lblS4;
        private Label lblS2;
        private Button btnTestConnection;

        /// <summary>
        /// The three text boxes are public fields, read directly from outside the page.
        /// </summary>
        public TextBox txtServer;
        public TextBox txtUser;
        public TextBox txtPassword;

        /// <summary>
        /// IsNew true leaves the boxes empty; false shows the stored server, user and password.
        /// </summary>
        public frmCnnSet_SqlServer(bool IsNew)
            : base(IsNew, false)
        {
            // These texts replace the base defaults and must be set before any test runs.
            TestConnectionText = "بررسی اتصال به سرور...";
            TestConnectionError = "خطا در برقراری ارتباط با سرور";
            // Writes to the text boxes, so it must come after the base constructor has created
            // them.
            LoadData();
        }


        void LoadData()
        {
            // A new setup shows nothing from the stored settings.
            if (IsNew) return;
            txtServer.Text = ConnectionSetting.SQLServerName;
            txtUser.Text = ConnectionSetting.SQLServerUsername;
            // The stored password is shown masked, but it is present in the box.
            txtPassword.Text = ConnectionSetting.SQLServerPassword;
        }

        public override bool IsDataEntryValid()
        {
            // A name of spaces only counts as empty.
            if (txtServer.Text.Trim().Equals(""))
            {
                // Focus moves to the box before the message, so the user can type as soon as it
                // closes.
                txtServer.Focus();
                FarsiMSG.Show("نام سرور را وارد نمائيد");
                return false;
            }
            // User and password may both be empty.
            return true;
        }

        /// <summary>
        /// Opens the server's master database with the entered login.
        /// </summary>
        protected override void OpenConnection()
        {
            // A new wizard object is made for each test.
            ConnectionSettingWizard wiz = new ConnectionSettingWizard();
            // Server and user are trimmed, but the password is passed as typed, so leading and
            // trailing spaces stay part of it.
            OpenSqlConnection(wiz.getConnectionString(txtServer.Text.Trim(), txtUser.Text.Trim(), txtPassword.Text));
        }

        /// <summary>
        /// Builds the labels, the three boxes and the test button inside the base groupBox1, then
        /// sets the texts of label1 and label6.
        /// </summary>
        protected override void InitializePageComponent()
        {
            this.btnTestConnection = new Button();
            this.lblS1 = new Label();
            this.txtServer = new TextBox();
            this.lblS3 = new Label();
            this.txtUser = new TextBox();
            this.lblS4 = new Label();
            this.txtPassword = new TextBox();
            this.lblS2 = new Label();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnTestConnection);
            this.groupBox1.Controls.Add(this.lblS1);
            this.groupBox1.Controls.Add(this.txtServer);
            this.groupBox1.Controls.Add(this.lblS3);
            this.groupBox1.Controls.Add(this.txtUser);
            this.groupBox1.Controls.Add(this.lblS4);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.lblS2);
            // 
            // lblS1
            // 
            this.lblS1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblS1.Location = new Point(436, 156);
            this.lblS1.Name = "lblS1";
            this.lblS1.Size = new Size(120, 22);
            this.lblS1.TabIndex = 27;
            this.lblS1.Text = "نام سرور : ";
            this.lblS1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtServer
            // 
            this.txtServer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtServer.Location = new Point(186, 156);
            this.txtServer.Name = "txtServer";
            this.txtServer.RightToLeft = RightToLeft.No;
            this.txtServer.Size = new Size(244, 22);
            // The boxes take tab indexes 0, 1 and 2 and the test button 3, so Tab follows server,
            // user, password, test; the labels use 27 and up.
            this.txtServer.TabIndex = 0;
            // 
            // lblS3
            // 
            this.lblS3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblS3.Location = new Point(436, 188);
            this.lblS3.Name = "lblS3";
            this.lblS3.Size = new Size(120, 22);
            this.lblS3.TabIndex = 28;
            this.lblS3.Text = "نام کاربری : ";
            this.lblS3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtUser
            // 
            this.txtUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtUser.Location = new Point(186, 188);
            this.txtUser.Name = "txtUser";
            this.txtUser.RightToLeft = RightToLeft.No;
            this.txtUser.Size = new Size(244, 22);
            this.txtUser.TabIndex = 1;
            // 
            // lblS4
            // 
            this.lblS4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblS4.Location = new Point(436, 220);
            this.lblS4.Name = "lblS4";
            this.lblS4.Size = new Size(120, 22);
            this.lblS4.TabIndex = 29;
            this.lblS4.Text = "کلمه عبور : ";
            this.lblS4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtPassword.Location = new Point(186, 220);
            this.txtPassword.Name = "txtPassword";
            // Masks the password with '*'.
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.RightToLeft = RightToLeft.No;
            this.txtPassword.Size = new Size(244, 22);
            this.txtPassword.TabIndex = 2;
            // 
            // lblS2
            // 
            this.lblS2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblS2.ForeColor = Color.DarkBlue;
            this.lblS2.Location = new Point(6, 250);
            this.lblS2.Name = "lblS2";
            this.lblS2.Size = new Size(550, 22);
            this.lblS2.TabIndex = 30;
            this.lblS2.Text = "براي ورود با کاربر ويندوز، نام کاربری و کلمه عبور را خالي بگذاريد";
            this.lblS2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnTestConnection.Location = new Point(386, 296);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new Size(169, 28);
            // Tab index 3 makes the test button come right after the password.
            this.btnTestConnection.TabIndex = 3;
            this.btnTestConnection.Text = "آزمايش اتصال به سرور";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // label1
            // 
            this.label1.Text = "نام سرور و مشخصات کاربر ورود به سرور را مشخص نمائيد";
            // 
            // label6
            // 
            this.label6.Text = "اطلاعات روي اس کيو ال سرور (SQL Server) شبکه نگهداري مي شود و چند کامپيوتر مي توانند همزمان از آن استفاده کنند. نام سرور را مانند SERVER يا SERVER\\SQLEXPRESS وارد نمائيد. در مرحله بعد بانک اطلاعاتي مدرسه از ليست بانکهاي اين سرور انتخاب مي شود.";
            // 
            // frmCnnSet_SqlServer
            // 
            this.Name = "frmCnnSet_SqlServer";
        }
    }
}
