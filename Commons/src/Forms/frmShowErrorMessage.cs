/*
 * Loads one ErrorMessage into read-only boxes and lets the user send it. The constructor builds
 * the controls before LoadData fills them, and keeps the report in em for the send handler.
 * btnSend_Click checks the optional address, writes it to the report and to
 * Functions.CostumerEmail, saves, sends, and then refreshes the status label. btnClose is also the
 * CancelButton, so Escape closes the form too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Shows one error report read-only, with a button that sends it to the company through
    /// ErrorMessage.SendMessage and a close button.
    /// </summary>
    public class frmShowErrorMessage : Form
    {
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox txtMessage;
        private TextBox txtDescribtion;
        private TextBox txtFileName;
        private TextBox txtFunction;
        private TextBox txtDate;
        private TextBox txtStack;
        private TextBox txtEmail;
        private Label lblSended;
        private Button btnSend;
        private Button btnClose;

        /// <summary>
        /// Set once by the constructor and read by every handler. When it is null, LoadData
        /// disables btnSend, so the button cannot start a send without a report.
        /// </summary>
        ErrorMessage em = null;

        private IContainer components = null;

        public frmShowErrorMessage(ErrorMessage em)
        {
            InitializeComponent();
            this.em = em;
            LoadData();
        }

        void LoadData()
        {
            // A report that could not be loaded is shown empty and cannot be sent.
            if (em == null)
            {
                btnSend.Enabled = false;
                return;
            }
            txtMessage.Text = em.Message;
            txtDescribtion.Text = em.Describtion;
            txtFileName.Text = em.FileName;
            txtFunction.Text = em.Function;
            // HappenTime is cast to int before formatting, and the date and time are joined with
            // three spaces.
            txtDate.Text = DateTimeManager.ChangeDate(em.HappenDate) + "   " + DateTimeManager.ChangeTime((int)em.HappenTime);
            txtStack.Text = em.Stack;
            txtEmail.Text = em.CostumerEmail;
            ShowSendState();
            // Focus starts on the close button, so pressing Enter closes the form instead of
            // sending.
            this.ActiveControl = btnClose;
        }

        void ShowSendState()
        {
            // The label is picked from the report's SendToCompany flag. It is called after loading
            // and again after each send attempt, so it shows any change the send made to the flag.
            lblSended.Text = em.SendToCompany ? "اين خطا به شرکت ارسال شده است" : "اين خطا هنوز به شرکت ارسال نشده است";
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // An empty address is allowed; a non-empty one must be valid before anything is sent.
            if (!txtEmail.Text.Trim().Equals(""))
            {
                if (!Functions.IsValidEmail(txtEmail.Text.Trim()))
                {
                    string str = "آدرس ايميل نامعتبر است\n";
                    str = str + "آدرس ایميل را مانند مثالهاي زير وارد نمائيد\n";
                    str = str + "name1234@mail.example\n";
                    str = str + "company@mail.example\n";
                    txtEmail.Focus();
                    FarsiMSG.Show(str);
                    return;
                }
            }

            bool sent = false;
            try
            {
                em.CostumerEmail = txtEmail.Text.Trim();
                // The same trimmed address goes both to this report and to the shared
                // Functions.CostumerEmail.
                Functions.CostumerEmail = txtEmail.Text.Trim();
                // Saved with the address first, so the file keeps it even if sending fails.
                em.SaveMessage(false);
                sent = em.SendMessage();
            }
            catch
            {
                // An exception from either saving or sending is reported with the same failure
                // message as an unsuccessful send.
                sent = false;
            }

            if (sent)
            {
                FarsiMSG.Show("با موفقيت ارسال گرديد\nبا تشکر");
            }
            else
            {
                FarsiMSG.Show("عدم موفقيت در ارسال فايل");
            }
            // The label is refreshed after both outcomes.
            ShowSendState();
        }

        private void btnClose_Click(object sender, EventArgs e)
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
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.txtMessage = new TextBox();
            this.label2 = new Label();
            this.txtDescribtion = new TextBox();
            this.label3 = new Label();
            this.txtFileName = new TextBox();
            this.label4 = new Label();
            this.txtFunction = new TextBox();
            this.label5 = new Label();
            this.txtDate = new TextBox();
            this.label6 = new Label();
            this.txtStack = new TextBox();
            this.lblSended = new Label();
            this.groupBox2 = new GroupBox();
            this.label7 = new Label();
            this.txtEmail = new TextBox();
            this.btnSend = new Button();
            this.btnClose = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtMessage);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtDescribtion);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtFileName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtFunction);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtDate);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtStack);
            this.groupBox1.Controls.Add(this.lblSended);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(576, 330);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "مشخصات خطا";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.Location = new Point(468, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(100, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "پيام : ";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMessage.BackColor = Color.White;
            this.txtMessage.Location = new Point(8, 24);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = ScrollBars.Vertical;
            this.txtMessage.Size = new Size(454, 50);
            this.txtMessage.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.Location = new Point(468, 80);
            this.label2.Name = "label2";
            this.label2.Size = new Size(100, 22);
            this.label2.TabIndex = 2;
            this.label2.Text = "شرح : ";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtDescribtion
            // 
            this.txtDescribtion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescribtion.BackColor = Color.White;
            this.txtDescribtion.Location = new Point(8, 80);
            this.txtDescribtion.Name = "txtDescribtion";
            this.txtDescribtion.ReadOnly = true;
            this.txtDescribtion.Size = new Size(454, 22);
            this.txtDescribtion.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label3.Location = new Point(468, 108);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 22);
            this.label3.TabIndex = 4;
            this.label3.Text = "نام فايل : ";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFileName.BackColor = Color.White;
            this.txtFileName.Location = new Point(8, 108);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.RightToLeft = RightToLeft.No;
            this.txtFileName.Size = new Size(454, 22);
            this.txtFileName.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label4.Location = new Point(468, 136);
            this.label4.Name = "label4";
            this.label4.Size = new Size(100, 22);
            this.label4.TabIndex = 6;
            this.label4.Text = "نام تابع : ";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtFunction
            // 
            this.txtFunction.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFunction.BackColor = Color.White;
            this.txtFunction.Location = new Point(8, 136);
            this.txtFunction.Name = "txtFunction";
            this.txtFunction.ReadOnly = true;
            this.txtFunction.RightToLeft = RightToLeft.No;
            this.txtFunction.Size = new Size(454, 22);
            this.txtFunction.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label5.Location = new Point(468, 164);
            this.label5.Name = "label5";
            this.label5.Size = new Size(100, 22);
            this.label5.TabIndex = 8;
            this.label5.Text = "تاريخ و زمان : ";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtDate
            // 
            this.txtDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtDate.BackColor = Color.White;
            this.txtDate.Location = new Point(262, 164);
            this.txtDate.Name = "txtDate";
            this.txtDate.ReadOnly = true;
            this.txtDate.RightToLeft = RightToLeft.No;
            this.txtDate.Size = new Size(200, 22);
            this.txtDate.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label6.Location = new Point(468, 192);
            this.label6.Name = "label6";
            this.label6.Size = new Size(100, 22);
            this.label6.TabIndex = 10;
            this.label6.Text = "جزئيات فني : ";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtStack
            // 
            this.txtStack.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtStack.BackColor = Color.White;
            this.txtStack.Location = new Point(8, 192);
            this.txtStack.Multiline = true;
            this.txtStack.Name = "txtStack";
            this.txtStack.ReadOnly = true;
            this.txtStack.RightToLeft = RightToLeft.No;
            this.txtStack.ScrollBars = ScrollBars.Both;
            this.txtStack.Size = new Size(454, 104);
            this.txtStack.TabIndex = 11;
            this.txtStack.WordWrap = false;
            // 
            // lblSended
            // 
            this.lblSended.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSended.ForeColor = Color.DarkRed;
            this.lblSended.Location = new Point(8, 300);
            this.lblSended.Name = "lblSended";
            this.lblSended.Size = new Size(560, 22);
            this.lblSended.TabIndex = 12;
            this.lblSended.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.txtEmail);
            this.groupBox2.Location = new Point(12, 348);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(576, 54);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label7.Location = new Point(424, 20);
            this.label7.Name = "label7";
            this.label7.Size = new Size(144, 22);
            this.label7.TabIndex = 0;
            this.label7.Text = "آدرس ایميل مشتری : ";
            this.label7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtEmail
            // 
            this.txtEmail.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtEmail.Location = new Point(182, 20);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.RightToLeft = RightToLeft.No;
            this.txtEmail.Size = new Size(236, 22);
            this.txtEmail.TabIndex = 1;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSend.Location = new Point(412, 410);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(176, 28);
            this.btnSend.TabIndex = 2;
            this.btnSend.Text = "ارسال خطا به شرکت";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new Point(326, 410);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "بستن";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmShowErrorMessage
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Pink;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(600, 448);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnClose);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.KeyPreview = true;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(520, 420);
            this.Name = "frmShowErrorMessage";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "خطا در اجراي برنامه";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
