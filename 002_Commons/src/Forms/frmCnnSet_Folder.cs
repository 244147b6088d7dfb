using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Final wizard step for several schools: the folder that holds one database file per school.
    /// It closes with OK only when the folder exists.
    /// </summary>
    public class frmCnnSet_Folder : Form
    {
        private GroupBox groupBox1;
        public Button btnCancel;
        public Button btnNext;
        public Button btnPrevious;
        public Label label1;
        public Label label6;
        private Button btnSelectFolder;
        private Label lbla;

        public FormResultTypes FormResult = FormResultTypes.Cancel;
        bool IsNew = true;
        public TextBox txtDatabasesFolder;

        private IContainer components = null;

        public frmCnnSet_Folder(bool IsNew)
        {
            InitializeComponent();
            this.IsNew = IsNew;
            LoadData();
        }


        void LoadData()
        {
            // A first-time setup starts blank (the wizard fills in the default folder). Otherwise
            // the stored folder of the current database type is shown.
            if (IsNew) return;
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
            {
                txtDatabasesFolder.Text = ConnectionSetting.SQLExpressPath;
            }
            else
            {
                txtDatabasesFolder.Text = ConnectionSetting.DatabasesFolder;
            }
        }



        private void btnPrevious_Click(object sender, EventArgs e)
        {
            FormResult = FormResultTypes.Back;
            Close();
        }

        public bool IsDataEntryValid()
        {
            if (txtDatabasesFolder.Text.Trim().Equals(""))
            {
                FarsiMSG.Show("پوشه بانکهاي اطلاعاتي را انتخاب کنيد");
                return false;
            }
            if (!System.IO.Directory.Exists(txtDatabasesFolder.Text.Trim()))
            {
                FarsiMSG.Show("پوشه انتخاب شده وجود ندارد");
                return false;
            }
            return true;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // FormResult is set only after validation, because its dialogs can reactivate the
            // form and reset the result to Cancel.
            if (!IsDataEntryValid()) return;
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

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "پوشه بانکهاي اطلاعاتي مدارس را انتخاب کنيد";
            if (System.IO.Directory.Exists(txtDatabasesFolder.Text.Trim()))
            {
                fd.SelectedPath = txtDatabasesFolder.Text.Trim();
            }
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtDatabasesFolder.Text = fd.SelectedPath;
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
            this.btnCancel = new Button();
            this.btnNext = new Button();
            this.groupBox1 = new GroupBox();
            this.btnSelectFolder = new Button();
            this.lbla = new Label();
            this.txtDatabasesFolder = new TextBox();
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
            this.groupBox1.Controls.Add(this.btnSelectFolder);
            this.groupBox1.Controls.Add(this.lbla);
            this.groupBox1.Controls.Add(this.txtDatabasesFolder);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new Point(9, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(580, 351);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSelectFolder.Location = new Point(386, 165);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new Size(169, 28);
            this.btnSelectFolder.TabIndex = 30;
            this.btnSelectFolder.Text = "انتخاب پوشه";
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.Click += new EventHandler(this.btnSelectFolder_Click);
            // 
            // lbla
            // 
            this.lbla.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbla.Location = new Point(6, 227);
            this.lbla.Name = "lbla";
            this.lbla.Size = new Size(549, 44);
            this.lbla.TabIndex = 29;
            this.lbla.Text = "بانک اطلاعاتي هر مدرسه بصورت يک فايل جداگانه در اين پوشه ايجاد مي شود.";
            this.lbla.TextAlign = ContentAlignment.TopLeft;
            // 
            // txtDatabasesFolder
            // 
            this.txtDatabasesFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtDatabasesFolder.Location = new Point(6, 199);
            this.txtDatabasesFolder.Name = "txtDatabasesFolder";
            this.txtDatabasesFolder.RightToLeft = RightToLeft.No;
            this.txtDatabasesFolder.Size = new Size(549, 22);
            this.txtDatabasesFolder.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.BackColor = Color.FromArgb(255, 255, 192);
            this.label1.Location = new Point(6, 113);
            this.label1.Name = "label1";
            this.label1.Size = new Size(565, 24);
            this.label1.TabIndex = 26;
            this.label1.Text = "پوشه نگهداري بانکهاي اطلاعاتي مدارس را مشخص نمائيد";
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
            this.label6.Text = "در حالت چند مدرسه، اطلاعات هر مدرسه در بانک اطلاعاتي جداگانه اي نگهداري مي شود و همه اين بانکها در يک پوشه قرار مي گيرند. پوشه پيش فرض پيشنهاد شده است؛ در صورت نياز پوشه ديگري را انتخاب نمائيد.";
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
            // frmCnnSet_Folder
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
            this.Name = "frmCnnSet_Folder";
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
