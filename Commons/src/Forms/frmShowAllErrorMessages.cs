/*
 * Lists the saved error reports, which are the *.info files in the ErrorsMessage folder under the
 * configured install path, in a read-only grid. From the grid the user can view, send or delete
 * each report, or send every listed report at once. LoadData rebuilds the grid from disk, and the
 * two radio buttons choose between showing all reports or only unsent ones. Each row keeps its
 * file path in a hidden column. The handlers use that path to reload the report from disk, write
 * the entered customer email into it, save it, and then send it.
 */
namespace Commons.Forms
{
    using Commons;
    using Commons.Properties;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class frmShowAllErrorMessages : Form
    {
        private Button button1;
        private DataGridViewImageColumn btnDelete;
        private DataGridViewImageColumn btnSend;
        private DataGridViewImageColumn btnView;
        private IContainer components = null;
        private DataGridViewTextBoxColumn Describtion;
        /// <summary>
        /// Rows are added only by LoadData, because user add and delete are turned off; the click
        /// handler removes rows itself.
        /// </summary>
        private DataGridView dgv1;
        /// <summary>
        /// Hidden column that holds the full path of the report file behind each row; the click
        /// handlers and bulk send use it as the row's key.
        /// </summary>
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn HappenDate;
        private DataGridViewTextBoxColumn HappenTime;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private DataGridViewImageColumn dataGridViewImageColumn3;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ImageList imageList1;
        private Label label1;
        private Label label2;
        private TextBox txtEmail;
        private DataGridViewTextBoxColumn Message;
        private Button button2;
        private RadioButton rdoAll;
        private RadioButton rdoNotSend;
        /// <summary>
        /// Holds the sent-status text for display only; LoadData refills it from each file's
        /// SendToCompany flag.
        /// </summary>
        private DataGridViewTextBoxColumn Sended;

        public frmShowAllErrorMessages()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, because LoadData reads rdoNotSend.Checked and
            // the grid columns by name.
            this.LoadData();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // With the default unsent-only filter, an empty grid can also mean that every report
            // was already sent.
            if (this.dgv1.Rows.Count == 0)
            {
                FarsiMSG.Show("خطائي در ليست وجود ندارد");
            }
            else if (!InternetConnection.IsConnectedToInternet())
            {
                FarsiMSG.Show("ارتباط با اینترنت برقرار نیست");
            }
            else
            {
                string str2;
                // A blank email is accepted and sent as an empty string; only non-blank input is
                // checked for format.
                if (!this.txtEmail.Text.Trim().Equals(""))
                {
                    if (!Functions.IsValidEmail(this.txtEmail.Text.Trim()))
                    {
                        str2 = "آدرس ايميل نامعتبر است\n";
                        str2 = str2 + "آدرس ایميل را مانند مثالهاي زير وارد نمائيد\n";
                        str2 = str2 + "name1234@mail.example\n";
                        str2 = str2 + "company@mail.example\n";
                        this.txtEmail.Focus();
                        FarsiMSG.Show(str2);
                        return;
                    }
                }
                // Counts only reports whose SendMessage returned true.
                int num = 0;
                foreach (DataGridViewRow c in (IEnumerable) this.dgv1.Rows)
                {
                    string fileName = c.Cells[this.FileName.Name].Value.ToString();
                    ErrorMessage msg = ErrorMessage.LoadErrorMessage(fileName);
                    msg.CostumerEmail = this.txtEmail.Text.Trim();
                    Functions.CostumerEmail = this.txtEmail.Text.Trim();
                    // The report is saved with the customer email before sending, so the file on
                    // disk keeps the email even if the send fails.
                    msg.SaveMessage(false);
                    if (msg.SendMessage())
                    {
                        num++;
                    }
                }
                str2 = "تعداد خطاهاي ارسال شده : " + num.ToString();
                // Unsent is the row count minus the successes; for example, 5 rows with 3 sent
                // shows 3 and 2.
                str2 = str2 + "\n\nتعداد خطاهاي ارسال نشده : " + Convert.ToString((this.dgv1.Rows.Count - num));
                FarsiMSG.Show(str2);
                // Reloading under the unsent-only filter drops the rows that were just sent; with
                // no successes the grid is left as it is.
                if (num > 0)
                {
                    this.LoadData();
                }
            }
        }

        private void dgv1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the column header row and is ignored.
            if (e.RowIndex >= 0)
            {
                string fileName = this.dgv1.Rows[e.RowIndex].Cells[this.FileName.Name].Value.ToString();
                ErrorMessage msg = ErrorMessage.LoadErrorMessage(fileName);
                if (e.ColumnIndex == this.btnView.Index)
                {
                    new frmShowErrorMessage(msg).ShowDialog();
                    // The report is reloaded after the dialog closes because the dialog may have
                    // sent it; this only ever marks the row as sent and never clears the mark.
                    msg = ErrorMessage.LoadErrorMessage(fileName);
                    if (msg.SendToCompany)
                    {
                        this.dgv1.Rows[e.RowIndex].Cells[this.Sended.Name].Value = "بله";
                    }
                }
                else if (e.ColumnIndex == this.btnSend.Index)
                {
                    if (!InternetConnection.IsConnectedToInternet())
                    {
                        FarsiMSG.Show("ارتباط با اینترنت برقرار نیست");
                    }
                    else
                    {
                        if (!this.txtEmail.Text.Trim().Equals(""))
                        {
                            if (!Functions.IsValidEmail(this.txtEmail.Text.Trim()))
                            {
                                string str2 = "آدرس ايميل نامعتبر است\n";
                                str2 = (str2 + "آدرس ایميل را مانند مثالهاي زير وارد نمائيد\n") + "name1234@mail.example\n";
                                str2 = str2 + "company@mail.example\n";
                                this.txtEmail.Focus();
                                FarsiMSG.Show(str2);
                                return;
                            }
                        }
                        msg.CostumerEmail = this.txtEmail.Text.Trim();
                        Functions.CostumerEmail = this.txtEmail.Text.Trim();
                        msg.SaveMessage(false);
                        // Only this row's Sended cell is updated; the row stays visible even under
                        // the unsent-only filter until the next LoadData.
                        if (msg.SendMessage())
                        {
                            FarsiMSG.Show("با موفقيت ارسال گرديد\nبا تشکر");
                            this.dgv1.Rows[e.RowIndex].Cells[this.Sended.Name].Value = "بله";
                        }
                        else
                        {
                            FarsiMSG.Show("عدم موفقيت در ارسال فايل");
                            this.dgv1.Rows[e.RowIndex].Cells[this.Sended.Name].Value = "خير";
                        }
                    }
                }
                else if (e.ColumnIndex == this.btnDelete.Index)
                {
                    // Removes the file first and then the row, with no reload; because the grid is
                    // read-only, the row index is still valid here.
                    File.Delete(fileName);
                    this.dgv1.Rows.RemoveAt(e.RowIndex);
                }
            }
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
        /// The order of the AddRange array sets each column's Index, which the click handler
        /// compares with e.ColumnIndex. The radio buttons' CheckedChanged handlers are wired here,
        /// and rdoNotSend starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmShowAllErrorMessages));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgv1 = new System.Windows.Forms.DataGridView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.button2 = new System.Windows.Forms.Button();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.rdoNotSend = new System.Windows.Forms.RadioButton();
            this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnView = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnSend = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnDelete = new System.Windows.Forms.DataGridViewImageColumn();
            this.HappenDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HappenTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sended = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Describtion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Message = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).BeginInit();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer) resources.GetObject("imageList1.ImageStream");
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 4; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the images are blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Delete, Cancel.png");
            this.imageList1.Images.SetKeyName(1, "OK.png");
            this.imageList1.Images.SetKeyName(2, "Files-icon.png");
            this.imageList1.Images.SetKeyName(3, "App-internet-connection-tools-icon.png");
            this.groupBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.rdoNotSend);
            this.groupBox1.Controls.Add(this.rdoAll);
            this.groupBox1.Controls.Add(this.dgv1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(0x2d3, 0x159);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ليست خطاهاي ثبت شده";
            this.dgv1.AllowUserToAddRows = false;
            this.dgv1.AllowUserToDeleteRows = false;
            this.dgv1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.dgv1.BackgroundColor = System.Drawing.Color.White;
            this.dgv1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewColumn[] dataGridViewColumns = new DataGridViewColumn[] { this.FileName, this.btnView, this.btnSend, this.btnDelete, this.HappenDate, this.HappenTime, this.Sended, this.Describtion, this.Message };
            this.dgv1.Columns.AddRange(dataGridViewColumns);
            this.dgv1.Location = new System.Drawing.Point(6, 0x43);
            this.dgv1.Name = "dgv1";
            this.dgv1.ReadOnly = true;
            this.dgv1.RowHeadersVisible = false;
            this.dgv1.Size = new System.Drawing.Size(0x2c3, 0x110);
            this.dgv1.TabIndex = 0;
            this.dgv1.CellContentClick += new DataGridViewCellEventHandler(this.dgv1_CellContentClick);
            this.groupBox2.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtEmail);
            this.groupBox2.Location = new System.Drawing.Point(12, 0x16b);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(0x2d3, 0x54);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.Location = new System.Drawing.Point(0x13e, 0x13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0xf4, 0x16);
            this.label2.TabIndex = 0x13;
            this.label2.Text = "لطفا آدرس ايميل خود را وارد نمائيد";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.Location = new System.Drawing.Point(0x235, 0x2c);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x90, 0x16);
            this.label1.TabIndex = 13;
            this.label1.Text = "آدرس ایميل مشتری : ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtEmail.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtEmail.Location = new System.Drawing.Point(0x13e, 0x2c);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.RightToLeft = RightToLeft.No;
            this.txtEmail.Size = new System.Drawing.Size(0xf1, 0x16);
            this.txtEmail.TabIndex = 0;
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.ImageIndex = 0;
            this.button1.ImageList = this.imageList1;
            this.button1.Location = new System.Drawing.Point(0x1c9, 0x1c5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(0x4a, 0x1c);
            this.button1.TabIndex = 1;
            this.button1.Text = "بستن";
            this.button1.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Image = Resources.jostojoie_check2;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = DataGridViewTriState.False;
            this.dataGridViewImageColumn1.Width = 20;
            this.dataGridViewImageColumn2.HeaderText = "";
            this.dataGridViewImageColumn2.Image = Resources.upRed;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Resizable = DataGridViewTriState.False;
            this.dataGridViewImageColumn2.Width = 20;
            this.dataGridViewImageColumn3.HeaderText = "";
            this.dataGridViewImageColumn3.Image = Resources.Delete_Cancel_16;
            this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
            this.dataGridViewImageColumn3.ReadOnly = true;
            this.dataGridViewImageColumn3.Resizable = DataGridViewTriState.False;
            this.dataGridViewImageColumn3.Width = 20;
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.ImageKey = "OK.png";
            this.button2.ImageList = this.imageList1;
            this.button2.Location = new System.Drawing.Point(0x219, 0x1c5);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(0xbc, 0x1c);
            this.button2.TabIndex = 0;
            this.button2.Text = "ارسال همه خطاها به شرکت";
            this.button2.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.rdoAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoAll.Location = new System.Drawing.Point(0x20d, 0x1e);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Size = new System.Drawing.Size(0xbb, 20);
            this.rdoAll.TabIndex = 1;
            this.rdoAll.Text = "کل خطاها نمايش داده شوند";
            this.rdoAll.UseVisualStyleBackColor = true;
            this.rdoAll.CheckedChanged += new EventHandler(this.rdoAll_CheckedChanged);
            this.rdoNotSend.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoNotSend.Checked = true;
            this.rdoNotSend.Location = new System.Drawing.Point(0x10e, 0x1e);
            this.rdoNotSend.Name = "rdoNotSend";
            this.rdoNotSend.Size = new System.Drawing.Size(0xf9, 20);
            this.rdoNotSend.TabIndex = 2;
            this.rdoNotSend.TabStop = true;
            this.rdoNotSend.Text = "خطاهاي ارسال نشده، نمايش داده شوند";
            this.rdoNotSend.UseVisualStyleBackColor = true;
            this.rdoNotSend.CheckedChanged += new EventHandler(this.rdoNotSend_CheckedChanged);
            this.FileName.HeaderText = "FileName";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Visible = false;
            this.btnView.HeaderText = "";
            this.btnView.Image = Resources.jostojoie_check2;
            this.btnView.Name = "btnView";
            this.btnView.ReadOnly = true;
            this.btnView.Resizable = DataGridViewTriState.False;
            this.btnView.Width = 20;
            this.btnSend.HeaderText = "";
            this.btnSend.Image = Resources.upRed;
            this.btnSend.Name = "btnSend";
            this.btnSend.ReadOnly = true;
            this.btnSend.Resizable = DataGridViewTriState.False;
            this.btnSend.Width = 20;
            this.btnDelete.HeaderText = "";
            this.btnDelete.Image = Resources.Delete_Cancel_16;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ReadOnly = true;
            this.btnDelete.Resizable = DataGridViewTriState.False;
            this.btnDelete.Width = 20;
            this.HappenDate.HeaderText = "تاريخ";
            this.HappenDate.Name = "HappenDate";
            this.HappenDate.ReadOnly = true;
            this.HappenDate.Resizable = DataGridViewTriState.False;
            this.HappenTime.HeaderText = "زمان";
            this.HappenTime.Name = "HappenTime";
            this.HappenTime.ReadOnly = true;
            this.HappenTime.Resizable = DataGridViewTriState.False;
            this.Sended.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Sended.HeaderText = "ارسال شده";
            this.Sended.Name = "Sended";
            this.Sended.ReadOnly = true;
            this.Sended.Width = 0x5c;
            this.Describtion.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Describtion.HeaderText = "شرح";
            this.Describtion.Name = "Describtion";
            this.Describtion.ReadOnly = true;
            this.Describtion.Width = 0x38;
            this.Message.HeaderText = "پيام";
            this.Message.Name = "Message";
            this.Message.ReadOnly = true;
            this.Message.Width = 300;
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Pink;
            base.CancelButton = this.button1;
            base.ClientSize = new System.Drawing.Size(0x2eb, 0x1eb);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.button2);
            base.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0xb2);
            base.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            base.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(0x257, 0x1b3);
            base.Name = "frmShowAllErrorMessages";
            this.RightToLeft = RightToLeft.Yes;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "خطاهاي ثبت شده";
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Clears the grid and refills it from every *.info file in the top level of the folder,
        /// creating the folder first if it is missing.
        /// </summary>
        private void LoadData()
        {
            this.dgv1.Rows.Clear();
            string installPath = Commons.Properties.Settings.Default.InstallPath;
            installPath = installPath + @"\ErrorsMessage";
            if (!Directory.Exists(installPath))
            {
                Directory.CreateDirectory(installPath);
            }
            string[] files = Directory.GetFiles(installPath, "*.info");
            if (files != null)
            {
                if (files.Length != 0)
                {
                    // The progress window advances once per file, including files that fail to
                    // load or are filtered out, and is closed after the loop.
                    frmProgress frm = frmProgress.ShowProgress(files.Length, "در حال نمايش ليست خطاها...");
                    foreach (string str2 in files)
                    {
                        frm.Increase();
                        // A file that throws while loading or filling its row is skipped, and the
                        // next file is processed.
                        try
                        {
                            ErrorMessage message = ErrorMessage.LoadErrorMessage(str2);
                            // A row is added when the report is unsent or the unsent-only filter
                            // is off; for example, a sent report appears only while rdoAll is
                            // checked.
                            if (!message.SendToCompany || !this.rdoNotSend.Checked)
                            {
                                this.dgv1.Rows.Add();
                                // Rows.Add() appends at the end, so the new row is the last one.
                                DataGridViewRow row = this.dgv1.Rows[this.dgv1.Rows.Count - 1];
                                row.Cells[this.HappenDate.Name].Value = DateTimeManager.ChangeDate(message.HappenDate);
                                row.Cells[this.HappenTime.Name].Value = DateTimeManager.ChangeTime((int) message.HappenTime);
                                row.Cells[this.Describtion.Name].Value = message.Describtion;
                                row.Cells[this.Message.Name].Value = message.Message;
                                row.Cells[this.Sended.Name].Value = message.SendToCompany ? "بله" : "خیر";
                                row.Cells[this.btnView.Name].ToolTipText = "مشاهده خطا";
                                row.Cells[this.btnSend.Name].ToolTipText = "ارسال خطا به شرکت";
                                row.Cells[this.btnDelete.Name].ToolTipText = "حذف خطا";
                                // The path stored here is what the view, send and delete actions
                                // use later.
                                row.Cells[this.FileName.Name].Value = str2;
                            }
                        }
                        catch
                        {
                        }
                    }
                    frm.Close();
                }
            }
        }

        /// <summary>
        /// Switching the radio buttons raises CheckedChanged on both of them; each handler reloads
        /// only when its own button becomes checked, so every switch causes exactly one reload.
        /// </summary>
        private void rdoAll_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoAll.Checked)
            {
                this.LoadData();
            }
        }

        private void rdoNotSend_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoNotSend.Checked)
            {
                this.LoadData();
            }
        }
    }
}
