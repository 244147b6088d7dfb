/*
 * Lists the user databases of the server given to the constructor as a checked list, from which
 * the school databases are chosen. The list is read on the first Shown event and read again by the
 * refresh button and after a new database is attached. Each read keeps the current checks, and the
 * first read also merges the stored names when editing. When IsSingle is true, ItemCheck and the
 * load loop allow only one checked database; isChecking stops ItemCheck from reacting to checks
 * the code itself makes. The caller reads the result through GetDatabases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace Commons.Forms
{
    /// <summary>
    /// Final wizard step for SQL Server: the school databases, chosen from the databases of the
    /// server given on the previous page. For one school exactly one is checked; for several
    /// schools any number, including none.
    /// </summary>
    public class frmCnnSet_SqlServerDatabases : frmCnnSet_Page
    {
        private CheckedListBox lstDatabases;
        private Button btnRefresh;
        private Label lblNew;
        private TextBox txtNewDatabase;
        private Button btnAttach;

        /// <summary>
        /// True for one school: at most one check is allowed, and validation requires exactly one.
        /// </summary>
        bool IsSingle = true;
        /// <summary>
        /// Server and login from the previous page, used for every read and attach.
        /// </summary>
        string server = "";
        string user = "";
        string pass = "";
        /// <summary>
        /// Set on the first load even if the read then fails, so the stored names are merged only
        /// once.
        /// </summary>
        bool isLoaded = false;
        /// <summary>
        /// True while the code itself changes checks, so that lstDatabases_ItemCheck does nothing.
        /// </summary>
        bool isChecking = false;

        public frmCnnSet_SqlServerDatabases(bool IsNew, bool IsSingle, string server, string user, string pass)
            : base(IsNew, true)
        {
            this.IsSingle = IsSingle;
            // Null arguments become "", so the connection strings get empty values rather than
            // null.
            this.server = server ?? "";
            this.user = user ?? "";
            this.pass = pass ?? "";
            // The label reads in the singular for one school and in the plural for several.
            if (IsSingle)
            {
                label1.Text = "بانک اطلاعاتي مدرسه را از ليست انتخاب نمائيد";
            }
            else
            {
                label1.Text = "بانکهاي اطلاعاتي مدارس را از ليست انتخاب نمائيد";
            }
        }

        /// <summary>
        /// Names of the checked databases, in list order. A new list is returned on every call.
        /// </summary>
        public List<string> GetDatabases()
        {
            List<string> list = new List<string>();
            // CheckedItems follows item order, so the names come back sorted as the list is.
            foreach (object item in lstDatabases.CheckedItems)
            {
                list.Add(item.ToString());
            }
            return list;
        }

        /// <summary>
        /// Reads the user databases of the server (system databases have dbid 1 to 4). Names that
        /// were checked, or stored in the settings when not a new setup, are checked again.
        /// </summary>
        void LoadDatabases()
        {
            // The current checks are saved before Items.Clear wipes them, which is how a refresh
            // keeps the user's choice.
            List<string> selected = GetDatabases();
            if (!isLoaded && !IsNew)
            {
                // Both the stored list and the single stored name are added; a duplicate does no
                // harm, because only Contains is used.
                selected.AddRange(ConnectionSetting.Databases);
                if (!ConnectionSetting.SQLServerDatabaseName.Equals("")) selected.Add(ConnectionSetting.SQLServerDatabaseName);
            }
            isLoaded = true;

            // The old items are removed before the query, so a failed read leaves the list empty.
            lstDatabases.Items.Clear();
            frmProgress frm = frmProgress.ShowProgress(2, "در حال خواندن ليست بانکهاي اطلاعاتي سرور...");
            frm.Increase();
            DataTable dt = new DataTable();
            try
            {
                ConnectionSettingWizard wiz = new ConnectionSettingWizard();
                // Uses the same connection string as the previous page's test, built from server,
                // user and pass.
                using (SqlConnection cnn = new SqlConnection(wiz.getConnectionString(server, user, pass)))
                {
                    cnn.Open();
                    SqlDataAdapter da = new SqlDataAdapter("SELECT name FROM master..sysdatabases WHERE dbid > 4 ORDER BY name", cnn);
                    da.Fill(dt);
                    da.Dispose();
                    cnn.Close();
                }
            }
            catch (Exception exc)
            {
                // The progress window closes before the message, so it does not cover it.
                frm.Close();
                FarsiMSG.Show("خطا در برقراری ارتباط با سرور\n\n" + exc.Message);
                return;
            }
            frm.Close();

            // Guards the adding loop, so any ItemCheck raised while items are added is ignored.
            isChecking = true;
            foreach (DataRow row in dt.Rows)
            {
                string name = row["name"].ToString();
                // The match is an exact string comparison.
                bool check = selected.Contains(name);
                // With one school, only the first match in name order stays checked; for example,
                // stored A and B with rows A and B check A only.
                if (IsSingle && check && lstDatabases.CheckedItems.Count > 0) check = false;
                lstDatabases.Items.Add(name, check);
            }
            isChecking = false;
        }

        /// <summary>
        /// Hooked to Shown in InitializePageComponent.
        /// </summary>
        private void frmCnnSet_SqlServerDatabases_Shown(object sender, EventArgs e)
        {
            // The list is read once, after the page is visible, so an error message appears over
            // it. The refresh button reads it again.
            if (!isLoaded) LoadDatabases();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloading keeps the current checks and does not merge the stored names again.
            LoadDatabases();
        }

        private void lstDatabases_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // For one school, checking a database unchecks the others.
            if (!IsSingle || isChecking) return;
            // Unchecking passes through; only a new check clears the others.
            if (e.NewValue != CheckState.Checked) return;
            // SetItemChecked raises ItemCheck again for each changed item, and this flag stops
            // that from recursing.
            isChecking = true;
            for (int i = 0; i < lstDatabases.Items.Count; i++)
            {
                // The item at e.Index takes its new state after this handler returns, so it is
                // skipped here.
                if (i != e.Index) lstDatabases.SetItemChecked(i, false);
            }
            isChecking = false;
        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            // A new school database is the default database file attached to the server under the
            // entered name.
            string name = txtNewDatabase.Text.Trim();
            // Empty, or spaces only after trimming, is rejected.
            if (name.Equals(""))
            {
                txtNewDatabase.Focus();
                FarsiMSG.Show("نام بانک اطلاعاتي جديد را وارد نمائيد");
                return;
            }
            foreach (char c in name)
            {
                // Only letters, digits and '_' pass, and the letter test accepts non-Latin letters
                // too: "school_1" passes, while "school-1" stops at '-'.
                if (!(char.IsLetterOrDigit(c) || c == '_'))
                {
                    txtNewDatabase.Focus();
                    FarsiMSG.Show("نام بانک اطلاعاتي فقط مي تواند شامل حروف، اعداد و _ باشد");
                    return;
                }
            }
            ConnectionSettingWizard wiz = new ConnectionSettingWizard();
            // An existing name is refused before any attach is tried.
            if (wiz.ExistSqlServerDatabase(name, server, user, pass))
            {
                FarsiMSG.Show("بانک اطلاعاتي با اين نام در سرور وجود دارد");
                return;
            }
            // On failure, this method leaves the typed name and the list unchanged.
            if (!wiz.AttachSqlServerDatabase(name, server, user, pass)) return;

            // The reload shows the new database and keeps the earlier checks.
            LoadDatabases();
            // With one school, checking the new item also unchecks the others through ItemCheck,
            // because isChecking is false here.
            int index = lstDatabases.Items.IndexOf(name);
            // If the name is not found exactly, nothing is checked.
            if (index >= 0) lstDatabases.SetItemChecked(index, true);
            txtNewDatabase.Text = "";
            FarsiMSG.Show("بانک اطلاعاتي جديد به سرور اضافه شد");
        }

        public override bool IsDataEntryValid()
        {
            // Several schools accept any count, including zero.
            if (IsSingle && lstDatabases.CheckedItems.Count != 1)
            {
                FarsiMSG.Show("بانک اطلاعاتي مدرسه را انتخاب نمائيد");
                return false;
            }
            return true;
        }

        protected override void InitializePageComponent()
        {
            this.lstDatabases = new CheckedListBox();
            this.btnRefresh = new Button();
            this.lblNew = new Label();
            this.txtNewDatabase = new TextBox();
            this.btnAttach = new Button();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstDatabases);
            this.groupBox1.Controls.Add(this.btnRefresh);
            this.groupBox1.Controls.Add(this.lblNew);
            this.groupBox1.Controls.Add(this.txtNewDatabase);
            this.groupBox1.Controls.Add(this.btnAttach);
            // 
            // lstDatabases
            // 
            this.lstDatabases.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // One click toggles the check instead of first selecting the item.
            this.lstDatabases.CheckOnClick = true;
            this.lstDatabases.IntegralHeight = false;
            this.lstDatabases.Location = new Point(236, 143);
            this.lstDatabases.Name = "lstDatabases";
            this.lstDatabases.RightToLeft = RightToLeft.No;
            this.lstDatabases.Size = new Size(319, 150);
            this.lstDatabases.TabIndex = 0;
            this.lstDatabases.ItemCheck += new ItemCheckEventHandler(this.lstDatabases_ItemCheck);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRefresh.Location = new Point(100, 143);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(130, 28);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "بازخواني ليست";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // lblNew
            // 
            this.lblNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblNew.Location = new Point(436, 305);
            this.lblNew.Name = "lblNew";
            this.lblNew.Size = new Size(120, 22);
            this.lblNew.TabIndex = 27;
            this.lblNew.Text = "نام بانک جديد : ";
            this.lblNew.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtNewDatabase
            // 
            this.txtNewDatabase.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtNewDatabase.Location = new Point(236, 305);
            this.txtNewDatabase.Name = "txtNewDatabase";
            this.txtNewDatabase.RightToLeft = RightToLeft.No;
            this.txtNewDatabase.Size = new Size(194, 22);
            this.txtNewDatabase.TabIndex = 2;
            // 
            // btnAttach
            // 
            this.btnAttach.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAttach.Location = new Point(40, 302);
            this.btnAttach.Name = "btnAttach";
            this.btnAttach.Size = new Size(190, 28);
            this.btnAttach.TabIndex = 3;
            this.btnAttach.Text = "افزودن بانک جديد به سرور";
            this.btnAttach.UseVisualStyleBackColor = true;
            this.btnAttach.Click += new EventHandler(this.btnAttach_Click);
            // 
            // label1
            // 
            this.label1.Text = "بانک اطلاعاتي مدرسه را از ليست انتخاب نمائيد";
            // 
            // label6
            // 
            this.label6.Text = "ليست بانکهاي اطلاعاتي موجود روي سرور نمايش داده شده است. در صورتي که بانک اطلاعاتي مدرسه هنوز ايجاد نشده است، نام آنرا وارد کرده و دکمه افزودن بانک جديد را بزنيد تا بانک خالي نرم افزار به سرور اضافه شود.";
            // 
            // frmCnnSet_SqlServerDatabases
            // 
            this.Name = "frmCnnSet_SqlServerDatabases";
            // Shown fires once, when the page is first displayed, and triggers the first load.
            this.Shown += new EventHandler(this.frmCnnSet_SqlServerDatabases_Shown);
        }
    }
}
