using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Commons;
using common;

namespace evlara.forms
{
    /// <summary>
    /// What every step of the voucher wizard shares: the voucher it works on, the header, the
    /// Back/Next/Cancel buttons and what they leave for the wizard (FormResult, nextStepName,
    /// isPreviousStep), and the close box, which ends the wizard. A step places its own controls
    /// between the header and the buttons, checks and fills the voucher in IsDataEntryValid and
    /// FillDoc, and names the step after it in GetNextStepName.
    /// </summary>
    public class frmCreateDocWizard_Step : Form
    {
        public Label lblHeader;
        public Button btnPrevious;
        public Button btnNext;
        public Button btnCancel;

        public FormResultTypes FormResult = FormResultTypes.Cancel;
        public string nextStepName = "";
        private bool _isPreviousStep = false;
        public bool isPreviousStep
        {
            get { return _isPreviousStep; }
            set { _isPreviousStep = value; }
        }

        protected docClass doc;
        protected bool createMode;

        private IContainer components = null;

        /// <summary>
        /// Keeps the voucher; a null one becomes a new voucher of docType.
        /// </summary>
        protected void SetDoc(docClass doc, bool createMode, string docType)
        {
            this.doc = doc;
            if (this.doc == null)
            {
                this.doc = new docClass();
                this.doc.docId = -1;
                this.doc.attachment = "";
                this.doc.DocType = docType;
            }
            this.createMode = createMode;
        }

        public docClass getDoc()
        {
            return doc;
        }

        public virtual bool IsDataEntryValid()
        {
            return true;
        }

        /// <summary>
        /// Writes what the step holds into the voucher; called by Next once the entry is valid.
        /// </summary>
        public virtual void FillDoc()
        {
        }

        /// <summary>
        /// The step after this one, asked once the voucher is filled; "" makes this the last step,
        /// whose Next button finishes.
        /// </summary>
        protected virtual string GetNextStepName()
        {
            return "";
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (!IsDataEntryValid()) return;
            FillDoc();
            isPreviousStep = false;
            nextStepName = GetNextStepName();
            FormResult = nextStepName.Equals("") ? FormResultTypes.OK : FormResultTypes.Next;
            Close();
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            isPreviousStep = true;
            nextStepName = "";
            FormResult = FormResultTypes.Back;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            isPreviousStep = false;
            nextStepName = "";
            FormResult = FormResultTypes.Cancel;
            Close();
        }

        private void frmCreateDocWizard_Step_VisibleChanged(object sender, EventArgs e)
        {
            // Each display starts as cancelled, so closing the window with its close box ends the
            // wizard instead of repeating the last move.
            if (!Visible) return;
            FormResult = FormResultTypes.Cancel;
            nextStepName = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header: a white band across the top with the step's name and what to do in it.
        /// </summary>
        protected void InitializeHeader(string headerText)
        {
            this.lblHeader = new Label();
            this.lblHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblHeader.BackColor = Color.White;
            this.lblHeader.Location = new Point(9, 9);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(502, 46);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = headerText;
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// The buttons at the bottom, from the right: Back, Next (nextText) and Cancel. In the tab
        /// order Next comes first at tabIndex, then Cancel, then Back.
        /// </summary>
        protected void InitializeButtons(int top, int tabIndex, string nextText)
        {
            this.btnPrevious = new Button();
            this.btnNext = new Button();
            this.btnCancel = new Button();
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrevious.Location = new Point(419, top);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(92, 28);
            this.btnPrevious.TabIndex = tabIndex + 2;
            this.btnPrevious.Text = "قبلی";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(321, top);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(92, 28);
            this.btnNext.TabIndex = tabIndex;
            this.btnNext.Text = nextText;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(236, top);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(79, 28);
            this.btnCancel.TabIndex = tabIndex + 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        }

        /// <summary>
        /// The dialog itself, 520 wide: the header, the step's controls in the order given, then
        /// the buttons. Called last in a step's InitializeComponent, before its ResumeLayout.
        /// </summary>
        protected void InitializeForm(string formName, string formText, int clientHeight, params Control[] controls)
        {
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightSteelBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(520, clientHeight);
            // The form font is set before any control is added. FaDate resets its own font whenever
            // its parent's font changes, and under Mono that handler calls itself without end.
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            // The controls are added once the size is set, so the anchored ones keep their place.
            this.Controls.Add(this.lblHeader);
            foreach (Control control in controls)
                this.Controls.Add(control);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPrevious);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = formName;
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = formText;
            this.VisibleChanged += new EventHandler(this.frmCreateDocWizard_Step_VisibleChanged);
        }
    }
}
