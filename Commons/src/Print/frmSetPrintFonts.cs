/*
 * Lets the user choose a typeface, a point size and a bold flag for seven print positions, shows
 * each choice on a sample label, and writes the choices to disk. The constructor builds the
 * controls and fills every font list with the installed families. It then applies the stored rows
 * and creates a paper-size dialog bound to the same file name. Each position's font list, size box
 * and bold box all call one shared handler, which rebuilds that position's sample font only when a
 * font is selected and the size is positive. The confirm button validates every input, including
 * the paper dialog's, then saves and sets winState to Next; cancel only closes, so winState stays
 * Cancel.
 */
namespace Commons.Print
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Text;
    using System.IO;
    using System.Windows.Forms;

    public class frmSetPrintFonts : Form
    {
        private Button button1;
        private GroupBox groupBox1;
        private Button button2;
        private Label label2;
        private Label label1;
        private CheckBox isBoldMainTitle;
        private Commons.Controls.NumberBox fSizeMainTitle;
        private ComboBox cmbFontMainTitle;
        private Label lblMainTitle;
        private GroupBox groupBox2;
        private Label lblListTitle;
        private Label label4;
        private Label label5;
        private CheckBox isBoldListTitle;
        private Commons.Controls.NumberBox fSizeListTitle;
        private ComboBox cmbFontListTitle;
        private GroupBox groupBox3;
        private Label lblListText;
        private Label label7;
        private Label label8;
        private CheckBox isBoldListText;
        private Commons.Controls.NumberBox fSizeListText;
        private ComboBox cmbFontListText;
        private GroupBox groupBox4;
        private Label lblDate;
        private Label label10;
        private Label label11;
        private CheckBox isBoldDate;
        private Commons.Controls.NumberBox fSizeDate;
        private ComboBox cmbFontDate;
        private GroupBox groupBox5;
        private Label lblPrice;
        private Label label13;
        private Label label14;
        private CheckBox isBoldPrice;
        private Commons.Controls.NumberBox fSizePrice;
        private ComboBox cmbFontPrice;
        private GroupBox groupBox6;
        private Label lblSigner;
        private Label label16;
        private Label label17;
        private CheckBox isBoldSigner;
        private Commons.Controls.NumberBox fSizeSigner;
        private ComboBox cmbFontSigner;
        private GroupBox groupBox7;
        private Label lblAllText;
        private Label label19;
        private Label label20;
        private CheckBox isBoldAllText;
        private Commons.Controls.NumberBox fSizeAllText;
        private ComboBox cmbFontAllText;
        /// <summary>
        /// Created once in the constructor and kept for the form's whole life. A dialog closed
        /// after ShowDialog is hidden, not disposed, so the paper values typed into it stay
        /// readable by IsDataEntryValid and saveOptions.
        /// </summary>
        private frmSetPaperSize frmPaper = null;
        private Button button3;
        /// <summary>
        /// Target file for the PaperSize table. When it equals the print-fonts file name,
        /// saveOptions stores the paper table inside that same file instead of a separate one.
        /// </summary>
        private string PaperSizeFileName = "";
        /// <summary>
        /// Result read by the caller after the form closes; only a successful validate-and-save in
        /// button1_Click changes it from Cancel to Next.
        /// </summary>
        public FormResultTypes winState = FormResultTypes.Cancel;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run before LoadFonts, which fills the controls it creates.
        /// Setting those values fires the change handlers, so the sample labels already show the
        /// stored fonts when the form opens.
        /// </summary>
        public frmSetPrintFonts(string PaperSizeFileName)
        {
            this.InitializeComponent();
            this.PaperSizeFileName = PaperSizeFileName;
            this.LoadFonts();
            this.frmPaper = new frmSetPaperSize(PaperSizeFileName);
        }

        /// <summary>
        /// Nothing is written unless every position and the paper settings pass validation.
        /// winState becomes Next only after saveOptions returns, so if saving throws, the form
        /// stays open and the result stays Cancel.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.IsDataEntryValid())
            {
                    this.saveOptions();
                    this.winState = FormResultTypes.Next;
                    this.Close();
                
            }
        }

        /// <summary>
        /// Closes without saving; any edits on this form are dropped and winState keeps its default
        /// Cancel.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reuses the single paper dialog, so values entered earlier are still there when it
        /// reopens.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.frmPaper.ShowDialog();
        }

        /// <summary>
        /// Shared refresh for the "all text" position, also called by its size box and bold box.
        /// The guard skips the update while no font is selected or the size is 0. For example, a
        /// selected font, size 12 and bold checked give GetFont(name, 12, true). Size is a long and
        /// is narrowed to int.
        /// </summary>
        private void cmbFontAllText_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.cmbFontAllText.SelectedIndex >= 0) && (this.fSizeAllText.Value > 0L))
            {
                this.lblAllText.Font = PrintFontClass.GetFont(this.cmbFontAllText.Text, (int)this.fSizeAllText.Value, this.isBoldAllText.Checked);
            }
        }

        /// <summary>
        /// Same refresh rule for the date position: needs a selected font and a positive size
        /// before the sample label changes.
        /// </summary>
        private void cmbFontDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.cmbFontDate.SelectedIndex >= 0) && (this.fSizeDate.Value > 0L))
            {
                this.lblDate.Font = PrintFontClass.GetFont(this.cmbFontDate.Text, (int)this.fSizeDate.Value, this.isBoldDate.Checked);
            }
        }

        /// <summary>
        /// Same refresh rule for the list-text position.
        /// </summary>
        private void cmbFontListText_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.cmbFontListText.SelectedIndex >= 0) && (this.fSizeListText.Value > 0L))
            {
                this.lblListText.Font = PrintFontClass.GetFont(this.cmbFontListText.Text, (int)this.fSizeListText.Value, this.isBoldListText.Checked);
            }
        }

        /// <summary>
        /// Same refresh rule for the list-title position.
        /// </summary>
        private void cmbFontListTitle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.cmbFontListTitle.SelectedIndex >= 0) && (this.fSizeListTitle.Value > 0L))
            {
                this.lblListTitle.Font = PrintFontClass.GetFont(this.cmbFontListTitle.Text, (int)this.fSizeListTitle.Value, this.isBoldListTitle.Checked);
            }
        }

        /// <summary>
        /// Main-title refresh. Despite its different name, InitializeComponent wires it to the font
        /// list's SelectedIndexChanged like the others; the size and bold handlers call it too.
        /// </summary>
        private void cmbFontMainTitle_Changed(object sender, EventArgs e)
        {
            if ((this.cmbFontMainTitle.SelectedIndex >= 0) && (this.fSizeMainTitle.Value > 0L))
            {
                this.lblMainTitle.Font = PrintFontClass.GetFont(this.cmbFontMainTitle.Text, (int)this.fSizeMainTitle.Value, this.isBoldMainTitle.Checked);
            }
        }

        /// <summary>
        /// Same refresh rule for the price position.
        /// </summary>
        private void cmbFontPrice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.cmbFontPrice.SelectedIndex >= 0) && (this.fSizePrice.Value > 0L))
            {
                this.lblPrice.Font = PrintFontClass.GetFont(this.cmbFontPrice.Text, (int)this.fSizePrice.Value, this.isBoldPrice.Checked);
            }
        }

        /// <summary>
        /// Same refresh rule for the signer position.
        /// </summary>
        private void cmbFontSigner_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.cmbFontSigner.SelectedIndex >= 0) && (this.fSizeSigner.Value > 0L))
            {
                this.lblSigner.Font = PrintFontClass.GetFont(this.cmbFontSigner.Text, (int)this.fSizeSigner.Value, this.isBoldSigner.Checked);
            }
        }

        /// <summary>
        /// Standard form disposal: releases the components container when present, then lets the
        /// base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Forwards size edits to the position's font handler so the sample label follows the new
        /// size; the NumberBox event args pass through as EventArgs.
        /// </summary>
        private void fSizeAllText_ValueChanged(object sender, Commons.Controls.ValueChangedEventArgs e)
        {
            this.cmbFontAllText_SelectedIndexChanged(sender, e);
        }

        private void fSizeDate_ValueChanged(object sender, Commons.Controls.ValueChangedEventArgs e)
        {
            this.cmbFontDate_SelectedIndexChanged(sender, e);
        }

        private void fSizeListText_ValueChanged(object sender, Commons.Controls.ValueChangedEventArgs e)
        {
            this.cmbFontListText_SelectedIndexChanged(sender, e);
        }

        private void fSizeListTitle_ValueChanged(object sender, Commons.Controls.ValueChangedEventArgs e)
        {
            this.cmbFontListTitle_SelectedIndexChanged(sender, e);
        }

        private void fSizeMainTitle_ValueChanged(object sender, Commons.Controls.ValueChangedEventArgs e)
        {
            this.cmbFontMainTitle_Changed(sender, e);
        }

        private void fSizePrice_ValueChanged(object sender, Commons.Controls.ValueChangedEventArgs e)
        {
            this.cmbFontPrice_SelectedIndexChanged(sender, e);
        }

        private void fSizeSigner_ValueChanged(object sender, Commons.Controls.ValueChangedEventArgs e)
        {
            this.cmbFontSigner_SelectedIndexChanged(sender, e);
        }

        private void frmGetPrintTitles_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds seven identical group boxes stacked 86 pixels apart (tops at 6, 92, 178, 264,
        /// 350, 436, 522). Each holds a font list, a size box, a bold check box and a white sample
        /// label, and the form uses right-to-left layout. Size boxes start at 0, so the samples
        /// keep the default font until LoadFonts or the user supplies a size. All change events are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.lblMainTitle = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.isBoldMainTitle = new CheckBox();
            this.fSizeMainTitle = new Commons.Controls.NumberBox();
            this.cmbFontMainTitle = new ComboBox();
            this.groupBox2 = new GroupBox();
            this.lblListTitle = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.isBoldListTitle = new CheckBox();
            this.fSizeListTitle = new Commons.Controls.NumberBox();
            this.cmbFontListTitle = new ComboBox();
            this.groupBox3 = new GroupBox();
            this.lblListText = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.isBoldListText = new CheckBox();
            this.fSizeListText = new Commons.Controls.NumberBox();
            this.cmbFontListText = new ComboBox();
            this.groupBox4 = new GroupBox();
            this.lblDate = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.isBoldDate = new CheckBox();
            this.fSizeDate = new Commons.Controls.NumberBox();
            this.cmbFontDate = new ComboBox();
            this.groupBox5 = new GroupBox();
            this.lblPrice = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.isBoldPrice = new CheckBox();
            this.fSizePrice = new Commons.Controls.NumberBox();
            this.cmbFontPrice = new ComboBox();
            this.groupBox6 = new GroupBox();
            this.lblSigner = new Label();
            this.label16 = new Label();
            this.label17 = new Label();
            this.isBoldSigner = new CheckBox();
            this.fSizeSigner = new Commons.Controls.NumberBox();
            this.cmbFontSigner = new ComboBox();
            this.groupBox7 = new GroupBox();
            this.lblAllText = new Label();
            this.label19 = new Label();
            this.label20 = new Label();
            this.isBoldAllText = new CheckBox();
            this.fSizeAllText = new Commons.Controls.NumberBox();
            this.cmbFontAllText = new ComboBox();
            this.button2 = new Button();
            this.button1 = new Button();
            this.button3 = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.lblMainTitle);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.isBoldMainTitle);
            this.groupBox1.Controls.Add(this.fSizeMainTitle);
            this.groupBox1.Controls.Add(this.cmbFontMainTitle);
            this.groupBox1.Location = new Point(5, 6);
            this.groupBox1.Margin = new Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(3, 2, 3, 2);
            this.groupBox1.Size = new Size(574, 82);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "قلم ويژه چاپ عناوين اصلي";
            // 
            // lblMainTitle
            // 
            this.lblMainTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblMainTitle.BackColor = Color.White;
            this.lblMainTitle.Location = new Point(19, 16);
            this.lblMainTitle.Name = "lblMainTitle";
            this.lblMainTitle.Size = new Size(113, 53);
            this.lblMainTitle.TabIndex = 5;
            this.lblMainTitle.Text = "نمونه";
            this.lblMainTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.Location = new Point(273, 24);
            this.label2.Name = "label2";
            this.label2.Size = new Size(56, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "اندازه : ";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.Location = new Point(506, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(56, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "قلم : ";
            // 
            // isBoldMainTitle
            // 
            this.isBoldMainTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.isBoldMainTitle.Location = new Point(178, 43);
            this.isBoldMainTitle.Name = "isBoldMainTitle";
            this.isBoldMainTitle.Size = new Size(65, 21);
            this.isBoldMainTitle.TabIndex = 2;
            this.isBoldMainTitle.Text = "ضخيم";
            this.isBoldMainTitle.UseVisualStyleBackColor = true;
            this.isBoldMainTitle.CheckedChanged += new EventHandler(this.isBoldMainTitle_CheckedChanged);
            // 
            // fSizeMainTitle
            // 
            this.fSizeMainTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fSizeMainTitle.BackColor = SystemColors.Window;
            this.fSizeMainTitle.BorderStyle = BorderStyle.FixedSingle;
            this.fSizeMainTitle.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.fSizeMainTitle.Location = new Point(249, 43);
            this.fSizeMainTitle.MaxLength = 2;
            this.fSizeMainTitle.Name = "fSizeMainTitle";
            this.fSizeMainTitle.ReadOnly = false;
            this.fSizeMainTitle.ShowZeroValue = false;
            this.fSizeMainTitle.Size = new Size(77, 22);
            this.fSizeMainTitle.TabIndex = 1;
            this.fSizeMainTitle.TextAlign = HorizontalAlignment.Left;
            this.fSizeMainTitle.UseAsCurrency = false;
            this.fSizeMainTitle.Value = 0L;
            this.fSizeMainTitle.ValueChanged += new Commons.Controls.NumberBox.ValueChangedCompletedEventHandler(this.fSizeMainTitle_ValueChanged);
            // 
            // cmbFontMainTitle
            // 
            this.cmbFontMainTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbFontMainTitle.FormattingEnabled = true;
            this.cmbFontMainTitle.Location = new Point(332, 43);
            this.cmbFontMainTitle.MaxDropDownItems = 20;
            this.cmbFontMainTitle.Name = "cmbFontMainTitle";
            this.cmbFontMainTitle.Size = new Size(227, 21);
            this.cmbFontMainTitle.TabIndex = 0;
            this.cmbFontMainTitle.SelectedIndexChanged += new EventHandler(this.cmbFontMainTitle_Changed);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.lblListTitle);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.isBoldListTitle);
            this.groupBox2.Controls.Add(this.fSizeListTitle);
            this.groupBox2.Controls.Add(this.cmbFontListTitle);
            this.groupBox2.Location = new Point(5, 92);
            this.groupBox2.Margin = new Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(3, 2, 3, 2);
            this.groupBox2.Size = new Size(574, 82);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "قلم ويژه چاپ عناوين ستون ها در ليست";
            // 
            // lblListTitle
            // 
            this.lblListTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblListTitle.BackColor = Color.White;
            this.lblListTitle.Location = new Point(19, 16);
            this.lblListTitle.Name = "lblListTitle";
            this.lblListTitle.Size = new Size(113, 53);
            this.lblListTitle.TabIndex = 5;
            this.lblListTitle.Text = "نمونه";
            this.lblListTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label4.Location = new Point(273, 24);
            this.label4.Name = "label4";
            this.label4.Size = new Size(56, 15);
            this.label4.TabIndex = 4;
            this.label4.Text = "اندازه : ";
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label5.Location = new Point(506, 24);
            this.label5.Name = "label5";
            this.label5.Size = new Size(56, 15);
            this.label5.TabIndex = 3;
            this.label5.Text = "قلم : ";
            // 
            // isBoldListTitle
            // 
            this.isBoldListTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.isBoldListTitle.Location = new Point(178, 43);
            this.isBoldListTitle.Name = "isBoldListTitle";
            this.isBoldListTitle.Size = new Size(65, 21);
            this.isBoldListTitle.TabIndex = 2;
            this.isBoldListTitle.Text = "ضخيم";
            this.isBoldListTitle.UseVisualStyleBackColor = true;
            this.isBoldListTitle.CheckedChanged += new EventHandler(this.isBoldListTitle_CheckedChanged);
            // 
            // fSizeListTitle
            // 
            this.fSizeListTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fSizeListTitle.BackColor = SystemColors.Window;
            this.fSizeListTitle.BorderStyle = BorderStyle.FixedSingle;
            this.fSizeListTitle.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.fSizeListTitle.Location = new Point(249, 43);
            this.fSizeListTitle.MaxLength = 2;
            this.fSizeListTitle.Name = "fSizeListTitle";
            this.fSizeListTitle.ReadOnly = false;
            this.fSizeListTitle.ShowZeroValue = false;
            this.fSizeListTitle.Size = new Size(77, 22);
            this.fSizeListTitle.TabIndex = 1;
            this.fSizeListTitle.TextAlign = HorizontalAlignment.Left;
            this.fSizeListTitle.UseAsCurrency = false;
            this.fSizeListTitle.Value = 0L;
            this.fSizeListTitle.ValueChanged += new Commons.Controls.NumberBox.ValueChangedCompletedEventHandler(this.fSizeListTitle_ValueChanged);
            // 
            // cmbFontListTitle
            // 
            this.cmbFontListTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbFontListTitle.FormattingEnabled = true;
            this.cmbFontListTitle.Location = new Point(332, 43);
            this.cmbFontListTitle.Name = "cmbFontListTitle";
            this.cmbFontListTitle.Size = new Size(227, 21);
            this.cmbFontListTitle.TabIndex = 0;
            this.cmbFontListTitle.SelectedIndexChanged += new EventHandler(this.cmbFontListTitle_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.lblListText);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.isBoldListText);
            this.groupBox3.Controls.Add(this.fSizeListText);
            this.groupBox3.Controls.Add(this.cmbFontListText);
            this.groupBox3.Location = new Point(5, 178);
            this.groupBox3.Margin = new Padding(3, 2, 3, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new Padding(3, 2, 3, 2);
            this.groupBox3.Size = new Size(574, 82);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "قلم ويژه چاپ متن هاي داخل ليست";
            // 
            // lblListText
            // 
            this.lblListText.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblListText.BackColor = Color.White;
            this.lblListText.Location = new Point(19, 16);
            this.lblListText.Name = "lblListText";
            this.lblListText.Size = new Size(113, 53);
            this.lblListText.TabIndex = 5;
            this.lblListText.Text = "نمونه";
            this.lblListText.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label7.Location = new Point(273, 24);
            this.label7.Name = "label7";
            this.label7.Size = new Size(56, 15);
            this.label7.TabIndex = 4;
            this.label7.Text = "اندازه : ";
            // 
            // label8
            // 
            this.label8.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label8.Location = new Point(506, 24);
            this.label8.Name = "label8";
            this.label8.Size = new Size(56, 15);
            this.label8.TabIndex = 3;
            this.label8.Text = "قلم : ";
            // 
            // isBoldListText
            // 
            this.isBoldListText.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.isBoldListText.Location = new Point(178, 43);
            this.isBoldListText.Name = "isBoldListText";
            this.isBoldListText.Size = new Size(65, 21);
            this.isBoldListText.TabIndex = 2;
            this.isBoldListText.Text = "ضخيم";
            this.isBoldListText.UseVisualStyleBackColor = true;
            this.isBoldListText.CheckedChanged += new EventHandler(this.isBoldListText_CheckedChanged);
            // 
            // fSizeListText
            // 
            this.fSizeListText.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fSizeListText.BackColor = SystemColors.Window;
            this.fSizeListText.BorderStyle = BorderStyle.FixedSingle;
            this.fSizeListText.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.fSizeListText.Location = new Point(249, 43);
            this.fSizeListText.MaxLength = 2;
            this.fSizeListText.Name = "fSizeListText";
            this.fSizeListText.ReadOnly = false;
            this.fSizeListText.ShowZeroValue = false;
            this.fSizeListText.Size = new Size(77, 22);
            this.fSizeListText.TabIndex = 1;
            this.fSizeListText.TextAlign = HorizontalAlignment.Left;
            this.fSizeListText.UseAsCurrency = false;
            this.fSizeListText.Value = 0L;
            this.fSizeListText.ValueChanged += new Commons.Controls.NumberBox.ValueChangedCompletedEventHandler(this.fSizeListText_ValueChanged);
            // 
            // cmbFontListText
            // 
            this.cmbFontListText.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbFontListText.FormattingEnabled = true;
            this.cmbFontListText.Location = new Point(332, 43);
            this.cmbFontListText.Name = "cmbFontListText";
            this.cmbFontListText.Size = new Size(227, 21);
            this.cmbFontListText.TabIndex = 0;
            this.cmbFontListText.SelectedIndexChanged += new EventHandler(this.cmbFontListText_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox4.Controls.Add(this.lblDate);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.isBoldDate);
            this.groupBox4.Controls.Add(this.fSizeDate);
            this.groupBox4.Controls.Add(this.cmbFontDate);
            this.groupBox4.Location = new Point(5, 264);
            this.groupBox4.Margin = new Padding(3, 2, 3, 2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new Padding(3, 2, 3, 2);
            this.groupBox4.Size = new Size(574, 82);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "قلم ويژه چاپ تاريخ";
            // 
            // lblDate
            // 
            this.lblDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblDate.BackColor = Color.White;
            this.lblDate.Location = new Point(19, 16);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new Size(113, 53);
            this.lblDate.TabIndex = 5;
            this.lblDate.Text = "نمونه";
            this.lblDate.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label10.Location = new Point(273, 24);
            this.label10.Name = "label10";
            this.label10.Size = new Size(56, 15);
            this.label10.TabIndex = 4;
            this.label10.Text = "اندازه : ";
            // 
            // label11
            // 
            this.label11.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label11.Location = new Point(506, 24);
            this.label11.Name = "label11";
            this.label11.Size = new Size(56, 15);
            this.label11.TabIndex = 3;
            this.label11.Text = "قلم : ";
            // 
            // isBoldDate
            // 
            this.isBoldDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.isBoldDate.Location = new Point(178, 43);
            this.isBoldDate.Name = "isBoldDate";
            this.isBoldDate.Size = new Size(65, 21);
            this.isBoldDate.TabIndex = 2;
            this.isBoldDate.Text = "ضخيم";
            this.isBoldDate.UseVisualStyleBackColor = true;
            this.isBoldDate.CheckedChanged += new EventHandler(this.isBoldDate_CheckedChanged);
            // 
            // fSizeDate
            // 
            this.fSizeDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fSizeDate.BackColor = SystemColors.Window;
            this.fSizeDate.BorderStyle = BorderStyle.FixedSingle;
            this.fSizeDate.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.fSizeDate.Location = new Point(249, 43);
            this.fSizeDate.MaxLength = 2;
            this.fSizeDate.Name = "fSizeDate";
            this.fSizeDate.ReadOnly = false;
            this.fSizeDate.ShowZeroValue = false;
            this.fSizeDate.Size = new Size(77, 22);
            this.fSizeDate.TabIndex = 1;
            this.fSizeDate.TextAlign = HorizontalAlignment.Left;
            this.fSizeDate.UseAsCurrency = false;
            this.fSizeDate.Value = 0L;
            this.fSizeDate.ValueChanged += new Commons.Controls.NumberBox.ValueChangedCompletedEventHandler(this.fSizeDate_ValueChanged);
            // 
            // cmbFontDate
            // 
            this.cmbFontDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbFontDate.FormattingEnabled = true;
            this.cmbFontDate.Location = new Point(332, 43);
            this.cmbFontDate.Name = "cmbFontDate";
            this.cmbFontDate.Size = new Size(227, 21);
            this.cmbFontDate.TabIndex = 0;
            this.cmbFontDate.SelectedIndexChanged += new EventHandler(this.cmbFontDate_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox5.Controls.Add(this.lblPrice);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.isBoldPrice);
            this.groupBox5.Controls.Add(this.fSizePrice);
            this.groupBox5.Controls.Add(this.cmbFontPrice);
            this.groupBox5.Location = new Point(5, 350);
            this.groupBox5.Margin = new Padding(3, 2, 3, 2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new Padding(3, 2, 3, 2);
            this.groupBox5.Size = new Size(574, 82);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "قلم ويژه چاپ مبالغ";
            // 
            // lblPrice
            // 
            this.lblPrice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblPrice.BackColor = Color.White;
            this.lblPrice.Location = new Point(19, 16);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new Size(113, 53);
            this.lblPrice.TabIndex = 5;
            this.lblPrice.Text = "نمونه";
            this.lblPrice.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label13.Location = new Point(273, 24);
            this.label13.Name = "label13";
            this.label13.Size = new Size(56, 15);
            this.label13.TabIndex = 4;
            this.label13.Text = "اندازه : ";
            // 
            // label14
            // 
            this.label14.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label14.Location = new Point(506, 24);
            this.label14.Name = "label14";
            this.label14.Size = new Size(56, 15);
            this.label14.TabIndex = 3;
            this.label14.Text = "قلم : ";
            // 
            // isBoldPrice
            // 
            this.isBoldPrice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.isBoldPrice.Location = new Point(178, 43);
            this.isBoldPrice.Name = "isBoldPrice";
            this.isBoldPrice.Size = new Size(65, 21);
            this.isBoldPrice.TabIndex = 2;
            this.isBoldPrice.Text = "ضخيم";
            this.isBoldPrice.UseVisualStyleBackColor = true;
            this.isBoldPrice.CheckedChanged += new EventHandler(this.isBoldPrice_CheckedChanged);
            // 
            // fSizePrice
            // 
            this.fSizePrice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fSizePrice.BackColor = SystemColors.Window;
            this.fSizePrice.BorderStyle = BorderStyle.FixedSingle;
            this.fSizePrice.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.fSizePrice.Location = new Point(249, 43);
            this.fSizePrice.MaxLength = 2;
            this.fSizePrice.Name = "fSizePrice";
            this.fSizePrice.ReadOnly = false;
            this.fSizePrice.ShowZeroValue = false;
            this.fSizePrice.Size = new Size(77, 22);
            this.fSizePrice.TabIndex = 1;
            this.fSizePrice.TextAlign = HorizontalAlignment.Left;
            this.fSizePrice.UseAsCurrency = false;
            this.fSizePrice.Value = 0L;
            this.fSizePrice.ValueChanged += new Commons.Controls.NumberBox.ValueChangedCompletedEventHandler(this.fSizePrice_ValueChanged);
            // 
            // cmbFontPrice
            // 
            this.cmbFontPrice.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbFontPrice.FormattingEnabled = true;
            this.cmbFontPrice.Location = new Point(332, 43);
            this.cmbFontPrice.Name = "cmbFontPrice";
            this.cmbFontPrice.Size = new Size(227, 21);
            this.cmbFontPrice.TabIndex = 0;
            this.cmbFontPrice.SelectedIndexChanged += new EventHandler(this.cmbFontPrice_SelectedIndexChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox6.Controls.Add(this.lblSigner);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Controls.Add(this.isBoldSigner);
            this.groupBox6.Controls.Add(this.fSizeSigner);
            this.groupBox6.Controls.Add(this.cmbFontSigner);
            this.groupBox6.Location = new Point(5, 436);
            this.groupBox6.Margin = new Padding(3, 2, 3, 2);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new Padding(3, 2, 3, 2);
            this.groupBox6.Size = new Size(574, 82);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "قلم ويژه چاپ امضاء کنندگان";
            // 
            // lblSigner
            // 
            this.lblSigner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSigner.BackColor = Color.White;
            this.lblSigner.Location = new Point(19, 16);
            this.lblSigner.Name = "lblSigner";
            this.lblSigner.Size = new Size(113, 53);
            this.lblSigner.TabIndex = 5;
            this.lblSigner.Text = "نمونه";
            this.lblSigner.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label16.Location = new Point(273, 24);
            this.label16.Name = "label16";
            this.label16.Size = new Size(56, 15);
            this.label16.TabIndex = 4;
            this.label16.Text = "اندازه : ";
            // 
            // label17
            // 
            this.label17.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label17.Location = new Point(506, 24);
            this.label17.Name = "label17";
            this.label17.Size = new Size(56, 15);
            this.label17.TabIndex = 3;
            this.label17.Text = "قلم : ";
            // 
            // isBoldSigner
            // 
            this.isBoldSigner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.isBoldSigner.Location = new Point(178, 43);
            this.isBoldSigner.Name = "isBoldSigner";
            this.isBoldSigner.Size = new Size(65, 21);
            this.isBoldSigner.TabIndex = 2;
            this.isBoldSigner.Text = "ضخيم";
            this.isBoldSigner.UseVisualStyleBackColor = true;
            this.isBoldSigner.CheckedChanged += new EventHandler(this.isBoldSigner_CheckedChanged);
            // 
            // fSizeSigner
            // 
            this.fSizeSigner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fSizeSigner.BackColor = SystemColors.Window;
            this.fSizeSigner.BorderStyle = BorderStyle.FixedSingle;
            this.fSizeSigner.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.fSizeSigner.Location = new Point(249, 43);
            this.fSizeSigner.MaxLength = 2;
            this.fSizeSigner.Name = "fSizeSigner";
            this.fSizeSigner.ReadOnly = false;
            this.fSizeSigner.ShowZeroValue = false;
            this.fSizeSigner.Size = new Size(77, 22);
            this.fSizeSigner.TabIndex = 1;
            this.fSizeSigner.TextAlign = HorizontalAlignment.Left;
            this.fSizeSigner.UseAsCurrency = false;
            this.fSizeSigner.Value = 0L;
            this.fSizeSigner.ValueChanged += new Commons.Controls.NumberBox.ValueChangedCompletedEventHandler(this.fSizeSigner_ValueChanged);
            // 
            // cmbFontSigner
            // 
            this.cmbFontSigner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbFontSigner.FormattingEnabled = true;
            this.cmbFontSigner.Location = new Point(332, 43);
            this.cmbFontSigner.Name = "cmbFontSigner";
            this.cmbFontSigner.Size = new Size(227, 21);
            this.cmbFontSigner.TabIndex = 0;
            this.cmbFontSigner.SelectedIndexChanged += new EventHandler(this.cmbFontSigner_SelectedIndexChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox7.Controls.Add(this.lblAllText);
            this.groupBox7.Controls.Add(this.label19);
            this.groupBox7.Controls.Add(this.label20);
            this.groupBox7.Controls.Add(this.isBoldAllText);
            this.groupBox7.Controls.Add(this.fSizeAllText);
            this.groupBox7.Controls.Add(this.cmbFontAllText);
            this.groupBox7.Location = new Point(5, 522);
            this.groupBox7.Margin = new Padding(3, 2, 3, 2);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Padding = new Padding(3, 2, 3, 2);
            this.groupBox7.Size = new Size(574, 82);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "قلم ويژه چاپ ساير متن ها";
            // 
            // lblAllText
            // 
            this.lblAllText.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblAllText.BackColor = Color.White;
            this.lblAllText.Location = new Point(19, 16);
            this.lblAllText.Name = "lblAllText";
            this.lblAllText.Size = new Size(113, 53);
            this.lblAllText.TabIndex = 5;
            this.lblAllText.Text = "نمونه";
            this.lblAllText.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label19
            // 
            this.label19.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label19.Location = new Point(273, 24);
            this.label19.Name = "label19";
            this.label19.Size = new Size(56, 15);
            this.label19.TabIndex = 4;
            this.label19.Text = "اندازه : ";
            // 
            // label20
            // 
            this.label20.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label20.Location = new Point(506, 24);
            this.label20.Name = "label20";
            this.label20.Size = new Size(56, 15);
            this.label20.TabIndex = 3;
            this.label20.Text = "قلم : ";
            // 
            // isBoldAllText
            // 
            this.isBoldAllText.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.isBoldAllText.Location = new Point(178, 43);
            this.isBoldAllText.Name = "isBoldAllText";
            this.isBoldAllText.Size = new Size(65, 21);
            this.isBoldAllText.TabIndex = 2;
            this.isBoldAllText.Text = "ضخيم";
            this.isBoldAllText.UseVisualStyleBackColor = true;
            this.isBoldAllText.CheckedChanged += new EventHandler(this.isBoldAllText_CheckedChanged);
            // 
            // fSizeAllText
            // 
            this.fSizeAllText.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fSizeAllText.BackColor = SystemColors.Window;
            this.fSizeAllText.BorderStyle = BorderStyle.FixedSingle;
            this.fSizeAllText.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.fSizeAllText.Location = new Point(249, 43);
            this.fSizeAllText.MaxLength = 2;
            this.fSizeAllText.Name = "fSizeAllText";
            this.fSizeAllText.ReadOnly = false;
            this.fSizeAllText.ShowZeroValue = false;
            this.fSizeAllText.Size = new Size(77, 22);
            this.fSizeAllText.TabIndex = 1;
            this.fSizeAllText.TextAlign = HorizontalAlignment.Left;
            this.fSizeAllText.UseAsCurrency = false;
            this.fSizeAllText.Value = 0L;
            this.fSizeAllText.ValueChanged += new Commons.Controls.NumberBox.ValueChangedCompletedEventHandler(this.fSizeAllText_ValueChanged);
            // 
            // cmbFontAllText
            // 
            this.cmbFontAllText.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbFontAllText.FormattingEnabled = true;
            this.cmbFontAllText.Location = new Point(332, 43);
            this.cmbFontAllText.Name = "cmbFontAllText";
            this.cmbFontAllText.Size = new Size(227, 21);
            this.cmbFontAllText.TabIndex = 0;
            this.cmbFontAllText.SelectedIndexChanged += new EventHandler(this.cmbFontAllText_SelectedIndexChanged);
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button2.Image = Commons.Properties.Resources.Delete_Cancel_16;
            this.button2.ImageAlign = ContentAlignment.MiddleLeft;
            this.button2.Location = new Point(327, 615);
            this.button2.Margin = new Padding(3, 2, 3, 2);
            this.button2.Name = "button2";
            this.button2.Size = new Size(69, 27);
            this.button2.TabIndex = 9;
            this.button2.Text = "انصراف";
            this.button2.TextAlign = ContentAlignment.MiddleRight;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button1.Image = Commons.Properties.Resources.OK_16;
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.Location = new Point(510, 615);
            this.button1.Margin = new Padding(3, 2, 3, 2);
            this.button1.Name = "button1";
            this.button1.Size = new Size(69, 27);
            this.button1.TabIndex = 7;
            this.button1.Text = "تائيد";
            this.button1.TextAlign = ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button3.Image = Commons.Properties.Resources.Change_16;
            this.button3.ImageAlign = ContentAlignment.MiddleLeft;
            this.button3.Location = new Point(402, 615);
            this.button3.Margin = new Padding(3, 2, 3, 2);
            this.button3.Name = "button3";
            this.button3.Size = new Size(102, 27);
            this.button3.TabIndex = 8;
            this.button3.Text = "تنظيمات کاغذ";
            this.button3.TextAlign = ContentAlignment.MiddleRight;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // frmSetPrintFonts
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightSteelBlue;
            this.ClientSize = new Size(591, 648);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.Margin = new Padding(3, 2, 3, 2);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(607, 686);
            this.Name = "frmSetPrintFonts";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "تنظيم قلم هاي چاپ";
            this.Load += new EventHandler(this.frmGetPrintTitles_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Bold toggles reuse the position's font handler, so the sample switches weight at once,
        /// provided a font and a positive size are set.
        /// </summary>
        private void isBoldAllText_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbFontAllText_SelectedIndexChanged(sender, e);
        }

        private void isBoldDate_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbFontDate_SelectedIndexChanged(sender, e);
        }

        private void isBoldListText_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbFontListText_SelectedIndexChanged(sender, e);
        }

        private void isBoldListTitle_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbFontListTitle_SelectedIndexChanged(sender, e);
        }

        private void isBoldMainTitle_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbFontMainTitle_Changed(sender, e);
        }

        private void isBoldPrice_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbFontPrice_SelectedIndexChanged(sender, e);
        }

        private void isBoldSigner_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbFontSigner_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Checks positions in on-screen order, font before size within each, and stops at the
        /// first failure. It focuses the offending control and shows one message, so the user fixes
        /// one problem at a time. A size of 0 or less counts as missing. The paper dialog's own
        /// check runs last; if it fails, that dialog is opened and false is still returned, so the
        /// user must press confirm again.
        /// </summary>
        private bool IsDataEntryValid()
        {
            if (this.cmbFontMainTitle.SelectedIndex == -1)
            {
                this.cmbFontMainTitle.Focus();
                MessageBox.Show("قلم را انتخاب نمائيد");
                return false;
            }
            if (this.fSizeMainTitle.Value <= 0L)
            {
                this.fSizeMainTitle.Focus();
                MessageBox.Show("اندازه قلم را مشخص نمائيد");
                return false;
            }
            if (this.cmbFontListTitle.SelectedIndex == -1)
            {
                this.cmbFontListTitle.Focus();
                MessageBox.Show("قلم را انتخاب نمائيد");
                return false;
            }
            if (this.fSizeListTitle.Value <= 0L)
            {
                this.fSizeListTitle.Focus();
                MessageBox.Show("اندازه قلم را مشخص نمائيد");
                return false;
            }
            if (this.cmbFontListText.SelectedIndex == -1)
            {
                this.cmbFontListText.Focus();
                MessageBox.Show("قلم را انتخاب نمائيد");
                return false;
            }
            if (this.fSizeListText.Value <= 0L)
            {
                this.fSizeListText.Focus();
                MessageBox.Show("اندازه قلم را مشخص نمائيد");
                return false;
            }
            if (this.cmbFontDate.SelectedIndex == -1)
            {
                this.cmbFontDate.Focus();
                MessageBox.Show("قلم را انتخاب نمائيد");
                return false;
            }
            if (this.fSizeDate.Value <= 0L)
            {
                this.fSizeDate.Focus();
                MessageBox.Show("اندازه قلم را مشخص نمائيد");
                return false;
            }
            if (this.cmbFontPrice.SelectedIndex == -1)
            {
                this.cmbFontPrice.Focus();
                MessageBox.Show("قلم را انتخاب نمائيد");
                return false;
            }
            if (this.fSizePrice.Value <= 0L)
            {
                this.fSizePrice.Focus();
                MessageBox.Show("اندازه قلم را مشخص نمائيد");
                return false;
            }
            if (this.cmbFontSigner.SelectedIndex == -1)
            {
                this.cmbFontSigner.Focus();
                MessageBox.Show("قلم را انتخاب نمائيد");
                return false;
            }
            if (this.fSizeSigner.Value <= 0L)
            {
                this.fSizeSigner.Focus();
                MessageBox.Show("اندازه قلم را مشخص نمائيد");
                return false;
            }
            if (this.cmbFontAllText.SelectedIndex == -1)
            {
                this.cmbFontAllText.Focus();
                MessageBox.Show("قلم را انتخاب نمائيد");
                return false;
            }
            if (this.fSizeAllText.Value <= 0L)
            {
                this.fSizeAllText.Focus();
                MessageBox.Show("اندازه قلم را مشخص نمائيد");
                return false;
            }
            if (!this.frmPaper.IsDataEntryValid())
            {
                this.frmPaper.ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every font list gets the same installed families in the same order, so an index means
        /// the same family in all seven lists. The stored rows are applied afterwards, so a stored
        /// name can match an existing item.
        /// </summary>
        private void LoadFonts()
        {
            InstalledFontCollection c = new InstalledFontCollection();
            foreach (FontFamily d in c.Families)
            {
                this.cmbFontMainTitle.Items.Add(d.Name);
                this.cmbFontListTitle.Items.Add(d.Name);
                this.cmbFontListText.Items.Add(d.Name);
                this.cmbFontDate.Items.Add(d.Name);
                this.cmbFontPrice.Items.Add(d.Name);
                this.cmbFontSigner.Items.Add(d.Name);
                this.cmbFontAllText.Items.Add(d.Name);
            }
            // Each stored row is routed by its Position text. Positions that match no case are
            // ignored, and a position with no row keeps its empty defaults. FontSize goes through
            // Convert.ToInt32, which throws on non-numeric text, and only the text "1" turns bold
            // on. Within a case, setting the font first fires the handler while the size may still
            // be 0, so the sample updates once the size is set.
            foreach (DataRow row in PrintFontClass.LoadFonts().Rows)
            {
                switch (row["Position"].ToString())
                {
                    case "MainTitle":
                        this.cmbFontMainTitle.Text = row["FontName"].ToString();
                        this.fSizeMainTitle.Value = Convert.ToInt32(row["FontSize"].ToString());
                        this.isBoldMainTitle.Checked = row["IsBold"].ToString().Equals("1");
                        break;

                    case "ListTitle":
                        this.cmbFontListTitle.Text = row["FontName"].ToString();
                        this.fSizeListTitle.Value = Convert.ToInt32(row["FontSize"].ToString());
                        this.isBoldListTitle.Checked = row["IsBold"].ToString().Equals("1");
                        break;

                    case "ListText":
                        this.cmbFontListText.Text = row["FontName"].ToString();
                        this.fSizeListText.Value = Convert.ToInt32(row["FontSize"].ToString());
                        this.isBoldListText.Checked = row["IsBold"].ToString().Equals("1");
                        break;

                    case "Date":
                        this.cmbFontDate.Text = row["FontName"].ToString();
                        this.fSizeDate.Value = Convert.ToInt32(row["FontSize"].ToString());
                        this.isBoldDate.Checked = row["IsBold"].ToString().Equals("1");
                        break;

                    case "Price":
                        this.cmbFontPrice.Text = row["FontName"].ToString();
                        this.fSizePrice.Value = Convert.ToInt32(row["FontSize"].ToString());
                        this.isBoldPrice.Checked = row["IsBold"].ToString().Equals("1");
                        break;

                    case "Signer":
                        this.cmbFontSigner.Text = row["FontName"].ToString();
                        this.fSizeSigner.Value = Convert.ToInt32(row["FontSize"].ToString());
                        this.isBoldSigner.Checked = row["IsBold"].ToString().Equals("1");
                        break;

                    case "AllText":
                        this.cmbFontAllText.Text = row["FontName"].ToString();
                        this.fSizeAllText.Value = Convert.ToInt32(row["FontSize"].ToString());
                        this.isBoldAllText.Checked = row["IsBold"].ToString().Equals("1");
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one PrintFonts row per position, storing every value as text and bold as "1" or
        /// "0", which matches what LoadFonts parses. The Position keys here must stay identical to
        /// the switch cases in LoadFonts, or saved settings will not reload. A single PaperSize row
        /// is built from the paper dialog's controls.
        /// </summary>
        public void saveOptions()
        {
            DataTable table = new DataTable("PrintFonts");
            table.Columns.Add("Position");
            table.Columns.Add("FontName");
            table.Columns.Add("FontSize");
            table.Columns.Add("IsBold");
            DataRow row = table.NewRow();
            row["Position"] = "MainTitle";
            row["FontName"] = this.cmbFontMainTitle.Text;
            row["FontSize"] = this.fSizeMainTitle.Value.ToString();
            row["IsBold"] = this.isBoldMainTitle.Checked ? "1" : "0";
            table.Rows.Add(row);
            row = table.NewRow();
            row["Position"] = "ListTitle";
            row["FontName"] = this.cmbFontListTitle.Text;
            row["FontSize"] = this.fSizeListTitle.Value.ToString();
            row["IsBold"] = this.isBoldListTitle.Checked ? "1" : "0";
            table.Rows.Add(row);
            row = table.NewRow();
            row["Position"] = "ListText";
            row["FontName"] = this.cmbFontListText.Text;
            row["FontSize"] = this.fSizeListText.Value.ToString();
            row["IsBold"] = this.isBoldListText.Checked ? "1" : "0";
            table.Rows.Add(row);
            row = table.NewRow();
            row["Position"] = "Date";
            row["FontName"] = this.cmbFontDate.Text;
            row["FontSize"] = this.fSizeDate.Value.ToString();
            row["IsBold"] = this.isBoldDate.Checked ? "1" : "0";
            table.Rows.Add(row);
            row = table.NewRow();
            row["Position"] = "Price";
            row["FontName"] = this.cmbFontPrice.Text;
            row["FontSize"] = this.fSizePrice.Value.ToString();
            row["IsBold"] = this.isBoldPrice.Checked ? "1" : "0";
            table.Rows.Add(row);
            row = table.NewRow();
            row["Position"] = "Signer";
            row["FontName"] = this.cmbFontSigner.Text;
            row["FontSize"] = this.fSizeSigner.Value.ToString();
            row["IsBold"] = this.isBoldSigner.Checked ? "1" : "0";
            table.Rows.Add(row);
            row = table.NewRow();
            row["Position"] = "AllText";
            row["FontName"] = this.cmbFontAllText.Text;
            row["FontSize"] = this.fSizeAllText.Value.ToString();
            row["IsBold"] = this.isBoldAllText.Checked ? "1" : "0";
            table.Rows.Add(row);
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            DataTable table2 = new DataTable("PaperSize");
            table2.Columns.Add("Width");
            table2.Columns.Add("Height");
            table2.Columns.Add("IsLandscape");
            table2.Columns.Add("MarginTop");
            table2.Columns.Add("MarginBottom");
            table2.Columns.Add("MarginLeft");
            table2.Columns.Add("MarginRight");
            row = table2.NewRow();
            row["Width"] = this.frmPaper.paperWidth.Value.ToString();
            row["Height"] = this.frmPaper.paperHeight.Value.ToString();
            row["IsLandscape"] = this.frmPaper.rdoLandscape.Checked ? "1" : "0";
            row["MarginTop"] = this.frmPaper.marginTop.Value.ToString();
            row["MarginBottom"] = this.frmPaper.marginBottom.Value.ToString();
            row["MarginLeft"] = this.frmPaper.marginLeft.Value.ToString();
            row["MarginRight"] = this.frmPaper.marginRight.Value.ToString();
            table2.Rows.Add(row);
            // When the paper file is the fonts file, the paper table joins the same DataSet
            // written below, so one file holds both tables.
            if (this.PaperSizeFileName.Equals(PrintManagment.GetPrintFontsFileName()))
            {
                dataSet.Tables.Add(table2);
            }
            else
            {
                // Otherwise the paper file is rebuilt. It keeps every existing table except
                // PaperSize and adds the new PaperSize table, so other tables in that file
                // survive.
                DataSet set2 = new DataSet();
                if (File.Exists(this.PaperSizeFileName))
                {
                    DataSet set3 = DataPacker.UnpackData(File.ReadAllBytes(this.PaperSizeFileName));
                    foreach (DataTable table3 in set3.Tables)
                    {
                        if (!table3.TableName.Equals("PaperSize"))
                        {
                            // Copy is needed because table3 still belongs to set3, and a DataTable
                            // can be added to only one DataSet.
                            set2.Tables.Add(table3.Copy());
                        }
                    }
                }
                set2.Tables.Add(table2.Copy());
                // Overwrites the whole paper file with the merged set.
                File.WriteAllBytes(this.PaperSizeFileName, DataPacker.PackDataSet(set2));
            }
            // The fonts file is always rewritten in full, whichever branch ran above.
            File.WriteAllBytes(PrintManagment.GetPrintFontsFileName(), DataPacker.PackDataSet(dataSet));
            PrintFontClass.LoadFonts();
        }
    }
}
