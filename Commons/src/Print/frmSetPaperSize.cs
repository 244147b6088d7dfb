/*
 * Lets the user edit paper width, height, orientation and margins, starting from the PaperSize
 * table of a packed data file. The constructor fills the boxes once through LoadData. After that,
 * the public boxes and radio buttons hold the current setting. Each time the form becomes visible
 * it snapshots those values, and closing restores the snapshot unless the confirm button cleared
 * it first, so only a confirmed entry that passed IsDataEntryValid survives a close.
 */
namespace Commons.Print
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for paper size, orientation and margins, in hundredths of an inch as the printing
    /// code uses them. It reads the PaperSize table of the given file; frmSetPrintFonts keeps one
    /// instance and writes its values back. Width and height are those of the upright page;
    /// landscape turns the page when printing.
    /// </summary>
    public class frmSetPaperSize : Form
    {
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        public Commons.Controls.NumberBox paperWidth;
        public Commons.Controls.NumberBox paperHeight;
        public Commons.Controls.NumberBox marginTop;
        public Commons.Controls.NumberBox marginBottom;
        public Commons.Controls.NumberBox marginLeft;
        public Commons.Controls.NumberBox marginRight;
        public RadioButton rdoPortrait;
        public RadioButton rdoLandscape;
        private Button button1;
        private Button button2;

        /// <summary>
        /// Empty when no file was given, in which case LoadData keeps the defaults.
        /// </summary>
        private string PaperSizeFileName = "";
        /// <summary>
        /// Values when the dialog was opened, put back by Cancel.
        /// </summary>
        private long[] oldValues = null;
        /// <summary>
        /// Orientation half of the snapshot in oldValues, read only while oldValues is set.
        /// </summary>
        private bool oldLandscape = false;

        private IContainer components = null;

        public frmSetPaperSize(string PaperSizeFileName)
        {
            this.InitializeComponent();
            this.PaperSizeFileName = PaperSizeFileName ?? "";
            this.LoadData();
        }

        /// <summary>
        /// Starts from A4 upright with 50 margins; a readable PaperSize row in the file replaces
        /// these values.
        /// </summary>
        private void LoadData()
        {
            this.paperWidth.Value = 827;
            this.paperHeight.Value = 1169;
            this.marginTop.Value = 50;
            this.marginBottom.Value = 50;
            this.marginLeft.Value = 50;
            this.marginRight.Value = 50;
            this.rdoPortrait.Checked = true;
            // Any read or parse failure is swallowed. Fields assigned before it keep the file's
            // values and the rest keep the defaults, so a Height that fails to convert leaves the
            // file's Width with the default height and margins.
            try
            {
                if (this.PaperSizeFileName.Equals("") || !File.Exists(this.PaperSizeFileName)) return;
                DataSet set = DataPacker.UnpackData(File.ReadAllBytes(this.PaperSizeFileName));
                if (!set.Tables.Contains("PaperSize")) return;
                DataTable table = set.Tables["PaperSize"];
                if (table.Rows.Count == 0) return;
                DataRow row = table.Rows[0];
                this.paperWidth.Value = Convert.ToInt64(row["Width"].ToString());
                this.paperHeight.Value = Convert.ToInt64(row["Height"].ToString());
                this.marginTop.Value = Convert.ToInt64(row["MarginTop"].ToString());
                this.marginBottom.Value = Convert.ToInt64(row["MarginBottom"].ToString());
                this.marginLeft.Value = Convert.ToInt64(row["MarginLeft"].ToString());
                this.marginRight.Value = Convert.ToInt64(row["MarginRight"].ToString());
                // Only the string "1" means landscape; any other value, including an empty cell,
                // selects portrait.
                if (row["IsLandscape"].ToString().Equals("1"))
                {
                    this.rdoLandscape.Checked = true;
                }
                else
                {
                    this.rdoPortrait.Checked = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks in order and stops at the first failure, showing its message. Margin sums equal
        /// to the paper size also fail: width 827 with left 400 and right 427 is rejected because
        /// 827 &gt;= 827.
        /// </summary>
        public bool IsDataEntryValid()
        {
            if (this.paperWidth.Value <= 0L)
            {
                FarsiMSG.Show("عرض کاغذ را مشخص نمائيد");
                return false;
            }
            if (this.paperHeight.Value <= 0L)
            {
                FarsiMSG.Show("ارتفاع کاغذ را مشخص نمائيد");
                return false;
            }
            if ((this.marginLeft.Value + this.marginRight.Value) >= this.paperWidth.Value)
            {
                FarsiMSG.Show("مجموع حاشيه چپ و راست از عرض کاغذ بيشتر است");
                return false;
            }
            if ((this.marginTop.Value + this.marginBottom.Value) >= this.paperHeight.Value)
            {
                FarsiMSG.Show("مجموع حاشيه بالا و پائين از ارتفاع کاغذ بيشتر است");
                return false;
            }
            return true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (!this.IsDataEntryValid()) return;
            // Clearing the snapshot before Close keeps FormClosed from undoing the confirmed
            // values.
            this.oldValues = null;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, and closing leads to FormClosed, which puts the
            // snapshot back.
            this.Close();
        }

        private void frmSetPaperSize_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding also raises this event, so it returns early. Only a show takes a new
            // snapshot, which means a reused instance starts each opening from its current values.
            if (!this.Visible) return;
            this.oldValues = new long[] { this.paperWidth.Value, this.paperHeight.Value, this.marginTop.Value, this.marginBottom.Value, this.marginLeft.Value, this.marginRight.Value };
            this.oldLandscape = this.rdoLandscape.Checked;
        }

        /// <summary>
        /// Any close but confirm (Cancel, Escape, the close box) puts back the values the dialog
        /// was opened with.
        /// </summary>
        private void frmSetPaperSize_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Null after confirm, or when the form was never shown, leaving the boxes as they are.
            if (this.oldValues == null) return;
            // Indices follow the order in which the snapshot array was built: width, height, top,
            // bottom, left, right.
            this.paperWidth.Value = this.oldValues[0];
            this.paperHeight.Value = this.oldValues[1];
            this.marginTop.Value = this.oldValues[2];
            this.marginBottom.Value = this.oldValues[3];
            this.marginLeft.Value = this.oldValues[4];
            this.marginRight.Value = this.oldValues[5];
            if (this.oldLandscape)
            {
                this.rdoLandscape.Checked = true;
            }
            else
            {
                this.rdoPortrait.Checked = true;
            }
            this.oldValues = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers button1 through AcceptButton, so it goes through validation, and Escape
        /// goes through CancelButton. The size boxes allow five characters and the margin boxes
        /// four.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.paperWidth = new Commons.Controls.NumberBox();
            this.label2 = new Label();
            this.paperHeight = new Commons.Controls.NumberBox();
            this.label7 = new Label();
            this.groupBox2 = new GroupBox();
            this.rdoPortrait = new RadioButton();
            this.rdoLandscape = new RadioButton();
            this.groupBox3 = new GroupBox();
            this.label3 = new Label();
            this.marginTop = new Commons.Controls.NumberBox();
            this.label4 = new Label();
            this.marginBottom = new Commons.Controls.NumberBox();
            this.label5 = new Label();
            this.marginRight = new Commons.Controls.NumberBox();
            this.label6 = new Label();
            this.marginLeft = new Commons.Controls.NumberBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.paperWidth);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.paperHeight);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(376, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "اندازه کاغذ";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.Location = new Point(268, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(100, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "عرض : ";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // paperWidth
            // 
            this.paperWidth.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.paperWidth.BackColor = SystemColors.Window;
            this.paperWidth.BorderStyle = BorderStyle.FixedSingle;
            this.paperWidth.Location = new Point(185, 24);
            this.paperWidth.MaxLength = 5;
            this.paperWidth.Name = "paperWidth";
            this.paperWidth.ShowZeroValue = false;
            this.paperWidth.Size = new Size(77, 22);
            this.paperWidth.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.Location = new Point(268, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(100, 22);
            this.label2.TabIndex = 2;
            this.label2.Text = "ارتفاع : ";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // paperHeight
            // 
            this.paperHeight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.paperHeight.BackColor = SystemColors.Window;
            this.paperHeight.BorderStyle = BorderStyle.FixedSingle;
            this.paperHeight.Location = new Point(185, 52);
            this.paperHeight.MaxLength = 5;
            this.paperHeight.Name = "paperHeight";
            this.paperHeight.ShowZeroValue = false;
            this.paperHeight.Size = new Size(77, 22);
            this.paperHeight.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label7.ForeColor = Color.DarkBlue;
            this.label7.Location = new Point(6, 78);
            this.label7.Name = "label7";
            this.label7.Size = new Size(362, 20);
            this.label7.TabIndex = 4;
            this.label7.Text = "اندازه ها بر حسب يک صدم اينچ (کاغذ A4 : عرض 827 و ارتفاع 1169)";
            this.label7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.rdoPortrait);
            this.groupBox2.Controls.Add(this.rdoLandscape);
            this.groupBox2.Location = new Point(12, 122);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(376, 52);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "جهت کاغذ";
            // 
            // rdoPortrait
            // 
            this.rdoPortrait.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoPortrait.Location = new Point(238, 22);
            this.rdoPortrait.Name = "rdoPortrait";
            this.rdoPortrait.Size = new Size(130, 20);
            this.rdoPortrait.TabIndex = 0;
            this.rdoPortrait.TabStop = true;
            this.rdoPortrait.Text = "عمودي";
            this.rdoPortrait.UseVisualStyleBackColor = true;
            // 
            // rdoLandscape
            // 
            this.rdoLandscape.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoLandscape.Location = new Point(100, 22);
            this.rdoLandscape.Name = "rdoLandscape";
            this.rdoLandscape.Size = new Size(130, 20);
            this.rdoLandscape.TabIndex = 1;
            this.rdoLandscape.TabStop = true;
            this.rdoLandscape.Text = "افقي";
            this.rdoLandscape.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.marginTop);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.marginBottom);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.marginRight);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.marginLeft);
            this.groupBox3.Location = new Point(12, 180);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(376, 84);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "حاشيه ها";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label3.Location = new Point(298, 22);
            this.label3.Name = "label3";
            this.label3.Size = new Size(70, 22);
            this.label3.TabIndex = 0;
            this.label3.Text = "بالا : ";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // marginTop
            // 
            this.marginTop.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.marginTop.BackColor = SystemColors.Window;
            this.marginTop.BorderStyle = BorderStyle.FixedSingle;
            this.marginTop.Location = new Point(215, 22);
            this.marginTop.MaxLength = 4;
            this.marginTop.Name = "marginTop";
            this.marginTop.ShowZeroValue = true;
            this.marginTop.Size = new Size(77, 22);
            this.marginTop.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label4.Location = new Point(115, 22);
            this.label4.Name = "label4";
            this.label4.Size = new Size(70, 22);
            this.label4.TabIndex = 2;
            this.label4.Text = "پائين : ";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // marginBottom
            // 
            this.marginBottom.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.marginBottom.BackColor = SystemColors.Window;
            this.marginBottom.BorderStyle = BorderStyle.FixedSingle;
            this.marginBottom.Location = new Point(32, 22);
            this.marginBottom.MaxLength = 4;
            this.marginBottom.Name = "marginBottom";
            this.marginBottom.ShowZeroValue = true;
            this.marginBottom.Size = new Size(77, 22);
            this.marginBottom.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label5.Location = new Point(298, 50);
            this.label5.Name = "label5";
            this.label5.Size = new Size(70, 22);
            this.label5.TabIndex = 4;
            this.label5.Text = "راست : ";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // marginRight
            // 
            this.marginRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.marginRight.BackColor = SystemColors.Window;
            this.marginRight.BorderStyle = BorderStyle.FixedSingle;
            this.marginRight.Location = new Point(215, 50);
            this.marginRight.MaxLength = 4;
            this.marginRight.Name = "marginRight";
            this.marginRight.ShowZeroValue = true;
            this.marginRight.Size = new Size(77, 22);
            this.marginRight.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label6.Location = new Point(115, 50);
            this.label6.Name = "label6";
            this.label6.Size = new Size(70, 22);
            this.label6.TabIndex = 6;
            this.label6.Text = "چپ : ";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // marginLeft
            // 
            this.marginLeft.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.marginLeft.BackColor = SystemColors.Window;
            this.marginLeft.BorderStyle = BorderStyle.FixedSingle;
            this.marginLeft.Location = new Point(32, 50);
            this.marginLeft.MaxLength = 4;
            this.marginLeft.Name = "marginLeft";
            this.marginLeft.ShowZeroValue = true;
            this.marginLeft.Size = new Size(77, 22);
            this.marginLeft.TabIndex = 7;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(298, 274);
            this.button1.Name = "button1";
            this.button1.Size = new Size(90, 28);
            this.button1.TabIndex = 3;
            this.button1.Text = "تائيد";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(202, 274);
            this.button2.Name = "button2";
            this.button2.Size = new Size(90, 28);
            this.button2.TabIndex = 4;
            this.button2.Text = "انصراف";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // frmSetPaperSize
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightSteelBlue;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(400, 312);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetPaperSize";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "تنظيم اندازه کاغذ و حاشيه ها";
            this.FormClosed += new FormClosedEventHandler(this.frmSetPaperSize_FormClosed);
            this.VisibleChanged += new EventHandler(this.frmSetPaperSize_VisibleChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
