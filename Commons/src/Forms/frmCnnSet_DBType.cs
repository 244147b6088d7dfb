/*
 * Wizard page where the user picks the database engine from four radio buttons. The base
 * constructor builds the shared frame and calls InitializePageComponent to add these buttons.
 * LoadData then preselects SQLite for a new setup, or the stored type when editing. The Next
 * button is refused until one button is checked, and the choice stays in the public radio buttons
 * after the page closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Forms
{
    /// <summary>
    /// Wizard step choosing the database engine. The choice is left in the public radio buttons,
    /// and the outcome is left in FormResult.
    /// </summary>
    public class frmCnnSet_DBType : frmCnnSet_Page
    {
        public RadioButton rdoAccess;
        public RadioButton rdoExpress;
        public RadioButton rdoSqlServer;
        public RadioButton rdoSqLite;

        /// <summary>
        /// Passing false for IsLastPage makes Next close with FormResultTypes.Next. LoadData runs
        /// after the base constructor has built the controls and set IsNew, both of which it relies
        /// on.
        /// </summary>
        public frmCnnSet_DBType(bool IsNew)
            : base(IsNew, false)
        {
            LoadData();
        }


        void LoadData()
        {
            // A first-time setup starts on SQLite, which needs no server. Otherwise the stored
            // database type is shown.
            if (IsNew)
            {
                rdoSqLite.Checked = true;
                return;
            }
            // Access and Access2010 both check rdoAccess. A stored type outside these cases leaves
            // nothing checked, which IsDataEntryValid then rejects.
            switch (ConnectionSetting.CurrentDatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.Access2010:
                    rdoAccess.Checked = true;
                    break;
                case DatabaseType.SQLExpress:
                    rdoExpress.Checked = true;
                    break;
                case DatabaseType.SqlServer:
                    rdoSqlServer.Checked = true;
                    break;
                case DatabaseType.SqLite:
                    rdoSqLite.Checked = true;
                    break;
            }
        }

        public override bool IsDataEntryValid()
        {
            // Radio buttons in one group box exclude each other, so at most one is checked; this
            // test only catches the case where none is checked.
            if (!rdoAccess.Checked && !rdoExpress.Checked && !rdoSqlServer.Checked && !rdoSqLite.Checked)
            {
                FarsiMSG.Show("نوع بانک اطلاعاتي را انتخاب نمائيد");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs from the base InitializeComponent after label1 and label6 are created but before
        /// they are laid out and added, so here it only sets their texts.
        /// </summary>
        protected override void InitializePageComponent()
        {
            this.rdoAccess = new RadioButton();
            this.rdoExpress = new RadioButton();
            this.rdoSqlServer = new RadioButton();
            this.rdoSqLite = new RadioButton();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoAccess);
            this.groupBox1.Controls.Add(this.rdoExpress);
            this.groupBox1.Controls.Add(this.rdoSqlServer);
            this.groupBox1.Controls.Add(this.rdoSqLite);
            // 
            // label1
            // 
            this.label1.Text = "نوع بانک اطلاعاتي مورد استفاده را مشخص نمائيد";
            // 
            // rdoSqLite
            // 
            this.rdoSqLite.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // The buttons are stacked 40 pixels apart with SQLite on top, and TabIndex 30 to 33
            // follows the same top-to-bottom order.
            this.rdoSqLite.Location = new Point(144, 166);
            this.rdoSqLite.Name = "rdoSqLite";
            this.rdoSqLite.Size = new Size(424, 19);
            this.rdoSqLite.TabIndex = 30;
            this.rdoSqLite.TabStop = true;
            this.rdoSqLite.Text = "اس کيو لايت (SQLite) - بدون نياز به نصب سرور";
            this.rdoSqLite.UseVisualStyleBackColor = true;
            // 
            // rdoAccess
            // 
            this.rdoAccess.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoAccess.Location = new Point(144, 206);
            this.rdoAccess.Name = "rdoAccess";
            this.rdoAccess.Size = new Size(424, 19);
            this.rdoAccess.TabIndex = 31;
            this.rdoAccess.TabStop = true;
            this.rdoAccess.Text = "مايکروسافت اکسس (Microsoft Access)";
            this.rdoAccess.UseVisualStyleBackColor = true;
            // 
            // rdoExpress
            // 
            this.rdoExpress.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoExpress.Location = new Point(144, 246);
            this.rdoExpress.Name = "rdoExpress";
            this.rdoExpress.Size = new Size(424, 19);
            this.rdoExpress.TabIndex = 32;
            this.rdoExpress.TabStop = true;
            this.rdoExpress.Text = "اس کيو ال سرور اکسپرس روي همين کامپيوتر (SQL Server Express)";
            this.rdoExpress.UseVisualStyleBackColor = true;
            // 
            // rdoSqlServer
            // 
            this.rdoSqlServer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rdoSqlServer.Location = new Point(144, 286);
            this.rdoSqlServer.Name = "rdoSqlServer";
            this.rdoSqlServer.Size = new Size(424, 19);
            this.rdoSqlServer.TabIndex = 33;
            this.rdoSqlServer.TabStop = true;
            this.rdoSqlServer.Text = "اس کيو ال سرور در شبکه (SQL Server)";
            this.rdoSqlServer.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.Text = "اطلاعات نرم افزار در يک بانک اطلاعاتي نگهداري مي شود. در صورتي که نرم افزار فقط روي يک کامپيوتر استفاده مي شود اس کيو لايت يا اکسس کافي است. برای استفاده همزمان چند کامپيوتر در شبکه، اس کيو ال سرور را انتخاب نمائيد.";
            // 
            // frmCnnSet_DBType
            // 
            this.Name = "frmCnnSet_DBType";
        }
    }
}
