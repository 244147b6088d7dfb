/*
 * Takes table data from school clients as UTF-16 XML bytes and writes it into a SQL Server
 * database. Each call first checks the caller against the Users table and, for writes, checks the
 * table and key pair against the list of sent tables. UplaodSchoolData bulk-copies rows into a
 * per-user staging table, then replaces the target rows with matching keys inside a transaction.
 * SyncSchoolData loads only the key values and deletes this school's target rows, at or above a
 * minimum key, whose keys were not sent. GetParentAccounts returns WebAccount as XML, and each of
 * these three methods opens its own connection through GetCennection.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Configuration;


namespace common
{
    public class TestUpload
    {
        /// <summary>
        /// Builds a SQL Server connection string for the fixed catalog WebAccounting using a SQL
        /// login; a missing app setting leaves that keyword's value empty, because concatenating
        /// null in C# gives an empty string.
        /// </summary>
        private string GetConnectionString()
        {
            // The server and its login come from the service's configuration, not from the source.
            string instance = ConfigurationManager.AppSettings["UploadDbServer"];
            string database = "WebAccounting";
            string username = ConfigurationManager.AppSettings["UploadDbUser"];
            string pass = ConfigurationManager.AppSettings["UploadDbPassword"];

            return "Pooling=False;Connect Timeout=50000;"
                              + "Data Source=" + instance + ";"
                              + "Initial Catalog=" + database + ";"
                              + "Persist Security Info=True;"
                              + "User ID=" + username + ";"
                              + "Password=" + pass + "";
        }
        /// <summary>
        /// Counts as empty when the set is null, has no tables, or its first table has no rows;
        /// only the first table is checked, so rows in later tables are ignored.
        /// </summary>
        private bool IsDataSetEmpty(DataSet ds)
        {
            if (ds == null) { return true; }
            if (ds.Tables == null) { return true; }
            if (ds.Tables.Count == 0) { return true; }

            if (ds.Tables[0] == null) { return true; }
            if (ds.Tables[0].Rows == null) { return true; }

            if (ds.Tables[0].Rows.Count == 0) { return true; }

            return false;
        }
        public bool ExistTable(SqlConnection Connection, string table)
        {
            // Brackets are stripped so that a quoted name such as "[Grades]" matches the bare
            // "Grades" stored in sys.tables; the match is by name only, in any schema.
            table = table.Replace("[", "");
            table = table.Replace("]", "");
            string cmd_text = "SELECT sys.tables.[name] AS tableName  "
                              + "FROM   sys.tables  "
                              + "where (sys.tables.[name]=@TableName)";
            SqlCommand cmd = new SqlCommand(cmd_text, Connection);
            cmd.Parameters.AddWithValue("@TableName", table);
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = cmd;
            DataSet ds = new DataSet();
            try
            {
                da.Fill(ds);

                if (IsDataSetEmpty(ds)) { return false; }
                return true;
            }
            catch (Exception ex)
            {
                // A query error gives false, the same answer as a missing table.
                return false;
            }

        }
        /// <summary>
        /// Returns null on any parse failure, which IsDataSetEmpty then treats as empty, so the
        /// upload methods answer "OK" without writing anything.
        /// </summary>
        public DataSet ConvertXMLToDataSet(string xmlData)
        {
            StringReader stream = null;

            XmlTextReader reader = null;
            try
            {
                DataSet xmlDS = new DataSet();

                stream = new StringReader(xmlData);
                reader = new XmlTextReader(stream);
                // DTDs are refused and no external resources are resolved, so the XML must be
                // complete in itself, schema included, for typed columns.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                xmlDS.ReadXml(reader);
                return xmlDS;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
            }

        }




        /// <summary>
        /// Returns an already opened connection, or null when opening fails for any reason; callers
        /// turn that null into "Invalid Connection String".
        /// </summary>
        private SqlConnection GetCennection()
        {
            SqlConnection Connection = new SqlConnection();
            Connection.ConnectionString = GetConnectionString();
            try
            {
                Connection.Open();
                return Connection;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Valid when at least one Users row matches both values. The int is compared as its
        /// decimal text against an nvarchar column, so -12345 is sent as "-12345". A null name is
        /// sent as DBNull, which matches no row under SQL's "=". Errors also give false.
        /// </summary>
        private bool IsValidUser(SqlConnection Connection, string Username, int HashedPassword)
        {
            string cmd_text = "SELECT * FROM Users WHERE (Username=@Username)" +
            "AND(Password=@Password)";
            SqlCommand cmd = new SqlCommand(cmd_text, Connection);
            cmd.Parameters.Add("@Username", SqlDbType.NVarChar).Value = (object)Username ?? DBNull.Value;
            cmd.Parameters.Add("@Password", SqlDbType.NVarChar).Value = HashedPassword.ToString();
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = cmd;
            DataSet ds = new DataSet();
            try
            {
                da.Fill(ds);

                if (IsDataSetEmpty(ds)) { return false; }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        // Only the tables the program sends to the portal, each with its own key, may be written.
        private bool IsSentTable(string table, string pk)
        {
            // Both comparisons ignore case, so a request for "grades" with key "ID" is accepted
            // for an entry "Grades" with key "Id".
            foreach (evlara.forms.TablePKClass t in evlara.forms.frmSendToPortal.GetSentTables())
                if (t.table.Equals(table, StringComparison.OrdinalIgnoreCase) && t.PK.Equals(pk, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Doubles each closing bracket so the name stays one identifier in the built SQL: a]b
        /// becomes [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Maps the column's .NET type to the staging column type. Strings become nvarchar(300),
        /// and any type not listed, such as DateTime or Decimal, falls back to int.
        /// </summary>
        private string GetSqlDataType(DataColumn dc)
        {
            switch (dc.DataType.FullName)
            {
                case "System.Int64":
                    return "bigint";
                case "System.String":
                    return "nvarchar(300)";
                case "System.Byte":
                    return "tinyint";
                case "System.Int32":
                    return "int";
                case "System.Single":
                    return "real";
                case "System.Byte[]":
                    return "image";
            }
            return "int";

        }
        /// <summary>
        /// Returns a status string; only an insert failure inside the transaction surfaces as an
        /// exception.
        /// </summary>
        public string UplaodSchoolData(string Username, int PassHashId, string table, string pk, byte[] data)
        {


            SqlConnection Connection = GetCennection();
            if (Connection == null)
            {
                return "Invalid Connection String";
            }

            if (!IsValidUser(Connection, Username, PassHashId))
            {
                Connection.Close();
                return "Invalid User";
            }
            if (!IsSentTable(table, pk))
            {
                Connection.Close();
                return "Invalid Table";
            }
            // Decodes the bytes as UTF-16 little-endian. An empty array gives empty text, which
            // fails to parse and leads to an "OK" return with nothing written.
            string strData = System.Text.Encoding.Unicode.GetString(data);
            DataSet originalData = ConvertXMLToDataSet(strData);
            if (IsDataSetEmpty(originalData))
            {
                Connection.Close();
                return "OK";
            }

            string SQL_text = "";
            // For table Grades and user S12 the staging table is [Grades_S12]; the existence check
            // uses the unquoted form because ExistTable strips brackets.
            string stagingTable = QuoteIdentifier(table + "_" + Username);
            string targetTable = QuoteIdentifier(table);
            string pkColumn = QuoteIdentifier(pk);
            // A staging table left over from an earlier call is dropped first, so it can be
            // recreated with this payload's columns.
            if (ExistTable(Connection, table + "_" + Username))
            {
                SQL_text = "drop table " + stagingTable;
                SqlCommand cmd1 = new SqlCommand(SQL_text, Connection);
                cmd1.ExecuteNonQuery();
            }
            // The first column is written without a leading comma and each later one is prefixed
            // with one; every column is nullable and keeps its XML name.
            SQL_text = "Create table "
                + stagingTable
                + " ("
                + " "
                + QuoteIdentifier(originalData.Tables[0].Columns[0].ColumnName)
                + " "
                + GetSqlDataType(originalData.Tables[0].Columns[0])
                + " NULL  ";
            for (int i = 1; i < originalData.Tables[0].Columns.Count; i++)
            {
                DataColumn dc = originalData.Tables[0].Columns[i];
                SQL_text += " ,"
                    + QuoteIdentifier(dc.ColumnName)
                    + " "
                    + GetSqlDataType(dc)
                    + " NULL  ";
            }
            SQL_text += ")";
            SqlCommand cmd = new SqlCommand(SQL_text, Connection);
            cmd.ExecuteNonQuery();


            // The bulk copy opens its own connection from the same string and commits in its own
            // internal transaction, so the staged rows are already committed before the
            // transaction below begins.
            SqlBulkCopy copy = new SqlBulkCopy(Connection.ConnectionString, SqlBulkCopyOptions.UseInternalTransaction)
                {
                    BulkCopyTimeout = 200,
                    DestinationTableName = stagingTable
            };
            copy.ColumnMappings.Clear();

            foreach (DataColumn col in originalData.Tables[0].Columns)
            {
                // Columns are mapped by name, so XML order need not match.
                copy.ColumnMappings.Add(col.ColumnName, col.ColumnName);
            }

            try
            {
                copy.WriteToServer(originalData.Tables[0]);
            }
            catch (Exception ex)
            {
                string msg;
                msg = ex.Message;
                Connection.Close();
                // The staging table is left in place on this path; the next call for the same
                // table and user drops it.
                return "Can not copy data";
            }
            finally
            {
                copy.Close();
            }
            // Deletes the target rows whose key is staged, then inserts every staged row in the
            // same transaction, so an insert failure rolls back the delete. Example: target keys
            // 1, 2, 3 and staged keys 2, 4 delete row 2 and insert rows 2 and 4, leaving 1 and 3
            // untouched.
            SQL_text = "DELETE FROM "
                + targetTable
                + " WHERE " + pkColumn + " IN (SELECT "
                + pkColumn + " FROM "
                + stagingTable + ")";
            SqlTransaction tran = Connection.BeginTransaction();
            SqlCommand cmd0 = new SqlCommand(SQL_text, Connection, tran);
            cmd0.ExecuteNonQuery();


            // Both column lists are built in the same order from the XML columns, so the target
            // needs columns with those names; target columns absent from the XML get their
            // defaults.
            SQL_text = "INSERT INTO " + targetTable + " (" + QuoteIdentifier(originalData.Tables[0].Columns[0].ColumnName);
            for (int i = 1; i < originalData.Tables[0].Columns.Count; i++)
            {
                DataColumn dc = originalData.Tables[0].Columns[i];
                SQL_text = SQL_text + " ," + QuoteIdentifier(dc.ColumnName) + " ";
            }
            SQL_text = SQL_text + ") (SELECT "
                + QuoteIdentifier(originalData.Tables[0].Columns[0].ColumnName);
            for (int i = 1; i < originalData.Tables[0].Columns.Count; i++)
            {
                DataColumn dc = originalData.Tables[0].Columns[i];
                SQL_text = SQL_text + " ," + QuoteIdentifier(dc.ColumnName) + " ";
            }
            SQL_text = SQL_text + " FROM " + stagingTable + ")";
            SqlCommand cmd2 = new SqlCommand(SQL_text, Connection, tran);
            try
            {
                cmd2.ExecuteNonQuery();
            }
            catch
            {
                tran.Rollback();
                Connection.Close();
                // Rethrows after rolling back, so the caller sees the exception rather than a
                // status; the staging table is not dropped on this path.
                throw;
            }
            tran.Commit();

            SQL_text = "drop table " + stagingTable;
            SqlCommand cmd3 = new SqlCommand(SQL_text, Connection);
            cmd3.ExecuteNonQuery();

            Connection.Close();
            return "OK";
        }

        /// <summary>
        /// Prunes rows deleted on the client. With MinPkVal 100, sent keys 100 and 102, and this
        /// school's target keys 99, 100, 101 and 102, only row 101 is deleted: 99 is below the
        /// minimum, and the others were sent.
        /// </summary>
        public string SyncSchoolData(string Username, int PassHashId, string table, string pk, long MinPkVal, byte[] data)
        {
            SqlConnection Connection = GetCennection();
            if (Connection == null)
            {
                return "Invalid Connection String";
            }
            if (!IsValidUser(Connection, Username, PassHashId))
            {
                Connection.Close();
                return "Invalid User";
            }
            if (!IsSentTable(table, pk))
            {
                Connection.Close();
                return "Invalid Table";
            }

            string strData = System.Text.Encoding.Unicode.GetString(data);
            DataSet originalData = ConvertXMLToDataSet(strData);
            if (IsDataSetEmpty(originalData))
            {
                Connection.Close();
                return "OK";
            }
            string SQL_text = "";
            // The temp table name depends only on the user, e.g. [temp_S12], so the same name is
            // used for every table this user syncs.
            string tempTable = QuoteIdentifier("temp_" + Username);
            string pkColumn = QuoteIdentifier(pk);
            if (ExistTable(Connection, "temp_" + Username))
            {
                SQL_text = "drop table " + tempTable;
                SqlCommand cmd1 = new SqlCommand(SQL_text, Connection);
                cmd1.ExecuteNonQuery();
            }

            // Holds a single nullable bigint column named after the key.
            SQL_text = "Create table " + tempTable + " (";

            SQL_text = SQL_text + " "
                    + pkColumn
                    + " bigint  NULL  ";

            SQL_text += ")";

            SqlCommand cmd = new SqlCommand(SQL_text, Connection);
            cmd.ExecuteNonQuery();



            SqlBulkCopy copy = new SqlBulkCopy(Connection.ConnectionString, SqlBulkCopyOptions.UseInternalTransaction)
            {
                BulkCopyTimeout = 200,
                DestinationTableName = tempTable

            };
            copy.ColumnMappings.Clear();

            // Only the key column is copied, and other XML columns are ignored; if the XML lacks
            // that column, the copy fails and the call returns "Can not copy data".
            copy.ColumnMappings.Add(pk, pk);

            try
            {
                copy.WriteToServer(originalData.Tables[0]);
            }
            catch (Exception ex1)
            {
                string msg;
                msg = ex1.Message;
                Connection.Close();
                return "Can not copy data";
            }
            finally
            {
                copy.Close();
            }



            // SchoolId is compared with the user name, and MinPkVal is written into the SQL as its
            // decimal text. The delete runs without an explicit transaction.
            SQL_text = "DELETE FROM " + QuoteIdentifier(table)
                    + " WHERE (SchoolId=@SchoolId)"
                    + "AND(" + pkColumn + ">=" + MinPkVal + ")"
                    + "AND(" + pkColumn + " NOT IN (SELECT "
                    + pkColumn + " FROM " + tempTable + "))";
            SqlCommand cmd0 = new SqlCommand(SQL_text, Connection);
            cmd0.Parameters.AddWithValue("@SchoolId", (object)Username ?? DBNull.Value);
            cmd0.ExecuteNonQuery();



            // The temp table is dropped only after the delete succeeds.
            SQL_text = "drop table " + tempTable;
            SqlCommand cmd3 = new SqlCommand(SQL_text, Connection);
            cmd3.ExecuteNonQuery();

            Connection.Close();
            return "OK";
        }



        /// <summary>
        /// Returns every WebAccount row as DataSet XML once the user is valid; a query failure here
        /// throws instead of returning a status string.
        /// </summary>
        public string GetParentAccounts(string Username, int PassHashId)
        {

            SqlConnection Connection = GetCennection();
            if (Connection == null)
            {
                return "Invalid Connection String";
            }

            if (!IsValidUser(Connection, Username, PassHashId))
            {
                Connection.Close();
                return "Invalid User";
            }
            string SQL_text = "SELECT * FROM WebAccount";
            SqlCommand cmd = new SqlCommand(SQL_text, Connection);
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();
            da.Fill(ds);
            Connection.Close();
            return ds.GetXml();
        }




    }
}
