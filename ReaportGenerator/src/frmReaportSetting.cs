/*
 * Shows a dialog of report display options: a checkbox for repeated records, a choice between all
 * records, a fixed count or a percentage (each with its own number box), and a second checkbox
 * that starts disabled. The option controls are public fields, so their values can still be read
 * after the form closes. winState becomes OK only when the confirm button passes its check; every
 * other way of closing leaves it at Cancel. Pressing Ctrl+Alt+Shift+F11 enables all of the option
 * controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ReaportGenerator
{
    /// <summary>
    /// Summary description for frmReaportSetting.
    /// </summary>
    public class frmReaportSetting : System.Windows.Forms.Form
    {

        #region Fields

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button2;
        public System.Windows.Forms.CheckBox chkShowRepeatedRecord;
        /// <summary>
        /// Starts as Cancel, so closing with button2 or with Esc (through CancelButton) reports
        /// Cancel.
        /// </summary>
        public Commons.FormResultTypes winState = Commons.FormResultTypes.Cancel;
        public Commons.Controls.NumberBox numCount;
        public System.Windows.Forms.RadioButton rdoPercent;
        public System.Windows.Forms.RadioButton rdoCount;
        public System.Windows.Forms.RadioButton rdoAll;
        public Commons.Controls.NumberBox numPercent;
        public System.Windows.Forms.CheckBox chkUnChangeAbleReaport;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmReaportSetting()
        {
            // required for Windows Form Designer support.
            InitializeComponent();
        }

        #region Private events

        private void button2_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void frmReaportSetting_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form gets this key combination
            // before the focused control does. Of the controls enabled here, the designer disables
            // only chkUnChangeAbleReaport.
            if (e.Alt && e.Control && e.Shift && e.KeyCode == Keys.F11)
            {
                chkShowRepeatedRecord.Enabled = true;
                chkUnChangeAbleReaport.Enabled = true;
                rdoPercent.Enabled = true;
                rdoCount.Enabled = true;
                rdoAll.Enabled = true;
                numPercent.Enabled = true;
                numCount.Enabled = true;
            }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            if (rdoPercent.Checked)
            {
                // The percentage is range-checked only while rdoPercent is selected, and numCount
                // has no upper bound here. Example: 150 with rdoPercent shows the message and
                // keeps the dialog open, while 150 with rdoCount selected is accepted.
                if (numPercent.Value > 100)
                {
                    Commons.FarsiMSG.Show("ÏÑÕÏ äãí ÊæÇäÏ ÈíÔÊÑ ÇÒ 100 ÈÇÔÏ");
                    return;
                }
            }
            // Set before Close so the value is already in place when the form's closing completes.
            winState = Commons.FormResultTypes.OK;
            Close();
        }

        #endregion
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.chkShowRepeatedRecord = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.rdoCount = new System.Windows.Forms.RadioButton();
            this.rdoPercent = new System.Windows.Forms.RadioButton();
            this.numCount = new Commons.Controls.NumberBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numPercent = new Commons.Controls.NumberBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkUnChangeAbleReaport = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.chkUnChangeAbleReaport);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.chkShowRepeatedRecord);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(379, 307);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "تنظيمات گزارش";
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Image = global::ReaportGenerator.Properties.Resources.Delete_16;
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.Location = new System.Drawing.Point(21, 325);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(65, 25);
            this.button2.TabIndex = 2;
            this.button2.Text = "بستن";
            this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // chkShowRepeatedRecord
            // 
            this.chkShowRepeatedRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowRepeatedRecord.Checked = true;
            this.chkShowRepeatedRecord.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowRepeatedRecord.Location = new System.Drawing.Point(125, 31);
            this.chkShowRepeatedRecord.Name = "chkShowRepeatedRecord";
            this.chkShowRepeatedRecord.Size = new System.Drawing.Size(236, 19);
            this.chkShowRepeatedRecord.TabIndex = 0;
            this.chkShowRepeatedRecord.Text = "رکورد هاي تکراري نمايش داده شوند";
            this.chkShowRepeatedRecord.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.numPercent);
            this.groupBox2.Controls.Add(this.numCount);
            this.groupBox2.Controls.Add(this.rdoPercent);
            this.groupBox2.Controls.Add(this.rdoCount);
            this.groupBox2.Controls.Add(this.rdoAll);
            this.groupBox2.Location = new System.Drawing.Point(45, 74);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(316, 120);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "تعداد رکوردهاي قابل نمايش";
            // 
            // rdoAll
            // 
            this.rdoAll.Location = new System.Drawing.Point(205, 29);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Size = new System.Drawing.Size(95, 20);
            this.rdoAll.TabIndex = 0;
            this.rdoAll.TabStop = true;
            this.rdoAll.Text = "همه رکورد ها";
            this.rdoAll.UseVisualStyleBackColor = true;
            // 
            // rdoCount
            // 
            this.rdoCount.Location = new System.Drawing.Point(232, 55);
            this.rdoCount.Name = "rdoCount";
            this.rdoCount.Size = new System.Drawing.Size(68, 20);
            this.rdoCount.TabIndex = 1;
            this.rdoCount.TabStop = true;
            this.rdoCount.Text = "به تعداد";
            this.rdoCount.UseVisualStyleBackColor = true;
            this.rdoCount.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // rdoPercent
            // 
            this.rdoPercent.Location = new System.Drawing.Point(232, 83);
            this.rdoPercent.Name = "rdoPercent";
            this.rdoPercent.Size = new System.Drawing.Size(68, 20);
            this.rdoPercent.TabIndex = 2;
            this.rdoPercent.TabStop = true;
            this.rdoPercent.Text = "فقط";
            this.rdoPercent.UseVisualStyleBackColor = true;
            // 
            // numCount
            // 
            this.numCount.BackColor = System.Drawing.Color.White;
            this.numCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numCount.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.numCount.Location = new System.Drawing.Point(142, 55);
            this.numCount.MaxLength = 32767;
            this.numCount.Name = "numCount";
            this.numCount.ReadOnly = false;
            this.numCount.ShowZeroValue = true;
            this.numCount.Size = new System.Drawing.Size(79, 22);
            this.numCount.TabIndex = 3;
            this.numCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.numCount.UseAsCurrency = false;
            this.numCount.Value = ((long)(100));
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(52, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "از ابتداي ليست";
            // 
            // numPercent
            // 
            this.numPercent.BackColor = System.Drawing.SystemColors.Window;
            this.numPercent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numPercent.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.numPercent.Location = new System.Drawing.Point(142, 83);
            this.numPercent.MaxLength = 32767;
            this.numPercent.Name = "numPercent";
            this.numPercent.ReadOnly = false;
            this.numPercent.ShowZeroValue = true;
            this.numPercent.Size = new System.Drawing.Size(79, 22);
            this.numPercent.TabIndex = 4;
            this.numPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.numPercent.UseAsCurrency = false;
            this.numPercent.Value = ((long)(100));
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "درصد از ابتداي ليست";
            // 
            // chkUnChangeAbleReaport
            // 
            this.chkUnChangeAbleReaport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkUnChangeAbleReaport.Enabled = false;
            this.chkUnChangeAbleReaport.Location = new System.Drawing.Point(125, 225);
            this.chkUnChangeAbleReaport.Name = "chkUnChangeAbleReaport";
            this.chkUnChangeAbleReaport.Size = new System.Drawing.Size(236, 19);
            this.chkUnChangeAbleReaport.TabIndex = 2;
            this.chkUnChangeAbleReaport.Text = "گزارش قابل تغيير نباشد";
            this.chkUnChangeAbleReaport.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Image = global::ReaportGenerator.Properties.Resources.Accept_16;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(92, 325);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(65, 25);
            this.button1.TabIndex = 4;
            this.button1.Text = "ثبت";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // frmReaportSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(403, 358);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(419, 374);
            this.Name = "frmReaportSetting";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmReaportSetting_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
