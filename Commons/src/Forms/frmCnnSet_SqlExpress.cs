/*
 * Lets the user pick an .mdf file and tests it by attaching it through the Express instance stored
 * in ConnectionSetting.SQLExpressInstance, using Windows authentication. This page chooses only
 * the file; the instance name is not edited here. When an existing setup is being edited, the
 * stored folder and file name are joined into the path box. IsReadyForNext runs the base
 * TestConnection, which ends in OpenConnection and passes getConnectionString to the base helper
 * OpenSqlConnection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Final wizard step for one school on SQL Server Express. It closes with OK only after a test
    /// connection to the chosen .mdf file, attached through the local Express instance, succeeds.
    /// </summary>
    public class frmCnnSet_SqlExpress : frmCnnSet_Page
    {
        private Button btnSelectFile;
        private Button btnTestConnection;

        /// <summary>
        /// Read-only on screen; filled by the file dialog or by LoadData.
        /// </summary>
        public TextBox txtFilePath;

        public frmCnnSet_SqlExpress(bool IsNew)
            : base(IsNew, true)
        {
            LoadData();
        }


        void LoadData()
        {
            // A new setup starts with an empty path.
            if (IsNew) return;
            // If either stored part is empty, the box stays empty rather than showing a lone
            // folder or a bare file name.
            if (ConnectionSetting.SQLExpressPath.Equals("") || ConnectionSetting.SQLExpressDataFileName.Equals("")) return;
            // Example: folder C:\Data and file School.mdf give C:\Data\School.mdf.
            txtFilePath.Text = ConnectionSetting.SQLExpressPath + "\\" + ConnectionSetting.SQLExpressDataFileName;
        }

        public override bool IsDataEntryValid()
        {
            // Only the chosen file is checked, because the instance comes from the settings.
            return IsDatabaseFileValid(txtFilePath.Text);
        }

        protected override bool IsReadyForNext()
        {
            // TestConnection validates first.
            return TestConnection();
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            // Only .mdf files are offered.
            SelectDatabaseFile(txtFilePath, "SQL Server Database File|*.mdf");
        }

        /// <summary>
        /// Same form as ConnectionManager.GetConnectionString builds for SQLExpress.
        /// </summary>
        public string getConnectionString()
        {
            // Example: instance .\SQLEXPRESS with file C:\Data\School.mdf gives "Data
            // Source=.\SQLEXPRESS;AttachDbFilename=C:\Data\School.mdf;...". Pooling=False makes
            // each open a fresh physical connection, and Connect Timeout is 200 seconds.
            return "Data Source=" + ConnectionSetting.SQLExpressInstance + ";AttachDbFilename=" + txtFilePath.Text + ";Integrated Security=True;Pooling=False;Connect Timeout=200;User Instance=True";
        }

        protected override void OpenConnection()
        {
            // Any exception from opening passes to the base TestConnection that called this.
            OpenSqlConnection(getConnectionString());
        }

        /// <summary>
        /// Builds only the file button, the path box and the test button inside the base groupBox1,
        /// then sets the texts of label1 and label6.
        /// </summary>
        protected override void InitializePageComponent()
        {
            this.btnTestConnection = new Button();
            this.btnSelectFile = new Button();
            this.txtFilePath = new TextBox();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnTestConnection);
            this.groupBox1.Controls.Add(this.btnSelectFile);
            this.groupBox1.Controls.Add(this.txtFilePath);
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnTestConnection.Location = new Point(386, 240);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new Size(169, 28);
            this.btnTestConnection.TabIndex = 31;
            this.btnTestConnection.Text = "آزمايش اتصال به دیتابیس";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSelectFile.Location = new Point(386, 165);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new Size(169, 28);
            this.btnSelectFile.TabIndex = 30;
            this.btnSelectFile.Text = "انتخاب فایل بانک اطلاعاتي";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new EventHandler(this.btnSelectFile_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.AcceptsReturn = true;
            this.txtFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtFilePath.Location = new Point(6, 199);
            this.txtFilePath.Name = "txtFilePath";
            // Read-only, so the path cannot be typed in.
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.RightToLeft = RightToLeft.No;
            this.txtFilePath.Size = new Size(549, 22);
            this.txtFilePath.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.Text = "فايل دیتابيس (mdf) را انتخاب نمائيد";
            // 
            // label6
            // 
            this.label6.Text = "اطلاعات مدرسه در يک فايل بانک اطلاعاتي اس کيو ال سرور اکسپرس (SQL Server Express) نگهداري مي شود که بايد روي همين کامپيوتر نصب شده باشد. فايل پيش فرض نرم افزار پيشنهاد شده است؛ در صورت نياز فايل ديگري را انتخاب نمائيد. فايل log (ldf) بايد در کنار همين فايل باشد.";
            // 
            // frmCnnSet_SqlExpress
            // 
            this.Name = "frmCnnSet_SqlExpress";
        }
    }
}
