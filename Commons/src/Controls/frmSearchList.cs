/*
 * Shows a pop-up pick list for a SearchBox owner, and reads all of its data, settings and database
 * access through that owner. Call loadData before showing the form, because it builds the grid
 * columns from the owner's field settings and binds the owner's Items table. Typing, Enter or the
 * show-all button re-query through the owner and rebind the grid. Confirming copies the current
 * grid row into the owner's SelectedItem and hides the form. Every way of leaving the form
 * disconnects the owner's database, which loadData had told to keep its connection open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace Commons.Controls
{
    public class frmSearchList : Form
    {
        SearchBox frmParent;
        private Button button1;
        private Button button2;
        private ImageList imageList1;
        public TextBox txtSearch;
        private Button button3;
        public GridEX dgv1;
        private Label label1;
        public Button btnEdit;
        /// <summary>
        /// Starts as Cancel; only a successful button1_Click sets OK.
        /// </summary>
        public FormResultTypes FormResult = FormResultTypes.Cancel;
        /// <summary>
        /// While true, text changes in txtSearch do not query; button3_Click sets it around
        /// clearing the box.
        /// </summary>
        bool isFirstTime = false;
        private IContainer components = null;

        public frmSearchList(SearchBox frmParent)
        {
            InitializeComponent();
            this.frmParent = frmParent;
            btnEdit.Visible = frmParent.ShowEditButton;
        }

        /// <summary>
        /// Replaces the whole root table. The first column is unbound and filled by
        /// dgv1_FormattingRow. Then one bound column is added per configured field, keyed by the
        /// field's absolute name so CreateSelectedItem and dgv1_ApplyingFilter can find its cells.
        /// </summary>
        void CreateGridColumns()
        {
            GridEXTable tbl = new GridEXTable();
            GridEXColumn col = tbl.Columns.Add("", ColumnType.Text, EditType.NoEdit);
            col.Caption = "رديف";
            col.Width = 50;
            col.Key = "RowIndex";
            col.BoundMode = ColumnBoundMode.UnboundFetch;
            col.FilterEditType = FilterEditType.NoEdit;
            col.DefaultFilterRowComparison = FilterConditionOperator.Contains;
            col.Visible = frmParent.ShowRowIndex;

            string colName;
            foreach (SearchFieldClass field in frmParent.DBSetting.Fields)
            {
                colName = SearchSettingClass.GetAbsoluteName(field.Name);

                col = tbl.Columns.Add(colName, ColumnType.Text, EditType.NoEdit);
                col.Caption = field.Caption;
                col.Width = field.ColWidth;
                col.Key = colName;
                col.AutoSizeMode = ColumnAutoSizeMode.DataWidth;
                col.BoundMode = ColumnBoundMode.Bound;
                col.FilterEditType = FilterEditType.TextBox;
                col.DefaultFilterRowComparison = FilterConditionOperator.Contains;
                col.Visible = field.ShowInGrid;
                col.AutoSizeMode = ColumnAutoSizeMode.None;
            }
            dgv1.RootTable = tbl;
        }

        public void loadData()
        {
            if (frmParent.db!=null)
                frmParent.db.KeepConnection = true;

            CreateGridColumns();
            
            // Detaches any earlier source before the owner's current Items is bound again under
            // the "Items" member.
            dgv1.SetDataBinding(null, "Items");
            dgv1.SetDataBinding(frmParent.Items, "Items");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            { frmParent.db.DisConnect(); }
            catch { }
            this.Hide();
        }

        private void frmSearchList_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before its controls.
            String S = e.KeyCode.ToString().ToUpper();

            if (S.Equals("F1"))
            {
                return;
            }

            else if (e.KeyCode == Keys.Return && !dgv1.Focused && !txtSearch.Focused)  //Process Enter. 
            {
                button1_Click(sender, e);
                return;
            }

            else if (e.Control)
            {
                if (S.Equals("S"))
                {
                    button1_Click(sender, e);
                    return;
                }
            }
        }

        private void frmSearch_Load(object sender, EventArgs e)
        {
        }

        void searchItems()
        {
            if (isFirstTime)
                return;

            // Assigning Text moves the caret, so its position is saved and put back after the
            // Farsi text repair.
            int selectPos = txtSearch.SelectionStart;

            txtSearch.Text = Functions.RepairFarsiText(txtSearch.Text);

            txtSearch.SelectionStart = selectPos;
            
            string searchText = txtSearch.Text;
            // The condition comes from the repaired text. Changes made to searchText through ref
            // stay local and are not written back to the box.
            string sqlCond = frmParent.GetTextCondition(ref searchText);

            frmParent.SearchInDB(sqlCond);

            dgv1.SetDataBinding(frmParent.Items, "Items");
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            if (isFirstTime)
                return;

            // Typing searches only once the text reaches the owner's minimum. With MinCharSearch
            // 3, "ab" does nothing and "abc" queries. Enter in the box searches at any length.
            if (txtSearch.Text.Length < frmParent.MinCharSearch)
                return;

            searchItems();
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                searchItems();
            }
        }

        /// <summary>
        /// Builds a detached row with the Items schema and copies each configured field from the
        /// grid's current row by column key. If a direct assignment throws, the value is stored as
        /// a string instead. A second failure propagates to button1_Click.
        /// </summary>
        private void CreateSelectedItem()
        {
            frmParent.SelectedItem = frmParent.Items.NewRow();
            string colName;
            foreach (SearchFieldClass field in frmParent.DBSetting.Fields)
            {
                colName = SearchSettingClass.GetAbsoluteName(field.Name);
                try
                {
                    frmParent.SelectedItem[colName] = dgv1.CurrentRow.Cells[colName].Value;
                }
                catch
                {
                    frmParent.SelectedItem[colName] = dgv1.CurrentRow.Cells[colName].Value.ToString();
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The flag is cleared while the message shows, so the message window taking focus does
            // not trigger Deactivate and hide the list.
            if (dgv1.CurrentRow == null)
            {
                OnDeActivatedMustBeClose = false;
                Commons.Forms.frmShowShortMessage.ShowMessage(
                    Commons.Forms.ShortMessageFormSize.Small, button1, "هيچ موردي انتخاب نشده است", true);
                OnDeActivatedMustBeClose = true;
                return;
            }

            // The previous selection is kept so a failed copy leaves the owner unchanged.
            DataRow row = frmParent.SelectedItem;

            try
            {
                CreateSelectedItem();
            }
            catch 
            {
                frmParent.SelectedItem = row;
                OnDeActivatedMustBeClose = false;
                Commons.Forms.frmShowShortMessage.ShowMessage(
                    Commons.Forms.ShortMessageFormSize.Small, button1, "هيچ موردي انتخاب نشده است", true);
                OnDeActivatedMustBeClose = true;
                return;
            }
            

            // Order matters here: the owner shows the new item, the result becomes OK, the
            // connection closes and the list hides. Only then does focus return to the owner's
            // title box before its selection event is raised.
            frmParent.ShowCurrentItem();
            

            FormResult = FormResultTypes.OK;
            try
            { frmParent.db.DisConnect(); }
            catch { }
            this.Hide();
            frmParent.txtTitle.Focus();
            frmParent.RaisItemSelectedEvent();
        }

        private void frmSearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            { frmParent.db.DisConnect(); }
            catch { }
        }

        /// <summary>
        /// When true, losing activation closes the list. button1_Click clears it only while its
        /// message is on screen.
        /// </summary>
        bool OnDeActivatedMustBeClose = true;
        /// <summary>
        /// Clicking elsewhere hides the list, disconnects and raises the owner's closed event
        /// without changing FormResult.
        /// </summary>
        private void frmSearchList_Deactivate(object sender, EventArgs e)
        {
            if (OnDeActivatedMustBeClose)
            {
                try
                { frmParent.db.DisConnect(); }
                catch { }
                this.Hide();
                frmParent.RaisAfterSelectItemFormClosedEvent();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Clearing the text is shielded so it does not search, then exactly one search runs
            // with the empty text.
            isFirstTime = true;
            txtSearch.Text = "";
            isFirstTime=false;
            searchItems();
        }

        private void dgv1_FormattingRow(object sender, RowLoadEventArgs e)
        {
            // Grid row indexes start at zero, so the first row is displayed as 1.
            e.Row.Cells["RowIndex"].Text =Convert.ToString(e.Row.RowIndex + 1);
        }

        private void dgv1_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                button1_Click(sender, e);
        }

        private void dgv1_RowDoubleClick(object sender, RowActionEventArgs e)
        {
            button1_Click(sender, e);
        }

        private void dgv1_ColumnHeaderClick(object sender, ColumnActionEventArgs e)
        {
        }

        private void dgv1_Validated(object sender, EventArgs e)
        {
        }

        private void dgv1_RowCountChanged(object sender, EventArgs e)
        {
            if (frmParent.SelectedItem == null)
                return;

            // After a reload, the grid moves back to the owner's remembered row only if that index
            // exists. SelectedRowIndex 5 with 3 rows leaves the grid where it is.
            if (frmParent.SelectedRowIndex >= 0 && dgv1.RowCount > frmParent.SelectedRowIndex)
                dgv1.MoveTo(frmParent.SelectedRowIndex);
        }

        private void dgv1_ApplyingFilter(object sender, CancelEventArgs e)
        {
            string colName;
            foreach (SearchFieldClass field in frmParent.DBSetting.Fields)
            {
                colName = SearchSettingClass.GetAbsoluteName(field.Name);
                // Typed filter text in text columns gets the same Farsi repair as the search box.
                // Numeric columns and empty filter cells are left as they are.
                if (!field.IsNumeric)
                {
                    if (!dgv1.FilterRow.Cells[colName].Text.Equals(""))
                        dgv1.FilterRow.Cells[colName].Value = Functions.RepairFarsiText(dgv1.FilterRow.Cells[colName].Text);
                }
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            frmParent.RaisItemsEditEvent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// button2 is the CancelButton, so Esc runs button2_Click and disconnects. btnEdit starts
        /// hidden until the constructor applies ShowEditButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSearchList));
            GridEXLayout dgv1_Layout_0 = new GridEXLayout();
            this.button2 = new Button();
            this.imageList1 = new ImageList(this.components);
            this.button1 = new Button();
            this.txtSearch = new TextBox();
            this.dgv1 = new GridEX();
            this.button3 = new Button();
            this.label1 = new Label();
            this.btnEdit = new Button();
            ((ISupportInitialize)(this.dgv1)).BeginInit();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.ImageIndex = 0;
            this.button2.ImageList = this.imageList1;
            this.button2.Location = new Point(9, 246);
            this.button2.Margin = new Padding(2);
            this.button2.Name = "button2";
            this.button2.Size = new Size(62, 28);
            this.button2.TabIndex = 5;
            this.button2.Text = "بستن";
            this.button2.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 4; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the images are blank placeholders
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Delete, Cancel.png");
            this.imageList1.Images.SetKeyName(1, "OK.png");
            this.imageList1.Images.SetKeyName(2, "View.png");
            this.imageList1.Images.SetKeyName(3, "Edit3.png");
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.ImageIndex = 1;
            this.button1.ImageList = this.imageList1;
            this.button1.Location = new Point(237, 246);
            this.button1.Margin = new Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new Size(52, 28);
            this.button1.TabIndex = 2;
            this.button1.Text = "تائید";
            this.button1.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSearch.Location = new Point(11, 214);
            this.txtSearch.Margin = new Padding(2);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(205, 21);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyDown += new KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // dgv1
            // 
            this.dgv1.AllowColumnDrag = false;
            this.dgv1.AllowEdit = InheritableBoolean.False;
            this.dgv1.AlternatingColors = true;
            this.dgv1.AlternatingRowFormatStyle.BackColor = Color.FromArgb(216, 221, 236);
            this.dgv1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv1.EnterKeyBehavior = EnterKeyBehavior.None;
            this.dgv1.FilterMode = FilterMode.Automatic;
            this.dgv1.FilterRowButtonStyle = FilterRowButtonStyle.ConditionOperatorDropDown;
            this.dgv1.Font = new Font("Tahoma", 8.25F);
            this.dgv1.GroupByBoxVisible = false;
            this.dgv1.GroupMode = GroupMode.Collapsed;
            this.dgv1.GroupTotalRowFormatStyle.FontSize = 8F;
            this.dgv1.GroupTotalRowFormatStyle.LineAlignment = TextAlignment.Near;
            this.dgv1.GroupTotalRowFormatStyle.TextAlignment = TextAlignment.Near;
            this.dgv1.GroupTotals = GroupTotals.Always;
            this.dgv1.HideColumnsWhenGrouped = InheritableBoolean.True;
            dgv1_Layout_0.IsCurrentLayout = true;
            dgv1_Layout_0.Key = "test";
            dgv1_Layout_0.LayoutString = resources.GetString("dgv1_Layout_0.LayoutString");
            this.dgv1.Layouts.AddRange(new GridEXLayout[] { dgv1_Layout_0 });
            this.dgv1.Location = new Point(10, 12);
            this.dgv1.Name = "dgv1";
            this.dgv1.Office2007ColorScheme = Office2007ColorScheme.Default;
            this.dgv1.RowHeaders = InheritableBoolean.True;
            this.dgv1.Size = new Size(279, 197);
            this.dgv1.TabIndex = 1;
            this.dgv1.TabStop = false;
            this.dgv1.TotalRowFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Raised;
            this.dgv1.TotalRowFormatStyle.BackColor = SystemColors.Info;
            this.dgv1.TotalRowFormatStyle.BackColorGradient = SystemColors.ButtonHighlight;
            this.dgv1.TotalRowFormatStyle.BackgroundGradientMode = BackgroundGradientMode.Horizontal;
            this.dgv1.TotalRowFormatStyle.LineAlignment = TextAlignment.Center;
            this.dgv1.TotalRowFormatStyle.TextAlignment = TextAlignment.Center;
            this.dgv1.TotalRowPosition = TotalRowPosition.BottomFixed;
            this.dgv1.UseCompatibleTextRendering = true;
            this.dgv1.VisualStyle = VisualStyle.Office2007;
            this.dgv1.RowDoubleClick += new RowActionEventHandler(this.dgv1_RowDoubleClick);
            this.dgv1.RowCountChanged += new EventHandler(this.dgv1_RowCountChanged);
            this.dgv1.FormattingRow += new RowLoadEventHandler(this.dgv1_FormattingRow);
            this.dgv1.ColumnHeaderClick += new ColumnActionEventHandler(this.dgv1_ColumnHeaderClick);
            this.dgv1.ApplyingFilter += new CancelEventHandler(this.dgv1_ApplyingFilter);
            this.dgv1.KeyDown += new KeyEventHandler(this.dgv1_KeyDown_1);
            this.dgv1.Validated += new EventHandler(this.dgv1_Validated);
            // 
            // button3
            // 
            this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button3.ImageIndex = 1;
            this.button3.ImageList = this.imageList1;
            this.button3.Location = new Point(145, 246);
            this.button3.Margin = new Padding(2);
            this.button3.Name = "button3";
            this.button3.Size = new Size(88, 28);
            this.button3.TabIndex = 3;
            this.button3.Text = "نمايش همه";
            this.button3.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.label1.Location = new Point(220, 216);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 15);
            this.label1.TabIndex = 36;
            this.label1.Text = "جستجو  :";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnEdit.DialogResult = DialogResult.Cancel;
            this.btnEdit.ImageIndex = 3;
            this.btnEdit.ImageList = this.imageList1;
            this.btnEdit.Location = new Point(75, 246);
            this.btnEdit.Margin = new Padding(2);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(66, 28);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "ويرايش";
            this.btnEdit.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Visible = false;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // frmSearchList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.GradientInactiveCaption;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(300, 285);
            this.ControlBox = false;
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.dgv1);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.Margin = new Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(155, 170);
            this.Name = "frmSearchList";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Deactivate += new EventHandler(this.frmSearchList_Deactivate);
            this.FormClosed += new FormClosedEventHandler(this.frmSearch_FormClosed);
            this.Load += new EventHandler(this.frmSearch_Load);
            this.KeyDown += new KeyEventHandler(this.frmSearchList_KeyDown);
            ((ISupportInitialize)(this.dgv1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
