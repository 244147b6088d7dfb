namespace ReaportGenerator
{
    partial class frmCreateBasicInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCreateBasicInfo));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgv1 = new System.Windows.Forms.DataGridView();
            this.TableName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FarsiTableName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv2 = new System.Windows.Forms.DataGridView();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnUp2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnDown2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FarsiFieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsNumeric = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsCurrency = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsDate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsLogical = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SelectionTable = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectionId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectionTitle1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectionTitle2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnUp = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnDown = new System.Windows.Forms.DataGridViewImageColumn();
            this.groupBox1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv2)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.splitContainer1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(986, 601);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ثبت اطلاعات اوليه";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(9, 20);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgv1);
            this.splitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgv2);
            this.splitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitContainer1.Size = new System.Drawing.Size(962, 575);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 2;
            // 
            // dgv1
            // 
            this.dgv1.BackgroundColor = System.Drawing.Color.White;
            this.dgv1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TableName,
            this.FarsiTableName,
            this.btnUp2,
            this.btnDown2});
            this.dgv1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv1.Location = new System.Drawing.Point(0, 0);
            this.dgv1.Name = "dgv1";
            this.dgv1.Size = new System.Drawing.Size(396, 571);
            this.dgv1.TabIndex = 0;
            this.dgv1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv1_CellValueChanged);
            this.dgv1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgv1_RowsRemoved);
            this.dgv1.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv1_RowLeave);
            this.dgv1.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgv1_UserAddedRow);
            this.dgv1.CurrentCellChanged += new System.EventHandler(this.dgv1_CurrentCellChanged);
            this.dgv1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv1_CellContentClick);
            // 
            // TableName
            // 
            this.TableName.HeaderText = "نام جدول";
            this.TableName.Name = "TableName";
            this.TableName.Width = 130;
            // 
            // FarsiTableName
            // 
            this.FarsiTableName.HeaderText = "نام فارسي جدول";
            this.FarsiTableName.Name = "FarsiTableName";
            this.FarsiTableName.Width = 130;
            // 
            // dgv2
            // 
            this.dgv2.BackgroundColor = System.Drawing.Color.White;
            this.dgv2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FieldName,
            this.FarsiFieldName,
            this.IsNumeric,
            this.IsCurrency,
            this.IsDate,
            this.IsLogical,
            this.SelectionTable,
            this.SelectionId,
            this.SelectionTitle1,
            this.SelectionTitle2,
            this.btnUp,
            this.btnDown});
            this.dgv2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv2.Location = new System.Drawing.Point(0, 0);
            this.dgv2.Name = "dgv2";
            this.dgv2.Size = new System.Drawing.Size(554, 571);
            this.dgv2.TabIndex = 1;
            this.dgv2.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv2_CellValueChanged);
            this.dgv2.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgv2_RowsRemoved);
            this.dgv2.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv2_RowLeave);
            this.dgv2.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgv2_UserAddedRow);
            this.dgv2.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv2_CellContentClick);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Image = ((System.Drawing.Image)(resources.GetObject("dataGridViewImageColumn1.Image")));
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn1.Width = 25;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.HeaderText = "";
            this.dataGridViewImageColumn2.Image = ((System.Drawing.Image)(resources.GetObject("dataGridViewImageColumn2.Image")));
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Width = 25;
            // 
            // dataGridViewImageColumn3
            // 
            this.dataGridViewImageColumn3.HeaderText = "";
            this.dataGridViewImageColumn3.Image = ((System.Drawing.Image)(resources.GetObject("dataGridViewImageColumn3.Image")));
            this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
            this.dataGridViewImageColumn3.ReadOnly = true;
            this.dataGridViewImageColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn3.Width = 25;
            // 
            // dataGridViewImageColumn4
            // 
            this.dataGridViewImageColumn4.HeaderText = "";
            this.dataGridViewImageColumn4.Image = ((System.Drawing.Image)(resources.GetObject("dataGridViewImageColumn4.Image")));
            this.dataGridViewImageColumn4.Name = "dataGridViewImageColumn4";
            this.dataGridViewImageColumn4.ReadOnly = true;
            this.dataGridViewImageColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn4.Width = 25;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Image = global::ReaportGenerator.Properties.Resources.Accept_16;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(92, 619);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(65, 25);
            this.button1.TabIndex = 3;
            this.button1.Text = "ثبت";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Image = global::ReaportGenerator.Properties.Resources.Delete_16;
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.Location = new System.Drawing.Point(21, 619);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(65, 25);
            this.button2.TabIndex = 2;
            this.button2.Text = "بستن";
            this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnUp2
            // 
            this.btnUp2.HeaderText = "";
            this.btnUp2.Image = global::ReaportGenerator.Properties.Resources.UP2;
            this.btnUp2.Name = "btnUp2";
            this.btnUp2.ReadOnly = true;
            this.btnUp2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnUp2.Width = 25;
            // 
            // btnDown2
            // 
            this.btnDown2.HeaderText = "";
            this.btnDown2.Image = global::ReaportGenerator.Properties.Resources.Down2;
            this.btnDown2.Name = "btnDown2";
            this.btnDown2.ReadOnly = true;
            this.btnDown2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnDown2.Width = 25;
            // 
            // FieldName
            // 
            this.FieldName.FillWeight = 130F;
            this.FieldName.HeaderText = "نام فيلد";
            this.FieldName.Name = "FieldName";
            // 
            // FarsiFieldName
            // 
            this.FarsiFieldName.FillWeight = 130F;
            this.FarsiFieldName.HeaderText = "عنوان فاسي";
            this.FarsiFieldName.Name = "FarsiFieldName";
            // 
            // IsNumeric
            // 
            this.IsNumeric.HeaderText = "آيا عددي است";
            this.IsNumeric.Name = "IsNumeric";
            this.IsNumeric.Width = 80;
            // 
            // IsCurrency
            // 
            this.IsCurrency.HeaderText = "آيا مبلغ است";
            this.IsCurrency.Name = "IsCurrency";
            this.IsCurrency.Width = 80;
            // 
            // IsDate
            // 
            this.IsDate.HeaderText = "آيا تاريخ است";
            this.IsDate.Name = "IsDate";
            this.IsDate.Width = 80;
            // 
            // IsLogical
            // 
            this.IsLogical.HeaderText = "آيا \'بلي خير\' است";
            this.IsLogical.Name = "IsLogical";
            // 
            // SelectionTable
            // 
            this.SelectionTable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.SelectionTable.HeaderText = "جدول ورود اطلاعات";
            this.SelectionTable.Name = "SelectionTable";
            this.SelectionTable.Width = 109;
            // 
            // SelectionId
            // 
            this.SelectionId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.SelectionId.HeaderText = "فيلد اصلي جدول ديگر";
            this.SelectionId.Name = "SelectionId";
            this.SelectionId.Width = 103;
            // 
            // SelectionTitle1
            // 
            this.SelectionTitle1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.SelectionTitle1.HeaderText = "فيلد 1 عنوان حدول ديگر";
            this.SelectionTitle1.Name = "SelectionTitle1";
            this.SelectionTitle1.Width = 110;
            // 
            // SelectionTitle2
            // 
            this.SelectionTitle2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.SelectionTitle2.HeaderText = "فيلد 2 عنوان حدول ديگر";
            this.SelectionTitle2.Name = "SelectionTitle2";
            this.SelectionTitle2.Width = 110;
            // 
            // btnUp
            // 
            this.btnUp.HeaderText = "";
            this.btnUp.Image = global::ReaportGenerator.Properties.Resources.UP2;
            this.btnUp.Name = "btnUp";
            this.btnUp.ReadOnly = true;
            this.btnUp.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnUp.Width = 25;
            // 
            // btnDown
            // 
            this.btnDown.HeaderText = "";
            this.btnDown.Image = global::ReaportGenerator.Properties.Resources.Down2;
            this.btnDown.Name = "btnDown";
            this.btnDown.ReadOnly = true;
            this.btnDown.Width = 25;
            // 
            // frmCreateBasicInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(1010, 652);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.MinimumSize = new System.Drawing.Size(687, 460);
            this.Name = "frmCreateBasicInfo";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.groupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.DataGridView dgv2;
        private System.Windows.Forms.DataGridView dgv1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridViewTextBoxColumn TableName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FarsiTableName;
        private System.Windows.Forms.DataGridViewImageColumn btnUp2;
        private System.Windows.Forms.DataGridViewImageColumn btnDown2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn3;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn4;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridViewTextBoxColumn FieldName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FarsiFieldName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsNumeric;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsCurrency;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsDate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsLogical;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectionTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectionId;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectionTitle1;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelectionTitle2;
        private System.Windows.Forms.DataGridViewImageColumn btnUp;
        private System.Windows.Forms.DataGridViewImageColumn btnDown;
    }
}
