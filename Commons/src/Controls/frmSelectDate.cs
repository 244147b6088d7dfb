/*
 * A pop-up month grid for picking a date that it reads from and writes back to a FaDate owner as a
 * yyyyMMdd number. SetDate loads a date into the year box, month list and day grid. ShowDays fills
 * the 6×7 grid from DateTimeManager, and SelectDay highlights the current day. Changes to the
 * year, month or day call SetParentDate, which pushes the value to the owner. The form is hidden
 * rather than closed, so one instance can be reused. Two flags mute the change handlers while the
 * code itself updates the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Commons.Controls
{
    public class frmSelectDate : Form
    {
        private Button btnOk;
        private DataGridView dgv1;
        private DataGridViewTextBoxColumn d0;
        private DataGridViewTextBoxColumn d1;
        private DataGridViewTextBoxColumn d2;
        private DataGridViewTextBoxColumn d3;
        private DataGridViewTextBoxColumn d4;
        private DataGridViewTextBoxColumn d5;
        private DataGridViewTextBoxColumn d6;
        private ComboBox cmb;
        private TextBox yy;
        private Button btnDecrease;
        private Button btnIncrease;
        private Label label1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Day of the month remembered across month and year changes. It is clamped when the new
        /// month is shorter.
        /// </summary>
        private int currentDay = 1;
        /// <summary>
        /// Year restored into yy when its text does not parse as a number.
        /// </summary>
        private int currentYear = 1300;
        FaDate myParent = null;
        /// <summary>
        /// The grid gets a fixed six rows of seven cells, which holds any month's layout of up to
        /// 42 slots. ShowDays, SelectDay and getSelectedDay all index exactly 6×7.
        /// </summary>
        public frmSelectDate(FaDate myParent)
        {
            InitializeComponent();
            
            this.myParent = myParent;
            dgv1.Rows.Add(6);
            for (int index = 1; index <= 6; index++)
            {
                DataGridViewRow dgvr  = dgv1.Rows[index-1];
                for (int indexCell = 1; indexCell <= 7; indexCell++)
                {
                    dgvr.Cells[indexCell - 1].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }

            }
        }

        /// <summary>
        /// While true, the yy and cmb change handlers return at once, so SetDate can set both
        /// controls without pushing half-updated dates to the owner.
        /// </summary>
        private bool isFirstTime2 = true;
        /// <summary>
        /// While true, dgv1_SelectionChanged ignores selection changes made by SelectDay.
        /// </summary>
        public bool isFirstTime = false;
        /// <summary>
        /// Builds yyyyMMdd from yy, cmb and currentDay. For example, year 1234, month index 2 and
        /// day 7 give "1234"+"03"+"07" = 12340307. Returns -1 for years outside 1000–9999. With no
        /// month selected, index -1 yields "00" for the month.
        /// </summary>
        public long GetDate()
        {
            try
            {
                Convert.ToInt32(yy.Text.Trim());
            }
            catch
            {
                // Assigning yy.Text here fires yy_TextChanged unless isFirstTime2 is set.
                yy.Text = currentYear.ToString();
            }
            int yearTemp = Convert.ToInt32(yy.Text.Trim());
            if (yearTemp > 9999 || yearTemp < 1000)
            {
                return -1;
            }

            string dateTemp = yy.Text.Trim();
            int monthTemp = cmb.SelectedIndex + 1;
            if (monthTemp < 10)
            {
                dateTemp += "0" + monthTemp;
            }
            else
            {
                dateTemp += monthTemp;
            }
            if (currentDay < 10)
            {
                dateTemp += "0" + currentDay;
            }
            else
            {
                dateTemp += currentDay;
            }
            
            return Convert.ToInt64(dateTemp);
        }

        public void SetDate(long date)
        {
            // Zero or negative input falls back to today's date.
            if (!(date > 0))
            {
                date = DateTimeManager.GetNowDateLong();;
            }
            // Assumes at least eight digits laid out as yyyyMMdd.
            int year = Convert.ToInt32(date.ToString().Substring(0, 4));
            int month = Convert.ToInt32(date.ToString().Substring(4, 2));
            int day = Convert.ToInt32(date.ToString().Substring(6, 2));
            // Mutes the cmb and yy handlers so the grid is drawn once, below, instead of once per
            // control change. A month outside 1–12 leaves cmb unchanged.
            isFirstTime2 = true;
            if (month >= 1 && month <= 12)
            {
                cmb.SelectedIndex = month - 1;
            }
            yy.Text = year.ToString();
            isFirstTime2 = false;
            currentDay = day;
            currentYear= year;
            if (ShowDays() == false) return ;
            SelectDay(currentDay);

        }
       
        private int GetFirstDayIndex(int year, int month)
        {
            return DateTimeManager.GetMonthFirstDay(Convert.ToInt32(yy.Text.Trim()), cmb.SelectedIndex + 1);
        }
        
        /// <summary>
        /// Returns false, leaving the grid as it was, if the year is blank or GetDate rejects it.
        /// Otherwise counting starts in row 1 at the column given by the month's first-day index.
        /// Each cell gets the next day number, and cells past monthDays become blank. For example,
        /// with first index 2 and 30 days, row 1 reads blank, blank, 1…5, and the last filled cell
        /// holds 30.
        /// </summary>
        private bool ShowDays()
        {
            if (yy.Text.Trim().Equals("")) return false;
            if (!(GetDate() > 0)) return false;
            int currentFirstDayIndex = GetFirstDayIndex(Convert.ToInt32(yy.Text.Trim()), cmb.SelectedIndex + 1);
            DataGridViewRow item;
            string tt = "";
            int monthDays = DateTimeManager.GetMonthDays(Convert.ToInt32(yy.Text.Trim()), cmb.SelectedIndex + 1);
            for (int index = 1; index <= 6; index++)
            {
                item = dgv1.Rows[index - 1];
                for (int indexCell = 1; indexCell <= 7; indexCell++)
                {
                    
                    // Counting can only start in row 1. Once tt goes blank after the last day, it
                    // stays blank for the rest of the grid.
                    if (index == 1 && tt.Equals("") && (indexCell - 1) == currentFirstDayIndex)
                    {
                        tt = "0";
                    }
                    if (!tt.Equals(""))
                    {
                        tt = Convert.ToString(Convert.ToInt32(tt) + 1);
                        if (Convert.ToInt32(tt) > monthDays)
                        {
                            tt = "";
                        }
                        
                    }

                    item.Cells[indexCell-1].Value = tt;
                }


            }
            return true;
        }

        /// <summary>
        /// Losing focus hides the form and tells the owner through its event, just as if it had
        /// closed.
        /// </summary>
        private void frmSelectDate_Deactivate(object sender, EventArgs e)
        {
            this.Hide();
            myParent.RaisAfterSelectDateFormClosedEvent();
        }

        /// <summary>
        /// Clears every cell's highlight, then selects the cell whose text equals dd. Each Selected
        /// change is wrapped in isFirstTime so dgv1_SelectionChanged does not treat it as a user
        /// pick.
        /// </summary>
        private void SelectDay(int dd)
        {
            DataGridViewRow item;
            for (int index = 1; index <= 6; index++)
            {
                item = dgv1.Rows[index - 1];
                for (int indexCell = 1; indexCell <= 7; indexCell++)
                {
                    item.Cells[indexCell - 1].Style.BackColor = Color.White;
                    isFirstTime = true;
                    item.Cells[indexCell - 1].Selected = false;
                    isFirstTime = false;
                    if (item.Cells[indexCell - 1].Value != null)
                    {
                        if (item.Cells[indexCell - 1].Value.ToString().Equals(dd.ToString()))
                        {
                            isFirstTime = true;
                            item.Cells[indexCell - 1].Selected = true;
                            isFirstTime = false;
                        }
                    }

                    
                }


            }

        }

        /// <summary>
        /// Returns the number in the last selected cell scanned, or 1 if none is selected.
        /// </summary>
        private int getSelectedDay()
        {
            DataGridViewRow item;
            int result=1;
            for (int index = 1; index <= 6; index++)
            {
                item = dgv1.Rows[index - 1];
                for (int indexCell = 1; indexCell <= 7; indexCell++)
                {

                    if (item.Cells[indexCell - 1].Selected )
                    {
                        result= Convert.ToInt32(item.Cells[indexCell - 1].Value.ToString());
                    }

                }
            }
            return result;
        }
        
        private void cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(isFirstTime2)return;
            if (ShowDays() == false) return;
            int monthDays = DateTimeManager.GetMonthDays(Convert.ToInt32(yy.Text.Trim()), cmb.SelectedIndex + 1);
            // For example, day 31 kept from a 31-day month becomes 30 when switching to a 30-day
            // month.
            if (currentDay > monthDays) currentDay = monthDays;
            SelectDay(currentDay);
            SetParentDate();
        }

        private void dgv1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            // Header clicks report -1 for the row or column. Blank cells outside the month are
            // ignored too.
            if (e.RowIndex == -1) return;
            if (e.ColumnIndex == -1) return;
            if (dgv1.CurrentCell.Value == null)
            {
                return;
            }
            if (dgv1.CurrentCell.Value.ToString().Equals(""))
            {
                return;
            }

            if (!(GetDate() > 0)) return;
            SetParentDate();
            // Selects all of the owner's dd text and focuses it, so typing replaces it.
            myParent.dd.SelectionStart = 0;
            myParent.dd.SelectionLength = myParent.dd.Text.Length;
            myParent.dd.Focus();
            this.Hide();
        }

        private void dgv1_CurrentCellChanged(object sender, EventArgs e)
        {
        
        }

        private void dgv1_SelectionChanged(object sender, EventArgs e)
        {
            
            if (isFirstTime) return;
            // A user click on a numbered cell becomes the new day, is pushed to the owner and
            // hides the form.
            if ( dgv1.CurrentCell.Value!=null   )
            {
                if (!dgv1.CurrentCell.Value.ToString().Equals(""))
                {
                    currentDay = Convert.ToInt32(dgv1.CurrentCell.Value.ToString());
                    SetParentDate();
                    this.Hide();

                    
                }
            }
            // Re-highlights currentDay. After a click on a blank cell, this puts the highlight
            // back on the previous day.
            SelectDay(currentDay);

        }

        private void SetParentDate()
        {
            // Pushes only a date that passes GetDate's year check.
            if (!(GetDate() > 0)) return;
            myParent.SetDate(GetDate());
        }

        private void yy_TextChanged(object sender, EventArgs e)
        {
            if(isFirstTime2)
                return;
            try
            {
                Convert.ToInt32(yy.Text.Trim());
            }
            catch
            {
                // Putting the last good year back fires this handler again, this time with numeric
                // text.
                yy.Text = currentYear.ToString();
                return;
            }
            int yearTemp = Convert.ToInt32(yy.Text.Trim());
            // Stored even when out of range. ShowDays then returns false through GetDate, so the
            // grid and owner keep their old values.
            currentYear = yearTemp;
            
            if (ShowDays() == false) return;
            SelectDay(currentDay);
            SetParentDate();
        }

        private void btnIncrease_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops at 9999. Setting yy.Text fires yy_TextChanged, which redraws the grid and
                // updates the owner. Text that does not parse is ignored.
                if (!(Convert.ToInt32(yy.Text.Trim()) < 9999)) return;
                yy.Text = Convert.ToString(Convert.ToInt32(yy.Text.Trim()) + 1);
            }
            catch
            { }

        }

        private void btnDecrease_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops at 1000, the lower bound GetDate accepts.
                if (!(Convert.ToInt32(yy.Text.Trim()) > 1000)) return;
                yy.Text = Convert.ToString(Convert.ToInt32(yy.Text.Trim()) - 1);
            }
            catch
            { }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (GetDate() <= 0)
            {
                return;
            }
            SetParentDate();
            this.Hide();
        }

        private void btnNow_Click(object sender, EventArgs e)
        {

        }

        private void frmSelectDate_Activated(object sender, EventArgs e)
        {
            // Refreshed on every activation, so the label shows today's date even after the form
            // has been hidden for a long time.
            label1.Text =  "امروز : "+ DateTimeManager.ChangeDate(DateTimeManager.GetNowDateLong());
        }

        private void label1_Click(object sender, EventArgs e)
        {
            // SetDate mutes the change handlers, so the date must be pushed to the owner
            // separately.
            SetDate(DateTimeManager.GetNowDateLong());

            SetParentDate();
        }

        private void label1_MouseEnter(object sender, EventArgs e)
        {
            label1.ForeColor = System.Drawing.Color.Red;
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            // Restores the Blue set in InitializeComponent.
            label1.ForeColor = System.Drawing.Color.Blue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The cmb items are in month order, so SelectedIndex + 1 is the month
        /// number. The yy box has MaxLength 4. The form is fixed at 200×225, RightToLeft, and the
        /// seven day columns are each 25 wide.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            this.btnOk = new Button();
            this.dgv1 = new DataGridView();
            this.d0 = new DataGridViewTextBoxColumn();
            this.d1 = new DataGridViewTextBoxColumn();
            this.d2 = new DataGridViewTextBoxColumn();
            this.d3 = new DataGridViewTextBoxColumn();
            this.d4 = new DataGridViewTextBoxColumn();
            this.d5 = new DataGridViewTextBoxColumn();
            this.d6 = new DataGridViewTextBoxColumn();
            this.cmb = new ComboBox();
            this.yy = new TextBox();
            this.btnDecrease = new Button();
            this.btnIncrease = new Button();
            this.label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.btnOk.Location = new Point(133, 193);
            this.btnOk.Margin = new Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(53, 26);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "تائيد";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // dgv1
            // 
            this.dgv1.AllowUserToAddRows = false;
            this.dgv1.AllowUserToDeleteRows = false;
            this.dgv1.AllowUserToResizeColumns = false;
            this.dgv1.AllowUserToResizeRows = false;
            this.dgv1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Highlight;
            headerStyle.Font = new Font("Tahoma", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dgv1.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgv1.ColumnHeadersHeight = 20;
            this.dgv1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv1.Columns.AddRange(new DataGridViewColumn[] {
            this.d0,
            this.d1,
            this.d2,
            this.d3,
            this.d4,
            this.d5,
            this.d6});
            this.dgv1.Cursor = Cursors.Hand;
            this.dgv1.Location = new Point(9, 34);
            this.dgv1.Margin = new Padding(2);
            this.dgv1.MultiSelect = false;
            this.dgv1.Name = "dgv1";
            this.dgv1.ReadOnly = true;
            this.dgv1.RowHeadersVisible = false;
            this.dgv1.RowTemplate.DefaultCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.dgv1.RowTemplate.Height = 20;
            this.dgv1.ScrollBars = ScrollBars.None;
            this.dgv1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgv1.Size = new Size(177, 155);
            this.dgv1.TabIndex = 5;
            this.dgv1.CurrentCellChanged += new EventHandler(this.dgv1_CurrentCellChanged);
            this.dgv1.SelectionChanged += new EventHandler(this.dgv1_SelectionChanged);
            this.dgv1.CellContentClick += new DataGridViewCellEventHandler(this.dgv1_CellContentClick);
            // 
            // d0
            // 
            this.d0.HeaderText = "ش";
            this.d0.Name = "d0";
            this.d0.ReadOnly = true;
            this.d0.Resizable = DataGridViewTriState.False;
            this.d0.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.d0.Width = 25;
            // 
            // d1
            // 
            this.d1.HeaderText = "ي";
            this.d1.Name = "d1";
            this.d1.ReadOnly = true;
            this.d1.Resizable = DataGridViewTriState.False;
            this.d1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.d1.Width = 25;
            // 
            // d2
            // 
            this.d2.HeaderText = "د";
            this.d2.Name = "d2";
            this.d2.ReadOnly = true;
            this.d2.Resizable = DataGridViewTriState.False;
            this.d2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.d2.Width = 25;
            // 
            // d3
            // 
            this.d3.HeaderText = "س";
            this.d3.Name = "d3";
            this.d3.ReadOnly = true;
            this.d3.Resizable = DataGridViewTriState.False;
            this.d3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.d3.Width = 25;
            // 
            // d4
            // 
            this.d4.HeaderText = "چ";
            this.d4.Name = "d4";
            this.d4.ReadOnly = true;
            this.d4.Resizable = DataGridViewTriState.False;
            this.d4.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.d4.Width = 25;
            // 
            // d5
            // 
            this.d5.HeaderText = "پ";
            this.d5.Name = "d5";
            this.d5.ReadOnly = true;
            this.d5.Resizable = DataGridViewTriState.False;
            this.d5.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.d5.Width = 25;
            // 
            // d6
            // 
            this.d6.HeaderText = "ج";
            this.d6.Name = "d6";
            this.d6.ReadOnly = true;
            this.d6.Resizable = DataGridViewTriState.False;
            this.d6.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.d6.Width = 25;
            // 
            // cmb
            // 
            this.cmb.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.cmb.FormattingEnabled = true;
            this.cmb.Items.AddRange(new object[] {
            "فروردين",
            "ارديبهشت",
            "خرداد",
            "تير",
            "مرداد",
            "شهريور",
            "مهر",
            "آبان",
            "آذر",
            "دي",
            "بهمن",
            "اسفند"});
            this.cmb.Location = new Point(103, 6);
            this.cmb.Name = "cmb";
            this.cmb.Size = new Size(83, 21);
            this.cmb.TabIndex = 1;
            this.cmb.SelectedIndexChanged += new EventHandler(this.cmb_SelectedIndexChanged);
            // 
            // yy
            // 
            this.yy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.yy.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.yy.Location = new Point(26, 5);
            this.yy.MaxLength = 4;
            this.yy.Name = "yy";
            this.yy.Size = new Size(55, 23);
            this.yy.TabIndex = 3;
            this.yy.TextAlign = HorizontalAlignment.Center;
            this.yy.TextChanged += new EventHandler(this.yy_TextChanged);
            // 
            // btnDecrease
            // 
            this.btnDecrease.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDecrease.Location = new Point(8, 5);
            this.btnDecrease.Margin = new Padding(0);
            this.btnDecrease.Name = "btnDecrease";
            this.btnDecrease.Size = new Size(17, 23);
            this.btnDecrease.TabIndex = 4;
            this.btnDecrease.Text = ">";
            this.btnDecrease.UseVisualStyleBackColor = true;
            this.btnDecrease.Click += new EventHandler(this.btnDecrease_Click);
            // 
            // btnIncrease
            // 
            this.btnIncrease.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnIncrease.Location = new Point(83, 5);
            this.btnIncrease.Margin = new Padding(0);
            this.btnIncrease.Name = "btnIncrease";
            this.btnIncrease.Size = new Size(17, 23);
            this.btnIncrease.TabIndex = 2;
            this.btnIncrease.Text = "<";
            this.btnIncrease.UseVisualStyleBackColor = true;
            this.btnIncrease.Click += new EventHandler(this.btnIncrease_Click);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.label1.Cursor = Cursors.Hand;
            this.label1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.label1.ForeColor = Color.Blue;
            this.label1.Location = new Point(12, 197);
            this.label1.Name = "label1";
            this.label1.Size = new Size(116, 18);
            this.label1.TabIndex = 7;
            this.label1.Text = "-";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.MouseLeave += new EventHandler(this.label1_MouseLeave);
            this.label1.Click += new EventHandler(this.label1_Click);
            this.label1.MouseEnter += new EventHandler(this.label1_MouseEnter);
            // 
            // frmSelectDate
            // 
            this.AutoScaleDimensions = new SizeF(4F, 10F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.GradientInactiveCaption;
            this.ClientSize = new Size(198, 223);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnIncrease);
            this.Controls.Add(this.btnDecrease);
            this.Controls.Add(this.yy);
            this.Controls.Add(this.cmb);
            this.Controls.Add(this.dgv1);
            this.Controls.Add(this.btnOk);
            this.Font = new Font("Tahoma", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(2);
            this.MaximumSize = new Size(200, 225);
            this.MinimumSize = new Size(200, 225);
            this.Name = "frmSelectDate";
            this.RightToLeft = RightToLeft.Yes;
            this.Deactivate += new EventHandler(this.frmSelectDate_Deactivate);
            this.Activated += new EventHandler(this.frmSelectDate_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
