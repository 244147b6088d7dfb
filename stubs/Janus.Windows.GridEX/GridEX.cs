// A small stand-in for the commercial Janus GridEX grid, built on DataGridView; only the members
// this program calls. This file: the grid control itself.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// A DataGridView with the GridEX calls this program makes. BeginInit/EndInit (ISupportInitialize)
    /// come from DataGridView. Columns come from RootTable (one text column per GridEXColumn, named by
    /// its Key); with no RootTable columns the grid generates a column per data field. Data comes
    /// from SetDataBinding (bound) or AddItem (unbound).
    /// </summary>
    public class GridEX : DataGridView
    {
        GridEXTable rootTable;
        int lastRowCount;

        public GridEX()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BuildColumns();
        }

        #region Events
        public event RowActionEventHandler RowDoubleClick;
        public event EventHandler RowCountChanged;
        /// <summary>Raised for every row after the grid is bound, reset or sorted, and for each AddItem row.</summary>
        public event RowLoadEventHandler FormattingRow;
        public event ColumnActionEventHandler ColumnHeaderClick;
        /// <summary>Raised by SetDataBinding before FilterRow's texts are applied; Cancel skips the filter.</summary>
        public event CancelEventHandler ApplyingFilter;
        #endregion

        #region Properties with behaviour
        /// <summary>The column set. Assigning it rebuilds the columns and keeps the current data.</summary>
        public GridEXTable RootTable
        {
            get => rootTable;
            set
            {
                object source = DataSource;
                DataSource = null;
                rootTable = value;
                BuildColumns();
                DataSource = source;
            }
        }

        public InheritableBoolean AllowEdit
        {
            get => ReadOnly ? InheritableBoolean.False : InheritableBoolean.True;
            set => ReadOnly = value == InheritableBoolean.False;
        }

        public InheritableBoolean RowHeaders
        {
            get => RowHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False;
            set => RowHeadersVisible = value == InheritableBoolean.True;
        }

        public bool AllowColumnDrag
        {
            get => AllowUserToOrderColumns;
            set => AllowUserToOrderColumns = value;
        }

        /// <summary>When true, odd rows use AlternatingRowFormatStyle.BackColor.</summary>
        public bool AlternatingColors { get; set; }
        public GridEXFormatStyle AlternatingRowFormatStyle { get; } = new GridEXFormatStyle();

        /// <summary>Rows in view (excluding DataGridView's new-row placeholder).</summary>
        public new int RowCount => Rows.Count - (NewRowIndex >= 0 ? 1 : 0);

        public new GridEXRow CurrentRow =>
            base.CurrentRow == null || base.CurrentRow.Index >= RowCount ? null : GetRow(base.CurrentRow.Index);

        /// <summary>
        /// The filter row: one cell per RootTable column, holding filter texts. It has no on-screen
        /// editor; its non-empty texts are applied (contains-match) at each SetDataBinding.
        /// </summary>
        public GridEXRow FilterRow { get; private set; }
        #endregion

        #region Cosmetic properties (stored only)
        public EnterKeyBehavior EnterKeyBehavior { get; set; }
        public FilterMode FilterMode { get; set; }
        public FilterRowButtonStyle FilterRowButtonStyle { get; set; }
        public bool GroupByBoxVisible { get; set; }
        public GroupMode GroupMode { get; set; }
        public GridEXFormatStyle GroupTotalRowFormatStyle { get; } = new GridEXFormatStyle();
        public GroupTotals GroupTotals { get; set; }
        public InheritableBoolean HideColumnsWhenGrouped { get; set; }
        public GridEXLayoutCollection Layouts { get; } = new GridEXLayoutCollection();
        public Office2007ColorScheme Office2007ColorScheme { get; set; }
        public GridEXFormatStyle TotalRowFormatStyle { get; } = new GridEXFormatStyle();
        public TotalRowPosition TotalRowPosition { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public VisualStyle VisualStyle { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Binds to a DataTable, a DataView, a DataSet table named dataMember, or (passed through to
        /// DataGridView) any other list source; null unbinds.
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            DataSource = null;
            DataMember = "";
            DataView view = null;

            if (dataSource is DataSet ds)
                dataSource = dataMember != null && ds.Tables.Contains(dataMember) ? ds.Tables[dataMember] : null;
            if (dataSource is DataTable table)
                view = new DataView(table);
            else if (dataSource is DataView dv)
                view = new DataView(dv.Table, dv.RowFilter, dv.Sort, dv.RowStateFilter);

            if (view != null)
            {
                ApplyFilter(view);
                DataSource = view;
            }
            else if (dataSource != null)
            {
                DataMember = dataMember ?? "";
                DataSource = dataSource;
            }
            FormatRows();
            CheckRowCount();
        }

        public GridEXRow[] GetRows()
        {
            var rows = new GridEXRow[RowCount];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = new GridEXRow(this, i);
            return rows;
        }

        public GridEXRow GetRow(int position)
        {
            if (position < 0 || position >= RowCount)
                throw new ArgumentOutOfRangeException(nameof(position));
            return new GridEXRow(this, position);
        }

        /// <summary>Makes the row at position the current row.</summary>
        public void MoveTo(int position)
        {
            if (position < 0 || position >= RowCount)
                throw new ArgumentOutOfRangeException(nameof(position));
            foreach (DataGridViewColumn col in Columns)
                if (col.Visible)
                {
                    CurrentCell = Rows[position].Cells[col.Index];
                    return;
                }
        }

        /// <summary>Unbound mode: adds a row with one value per column.</summary>
        public void AddItem(params object[] values)
        {
            int index = Rows.Add(values);
            FormattingRow?.Invoke(this, new RowLoadEventArgs(new GridEXRow(this, index)));
            CheckRowCount();
        }

        /// <summary>Unbound mode: removes all rows.</summary>
        public void ClearItems()
        {
            Rows.Clear();
            CheckRowCount();
        }
        #endregion

        #region Internals
        void BuildColumns()
        {
            Columns.Clear();
            var keys = new List<string>();
            AutoGenerateColumns = rootTable == null || rootTable.Columns.List.Count == 0;
            if (rootTable != null)
            {
                foreach (GridEXColumn c in rootTable.Columns.List)
                {
                    string key = c.Key ?? "";
                    bool bound = c.BoundMode == ColumnBoundMode.Bound;
                    var dc = new DataGridViewTextBoxColumn
                    {
                        Name = key,
                        DataPropertyName = bound ? key : "",
                        HeaderText = c.Caption,
                        Visible = c.Visible,
                        ReadOnly = c.EditType == EditType.NoEdit,
                        AutoSizeMode = c.AutoSizeMode == ColumnAutoSizeMode.DataWidth
                            ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.None,
                        SortMode = bound ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable,
                    };
                    dc.Width = Math.Max(dc.MinimumWidth, c.Width);
                    Columns.Add(dc);
                    keys.Add(key);
                }
            }

            // Filter texts survive a rebuild for keys that still exist.
            GridEXRow old = FilterRow;
            FilterRow = new GridEXRow(keys);
            if (old != null)
                for (int i = 0; i < old.Cells.Count; i++)
                {
                    int j = keys.IndexOf(old.Cells.Keys[i]);
                    if (j >= 0)
                        FilterRow.Cells[j].Value = old.Cells[i].Value;
                }
        }

        /// <summary>
        /// Raises ApplyingFilter, then adds to the view's RowFilter one contains-match per non-empty
        /// filter-row text.
        /// </summary>
        void ApplyFilter(DataView view)
        {
            var e = new CancelEventArgs();
            ApplyingFilter?.Invoke(this, e);
            if (e.Cancel || rootTable == null)
                return;

            string filter = view.RowFilter ?? "";
            foreach (GridEXColumn c in rootTable.Columns.List)
            {
                if (c.BoundMode != ColumnBoundMode.Bound || c.FilterEditType == FilterEditType.NoEdit
                    || c.Key == null || !view.Table.Columns.Contains(c.Key))
                    continue;
                string text = FilterRow.Cells[c.Key].Text;
                if (text == "")
                    continue;
                string cond = "Convert([" + c.Key.Replace("\\", "\\\\").Replace("]", "\\]")
                    + "], 'System.String') LIKE '%" + EscapeLike(text) + "%'";
                filter = filter == "" ? cond : "(" + filter + ") AND " + cond;
            }
            view.RowFilter = filter;
        }

        static string EscapeLike(string s)
        {
            var sb = new System.Text.StringBuilder();
            foreach (char ch in s)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']') sb.Append('[').Append(ch).Append(']');
                else if (ch == '\'') sb.Append("''");
                else sb.Append(ch);
            }
            return sb.ToString();
        }

        void FormatRows()
        {
            if (FormattingRow == null)
                return;
            int n = RowCount;
            for (int i = 0; i < n; i++)
                FormattingRow(this, new RowLoadEventArgs(new GridEXRow(this, i)));
        }

        void CheckRowCount()
        {
            int n = RowCount;
            if (n == lastRowCount)
                return;
            lastRowCount = n;
            RowCountChanged?.Invoke(this, EventArgs.Empty);
        }

        // Rows are rebuilt after a list reset or a sort, so they are formatted again.
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            FormatRows();
            CheckRowCount();
        }

        protected override void OnSorted(EventArgs e)
        {
            base.OnSorted(e);
            FormatRows();
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            if (e.RowIndex >= 0 && e.RowIndex < RowCount)
                RowDoubleClick?.Invoke(this, new RowActionEventArgs(new GridEXRow(this, e.RowIndex)));
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            GridEXColumn col = null;
            if (rootTable != null && e.ColumnIndex >= 0 && e.ColumnIndex < rootTable.Columns.List.Count)
                col = rootTable.Columns.List[e.ColumnIndex];
            ColumnHeaderClick?.Invoke(this, new ColumnActionEventArgs(col));
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (AlternatingColors && e.RowIndex % 2 == 1 && !AlternatingRowFormatStyle.BackColor.IsEmpty)
                e.CellStyle.BackColor = AlternatingRowFormatStyle.BackColor;
            base.OnCellFormatting(e);
        }
        #endregion
    }
}
