using System;
using System.Data;

namespace Commons.Controls
{
    /// <summary>
    /// Event args When Item Selected
    /// </summary>
    public class ItemSelectedEventArgs: EventArgs
    {
        /// <summary>
        /// Selected Item
        /// </summary>
        public DataRow SelectedItem;
    }
}
