using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Wizard step choosing the database engine. The choice is left in the public radio buttons,
    /// and the outcome is left in FormResult.
    /// </summary>
    public class frmCnnSet_DBType : Form
    {
        private GroupBox groupBox1;
        public Button btnCancel;
        public Button btnNext;
        public Button btnPrevious;
        public Label label1;
        public Label label6;
        public RadioButton rdoAccess;
        public RadioButton rdoExpress;
        public RadioButton rdoSqlServer;
        public RadioButton rdoSqLite;

        public FormResultTypes FormResult = FormResultTypes.Cancel;
        bool IsNew = true;

        private IContainer components = null;

        public frmCnnSet_DBType(bool IsNew)
        {
            InitializeComponent();
            this.IsNew = IsNew;
            LoadData();
        }


        void LoadData()
        {
            // A first-time setup starts on SQLite, which needs no server. Otherwise the stored
            // database type is shown.
            if (IsNew)
            {
                rdoSqLite.Checked = true;
                return;
            }
            switch (ConnectionSetting.CurrentDatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2010:
                    rdoAccess.Checked = true;
                    break;
                case DatabaseType.SQLExpress:
                    rdoExpress.Checked = true;
                    break;
                case DatabaseType.SqlServer:
                    rdoSqlServer.Checked = true;
                    break;
                case DatabaseType.SqLite:
                    rdoSqLite.Checked = true;
                    break;
            }
        }



        private void btnPrevious_Click(object sender, EventArgs e)
        {
            FormResult = FormResultTypes.Back;
            Close();
        }

        public bool IsDataEntryValid()
        {
            if (!rdoAccess.Checked && !rdoExpress.Checked && !rdoSqlServer.Checked && !rdoSqLite.Checked)
            {
                FarsiMSG.Show("نوع بانک اطلاعاتي را انتخاب نمائيد");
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
            this.label1 = new Label();
            this.rdoAccess = new RadioButton();
            this.rdoExpress = new RadioButton();
            this.rdoSqlServer = new RadioButton();
            this.rdoSqLite = new RadioButton();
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
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rdoAccess);
            this.groupBox1.Controls.Add(this.rdoExpress);
            this.groupBox1.Controls.Add(this.rdoSqlServer);
            this.groupBox1.Controls.Add(this.rdoSqLite);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new Point(9, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(580, 351);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.BackColor = Color.FromArgb(255, 255, 192);
            this.label1.Location = new Point(6, 113);
            this.label1.Name = "label1";
            this.label1.Size = new Size(565, 24);
            this.label1.TabIndex = 26;
            this.label1.Text = "نوع بانک اطلاعاتي مورد استفاده را مشخص نمائيد";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // rdoSqLite
            // 
            this.rdoSqLite.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoSqLite.Location = new Point(144, 166);
            this.rdoSqLite.Name = "rdoSqLite";
            this.rdoSqLite.Size = new Size(424, 19);
            this.rdoSqLite.TabIndex = 30;
            this.rdoSqLite.TabStop = true;
            this.rdoSqLite.Text = "اس کيو لايت (SQLite) - بدون نياز به نصب سرور";
            this.rdoSqLite.UseVisualStyleBackColor = true;
            // 
            // rdoAccess
            // 
            this.rdoAccess.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoAccess.Location = new Point(144, 206);
            this.rdoAccess.Name = "rdoAccess";
            this.rdoAccess.Size = new Size(424, 19);
            this.rdoAccess.TabIndex = 31;
            this.rdoAccess.TabStop = true;
            this.rdoAccess.Text = "مايکروسافت اکسس (Microsoft Access)";
            this.rdoAccess.UseVisualStyleBackColor = true;
            // 
            // rdoExpress
            // 
            this.rdoExpress.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoExpress.Location = new Point(144, 246);
            this.rdoExpress.Name = "rdoExpress";
            this.rdoExpress.Size = new Size(424, 19);
            this.rdoExpress.TabIndex = 32;
            this.rdoExpress.TabStop = true;
            this.rdoExpress.Text = "اس کيو ال سرور اکسپرس روي همين کامپيوتر (SQL Server Express)";
            this.rdoExpress.UseVisualStyleBackColor = true;
            // 
            // rdoSqlServer
            // 
            this.rdoSqlServer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoSqlServer.Location = new Point(144, 286);
            this.rdoSqlServer.Name = "rdoSqlServer";
            this.rdoSqlServer.Size = new Size(424, 19);
            this.rdoSqlServer.TabIndex = 33;
            this.rdoSqlServer.TabStop = true;
            this.rdoSqlServer.Text = "اس کيو ال سرور در شبکه (SQL Server)";
            this.rdoSqlServer.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label6.BackColor = Color.White;
            this.label6.Location = new Point(6, 34);
            this.label6.Name = "label6";
            this.label6.Size = new Size(565, 79);
            this.label6.TabIndex = 23;
            this.label6.Text = "اطلاعات نرم افزار در يک بانک اطلاعاتي نگهداري مي شود. در صورتي که نرم افزار فقط روي يک کامپيوتر استفاده مي شود اس کيو لايت يا اکسس کافي است. برای استفاده همزمان چند کامپيوتر در شبکه، اس کيو ال سرور را انتخاب نمائيد.";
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
            // frmCnnSet_DBType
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
            this.Name = "frmCnnSet_DBType";
            this.RightToLeft = RightToLeft.Yes;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "راه اندازی نرم افزار و اتصال به بانک اطلاعاتي";
            this.Activated += new EventHandler(this.frmCnnSet__Activated);
            this.FormClosing += new FormClosingEventHandler(this.frmCnnSet_SingleMultiple_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
