/*
 * Builds a note, sizes it, places it in screen coordinates beside a control, and arms the timer.
 * It then blocks in ShowDialog until one of the four handlers calls Close, and disposes the form
 * afterwards. The timer is created inside the components container, so Dispose releases it with
 * the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Small borderless note shown next to a control. It is modal, so a caller that hides itself
    /// on Deactivate can switch that off around the call. A click, a key or losing focus closes
    /// it; with AutoClose it also closes itself after two seconds.
    /// </summary>
    public class frmShowShortMessage : Form
    {
        private Label label1;
        private Timer timer1;

        private IContainer components = null;

        public frmShowShortMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows text under the control (or above it when there is no room below), right edges
        /// aligned, and returns when the note closes.
        /// </summary>
        public static void ShowMessage(ShortMessageFormSize size, Control control, string text, bool AutoClose)
        {
            frmShowShortMessage frm = new frmShowShortMessage();
            frm.label1.Text = text;
            if (size == ShortMessageFormSize.Large)
            {
                // There are two preset sizes. Any value other than Large gets the designer's 200
                // by 46.
                frm.ClientSize = new Size(320, 90);
            }
            else
            {
                frm.ClientSize = new Size(200, 46);
            }

            if (control != null && control.Parent != null)
            {
                // control.Location is relative to its parent, so the parent converts it to screen
                // coordinates.
                Point p = control.Parent.PointToScreen(control.Location);
                Rectangle scr = Screen.FromControl(control).WorkingArea;
                // Example: with p at (500,300), a 150x22 control and a 200x46 note, left =
                // 500+150-200 = 450 and top = 300+22+2 = 324. If 324+46 passes the working area's
                // bottom, top becomes 300-46-2 = 252.
                int left = p.X + control.Width - frm.Width;
                int top = p.Y + control.Height + 2;
                if (top + frm.Height > scr.Bottom) top = p.Y - frm.Height - 2;
                // The note is kept inside the working area horizontally only. If it is wider than
                // the area, the second check wins and the note's right edge sits on the screen's
                // right edge.
                if (left < scr.Left) left = scr.Left;
                if (left + frm.Width > scr.Right) left = scr.Right - frm.Width;
                frm.StartPosition = FormStartPosition.Manual;
                frm.Location = new Point(left, top);
            }
            else
            {
                frm.StartPosition = FormStartPosition.CenterScreen;
            }

            frm.timer1.Enabled = AutoClose;
            frm.ShowDialog();
            // A form shown with ShowDialog is not disposed by Close, so it is disposed here.
            frm.Dispose();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so it cannot tick again while the form closes.
            timer1.Enabled = false;
            Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmShowShortMessage_KeyDown(object sender, KeyEventArgs e)
        {
            Close();
        }

        private void frmShowShortMessage_Deactivate(object sender, EventArgs e)
        {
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
            this.components = new Container();
            this.label1 = new Label();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(4);
            this.label1.Size = new Size(200, 46);
            this.label1.TabIndex = 0;
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.Click += new EventHandler(this.label1_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // frmShowShortMessage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(255, 255, 192);
            this.ClientSize = new Size(200, 46);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmShowShortMessage";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.Deactivate += new EventHandler(this.frmShowShortMessage_Deactivate);
            this.KeyDown += new KeyEventHandler(this.frmShowShortMessage_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
