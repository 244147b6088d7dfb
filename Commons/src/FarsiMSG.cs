/*
 * Shows a modal right-to-left Persian message dialog and maps its answer to a DialogResult. Show
 * builds an frmFarsiMSG, which hides the buttons that do not apply, picks the accept, cancel and
 * focused buttons, and sizes itself to the text before ShowDialog runs. Show then disposes the
 * dialog and folds every other result into No or OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons
{
    /// <summary>
    /// Right-to-left Persian message box. Show(text) has only the OK button; the four-argument
    /// form can ask Yes/No with either button as the default.
    /// </summary>
    public static class FarsiMSG
    {
        public static DialogResult Show(string text)
        {
            // The caption is empty, so the dialog keeps its default title; the YES default has no
            // effect because only OK is shown.
            return Show(text, "", FarsiMSGBtn.OK, FarsiMSGDefaultBtn.YES);
        }

        /// <summary>
        /// With YES_NO the answer is Yes or No only; Escape and the close box both count as No.
        /// With OK the answer is always OK.
        /// </summary>
        public static DialogResult Show(string text, string caption, FarsiMSGBtn btn, FarsiMSGDefaultBtn def)
        {
            frmFarsiMSG frm = new frmFarsiMSG(text, caption, btn, def);
            DialogResult res = frm.ShowDialog();
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed here once the result has been read.
            frm.Dispose();
            if (btn == FarsiMSGBtn.YES_NO)
            {
                if (res == DialogResult.Yes) return DialogResult.Yes;
                return DialogResult.No;
            }
            return DialogResult.OK;
        }
    }

    /// <summary>
    /// The dialog behind FarsiMSG. The label and the form grow with the text, between a minimum
    /// and a maximum width; the buttons stay centred at the bottom.
    /// </summary>
    internal class frmFarsiMSG : Form
    {
        private Label lblText;
        private Button btnOK;
        private Button btnYes;
        private Button btnNo;
        private Panel panel1;

        private IContainer components = null;

        public frmFarsiMSG(string text, string caption, FarsiMSGBtn btn, FarsiMSGDefaultBtn def)
        {
            InitializeComponent();
            // A null or empty caption keeps the default title.
            this.Text = (caption == null || caption.Equals("")) ? "پيام" : caption;
            lblText.Text = text ?? "";

            if (btn == FarsiMSGBtn.YES_NO)
            {
                btnOK.Visible = false;
                // With Yes/No, Escape presses No, so cancelling gives the same answer as No.
                this.CancelButton = btnNo;
                if (def == FarsiMSGDefaultBtn.NO)
                {
                    this.AcceptButton = btnNo;
                    this.ActiveControl = btnNo;
                }
                else
                {
                    this.AcceptButton = btnYes;
                    this.ActiveControl = btnYes;
                }
            }
            else
            {
                btnYes.Visible = false;
                btnNo.Visible = false;
                this.AcceptButton = btnOK;
                // With OK only, Enter and Escape both press OK.
                this.CancelButton = btnOK;
                this.ActiveControl = btnOK;
            }
            SetSizes();
        }

        /// <summary>
        /// Measures the text wrapped at 460 pixels and sizes the label and the form to it.
        /// </summary>
        void SetSizes()
        {
            Size s = TextRenderer.MeasureText(lblText.Text, lblText.Font, new Size(460, 0),
                TextFormatFlags.WordBreak | TextFormatFlags.RightToLeft);
            // The width is the measured text plus 30, but at least 260. A 100-pixel line gives
            // 260, and text wrapped at 460 gives 490. The height adds 10 to the text and is at
            // least 40.
            int w = Math.Max(260, s.Width + 30);
            int h = Math.Max(40, s.Height + 10);
            // The client height is the label's 12-pixel top margin, its height, 12 more below it,
            // and the docked button panel.
            this.ClientSize = new Size(w, h + 24 + panel1.Height);
            lblText.SetBounds(12, 12, w - 24, h);

            // Centres the buttons vertically in the panel; with the designer sizes, (44 - 28) / 2
            // gives 8.
            int y = (panel1.Height - btnOK.Height) / 2;
            btnOK.Location = new Point((w - btnOK.Width) / 2, y);
            // Yes starts 4 pixels right of the middle and No ends 4 pixels left of it, leaving an
            // 8-pixel gap at the centre.
            btnYes.Location = new Point(w / 2 + 4, y);
            btnNo.Location = new Point(w / 2 - 4 - btnNo.Width, y);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            Close();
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
            this.lblText = new Label();
            this.panel1 = new Panel();
            this.btnOK = new Button();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.BackColor = Color.Transparent;
            this.lblText.Location = new Point(12, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(236, 40);
            this.lblText.TabIndex = 0;
            this.lblText.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.LightSteelBlue;
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnYes);
            this.panel1.Controls.Add(this.btnNo);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(260, 44);
            this.panel1.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(90, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(79, 28);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "تائيد";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnYes
            // 
            this.btnYes.Location = new Point(134, 8);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(79, 28);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "بله";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.Location = new Point(47, 8);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(79, 28);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "خير";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // 
            // frmFarsiMSG
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(260, 108);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFarsiMSG";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = "پيام";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
