/*
 * Builds SQL for one table from a table name, selected columns, a WHERE condition and an ORDER BY,
 * and runs it through a database-specific subclass that GetDB picks from the current connection
 * setting; AccessDB is the OLE DB implementation. Loaded results are cached in the table field
 * until a query property changes, and GetValue and the array getters read from that cache, loading
 * it on first use. Values queued with AddFieldValue feed Insert and Update, which turn them into
 * parameterised statements; only ResetDB empties that queue. Tables registered with
 * AddToSendTables get SendId and SendState columns on insert and update, and Delete records their
 * lowest deleted key in SentTables. Each database call opens the connection if needed and closes
 * it afterwards unless KeepConnection is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Data.SqlClient;
using ICSharpCode.SharpZipLib.Zip;
using System.Data.OleDb;

namespace Commons
{
    public abstract class DBAccess
    {
        /// <summary>
        /// Registers a table whose changes must be sent later. The name and its key column are
        /// stored lowercased at the same index of two parallel lists, so Delete can find the key
        /// column from the table's position. Adding a table twice keeps both entries, and IndexOf
        /// lookups use the first.
        /// </summary>
        public static void AddToSendTables(string tablename, string PK)
        {
            MustBeSentTables.Add(tablename.ToLower());
            MustBeSentTablesPK.Add(PK.ToLower());
        }
        //-------------------------------------------------
        public static void ClearSendTables()
        {
            // Both lists are cleared together so their indexes stay paired.
            MustBeSentTables.Clear();
            MustBeSentTablesPK.Clear();
        }
        //-------------------------------------------------
        protected static List<string> MustBeSentTables = new List<string>();//جدولهایی که نیاز به ارسال بعدی دارند
        protected static List<string> MustBeSentTablesPK = new List<string>();//کاندیدهای کلید جالهایی که نیاز به ارسال بعدی دارند
        //-------------------------------------------------
        protected DataTable table = null;
        protected string _TableName;
        protected string _SelectedFields;
        protected string _Condition;
        protected string _OrderBy;
        /// <summary>
        /// Full SELECT text without WHERE or ORDER BY; LoadRecords appends Condition and OrderBy
        /// after it at run time.
        /// </summary>
        protected string _SelectSql;
        /// <summary>
        /// Last SQL text built or run, kept for error reports and for callers that want to see the
        /// statement.
        /// </summary>
        protected string _ExecutedSql;
        /// <summary>
        /// When true, calls leave the connection open, so a run of calls reuses one connection and
        /// the caller must call DisConnect at the end.
        /// </summary>
        public bool KeepConnection = false;
        /// <summary>
        /// Controls LoadRecords and both RunSQL overloads: true reports through ErrorMessage and
        /// returns a failure value, false throws. Insert, Update, GetProperID and GetRow report and
        /// return regardless.
        /// </summary>
        public bool ShowException = true;
        /// <summary>
        /// Pending column/value pairs for the next Insert or Update, in the order added; that order
        /// fixes both the column order in the SQL and the parameter order.
        /// </summary>
        protected List<FieldValueClass> fieldValues = new List<FieldValueClass>();
        //-------------------------------------------------
        protected bool ExistField(string field)
        {
            // Names are compared ignoring case, so "sendid" matches "SendId".
            foreach (FieldValueClass fv in fieldValues) if (fv.field.ToLower().Equals(field.ToLower())) return true;
            return false;
        }
        //-------------------------------------------------
        public DBAccess()
        {
            // "*" selects every column; an empty string tells the SQL builders to leave that
            // clause out.
            _TableName = "";
            _SelectedFields = "*";
            _Condition = "";
            _OrderBy = "";
            _SelectSql = "";
            _ExecutedSql = "";
            table = null;
            KeepConnection = false;
        }
        //-------------------------------------------------
        public DBAccess(string TableName) : this()
        {
            _TableName = TableName;
            // Builds "SELECT * FROM name" at once, so LoadRecords can run with no further setup.
            this.SelectSql = "SELECT " + _SelectedFields + " FROM " + _TableName;
        }
        //-------------------------------------------------
        protected string GetConnectionString()
        {            
            // A new ConnectionManager is asked on every call, so a changed setting takes effect on
            // the next Connect.
            ConnectionManager connection = new ConnectionManager();
            return connection.GetConnectionString();
        }
        //-------------------------------------------------
        public static DBAccess GetDB()
        {
            return GetDB(null);
        }
        //-------------------------------------------------
        public static DBAccess GetDB(string table)
        {
            // Access and Access2010 give AccessDB, SqLite gives SQLittDB, and every other database
            // type falls through to SQLDB. A null or blank name gives an instance with no preset
            // SELECT.
            if (table == null) table = "";
            if (table.Trim().Equals(""))
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    return new AccessDB();
                }
                else if(ConnectionSetting.CurrentDatabaseType==DatabaseType.SqLite)
                {
                    return new SQLittDB();
                }
                else return new SQLDB();
            }
            else
            {
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    return new AccessDB(table);
                }
                else if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqLite)
                {
                    return new SQLittDB(table);
                }
                else return new SQLDB(table);
            }
        }
        //-------------------------------------------------
        public static string NN
        {
            get {
                // SQL Server and SQL Express get the N prefix, which marks a string literal as
                // Unicode; other types get an empty prefix. Example: TableName=N'orders' there,
                // TableName='orders' elsewhere.
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress ||
                    ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
                {
                    return "N";
                }
                else return "";
            }
        }
        //*************************************************
        //*************************************************
        //****************** Properties********************
        public string TableName
        {
            get { return _TableName; }
            set 
            { 
                // Trims the name, resets SelectedFields to "*" and rebuilds SelectSql, which
                // discards any earlier custom SELECT or column list. Set TableName first and the
                // other two after it. Condition and OrderBy are kept.
                _TableName = value;
                _TableName = _TableName.Trim();
                _SelectedFields = "*";
                _SelectSql = "SELECT  " + _SelectedFields + " FROM " + _TableName;
                UnActive();
            }
        }
        //-------------------------------------------------
        public string Condition
        {
            get { return _Condition; }
            set 
            { 
                // Any change to the query drops the cached table, so the next read runs the new
                // query.
                _Condition = value;
                UnActive();
            }
        }
        //-------------------------------------------------
        public string OrderBy
        {
            get { return _OrderBy; }
            set 
            { 
                _OrderBy = value;
                UnActive();
            }
        }
        //-------------------------------------------------
        public string SelectedFields
        {
            get { return _SelectedFields; }
            set 
            { 
                _SelectedFields = value;
                // A blank list becomes "*". Without a table name the SELECT is not rebuilt, and a
                // later TableName assignment resets the list to "*" anyway.
                if (_SelectedFields.Trim().Equals("")) _SelectedFields = "*";
                if(!_TableName.Equals(""))
                    _SelectSql = "SELECT " + _SelectedFields + " FROM " + _TableName;

                UnActive();
            }
        }
        //-------------------------------------------------
        public string SelectSql
        {
            get { return _SelectSql; }
            set
            {
                // Replaces the generated SELECT. LoadRecords still appends Condition and OrderBy
                // after this text, so any WHERE already in it comes before them.
                _SelectSql = value;
                UnActive();
            }
        }
        //-------------------------------------------------
        public string ExecutedSql
        {
            get { return _ExecutedSql; }
        }       
        //-------------------------------------------------
        private void UnActive()
        {
            // Only drops the reference; the next LoadRecords, GetValue or GetValuesArray queries
            // again.
            table = null;
        }
        public void ResetDB()
        {
            // Prepares the object for the next statement. Table name and SELECT stay, and the
            // cache is not dropped, because these fields are set directly rather than through the
            // properties.
            fieldValues.Clear();
            _OrderBy = "";
            _Condition = "";
        }
        //-------------------------------------------------
        public void AddFieldValue(string name,object value)
        {
            // Null stays null and becomes SQL NULL in Insert and Update. A bool is stored as 1 or
            // 0, which is why GetValueAsBool treats only "1" as true. A string goes through
            // Functions.RepairFarsiText before it is queued.
            if (value != null)
            {
                if (value.GetType().Equals(typeof(bool)))
                {
                    value = ((bool)value) ? 1 : 0;
                }
                if (value.GetType().Equals(typeof(string)) || value.GetType().Equals(typeof(string)))
                {
                    value = Functions.RepairFarsiText(value.ToString());
                }
            }

            // Each call appends, so queuing the same name twice writes it twice.
            FieldValueClass fValue = new FieldValueClass(name, value);
            fieldValues.Add(fValue);
        }
        //-------------------------------------------------
        public void AddFieldValue(string name)
        {
            // Queues a column that Insert or Update will set to NULL.
            AddFieldValue(name, null);
        }
        //-------------------------------------------------
        public bool IsEmptyTable(DataTable dt)
        {
            if (dt == null) return true;
            else if (dt.Rows.Count == 0) return true;
            else return false;
        }
        //-------------------------------------------------
        public void Delete()
        {
            // Deletes the rows that match Condition, or every row when Condition is empty. For a
            // table in the send list it first stores the smallest key among those rows in
            // SentTables.MinPkValue, then runs the DELETE.
            if (!_TableName.Equals(""))
            {
                #region Send
                //حذف رکوردها و ثبت اندیس حداقل
                int indx = MustBeSentTables.IndexOf(_TableName.ToLower());
                if (indx >= 0)
                {
                    
                    // A separate object with KeepConnection set, so the lookups share one
                    // connection. It is closed explicitly only in the branch that writes to
                    // SentTables.
                    DBAccess dbTemp = GetDB();
                    dbTemp.KeepConnection = true;
                    // MIN over the same Condition the DELETE will use. Example: deleting keys 5 to
                    // 9 gives MinVal 5.
                    dbTemp.SelectSql = "SELECT MIN(" + MustBeSentTablesPK[indx] + ") AS MinVal FROM " + _TableName;
                    dbTemp.Condition = _Condition;

                    DataTable dtTemp = dbTemp.LoadRecords();
                    if (!IsEmptyTable(dtTemp))
                    {
                        long minval = -1;
                        // When nothing matches, MIN comes back as one row holding a null, whose
                        // text is empty. minval then stays -1 and nothing is recorded.
                        if (dtTemp.Rows[0]["MinVal"] != null)
                            if (!dtTemp.Rows[0]["MinVal"].ToString().Equals("")) minval = Convert.ToInt64(dtTemp.Rows[0]["MinVal"].ToString());
                        // Only positive keys are recorded.
                        if (minval > 0)
                        {
                            dbTemp.SelectSql = "SELECT MinPkValue AS MinVal FROM SentTables";
                            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                                ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                            {
                                // Access gets a plain quoted literal and the other types get the
                                // NN prefix; single quotes in the name are doubled so they survive
                                // inside the literal.
                                dbTemp.Condition = "TableName='" + _TableName.ToLower().Replace("'", "''") + "'";
                            }
                            else
                            {
                                dbTemp.Condition = "TableName=" + NN + "'" + _TableName.ToLower().Replace("'", "''") + "'";
                            }
                            dtTemp = dbTemp.LoadRecords();
                            long minSentOry = -1;
                            if (!IsEmptyTable(dtTemp) && dtTemp.Rows[0]["MinVal"] != null)
                                if (!dtTemp.Rows[0]["MinVal"].ToString().Equals("")) minSentOry = Convert.ToInt64(dtTemp.Rows[0]["MinVal"].ToString());
                            // With no stored value, minval + 1 makes the next test pass. Example:
                            // minval 5 gives 6, so 5 is written.
                            if (minSentOry == -1)
                            {
                                //اگر جدول در ليست ارسال نبود مقدار حداقل ارسال را يکي بيشتر انتخاب مي کنيم
                                minSentOry = minval + 1;
                            }
                            // The stored minimum only moves down. Example: stored 12 and minval 5
                            // writes 5; stored 3 leaves it unchanged.
                            if (minval < minSentOry)
                            {
                                // Changing TableName rebuilds the SELECT but keeps the TableName
                                // condition set above, so the Update touches only this table's
                                // SentTables row.
                                dbTemp.TableName = "SentTables";
                                dbTemp.AddFieldValue("MinPkValue", minval);
                                dbTemp.Update();
                                dbTemp.DisConnect();
                            }
                        }
                    }

                }
                #endregion


                // Runs through RunSQL, which returns -1 instead of throwing when ShowException is
                // true.
                _ExecutedSql = "DELETE FROM " + _TableName;
                if (!_Condition.Equals("")) _ExecutedSql += " WHERE " + _Condition;
                try
                {
                    this.RunSQL(_ExecutedSql);
                }
                catch (Exception ex)
                {
                    // Only the message is carried into the new exception.
                    throw new Exception(ex.Message);
                }
            }
            else throw new Exception("نام جدول براي حذف اطلاعات تعيين نشده است");
        }
        //-------------------------------------------------
        public int GetCount()
        {
            // Counts rows by wrapping the current SELECT in a subquery. Condition goes inside only
            // when the SELECT text has no "where" substring, checked case-insensitively; OrderBy
            // is never used. Example: "SELECT * FROM Orders" with Condition "Id>10" becomes
            // "SELECT COUNT(*) AS cnt FROM(SELECT * FROM Orders WHERE Id>10)t1".
            if (!_SelectSql.Equals(""))
            {
                String s = _SelectSql;

               bool con=false;
               if (_SelectSql.ToLower().IndexOf("where") == -1)
               {
                   if (!_Condition.Equals(""))
                   {
                       con = true;
                   }
               }
               if (con)
               {
                   _SelectSql = "SELECT COUNT(*) AS cnt FROM(" + _SelectSql +
                                         " WHERE " + 
                                         _Condition + 
                                         ")t1";
               }
               else
               {
                   _SelectSql = "SELECT COUNT(*) AS cnt FROM(" + _SelectSql +
                                         ")t1";
               }

                DataRow dr = GetRow(_SelectSql);               
                // Restored through the field, not the property, so the cached table stays valid.
                _SelectSql = s;

                return Convert.ToInt32(dr["cnt"].ToString());
            }
            else throw new Exception("نام جدول براي شمارش رکوردها تعيين نشده است");
        }
        //-------------------------------------------------
        public object GetValue(string field)
        {
            // Reads only the first row, loading the current query on first use and reusing the
            // cache afterwards. Throws when there are no rows or no column by that name; the name
            // check ignores case.
            if (table == null) this.LoadRecords();
            if (IsEmptyTable(table))
            {
                throw new Exception("رکوردي براي دريافت مقدار وجود ندارد");
            }
            else
            {
                foreach (DataColumn dc in table.Columns)
                {
                    if (dc.ColumnName.ToLower().Equals(field.ToLower()))
                    {
                        return table.Rows[0][field];
                    }
                }
                throw new Exception("نام فيلد مطابق با ستونهاي جدول نمي باشد<->" + field);                
            }
        }
        //-------------------------------------------------
        public long GetValueAsLong(string field)
        {
            // Converts through the text form, so a NULL in the column becomes an empty string and
            // Convert throws FormatException. The same holds for the other numeric getters.
            return Convert.ToInt64(GetValue(field).ToString());
        }
        //-------------------------------------------------
        public int GetValueAsInt(string field)
        {
            return Convert.ToInt32(GetValue(field).ToString());
        }
        //-------------------------------------------------
        public bool GetValueAsBool(string field)
        {
            // True only when the text is exactly "1", matching the 1/0 that AddFieldValue writes
            // for bools.
            return GetValue(field).ToString().Equals("1");
        }
        //-------------------------------------------------
        public string GetValueAsString(string field)
        {
            return GetValue(field).ToString();
        }
        //-------------------------------------------------
        public double GetValueAsDouble(string field)
        {
            return Convert.ToDouble(GetValue(field).ToString());
        }
        //-------------------------------------------------
        public List<object> GetValuesArray(string field)
        {
            // Returns the column for every row, in row order. An empty result gives an empty list
            // before the column name is checked, so a wrong name throws only when rows exist.
            List<object> result = new List<object>();
            if (table == null) this.LoadRecords();
            if (IsEmptyTable(table))
            {
                return result;
            }
            else
            {
                bool flag = false;
                foreach (DataColumn dc in table.Columns)
                {
                    if (dc.ColumnName.ToLower().Equals(field.ToLower()))
                    {
                        flag = true;
                        break;
                    }
                }

                if (!flag)
                {
                    throw new Exception("نام فيلد مطابق با ستونهاي جدول نمي باشد<->" + field);
                }
                else
                {
                    foreach (DataRow dr in table.Rows)
                    {
                        result.Add(dr[field]);
                    }
                }
                return result;
            }
        }
        //-------------------------------------------------
        public List<long> GetValuesArrayAsLong(string field)
        {
            List<long> result = new List<long>();
            List<object> obj = GetValuesArray(field);
            // A NULL in the column converts from an empty string and throws FormatException.
            foreach (object o in obj) result.Add(Convert.ToInt64(o.ToString()));
            return result;
        }
        //-------------------------------------------------
        public List<string> GetValuesArrayAsString(string field)
        {
            List<string> result = new List<string>();
            List<object> obj = GetValuesArray(field);
            foreach (object o in obj) result.Add(o.ToString());
            return result;
        }
        //*************************************************
        //*************************************************
        //************************* Abstracts *************
        protected abstract DataRow GetRow(string sql);
        //-------------------------------------------------
        protected abstract void Connect();
        //-------------------------------------------------
        public abstract void DisConnect();
        //-------------------------------------------------
        public abstract Boolean IsConnected();
        //-------------------------------------------------
        public abstract DataTable LoadRecords();
        //-------------------------------------------------
        public abstract int Update();
        //-------------------------------------------------
        public abstract int Insert();
        //-------------------------------------------------
        public abstract long GetProperID(string field);
        //-------------------------------------------------
        public abstract int RunSQL(string sql);
        //-------------------------------------------------
        public abstract int[] RunSQL(string[] sql);
        //-------------------------------------------------
    }
//-------------------------------------------------------
public class AccessDB : DBAccess
{
    //Private Variable
    private OleDbConnection Connection;

    //Constructs
    public AccessDB() { }
    //-------------------------------------------------
    public AccessDB(string TableName) : base(TableName) { }
    //-------------------------------------------------
    protected override void Connect()
    {
        // Each call makes a new OleDbConnection. A failure is rethrown with the provider's message
        // appended to a fixed text.
        string connectString = this.GetConnectionString();
        try
        {
            Connection = new OleDbConnection();
            Connection.ConnectionString = connectString;
            Connection.Open();
        }
        catch (Exception e)
        {
            throw new Exception("ارتباط با بانک اکسس برقرار نگرديد" + e.Message);
        }
    }
    //-------------------------------------------------
    public override void DisConnect()
    {
        // Errors are swallowed, so calling it with no open connection does nothing visible: with a
        // null Connection, Close throws and the catch absorbs it.
        try
        {
            Connection.Close();
            if (Connection != null) Connection.Dispose();
            Connection = null;
        }
        catch { }
    }
    //-------------------------------------------------
    public override Boolean IsConnected()
    {
        // Connecting counts as connected, so callers do not open a second connection.
        if (Connection == null) return false;
        else if (Connection.State == ConnectionState.Open) return true;
        else if (Connection.State == ConnectionState.Connecting) return true;
        else return false;
    }
    //-------------------------------------------------
    public override DataTable LoadRecords()
    {
        // A cached table is returned without touching the database; the query reruns only after a
        // query property changes.
        if (table != null) return table;

        // Example: SelectSql "SELECT * FROM Orders", Condition "Id>10" and OrderBy "Id" give
        // "SELECT * FROM Orders WHERE Id>10 ORDER BY Id".
        _ExecutedSql = SelectSql;
        if (!_Condition.Equals("")) _ExecutedSql += " WHERE " + _Condition;
        if (!_OrderBy.Equals("")) _ExecutedSql += " ORDER BY " + _OrderBy;

        if (!IsConnected()) Connect();
        OleDbCommand cmd = new OleDbCommand(_ExecutedSql, Connection);
        // 1200 seconds, the command timeout used on every command in this class.
        cmd.CommandTimeout = 1200;
        OleDbDataAdapter adapt = new OleDbDataAdapter(cmd);

        DataSet ds = new DataSet();

        try
        {
            adapt.Fill(ds);
            adapt.Dispose();
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();

            table = ds.Tables[0];
            return table;
        }
        catch (Exception e)
        {
            // On failure the cache is cleared. With ShowException true the method returns null, so
            // GetValue then sees an empty table and throws its own message.
            if (table != null) table.Dispose();
            table = null;
            adapt.Dispose();
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();

            if (ShowException)
                new ErrorMessage("AccessDB", "LoadRecords", e.Message, "عدم دريافت رکوردها از بانک اکسس", e.StackTrace + ">>>" + _ExecutedSql);
            else
                throw new Exception("عدم دريافت رکوردها از بانک اکسس>>>" + _ExecutedSql);
            return null;
        }
    }
    //-------------------------------------------------
    public override long GetProperID(string field)
    {
        // Next id is the largest value of the field among the rows matching Condition, plus one.
        // Example: max 41 gives 42. An empty table makes MAX null, the conversion throws inside
        // the inner catch, and 1 is returned. Any other failure returns -1.
        long result = 1;
        if(!IsConnected())Connect();
        // Uses the table name directly, not SelectSql or SelectedFields.
        _ExecutedSql = "SELECT max(" + field + ") as rId  FROM " + _TableName;
        if (!_Condition.Equals("")) _ExecutedSql += " WHERE " + _Condition;

        
        if (!IsConnected()) Connect();
        OleDbCommand cmd = new OleDbCommand(_ExecutedSql, Connection);
        cmd.CommandTimeout = 1200;
        try
        {
            OleDbDataReader reader = cmd.ExecuteReader();
            try
            {
                if (reader.Read())
                {
                    result = Convert.ToInt64(reader.GetValue(0)) + 1;
                }
            }
            catch { }
            reader.Close();
            if (!this.KeepConnection) DisConnect();
            return result;
        }
        catch (Exception e)
        {
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();

            ErrorMessage em = new ErrorMessage("AccessDB", "GetProperID", e.Message, "خطا در توليد مقدار شناسه", e.StackTrace + ">>>" + _ExecutedSql);
            return -1;
        }
    }
    //-------------------------------------------------
    public override int RunSQL(string sqlQuery)
    {
        // Runs one statement in its own transaction and returns ExecuteNonQuery's count, or -1
        // after a reported failure.
        _ExecutedSql = sqlQuery;

        if (!IsConnected()) Connect();
        
        OleDbCommand cmd = new OleDbCommand();
        cmd.Connection = Connection;
        cmd.CommandTimeout = 1200;

        OleDbTransaction tran = null;
        try
        {
            tran = Connection.BeginTransaction();
            cmd.Transaction = tran;
            cmd.CommandText = _ExecutedSql;

            int iRet = cmd.ExecuteNonQuery();

            tran.Commit();
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();
            
            return iRet;
        }
        catch (Exception ex)
        {
            try
            {
                // Wrapped because tran is still null if BeginTransaction itself failed.
                tran.Rollback();
            }
            catch { }
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();

            if (ShowException)
            {
                ErrorMessage em = new ErrorMessage("AccessDB", "RunSQL", ex.Message, "خطا در اجرای دستورات بانک اکسس", ex.StackTrace + ">>>" + sqlQuery);
            }
            else
            {
                throw new Exception("خطا در اجرای دستورات دیتابیس>>>" + sqlQuery);
            }
            return -1;
        }
    }
    //-------------------------------------------------
    public override int[] RunSQL(string[] sqlQuerys)
    {
        // The statements are joined only for error reports; each runs separately below.
        _ExecutedSql = "";
        foreach (string s in sqlQuerys) _ExecutedSql += s + Environment.NewLine;
        
        if (!IsConnected()) Connect();

        OleDbTransaction tran = null;
        // All statements share this transaction: either every one commits, or the first failure
        // rolls back the ones already run.
        tran = Connection.BeginTransaction();

        int[] arr = new int[sqlQuerys.Length];
        int index = 0;
        foreach (string query in sqlQuerys)
        {
            try
            {

                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = Connection;
                cmd.CommandTimeout = 1200;
                cmd.Transaction = tran;
                cmd.CommandText = query;
                // Each count is stored at the same position as its statement.
                arr[index] = cmd.ExecuteNonQuery();
                index++;
            }
            catch (Exception ex)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }
                if (!this.KeepConnection) DisConnect();
                if (ShowException)
                {
                    ErrorMessage em = new ErrorMessage("AccessDB", "RunSQL", ex.Message, "خطا در اجرای دستورات بانک اکسس", ex.StackTrace + ">>>" + _ExecutedSql);
                            
                }
                else
                {
                    throw new Exception("خطا در اجرای دستورات دیتابیس>>>" + _ExecutedSql);
                }
                // A failure returns a one-element array, so its length differs from the input's.
                return new int[] { -1 };
            }
        }
        tran.Commit();
        if (!this.KeepConnection) DisConnect();
        return arr;
    }
    //-------------------------------------------------
    public override int Insert()
    {
        #region fx معرفی فیلدهای ارسال
        // For a send-list table, SendId and SendState are queued as NULL when the caller did not
        // set them.
        int indx = MustBeSentTables.IndexOf(_TableName.ToLower());
        if (indx >= 0)
        {
            if (!ExistField("SendId")) 
            {               
                AddFieldValue("SendId");
            }
            if (!ExistField("SendState"))
            {
                AddFieldValue("SendState");
            }
        }
        #endregion

        if (!IsConnected()) Connect();
        
        OleDbCommand cmd = new OleDbCommand();
        cmd.Connection = Connection;
        cmd.CommandTimeout = 1200;
        string sql = "INSERT INTO " + _TableName + " (";
        int i = 0;
        FieldValueClass myField;

        //Fields Of SQL
        foreach (FieldValueClass fName in fieldValues)
        {
            myField = fName;
            i++;
            // Column names are bracketed and passed through Functions.GetFieldAbsoluteName before
            // use.
            if (i == 1)
                sql += "[" + Functions.GetFieldAbsoluteName(myField.field) + "]";
            else
                sql += " ,[" + Functions.GetFieldAbsoluteName(myField.field) + "]";

        }
        sql += ") VALUES(";

        //Values Of SQL
        i = 0;
        foreach (FieldValueClass fName in fieldValues)
        {
            myField = fName;
            i++;
            // A null value is written as the literal Null and gets no parameter.
            if (myField.value == null)
            {
                if (i == 1) sql += "Null";
                else sql += " ,Null";
            }
            else
            {
                if (i == 1) sql += "@" + Functions.GetFieldAbsoluteName(myField.field);
                else sql += " ,@" + Functions.GetFieldAbsoluteName(myField.field);
            }
        }
        sql += ")";

        //Add Parameter
        foreach (FieldValueClass fName in fieldValues)
        {
            myField = fName;
            if (myField.value != null)
            {
                cmd.Parameters.Add(new OleDbParameter(Functions.GetFieldAbsoluteName(myField.field), myField.value));
            }
        }

        //Set Property For Execute
        _ExecutedSql = sql;

        OleDbTransaction tran = null;
        try
        {
            cmd.CommandText = _ExecutedSql;
            tran = Connection.BeginTransaction();
            cmd.Transaction = tran;
            int result = cmd.ExecuteNonQuery();
            tran.Commit();
            if (!this.KeepConnection) DisConnect();
            // Returns the rows inserted, or -1 after a reported failure. The queued values are
            // kept, so call ResetDB before reusing the object.
            return result;
        }
        catch (Exception e)
        {
            try
            {
                tran.Rollback();
            }
            catch { }
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();

            ErrorMessage em = new ErrorMessage("AccessDB", "Insert", e.Message, "خطا در درج رکورد در بانک اکسس", e.StackTrace + ">>>" + sql);
            return -1;
        }
    }
    //-------------------------------------------------
    public override int Update()
    {
        #region fx معرفی فیلدهای ارسال
        // For a send-list table, SendId and SendState are set to NULL unless the caller queued
        // them.
        int indx = MustBeSentTables.IndexOf(_TableName.ToLower());
        if (indx >= 0)
        {
            if (!ExistField("SendId"))
            {
                AddFieldValue("SendId");
            }
            if (!ExistField("SendState"))
            {
                AddFieldValue("SendState");
            }
        }
        #endregion

        if (!IsConnected()) Connect();

        OleDbCommand cmd = new OleDbCommand();
        cmd.Connection = Connection;
        cmd.CommandTimeout = 1200;
        string sql = "UPDATE " + _TableName + " SET ";
        int i = 0;
        FieldValueClass myField;
        //Fields Of SQL
        foreach (FieldValueClass fName in fieldValues)
        {
            myField = fName;
            i++;
            if (myField.value == null)
            {
                if (i == 1) sql += "[" + Functions.GetFieldAbsoluteName(myField.field) + "]" + "=Null";
                else sql += ", " + "[" + Functions.GetFieldAbsoluteName(myField.field) + "]" + "=Null";
            }
            else
            {
                // Each non-null field gets a placeholder named after it, in queue order, matching
                // the parameter order below.
                if (i == 1) sql += "[" + Functions.GetFieldAbsoluteName(myField.field) + "]" + "=@" + Functions.GetFieldAbsoluteName(myField.field);
                else sql += ", " + "[" + Functions.GetFieldAbsoluteName(myField.field) + "]" + "=@" + Functions.GetFieldAbsoluteName(myField.field);
            }

        }

        //Add Parameter
        foreach (FieldValueClass fName in fieldValues)
        {
            myField = fName;
            if (myField.value != null)
            {
                cmd.Parameters.Add(new OleDbParameter(Functions.GetFieldAbsoluteName(myField.field), myField.value));
            }
        }

        // Added after the parameters, as plain text. An empty Condition updates every row.
        if (!_Condition.Equals("")) sql += " WHERE " + _Condition;

        //Set Property For Execute
        _ExecutedSql = sql;

        OleDbTransaction tran = null;
        try
        {
            cmd.CommandText = _ExecutedSql;
            tran = Connection.BeginTransaction();
            cmd.Transaction = tran;
            int result = cmd.ExecuteNonQuery();
            tran.Commit();
            if (!this.KeepConnection) DisConnect();
            return result;
        }
        catch (Exception e)
        {
            try
            {
                tran.Rollback();
            }
            catch { }
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();

            ErrorMessage em = new ErrorMessage("AccessDB", "Update", e.Message, "خطا در بروزرساني رکوردها در بانک اکسس", e.StackTrace + ">>>" + sql);
            return -1;
        }
    }
    //-------------------------------------------------
    protected override DataRow GetRow(string sql)
    {
        // An empty result makes Rows[0] throw; the catch reports it and returns null. The report
        // names LoadRecords as its method.
        if (!IsConnected()) Connect();

        OleDbCommand cmd = new OleDbCommand(sql, Connection);
        cmd.CommandTimeout = 1200;
        OleDbDataAdapter adapt = new OleDbDataAdapter(cmd);

        DataSet ds = new DataSet();

        try
        {
            adapt.Fill(ds);
            adapt.Dispose();
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();

            return ds.Tables[0].Rows[0];
        }
        catch (Exception e)
        {
            adapt.Dispose();
            cmd.Dispose();
            if (!this.KeepConnection) DisConnect();

            ErrorMessage em = new ErrorMessage("AccessDB", "LoadRecords", e.Message, "عدم دريافت رکوردها از بانک اکسس", e.StackTrace + ">>>" + sql);
            return null;
        }
    }
}

}
