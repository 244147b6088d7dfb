using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Small modeless progress window for long work on the UI thread. ShowProgress shows it on
    /// top and returns it; the caller calls Increase once per step and Close at the end.
    /// </summary>
    public class frmProgress : Form
    {
        public Label label1;
        public ProgressBar progressBar1;

        private IContainer components = null;

        public frmProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows a new progress window with the bar at zero of max and title in its label.
        /// </summary>
        public static frmProgress ShowProgress(int max, string title)
        {
            frmProgress frm = new frmProgress();
            frm.label1.Text = title;
            frm.progressBar1.Minimum = 0;
            frm.progressBar1.Maximum = max > 0 ? max : 1;
            frm.progressBar1.Value = 0;
            frm.TopMost = true;
            frm.Show();
            frm.Refresh();
            return frm;
        }

        /// <summary>
        /// One step forward. Extra calls past the maximum leave the bar full instead of throwing.
        /// The window is repainted at once, because the caller keeps the UI thread busy.
        /// </summary>
        public void Increase()
        {
            if (progressBar1.Value < progressBar1.Maximum)
            {
                progressBar1.Value += 1;
            }
            this.Refresh();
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
            this.label1 = new Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(376, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "لطفا کمي صبر کنيد...";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(12, 38);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(376, 22);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 1;
            // 
            // frmProgress
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightSteelBlue;
            this.ClientSize = new Size(400, 72);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgress";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "لطفا کمي صبر کنيد";
            this.ResumeLayout(false);
        }
    }
}
