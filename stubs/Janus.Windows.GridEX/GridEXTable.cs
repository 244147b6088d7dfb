// A small stand-in for the commercial Janus GridEX grid, built on DataGridView; only the members
// this program calls. This file: the column set (RootTable) and its columns.
using System.Collections.Generic;

namespace Janus.Windows.GridEX
{
    /// <summary>The grid's column set; assign it to GridEX.RootTable.</summary>
    public class GridEXTable
    {
        public GridEXColumnCollection Columns { get; } = new GridEXColumnCollection();
    }

    public class GridEXColumnCollection
    {
        internal readonly List<GridEXColumn> List = new List<GridEXColumn>();

        public GridEXColumn Add(string key, ColumnType columnType, EditType editType)
        {
            var col = new GridEXColumn { Key = key, Caption = key, EditType = editType };
            List.Add(col);
            return col;
        }
    }

    /// <summary>
    /// One column. Read when the grid builds its DataGridView columns (on RootTable assignment):
    /// Key is the column name and, when Bound, the data field it shows.
    /// </summary>
    public class GridEXColumn
    {
        public string Key { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 100;
        public bool Visible { get; set; } = true;
        public ColumnBoundMode BoundMode { get; set; }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        /// <summary>NoEdit leaves the column out of the filter row's filter.</summary>
        public FilterEditType FilterEditType { get; set; } = FilterEditType.TextBox;
        /// <summary>Only Contains exists: a filter text matches anywhere in the value.</summary>
        public FilterConditionOperator DefaultFilterRowComparison { get; set; }
        internal EditType EditType;
    }
}
