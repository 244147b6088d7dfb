using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Commons.Forms
{
    /// <summary>
    /// Wizard step for SQL Server: server name and login. An empty user name means Windows
    /// authentication. The next page lists the databases of this server.
    /// </summary>
    public class frmCnnSet_SqlServer : Form
    {
        private GroupBox groupBox1;
        public Button btnCancel;
        public Button btnNext;
        public Button btnPrevious;
        public Label label1;
        public Label label6;
        private Label lblS1;
        private Label lblS3;
        private Label lblS4;
        private Label lblS2;
        private Button btnTestConnection;

        public FormResultTypes FormResult = FormResultTypes.Cancel;
        bool IsNew = true;
        public TextBox txtServer;
        public TextBox txtUser;
        public TextBox txtPassword;

        private IContainer components = null;

        public frmCnnSet_SqlServer(bool IsNew)
        {
            InitializeComponent();
            this.IsNew = IsNew;
            LoadData();
        }


        void LoadData()
        {
            // A first-time setup starts blank. Otherwise the fields show the stored
            // ConnectionSetting values.
            if (IsNew) return;
            txtServer.Text = ConnectionSetting.SQLServerName;
            txtUser.Text = ConnectionSetting.SQLServerUsername;
            txtPassword.Text = ConnectionSetting.SQLServerPassword;
        }



        private void btnPrevious_Click(object sender, EventArgs e)
        {
            FormResult = FormResultTypes.Back;
            Close();
        }

        public bool IsDataEntryValid()
        {
            if (txtServer.Text.Trim().Equals(""))
            {
                txtServer.Focus();
                FarsiMSG.Show("نام سرور را وارد نمائيد");
                return false;
            }
            return true;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (!IsDataEntryValid()) return;
            FormResult = FormResultTypes.Next;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmCnnSet_SingleMultiple_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsNew && FormResult == FormResultTypes.Cancel)
            {
                if (FarsiMSG.Show("آيا از انجام تنظيمات منصرف شده ايد؟", "", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.NO) == System.Windows.Forms.DialogResult.Yes) return;
                e.Cancel = true;
            }
        }

        private void frmCnnSet__Activated(object sender, EventArgs e)
        {
            FormResult = FormResultTypes.Cancel;
        }

        /// <summary>
        /// Opens the server's master database with the entered login.
        /// </summary>
        private bool TestConnection()
        {
            if (!IsDataEntryValid()) return false;
            frmProgress frm = frmProgress.ShowProgress(2, "بررسی اتصال به سرور...");
            frm.Increase();
            try
            {
                ConnectionSettingWizard wiz = new ConnectionSettingWizard();
                using (SqlConnection cnn = new SqlConnection())
                {
                    cnn.ConnectionString = wiz.getConnectionString(txtServer.Text.Trim(), txtUser.Text.Trim(), txtPassword.Text);
                    cnn.Open();
                    cnn.Close();
                }
                frm.Close();
                return true;
            }
            catch
            {
            }
            frm.Close();
            FarsiMSG.Show("خطا در برقراری ارتباط با سرور");
            return false;
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            if (TestConnection()) FarsiMSG.Show("اتصال برقرار است");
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
            this.btnCancel = new Button();
            this.btnNext = new Button();
            this.groupBox1 = new GroupBox();
            this.btnTestConnection = new Button();
            this.lblS1 = new Label();
            this.txtServer = new TextBox();
            this.lblS3 = new Label();
            this.txtUser = new TextBox();
            this.lblS4 = new Label();
            this.txtPassword = new TextBox();
            this.lblS2 = new Label();
            this.label1 = new Label();
            this.label6 = new Label();
            this.btnPrevious = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new Point(298, 369);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(79, 28);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(383, 369);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(92, 28);
            this.btnNext.TabIndex = 9;
            this.btnNext.Text = "مرحله بعد";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.btnTestConnection);
            this.groupBox1.Controls.Add(this.lblS1);
            this.groupBox1.Controls.Add(this.txtServer);
            this.groupBox1.Controls.Add(this.lblS3);
            this.groupBox1.Controls.Add(this.txtUser);
            this.groupBox1.Controls.Add(this.lblS4);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.lblS2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new Point(9, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(580, 351);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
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
            this.btnTestConnection.TabIndex = 3;
            this.btnTestConnection.Text = "آزمايش اتصال به سرور";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.BackColor = Color.FromArgb(255, 255, 192);
            this.label1.Location = new Point(6, 113);
            this.label1.Name = "label1";
            this.label1.Size = new Size(565, 24);
            this.label1.TabIndex = 26;
            this.label1.Text = "نام سرور و مشخصات کاربر ورود به سرور را مشخص نمائيد";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label6.BackColor = Color.White;
            this.label6.Location = new Point(6, 34);
            this.label6.Name = "label6";
            this.label6.Size = new Size(565, 79);
            this.label6.TabIndex = 23;
            this.label6.Text = "اطلاعات روي اس کيو ال سرور (SQL Server) شبکه نگهداري مي شود و چند کامپيوتر مي توانند همزمان از آن استفاده کنند. نام سرور را مانند SERVER يا SERVER\\SQLEXPRESS وارد نمائيد. در مرحله بعد بانک اطلاعاتي مدرسه از ليست بانکهاي اين سرور انتخاب مي شود.";
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrevious.Location = new Point(481, 369);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(92, 28);
            this.btnPrevious.TabIndex = 17;
            this.btnPrevious.Text = "مرحله قبل";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // frmCnnSet_SqlServer
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightSteelBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(601, 407);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(479, 435);
            this.Name = "frmCnnSet_SqlServer";
            this.RightToLeft = RightToLeft.Yes;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "راه اندازی نرم افزار و اتصال به بانک اطلاعاتي";
            this.Activated += new EventHandler(this.frmCnnSet__Activated);
            this.FormClosing += new FormClosingEventHandler(this.frmCnnSet_SingleMultiple_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
