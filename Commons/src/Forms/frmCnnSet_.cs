/*
 * A wizard step form that offers a single-or-multiple choice through two radio buttons and reports
 * which navigation button closed it through FormResult. Next and Previous set FormResult before
 * calling Close, Activated resets it to Cancel, and FormClosing asks for confirmation when a new
 * setup is being closed without a choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    public class frmCnnSet_SingleMultiple : Form
    {
        ImageList imageList1;
        private GroupBox groupBox1;
        public Button btnCancel;
        public Button btnNext;
        public Button btnPrevious;
        public Label label1;
        public RadioButton rdoMultiple;
        public RadioButton rdoSingle;
        public Label label6;

        /// <summary>
        /// The caller reads this after the form closes: Next means go forward, Back means go to the
        /// previous step, and Cancel means the user closed it some other way.
        /// </summary>
        public FormResultTypes FormResult = FormResultTypes.Cancel;
        bool IsNew = true;

        private IContainer components = null;

        public frmCnnSet_SingleMultiple(bool IsNew)
        {
            InitializeComponent();
            this.IsNew = IsNew;
            LoadData();
        }


        void LoadData()
        {
            if (IsNew)
            {
            }
        }



        private void btnPrevious_Click(object sender, EventArgs e)
        {
            FormResult = FormResultTypes.Back;
            Close();
        }

        public bool IsDataEntryValid()
        {
            return true;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Next sets its result and closes only when validation passes.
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
            // Only a new setup asks; Yes lets the close go ahead, while No or any other answer
            // sets e.Cancel and keeps the form open.
            if (IsNew && FormResult == FormResultTypes.Cancel)
            {
                if (FarsiMSG.Show("آيا از انجام تنظيمات منصرف شده ايد؟", "", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.NO) == System.Windows.Forms.DialogResult.Yes) return;
                e.Cancel = true;
            }
        }

        private void frmCnnSet__Activated(object sender, EventArgs e)
        {
            // Each activation, including a return to this step, starts again from Cancel, so a
            // close without pressing Next or Previous counts as cancelling.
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCnnSet_SingleMultiple));
            this.btnCancel = new Button();
            this.imageList1 = new ImageList(this.components);
            this.btnNext = new Button();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.rdoMultiple = new RadioButton();
            this.rdoSingle = new RadioButton();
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
            this.btnNext.ImageAlign = ContentAlignment.MiddleRight;
            this.btnNext.ImageKey = "previous.png";
            this.btnNext.ImageList = this.imageList1;
            this.btnNext.Location = new Point(383, 369);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(92, 28);
            this.btnNext.TabIndex = 9;
            this.btnNext.Text = "مرحله بعد";
            this.btnNext.TextAlign = ContentAlignment.MiddleLeft;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rdoMultiple);
            this.groupBox1.Controls.Add(this.rdoSingle);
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
            this.label1.Text = "نحوه استفاده از نرم افزار از نظر تعداد مدارس تحت پوشش را مشخص نمائيد";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // rdoMultiple
            // 
            this.rdoMultiple.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoMultiple.Location = new Point(204, 248);
            this.rdoMultiple.Name = "rdoMultiple";
            this.rdoMultiple.Size = new Size(364, 19);
            this.rdoMultiple.TabIndex = 25;
            this.rdoMultiple.TabStop = true;
            this.rdoMultiple.Text = "مديريت امور مالي چند مدرسه کاملا مستقل";
            this.rdoMultiple.UseVisualStyleBackColor = true;
            // 
            // rdoSingle
            // 
            this.rdoSingle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoSingle.Location = new Point(204, 186);
            this.rdoSingle.Name = "rdoSingle";
            this.rdoSingle.Size = new Size(364, 19);
            this.rdoSingle.TabIndex = 24;
            this.rdoSingle.TabStop = true;
            this.rdoSingle.Text = "مديريت امور مالي يک مدرسه(مدرسه کاملاً مستقل يا مجتمع)";
            this.rdoSingle.UseVisualStyleBackColor = true;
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
            // frmCnnSet_SingleMultiple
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
            this.Name = "frmCnnSet_SingleMultiple";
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
