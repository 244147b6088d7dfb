/*
 * A right-to-left date entry control made of three text boxes for year, month and day plus a
 * button that opens a frmSelectDate picker. Dates come in through the SetDate overloads: the
 * DateTime form passes through the numeric form, which reaches the string form for any positive
 * value. Dates go out through GetDate, GetDateLong and GetDateString, each of which first checks
 * IsValidDate. The isFirstTime flag links the setters and the TextChanged handlers: while it is
 * true, text changes made in code still raise DateChanged but skip the automatic focus jumps. The
 * arrow keys move focus between the button and the three boxes in a loop, and the control holds
 * its height at 23 and its RightToLeft at Yes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Commons.Controls
{
    [DefaultEvent("DateChanged")]
    public partial class FaDate : UserControl
    {
        #region EVENTS

        /// <summary>
        /// Signature shared by DateChanged subscribers; the control raises the event from each of
        /// the three TextChanged handlers.
        /// </summary>
        public delegate void DateChangedCompletedEventHandler(object sender, System.EventArgs e);
        // Event declaration
        private event DateChangedCompletedEventHandler DateChangedCompleted;

        /// <summary>
        /// Public wrapper over the private DateChangedCompleted field; add and remove only combine
        /// or remove delegates on that field.
        /// </summary>
        public event DateChangedCompletedEventHandler DateChanged
        {
            add { DateChangedCompleted = (DateChangedCompletedEventHandler)System.Delegate.Combine(DateChangedCompleted, value); }
            remove { DateChangedCompleted = (DateChangedCompletedEventHandler)System.Delegate.Remove(DateChangedCompleted, value); }
        }

        private void cmbItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With no subscriber the field is null and the call throws; the empty catch absorbs
            // that, and it also absorbs anything a subscriber throws.
            try
            {
                this.DateChangedCompleted(this, e);
            }
            catch { }
        }

        public delegate void BeforSelectDateFormShownCompletedEventHandler(object sender, System.EventArgs e);
        // Event declaration
        private event BeforSelectDateFormShownCompletedEventHandler BeforSelectFormShownCompleted;

        /// <summary>
        /// Raised in btnSelectDate_Click after the picker form is positioned and just before it is
        /// shown, so subscribers can still change the form.
        /// </summary>
        public event BeforSelectDateFormShownCompletedEventHandler BeforSelectDateFormShown
        {
            add { BeforSelectFormShownCompleted = (BeforSelectDateFormShownCompletedEventHandler)System.Delegate.Combine(BeforSelectFormShownCompleted, value); }
            remove { BeforSelectFormShownCompleted = (BeforSelectDateFormShownCompletedEventHandler)System.Delegate.Remove(BeforSelectFormShownCompleted, value); }
        }

        public delegate void AfterSelectDateFormClosedCompletedEventHandler(object sender, EventArgs e);
        // Event declaration
        private event AfterSelectDateFormClosedCompletedEventHandler AfterSelectFormClosedCompleted;

        public event AfterSelectDateFormClosedCompletedEventHandler AfterSelectDateFormClosed
        {
            add { AfterSelectFormClosedCompleted = (AfterSelectDateFormClosedCompletedEventHandler)System.Delegate.Combine(AfterSelectFormClosedCompleted, value); }
            remove { AfterSelectFormClosedCompleted = (AfterSelectDateFormClosedCompletedEventHandler)System.Delegate.Remove(AfterSelectFormClosedCompleted, value); }
        }

        /// <summary>
        /// Public so that code outside the control can raise AfterSelectDateFormClosed; the event
        /// arguments passed are null, not EventArgs.Empty.
        /// </summary>
        public void RaisAfterSelectDateFormClosedEvent()
        {
            try
            {
                this.AfterSelectFormClosedCompleted(this, null);
            }
            catch
            { }
        }


        public delegate void KeyDownCompletedEventHandler(object sender, System.Windows.Forms.KeyEventArgs e);
        // Event declaration
        private event KeyDownCompletedEventHandler OnKeyPressedCompleted;

        /// <summary>
        /// Forwards KeyDown events of the control itself, from FaDate_KeyDown; keys pressed inside
        /// the child text boxes go to those boxes' own handlers.
        /// </summary>
        public event KeyDownCompletedEventHandler OnKeyPressed
        {
            add { OnKeyPressedCompleted = (KeyDownCompletedEventHandler)System.Delegate.Combine(OnKeyPressedCompleted, value); }
            remove { OnKeyPressedCompleted = (KeyDownCompletedEventHandler)System.Delegate.Remove(OnKeyPressedCompleted, value); }
        }

        #endregion EVENTS

        /// <summary>
        /// While true, the TextChanged handlers return before moving focus. SetDate(string) and
        /// repairTexts set it around their text writes, so filling the boxes in code does not jump
        /// the caret.
        /// </summary>
        private bool isFirstTime = true;
        /// <summary>
        /// The background colour used while the control is enabled; FaDate_BackColorChanged updates
        /// it, and FaDate_EnabledChanged restores it when the control is enabled again.
        /// </summary>
        private Color enabledColor = System.Drawing.Color.White;
        /// <summary>
        /// The picker form is created lazily on the first button click and then reused for every
        /// later click.
        /// </summary>
        private frmSelectDate frmSelDate = null;
        /// <summary>
        /// The point inside the button where the mouse was pressed, saved by
        /// btnSelectDate_MouseDown; btnSelectDate_Click subtracts it so the picker lines up with
        /// the button's edges rather than the cursor.
        /// </summary>
        private int btnMouseX = 0;
        private int btnMouseY = 0;

        //***********************************************************************
        public FaDate()
        {
            // The flag is still true while the designer code runs, so the focus logic in the
            // TextChanged handlers is skipped during setup.
            InitializeComponent();
            ToolTip tip = new ToolTip();
            tip.SetToolTip(this.btnSelectDate, "انتخاب تاريخ");
            isFirstTime = false;
            this.yy.Focus();
        }

        /// <summary>
        /// Only the getter is overridden, so Font reports the year box's font while setting it
        /// still goes through the base setter and raises FontChanged.
        /// </summary>
        public override Font Font
        {
            get
            {
                return this.yy.Font;
            }
        }

        /// <summary>
        /// Passes the enabled state to all three boxes and the button, then repaints every part
        /// with one colour so the control looks like one field.
        /// </summary>
        private void FaDate_EnabledChanged(object sender, EventArgs e)
        {
            this.btnSelectDate.Enabled = this.Enabled;
            this.dd.Enabled = this.Enabled;
            this.mm.Enabled = this.Enabled;
            this.yy.Enabled = this.Enabled;

            if (this.Enabled)
            {
                this.BackColor = enabledColor;
                this.btnSelectDate.BackColor = enabledColor;
                this.dd.BackColor = enabledColor;
                this.mm.BackColor = enabledColor;
                this.yy.BackColor = enabledColor;
                label1.BackColor = enabledColor;
                label2.BackColor = enabledColor;
            }
            else
            {
                // The fixed grey is assigned to BackColor, but FaDate_BackColorChanged returns
                // early while the control is disabled, so enabledColor keeps the previous colour.
                this.BackColor = Color.FromArgb(235, 235, 235);
                this.btnSelectDate.BackColor = this.BackColor;
                this.dd.BackColor = this.BackColor;
                this.mm.BackColor = this.BackColor;
                this.yy.BackColor = this.BackColor;
                label1.BackColor = this.BackColor;
                label2.BackColor = this.BackColor;
            }
        }

        /// <summary>
        /// Copies a new background to every child and stores it as enabledColor; the early return
        /// keeps the disabled grey from being stored.
        /// </summary>
        private void FaDate_BackColorChanged(object sender, EventArgs e)
        {
            if (!this.Enabled) return;
            this.btnSelectDate.BackColor = this.BackColor;
            this.dd.BackColor = this.BackColor;
            this.mm.BackColor = this.BackColor;
            this.yy.BackColor = this.BackColor;
            label1.BackColor = this.BackColor;
            label2.BackColor = this.BackColor;
            enabledColor = this.BackColor;
        }

        //***********************************************************************
        public void SetDate(string date)
        {
            // Accepts ten characters as yyyy?mm?dd or eight as yy?mm?dd. The separator positions
            // are skipped and never checked, so any character works there. A null string throws at
            // the Length check.
            if (date.Length != 8&&date.Length!=10)
            {
                throw new Exception("تاريخ نامعتبر است");
            }
            int year, month, day;
            try
            {
                if (date.Length == 10)
                {
                    // For "1399/05/07": year is 1399 from indexes 0 to 3, month 5 from indexes 5
                    // and 6, day 7 from indexes 8 and 9.
                    year = Convert.ToInt32(date.Substring(0, 4));
                    month = Convert.ToInt32(date.Substring(5, 2));
                    day = Convert.ToInt32(date.Substring(8, 2));
                }
                else
                {
                    year = Convert.ToInt32(date.Substring(0, 2));
                    month = Convert.ToInt32(date.Substring(3, 2));
                    day = Convert.ToInt32(date.Substring(6, 2));
                }
           }
            catch
            {
                throw new Exception("تاريخ نامعتبر است");
            }
            if (month <= 0 || month > 12)
            {
                throw new Exception("تاريخ نامعتبر است");
            }
            // The day is only checked against 31 here and not against the month's real length, so
            // a value such as 12/31 can be stored and then fail IsValidDate.
            if (day <= 0 || day > 31)
            {
                throw new Exception("تاريخ نامعتبر است");
            }
            // The flag keeps these three writes from triggering the auto-advance focus logic,
            // although each write still raises DateChanged.
            isFirstTime = true;
            this.yy.Text = year.ToString();
            // Month and day are padded to two digits; the year is written as parsed, so a
            // two-digit year stays two digits.
            if (month < 10) mm.Text = "0" + month.ToString(); else mm.Text = month.ToString();
            if (day < 10) dd.Text = "0" + day.ToString(); else dd.Text = day.ToString();
            isFirstTime = false;
        }
        public void SetDate(long date)
        {
            // Zero or a negative value clears all three boxes instead of throwing; DateChanged
            // then fires once for each box that changes.
            if (date <= 0)
            {
                dd.Text = "";
                mm.Text = "";
                yy.Text = "";
            }
            else
            {
                // Only six-digit (100000 to 999999) and eight-digit (10000000 to 99999999) values
                // pass; five digits or fewer, seven digits and nine or more throw.
                if (date <= 99999 || date >= 100000000 || (date > 999999 && date <= 9999999))
                {
                    throw new Exception("تاريخ نامعتبر است");
                }
                string str = date.ToString();
                // 990507 becomes "99/05/07" and 13990507 becomes "1399/05/07", the two layouts
                // SetDate(string) accepts.
                if (str.Length == 6)
                {
                    str = str.Substring(0, 2) + "/" + str.Substring(2, 2) + "/" + str.Substring(4, 2);
                }
                else
                {
                    str = str.Substring(0, 4) + "/" + str.Substring(4, 2) + "/" + str.Substring(6, 2);
                }
                SetDate(str);
            }
        }

        /// <summary>
        /// Uses DateTimeManager to turn the DateTime into the numeric yyyymmdd-style value, then
        /// goes through the numeric overload and its range checks.
        /// </summary>
        public void SetDate(DateTime date)
        {
            SetDate(DateTimeManager.GetDateLong(date));
        }
        //***********************************************************************
        public DateTime GetDate()
        {
            // An invalid or empty entry gives DateTime.MinValue instead of throwing.
            if (!IsValidDate()) return DateTime.MinValue;
            return DateTimeManager.GetDate(GetDateLong());
        }

        //***********************************************************************
        public bool IsEmpty()
        {
            // True only when all three boxes are blank after trimming; a partly filled date is
            // neither empty nor valid.
            if (yy.Text.Trim().Equals("") && mm.Text.Trim().Equals("") && dd.Text.Trim().Equals(""))
            {
                return true;
            }
            return false;
        }
        //***********************************************************************
        public bool IsValidDate()
        {
            // The first pass only tests that all three boxes parse as integers; any parse failure,
            // including an empty box, makes the date invalid.
            try
            {
                Convert.ToInt32(yy.Text.Trim());
                Convert.ToInt32(mm.Text.Trim());
                Convert.ToInt32(dd.Text.Trim());
            }
            catch
            {
                return false;
            }
            int year = Convert.ToInt32(yy.Text.Trim());
            int month = Convert.ToInt32(mm.Text.Trim());
            int day = Convert.ToInt32(dd.Text.Trim());
            // Years from 10 to 99 and from 1000 to 9999 are allowed; 0 to 9, 100 to 999 and
            // anything above 9999 are rejected.
            if (year <= 9 || year > 9999 || (year >= 100 && year <= 999))
            {
                return false;
            }
            else if (month <= 0 || month > 12)
            {
                return false;
            }
            else if (day <= 0 || day > DateTimeManager.GetMonthDays(year, month))
            {
                return false;
            }
            return true;
        }
        //***********************************************************************
        public void repairTexts()
        {
            // Normalises text typed by hand without moving focus: a two-digit year gets the prefix
            // "13" ("99" becomes "1399"), and one-digit month and day values get a leading zero.
            isFirstTime = true;
            if (yy.Text.Trim().Length == 2)
            {
                yy.Text = "13" + yy.Text.Trim();
            }
            if (mm.Text.Trim().Length == 1)
            {
                mm.Text = "0" + mm.Text.Trim();
            }
            if (dd.Text.Trim().Length == 1)
            {
                dd.Text = "0" + dd.Text.Trim();
            }
            isFirstTime = false;
        }
        //***********************************************************************
        public Int64 GetDateLong()
        {
            // Returns -1 for an invalid date. Otherwise the digits are joined as year, two-digit
            // month and two-digit day: 1399, 5, 7 gives 13990507, and a two-digit year 99 gives
            // 990507.
            if (!IsValidDate()) return -1;
            Int32 year = Convert.ToInt32(this.yy.Text.Trim());
            Int32 month = Convert.ToInt32(this.mm.Text.Trim());
            Int32 day = Convert.ToInt32(this.dd.Text.Trim());
            String d = year.ToString();
            if (month < 10) d += "0" + month.ToString(); else d += month.ToString();
            if (day < 10) d += "0" + day.ToString(); else d += day.ToString();
            return Convert.ToInt64(d);
        }
        //***********************************************************************
        public string GetDateString()
        {
            // Returns the raw box text, so "1399/5/7" comes back unpadded unless repairTexts ran
            // first; "-1" marks an invalid date.
            if (!IsValidDate()) return "-1";
            return (this.yy.Text + "/" + this.mm.Text + "/" + this.dd.Text);
        }
        //***********************************************************************
        private void dd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyValue 37 is Left and 39 is Right. The boxes sit left to right as button, year,
            // month, day, and these handlers move focus to the neighbour only when the caret is
            // already at that edge of the text.
            if (e.KeyValue == 37)
            {
                if (this.dd.SelectionStart == 0)
                {
                    this.mm.Focus();
                }
            }
            else if (e.KeyValue == 39)
            {
                if (this.dd.SelectionStart == this.dd.Text.Trim().Length)
                {
                    // Right from the day box wraps round to the button, which
                    // btnSelectDate_KeyDown sends back to the year box.
                    this.btnSelectDate.Focus();
                }
            }
        }
        //***********************************************************************
        private void mm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == 37)
            {
                if (this.mm.SelectionStart == 0)
                {
                    this.yy.Focus();
                }
            }
            else if (e.KeyValue == 39)
            {
                if (this.mm.SelectionStart == this.mm.Text.Trim().Length)
                {
                    this.dd.Focus();
                }
            }

        }
        //***********************************************************************
        private void yy_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == 37)
            {
                if (this.yy.SelectionStart == 0)
                {
                    this.btnSelectDate.Focus();
                }
            }
            else if (e.KeyValue == 39)
            {
                if (this.yy.SelectionStart == this.yy.Text.Trim().Length)
                {
                    this.mm.Focus();
                }
            }

        }
        //***********************************************************************
        private void btnSelectDate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The button has no caret, so either arrow moves at once: Left wraps to the day box
            // and Right goes to the year box.
            if (e.KeyValue == 37)
            {
                this.dd.Focus();
            }
            else if (e.KeyValue == 39)
            {
                this.yy.Focus();
            }
        }
        //***********************************************************************
        private void yy_Enter(object sender, System.EventArgs e)
        {
            // Selecting all of the text on entry lets a new value replace the old one as the user
            // types.
            this.yy.SelectionStart = 0;
            this.yy.SelectionLength = this.yy.Text.Length;
        }
        //***********************************************************************
        private void mm_Enter(object sender, System.EventArgs e)
        {
            this.mm.SelectionStart = 0;
            this.mm.SelectionLength = this.mm.Text.Length;
        }
        //***********************************************************************
        private void dd_Enter(object sender, System.EventArgs e)
        {
            this.dd.SelectionStart = 0;
            this.dd.SelectionLength = this.dd.Text.Length;
        }
        //***********************************************************************
        private void yy_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.DateChangedCompleted(this, e);
            }
            catch { }
            // The event has already been raised above, so the flag only blocks the focus jump that
            // follows. A full four-digit year moves on to the month box.
            if (isFirstTime) return;
            if (this.yy.Text.Trim().Length == 4)
            {
                this.mm.Focus();
            }
        }
        //***********************************************************************
        private void dd_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.DateChangedCompleted(this, e);
            }
            catch { }
            if (isFirstTime) return;
            // A complete day goes back to the month box only when the month is still empty.
            if (this.dd.Text.Trim().Length == 2)
            {
                if (this.mm.Text.Trim().Equals(""))
                {
                    this.mm.Focus();
                }
            }
        }
        //***********************************************************************
        private void mm_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.DateChangedCompleted(this, e);
            }
            catch { }
            if (isFirstTime) return;
            if (this.mm.Text.Trim().Length == 2)
            {
                // A complete month goes to the day box unless the day is already filled and the
                // year is empty, in which case focus goes to the year box.
                if (this.dd.Text.Trim().Equals("") || !this.yy.Text.Trim().Equals(""))
                {
                    this.dd.Focus();
                }
                else
                {
                    this.yy.Focus();
                }
            }
        }
        //***********************************************************************
        private void FaDate_Load(object sender, System.EventArgs e)
        {
            yy.Focus();
        }
        //***********************************************************************
        private void btnSelectDate_Click(object sender, EventArgs e)
        {
            // The form gets this control in its constructor and is reused, so its state carries
            // over between openings.
            if (frmSelDate == null)
            {
                frmSelDate = new frmSelectDate(this);
            }
            // An empty or invalid entry is first replaced with today's date, so the picker always
            // gets a valid value and not -1.
            if (!IsValidDate())
            {
                SetDate(DateTimeManager.GetNowDateLong());
            }
            frmSelDate.SetDate(GetDateLong());
            frmSelDate.TopLevel = true;
            Screen screen1 = Screen.PrimaryScreen;
            frmSelDate.StartPosition = FormStartPosition.Manual;
            // For example, with the cursor at (500, 300), a click at (12, 8) inside the 21-high
            // button and room below, Top = 300 + 21 - 8 = 313, the button's bottom edge, and Left
            // = 500 - 12 = 488, its left edge.
            if ((Cursor.Position.Y + this.btnSelectDate.Height) + frmSelDate.Height > screen1.WorkingArea.Height)
            {
                // If the form would pass the primary screen's working-area height, it is placed
                // above instead: its Top is the cursor Y minus the button height, the form height
                // and the click offset.
                frmSelDate.Top = (Cursor.Position.Y - this.btnSelectDate.Height) - frmSelDate.Height - this.btnMouseY;
            }
            else
            {
                frmSelDate.Top = Cursor.Position.Y + this.btnSelectDate.Height - btnMouseY;
            }
            // If the form would pass the working-area width, it opens to the left: for the same
            // click, Left = 500 - width - 12, so the form's right edge meets the button's left
            // edge.
            if ((Cursor.Position.X + frmSelDate.Width) > screen1.WorkingArea.Width)
            {
                frmSelDate.Left = (Cursor.Position.X - frmSelDate.Width)-btnMouseX;
            }
            else
            {
                frmSelDate.Left = Cursor.Position.X-btnMouseX;
            }
            try
            {
                this.BeforSelectFormShownCompleted(this, e);
            }
            catch { }
            // Show is non-modal, so this method returns while the picker stays open.
            frmSelDate.Show();
        }
        //***********************************************************************
        private void btnSelectDate_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The coordinates are relative to the button, and they are read by the Click handler
            // that follows the press.
            btnMouseX = e.X;
            btnMouseY = e.Y;
        }
        //***********************************************************************
        private bool changingFont = false;
        private void FaDate_FontChanged(object sender, EventArgs e)
        {
            // Mono raises FontChanged again for the font set here, so the handler must not re-enter.
            if (changingFont) return;
            changingFont = true;
            // Any font a caller assigns is replaced by this fixed 8.25-point font, and the height
            // is reset to 23 after the font changes.
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            changingFont = false;
            this.Height = 23;
        }
        //***********************************************************************
        private void FaDate_Resize(object sender, EventArgs e)
        {
            // Every resize puts the height back to 23, so only the width follows the layout.
            this.Height = 23;
        }
        //***********************************************************************
        private void FaDate_Enter(object sender, EventArgs e)
        {
            // Focus given to the control itself always goes on to the year box.
            yy.Focus();
        }
        //***********************************************************************
        private void FaDate_RightToLeftChanged(object sender, EventArgs e)
        {
            // Any change to RightToLeft is reset to Yes; setting the same value again raises no
            // further change, so this does not loop.
            this.RightToLeft = RightToLeft.Yes;
        }
        //***********************************************************************
        private void FaDate_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Forwards the key to OnKeyPressed subscribers, with the same empty catch as the
                // other events.
                this.OnKeyPressedCompleted(this,e);
            }
            catch
            { }
        }
    }
}
