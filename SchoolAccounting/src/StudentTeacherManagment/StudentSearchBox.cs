/*
 * A Windows Forms user control that gathers student search filters (education year, school, class,
 * level, field and grade) and turns them into an SQL condition string. LoadData fills the year,
 * school and field lists. Picking a year or a school reloads the class list from both current
 * values, and picking a level or field turns the grade and field inputs on or off. The Search
 * button checks the mandatory flags in a fixed order and raises Searched only when all pass.
 * GetCondition builds the condition from whatever is selected at the time it is called.
 */
using System;
using System.Windows.Forms;
using Commons;
using Commons.Controls;
using System.Collections.Generic;
using System.ComponentModel;

namespace StudentTeacherManagment
{
    /// <summary>
    /// Makes Searched the event the Windows Forms designer wires up when the control is
    /// double-clicked.
    /// </summary>
    [DefaultEvent("Searched")]
    public class StudentSearchBox : System.Windows.Forms.UserControl
    {
        #region Designer code
        /// <summary>
        /// Disposes the designer container, which owns imageList1 because that list was created
        /// with it, before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label21;
        public Commons.Controls.SearchBox Schools;
        private System.Windows.Forms.Label lblField;
        public Commons.Controls.SearchBox Fields;
        public System.Windows.Forms.ComboBox cmbLevel;
        private System.Windows.Forms.Label lblTerms;
        public Commons.Controls.NumberBox Degrees;
        private System.Windows.Forms.Label lblDegree;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label1;
        public Commons.Controls.SearchBox Classes;
        public Commons.Controls.Combo eduYearSelector1;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StudentSearchBox));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Classes = new Commons.Controls.SearchBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSearch = new System.Windows.Forms.Button();
            this.lblField = new System.Windows.Forms.Label();
            this.Fields = new Commons.Controls.SearchBox();
            this.cmbLevel = new System.Windows.Forms.ComboBox();
            this.lblTerms = new System.Windows.Forms.Label();
            this.Degrees = new Commons.Controls.NumberBox();
            this.lblDegree = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.Schools = new Commons.Controls.SearchBox();
            this.eduYearSelector1 = new Commons.Controls.Combo();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = global::ZalroNex.Properties.Settings.Default.FormBackColor;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Classes);
            this.groupBox1.Controls.Add(this.btnClear);
            this.groupBox1.Controls.Add(this.btnSearch);
            this.groupBox1.Controls.Add(this.lblField);
            this.groupBox1.Controls.Add(this.Fields);
            this.groupBox1.Controls.Add(this.cmbLevel);
            this.groupBox1.Controls.Add(this.lblTerms);
            this.groupBox1.Controls.Add(this.Degrees);
            this.groupBox1.Controls.Add(this.lblDegree);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.Schools);
            this.groupBox1.Controls.Add(this.eduYearSelector1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::ZalroNex.Properties.Settings.Default, "ForeColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::ZalroNex.Properties.Settings.Default, "FormBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.ForeColor = global::ZalroNex.Properties.Settings.Default.ForeColor;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(586, 179);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "جستجو";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(471, 117);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 16);
            this.label1.TabIndex = 118;
            this.label1.Text = "کلاس : ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Classes
            // 
            this.Classes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Classes.BackColor = System.Drawing.Color.White;
            this.Classes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Classes.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Classes.Location = new System.Drawing.Point(287, 137);
            this.Classes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Classes.MinCharSearch = 3;
            this.Classes.MinimumSize = new System.Drawing.Size(70, 24);
            this.Classes.Name = "Classes";
            this.Classes.ReturnValueIfNotSelected = ((long)(-1));
            this.Classes.SelectedId = ((long)(-1));
            this.Classes.ShowEditButton = true;
            this.Classes.ShowRowIndex = false;
            this.Classes.Size = new System.Drawing.Size(278, 24);
            this.Classes.TabIndex = 2;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.BackColor = global::ZalroNex.Properties.Settings.Default.ButtonBackColor;
            this.btnClear.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::ZalroNex.Properties.Settings.Default, "ButtonForeColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnClear.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::ZalroNex.Properties.Settings.Default, "ButtonBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnClear.ForeColor = global::ZalroNex.Properties.Settings.Default.ButtonForeColor;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.ImageKey = "clear.ico";
            this.btnClear.ImageList = this.imageList1;
            this.btnClear.Location = new System.Drawing.Point(16, 133);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(27, 28);
            this.btnClear.TabIndex = 7;
            this.btnClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 8; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the images are blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Delete, Cancel-16.png");
            this.imageList1.Images.SetKeyName(1, "Edit3.png");
            this.imageList1.Images.SetKeyName(2, "OK-16.png");
            this.imageList1.Images.SetKeyName(3, "plus_16.png");
            this.imageList1.Images.SetKeyName(4, "print-16.png");
            this.imageList1.Images.SetKeyName(5, "ReciveMony.png");
            this.imageList1.Images.SetKeyName(6, "Search.png");
            this.imageList1.Images.SetKeyName(7, "clear.ico");
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.BackColor = global::ZalroNex.Properties.Settings.Default.ButtonBackColor;
            this.btnSearch.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::ZalroNex.Properties.Settings.Default, "ButtonForeColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnSearch.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::ZalroNex.Properties.Settings.Default, "ButtonBackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSearch.ForeColor = global::ZalroNex.Properties.Settings.Default.ButtonForeColor;
            this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearch.ImageKey = "Search.png";
            this.btnSearch.ImageList = this.imageList1;
            this.btnSearch.Location = new System.Drawing.Point(49, 133);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(77, 28);
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "جستجو";
            this.btnSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblField
            // 
            this.lblField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblField.Enabled = false;
            this.lblField.Location = new System.Drawing.Point(175, 70);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(97, 16);
            this.lblField.TabIndex = 114;
            this.lblField.Text = "رشته تحصيلي : ";
            this.lblField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Fields
            // 
            this.Fields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Fields.BackColor = System.Drawing.Color.White;
            this.Fields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Fields.Enabled = false;
            this.Fields.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Fields.Location = new System.Drawing.Point(16, 90);
            this.Fields.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Fields.MinCharSearch = 3;
            this.Fields.MinimumSize = new System.Drawing.Size(70, 24);
            this.Fields.Name = "Fields";
            this.Fields.ReturnValueIfNotSelected = ((long)(-1));
            this.Fields.SelectedId = ((long)(-1));
            this.Fields.ShowEditButton = false;
            this.Fields.ShowRowIndex = false;
            this.Fields.Size = new System.Drawing.Size(253, 24);
            this.Fields.TabIndex = 4;
            this.Fields.ItemSelected += new Commons.Controls.SearchBox.ItemSelectedCompletedEventHandler(this.Fields_ItemSelected);
            // 
            // cmbLevel
            // 
            this.cmbLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel.FormattingEnabled = true;
            this.cmbLevel.Items.AddRange(new object[] {
            "پيش دبستاني",
            "ابتدائي",
            "راهنمائي",
            "متوسطه(دبيرستان و هنرستان و پيش دانشگاهي)",
            "ابتدایی دوره اول",
            "ابتدایی دوره دوم",
            "متوسطه دوره اول",
            "متوسطه دوره دوم",
            "هنرستان"});
            this.cmbLevel.Location = new System.Drawing.Point(16, 37);
            this.cmbLevel.Name = "cmbLevel";
            this.cmbLevel.Size = new System.Drawing.Size(253, 22);
            this.cmbLevel.TabIndex = 3;
            this.cmbLevel.SelectedIndexChanged += new System.EventHandler(this.cmbLevel_SelectedIndexChanged);
            // 
            // lblTerms
            // 
            this.lblTerms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTerms.Location = new System.Drawing.Point(175, 18);
            this.lblTerms.Name = "lblTerms";
            this.lblTerms.Size = new System.Drawing.Size(97, 16);
            this.lblTerms.TabIndex = 113;
            this.lblTerms.Text = "مقطع تحصيلي : ";
            this.lblTerms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Degrees
            // 
            this.Degrees.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Degrees.BackColor = System.Drawing.SystemColors.Window;
            this.Degrees.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Degrees.Enabled = false;
            this.Degrees.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Degrees.Location = new System.Drawing.Point(208, 139);
            this.Degrees.MaxLength = 2;
            this.Degrees.Name = "Degrees";
            this.Degrees.ReadOnly = false;
            this.Degrees.ShowZeroValue = false;
            this.Degrees.Size = new System.Drawing.Size(61, 22);
            this.Degrees.TabIndex = 5;
            this.Degrees.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.Degrees.UseAsCurrency = false;
            this.Degrees.Value = ((long)(0));
            // 
            // lblDegree
            // 
            this.lblDegree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDegree.Enabled = false;
            this.lblDegree.Location = new System.Drawing.Point(175, 120);
            this.lblDegree.Name = "lblDegree";
            this.lblDegree.Size = new System.Drawing.Size(97, 16);
            this.lblDegree.TabIndex = 112;
            this.lblDegree.Text = "پايه : ";
            this.lblDegree.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label21.Location = new System.Drawing.Point(471, 70);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(97, 16);
            this.label21.TabIndex = 108;
            this.label21.Text = "مدرسه : ";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Schools
            // 
            this.Schools.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Schools.BackColor = System.Drawing.Color.White;
            this.Schools.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Schools.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Schools.Location = new System.Drawing.Point(287, 90);
            this.Schools.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Schools.MinCharSearch = 3;
            this.Schools.MinimumSize = new System.Drawing.Size(70, 24);
            this.Schools.Name = "Schools";
            this.Schools.ReturnValueIfNotSelected = ((long)(-1));
            this.Schools.SelectedId = ((long)(-1));
            this.Schools.ShowEditButton = true;
            this.Schools.ShowRowIndex = false;
            this.Schools.Size = new System.Drawing.Size(278, 24);
            this.Schools.TabIndex = 1;
            this.Schools.ItemSelected += new Commons.Controls.SearchBox.ItemSelectedCompletedEventHandler(this.Schools_ItemSelected);
            // 
            // eduYearSelector1
            // 
            this.eduYearSelector1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.eduYearSelector1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.eduYearSelector1.FormattingEnabled = true;
            this.eduYearSelector1.Location = new System.Drawing.Point(287, 37);
            this.eduYearSelector1.Name = "eduYearSelector1";
            this.eduYearSelector1.ReturnValueIfNotSelected = ((long)(-1));
            this.eduYearSelector1.SelectedId = ((long)(-1));
            this.eduYearSelector1.SelectedKey = null;
            this.eduYearSelector1.ShowId = false;
            this.eduYearSelector1.Size = new System.Drawing.Size(278, 22);
            this.eduYearSelector1.TabIndex = 0;
            this.eduYearSelector1.SelectedIndexChanged += new System.EventHandler(this.eduYearSelector1_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(471, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 16);
            this.label5.TabIndex = 15;
            this.label5.Text = "سال تحصيلي : ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StudentSearchBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StudentSearchBox";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(586, 179);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Only the education year is required by default; the other five flags start false and are
        /// read solely by btnSearch_Click.
        /// </summary>
        private bool _EduYearMandatory = true;
        public bool EduYearMandatory
        {
            get { return _EduYearMandatory; }
            set { _EduYearMandatory = value; }
        }

        private bool _SchoolMandatory = false;
        public bool SchoolMandatory
        {
            get { return _SchoolMandatory; }
            set { _SchoolMandatory = value; }
        }
        private bool _ClassMandatory = false;
        public bool ClassMandatory
        {
            get { return _ClassMandatory; }
            set { _ClassMandatory = value; }
        }

        private bool _LevelMandatory = false;
        public bool LevelMandatory
        {
            get { return _LevelMandatory; }
            set { _LevelMandatory = value; }
        }
        private bool _FieldMandatory = false;
        public bool FieldMandatory
        {
            get { return _FieldMandatory; }
            set { _FieldMandatory = value; }
        }
        private bool _DegreeMandatory = false;
        public bool DegreeMandatory
        {
            get { return _DegreeMandatory; }
            set { _DegreeMandatory = value; }
        }

        /// <summary>
        /// Same shape as System.EventHandler; Searched is declared with this type.
        /// </summary>
        public delegate void SearchedCompletedEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Only builds the child controls; every list stays empty until LoadData is called.
        /// </summary>
        public StudentSearchBox()
            : base()
        {
            InitializeComponent();
        }
        #region Fill Data

        /// <summary>
        /// The order matters: years and schools must be filled before LoadClasses can read a year
        /// id and a school id from them.
        /// </summary>
        public void LoadData()
        {
            STYear.LoadEduYears(eduYearSelector1);
            LoadSchools();
            Fields.FillFromDb(DBAccess.GetDB(), CF.GetStudentFieldsSearchSetting());
        }
        /// <summary>
        /// Reads the affiliation type to choose the data source and whether the user may change the
        /// school; the first row is selected in both cases.
        /// </summary>
        private void LoadSchools()
        {
            SearchSettingClass setting = CF.GetSubSchoolsSearchSetting();
            //اگر سازمان است
            if (STVariables.VabastegiType != VabastegiTypes.Mojtama &&
                STVariables.VabastegiType != VabastegiTypes.MojtamaWithNazer)
            {
                // For any affiliation other than the two Mojtama kinds, the list is read from the
                // Org table instead.
                setting.table = "Org";
            }
            Schools.FillFromDb(DBAccess.GetDB(), setting);
            if (STVariables.VabastegiType != VabastegiTypes.Mojtama &&
                STVariables.VabastegiType != VabastegiTypes.MojtamaWithNazer)
            {
                // The box is left disabled, so btnClear_Click also skips it and the first-row
                // selection stays in place.
                this.Schools.Enabled = false;
            }
            Schools.SelectFirstRow();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Resets first, disabling and emptying grade and field, so only the branch for the new
        /// level turns inputs back on.
        /// </summary>
        private void cmbLevel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            lblDegree.Enabled = false;
            Degrees.Enabled = false;
            Degrees.Value = 0L;
            Fields.Enabled = false;
            lblField.Enabled = false;
            Fields.SelectItem(-1);

            // Index 0 to 3 maps to levels 2 to 5, and index 4 or more maps to index plus 86, so
            // index 4 gives 90 and index 8 gives 94. A cleared selection of -1 gives 1.
            LevelTypes level = cmbLevel.SelectedIndex < 4 ? (LevelTypes)(cmbLevel.SelectedIndex + 2) : (LevelTypes)(cmbLevel.SelectedIndex + 90 - 4);
            // Pre-school leaves grade and field disabled.
            if (level == LevelTypes.PishDabestani) { }
            else if (level == LevelTypes.Ebtedaei || level == LevelTypes.EbtedaeiAval ||
                level == LevelTypes.EbtedaeiDovom)
            {
                lblDegree.Enabled = true;
                Degrees.Enabled = true;
            }
            else if (level == LevelTypes.Rahnamaei || level == LevelTypes.MotevaseteAval)
            {
                lblDegree.Enabled = true;
                Degrees.Enabled = true;
            }
            else if (level == LevelTypes.Motevasete || level == LevelTypes.MotevaseteDovom || level == LevelTypes.Honarestan)
            {
                lblDegree.Enabled = true;
                this.Degrees.Enabled = true;
                Fields.Enabled = true;
                lblField.Enabled = true;
            }
        }

        /// <summary>
        /// Recomputes the level with the same index mapping as cmbLevel_SelectedIndexChanged and
        /// decides again whether the grade may be entered.
        /// </summary>
        private void Fields_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            long fieldId = Fields.GetItemAsLong();
            lblDegree.Enabled = false;
            this.Degrees.Enabled = false;
            LevelTypes level = cmbLevel.SelectedIndex < 4 ? (LevelTypes)(cmbLevel.SelectedIndex + 2) : (LevelTypes)(cmbLevel.SelectedIndex + 90 - 4);
            if (level == LevelTypes.PishDabestani) { }
            else if (level == LevelTypes.Ebtedaei || level == LevelTypes.EbtedaeiAval || level == LevelTypes.EbtedaeiDovom)
            {
                lblDegree.Enabled = true;
                this.Degrees.Enabled = true;
            }
            else if (level == LevelTypes.Rahnamaei ||
                level == LevelTypes.MotevaseteAval)
            {
                lblDegree.Enabled = true;
                this.Degrees.Enabled = true;
            }
            else if (level == LevelTypes.Motevasete)
            {
                // For this level, field ids 20 to 24 inclusive turn the grade off and reset it to
                // 0. For example, field 22 disables the grade, while field 25 enables it.
                if (fieldId >= 20L && fieldId <= 24L)
                {
                    lblDegree.Enabled = false;
                    this.Degrees.Enabled = false;
                    this.Degrees.Value = 0L;
                }
                else
                {
                    lblDegree.Enabled = true;
                    this.Degrees.Enabled = true;
                }
            }
            else if (level == LevelTypes.MotevaseteDovom)
            {
                lblDegree.Enabled = true;
                this.Degrees.Enabled = true;
            }
            else if (level == LevelTypes.Honarestan)
            {
                lblDegree.Enabled = true;
                this.Degrees.Enabled = true;
            }
        }
        /// <summary>
        /// Year, school, level and class are cleared only when enabled, while field and grade are
        /// always reset. Setting the level index to -1 raises SelectedIndexChanged when the index
        /// actually changes, which disables grade and field again.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            if (eduYearSelector1.Enabled)
                eduYearSelector1.SelectedIndex = -1;
            if (Schools.Enabled)
                Schools.SelectItem(-1);
            if (cmbLevel.Enabled)
                cmbLevel.SelectedIndex = -1;
            Fields.SelectItem(-1);
            Degrees.Value = 0L;
            if (Classes.Enabled)
                Classes.SelectItem(-1);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The year combo is set up with -1 as its not-selected value, and callers test for values
        /// above 0.
        /// </summary>
        public long EduYearId
        {
            get
            {
                return eduYearSelector1.SelectedId;
            }
            set
            {
                eduYearSelector1.SelectedId = value;
            }
        }
        public long SchoolId
        {
            get
            {
                return Schools.GetItemAsLong();
            }
            set
            {
                Schools.SelectItem(value);
            }
        }
        /// <summary>
        /// Turns the combo index back into a level id: index 2 gives 4, index 6 gives 92, and no
        /// selection gives -1.
        /// </summary>
        public long LevelId
        {
            get
            {
                if (cmbLevel.SelectedIndex >= 0 && cmbLevel.SelectedIndex < 4)
                {
                    return cmbLevel.SelectedIndex + 2L;
                }
                else if (cmbLevel.SelectedIndex >= 4)
                {
                    return cmbLevel.SelectedIndex + 86L;
                }
                return -1;
            }
            set
            {
                // A value of 90 or more selects index value minus 86 (92 selects 6). A value from
                // 2 to 89 selects index value minus 2. A value below 2 leaves the selection
                // unchanged.
                if (value >= 90L)
                {
                    cmbLevel.SelectedIndex = (int)value - 90 + 4;
                }
                else if (value >= 2L)
                    cmbLevel.SelectedIndex = (int)value - 2;
            }
        }
        public long FieldId
        {
            get
            {
                return Fields.GetItemAsLong();
            }
            set
            {
                Fields.SelectItem(value);
            }
        }
        public long ClassId
        {
            get
            {
                return Classes.GetItemAsLong();
            }
            set
            {
                Classes.SelectItem(value);
            }
        }
        /// <summary>
        /// 0 means no grade; Clear and the level and field handlers reset the grade to 0 to drop it
        /// from the filter.
        /// </summary>
        public long Degree
        {
            get
            {
                return Degrees.Value;
            }
            set
            {
                Degrees.Value = value;
            }
        }
        /// <summary>
        /// Returns an empty string when nothing is selected. Parts are joined with a bare AND
        /// between parenthesized terms. For example, year 3 with school 7 gives "(Student.ID IN
        /// (SELECT StudentId FROM StudentFiscalYears WHERE
        /// (StudentFiscalYears.EduYearId=3)AND(StudentFiscalYears.SchoolId=7)))".
        /// </summary>
        public string GetCondition()
        {
            string cn = "";
            if (EduYearId > 0 || LevelId > 0 || FieldId > 0 || Degree > 0)
            {
                if (EduYearId > 0)
                {
                    if (!cn.Equals(""))
                        cn += "AND";
                    cn += "(StudentFiscalYears.EduYearId=" + EduYearId + ")";
                }
                if (LevelId > 0)
                {
                    if (!cn.Equals(""))
                        cn += "AND";
                    cn += "(StudentFiscalYears.LevelId=" + LevelId + ")";
                }
                if (FieldId > 0)
                {
                    if (!cn.Equals(""))
                        cn += "AND";
                    cn += "(StudentFiscalYears.FieldId=" + FieldId + ")";

                }
                if (Degree > 0)
                {
                    if (!cn.Equals(""))
                        cn += "AND";
                    cn += "(StudentFiscalYears.Degree=" + Degree + ")";
                }
                // When a year, level, field or grade filter is present, the school is matched on
                // the fiscal-year row, not on Student.
                if (SchoolId > 0)
                {
                    if (!cn.Equals(""))
                        cn += "AND";
                    cn += "(StudentFiscalYears.SchoolId=" + SchoolId + ")";
                }
                // The outer test ensures at least one term was added above, so the subquery's
                // WHERE is never empty.
                cn = "(Student.ID IN (SELECT StudentId FROM StudentFiscalYears WHERE " + cn + "))";
            }
            else
            {
                // In this branch cn is still empty, so the school filter applies to
                // Student.SchoolId directly.
                if (SchoolId > 0)
                {
                    if (!cn.Equals(""))
                        cn += "AND";
                    cn += "(Student.SchoolId=" + SchoolId + ")";
                }
            }

            // The class filter is added in both branches, through the class-membership table.
            if (ClassId > 0)
            {
                if (!cn.Equals(""))
                    cn += "AND";
                cn += "(Student.ID IN (SELECT StudentId FROM SchoolClassStudents WHERE ClassID=" + ClassId + "))";
            }
            return cn;
        }
        #endregion

        public event SearchedCompletedEventHandler Searched;
        /// <summary>
        /// Calls Searched directly, and the empty catch discards any exception, including the one
        /// raised when no handler is attached or thrown by a handler.
        /// </summary>
        public void RaisSearchedEvent()
        {
            try
            {
                System.EventArgs e = new System.EventArgs();
                Searched(this, e);
            }
            catch { }
        }

        /// <summary>
        /// Checks year, school, class, level, field and grade in that order. The first required
        /// value that is missing gets focus and a message, and nothing else runs on that click.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (_EduYearMandatory && EduYearId <= 0)
            {
                eduYearSelector1.Focus();
                FarsiMSG.Show("سال تحصيلي را انتخاب نمائيد");
            }
            else if (_SchoolMandatory && SchoolId <= 0)
            {
                Schools.Focus();
                FarsiMSG.Show("مدرسه را انتخاب نمائيد");
            }
            else if (_ClassMandatory && ClassId <= 0)
            {
                Classes.Focus();
                FarsiMSG.Show("کلاس را انتخاب نمائيد");
            }
            else if (_LevelMandatory && LevelId <= 0)
            {
                cmbLevel.Focus();
                FarsiMSG.Show("مقطع تحصيلي را انتخاب نمائيد");
            }
            else if (_FieldMandatory && FieldId <= 0)
            {
                Fields.Focus();
                FarsiMSG.Show("رشته تحصيلي را انتخاب نمائيد");
            }
            else if (_DegreeMandatory && Degree <= 0)
            {
                Degrees.Focus();
                FarsiMSG.Show("پايه تحصيلي را انتخاب نمائيد");
            }
            else
                RaisSearchedEvent();
        }
        /// <summary>
        /// Refills the class list for the current year id and school id, so it must run again
        /// whenever either of them changes.
        /// </summary>
        private void LoadClasses()
        {
            Classes.FillFromDb(DBAccess.GetDB(),
                CF.GetClassesSearchSetting(eduYearSelector1.SelectedId, Schools.GetItemAsLong()));
        }

        /// <summary>
        /// A new year changes the classes on offer.
        /// </summary>
        private void eduYearSelector1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadClasses();
        }

        /// <summary>
        /// A newly chosen school changes the classes on offer.
        /// </summary>
        private void Schools_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            LoadClasses();
        }
    }
}
