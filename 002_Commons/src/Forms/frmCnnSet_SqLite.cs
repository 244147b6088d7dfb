using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;

namespace Commons.Forms
{
    /// <summary>
    /// Final wizard step for one school on SQLite. It closes with OK only after a test connection
    /// to the chosen SQLite file succeeds.
    /// </summary>
    public class frmCnnSet_SqLite : Form
    {
        private GroupBox groupBox1;
        public Button btnCancel;
        public Button btnNext;
        public Button btnPrevious;
        public Label label1;
        public Label label6;
        private Button btnSelectFile;
        private Label lbla;
        private Button btnTestConnection;

        public FormResultTypes FormResult = FormResultTypes.Cancel;
        bool IsNew = true;
        public TextBox txtSqLitePassword;
        public TextBox txtFilePath;

        private IContainer components = null;

        public frmCnnSet_SqLite(bool IsNew)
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
            txtFilePath.Text = ConnectionSetting.SqLiteFileName;
            txtSqLitePassword.Text = ConnectionSetting.SqLitePassword;
        }



        private void btnPrevious_Click(object sender, EventArgs e)
        {
            FormResult = FormResultTypes.Back;
            Close();
        }

        public bool IsDataEntryValid()
        {
            // Checked before File.Exists so a blank path gets its own message. The existence check
            // uses the untrimmed text.
            if (txtFilePath.Text.Trim().Equals(""))
            {
                FarsiMSG.Show("فايل بانک اطلاعاتي را انتخاب کنيد");
                return false;
            }
            if (!System.IO.File.Exists(txtFilePath.Text))
            {
                FarsiMSG.Show("فايل بانک اطلاعاتي انتخاب شده وجود ندارد");
                return false;
            }
            return true;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {

            // TestConnection validates first. FormResult is set only afterwards, because its
            // dialogs can reactivate the form and reset the result to Cancel.
            if (!TestConnection()) return;
            FormResult = FormResultTypes.OK;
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

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "SQLite File|*.db;*.sqlite;*.db3";
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtFilePath.Text = fd.FileName;
            }
        }

        /// <summary>
        /// Same form as ConnectionManager.GetConnectionString builds for SqLite; the password is
        /// added only when non-empty.
        /// </summary>
        public string getConnectionString()
        {
            string conn = "Data source= " + txtFilePath.Text + ";Version=3;New=False;Compress=True;";
            if (!txtSqLitePassword.Text.Equals(""))
            {
                conn += "Password=" + txtSqLitePassword.Text + ";";
            }
            return conn;
        }

        private bool TestConnection()
        {
            // Validation runs before the progress window, so invalid input shows only its own
            // message.
            if (!IsDataEntryValid()) return false;
            frmProgress frm = frmProgress.ShowProgress(2, "بررسی اتصال به دیتابيس...");
            frm.Increase();
            try
            {
                using (SQLiteConnection cnn = new SQLiteConnection())
                {
                    cnn.ConnectionString = getConnectionString();

                    cnn.Open();
                    // Opening alone does not read the file; this query fails on a file that is
                    // not a database or has another password.
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master", cnn))
                    {
                        cmd.ExecuteScalar();
                    }
                    cnn.Close();
                }
                frm.Close();
                return true;

            }
            catch
            {
            }
            // Every exception ends here with one generic message. The progress window is closed on
            // both paths.
            frm.Close();
            FarsiMSG.Show("خطا در برقراری ارتباط با دیتابیس");
            return false;

        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            // Failures already show a message inside TestConnection, so only success is reported
            // here.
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
            this.btnSelectFile = new Button();
            this.txtSqLitePassword = new TextBox();
            this.lbla = new Label();
            this.txtFilePath = new TextBox();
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
            this.btnNext.Text = "تائيد";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.btnTestConnection);
            this.groupBox1.Controls.Add(this.btnSelectFile);
            this.groupBox1.Controls.Add(this.txtSqLitePassword);
            this.groupBox1.Controls.Add(this.lbla);
            this.groupBox1.Controls.Add(this.txtFilePath);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new Point(9, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(580, 351);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnTestConnection.Location = new Point(386, 296);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new Size(169, 28);
            this.btnTestConnection.TabIndex = 31;
            this.btnTestConnection.Text = "آزمايش اتصال به دیتابیس";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSelectFile.Location = new Point(386, 165);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new Size(169, 28);
            this.btnSelectFile.TabIndex = 30;
            this.btnSelectFile.Text = "انتخاب فایل بانک اطلاعاتي";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new EventHandler(this.btnSelectFile_Click);
            // 
            // txtSqLitePassword
            // 
            this.txtSqLitePassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtSqLitePassword.Location = new Point(391, 252);
            this.txtSqLitePassword.Name = "txtSqLitePassword";
            this.txtSqLitePassword.PasswordChar = '*';
            this.txtSqLitePassword.RightToLeft = RightToLeft.No;
            this.txtSqLitePassword.Size = new Size(164, 22);
            this.txtSqLitePassword.TabIndex = 28;
            // 
            // lbla
            // 
            this.lbla.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbla.Location = new Point(407, 227);
            this.lbla.Name = "lbla";
            this.lbla.Size = new Size(151, 22);
            this.lbla.TabIndex = 29;
            this.lbla.Text = "کلمه عبور بانک اطلاعاتي : ";
            this.lbla.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtFilePath
            // 
            this.txtFilePath.AcceptsReturn = true;
            this.txtFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtFilePath.Location = new Point(6, 199);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.RightToLeft = RightToLeft.No;
            this.txtFilePath.Size = new Size(549, 22);
            this.txtFilePath.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.BackColor = Color.FromArgb(255, 255, 192);
            this.label1.Location = new Point(6, 113);
            this.label1.Name = "label1";
            this.label1.Size = new Size(565, 24);
            this.label1.TabIndex = 26;
            this.label1.Text = "فايل دیتابيس را انتخاب و در صورت وجود، کلمه عبور آنرا مشخص نمائيد";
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
            this.label6.Text = "اطلاعات مدرسه در يک فايل بانک اطلاعاتي اس کيو لايت (SQLite) نگهداري مي شود. فايل پيش فرض نرم افزار پيشنهاد شده است؛ در صورت نياز فايل ديگري را انتخاب نمائيد. در صورتي که فايل کلمه عبور ندارد، کادر کلمه عبور را خالي بگذاريد.";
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
            // frmCnnSet_SqLite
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
            this.Name = "frmCnnSet_SqLite";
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
