// A small stand-in for the commercial Janus GridEX grid, built on DataGridView; only the members
// this program calls. This file: the event delegates and their argument classes.
using System;

namespace Janus.Windows.GridEX
{
    public delegate void RowActionEventHandler(object sender, RowActionEventArgs e);
    public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);
    public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);

    /// <summary>Raised for a row the user acted on (RowDoubleClick).</summary>
    public class RowActionEventArgs : EventArgs
    {
        public RowActionEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    /// <summary>Raised for each row as it is formatted (FormattingRow).</summary>
    public class RowLoadEventArgs : EventArgs
    {
        public RowLoadEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    /// <summary>Raised for a column header the user clicked (ColumnHeaderClick). Column is null
    /// when the grid shows auto-generated columns (no RootTable).</summary>
    public class ColumnActionEventArgs : EventArgs
    {
        public ColumnActionEventArgs(GridEXColumn column) { Column = column; }
        public GridEXColumn Column { get; }
    }
}
