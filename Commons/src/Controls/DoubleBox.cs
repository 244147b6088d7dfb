/*
 * Turns a bordered box into entry for a non-negative double, built around one borderless TextBox.
 * Every edit goes through txtValue_TextChanged. There, removeNonNumericChar cuts the text down to
 * digits and one point, and the result is parsed into _value. When the value differs, ValueChanged
 * reports the old and new values. The handler then rewrites the text either with thousands commas,
 * through repairTextBoxToCurency and changeToCurencyText, or as the bare stripped string.
 * TextChangeMustBeDetect and checkCurency matter because each Text assignment raises TextChanged
 * again. The Value, UseAsCurrency and ShowZeroValue setters only write text and rely on that
 * handler to update state.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;


#endregion

namespace Commons.Controls
{
    [DefaultEvent("ValueChanged")]
    public class DoubleBox : System.Windows.Forms.UserControl
    {
        #region Delegates

        public delegate void ValueChangedCompletedEventHandler(object sender, DoubleValueChangedEventArgs e);
        public delegate void KeyDownCompletedEventHandler(object sender, KeyEventArgs e);

        #endregion
        #region Events

        public event ValueChangedCompletedEventHandler ValueChanged;
        /// <summary>
        /// Raised for every KeyDown in the inner text box, with this control as sender.
        /// </summary>
        public event KeyDownCompletedEventHandler OnKeyPressed;
		
        #endregion

        #region Members

        /// <summary>
        /// When false, a value of zero shown as a bare "0" is cleared to an empty box.
        /// </summary>
        private bool _ShowZeroValue = false;
        /// <summary>
        /// Value last handed to a ValueChanged subscriber, sent as OldValue in the next event.
        /// </summary>
        private double _oldvalue = 0;
        private double _value = 0;
        private bool _useAsCurrency = true;
        /// <summary>
        /// Cleared while repairTextBoxToCurency runs, so the TextChanged raised by its own Text
        /// assignment cannot start a nested reformat.
        /// </summary>
        private bool checkCurency = true;
        /// <summary>
        /// Cleared while txtValue_TextChanged rewrites the text, so those writes return from the
        /// handler at once instead of being parsed again.
        /// </summary>
        private bool TextChangeMustBeDetect = true;


        #endregion
        #region Componen Designer

        private System.Windows.Forms.TextBox txtValue;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors

        public DoubleBox()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

        #endregion

        #region Properties

        /// <summary>
        /// Read-only here: returns the displayed text, which may be comma-grouped such as
        /// "1,234.5". Set the number through Value.
        /// </summary>
        public override string Text
        {
            get
            {
                return txtValue.Text;
            }
        }
        /// <summary>
        /// Reports the inner text box, the part that actually takes focus.
        /// </summary>
        public override bool Focused
        {
            get
            {
                return txtValue.Focused;
            }
        }
        public HorizontalAlignment TextAlign
        {
            get
            {
                return txtValue.TextAlign;
            }
            set
            {
                txtValue.TextAlign=value;
            }
        }
        public int MaxLength
        {
            get
            {
                return txtValue.MaxLength;
            }
            set
            {
                txtValue.MaxLength = value;
            }
        }
        public bool ReadOnly
        {
            get
            {
                return txtValue.ReadOnly;
            }
            set
            {
                txtValue.ReadOnly = value;                
                // Copies the inner box's background after the change so the surrounding frame
                // matches it.
                this.BackColor = txtValue.BackColor;
            }
        }
        public bool ShowZeroValue
        {
            get
            {
                return _ShowZeroValue;
            }
            set
            {
                _ShowZeroValue = value;
                // Only a zero value is rewritten, and that write passes through
                // txtValue_TextChanged like any other edit.
                if (value)
                {
                    if (_value == 0) txtValue.Text = "0";
                }
                else
                {
                    if (_value == 0) txtValue.Text = "";
                }
            }
        }
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Negative numbers become "0". The number reaches _value only through
                // txtValue_TextChanged, which keeps three characters after the point: setting
                // 1.23456 writes "1.23456" and ends as 1.234.
                if (value < 0) txtValue.Text = "0";
                else txtValue.Text = value.ToString("0.####################");
            }
        }
        public bool UseAsCurrency
        {
            get
            {
                return _useAsCurrency;
            }
            set
            {
                _useAsCurrency = value;
                // Turning grouping on reformats the current text in place. Turning it off writes
                // _value with default formatting, which the TextChanged handler then strips.
                if (value)
                {
                    repairTextBoxToCurency(txtValue);
                }
                else
                {
                    txtValue.Text = _value.ToString();
                }
            }
        }

        #endregion

        #region Events

        private void NumberBox_Resize(object sender, System.EventArgs e)
        {
            // Keeps the inner box inset 4 pixels from the left and 3 from the top, fits the
            // control height to it plus 7, and leaves 9 pixels of width for the frame.
            this.Height = txtValue.Height + 7;
            txtValue.Left = 4;
            txtValue.Top = 3;
            txtValue.Width = this.Width -  9;
        }

        private void NumberBox_ForeColorChanged(object sender, System.EventArgs e)
        {
            txtValue.ForeColor = this.ForeColor;
        }

        private void NumberBox_BackColorChanged(object sender, System.EventArgs e)
        {
            txtValue.BackColor = this.BackColor;
        }

        private void NumberBox_EnabledChanged(object sender, System.EventArgs e)
        {            
            txtValue.Enabled = this.Enabled;
            // When disabled, the control gets a light grey background and a sunken border. When
            // enabled, it returns to white with a single-line border.
            if (this.Enabled)
            {
                this.BackColor = Color.White;
                this.BorderStyle = BorderStyle.FixedSingle;
                txtValue.BackColor = Color.White;
            }
            else
            {
                this.BackColor = Color.FromArgb(233, 233, 233);
                this.BorderStyle = BorderStyle.Fixed3D;
                txtValue.BackColor = Color.FromArgb(233, 233, 233);
            }
        }
        /// <summary>
        /// Sends the stored _oldvalue and current _value, then makes the current value the old one.
        /// With no subscriber the invocation throws and the empty catch absorbs it before _oldvalue
        /// moves, as it does for any exception from a handler.
        /// </summary>
        public void RaisValueChangedEvent()
        {
            try
            {
                DoubleValueChangedEventArgs e = new DoubleValueChangedEventArgs();
                e.OldValue = _oldvalue;
                e.NewValue = _value;
                ValueChanged(this, e);
                _oldvalue = _value;
            }
            catch { }
        }


        private void NumberBox_FontChanged(object sender, System.EventArgs e)
        {
            txtValue.Font = this.Font;

        }
        #endregion

        #region Functions

        /// <summary>
        /// Reformats in place and shifts the caret by the change in length, so it stays beside the
        /// same digit: "1234" with the caret at 4 becomes "1,234" with the caret at 5. A shift
        /// below zero leaves SelectionStart unset.
        /// </summary>
        public void repairTextBoxToCurency(TextBox textbox)
        {
            if (!checkCurency) return;
            checkCurency = false;

            int selStart = textbox.SelectionStart;
            int valueLength = textbox.Text.Length;
            string x = removeNonNumericChar(textbox.Text);
            textbox.Text = changeToCurencyText(x);
            selStart += textbox.Text.Length - valueLength;
            if (selStart >= 0)
            {
                textbox.SelectionStart = selStart;
            }
            checkCurency = true;

        }

        /// <summary>
        /// Groups the part before the first point in threes from the right, then appends the point
        /// and fraction unchanged. "1234567.5" gives "1,234,567.5", while "123" stays "123" because
        /// no comma goes before the leftmost digit.
        /// </summary>
        public string changeToCurencyText(string str)
        {
            if (str.Equals("")) return str;
            string p = "";
            if (str.IndexOf(".") >= 0)
            {
                p = str.Substring(str.IndexOf("."));
                str = str.Substring(0, str.IndexOf("."));
            }

            string x = "";
            int n = 0;
            for (int i = str.Length - 1; i >= 0; i--)
            {
                n += 1;
                x = str.Substring(i, 1) + x;
                if (n == 3)
                {
                    if (i > 0)
                    {
                        x = "," + x;
                        n = 0;
                    }
                }
            }
            x = x + p;

            return x;
        }

        /// <summary>
        /// Keeps each character Convert.ToInt16 accepts alone, plus the first point, and drops
        /// commas, signs, letters and later points. After a point only the next three characters
        /// are examined, so "12.34567" gives "12.345" and "1,234.5" gives "1234.5".
        /// </summary>
        public static string removeNonNumericChar(string str)
        {
            string x = "";
            bool bTitik = false;
            int tambahan = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (bTitik) tambahan++;
                if (tambahan > 3)
                {
                    continue;
                }
                try
                {
                    if (str.Substring(i, 1).Equals("."))
                    {
                        if (!bTitik)
                        {
                            bTitik = true;
                            x += ".";
                        }
                    }
                    else
                    {
                        Convert.ToInt16(str.Substring(i, 1));
                        x += str.Substring(i, 1);
                    }
                }
                catch
                { }
            }
            return x;
        }



        #endregion

        /// <summary>
        /// Empty text or a lone point parses as 0. The event fires before reformatting, so
        /// subscribers reading Text still see the user's raw input.
        /// </summary>
        private void txtValue_TextChanged(object sender, System.EventArgs e)
        {
            if (!TextChangeMustBeDetect) return;
            string x = removeNonNumericChar(txtValue.Text);
            double d = 0;
            if (!x.Equals(""))
                if (!x.Equals(".")) d = Convert.ToDouble(x);
            if (d != _value)
            {
                _value = d;
                RaisValueChangedEvent();
            }
            // From here every Text write re-enters this handler and returns at once, so the flag
            // is restored only at the end.
            TextChangeMustBeDetect = false;
            if (UseAsCurrency)
            {
                repairTextBoxToCurency(txtValue);
            }
            else
            {
                txtValue.Text = x;
            }
            // For a zero value the stripped text replaces the formatted one. With ShowZeroValue
            // off a bare "0" is cleared, but "0." or "0.0" stays so a fraction can still be typed.
            if (_value == 0)
            {
                if (_ShowZeroValue)
                {
                    txtValue.Text = x;
                }
                else
                {
                    if (x.Equals("0"))
                    {
                        txtValue.Text = "";
                    }
                    else
                    {
                        txtValue.Text = x;
                    }
                }
            }
            TextChangeMustBeDetect = true;
        }

        /// <summary>
        /// With no subscriber, or when a subscriber throws, the exception is absorbed.
        /// </summary>
        private void txtValue_KeyDown(object sender, KeyEventArgs e)
        {
            try { OnKeyPressed(this, e); }
            catch { }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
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
		#endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Control event handlers are attached after the initial colour, font and size are set, so
        /// those first assignments do not run them.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtValue
            // 
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtValue.Location = new System.Drawing.Point(4, 3);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(110, 15);
            this.txtValue.TabIndex = 0;
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            this.txtValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtValue_KeyDown);
            // 
            // DoubleBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.txtValue);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Name = "DoubleBox";
            this.Size = new System.Drawing.Size(119, 22);
            this.BackColorChanged += new System.EventHandler(this.NumberBox_BackColorChanged);
            this.EnabledChanged += new System.EventHandler(this.NumberBox_EnabledChanged);
            this.FontChanged += new System.EventHandler(this.NumberBox_FontChanged);
            this.ForeColorChanged += new System.EventHandler(this.NumberBox_ForeColorChanged);
            this.Resize += new System.EventHandler(this.NumberBox_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
