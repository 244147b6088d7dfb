/*
 * Lets the user pick a SQLite database file and an optional password, then proves the choice by
 * opening the file and querying it. When an existing setup is being edited, the constructor fills
 * both boxes from ConnectionSetting. IsDataEntryValid checks only the file path through the base
 * helper IsDatabaseFileValid. IsReadyForNext runs the base TestConnection, which ends in the
 * OpenConnection override here. That override builds its connection string with
 * getConnectionString, from the same two boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;

namespace Commons.Forms
{
    /// <summary>
    /// Final wizard step for one school on SQLite. It closes with OK only after a test connection
    /// to the chosen SQLite file succeeds.
    /// </summary>
    public class frmCnnSet_SqLite : frmCnnSet_Page
    {
        private Button btnSelectFile;
        private Label lbla;
        private Button btnTestConnection;

        public TextBox txtSqLitePassword;
        /// <summary>
        /// Read-only on screen, so it changes only through SelectDatabaseFile or LoadData.
        /// </summary>
        public TextBox txtFilePath;

        /// <summary>
        /// IsNew true leaves both boxes empty; false shows the stored file and password.
        /// </summary>
        public frmCnnSet_SqLite(bool IsNew)
            : base(IsNew, true)
        {
            // Runs in the constructor body, after the base constructor, and writes to txtFilePath
            // and txtSqLitePassword, so both must already exist by then.
            LoadData();
        }


        void LoadData()
        {
            // A new setup shows nothing from the stored settings.
            if (IsNew) return;
            txtFilePath.Text = ConnectionSetting.SqLiteFileName;
            txtSqLitePassword.Text = ConnectionSetting.SqLitePassword;
        }

        /// <summary>
        /// Only the path is checked here, since an empty password is allowed and means the file has
        /// none.
        /// </summary>
        public override bool IsDataEntryValid()
        {
            return IsDatabaseFileValid(txtFilePath.Text);
        }

        protected override bool IsReadyForNext()
        {
            // TestConnection validates first.
            return TestConnection();
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            // The filter accepts the .db, .sqlite and .db3 extensions in one entry.
            SelectDatabaseFile(txtFilePath, "SQLite File|*.db;*.sqlite;*.db3");
        }

        /// <summary>
        /// Same form as ConnectionManager.GetConnectionString builds for SqLite; the password is
        /// added only when non-empty.
        /// </summary>
        public string getConnectionString()
        {
            // Example: the path C:\Data\school.db gives "Data source=
            // C:\Data\school.db;Version=3;New=False;Compress=True;".
            string conn = "Data source= " + txtFilePath.Text + ";Version=3;New=False;Compress=True;";
            // Any non-empty text adds the key, including text of spaces only, and it is sent
            // unchanged.
            if (!txtSqLitePassword.Text.Equals(""))
            {
                conn += "Password=" + txtSqLitePassword.Text + ";";
            }
            return conn;
        }

        protected override void OpenConnection()
        {
            // The using block disposes the connection even when Open or the query throws; the
            // exception is not caught here, so the caller sees the failure.
            using (SQLiteConnection cnn = new SQLiteConnection())
            {
                cnn.ConnectionString = getConnectionString();

                cnn.Open();
                // Opening alone does not read the file; this query fails on a file that is
                // not a database or has another password.
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master", cnn))
                {
                    // The count itself is discarded, because only success or an exception matters.
                    cmd.ExecuteScalar();
                }
                // Close is explicit, and the dispose at the end of the using block follows it.
                cnn.Close();
            }
        }

        /// <summary>
        /// Adds this page's controls to the base groupBox1 and sets the texts of the base label1
        /// and label6.
        /// </summary>
        protected override void InitializePageComponent()
        {
            this.btnTestConnection = new Button();
            this.btnSelectFile = new Button();
            this.txtSqLitePassword = new TextBox();
            this.lbla = new Label();
            this.txtFilePath = new TextBox();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnTestConnection);
            this.groupBox1.Controls.Add(this.btnSelectFile);
            this.groupBox1.Controls.Add(this.txtSqLitePassword);
            this.groupBox1.Controls.Add(this.lbla);
            this.groupBox1.Controls.Add(this.txtFilePath);
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnTestConnection.Location = new Point(386, 296);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new Size(169, 28);
            this.btnTestConnection.TabIndex = 31;
            this.btnTestConnection.Text = "آزمايش اتصال به دیتابیس";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            // The click goes to btnTestConnection_Click, which this class does not define.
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
            // txtSqLitePassword
            // 
            this.txtSqLitePassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtSqLitePassword.Location = new Point(391, 252);
            this.txtSqLitePassword.Name = "txtSqLitePassword";
            // Masks the typed password with '*'.
            this.txtSqLitePassword.PasswordChar = '*';
            this.txtSqLitePassword.RightToLeft = RightToLeft.No;
            this.txtSqLitePassword.Size = new Size(164, 22);
            this.txtSqLitePassword.TabIndex = 28;
            // 
            // lbla
            // 
            this.lbla.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbla.Location = new Point(407, 227);
            this.lbla.Name = "lbla";
            this.lbla.Size = new Size(151, 22);
            this.lbla.TabIndex = 29;
            this.lbla.Text = "کلمه عبور بانک اطلاعاتي : ";
            this.lbla.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtFilePath
            // 
            this.txtFilePath.AcceptsReturn = true;
            this.txtFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtFilePath.Location = new Point(6, 199);
            this.txtFilePath.Name = "txtFilePath";
            // Read-only, so a path can only come from the file dialog or from the stored settings.
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.RightToLeft = RightToLeft.No;
            this.txtFilePath.Size = new Size(549, 22);
            this.txtFilePath.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.Text = "فايل دیتابيس را انتخاب و در صورت وجود، کلمه عبور آنرا مشخص نمائيد";
            // 
            // label6
            // 
            this.label6.Text = "اطلاعات مدرسه در يک فايل بانک اطلاعاتي اس کيو لايت (SQLite) نگهداري مي شود. فايل پيش فرض نرم افزار پيشنهاد شده است؛ در صورت نياز فايل ديگري را انتخاب نمائيد. در صورتي که فايل کلمه عبور ندارد، کادر کلمه عبور را خالي بگذاريد.";
            // 
            // frmCnnSet_SqLite
            // 
            this.Name = "frmCnnSet_SqLite";
        }
    }
}
