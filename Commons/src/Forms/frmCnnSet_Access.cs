/*
 * A wizard step form that collects the path and optional password of an Access database, builds an
 * OLE DB connection string from them and checks that a connection opens. btnNext and
 * btnTestConnection both go through TestConnection. TestConnection first runs IsDataEntryValid,
 * then opens and closes a connection built by getConnectionString. Only a successful test lets
 * Next set FormResult to OK and close. When an existing setup is edited, LoadData fills the fields
 * from ConnectionSetting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Commons.Forms
{
    public class frmCnnSet_Access : Form
    {
        ImageList imageList1;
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
        public TextBox txtAccessPassword;
        public TextBox txtFilePath;

        private IContainer components = null;

        public frmCnnSet_Access(bool IsNew)
        {
            InitializeComponent();
            this.IsNew = IsNew;
            LoadData();
        }


        void LoadData()
        {
            // A new setup starts with blank fields, while editing shows the stored values so the
            // user can keep or change them.
            if (IsNew) return;
            txtFilePath.Text = ConnectionSetting.AccessFileName;
            txtAccessPassword.Text = ConnectionSetting.AccessPassword;
        }



        private void btnPrevious_Click(object sender, EventArgs e)
        {
            FormResult = FormResultTypes.Back;
            Close();
        }

        public bool IsDataEntryValid()
        {
            // A path of only spaces counts as empty, but the existence check below uses the
            // untrimmed text.
            if (txtFilePath.Text.Trim().Equals(""))
            {
                FarsiMSG.Show("فايل اکسس را انتخاب کنيد");
                return false;
            }
            if (!System.IO.File.Exists(txtFilePath.Text))
            {
                FarsiMSG.Show("فايل اکسس انتخاب شده وجود ندارد");
                return false;
            }
            return true;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {

            // TestConnection runs IsDataEntryValid first and shows its own message on every
            // failure, so nothing more is checked here.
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
            // When not a new setup, closing without a result closes silently, and FormResult stays
            // Cancel.
            if (IsNew && FormResult == FormResultTypes.Cancel)
            {
                if (FarsiMSG.Show("آيا از انجام تنظيمات منصرف شده ايد؟", "", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.NO) == System.Windows.Forms.DialogResult.Yes) return;
                e.Cancel = true;
            }
        }

        private void frmCnnSet__Activated(object sender, EventArgs e)
        {
            // Each activation starts again from Cancel, so only pressing Next or Previous changes
            // the outcome of a close.
            FormResult = FormResultTypes.Cancel;
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            // Only .mdb files are listed in the dialog.
            fd.Filter = "Access File|*.mdb";
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtFilePath.Text = fd.FileName;
            }
        }

        public string getConnectionString()
        {
            bool ImaxDB = false;

            string conn = "";
            // A path containing .mdb anywhere, in any letter case, takes the first provider. For
            // example, C:\Data\School.MDB takes the first branch, while C:\Data\School.accdb takes
            // the second one with Persist Security Info=False.
            if (txtFilePath.Text.ToLower().IndexOf(".mdb") >= 0)
            {
                ImaxDB = true;
            }
            else
            {
                ImaxDB = false;
            }



            if (ImaxDB)
            {
                conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data source= " + txtFilePath.Text + ";";
                // An empty password adds nothing, so the string ends right after the file path.
                if (!txtAccessPassword.Text.Equals(""))
                {
                    conn += "Jet OLEDB:Database Password=" + txtAccessPassword.Text + ";";
                }
                return conn;
            }
            else
            {
                conn = "Provider=Microsoft.ACE.OLEDB.12.0;Data source= " + txtFilePath.Text + ";Persist Security Info=False;";
                if (!txtAccessPassword.Text.Equals(""))
                {
                    conn += "Jet OLEDB:Database Password=" + txtAccessPassword.Text + ";";
                }
                return conn;
            }
        }

        private bool TestConnection()
        {
            if (!IsDataEntryValid()) return false;
            // The progress window is closed on both the success and the failure path before any
            // message appears.
            frmProgress frm = frmProgress.ShowProgress(2, "بررسی اتصال به دیتابيس...");
            frm.Increase();
            try
            {
                OleDbConnection cnn = new OleDbConnection();

                cnn.ConnectionString = getConnectionString();

                // Opening and at once closing is the whole test. Any exception from setting the
                // string or opening is caught and reported below as one general error.
                cnn.Open();
                cnn.Close();
                frm.Close();
                return true;

            }
            catch
            {
            }
            frm.Close();
            FarsiMSG.Show("خطا در برقراری ارتباط با دیتابیس");
            return false;

        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            // TestConnection already reports failures, so only success needs a message here.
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCnnSet_Access));
            this.btnCancel = new Button();
            this.imageList1 = new ImageList(this.components);
            this.btnNext = new Button();
            this.groupBox1 = new GroupBox();
            this.btnTestConnection = new Button();
            this.btnSelectFile = new Button();
            this.txtAccessPassword = new TextBox();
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
            this.btnCancel.ImageIndex = 0;
            this.btnCancel.ImageList = this.imageList1;
            this.btnCancel.Location = new Point(298, 369);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(79, 28);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 6; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the images are blank placeholders
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Delete, Cancel.png");
            this.imageList1.Images.SetKeyName(1, "OK.png");
            this.imageList1.Images.SetKeyName(2, "Files-icon.png");
            this.imageList1.Images.SetKeyName(3, "App-internet-connection-tools-icon.png");
            this.imageList1.Images.SetKeyName(4, "previous.png");
            this.imageList1.Images.SetKeyName(5, "next.png");
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnNext.ImageKey = "OK.png";
            this.btnNext.ImageList = this.imageList1;
            this.btnNext.Location = new Point(383, 369);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(92, 28);
            this.btnNext.TabIndex = 9;
            this.btnNext.Text = "تائيد";
            this.btnNext.TextAlign = ContentAlignment.MiddleLeft;
            this.btnNext.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.btnTestConnection);
            this.groupBox1.Controls.Add(this.btnSelectFile);
            this.groupBox1.Controls.Add(this.txtAccessPassword);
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
            this.btnTestConnection.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnTestConnection.ImageKey = "App-internet-connection-tools-icon.png";
            this.btnTestConnection.ImageList = this.imageList1;
            this.btnTestConnection.Location = new Point(386, 296);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new Size(169, 28);
            this.btnTestConnection.TabIndex = 31;
            this.btnTestConnection.Text = "آزمايش اتصال به دیتابیس";
            this.btnTestConnection.TextAlign = ContentAlignment.MiddleLeft;
            this.btnTestConnection.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSelectFile.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSelectFile.ImageKey = "Files-icon.png";
            this.btnSelectFile.ImageList = this.imageList1;
            this.btnSelectFile.Location = new Point(386, 165);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new Size(169, 28);
            this.btnSelectFile.TabIndex = 30;
            this.btnSelectFile.Text = "انتخاب فایل اکسس";
            this.btnSelectFile.TextAlign = ContentAlignment.MiddleLeft;
            this.btnSelectFile.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new EventHandler(this.btnSelectFile_Click);
            // 
            // txtAccessPassword
            // 
            this.txtAccessPassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtAccessPassword.Location = new Point(391, 252);
            this.txtAccessPassword.Name = "txtAccessPassword";
            this.txtAccessPassword.PasswordChar = '*';
            this.txtAccessPassword.RightToLeft = RightToLeft.No;
            this.txtAccessPassword.Size = new Size(164, 22);
            this.txtAccessPassword.TabIndex = 28;
            // 
            // lbla
            // 
            this.lbla.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbla.Location = new Point(407, 227);
            this.lbla.Name = "lbla";
            this.lbla.Size = new Size(151, 22);
            this.lbla.TabIndex = 29;
            this.lbla.Text = "کلمه عبور فايل اکسس : ";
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
            this.label1.Text = "فايل دیتابيس را انتخاب و کلمه عبور آنرا مشخص نمائيد";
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
            this.label6.Text = resources.GetString("label6.Text");
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrevious.ImageKey = "next.png";
            this.btnPrevious.ImageList = this.imageList1;
            this.btnPrevious.Location = new Point(481, 369);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(92, 28);
            this.btnPrevious.TabIndex = 17;
            this.btnPrevious.Text = "مرحله قبل";
            this.btnPrevious.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // frmCnnSet_Access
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
            this.Name = "frmCnnSet_Access";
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
