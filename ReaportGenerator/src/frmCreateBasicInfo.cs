/*
 * Keeps an in-memory list of table definitions, each with its fields, in step with two grids: dgv1
 * shows the tables, and dgv2 shows the fields of the table on dgv1's current row. Row i of dgv1 is
 * entry i of tables, and row k of dgv2 is entry k of that table's Fields, so the add, edit, leave
 * and remove handlers all mirror the grid change at the same index. While code itself fills,
 * clears or swaps grid rows, IsFirstTime is true, and the handlers then return early so those
 * writes are not copied back. The up and down image columns swap a row with its neighbour in both
 * grid and list. button1 turns the list into a DataSet and writes it packed to
 * ReaportManager.TablesFieldsFileName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Commons;
using ReaportGenerator.Properties;

namespace ReaportGenerator
{
    public partial class frmCreateBasicInfo : Form
    {
        public FormResultTypes winState = FormResultTypes.Cancel;
        /// <summary>
        /// Index of the dgv1 row whose fields dgv2 now shows; -1 means none, so the next
        /// current-cell change always reloads dgv2.
        /// </summary>
        private int CurrentRowIndex = -1;
        /// <summary>
        /// The model that is saved; it holds no entry for dgv1's new-row placeholder, so it
        /// normally has dgv1.Rows.Count - 1 entries.
        /// </summary>
        List<TableClass> tables = new List<TableClass>();
        /// <summary>
        /// Starts true so the rows LoadData adds are not mirrored back into tables;
        /// ShowTableFields, ExchangeTableRows and dgv2_UserAddedRow set it again around their own
        /// cell writes.
        /// </summary>
        private bool IsFirstTime = true;

        public frmCreateBasicInfo()
        {
            InitializeComponent();
            // LoadData needs the grids and columns that InitializeComponent creates, so it must
            // come second.
            LoadData();
        }

        /// <summary>
        /// Makes the named cell of a row current and focuses the grid; any exception from the grid
        /// is caught and ignored, leaving the cursor where it was.
        /// </summary>
        void gotoCell(DataGridView dgv, int rowInd, string cellName)
        {
            // Rows.Count - 1 is the placeholder's index, so the placeholder itself may be
            // targeted; e.g. with 3 tables Count is 4, and row 4 returns at once.
            if (rowInd > dgv.Rows.Count - 1)
                return;
            try
            {
                dgv.CurrentCell = dgv.Rows[rowInd].Cells[cellName];
                dgv.Focus();
            }
            catch
            {
            }
        }

        void LoadData()
        {
            ReaportManager rm = new ReaportManager();
            TableClass[] allTables = rm.GetTables();

            // A null result leaves tables empty, and dgv1 then holds only its placeholder.
            if (allTables != null)
                tables.AddRange(allTables);

            if (tables.Count > 0)
            {
                DataGridViewRow r;
                foreach (var t in tables)
                {
                    dgv1.Rows.Add();
                    // Rows.Add inserts before the placeholder, so the new row is second to last:
                    // an empty grid has Count 1, and after the add Count is 2 and the row sits at
                    // 0.
                    r = dgv1.Rows[dgv1.Rows.Count - 2];

                    r.Cells[TableName.Name].Value = t.Name;
                    r.Cells[FarsiTableName.Name].Value = t.FarsiName;
                }

                // Moving to row 0 can raise dgv1_CurrentCellChanged, which may already load dgv2;
                // the direct call fills dgv2 for row 0 either way.
                gotoCell(dgv1, 0, TableName.Name);
                ShowTableFields();
            }

            IsFirstTime = false;
            // From here on these writes reach dgv1_CellValueChanged; only its check for a non-null
            // name keeps them from creating a table.
            dgv1.Rows[dgv1.Rows.Count - 1].Cells[btnUp2.Name].Value = Resources.UP2;
            dgv1.Rows[dgv1.Rows.Count - 1].Cells[btnDown2.Name].Value = Resources.Down2;
        }

        /// <summary>
        /// Rebuilds dgv2 from tables[current dgv1 row].Fields; dgv1.CurrentRow must not be null, as
        /// its Index is read. IsFirstTime is true throughout and is set back to false on every
        /// return path.
        /// </summary>
        void ShowTableFields()
        {
            IsFirstTime = true;
            DataGridViewRow curRow = dgv1.CurrentRow;
            // With IsFirstTime true, dgv2_RowsRemoved returns for each cleared row, so the current
            // table's fields survive the clear.
            dgv2.Rows.Clear();
            dgv2.Enabled = true;

            int ind5 = curRow.Index;

            // The placeholder gets its arrows before the early returns, so an empty table still
            // shows them.
            dgv2.Rows[dgv2.Rows.Count - 1].Cells[btnUp.Name].Value = Resources.UP2;
            dgv2.Rows[dgv2.Rows.Count - 1].Cells[btnDown.Name].Value = Resources.Down2;

            // dgv1's placeholder has no entry in tables; indexing it would run past the list.
            if (curRow.IsNewRow)
            {
                IsFirstTime = false;
                return;
            }
            if (tables[ind5].Fields == null)
            {
                IsFirstTime = false;
                return;
            }
            if (tables[ind5].Fields.Count == 0)
            {
                IsFirstTime = false;
                return;
            }

            foreach (var f in tables[ind5].Fields)
            {
                dgv2.Rows.Add();
                // Same Count - 2 rule as in LoadData: each field row lands just above the
                // placeholder, keeping field order.
                curRow = dgv2.Rows[dgv2.Rows.Count - 2];

                curRow.Cells[FieldName.Name].Value = f.Name;
                curRow.Cells[FarsiFieldName.Name].Value = f.FarsiName;
                curRow.Cells[IsNumeric.Name].Value = f.IsNumeric;
                curRow.Cells[IsCurrency.Name].Value = f.IsCurrency;
                curRow.Cells[IsDate.Name].Value = f.IsDate;
                curRow.Cells[IsLogical.Name].Value = f.IsLogical;

                curRow.Cells[SelectionId.Name].Value = f.SelectionId;
                curRow.Cells[SelectionTable.Name].Value = f.SelectionTable;
                curRow.Cells[SelectionTitle1.Name].Value = f.SelectionTitle1;
                curRow.Cells[SelectionTitle2.Name].Value = f.SelectionTitle2;
            }

            dgv2.Rows[dgv2.Rows.Count - 1].Cells[btnUp.Name].Value = Resources.UP2;
            dgv2.Rows[dgv2.Rows.Count - 1].Cells[btnDown.Name].Value = Resources.Down2;
            IsFirstTime = false;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Closes without writing anything; edits reach the file only through button1.
            Close();
        }

        /// <summary>
        /// Reloads dgv2 only when the current row changes, not when the cursor moves between
        /// columns of one row.
        /// </summary>
        private void dgv1_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgv1.CurrentRow == null)
            {
                // With CurrentRow null, dgv2_RowsRemoved returns early, so this clear leaves the
                // fields in tables.
                dgv2.Rows.Clear();
                dgv2.Enabled = false;
                CurrentRowIndex = -1;
            }
            else
            {
                if (dgv1.CurrentRow.Index != CurrentRowIndex)
                {
                    CurrentRowIndex = dgv1.CurrentRow.Index;
                    ShowTableFields();

                    // On dgv1's placeholder there is no table to hold fields, so dgv2 is emptied
                    // and disabled until the row becomes a real table.
                    if (dgv1.CurrentRow.IsNewRow)
                    {
                        dgv2.Rows.Clear();
                        dgv2.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the four check box columns in code and handles dgv2's up and down arrows. Each
        /// Value write raises dgv2_CellValueChanged, which copies the new flag into the field.
        /// </summary>
        private void dgv2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            DataGridViewRow r = dgv2.Rows[e.RowIndex];
            if (e.ColumnIndex == IsNumeric.Index)
            {
                // A never-set cell counts as false, so its first click gives true; otherwise the
                // stored bool is flipped, e.g. true becomes false. The cast expects a bool in the
                // cell.
                if (r.Cells[IsNumeric.Name].Value == null)
                    r.Cells[IsNumeric.Name].Value = true;
                else
                    r.Cells[IsNumeric.Name].Value = !(bool)r.Cells[IsNumeric.Name].Value;
            }
            else if (e.ColumnIndex == IsCurrency.Index)
            {
                if (r.Cells[IsCurrency.Name].Value == null)
                    r.Cells[IsCurrency.Name].Value = true;
                else
                    r.Cells[IsCurrency.Name].Value = !(bool)r.Cells[IsCurrency.Name].Value;
            }
            else if (e.ColumnIndex == IsDate.Index)
            {
                if (r.Cells[IsDate.Name].Value == null)
                    r.Cells[IsDate.Name].Value = true;
                else
                    r.Cells[IsDate.Name].Value = !(bool)r.Cells[IsDate.Name].Value;
            }
            else if (e.ColumnIndex == IsLogical.Index)
            {
                if (r.Cells[IsLogical.Name].Value == null)
                    r.Cells[IsLogical.Name].Value = true;
                else
                    r.Cells[IsLogical.Name].Value = !(bool)r.Cells[IsLogical.Name].Value;
            }

            // The placeholder row has no field, so its arrows do nothing.
            if (!r.IsNewRow)
            {
                if (e.ColumnIndex == btnDown.Index)
                {
                    // Rows.Count - 2 is the last real row: with 3 fields Count is 4 and row 2
                    // cannot move down onto the placeholder.
                    if (e.RowIndex == dgv2.Rows.Count - 2)
                        return;

                    ExchangeTableRows(dgv2, r.Index, r.Index + 1);
                }
                else if (e.ColumnIndex == btnUp.Index)
                {
                    if (e.RowIndex == 0)
                        return;

                    ExchangeTableRows(dgv2, r.Index, r.Index - 1);
                }
            }
        }

        /// <summary>
        /// Creates the TableClass for a row the user starts in dgv1; its cells may still be empty,
        /// giving empty names.
        /// </summary>
        private void dgv1_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (IsFirstTime)
                return;

            // Mono also raises UserAddedRow whenever the current cell enters the new-row
            // placeholder, with nothing typed yet (and when the grid is first shown). A table is
            // added only when dgv1 has more real rows than tables.
            if (tables.Count >= dgv1.Rows.Count - 1)
                return;

            // Worked case for the guard above: with 2 tables, once the user types a third row dgv1
            // has Count 4, 2 < 3, and one table is added.
            TableClass t = new TableClass();
            t.FarsiName = "";
            t.Name = "";
            // An empty list lets the dgv2 handlers add fields to the new table without a null
            // check.
            t.Fields = new List<FieldClass>();

            if (e.Row.Cells[TableName.Name].Value != null)
            {
                t.Name = e.Row.Cells[TableName.Name].Value.ToString();
            }
            if (e.Row.Cells[FarsiTableName.Name].Value != null)
            {
                t.FarsiName = e.Row.Cells[FarsiTableName.Name].Value.ToString();
            }
            tables.Add(t);
            dgv1.Rows[dgv1.Rows.Count - 1].Cells[btnUp2.Name].Value = Resources.UP2;
            dgv1.Rows[dgv1.Rows.Count - 1].Cells[btnDown2.Name].Value = Resources.Down2;
        }

        /// <summary>
        /// Copies TableName and FarsiTableName of the edited row into tables at the same index. A
        /// null cell leaves the stored name as it was.
        /// </summary>
        private void dgv1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (IsFirstTime)
                return;

            // Under Mono the name typed into the new row arrives before UserAddedRow, so the row
            // gets its TableClass here. The arrow images written to the placeholder row have no
            // name and add nothing.
            if (dgv1.Rows[e.RowIndex].Cells[TableName.Name].Value != null || dgv1.Rows[e.RowIndex].Cells[FarsiTableName.Name].Value != null)
            {
                // Pads tables up to the edited index: with 2 tables and row 2 edited, one
                // TableClass is added. When both name cells are null nothing is padded, and
                // nothing is indexed below either.
                while (tables.Count <= e.RowIndex)
                    tables.Add(new TableClass());
            }

            DataGridViewRow r = dgv1.Rows[e.RowIndex];
            if (r.Cells[TableName.Name].Value != null)
            {
                tables[r.Index].Name = r.Cells[TableName.Name].Value.ToString();
            }
            if (r.Cells[FarsiTableName.Name].Value != null)
            {
                tables[r.Index].FarsiName = r.Cells[FarsiTableName.Name].Value.ToString();
            }
        }

        /// <summary>
        /// Copies every column of the edited dgv2 row into the current table's field at the same
        /// index; null check boxes become false, and null text cells keep the previous value.
        /// </summary>
        private void dgv2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (IsFirstTime)
                return;

            // No field can be stored for dgv1's placeholder or a row beyond tables.
            if (dgv1.CurrentRow == null || dgv1.CurrentRow.Index >= tables.Count)
                return;
            // Under Mono the value typed into the new row arrives before UserAddedRow, so the
            // row gets its FieldClass here.
            while (tables[dgv1.CurrentRow.Index].Fields.Count <= e.RowIndex)
                tables[dgv1.CurrentRow.Index].Fields.Add(new FieldClass());

            DataGridViewRow r = dgv2.Rows[e.RowIndex];

            if (r.Cells[FieldName.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].Name = r.Cells[FieldName.Name].Value.ToString();
            }
            if (r.Cells[FarsiFieldName.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].FarsiName = r.Cells[FarsiFieldName.Name].Value.ToString();
            }
            if (r.Cells[IsNumeric.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].IsNumeric = (bool)r.Cells[IsNumeric.Name].Value;
            }
            else
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].IsNumeric = false;
            }
            if (r.Cells[IsCurrency.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].IsCurrency = (bool)r.Cells[IsCurrency.Name].Value;
            }
            else
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].IsCurrency = false;
            }
            if (r.Cells[IsDate.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].IsDate = (bool)r.Cells[IsDate.Name].Value;
            }
            else
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].IsDate = false;
            }
            if (r.Cells[IsLogical.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].IsLogical = (bool)r.Cells[IsLogical.Name].Value;
            }
            else
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].IsLogical = false;
            }

            if (r.Cells[SelectionId.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].SelectionId = r.Cells[SelectionId.Name].Value.ToString();
            }
            if (r.Cells[SelectionTable.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].SelectionTable = r.Cells[SelectionTable.Name].Value.ToString();
            }
            if (r.Cells[SelectionTitle1.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].SelectionTitle1 = r.Cells[SelectionTitle1.Name].Value.ToString();
            }
            if (r.Cells[SelectionTitle2.Name].Value != null)
            {
                tables[dgv1.CurrentRow.Index].Fields[r.Index].SelectionTitle2 = r.Cells[SelectionTitle2.Name].Value.ToString();
            }
        }

        /// <summary>
        /// Copies the row being left into tables again. Mono reports the first value typed into a
        /// new row as null to CellValueChanged, because the grid still counts the row as its new
        /// row then; by RowLeave it is an ordinary row holding the value. The placeholder is
        /// skipped.
        /// </summary>
        private void dgv1_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Only e.RowIndex is used by the handler, so the whole row is copied again whatever
            // column was left.
            if (!dgv1.Rows[e.RowIndex].IsNewRow)
                dgv1_CellValueChanged(sender, e);
        }

        /// <summary>
        /// As dgv1_RowLeave, for the field rows of the current table.
        /// </summary>
        private void dgv2_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (!dgv2.Rows[e.RowIndex].IsNewRow)
                dgv2_CellValueChanged(sender, e);
        }

        /// <summary>
        /// Builds a FieldClass from the row the user starts in dgv2, with empty names and false
        /// flags where cells are still null.
        /// </summary>
        private void dgv2_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (IsFirstTime)
                return;

            // Mono also raises UserAddedRow whenever the current cell enters the new-row
            // placeholder, with nothing typed yet (and when the grid is first shown). A field is
            // added only for a real table that has fewer fields than dgv2 has real rows.
            if (dgv1.CurrentRow == null || dgv1.CurrentRow.IsNewRow || dgv1.CurrentRow.Index >= tables.Count)
                return;
            // Worked case: a table with 2 fields, after the user types a third row, gives dgv2
            // Count 4; 2 < 3, so one field is added.
            if (tables[dgv1.CurrentRow.Index].Fields.Count >= dgv2.Rows.Count - 1)
                return;

            // The four Selection values are set only from non-null cells below; otherwise
            // FieldClass's own defaults remain.
            FieldClass f = new FieldClass();
            f.FarsiName = "";
            f.IsCurrency = false;
            f.IsDate = false;
            f.IsLogical = false;
            f.IsNumeric = false;
            f.Name = "";

            if (e.Row.Cells[FieldName.Name].Value != null)
            {
                f.Name = e.Row.Cells[FieldName.Name].Value.ToString();
            }
            if (e.Row.Cells[FarsiFieldName.Name].Value != null)
            {
                f.FarsiName = e.Row.Cells[FarsiFieldName.Name].Value.ToString();
            }
            if (e.Row.Cells[IsNumeric.Name].Value != null)
            {
                f.IsNumeric = (bool)e.Row.Cells[IsNumeric.Name].Value;
            }
            else
            {
                f.IsNumeric = false;
            }
            if (e.Row.Cells[IsCurrency.Name].Value != null)
            {
                f.IsCurrency = (bool)e.Row.Cells[IsCurrency.Name].Value;
            }
            else
            {
                f.IsCurrency = false;
            }
            if (e.Row.Cells[IsDate.Name].Value != null)
            {
                f.IsDate = (bool)e.Row.Cells[IsDate.Name].Value;
            }
            else
            {
                f.IsDate = false;
            }
            if (e.Row.Cells[IsLogical.Name].Value != null)
            {
                f.IsLogical = (bool)e.Row.Cells[IsLogical.Name].Value;
            }
            else
            {
                f.IsLogical = false;
            }

            if (e.Row.Cells[SelectionId.Name].Value != null)
            {
                f.SelectionId = e.Row.Cells[SelectionId.Name].Value.ToString();
            }
            if (e.Row.Cells[SelectionTable.Name].Value != null)
            {
                f.SelectionTable = e.Row.Cells[SelectionTable.Name].Value.ToString();
            }
            if (e.Row.Cells[SelectionTitle1.Name].Value != null)
            {
                f.SelectionTitle1 = e.Row.Cells[SelectionTitle1.Name].Value.ToString();
            }
            if (e.Row.Cells[SelectionTitle2.Name].Value != null)
            {
                f.SelectionTitle2 = e.Row.Cells[SelectionTitle2.Name].Value.ToString();
            }
            tables[dgv1.CurrentRow.Index].Fields.Add(f);
            // IsFirstTime shields the arrow writes: without it dgv2_CellValueChanged would pad
            // Fields up to the placeholder's index and add a field for it.
            IsFirstTime = true;
            dgv2.Rows[dgv2.Rows.Count - 1].Cells[btnUp.Name].Value = Resources.UP2;
            dgv2.Rows[dgv2.Rows.Count - 1].Cells[btnDown.Name].Value = Resources.Down2;
            IsFirstTime = false;
        }

        /// <summary>
        /// Saves tables into a DataSet holding a Tables and a Fields table with untyped columns.
        /// Field rows carry their TableName to link them to a table, and follow list order, so
        /// arrow moves decide saved order. Flags are stored as "1" or "0". The form stays open
        /// afterward.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //convert tables to Dataset
            DataSet ds = new DataSet("Reaport");
            DataTable tablesDataTable = new DataTable("Tables");
            tablesDataTable.Columns.Add("TableName");
            tablesDataTable.Columns.Add("FarsiTableName");

            foreach (var t in tables)
            {
                TableClass tableClass = t;

                DataRow r = tablesDataTable.NewRow();
                r["TableName"] = tableClass.Name;
                r["FarsiTableName"] = tableClass.FarsiName;
                tablesDataTable.Rows.Add(r);
            }

            ds.Tables.Add(tablesDataTable);

            DataTable fieldDataTable = new DataTable("Fields");
            fieldDataTable.Columns.Add("FarsiFieldName");
            fieldDataTable.Columns.Add("IsNumeric");
            fieldDataTable.Columns.Add("IsCurrency");
            fieldDataTable.Columns.Add("IsDate");
            fieldDataTable.Columns.Add("IsLogical");
            fieldDataTable.Columns.Add("FieldName");
            fieldDataTable.Columns.Add("TableName");
            fieldDataTable.Columns.Add("SelectionTable");
            fieldDataTable.Columns.Add("SelectionId");
            fieldDataTable.Columns.Add("SelectionTitle1");
            fieldDataTable.Columns.Add("SelectionTitle2");

            foreach (var t in tables)
            {
                TableClass tableClass = t;
                // A table whose Fields is null contributes no field rows but keeps its Tables row.
                if (tableClass.Fields == null)
                    continue;

                foreach (var f in tableClass.Fields)
                {
                    DataRow r = fieldDataTable.NewRow();
                    r["FarsiFieldName"] = f.FarsiName;
                    r["IsNumeric"] = f.IsNumeric ? "1" : "0";
                    r["IsCurrency"] = f.IsCurrency ? "1" : "0";
                    r["IsDate"] = f.IsDate ? "1" : "0";
                    r["IsLogical"] = f.IsLogical ? "1" : "0";
                    r["FieldName"] = f.Name;
                    r["TableName"] = tableClass.Name;
                    r["SelectionTable"] = f.SelectionTable;
                    r["SelectionId"] = f.SelectionId;
                    r["SelectionTitle1"] = f.SelectionTitle1;
                    r["SelectionTitle2"] = f.SelectionTitle2;
                    fieldDataTable.Rows.Add(r);
                }
            }
            ds.Tables.Add(fieldDataTable);

            //save data
            System.IO.File.WriteAllBytes(ReaportManager.TablesFieldsFileName, DataPacker.PackDataSet(ds));
        }

        /// <summary>
        /// Field-by-field copy into a new FieldClass, used when swapping entries so each list slot
        /// gets its own object.
        /// </summary>
        FieldClass CopyField(FieldClass f)
        {
            FieldClass f2 = new FieldClass();
            f2.FarsiName = f.FarsiName;
            f2.IsCurrency = f.IsCurrency;
            f2.IsDate = f.IsDate;
            f2.IsLogical = f.IsLogical;
            f2.IsNumeric = f.IsNumeric;
            f2.Name = f.Name;
            f2.SelectionId = f.SelectionId;
            f2.SelectionTable = f.SelectionTable;
            f2.SelectionTitle1 = f.SelectionTitle1;
            f2.SelectionTitle2 = f.SelectionTitle2;

            return f2;
        }

        /// <summary>
        /// Copies a table and each of its fields through CopyField; t.Fields must not be null, as
        /// the loop enumerates it.
        /// </summary>
        TableClass CopyTable(TableClass t)
        {
            TableClass t2 = new TableClass();
            t2.Name = t.Name;
            t2.FarsiName = t.FarsiName;
            t2.Fields = new List<FieldClass>();
            TableClass c = t;
            foreach (var f in c.Fields)
            {
                t2.Fields.Add(CopyField(f));
            }
            return t2;
        }

        /// <summary>
        /// Swaps rows i and j cell by cell in every column, then swaps the matching list entries,
        /// then puts the cursor on n, the row the click moved to. Example: moving row 3 up gives i
        /// 3, j 2; n keeps 2, i and j become 2 and 3, and row 2 gets focus.
        /// </summary>
        void ExchangeTableRows(DataGridView dgv, int i, int j)
        {
            int n = j;
            if (j < i)
            {
                j = i;
                i = n;
            }
            // Without this, each cell write would go through CellValueChanged and copy
            // half-swapped rows into tables.
            IsFirstTime = true;
            object x;
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                x = dgv.Rows[i].Cells[column.Name].Value;
                dgv.Rows[i].Cells[column.Name].Value = dgv.Rows[j].Cells[column.Name].Value;
                dgv.Rows[j].Cells[column.Name].Value = x;
            }
            IsFirstTime = false;

            // Rebuilds tables as entries before i, then j, then i, then those after j: [A,B,C]
            // with i 0 and j 1 becomes [B,A,C]. Entries strictly between i and j are not copied,
            // so callers must pass neighbouring rows, as both click handlers do.
            if (dgv.Equals(dgv1))
            {
                List<TableClass> Tables2 = new List<TableClass>();
                for (int g = 0; g < i; g++)
                {
                    Tables2.Add(CopyTable(tables[g]));
                }
                Tables2.Add(CopyTable(tables[j]));
                Tables2.Add(CopyTable(tables[i]));
                for (int g = j + 1; g < tables.Count; g++)
                {
                    Tables2.Add(CopyTable(tables[g]));
                }
                tables = Tables2;
            }
            else if (dgv.Equals(dgv2))
            {
                // Swaps the two fields of the current table in place, storing copies of each.
                FieldClass c = tables[dgv1.CurrentRow.Index].Fields[i];
                FieldClass d = tables[dgv1.CurrentRow.Index].Fields[j];
                tables[dgv1.CurrentRow.Index].Fields[i] = CopyField(d);
                tables[dgv1.CurrentRow.Index].Fields[j] = CopyField(c);
            }

            // For dgv1, moving to n changes the current row, so dgv1_CurrentCellChanged reloads
            // dgv2 with the moved table's fields.
            gotoCell(dgv, n, dgv.Columns[0].Name);
        }

        /// <summary>
        /// Handles dgv1's up and down arrows like dgv2_CellContentClick, with no check box columns.
        /// </summary>
        private void dgv1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            DataGridViewRow r = dgv1.Rows[e.RowIndex];
            if (r.IsNewRow)
                return;

            if (e.ColumnIndex == btnDown2.Index)
            {
                // Rows.Count - 2 is the last real table, which cannot move below the placeholder.
                if (e.RowIndex == dgv1.Rows.Count - 2)
                    return;


                ExchangeTableRows(dgv1, r.Index, r.Index + 1);
            }
            else if (e.ColumnIndex == btnUp2.Index)
            {
                if (e.RowIndex == 0)
                    return;

                ExchangeTableRows(dgv1, r.Index, r.Index - 1);
            }
        }

        /// <summary>
        /// Removes the same index from tables after the grid drops the row, keeping the two in
        /// step. Mono's grid raises only RowsRemoved for a row deleted with the Delete key (no
        /// UserDeletingRow); it also raises it when it takes away its new-row placeholder, which
        /// has no table. dgv2 is reloaded on the next row change, since the row indices moved.
        /// </summary>
        private void dgv1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (IsFirstTime || e.RowIndex >= tables.Count)
                return;

            tables.RemoveAt(e.RowIndex);
            // Forces the next cell change to reload dgv2: deleting B from [A,B,C] can leave the
            // cursor on index 1, now C, and an equal index would otherwise keep B's fields shown.
            CurrentRowIndex = -1;
        }

        /// <summary>
        /// Removes the field at the deleted row's index from the current table. Rows cleared while
        /// dgv1 is on its placeholder, and dgv2's own placeholder, have no field.
        /// </summary>
        private void dgv2_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (IsFirstTime || dgv1.CurrentRow == null || dgv1.CurrentRow.Index >= tables.Count || e.RowIndex >= tables[dgv1.CurrentRow.Index].Fields.Count)
                return;

            tables[dgv1.CurrentRow.Index].Fields.RemoveAt(e.RowIndex);
        }
    }
}
