/*
 * Implements a lookup control that pairs a borderless text box with a drop-down button, queries a
 * database through DBAccess using SQL built by SearchSettingClass, and tracks one selected
 * DataRow. Callers first supply a connection and settings through FillFromDb, which loads Items.
 * After that a row can be chosen by SelectItem, SelectFirstRow, pressing Enter in the text box, or
 * the frmSearchList popup opened by the button, a double-click or the arrow keys. SelectItem,
 * SelectFirstRow and the Enter search store the row in SelectedItem, write its display text
 * through ShowCurrentItem and raise ItemSelected. The TextChangeMustBeDetect flag separates user
 * typing, which drops the selection, from text the control writes itself. Getters such as
 * GetItemAsLong and SelectedId read columns from SelectedItem and fall back to sentinel values
 * when nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Commons.Controls
{
    /// <summary>
    /// Search box that looks up and selects items from a database
    /// </summary>
    [DefaultEvent("ItemSelected")]
    public class SearchBox: UserControl
    {
        /// <summary>
        /// Raises when new item selected in SearchBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ItemSelectedCompletedEventHandler(object sender, ItemSelectedEventArgs e);

        /// <summary>
        /// Backing delegate for ItemSelected, changed only through the accessors below; it stays
        /// null while no handler is attached.
        /// </summary>
        ItemSelectedCompletedEventHandler ItemSelectedEvent;
        /// <summary>
        /// Raised when new item selected in SearchBox
        /// </summary>
        public event ItemSelectedCompletedEventHandler ItemSelected
        {
            // Adds a handler without a lock. It combines the current list with the new handler and
            // publishes the result with CompareExchange only if the field still holds the list it
            // started from. If another thread changed the field in the meantime, the loop retries
            // with the fresh value, so no concurrent add or remove is lost.
            add
            {
                ItemSelectedCompletedEventHandler handler = ItemSelectedEvent;
                ItemSelectedCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    ItemSelectedCompletedEventHandler newValue =
                        (ItemSelectedCompletedEventHandler)System.Delegate.Combine(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref ItemSelectedEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }

            // Mirror of add, using Delegate.Remove. Removing a handler that is not attached leaves
            // the list unchanged, and removing the last one sets the field back to null.
            remove
            {
                ItemSelectedCompletedEventHandler handler = ItemSelectedEvent;
                ItemSelectedCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    ItemSelectedCompletedEventHandler newValue =
                        (ItemSelectedCompletedEventHandler)System.Delegate.Remove(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref ItemSelectedEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }
        }

        /// <summary>
        /// Raise ItemSelected event
        /// </summary>
        public void RaisItemSelectedEvent()
        {
            // Invoking the field directly throws when no handler is attached. The empty catch
            // absorbs that, and also any exception a handler throws, so callers never see a
            // failure from this method. Handlers receive the current SelectedItem, which is null
            // after a clear or after a search that found nothing.
            try
            {
                ItemSelectedEventArgs e = new ItemSelectedEventArgs();
                e.SelectedItem = SelectedItem;
                ItemSelectedEvent(this, e);
            }
            catch { }
        }

        /// <summary>
        /// Raises ItemsEdit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ItemsEditCompletedEventHandler(object sender, System.EventArgs e);

        /// <summary>
        /// Backing delegate for ItemsEdit, kept with the same compare-and-swap accessors as
        /// ItemSelected.
        /// </summary>
        ItemsEditCompletedEventHandler ItemsEditEvent;
        /// <summary>
        /// Raises when user navigated to edit items form
        /// </summary>
        public event ItemsEditCompletedEventHandler ItemsEdit
        {
            add
            {
                ItemsEditCompletedEventHandler handler = ItemsEditEvent;
                ItemsEditCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    ItemsEditCompletedEventHandler newValue =
                        (ItemsEditCompletedEventHandler)System.Delegate.Combine(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref ItemsEditEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }

            remove
            {
                ItemsEditCompletedEventHandler handler = ItemsEditEvent;
                ItemsEditCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    ItemsEditCompletedEventHandler newValue =
                        (ItemsEditCompletedEventHandler)System.Delegate.Remove(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref ItemsEditEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }
        }

        /// <summary>
        /// Raise ItemsEdit event
        /// </summary>
        public void RaisItemsEditEvent()
        {
            // As in RaisItemSelectedEvent, a missing handler or a handler that throws is ignored
            // by the empty catch.
            try
            {
                System.EventArgs e = new System.EventArgs();
                ItemsEditEvent(this, e);
            }
            catch { }
        }

        /// <summary>
        /// Raises when select item form shown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void BeforSelectItemFormShownCompletedEventHandler(object sender, System.EventArgs e);

        /// <summary>
        /// Backing delegate for BeforSelectItemFormShown; ShowSearchForm raises it just before the
        /// popup appears.
        /// </summary>
        BeforSelectItemFormShownCompletedEventHandler BeforSelectItemFormShownEvent;
        /// <summary>
        /// Raises when select item form shown
        /// </summary>
        public event BeforSelectItemFormShownCompletedEventHandler BeforSelectItemFormShown
        {
            add
            {
                BeforSelectItemFormShownCompletedEventHandler handler = BeforSelectItemFormShownEvent;
                BeforSelectItemFormShownCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    BeforSelectItemFormShownCompletedEventHandler newValue =
                        (BeforSelectItemFormShownCompletedEventHandler)System.Delegate.Combine(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref BeforSelectItemFormShownEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }

            remove
            {
                BeforSelectItemFormShownCompletedEventHandler handler = BeforSelectItemFormShownEvent;
                BeforSelectItemFormShownCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    BeforSelectItemFormShownCompletedEventHandler newValue =
                        (BeforSelectItemFormShownCompletedEventHandler)System.Delegate.Remove(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref BeforSelectItemFormShownEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }
        }

        /// <summary>
        /// Raises when select item form closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void AfterSelectItemFormClosedCompletedEventHandler(object sender, System.EventArgs e);

        /// <summary>
        /// Backing delegate for AfterSelectItemFormClosed, kept with the same compare-and-swap
        /// accessors.
        /// </summary>
        AfterSelectItemFormClosedCompletedEventHandler AfterSelectItemFormClosedEvent;
        /// <summary>
        /// Raises when select item form closed
        /// </summary>
        public event AfterSelectItemFormClosedCompletedEventHandler AfterSelectItemFormClosed
        {
            add
            {
                AfterSelectItemFormClosedCompletedEventHandler handler = AfterSelectItemFormClosedEvent;
                AfterSelectItemFormClosedCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    AfterSelectItemFormClosedCompletedEventHandler newValue =
                        (AfterSelectItemFormClosedCompletedEventHandler)System.Delegate.Combine(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref AfterSelectItemFormClosedEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }

            remove
            {
                AfterSelectItemFormClosedCompletedEventHandler handler = AfterSelectItemFormClosedEvent;
                AfterSelectItemFormClosedCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    AfterSelectItemFormClosedCompletedEventHandler newValue =
                        (AfterSelectItemFormClosedCompletedEventHandler)System.Delegate.Remove(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref AfterSelectItemFormClosedEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }
        }

        /// <summary>
        /// Raise AfterSelectItemFormClosed event
        /// </summary>
        public void RaisAfterSelectItemFormClosedEvent()
        {
            // Handlers receive null instead of an EventArgs instance, so they must not read e.
            try
            {
                AfterSelectItemFormClosedEvent(this, null);
            }
            catch { }
        }


        #region Members
        Button btnSearch;
        private ImageList imageList1;


        /// <summary>
        /// A single popup is created in the constructor, given this control, and reused by every
        /// ShowSearchForm call.
        /// </summary>
        frmSearchList SearchForm = null;
        /// <summary>
        /// Property as TextBox
        /// </summary>
        public System.Windows.Forms.TextBox txtTitle;
        /// <summary>
        /// SelectedRowIndex
        /// </summary>
        public int SelectedRowIndex = -1;
        #endregion

        #region ctor
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchBox()
        {
            // InitializeComponent runs first because the tooltip below attaches to btnSearch,
            // which it creates.
            InitializeComponent();
            SearchForm = new frmSearchList(this);


            ToolTip t = new ToolTip();
            t.SetToolTip(btnSearch, "جستجو");
        }
        #endregion

        #region For Setting
        private int _MinCharSearch = 3;
        /// <summary>
        /// Specifes minimum characters for search
        /// </summary>
        public int MinCharSearch
        {
            get { return _MinCharSearch; }
            set { _MinCharSearch = value; ; }
        }

        private bool _ShowRowIndex = false;
        /// <summary>
        /// Specifes to show item row index in search form or not
        /// </summary>
        public bool ShowRowIndex
        {
            get { return _ShowRowIndex; }
            set { _ShowRowIndex = value; }
        }

        private bool _ShowEditButton = false;
        /// <summary>
        /// Specifes to show Edit Button In SearchForm or Not
        /// </summary>
        public bool ShowEditButton
        {
            get { return _ShowEditButton; }
            set
            {
                // The flag is stored first and then pushed to the popup's btnEdit. If reaching
                // that button fails, the catch ignores it and only the stored value changes.
                _ShowEditButton = value;
                try
                {
                    if (SearchForm != null)
                        SearchForm.btnEdit.Visible = _ShowEditButton;
                }
                catch { }
            }
        }
        #endregion
        #region database based methods

        /// <summary>
        /// Setting
        /// </summary>
        public SearchSettingClass DBSetting = null;
        /// <summary>
        /// For Connect To Database
        /// </summary>
        public DBAccess db = null;
        /// <summary>
        /// Items
        /// </summary>
        public DataTable Items = null;
        /// <summary>
        /// Selected Item
        /// </summary>
        public DataRow SelectedItem = null;
        /// <summary>
        /// Sentinel that GetItemAsLong, and so SelectedId, returns when DBSetting or SelectedItem
        /// is null; it is -1 by default.
        /// </summary>
        long _defaultReturnValue = -1;
        /// <summary>
        /// Value that retru when no item selected in control
        /// </summary>
        public long ReturnValueIfNotSelected
        {
            get { return _defaultReturnValue; }
            set { _defaultReturnValue = value; }
        }

        /// <summary>
        /// Disconnect DB
        /// </summary>
        public void DisConnectDb()
        {
            // The connection is closed only when one has been supplied.
            if(db!=null)
                db.DisConnect();
        }
        /// <summary>
        /// Fills From Database
        /// </summary>
        /// <param name="db">Database connection</param>
        /// <param name="setting">Other Settings</param>
        public void FillFromDb(DBAccess db, SearchSettingClass setting)
        {
            // Clearing the text while TextChangeMustBeDetect is true goes through
            // txtTitle_TextChanged, which drops SelectedItem and raises ItemSelected with null if
            // the text was not already empty. The load that follows uses an empty condition, so
            // GetSearchSql adds a WHERE only for BaseCondition. No row is selected.
            txtTitle.Text = "";
            this.db = db;
            DBSetting = setting;
            SearchInDB("");
        }



        /// <summary>
        ///  Show Selected Item on Text Box
        /// </summary>
        public void ShowCurrentItem()
        {
            // Turns off TextChanged handling so that writing the display text does not look like
            // typing and reset SelectedItem; it is turned back on at the end. DBSetting must be
            // set whenever SelectedItem is not null.
            TextChangeMustBeDetect = false;
            txtTitle.Text = "";
            if (SelectedItem != null)
            {
                // With no configured fields every column is joined with spaces; for example,
                // columns 7, Pen and Blue show as "7 Pen Blue".
                if(DBSetting.Fields.Count==0)
                {
                    txtTitle.Text = SelectedItem[0].ToString();
                    for (int i = 1; i < SelectedItem.ItemArray.Length; i++)
                    {
                        txtTitle.Text += " " + SelectedItem[i].ToString();
                    }
                }
                else
                {
                    // j counts the fields shown so far, so the first shown field replaces the text
                    // and later ones append after a space. For example, a hidden Id with a shown
                    // Code of 12 and a shown Title of Pen gives "12 Pen". Field names are
                    // shortened with GetAbsoluteName because GetSearchSql aliases each column to
                    // that short name.
                    int j=0;
                    for (int i = 0; i < DBSetting.Fields.Count; i++)
                    {
                        if (DBSetting.Fields[i].ShowInControl)
                        {
                            j++;
                            if (j == 1)
                            {
                                txtTitle.Text = SelectedItem[SearchSettingClass.GetAbsoluteName( DBSetting.Fields[i].Name)].ToString();
                            }
                            else
                            {
                                txtTitle.Text += " " + SelectedItem[SearchSettingClass.GetAbsoluteName(DBSetting.Fields[i].Name)].ToString();
                            }
                        }
                    }
                }
            }
            TextChangeMustBeDetect = true;
        }
        /// <summary>
        /// Clears Control
        /// </summary>
        public void Clear() { SearchInDB("empty"); ShowCurrentItem(); RaisItemSelectedEvent(); }
        /// <summary>
        /// Search In Database
        /// </summary>
        /// <param name="condition"></param>
        public void SearchInDB(string condition)
        {
            // Items is dropped before the guards, so a call without db or DBSetting leaves Items
            // null and callers see no results.
            Items = null;
            if (db == null) return;
            if (DBSetting == null) return;
            // The word empty, in any letter case, is a clear request rather than a search text: it
            // empties the selection without querying.
            if (condition.ToLower().Equals("empty"))
            {
                SelectedItem = null;
            }
            else
            {
                // GetSearchSql combines the condition with BaseCondition and the configured
                // columns, and the returned table replaces Items.
                string s = DBSetting.GetSearchSql(condition);
                db.ResetDB();
                db.SelectSql = s;
                Items = db.LoadRecords();
            }
        }
        /// <summary>
        /// Select Item By Value
        /// </summary>
        /// <param name="Value"></param>
        public void SelectItem(object Value)
        {
            // The index is reset even when DBSetting is missing; otherwise the value is matched
            // against the primary key column named by DBSetting.PK.
            SelectedRowIndex = -1;
            if (DBSetting == null) return;
            SelectItem(DBSetting.PK, Value);
        }

        /// <summary>
        /// Select Item By Field and Value
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="Value"></param>
        public void SelectItem(string Field, object Value)
        {
            // The previous selection and index are dropped before searching, so a value with no
            // match leaves nothing selected and raises no event.
            SelectedRowIndex = -1;
            SelectedItem = null;

            // The text is cleared with change detection off and the old flag is restored
            // afterwards. This keeps the clearing from reaching txtTitle_TextChanged and raising a
            // separate ItemSelected with null.
            bool otd = TextChangeMustBeDetect;
            TextChangeMustBeDetect = false;
            txtTitle.Text = "";
            TextChangeMustBeDetect = otd;

            // Rows are scanned in order and compared by their string forms, so the first match
            // wins and 42 matches a column holding 42 of any numeric type. Value must not be null,
            // and Field must be a column of Items. The event is raised before ShowCurrentItem, so
            // handlers see SelectedItem while txtTitle is still empty.
            if (Items != null)
            {
                DataRow dr;
                for (int i = 0; i < Items.Rows.Count; i++)
                {
                    dr = Items.Rows[i];
                    if (dr[Field].ToString().Equals(Value.ToString()))
                    {
                        SelectedItem = dr;
                        SelectedRowIndex = i;
                        RaisItemSelectedEvent();
                        ShowCurrentItem();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Return Value
        /// </summary>
        /// <returns></returns>
        public long GetItemAsLong()
        {
            // Falls back to the primary key column; without settings it returns the sentinel.
            if (DBSetting == null) return _defaultReturnValue;
            return GetItemAsLong(DBSetting.PK);
        }
        /// <summary>
        /// Returns value
        /// </summary>
        /// <param name="Field"></param>
        /// <returns></returns>
        public long GetItemAsLong(string Field)
        {
            // The field's text is parsed as a 64-bit integer, so the column must hold an integer
            // value such as 42 or "42".
            if (SelectedItem == null) return _defaultReturnValue;
            return Convert.ToInt64(SelectedItem[Field].ToString());
        }
        /// <summary>
        /// Return Value
        /// </summary>
        /// <returns></returns>
        public string GetItemAsString()
        {
            // Returns null without settings but an empty string when nothing is selected, so
            // callers may need to check for both.
            if (DBSetting == null) return null;
            return GetItemAsString(DBSetting.PK);
        }
        /// <summary>
        /// Returns value
        /// </summary>
        /// <param name="Field"></param>
        /// <returns></returns>
        public string GetItemAsString(string Field)
        {
            if (SelectedItem == null) return "";
            return SelectedItem[Field].ToString();
        }
        /// <summary>
        /// Return Value
        /// </summary>
        /// <returns></returns>
        public object GetItem()
        {
            // Unlike GetItemAsLong and GetItemAsString, this overload reads DBSetting.PK without a
            // null check, so settings must be in place.
            return GetItem(DBSetting.PK);
        }
        /// <summary>
        /// Returns value
        /// </summary>
        /// <param name="Field"></param>
        /// <returns></returns>
        public object GetItem(string Field)
        {
            // Returns the raw column value, which may be DBNull.
            if (SelectedItem == null)return null;
            return SelectedItem[Field];
        }
        /// <summary>
        /// Select First Row
        /// </summary>
        public void SelectFirstRow()
        {
            // Nothing happens unless settings exist and a search has produced at least one row.
            if (Items == null) return;
            if (Items.Rows.Count == 0) return;
            if (DBSetting == null) return;

            // SelectedItem becomes a new, detached row built from the schema of Items, not
            // Items.Rows[0] itself, so SelectedRowIndex is left as it was.
            SelectedItem = Items.NewRow();
            SelectedItem.ItemArray = Items.Rows[0].ItemArray;
            string FN;

            // Each configured column is copied again by its short name. If assigning a value
            // fails, its string form is stored instead.
            foreach (SearchFieldClass f in DBSetting.Fields)
            {
                FN = SearchSettingClass.GetAbsoluteName( f.Name);
                try
                {
                    SelectedItem[FN] = Items.Rows[0][FN];
                }
                catch { SelectedItem[FN] = Items.Rows[0][FN].ToString(); }
            }

            // Here the text is shown before the event, the reverse of SelectItem, so handlers
            // already see the display text.
            ShowCurrentItem();
            RaisItemSelectedEvent();
        }
        /// <summary>
        /// Returns Number Of Items
        /// </summary>
        /// <returns></returns>
        public int GetItemsCount()
        {
            // Returns 0 both when no search has run and when the last search returned no rows.
            if(Items==null)return 0;
            return Items.Rows.Count;
        }

        /// <summary>
        /// Set Or Get SelectedId property
        /// </summary>
        public long SelectedId
        {
            get
            {
                // Reads the primary key through GetItemAsLong, so the result is
                // ReturnValueIfNotSelected when nothing is selected.
                return GetItemAsLong();
            }
            set
            {
                // Boxes the long and matches its string form against the primary key in Items, so
                // Items must already be loaded.
                SelectItem(value);
            }
        }
        /// <summary>
        /// Get Selected Ttem as string
        /// </summary>
        public string SelectedText
        {
            // Builds the same text as ShowCurrentItem but returns it without touching txtTitle; it
            // is empty when nothing is selected.
            get
            {
                string s = "";
                if (SelectedItem != null)
                {
                    if (DBSetting.Fields.Count == 0)
                    {
                        s = SelectedItem[0].ToString();
                        for (int i = 1; i < SelectedItem.ItemArray.Length; i++)
                        {
                            s+= " " + SelectedItem[i].ToString();
                        }
                    }
                    else
                    {
                        int j=0;
                        for (int i = 0; i < DBSetting.Fields.Count; i++)
                        {
                            if (DBSetting.Fields[i].ShowInControl)
                            {
                                j++; 
                                if (j == 1)
                                {
                                    s = SelectedItem[SearchSettingClass.GetAbsoluteName(DBSetting.Fields[i].Name)].ToString();
                                }
                                else
                                {
                                    s += " " + SelectedItem[SearchSettingClass.GetAbsoluteName(DBSetting.Fields[i].Name)].ToString();
                                }
                            }
                        }
                    }
                }
                return s;
            }
        }
        #endregion

        #region SearchBox Events and Other
        private void SearchBox_Load(object sender, EventArgs e)
        {
            // Lays out the child controls when the control first loads.
            SetSize();
        }
        /// <summary>
        /// Set Control Size
        /// </summary>
        public void SetSize()
        {
            // The height follows the text box, so a 14-pixel text box makes the control 20 high.
            // The button is a square of that height at the left edge and the text box fills the
            // rest. For example, a 128-wide control gets a 20-wide button and a 104-wide text box
            // starting at x 21.
            if (this.Height < 20) this.Height = 20;
            this.Height = txtTitle.Height + 6;
            
            btnSearch.Width = btnSearch.Height = this.Height;
            btnSearch.Left =btnSearch.Top= 0;

            txtTitle.Width = this.Width - btnSearch.Width-4;
            txtTitle.Top = 1;
            txtTitle.Left = btnSearch.Width + 1;
        }

        /// <summary>
        /// Returns Return Data
        /// </summary>
        /// <returns></returns>
        public DataTable GetItems()
        {
            // Returns the table from the last search itself, not a copy; it is null after a clear
            // or when settings are missing.
            return Items;
        }

        private void SearchBox_Resize(object sender, EventArgs e)
        {
            SetSize();
        }

        private void SearchBox_FontChanged(object sender, EventArgs e)
        {
            // The font is copied before resizing because the text box height, which drives
            // SetSize, depends on it.
            txtTitle.Font = this.Font;
            SetSize();
        }

        private void SearchBox_EnabledChanged(object sender, EventArgs e)
        {
            txtTitle.Enabled = this.Enabled;
            btnSearch.Enabled = this.Enabled;
        }
        #endregion

        #region Text Searching
        /// <summary>
        /// Display text written after the last successful Enter search; it is empty when that
        /// search found nothing.
        /// </summary>
        private string LatestTextSearch = "";
        /// <summary>
        /// The text the user had typed for that search, used to restore the query if Enter is
        /// pressed again.
        /// </summary>
        private string LatestTextSearchBeforFind = "";
        
        /// <summary>
        /// Return Condition for current text
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string GetTextCondition(ref string text)
        {
            // The text is passed through Functions.RepairFarsiText and the result is written back
            // through the ref parameter, so the caller gets the same text the condition was built
            // from. Single quotes are doubled for use inside the SQL string literals below, so
            // it's becomes it''s.
            string RepairedTexT = Functions.RepairFarsiText(text);
            text = RepairedTexT;
            string SqlText = RepairedTexT.Replace("'", "''");
            string s1 = "";
            bool IsNumeric = false;
            long TextAsNumber = 0;
            // Numeric fields are searched only when the whole trimmed text parses as a long. The
            // parsed number is used, so 0012 searches numeric fields for 12 while text fields
            // still search for 0012.
            if (long.TryParse(RepairedTexT.Trim(), out TextAsNumber)) IsNumeric = true;
            // Builds one LIKE clause per field, joined with OR in field order and using the syntax
            // of the current database type. Fields with IsInSearchCondition false are skipped, as
            // are numeric fields when the text is not a number. Numeric columns are first turned
            // into text: CSTR for Access, STR for SQL Server and CAST AS TEXT for SQLite. SQL
            // Server literals get the N prefix, and database types not listed here add no clause.
            foreach (SearchFieldClass f in DBSetting.Fields)
            {
                string str = "";
                if (!f.Table.Equals("")) str = f.Table + ".";
                if (!f.IsInSearchCondition)
                {
                    //Do nothing
                }
                else if (f.IsNumeric)
                {
                    if (IsNumeric)
                    {
                        if (ConnectionSetting.CurrentDatabaseType==DatabaseType.Access || 
                            ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                        {
                            if (s1.Equals(""))
                            {
                                s1 = "(CSTR(" + str + f.Name + ") LIKE '%" + TextAsNumber + "%')";
                            }
                            else
                            {
                                s1 = s1 + "OR(CSTR(" + str + f.Name + ") LIKE '%" + TextAsNumber + "%')";
                            }
                        }
                        else if (ConnectionSetting.CurrentDatabaseType ==DatabaseType.SQLExpress ||
                            ConnectionSetting.CurrentDatabaseType==DatabaseType.SqlServer)
                        {
                            if (s1.Equals(""))
                            {
                                s1 = "(STR(" + str + f.Name + ") LIKE N'%" + TextAsNumber + "%')";
                            }
                            else
                            {
                                s1 = s1 + "OR(STR(" + str + f.Name + ") LIKE N'%" + TextAsNumber + "%')";
                            }
                        }
                        else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite)
                        {
                            if (!s1.Equals("")) s1 = s1 + "OR";
                            s1 = s1 + "(CAST(" + str + f.Name + " AS TEXT) LIKE '%" + TextAsNumber + "%')";
                        }
                    }
                }
                else
                {
                    if (ConnectionSetting.CurrentDatabaseType ==DatabaseType.Access2010||
                        ConnectionSetting.CurrentDatabaseType ==DatabaseType.Access ||
                        ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite)
                    {
                        if (s1.Equals(""))
                        {
                            s1 = "(" + str + f.Name + " LIKE '%" + SqlText + "%')";
                        }
                        else
                        {
                            s1 = s1 + "OR(" + str + f.Name + " LIKE '%" + SqlText + "%')";
                        }
                    }
                    else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress||
                        ConnectionSetting.CurrentDatabaseType==DatabaseType.SqlServer)
                    {
                        if (s1.Equals(""))
                        {
                            s1 = "(" + str + f.Name + " LIKE N'%" + SqlText + "%')";
                        }
                        else
                        {
                            s1 = s1 + "OR(" + str + f.Name + " LIKE N'%" + SqlText + "%')";
                        }
                    }
                }

            }
            // The whole OR list is wrapped in parentheses so GetSearchSql can AND it with
            // BaseCondition. For example, on SQL Server with text 12 and fields Title (text) and
            // Code (numeric, table t), the result is ((Title LIKE N'%12%')OR(STR(t.Code) LIKE
            // N'%12%')). An empty result adds no restriction, so every row matching BaseCondition
            // is loaded.
            if (!s1.Equals(""))
            {
                s1 = "(" + s1 + ")";
            }
            return s1;
        }
        /// <summary>
        /// Search in database based on current text
        /// </summary>
        void SearchCurrentText()
        {
            // If the box still shows the display text from the last successful search, the typed
            // query is put back first. Pressing Enter twice therefore repeats the same search
            // instead of searching for the display string.
            if (LatestTextSearch.Equals(txtTitle.Text) && 
                !LatestTextSearch.Equals(""))
            {
                txtTitle.Text = LatestTextSearchBeforFind;
            }
            string txt = txtTitle.Text;
            // txt receives the text as returned by RepairFarsiText; the box shows it again when no
            // row is found.
            string cond = GetTextCondition(ref txt);

            string RepairedTexT = Functions.RepairFarsiText(txtTitle.Text);
            
            // The selection and the repeat marker are cleared before querying, so every outcome
            // below starts with nothing selected.
            SelectedItem = null;
            LatestTextSearch = "";

            SearchInDB(cond);
            // Items is null when db or DBSetting is missing. In that case the text is restored and
            // ItemSelected reports null.
            if (Items == null)
            {
                txtTitle.Text = txt;
                RaisItemSelectedEvent();
            }
            else if (Items.Rows.Count > 0)
            {
                // The first row becomes the selection. The typed text is saved before
                // ShowCurrentItem replaces it, and the display text is saved after, for the check
                // at the top of this method.
                SelectedItem = Items.Rows[0];
                LatestTextSearchBeforFind = txtTitle.Text;
                ShowCurrentItem();
                LatestTextSearch = txtTitle.Text;
                RaisItemSelectedEvent();
            }
            else
            {
                // No row matched, so the typed text stays in the box and ItemSelected reports
                // null.
                txtTitle.Text = txt;
                RaisItemSelectedEvent();
            }
        }


        /// <summary>
        /// On Key Down event in txtTitle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTitle_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the search and then selects all the text, so typing again replaces the
            // shown result.
            if (e.KeyCode == Keys.Return)
            {
                SearchCurrentText();
                txtTitle.SelectionStart = 0;
                txtTitle.SelectionLength = txtTitle.Text.Length;
            }
            else if(e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // The arrow keys open the popup and move focus into its grid, so the list can be
                // browsed with the keyboard.
                ShowSearchForm();
                SearchForm.dgv1.Focus();
            }
        }

        /// <summary>
        /// Show Search Form To User
        /// </summary>
        public void ShowSearchForm()
        {
            // Nothing opens until both a connection and settings are set. The popup is widened to
            // at least the control's width.
            if (db == null) return;
            if (DBSetting == null) return;
            if (this.Width > SearchForm.Width)
                SearchForm.Width = this.Width;
            // Places the popup under the control with their right edges aligned; because btnSearch
            // sits at the control's left edge, shifting left by the width difference lines them
            // up. For example, a control at screen x 500 and width 128 with a 300-wide popup gives
            // x 328. The popup is then moved left if it would pass the primary screen's working
            // area, moved above the control if it would pass the bottom, and kept at least 15
            // pixels from the top-left corner.
            Screen cs = Screen.PrimaryScreen;
            Point P = new Point(0, 0);
            P = btnSearch.PointToScreen(P);

            P.Y += btnSearch.Height;
            
            P.X -= (SearchForm.Width - this.Width);
            if (P.X <= 0) P.X = 1;
            if (P.Y <= 0) P.Y = 1;

            if ((P.X + SearchForm.Width) > cs.WorkingArea.Width)
            {
                P.X = P.X - ((P.X + SearchForm.Width) - cs.WorkingArea.Width);
            }
            if ((P.Y + SearchForm.Height+btnSearch.Height) > cs.WorkingArea.Height)
            {
                P.Y -= SearchForm.Height+btnSearch.Height;
            }
            if (P.Y < 15) P.Y = 15;
            if (P.X < 15) P.X = 15;

            SearchForm.StartPosition = FormStartPosition.Manual;
            SearchForm.Location = P;
            // Data is loaded and BeforSelectItemFormShown is raised, with null args and failures
            // ignored, before the popup becomes visible.
            SearchForm.loadData();
            try
            {
                BeforSelectItemFormShownEvent(this, null);
            }
            catch { }
            SearchForm.Show();
            SearchForm.txtSearch.Focus();
        }
       
        /// <summary>
        /// On Button Search Click As MouseClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            ShowSearchForm();
        }

        /// <summary>
        /// Tells Control to detect TextChange Event
        /// </summary>
        private bool TextChangeMustBeDetect = true;
        /// <summary>
        /// With detection on, every change drops the selection. Blank text immediately reports
        /// ItemSelected with null, while other text sets SearchTextMustBeDone.
        /// </summary>
        private void txtTitle_TextChanged(object sender, EventArgs e)
        {
            if (TextChangeMustBeDetect)
            {
                SelectedItem = null;
                if (txtTitle.Text.Trim().Equals(""))
                {
                    RaisItemSelectedEvent();
                    SearchTextMustBeDone = false;
                }
                else
                {
                    SearchTextMustBeDone = true;
                }
            }
        }


        private void txtTitle_Leave(object sender, EventArgs e)
        {
            if (SearchTextMustBeDone)
            {
                if (SelectedItem == null)
                {
                }
            }
        }

        #endregion

        private void SearchBox_BackColorChanged(object sender, EventArgs e)
        {
            txtTitle.BackColor = this.BackColor;
        }

        private void SearchBox_ForeColorChanged(object sender, EventArgs e)
        {
            txtTitle.ForeColor = this.ForeColor;
        }

        /// <summary>
        /// Set by txtTitle_TextChanged and read by txtTitle_Leave.
        /// </summary>
        private bool SearchTextMustBeDone = false;

        /// <summary>
        /// Returns Name in appropriate format
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public string GetAbsoluteName(string FieldName)
        {
            // Uses the same steps as SearchSettingClass.GetAbsoluteName: brackets are removed,
            // then everything up to the last dot is dropped. For example, [dbo].[Items].[Title]
            // becomes Title, and a plain Title is unchanged.
            string s = FieldName;
            if (s.IndexOf("[")!=-1)
            {
                s = s.Replace("[", "");
                s = s.Replace("]", "");
            }
            if (s.IndexOf(".") != -1)
            {
                s = s.Substring( s.LastIndexOf(".") + 1);
            }
            return s;
        }

        /// <summary>
        /// On Key Pressed Event Delegate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void KeyDownCompletedEventHandler(object sender, System.Windows.Forms.KeyEventArgs e);

        /// <summary>
        /// Backing delegate for OnKeyPressed, kept with the same compare-and-swap accessors as the
        /// other events.
        /// </summary>
        KeyDownCompletedEventHandler KeyDownEvent;
        /// <summary>
        /// On Key Pressed Event
        /// </summary>
        public event KeyDownCompletedEventHandler OnKeyPressed
        {
            add
            {
                KeyDownCompletedEventHandler handler = KeyDownEvent;
                KeyDownCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    KeyDownCompletedEventHandler newValue =
                        (KeyDownCompletedEventHandler)System.Delegate.Combine(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref KeyDownEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }

            remove
            {
                KeyDownCompletedEventHandler handler = KeyDownEvent;
                KeyDownCompletedEventHandler tempValue;

                do
                {
                    tempValue = handler;
                    KeyDownCompletedEventHandler newValue =
                        (KeyDownCompletedEventHandler)System.Delegate.Remove(tempValue, value);

                    handler = System.Threading.Interlocked.CompareExchange(
                        ref KeyDownEvent, newValue, tempValue);
                }
                while (handler != tempValue);
            }
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Forwards the control's own KeyDown to OnKeyPressed subscribers. If none are
                // attached, or a handler throws, the empty catch ignores it.
                KeyDownEvent(this, e);
            }
            catch { }
        }

        private void txtTitle_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the text opens the same popup as the button.
            ShowSearchForm();
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container, which owns imageList1, before the base control
            // cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a flat 20 by 20 button at the left and a borderless text box anchored
        /// to stretch with the control. It also wires the handlers above to the child and control
        /// events, and sets a minimum control size of 60 by 20.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchBox));
            this.btnSearch = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.White;
            this.btnSearch.BackgroundImage = global::Commons.Properties.Resources.navigate_down_icon;
            this.btnSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.ImageKey = "navigate-down-icon.png";
            this.btnSearch.ImageList = this.imageList1;
            this.btnSearch.Location = new System.Drawing.Point(0, 0);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(20, 20);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.TabStop = false;
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 1; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the images are blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "navigate-down-icon.png");
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTitle.Location = new System.Drawing.Point(20, 3);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(104, 14);
            this.txtTitle.TabIndex = 0;
            this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
            this.txtTitle.DoubleClick += new System.EventHandler(this.txtTitle_DoubleClick);
            this.txtTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTitle_KeyDown);
            this.txtTitle.Leave += new System.EventHandler(this.txtTitle_Leave);
            // 
            // SearchBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.btnSearch);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.MinimumSize = new System.Drawing.Size(60, 20);
            this.Name = "SearchBox";
            this.Size = new System.Drawing.Size(128, 20);
            this.Load += new System.EventHandler(this.SearchBox_Load);
            this.BackColorChanged += new System.EventHandler(this.SearchBox_BackColorChanged);
            this.EnabledChanged += new System.EventHandler(this.SearchBox_EnabledChanged);
            this.FontChanged += new System.EventHandler(this.SearchBox_FontChanged);
            this.ForeColorChanged += new System.EventHandler(this.SearchBox_ForeColorChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchBox_KeyDown);
            this.Resize += new System.EventHandler(this.SearchBox_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
