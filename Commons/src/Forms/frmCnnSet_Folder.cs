/*
 * Final wizard page, where the user enters or browses to the folder that will hold one database
 * file per school. When editing, it shows the stored path, using the SQL Express path or the
 * general databases folder depending on the current database type. Next closes the page with OK
 * only when the trimmed text is non-empty and names an existing folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Final wizard step for several schools: the folder that holds one database file per school.
    /// It closes with OK only when the folder exists.
    /// </summary>
    public class frmCnnSet_Folder : frmCnnSet_Page
    {
        private Button btnSelectFolder;
        private Label lbla;

        public TextBox txtDatabasesFolder;

        /// <summary>
        /// Passing true for IsLastPage makes the base Next button read تائيد and close with
        /// FormResultTypes.OK instead of Next.
        /// </summary>
        public frmCnnSet_Folder(bool IsNew)
            : base(IsNew, true)
        {
            LoadData();
        }


        void LoadData()
        {
            // A first-time setup starts blank (the wizard fills in the default folder). Otherwise
            // the stored folder of the current database type is shown.
            if (IsNew) return;
            // Only SQLExpress reads SQLExpressPath; Access, Access2010, SQL Server and SQLite all
            // show DatabasesFolder.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
            {
                txtDatabasesFolder.Text = ConnectionSetting.SQLExpressPath;
            }
            else
            {
                txtDatabasesFolder.Text = ConnectionSetting.DatabasesFolder;
            }
        }

        public override bool IsDataEntryValid()
        {
            // Trimming makes a box holding only spaces count as empty, and the same trimmed text
            // is then checked for existence.
            if (txtDatabasesFolder.Text.Trim().Equals(""))
            {
                FarsiMSG.Show("پوشه بانکهاي اطلاعاتي را انتخاب کنيد");
                return false;
            }
            // Directory.Exists returns false instead of throwing for malformed or inaccessible
            // paths, so those also get the "does not exist" message.
            if (!System.IO.Directory.Exists(txtDatabasesFolder.Text.Trim()))
            {
                FarsiMSG.Show("پوشه انتخاب شده وجود ندارد");
                return false;
            }
            return true;
        }

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "پوشه بانکهاي اطلاعاتي مدارس را انتخاب کنيد";
            // The browser starts at the typed folder only when that folder exists; otherwise it
            // opens at its default location.
            if (System.IO.Directory.Exists(txtDatabasesFolder.Text.Trim()))
            {
                fd.SelectedPath = txtDatabasesFolder.Text.Trim();
            }
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A cancelled browser leaves the typed text unchanged.
                txtDatabasesFolder.Text = fd.SelectedPath;
            }
        }

        protected override void InitializePageComponent()
        {
            this.btnSelectFolder = new Button();
            this.lbla = new Label();
            this.txtDatabasesFolder = new TextBox();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSelectFolder);
            this.groupBox1.Controls.Add(this.lbla);
            this.groupBox1.Controls.Add(this.txtDatabasesFolder);
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSelectFolder.Location = new Point(386, 165);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new Size(169, 28);
            this.btnSelectFolder.TabIndex = 30;
            this.btnSelectFolder.Text = "انتخاب پوشه";
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.Click += new EventHandler(this.btnSelectFolder_Click);
            // 
            // lbla
            // 
            this.lbla.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbla.Location = new Point(6, 227);
            this.lbla.Name = "lbla";
            this.lbla.Size = new Size(549, 44);
            this.lbla.TabIndex = 29;
            this.lbla.Text = "بانک اطلاعاتي هر مدرسه بصورت يک فايل جداگانه در اين پوشه ايجاد مي شود.";
            this.lbla.TextAlign = ContentAlignment.TopLeft;
            // 
            // txtDatabasesFolder
            // 
            this.txtDatabasesFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtDatabasesFolder.Location = new Point(6, 199);
            this.txtDatabasesFolder.Name = "txtDatabasesFolder";
            // The path is typed left to right inside the right-to-left form.
            this.txtDatabasesFolder.RightToLeft = RightToLeft.No;
            this.txtDatabasesFolder.Size = new Size(549, 22);
            this.txtDatabasesFolder.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.Text = "پوشه نگهداري بانکهاي اطلاعاتي مدارس را مشخص نمائيد";
            // 
            // label6
            // 
            this.label6.Text = "در حالت چند مدرسه، اطلاعات هر مدرسه در بانک اطلاعاتي جداگانه اي نگهداري مي شود و همه اين بانکها در يک پوشه قرار مي گيرند. پوشه پيش فرض پيشنهاد شده است؛ در صورت نياز پوشه ديگري را انتخاب نمائيد.";
            // 
            // frmCnnSet_Folder
            // 
            this.Name = "frmCnnSet_Folder";
        }
    }
}
