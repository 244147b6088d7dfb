/*
 * Talks to SQL Server for the DBAccess base. It opens a SqlConnection from the base connection
 * string, builds SELECT, INSERT and UPDATE text from _TableName, _Condition, _OrderBy and
 * fieldValues, runs it and stores the text in _ExecutedSql. Each data method connects on demand
 * when IsConnected is false and calls DisConnect afterwards unless KeepConnection is set, so calls
 * share one connection only while KeepConnection is true. LoadRecords and both RunSQL overloads
 * report failures through ErrorMessage or throw, depending on ShowException. Insert, Update,
 * GetProperID and GetRow always report through ErrorMessage and return -1 or null.
 */
using Commons;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Commons
{
    /// <summary>
    /// کلاس تماس با بانک اطلاعاتی اس کیو ال سرور
    /// </summary>
    public class SQLDB : DBAccess
    {
        #region DataMembers
        /// <summary>
        /// Null until Connect runs and again after DisConnect; IsConnected treats null as not
        /// connected.
        /// </summary>
        private SqlConnection Connection;
        #endregion

        #region Constructor - Destructor
        public SQLDB():base()
        {

        }

        public SQLDB(string TableName)
            : base(TableName)
        {
        }
        #endregion

        #region Connections
        /// <summary>
        /// ایجاد یک ارتباط جدید
        /// </summary>
        protected override void Connect()
        {
            // Tries the base connection string first. When that fails and the configured database
            // type is SQLExpress, it retries once with the alternative string from
            // ConnectionManager. Any other failure, or a failed retry, ends in a new exception
            // that does not carry the original error.
            string sConnection = this.GetConnectionString();
            try
            {
                this.Connection = new SqlConnection();
                this.Connection.ConnectionString = sConnection;
                this.Connection.Open();
            }
            catch
            {
                #region بررسی کانکشن دوم
                if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
                {
                    try
                    {
                        ConnectionManager connMng = new ConnectionManager();
                        this.Connection = new SqlConnection();
                        this.Connection.ConnectionString = connMng.GetConnectionStringWay2ForExpress();
                        this.Connection.Open();
                    }
                    catch
                    {
                        throw new Exception("ارتباط با دیتابیس برقرار نگرديد");
                    }
                }
                else
                {
                    throw new Exception("ارتباط با دیتابیس برقرار نگرديد");
                }
                #endregion
            }
        }
        /// <summary>
        /// قطع ارتباط 
        /// </summary>
        public override void DisConnect()
        {
            try
            {
                // Any exception is swallowed, so calling this with no connection (Connection null)
                // ends quietly with Connection still null.
                this.Connection.Close();
                if (Connection != null) Connection.Dispose();
                this.Connection = null;
            }
            catch
            {
            }
        }
        /// <summary>
        /// بررسی وجود ارتباط با دیتابیس
        /// </summary>
        /// <returns></returns>
        public override bool IsConnected()
        {
            if (this.Connection == null)
                return false;
            else
            {
                // Connecting also counts as connected, so callers do not run Connect again while a
                // connection is opening; Closed, Broken and other states return false and make the
                // caller reconnect.
                if (this.Connection.State == ConnectionState.Open)
                    return true;
                else if (this.Connection.State == ConnectionState.Connecting)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// بارگزاری رکوردهای جدول با شرايط و مرتب سازي داده شده
        /// </summary>
        public override DataTable LoadRecords()
        {
            // Once a table has been loaded, later calls return that same DataTable without
            // querying again, even if _Condition or _OrderBy has changed since.
            if (table != null)
                return table;
            // Example: SelectSql "SELECT * FROM T", _Condition "Id=3" and _OrderBy "Name" give
            // "SELECT * FROM T WHERE Id=3 ORDER BY Name"; an empty condition or order leaves that
            // clause out.
            this._ExecutedSql = this.SelectSql;
            if (!this._Condition.Equals(""))
                this._ExecutedSql += " WHERE " + this._Condition;
            if (!this._OrderBy.Equals(""))
                this._ExecutedSql += " ORDER BY " + this._OrderBy;
            if (!this.IsConnected())
                this.Connect();
            SqlCommand cmd = new SqlCommand(this._ExecutedSql, this.Connection);
            // CommandTimeout is in seconds, so each command may run for up to 20 minutes.
            cmd.CommandTimeout = 1200;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            try
            {
                da.Fill(ds);
                da.Dispose();
                cmd.Dispose();
                if (!this.KeepConnection) this.DisConnect();
                // Only the first result set is kept and cached.
                this.table = ds.Tables[0];
                return this.table;
            }
            catch (Exception ex)
            {
                // The cache is dropped so the next call queries again. With ShowException set, the
                // error goes to ErrorMessage and null is returned; otherwise an exception carrying
                // the SQL text is thrown and the return below is not reached.
                if (this.table != null) this.table.Dispose();
                this.table = null;
                da.Dispose();
                cmd.Dispose();
                if (!this.KeepConnection) this.DisConnect();
                if (ShowException)
                    new ErrorMessage("SQLDB", "LoadRecords", ex.Message, "عدم دريافت رکوردها از دیتابیس", ex.StackTrace + ">>>" + this._ExecutedSql);
                else
                    throw new Exception("عدم دريافت رکوردها از دیتابیس>>>" + this._ExecutedSql);
                return null;
            }
        }

        /// <summary>
        /// بزرگترین مقدار یک فیلد خاص را به اضافه یک باز می گرداند
        /// </summary>
        /// <param name="field">نام فیلد که مقدار مورد نظر برای آن محاسبه شود</param>
        /// <returns>مقدار محاسبه شده</returns>
        public override long GetProperID(string field)
        {
            // The result starts at 1. On an empty table MAX yields DBNull, Convert.ToInt64 throws,
            // the inner catch swallows it and 1 is returned. Otherwise the result is the maximum
            // plus one; for example, a largest value of 41 returns 42.
            long ret;
            ret = 1;
            if (!this.IsConnected())
                this.Connect();
            // A non-empty _Condition limits which rows the maximum is taken over.
            this._ExecutedSql = "SELECT max(" + field + ") as rId  FROM " + this._TableName;
            if (!this._Condition.Equals(""))
                this._ExecutedSql += " WHERE " + this._Condition;
            if (!this.IsConnected())
                this.Connect();
            SqlCommand cmd = new SqlCommand(this._ExecutedSql, this.Connection);
            cmd.CommandTimeout = 1200;
            try
            {
                SqlDataReader r = cmd.ExecuteReader();
                try
                {
                    if (r.Read())
                    {
                        ret = Convert.ToInt64(r.GetValue(0)) + 1;
                    }
                }
                catch
                {
                }
                r.Close();
                if (!this.KeepConnection) this.DisConnect();
                return ret;
            }
            catch (Exception ex)
            {
                cmd.Dispose();
                if (!this.KeepConnection) this.DisConnect();
                // Reported through ErrorMessage whatever ShowException says; -1 tells the caller
                // no ID was produced.
                new ErrorMessage("SQLDB", "GetProperID", ex.Message, "خطا در توليد مقدار شناسه", ex.StackTrace + ">>>" + this._ExecutedSql);
                return -1;
            }
        }

        /// <summary>
        /// ایجاد تغییرات در دیتابیس با اجرای یک دستور گروهی
        /// </summary>
        /// <param name="sqlQuery">دستورات دیتابیس که با نقطه ویرگول از هم جدا شده اند</param>
        /// <returns>سطرهای متوجه </returns>

        public override int RunSQL(string sqlQuery)
        {
            // Runs the whole text as one command inside one transaction, so a batch of statements
            // separated by semicolons commits or rolls back together. The result is the
            // affected-row count from ExecuteNonQuery.
            _ExecutedSql = sqlQuery;
            if (!this.IsConnected()) this.Connect();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = this.Connection;
            cmd.CommandTimeout = 1200;
            SqlTransaction sqlTransc = null;

            try
            {
                sqlTransc = this.Connection.BeginTransaction();

                cmd.Transaction = sqlTransc;
                cmd.CommandText = _ExecutedSql;
                int rt = cmd.ExecuteNonQuery();
                sqlTransc.Commit();


                cmd.Dispose();
                if (!this.KeepConnection) this.DisConnect();
                return rt;
            }
            catch (Exception ex)
            {
                try
                {
                    // Wrapped because sqlTransc is still null when BeginTransaction itself failed,
                    // and a failing Rollback must not replace the original error.
                    sqlTransc.Rollback();
                }
                catch
                {
                }
                cmd.Dispose();

                if (!this.KeepConnection) this.DisConnect();

                if (ShowException)
                {
                    new ErrorMessage("SQLDB", "RunSQL", ex.Message, "خطا در اجرای دستورات دیتابیس", ex.StackTrace + ">>>" + sqlQuery);
                }
                else
                {
                    throw new Exception("خطا در اجرای دستورات دیتابیس>>>" + sqlQuery);
                }
                // Reached only when ShowException is set; otherwise the throw above ends the call.
                return -1;
            }
        }
        /// <summary>
        /// ایجاد تغییرات در دیتابیس با اجرای تعدادی دستورات
        /// </summary>
        /// <param name="sqlQuerys">دستورات دیتابیس</param>
        /// <returns>آرایه اعداد بازتابنده سطر های متوجه عملیات ایجاد شده در دیتابیس ، <b>در صورت بروز خطا در اجرا مقدار منفی یک</b> باز می گرداند</returns>
        public override int[] RunSQL(string[] sqlQuerys)
        {
            // All statements are joined, one per line, so that the error report can show the full
            // batch.
            _ExecutedSql = "";
            foreach (string sql in sqlQuerys)
                _ExecutedSql += sql + Environment.NewLine;
            if (!this.IsConnected()) this.Connect();
            SqlTransaction sqlTransc = null;
            

            // The transaction is begun outside any try, so a failure here reaches the caller
            // directly, without DisConnect.
            sqlTransc = this.Connection.BeginTransaction();
            // One slot per statement; ret[i] holds that statement's affected-row count. An empty
            // array commits an empty transaction and returns an empty array.
            int[] ret = new int[sqlQuerys.Length];
            int i = 0;
            foreach (string sql in sqlQuerys)
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = this.Connection;
                    cmd.CommandTimeout = 1200;
                    cmd.Transaction = sqlTransc;
                    cmd.CommandText = sql;
                    ret[i] = cmd.ExecuteNonQuery();
                    i++;
                }
                catch (Exception ex)
                {
                    // Any failing statement rolls back the earlier ones too. Example: of three
                    // statements, the second fails, so the first one's changes are undone. With
                    // ShowException set, the result is the one-element array {-1} rather than an
                    // array of three.
                    try
                    {
                        sqlTransc.Rollback();
                    }
                    catch
                    {
                    }
                    if (!this.KeepConnection) this.DisConnect();

                    if (ShowException)
                    {
                        new ErrorMessage("AccessDB", "RunSQL", ex.Message, "خطا در اجرای دستورات بانک اکسس", ex.StackTrace + ">>>" + _ExecutedSql);
                    }
                    else
                    {
                        throw new Exception("خطا در اجرای دستورات دیتابیس>>>" + _ExecutedSql);
                    }
                    return new int[] { -1 };
                }
            }
            // The commit happens only after every statement has succeeded.
            sqlTransc.Commit();
            
            if (!this.KeepConnection) this.DisConnect();
            return ret;
        }
        /// <summary>
        /// اطلاعات ذخیره شده داخل متغییرها را به یک سطر جدید اضافه می کند
        /// </summary>
        public override int Insert()
        {
            #region روال هماهنگی
            // When the lowercased table name is found in MustBeSentTables, SendId and SendState
            // are added through AddFieldValue if not already present. Rows of those tables
            // therefore always include both columns.
            if (MustBeSentTables.IndexOf(base._TableName.ToLower()) >= 0)
            {
                if (!base.ExistField("SendId"))
                {
                    base.AddFieldValue("SendId");
                }
                if (!base.ExistField("SendState"))
                {
                    base.AddFieldValue("SendState");
                }
            }
            #endregion
            if (!this.IsConnected()) this.Connect();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = this.Connection;
            cmd.CommandTimeout = 1200;
            // Column names pass through Functions.GetFieldAbsoluteName and are wrapped in
            // brackets, in fieldValues order; the i counter only decides whether a comma goes
            // first.
            string sql = "INSERT INTO " + this._TableName + " (";
            int i = 0;
            foreach (FieldValueClass fv in this.fieldValues)
            {
                i++;
                if (i == 1)
                    sql += "[" + Functions.GetFieldAbsoluteName(fv.field) + "]";
                else
                    sql += " ,[" + Functions.GetFieldAbsoluteName(fv.field) + "]";
            }
            sql += ") VALUES(";
            i = 0;
            // A null value becomes the literal Null with no parameter; any other value gets an
            // @name placeholder. Example: A=5 and B=null give "INSERT INTO T ([A] ,[B]) VALUES(@A
            // ,Null)".
            foreach (FieldValueClass fv in this.fieldValues)
            {
                i++;
                if (fv.value == null)
                {
                    if (i == 1)
                        sql += "Null";
                    else
                        sql += " ,Null";
                }
                else
                {
                    if (i == 1)
                        sql += "@" + Functions.GetFieldAbsoluteName(fv.field);
                    else
                        sql += " ,@" + Functions.GetFieldAbsoluteName(fv.field);
                }
            }
            sql += ")";
            // Parameters are added only for non-null values, matching the placeholders written
            // above one for one.
            foreach (FieldValueClass fv in this.fieldValues)
            {
                if (fv.value != null)
                {
                    cmd.Parameters.Add(new SqlParameter(Functions.GetFieldAbsoluteName(fv.field), fv.value));
                }
            }
            this._ExecutedSql = sql;
            try
            {
                cmd.CommandText = this._ExecutedSql;
                // Returns the affected-row count; on failure the error always goes to ErrorMessage
                // and -1 is returned.
                int r = cmd.ExecuteNonQuery();
                if (!this.KeepConnection) this.DisConnect();
                return r;
            }
            catch (Exception ex)
            {
                cmd.Dispose();
                if (!this.KeepConnection) this.DisConnect();
                new ErrorMessage("SQLDB", "Insert", ex.Message, "خطا در درج رکورد در دیتابیس", ex.StackTrace + ">>>" + sql);
                return -1;
            }
        }
        /// <summary>
        /// اطلاعات ذخیره شده داخل متغییرها را در سطر های موجود اعمال می کند
        /// </summary>
        public override int Update()
        {
            #region روال هماهنگی
            // Same SendId/SendState step as in Insert, so tables in MustBeSentTables always get
            // both columns set.
            if (MustBeSentTables.IndexOf(this._TableName.ToLower()) >= 0)
            {
                if (!base.ExistField("SendId"))
                {
                    base.AddFieldValue("SendId");
                }
                if (!base.ExistField("SendState"))
                {
                    base.AddFieldValue("SendState");
                }
            }
            #endregion
            if (!this.IsConnected()) this.Connect();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandTimeout = 1200;
            cmd.Connection = this.Connection;
            string sql = "UPDATE " + this._TableName + " SET ";
            int i = 0;
            // Builds the SET list with the same null rule as Insert: null becomes =Null, anything
            // else becomes =@name with a matching parameter.
            foreach (FieldValueClass fv in this.fieldValues)
            {
                i++;
                if (fv.value == null)
                {
                    if (i == 1)
                        sql += "[" + Functions.GetFieldAbsoluteName(fv.field) + "]=Null";
                    else
                        sql += ", [" + Functions.GetFieldAbsoluteName(fv.field) + "]=Null";
                }
                else
                {
                    if (i == 1)
                        sql += "[" + Functions.GetFieldAbsoluteName(fv.field) + "]=@" + Functions.GetFieldAbsoluteName(fv.field);
                    else
                        sql += ", [" + Functions.GetFieldAbsoluteName(fv.field) + "]=@" + Functions.GetFieldAbsoluteName(fv.field);
                }
            }
            foreach (FieldValueClass fv in this.fieldValues)
            {
                if (fv.value != null)
                {
                    cmd.Parameters.Add(new SqlParameter(Functions.GetFieldAbsoluteName(fv.field), fv.value));
                }
            }
            // The WHERE clause follows the SET list; with an empty _Condition every row of the
            // table is updated. Example: A=5, B=null and _Condition "Id=3" give "UPDATE T SET
            // [A]=@A, [B]=Null WHERE Id=3".
            if (!this._Condition.Equals(""))
                sql += " WHERE " + this._Condition;
            this._ExecutedSql = sql;
            try
            {
                cmd.CommandText = this._ExecutedSql;
                // Returns how many rows matched; errors go to ErrorMessage and give -1.
                int r = cmd.ExecuteNonQuery();
                if (!this.KeepConnection) this.DisConnect();
                return r;
            }
            catch (Exception ex)
            {
                cmd.Dispose();
                if (!this.KeepConnection) this.DisConnect();
                new ErrorMessage("SQLDB", "Update", ex.Message, "خطا در بروزرساني رکوردها در دیتابیس", ex.StackTrace + ">>>" + sql);
                return -1;
            }
        }
        /// <summary>
        /// دریافت تک سطر
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        protected override DataRow GetRow(string sql)
        {
            // Runs the given SQL as is and returns the first row of the first result.
            if (!this.IsConnected()) this.Connect();
            SqlCommand cmd = new SqlCommand(sql, this.Connection);
            cmd.CommandTimeout = 1200;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            try
            {
                da.Fill(ds);
                da.Dispose();
                cmd.Dispose();
                if (!this.KeepConnection) this.DisConnect();
                // With no rows, Rows[0] throws; the catch reports it through ErrorMessage and
                // returns null, the same as for a query error.
                return ds.Tables[0].Rows[0];
            }
            catch (Exception ex)
            {
                da.Dispose();
                cmd.Dispose();
                if (!this.KeepConnection) this.DisConnect();
                new ErrorMessage("SQLDB", "LoadRecords", ex.Message, "عدم دريافت رکوردها از دیتابیس", ex.StackTrace + ">>>" + sql);
                return null;
            }
        }
        #endregion
    }
}
