/*
 * Base form for the connection-setup wizard pages. Its InitializeComponent lays out the shared
 * buttons and header labels, then calls the virtual InitializePageComponent so a derived page can
 * add its own controls to groupBox1. Derived pages override IsDataEntryValid, IsReadyForNext and
 * OpenConnection. FormResult goes back to Cancel whenever the form is activated and is set to
 * Next, OK or Back only by the navigation buttons, so any other close counts as Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Commons.Forms
{
    /// <summary>
    /// Common part of the wizard pages: the header texts, the group box holding the page's own
    /// controls, the Back/Next/Cancel buttons and the confirm on cancel. The outcome is left in
    /// FormResult. On the last page of a path the Next button reads "تائيد" and closes with OK;
    /// on the other pages it closes with Next.
    /// </summary>
    public class frmCnnSet_Page : Form
    {
        protected GroupBox groupBox1;
        public Button btnCancel;
        public Button btnNext;
        public Button btnPrevious;
        public Label label1;
        public Label label6;

        public FormResultTypes FormResult = FormResultTypes.Cancel;
        protected bool IsNew = true;
        protected bool IsLastPage = false;

        // Texts of the connection test; the SQL Server page replaces them with texts about the
        // server.
        protected string TestConnectionText = "بررسی اتصال به دیتابيس...";
        protected string TestConnectionError = "خطا در برقراری ارتباط با دیتابیس";

        private IContainer components = null;

        public frmCnnSet_Page(bool IsNew, bool IsLastPage)
        {
            // IsLastPage is set before InitializeComponent, which reads it for the Next caption
            // and calls the derived InitializePageComponent. IsNew is set afterwards, so code run
            // from InitializeComponent still sees its default of true.
            this.IsLastPage = IsLastPage;
            InitializeComponent();
            this.IsNew = IsNew;
        }

        /// <summary>
        /// Creates the page's own controls and adds them to groupBox1, and sets the page's texts.
        /// It runs inside InitializeComponent while the layout is suspended.
        /// </summary>
        protected virtual void InitializePageComponent()
        {
        }

        public virtual bool IsDataEntryValid()
        {
            return true;
        }

        /// <summary>
        /// Checked by the Next button before the page closes; by default the entry is validated.
        /// </summary>
        protected virtual bool IsReadyForNext()
        {
            return IsDataEntryValid();
        }

        /// <summary>
        /// Opens and closes a connection to the chosen database, and throws when it cannot.
        /// </summary>
        protected virtual void OpenConnection()
        {
        }

        protected static void OpenSqlConnection(string ConnectionString)
        {
            // The using block disposes the connection even when Open throws; the exception still
            // reaches the caller, where TestConnection catches it.
            using (SqlConnection cnn = new SqlConnection())
            {
                cnn.ConnectionString = ConnectionString;

                cnn.Open();
                cnn.Close();
            }
        }

        protected bool TestConnection()
        {
            // Validation runs first, so an incomplete entry shows its own message and no
            // connection is attempted.
            if (!IsDataEntryValid()) return false;
            frmProgress frm = frmProgress.ShowProgress(2, TestConnectionText);
            frm.Increase();
            try
            {
                OpenConnection();
                frm.Close();
                return true;

            }
            catch
            {
            }
            // Any exception from OpenConnection, whatever its type, ends here and is reported with
            // the one TestConnectionError text, after the progress window is closed.
            frm.Close();
            FarsiMSG.Show(TestConnectionError);
            return false;

        }

        protected void btnTestConnection_Click(object sender, EventArgs e)
        {
            if (TestConnection()) FarsiMSG.Show("اتصال برقرار است");
        }

        protected bool IsDatabaseFileValid(string FileName)
        {
            // A blank name gets its own message before the file's existence is checked.
            if (FileName.Trim().Equals(""))
            {
                FarsiMSG.Show("فايل بانک اطلاعاتي را انتخاب کنيد");
                return false;
            }
            if (!System.IO.File.Exists(FileName))
            {
                FarsiMSG.Show("فايل بانک اطلاعاتي انتخاب شده وجود ندارد");
                return false;
            }
            return true;
        }

        protected void SelectDatabaseFile(TextBox txtFile, string Filter)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = Filter;
            // If the dialog is cancelled, the text box keeps its earlier value.
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtFile.Text = fd.FileName;
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            FormResult = FormResultTypes.Back;
            Close();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // FormResult is set only after the checks, because their dialogs can reactivate the
            // form and reset the result to Cancel.
            if (!IsReadyForNext()) return;
            if (IsLastPage)
            {
                FormResult = FormResultTypes.OK;
            }
            else
            {
                FormResult = FormResultTypes.Next;
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // FormResult is still Cancel here, so during a new setup the FormClosing handler asks
            // for confirmation.
            Close();
        }

        private void frmCnnSet_Page_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a new setup asks for confirmation; when editing, a Cancel close goes ahead
            // without a question. Answering No, which is the default, sets e.Cancel and keeps the
            // page open.
            if (IsNew && FormResult == FormResultTypes.Cancel)
            {
                if (FarsiMSG.Show("آيا از انجام تنظيمات منصرف شده ايد؟", "", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.NO) == System.Windows.Forms.DialogResult.Yes) return;
                e.Cancel = true;
            }
        }

        private void frmCnnSet_Page_Activated(object sender, EventArgs e)
        {
            // Because every activation resets the result, closing by the title bar or Escape after
            // an earlier choice still counts as Cancel.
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
            if (IsLastPage)
            {
                this.btnNext.Text = "تائيد";
            }
            else
            {
                this.btnNext.Text = "مرحله بعد";
            }
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The page's own controls come first, then the header labels.
            this.InitializePageComponent();
            this.groupBox1.Controls.Add(this.label1);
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
            // frmCnnSet_Page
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
            this.RightToLeft = RightToLeft.Yes;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "راه اندازی نرم افزار و اتصال به بانک اطلاعاتي";
            this.Activated += new EventHandler(this.frmCnnSet_Page_Activated);
            this.FormClosing += new FormClosingEventHandler(this.frmCnnSet_Page_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
