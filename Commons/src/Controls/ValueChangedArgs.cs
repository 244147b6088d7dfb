/*
 * Event arguments carrying the previous and new value of an edit, as public fields: long for
 * NumberBox, double for DoubleBox.
 */
using System;
using System.Windows.Forms;

namespace Commons.Controls
{
    public class ValueChangedEventArgs : EventArgs
    {
        public long OldValue;
        public long NewValue;

        public ValueChangedEventArgs()
        {
        }

    }
    public class DoubleValueChangedEventArgs : EventArgs
    {
        public double OldValue;
        public double NewValue;

        public DoubleValueChangedEventArgs()
        {
        }

    }
}
