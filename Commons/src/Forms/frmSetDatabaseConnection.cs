/*
 * Lets the user pick one of four database kinds, enter a file path or server details, test the
 * connection, and store the choice in the static ConnectionSetting values. The constructor loads
 * the current ConnectionSetting values into the controls. Setting the combo index fires
 * cmbDatabaseType_SelectedIndexChanged, which shows only the controls that kind needs.
 * getConnectionString builds a provider string from the inputs, and every connection test,
 * existence check and attach below opens a connection built from it. The OK button runs
 * IsDataEntryValid, copies the inputs into ConnectionSetting, calls ConnectionManager.SaveSetting
 * and sets FormResult to OK before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace Commons.Forms
{
	/// <summary>
	/// Combo index 0 is Access .mdb through Jet, 1 is an SQL Express data file, 2 is SQL Server by
	/// name, and 3 is Access .accdb through ACE. Every method branches on these numbers, so
	/// reordering the combo items in InitializeComponent changes which branch each entry reaches.
	/// </summary>
	public class frmSetDatabaseConnection : Form
	{
		/// <summary>
		/// Stays Cancel unless button2_Click saves the settings, so closing by the close button,
		/// Escape or the title bar reports Cancel to the caller.
		/// </summary>
		public FormResultTypes  FormResult= FormResultTypes.Cancel;
        
        private System.Windows.Forms.Button button1;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button button2;
        private TextBox txtServer;
        private Label lblS1;
        private Label lblS3;
        private Label lblS4;
        private Label lblS2;
        private TextBox txtDatabase;
        private TextBox txtUser;
        private TextBox txtPassword;
        private TextBox txtFilePath;
        private GroupBox groupBox1;
        private TextBox txtAccessPassword;
        private Label lbla;
        private ComboBox cmbDatabaseType;
        private Label label6;
        private Button btnSelectFile;
        private Button btnTestConnection;
        /// <summary>
        /// Set only while IsDataEntryValid calls TestConnection. It stops TestConnection from
        /// calling IsDataEntryValid again, which would otherwise recurse without end.
        /// </summary>
        private bool validatingEntry = false;
		public frmSetDatabaseConnection()
		{
			// Must run first, because it creates the controls and wires SelectedIndexChanged,
			// which the index assignments below rely on.
			InitializeComponent();
            //==============
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access)
            {
                // The index is set before the text boxes are filled, so the handler's extension
                // check sees the designer's empty path and clears nothing; the stored path is
                // written afterwards. If the stored type matches no branch, the index stays -1 and
                // only the combo box is shown.
                cmbDatabaseType.SelectedIndex = 0;
                txtFilePath.Text = ConnectionSetting.AccessFileName;
                txtAccessPassword.Text = ConnectionSetting.AccessPassword;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                cmbDatabaseType.SelectedIndex = 3;
                txtFilePath.Text = ConnectionSetting.AccessFileName;
                txtAccessPassword.Text = ConnectionSetting.AccessPassword;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
            {
                cmbDatabaseType.SelectedIndex = 1;
                // Rebuilds the full path from its two stored parts, for example path C:\Data and
                // file Shop.mdf give C:\Data\Shop.mdf.
                txtFilePath.Text = ConnectionSetting.SQLExpressPath + "\\" + ConnectionSetting.SQLExpressDataFileName;
            }
            else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
            {
                cmbDatabaseType.SelectedIndex = 2;
                txtServer.Text = ConnectionSetting.SQLServerName;
                txtDatabase.Text = ConnectionSetting.SQLServerDatabaseName;
                txtUser.Text = ConnectionSetting.SQLServerUsername;
                txtPassword.Text = ConnectionSetting.SQLServerPassword;
            }
		}
		 
		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void frmShowShortCutKeys_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		} 

		/// <summary>
		/// Returns a connection string for the current combo index and current text boxes, or an
		/// empty string when nothing is selected. It reads the controls directly, so callers must
		/// fill them first.
		/// </summary>
		public string  getConnectionString()
		{
            if (cmbDatabaseType.SelectedIndex == 0)
            {
                String str = "Provider=Microsoft.Jet.OLEDB.4.0;Data source= " + txtFilePath.Text + ";";
                if (!txtAccessPassword.Equals(""))
                {
                    str += "Jet OLEDB:Database Password=" + txtAccessPassword.Text + ";";
                }
                return str;
            }
            else if (cmbDatabaseType.SelectedIndex == 3)
            {
                String str = "Provider=Microsoft.ACE.OLEDB.12.0;Data source= " + txtFilePath.Text + ";Persist Security Info=False;";
                if (!txtAccessPassword.Equals(""))
                {
                    str += "pwd=" + txtAccessPassword.Text + ";";
                }
                return str;
            }
            else if (cmbDatabaseType.SelectedIndex == 1)
            {
                // Attaches the chosen .mdf to the local SQLEXPRESS instance as a user instance
                // with Windows login, so only the file path varies.
                return "Data Source=.\\SQLEXPRESS;AttachDbFilename='" + txtFilePath.Text + "';Integrated Security=True;Connect Timeout=30;User Instance=True";
            }
            else if (cmbDatabaseType.SelectedIndex == 2)
            {
                // A blank user name selects Windows authentication. For example server srv,
                // database Shop and no user give Data Source=srv;Initial Catalog=Shop;Integrated
                // Security=SSPI; while any user name switches to User ID and Password.
                if (txtUser.Text.Trim().Equals(""))
                    return "Data Source=" + txtServer.Text + ";Initial Catalog=" + txtDatabase.Text + ";Integrated Security=SSPI;";
                return "Data Source=" + txtServer.Text + ";Initial Catalog=" + txtDatabase.Text + ";Persist Security Info=True;User ID=" + txtUser.Text + ";Password=" + txtPassword.Text;
            }
            return "";
		}
        /// <summary>
        /// Checks run in order and stop at the first failure, showing one message. For SQL Server
        /// the check goes beyond empty fields: it tests the login, the database connection, and may
        /// offer to attach a database file.
        /// </summary>
        private bool IsDataEntryValid()
        {
            // -1 means no item is chosen; the combo is a DropDownList, so the user cannot type
            // another value.
            if (cmbDatabaseType.SelectedIndex == -1)
            {
                FarsiMSG.Show("نوع ديتابيس را انتخاب کنيد");
                return false;
            }
            if (cmbDatabaseType.SelectedIndex == 0
                || cmbDatabaseType.SelectedIndex == 3)
            {
                // Access files are checked both for an empty path and for existence on disk, since
                // the path box is read-only and filled only by the file dialog or stored settings.
                if (txtFilePath.Text.Trim().Equals(""))
                {
                    FarsiMSG.Show("فايل اکسس را انتخاب کنيد");
                    return false;
                }
                else if (!System.IO.File.Exists(txtFilePath.Text))
                {
                    FarsiMSG.Show("فايل اکسس انتخاب شده وجود ندارد");
                    return false;
                }
            }
            else if (cmbDatabaseType.SelectedIndex == 1)
            {
                if (txtFilePath.Text.Trim().Equals(""))
                {
                    FarsiMSG.Show("فايل دیتابیس را انتخاب کنيد");
                    return false;
                }
                else if (!System.IO.File.Exists(txtFilePath.Text))
                {
                    FarsiMSG.Show("فايل دیتابیس را انتخاب کنيد");
                    return false;
                }
            }
            else if (cmbDatabaseType.SelectedIndex == 2)
            {
                // Focus moves to the empty box before the message, so the user lands on the field
                // to fix.
                if (txtServer.Text.Trim().Equals(""))
                {
                    txtServer.Focus();
                    FarsiMSG.Show("نام سرور را وارد کنيد");
                    return false;
                }
                if (txtDatabase.Text.Trim().Equals(""))
                {
                    txtDatabase.Focus();
                    FarsiMSG.Show("نام بانک را وارد کنيد");
                    return false;
                }
                // Tests the server and credentials against master first, so a wrong server or
                // login is reported apart from a missing database.
                if (!TestSqlServerUser())
                    return false;
                // The flag stops TestConnection from re-running this validation; it is reset right
                // after so a later test button click validates again.
                validatingEntry = true;
                bool connected = TestConnection();
                validatingEntry = false;
                if (!connected)
                {
                    string str = "";
                    // When the full connection fails, the server is asked whether the named
                    // database exists, and if it does not, the user is offered to attach its files
                    // under that name.
                    if (!ExistSqlServerDatabase())
                    {
                        str = "دیتابیس مورد نظر هم اکنون در سرور وجود ندارد!!!";
                        str += "\nآیا می خواهيد هم اکنون فایل مربوط به اين دیتابیس را انتخاب و آنرا به سرور اضافه نمائيد؟";
                        if (FarsiMSG.Show(str, "", FarsiMSGBtn.YES_NO, FarsiMSGDefaultBtn.YES) != DialogResult.Yes)
                            return false;
                        if (!AttachSqlServerDatabase())
                        {
                            FarsiMSG.Show("خطا در افزودن دیتابیس به سرور");
                            return false;
                        }
                    }
                    else
                    {
                        str = "خطای نا مشخص در برقراری ارتباط با دیتابیس";
                        FarsiMSG.Show(str);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Saves only after validation passes. The path is split so SQL Express settings keep
        /// folder, data file and log file apart.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
		{
            if (!IsDataEntryValid())
                return;
            string path = "";
            string fileDatabase = "";
            string fileLog = "";
            // For example C:\Data\Shop.mdf gives path C:\Data, fileDatabase Shop.mdf and fileLog
            // Shop_log.ldf; for an Access file the three values are computed but not used.
            if (!txtFilePath.Text.Equals(""))
            {
                path = txtFilePath.Text.Substring(0, txtFilePath.Text.LastIndexOf('\\'));
                fileDatabase = txtFilePath.Text.Substring(txtFilePath.Text.LastIndexOf('\\') + 1);
                fileLog = fileDatabase.Replace(".mdf", "_log.ldf");
            }

            if (cmbDatabaseType.SelectedIndex == 0)
            {
                ConnectionSetting.AccessFileName = txtFilePath.Text;
                ConnectionSetting.AccessPassword = txtAccessPassword.Text;
                ConnectionSetting.CurrentDatabaseType = DatabaseType.Access;
            }
            else if (cmbDatabaseType.SelectedIndex == 1)
            {
                ConnectionSetting.SQLExpressPath = path;
                ConnectionSetting.SQLExpressDataFileName = fileDatabase;
                ConnectionSetting.SQLExpressLogFileName = fileLog;
                ConnectionSetting.CurrentDatabaseType = DatabaseType.SQLExpress;
            }
            else if (cmbDatabaseType.SelectedIndex == 2)
            {
                ConnectionSetting.SQLServerName = txtServer.Text.Trim();
                ConnectionSetting.SQLServerDatabaseName = txtDatabase.Text.Trim();
                ConnectionSetting.SQLServerUsername = txtUser.Text.Trim();
                ConnectionSetting.SQLServerPassword = txtPassword.Text;
                ConnectionSetting.CurrentDatabaseType = DatabaseType.SqlServer;
            }
            else if (cmbDatabaseType.SelectedIndex == 3)
            {
                ConnectionSetting.AccessFileName = txtFilePath.Text;
                ConnectionSetting.AccessPassword = txtAccessPassword.Text;
                ConnectionSetting.CurrentDatabaseType = DatabaseType.Access2010;
            }
            // Runs after the ConnectionSetting assignments above, so the save is called once every
            // new value is in place.
            ConnectionManager cMan = new ConnectionManager();
            cMan.SaveSetting();
            FormResult = FormResultTypes.OK;
            Close();
        }

        /// <summary>
        /// Shows a two-step progress form, advances it once, and closes it on every return path.
        /// Any exception from Open is swallowed and ends in one generic error message.
        /// </summary>
        private bool TestConnection()
        {
            if (!validatingEntry && !IsDataEntryValid())
                return false;
            frmProgress frmProg = frmProgress.ShowProgress(2, "بررسی اتصال به دیتابيس...");
            frmProg.Increase();
            if (cmbDatabaseType.SelectedIndex == 0
                || cmbDatabaseType.SelectedIndex == 3)
            {
                try
                {
                    System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection();
                    cn.ConnectionString = getConnectionString();
                    cn.Open();
                    cn.Close();
                    frmProg.Close();
                    return true;
                }
                catch { }
            }
            else if (cmbDatabaseType.SelectedIndex == 1
                    || cmbDatabaseType.SelectedIndex == 2)
            {
                try
                {
                    System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection();
                    cn.ConnectionString = getConnectionString();
                    cn.Open();
                    cn.Close();
                    frmProg.Close();
                    return true;
                }
                catch { }
            }
            frmProg.Close();
            FarsiMSG.Show("خطا در برقراری ارتباط با دیتابیس");
            return false;
        }
        /// <summary>
        /// Checks that the server accepts the login without needing the target database, and on
        /// failure explains likely causes. The message differs for Windows authentication and SQL
        /// login.
        /// </summary>
        private bool TestSqlServerUser()
        {
            frmProgress frmProg = frmProgress.ShowProgress(2, "بررسی اتصال به دیتابيس...");
            frmProg.Increase();
            try
            {
                string connStr = getConnectionString();
                // Swaps the database name for master. For example Initial Catalog=Shop becomes
                // Initial Catalog=master, so the test works even before the target database
                // exists.
                connStr = connStr.Replace(txtDatabase.Text.Trim(), "master");
                System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection();
                cn.ConnectionString = connStr;
                cn.Open();
                cn.Close();
                frmProg.Close();
                return true;
            }
            catch { }
            frmProg.Close();
            string strMessage = "";
            if (txtUser.Text.Trim().Equals(""))
            {
                strMessage = "خطا در برقراری ارتباط با دیتابیس";
                strMessage += "عدم استفاده از نام کاربر به این معنی است که از  Windows Authentication Mode ";
                strMessage += "\nبرای اتصال به دیتابیس استفاده شده است";
                strMessage += "پس نتيجه می گیریم که یکی از موارد زير موجب خطا گرديده است : ";
                strMessage += "\n1-نام سرور اشتباه وارد شده باشد";
                strMessage += "\n2-در تنظيمات سرور قید نشده است که از  Windows Authentication Mode ";
                strMessage += "\nبرای اتصال به دیتابیس استفاده شود";
                FarsiMSG.Show(strMessage);
            }
            else
            {
                strMessage = "خطا در برقراری ارتباط با دیتابیس";
                strMessage += "یکی از موارد زير موجب خطا گرديده است : ";
                strMessage += "\n1-نام سرور اشتباه وارد شده باشد";
                strMessage += "\n2-نام کاربر اشتباه وارد شده باشد";
                strMessage += "\n3-کلمه عبور اشتباه وارد شده باشد";
                FarsiMSG.Show(strMessage);
            }

            return false;
        }
        /// <summary>
        /// Connects to master and returns true only when sysdatabases has at least one row with the
        /// entered name. Any exception during the connection or the query gives false.
        /// </summary>
        private bool ExistSqlServerDatabase()
        {
            frmProgress frmProg = frmProgress.ShowProgress(2, "بررسی وجود دیتابیس در سرور...");
            frmProg.Increase();
            try
            {
                string connStr = getConnectionString();
                connStr = connStr.Replace(txtDatabase.Text.Trim(), "master");
                System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection();
                cn.ConnectionString = connStr;
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd =
                    new System.Data.SqlClient.SqlCommand("select * from sysdatabases where [name]=@name", cn);
                // The name goes in as a parameter rather than being pasted into the SQL text.
                cmd.Parameters.AddWithValue("@name", txtDatabase.Text.Trim());
                System.Data.SqlClient.SqlDataAdapter adap = new System.Data.SqlClient.SqlDataAdapter();
                adap.SelectCommand = cmd;
                DataSet ds = new DataSet();
                try
                {
                    adap.Fill(ds);
                    adap.Dispose();
                    cmd.Dispose();
                    DataTable myTable = ds.Tables[0];
                    if (myTable.Rows.Count >= 1)
                    {
                        cn.Close();
                        frmProg.Close();
                        return true;
                    }
                }
                catch { }
                cn.Close();
            }
            catch { }
            frmProg.Close();
            return false;
        }

        /// <summary>
        /// Asks for the .mdf and optional .ldf, then calls sys.sp_attach_db through master under
        /// the entered database name. It returns false if the dialog is cancelled or the call
        /// throws.
        /// </summary>
        private bool AttachSqlServerDatabase()
        {
            string fileData = "";
            string fileLog = "";
            OpenFileDialog of = new OpenFileDialog();
            of.Title = "فايل يا فايل هاي مربوط به بانک را انتخاب نمائيد";
            of.Multiselect = true;
            of.Filter = "*.mdf,*.ldf|*.mdf;*.ldf";
            if (of.ShowDialog() == DialogResult.OK)
            {
                // The first selected file is taken as data and a second, if any, as log; more than
                // two files are ignored.
                fileData = of.FileNames[0];
                if (of.FileNames.Length >= 2)
                    fileLog = of.FileNames[1];
                else
                    fileLog = "";
                // If the first file is not an .mdf, the two are swapped. For example picking
                // Shop_log.ldf and Shop.mdf in that order yields data Shop.mdf and log
                // Shop_log.ldf.
                if (fileData.ToLower().IndexOf(".mdf") == -1)
                {
                    string tt = fileLog;
                    fileLog = fileData;
                    fileData = tt;
                }
            }
            else
                return false;
            frmProgress frmProg = frmProgress.ShowProgress(2, "در حال افزودن دیتابیس به سرور...");
            frmProg.Increase();
            try
            {
                string connStr = getConnectionString();
                connStr = connStr.Replace(txtDatabase.Text.Trim(), "master");
                System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection();
                cn.ConnectionString = connStr;
                cn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("sys.sp_attach_db", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@dbname", txtDatabase.Text);
                cmd.Parameters.AddWithValue("@filename1", fileData);
                // @filename2 is added only when a log file was chosen, so a lone .mdf is attached
                // with just @filename1.
                if (!fileLog.Equals(""))
                {
                    cmd.Parameters.AddWithValue("@filename2", fileLog);
                }
                cmd.ExecuteNonQuery();
                cn.Close();
                return true;
            }
            catch { }
            frmProg.Close();
            return false;
        }
        /// <summary>
        /// Hides every type-specific control, then shows the set for the chosen kind. The test
        /// button becomes visible on any change and is never hidden again.
        /// </summary>
        private void cmbDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSelectFile.Visible = false;
            txtFilePath.Visible = false;
            txtAccessPassword.Visible = false;
            lbla.Visible = false;
            lblS1.Visible = false;
            lblS2.Visible = false;
            lblS3.Visible = false;
            lblS4.Visible = false;
            txtServer.Visible = false;
            txtDatabase.Visible = false;
            txtPassword.Visible = false;
            txtUser.Visible = false;
            btnTestConnection.Visible = true;            
            if (cmbDatabaseType.SelectedIndex == 0 || cmbDatabaseType.SelectedIndex == 3)
            {
                btnSelectFile.Text = "انتخاب فايل اکسس";
                btnSelectFile.Visible = true;
                txtFilePath.Visible = true;
                txtAccessPassword.Visible = true;
                lbla.Visible = true;
                if (cmbDatabaseType.SelectedIndex == 0)
                {
                    // Clears a path whose extension does not match the new kind. For example
                    // D:\a.accdb is cleared on switching to index 0, because it does not contain
                    // .mdb.
                    if (txtFilePath.Text.ToLower().IndexOf(".mdb") == -1)
                    {
                        txtFilePath.Text = "";
                    }
                }
                else if (cmbDatabaseType.SelectedIndex == 3)
                {
                    if (txtFilePath.Text.ToLower().IndexOf(".accdb") == -1)
                    {
                        txtFilePath.Text = "";
                    }
                }
            }
            else if (cmbDatabaseType.SelectedIndex == 1)
            {
                btnSelectFile.Text = "انتخاب فايل دیتابيس";
                btnSelectFile.Visible = true;
                txtFilePath.Visible = true;
                if (cmbDatabaseType.SelectedIndex == 1)
                {
                    if (txtFilePath.Text.ToLower().IndexOf(".mdf") == -1)
                    {
                        txtFilePath.Text = "";
                    }
                }
            }
            else if (cmbDatabaseType.SelectedIndex == 2)
            {
                lblS1.Visible = true;
                lblS2.Visible = true;
                lblS3.Visible = true;
                lblS4.Visible = true;
                txtServer.Visible = true;
                txtDatabase.Visible = true;
                txtPassword.Visible = true;
                txtUser.Visible = true;
                // Moves the SQL Server fields up to where the file box sits and stacks them 33
                // pixels apart. With the designer value 133, the rows land at 133, 166, 199 and
                // 232.
                txtServer.Top = txtFilePath.Top;
                lblS1.Top = txtServer.Top;
                lblS2.Top = lblS1.Top + 33;
                lblS3.Top = lblS2.Top + 33;
                lblS4.Top = lblS3.Top + 33;
                txtDatabase.Top = txtServer.Top + 33;
                txtUser.Top = txtDatabase.Top + 33;
                txtPassword.Top = txtUser.Top + 33;
            }
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            // The filter follows the selected kind. Index 2 sets none, but the button is hidden
            // for that kind.
            if (cmbDatabaseType.SelectedIndex == 0)
            {
                of.Filter = "*.mdb|*.mdb";
            }
            else if (cmbDatabaseType.SelectedIndex == 1)
            {
                of.Filter = "*.mdf|*.mdf";
            }
            else if (cmbDatabaseType.SelectedIndex == 3)
            {
                of.Filter = "*.accdb|*.accdb";
            }
            if (of.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = of.FileName;
            }
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            // TestConnection shows its own error message on failure, so only success needs a
            // message here.
            if (TestConnection())
            {
                FarsiMSG.Show("اتصال برقرار است");
            }
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the components container, which owns the image list.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
        #region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetDatabaseConnection));
            this.button1 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button2 = new System.Windows.Forms.Button();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblS1 = new System.Windows.Forms.Label();
            this.lblS3 = new System.Windows.Forms.Label();
            this.lblS4 = new System.Windows.Forms.Label();
            this.lblS2 = new System.Windows.Forms.Label();
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbDatabaseType = new System.Windows.Forms.ComboBox();
            this.txtAccessPassword = new System.Windows.Forms.TextBox();
            this.lbla = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.ImageIndex = 0;
            this.button1.ImageList = this.imageList1;
            this.button1.Location = new System.Drawing.Point(264, 359);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(74, 28);
            this.button1.TabIndex = 10;
            this.button1.Text = "بستن";
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 4; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the images are blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Delete, Cancel.png");
            this.imageList1.Images.SetKeyName(1, "OK.png");
            this.imageList1.Images.SetKeyName(2, "Files-icon.png");
            this.imageList1.Images.SetKeyName(3, "App-internet-connection-tools-icon.png");
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.ImageKey = "OK.png";
            this.button2.ImageList = this.imageList1;
            this.button2.Location = new System.Drawing.Point(344, 359);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 28);
            this.button2.TabIndex = 9;
            this.button2.Text = "تائيد";
            this.button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // txtServer
            // 
            this.txtServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServer.Location = new System.Drawing.Point(39, 200);
            this.txtServer.Name = "txtServer";
            this.txtServer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtServer.Size = new System.Drawing.Size(201, 22);
            this.txtServer.TabIndex = 5;
            this.txtServer.Visible = false;
            // 
            // lblS1
            // 
            this.lblS1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblS1.Location = new System.Drawing.Point(246, 200);
            this.lblS1.Name = "lblS1";
            this.lblS1.Size = new System.Drawing.Size(144, 22);
            this.lblS1.TabIndex = 9;
            this.lblS1.Text = "نام سرور : ";
            this.lblS1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblS1.Visible = false;
            // 
            // lblS3
            // 
            this.lblS3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblS3.Location = new System.Drawing.Point(246, 266);
            this.lblS3.Name = "lblS3";
            this.lblS3.Size = new System.Drawing.Size(144, 22);
            this.lblS3.TabIndex = 10;
            this.lblS3.Text = "نام کاربر SQl Server : ";
            this.lblS3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblS3.Visible = false;
            // 
            // lblS4
            // 
            this.lblS4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblS4.Location = new System.Drawing.Point(246, 299);
            this.lblS4.Name = "lblS4";
            this.lblS4.Size = new System.Drawing.Size(144, 22);
            this.lblS4.TabIndex = 11;
            this.lblS4.Text = "کلمه عبور SQL Server : ";
            this.lblS4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblS4.Visible = false;
            // 
            // lblS2
            // 
            this.lblS2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblS2.Location = new System.Drawing.Point(246, 233);
            this.lblS2.Name = "lblS2";
            this.lblS2.Size = new System.Drawing.Size(144, 22);
            this.lblS2.TabIndex = 12;
            this.lblS2.Text = "نام بانک اطلاعاتي : ";
            this.lblS2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblS2.Visible = false;
            // 
            // txtDatabase
            // 
            this.txtDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDatabase.Location = new System.Drawing.Point(39, 233);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtDatabase.Size = new System.Drawing.Size(201, 22);
            this.txtDatabase.TabIndex = 6;
            this.txtDatabase.Visible = false;
            // 
            // txtUser
            // 
            this.txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUser.Location = new System.Drawing.Point(39, 266);
            this.txtUser.Name = "txtUser";
            this.txtUser.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtUser.Size = new System.Drawing.Size(201, 22);
            this.txtUser.TabIndex = 7;
            this.txtUser.Visible = false;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.Location = new System.Drawing.Point(39, 299);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtPassword.Size = new System.Drawing.Size(201, 22);
            this.txtPassword.TabIndex = 8;
            this.txtPassword.Visible = false;
            // 
            // txtFilePath
            // 
            this.txtFilePath.AcceptsReturn = true;
            this.txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilePath.Location = new System.Drawing.Point(39, 133);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Size = new System.Drawing.Size(342, 22);
            this.txtFilePath.TabIndex = 15;
            this.txtFilePath.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnTestConnection);
            this.groupBox1.Controls.Add(this.btnSelectFile);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmbDatabaseType);
            this.groupBox1.Controls.Add(this.txtServer);
            this.groupBox1.Controls.Add(this.lblS3);
            this.groupBox1.Controls.Add(this.txtAccessPassword);
            this.groupBox1.Controls.Add(this.lblS1);
            this.groupBox1.Controls.Add(this.lbla);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.txtFilePath);
            this.groupBox1.Controls.Add(this.lblS4);
            this.groupBox1.Controls.Add(this.txtDatabase);
            this.groupBox1.Controls.Add(this.lblS2);
            this.groupBox1.Controls.Add(this.txtUser);
            this.groupBox1.Location = new System.Drawing.Point(16, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(435, 341);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "نحوه اتصال به بانک اطلاعاتي را تعيين نمائيد";
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTestConnection.ImageKey = "App-internet-connection-tools-icon.png";
            this.btnTestConnection.ImageList = this.imageList1;
            this.btnTestConnection.Location = new System.Drawing.Point(212, 299);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(169, 28);
            this.btnTestConnection.TabIndex = 21;
            this.btnTestConnection.Text = "آزمايش اتصال به دیتابیس";
            this.btnTestConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTestConnection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Visible = false;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectFile.ImageKey = "Files-icon.png";
            this.btnSelectFile.ImageList = this.imageList1;
            this.btnSelectFile.Location = new System.Drawing.Point(200, 99);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(181, 28);
            this.btnSelectFile.TabIndex = 20;
            this.btnSelectFile.Text = "انتخاب فایل اکسس";
            this.btnSelectFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Visible = false;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Location = new System.Drawing.Point(133, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(245, 17);
            this.label6.TabIndex = 19;
            this.label6.Text = "نوع بانک اطلاعاتي را مشخص نمائيد : ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbDatabaseType
            // 
            this.cmbDatabaseType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatabaseType.FormattingEnabled = true;
            this.cmbDatabaseType.Items.AddRange(new object[] {
            "Microsoft Access (*.mdb)",
            "Sql Express",
            "Microsoft Sql Server",
            "Microsoft Access 2010 (*.accdb)"});
            this.cmbDatabaseType.Location = new System.Drawing.Point(133, 55);
            this.cmbDatabaseType.Name = "cmbDatabaseType";
            this.cmbDatabaseType.Size = new System.Drawing.Size(248, 22);
            this.cmbDatabaseType.TabIndex = 18;
            this.cmbDatabaseType.SelectedIndexChanged += new System.EventHandler(this.cmbDatabaseType_SelectedIndexChanged);
            // 
            // txtAccessPassword
            // 
            this.txtAccessPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAccessPassword.Location = new System.Drawing.Point(39, 162);
            this.txtAccessPassword.Name = "txtAccessPassword";
            this.txtAccessPassword.PasswordChar = '*';
            this.txtAccessPassword.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtAccessPassword.Size = new System.Drawing.Size(164, 22);
            this.txtAccessPassword.TabIndex = 16;
            this.txtAccessPassword.Visible = false;
            // 
            // lbla
            // 
            this.lbla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbla.Location = new System.Drawing.Point(217, 161);
            this.lbla.Name = "lbla";
            this.lbla.Size = new System.Drawing.Size(151, 22);
            this.lbla.TabIndex = 17;
            this.lbla.Text = "کلمه عبور فايل اکسس : ";
            this.lbla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbla.Visible = false;
            // 
            // frmSetDatabaseConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(463, 397);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(479, 435);
            this.Name = "frmSetDatabaseConnection";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تنظيم نحوه اتصال به بانک اطلاعاتي";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmShowShortCutKeys_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion
    }
}
