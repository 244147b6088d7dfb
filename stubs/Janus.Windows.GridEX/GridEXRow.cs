// A small stand-in for the commercial Janus GridEX grid, built on DataGridView; only the members
// this program calls. This file: rows and cells.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// A grid row at a view position (RowIndex), read through the underlying DataGridView row,
    /// or the detached filter row (GridEX.FilterRow) whose cells only hold values.
    /// </summary>
    public class GridEXRow
    {
        readonly GridEX grid;

        internal GridEXRow(GridEX grid, int rowIndex)
        {
            this.grid = grid;
            RowIndex = rowIndex;
            Cells = new GridEXCellCollection(grid, rowIndex);
        }

        internal GridEXRow(IEnumerable<string> keys)
        {
            RowIndex = -1;
            Cells = new GridEXCellCollection(keys);
        }

        public int RowIndex { get; }
        public GridEXCellCollection Cells { get; }

        /// <summary>Starts an edit on the bound record (DataRowView); nothing for unbound rows.</summary>
        public void BeginEdit()
        {
            (grid?.Rows[RowIndex].DataBoundItem as IEditableObject)?.BeginEdit();
        }

        /// <summary>Commits the bound record's edit, so set cell values reach the data source.</summary>
        public void EndEdit()
        {
            (grid?.Rows[RowIndex].DataBoundItem as IEditableObject)?.EndEdit();
        }
    }

    /// <summary>Cells by column position (as in RootTable.Columns) or by column Key.</summary>
    public class GridEXCellCollection
    {
        readonly GridEX grid;
        readonly int rowIndex;
        internal readonly List<string> Keys;  // filter row only
        readonly List<GridEXCell> cells;   // filter row only

        internal GridEXCellCollection(GridEX grid, int rowIndex)
        {
            this.grid = grid;
            this.rowIndex = rowIndex;
        }

        internal GridEXCellCollection(IEnumerable<string> keys)
        {
            Keys = new List<string>(keys);
            cells = new List<GridEXCell>();
            foreach (string k in Keys)
                cells.Add(new GridEXCell(null));
        }

        public int Count => cells != null ? cells.Count : grid.Columns.Count;

        public GridEXCell this[int index] =>
            cells != null ? cells[index] : new GridEXCell(grid.Rows[rowIndex].Cells[index]);

        public GridEXCell this[string key]
        {
            get
            {
                if (cells == null)
                    return new GridEXCell(grid.Rows[rowIndex].Cells[key]);
                int i = Keys.IndexOf(key);
                if (i < 0)
                    throw new ArgumentException("No column with key '" + key + "'.", nameof(key));
                return cells[i];
            }
        }
    }

    public class GridEXCell
    {
        readonly DataGridViewCell cell;   // null for a filter-row cell
        object value;

        internal GridEXCell(DataGridViewCell cell) { this.cell = cell; }

        /// <summary>The cell's value (DBNull for an empty bound field).</summary>
        public object Value
        {
            get => cell != null ? cell.Value : value;
            set { if (cell != null) cell.Value = value; else this.value = value; }
        }

        /// <summary>The text the grid shows for the cell ("" when empty); setting it sets Value.</summary>
        public string Text
        {
            get => Convert.ToString(cell != null ? cell.FormattedValue : value);
            set => Value = value;
        }
    }
}
