/*
 * Brings packed table backups in a folder up to a newer column layout by adding columns that older
 * backups lack. Each public method handles one table: it finds that table in the
 * BackupTablesName.bak index and returns if the table is absent. Then, for each new column in
 * turn, it checks the main <Table>.bak file. Only when the column is missing there does it add the
 * column, fill a default or derived value per row, and pack the file back. The same change is then
 * repeated on the numbered extra files <Table>1.bak, <Table>2.bak and so on, whose count comes
 * from the index row's OtherFileCount.
 */
using System;
using System.Data;
using System.IO;
using Commons;
using System.Windows.Forms;
namespace common
{
    partial class DatabaseUpdater
    {


        /// <summary>
        /// Adds AccountOwnerType and SchoolId to the Account backup. Path is a folder name with no
        /// trailing separator, since each file name is appended after a backslash. Running it again
        /// changes nothing once the main file has both columns, because each step depends on the
        /// main file's schema.
        /// </summary>
        public void AccountBackupRepair(string Path)
        {
            String ColumnName = "";
            String DataType = "";
            String TableName = "Account";
            // The index file's first table holds one row per backed-up table, with at least the
            // TableName and OtherFileCount columns read below. A missing index file makes
            // File.ReadAllBytes throw before anything is changed.
            DataSet dsBackupTablesName = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\BackupTablesName.bak"));
            DataRow rowTableName = null;
            // Linear search for the first row whose TableName matches exactly; String.Equals here
            // is ordinal and case-sensitive, and any later duplicate rows are ignored.
            foreach (DataRow rowTable in dsBackupTablesName.Tables[0].Rows)
            {
                if (rowTable["TableName"].ToString().Equals(TableName))
                {
                    rowTableName = rowTable;
                    break;
                }
            }
            // Backups that never contained this table are left untouched; nothing below runs.
            if (rowTableName == null) return;

            // Once the index lists the table, the main <Table>.bak file must exist, and its packed
            // set must contain a table named exactly TableName, because every step indexes
            // ds.Tables by that name.
            DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));

            ColumnName = "AccountOwnerType";
            DataType = "System.Int64";
            // Only the main file's schema decides whether this step runs. The extra files are not
            // checked and get the column added directly, so they are expected to share the main
            // file's columns.
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                // System.Type.GetType with these full names yields the framework Int64 or String
                // type; every existing row holds DBNull in the new column until it is filled.
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                // Every existing row gets 2; the int is converted to Int64 when stored in the
                // column.
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row[ColumnName] = 2;
                // The main file is written before any extra file. If an extra file then fails to
                // read or unpack, the main file is already changed, and a rerun finds the column
                // there and skips the extra files.
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                // The loop runs from 1 up to OtherFileCount minus one, so the count includes the
                // main file. With 3 it visits <Table>1.bak and <Table>2.bak; with 0 or 1 it
                // touches no extra file. The count is parsed again from the index row's text on
                // each pass.
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    // Extra file names append the number directly to the table name, for example
                    // Account2.bak.
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row[ColumnName] = 2;
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

            // The main file is read again because ds was overwritten by the last extra file in the
            // loop above; checking the next column against that set would test the wrong schema.
            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "SchoolId";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                // Every row in every file gets whatever currentOrgId holds in the application
                // settings at the moment the repair runs.
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row[ColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row[ColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }
        }
        /// <summary>
        /// Adds Title, Address, VabastegiType, ParentId and SubSchoolsCount to the Org backup, in
        /// that order. The order matters for the last step, which reads Title and other fields from
        /// the first row to build SecurityCode, so Title must already be in the main file by then.
        /// </summary>
        public void OrgBackupRepair(string Path)
        {
            String ColumnName = "";
            String DataType = "";
            String TableName = "Org";
            DataSet dsBackupTablesName = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\BackupTablesName.bak"));
            DataRow rowTableName = null;
            foreach (DataRow rowTable in dsBackupTablesName.Tables[0].Rows)
            {
                if (rowTable["TableName"].ToString().Equals(TableName))
                {
                    rowTableName = rowTable;
                    break;
                }
            }
            if (rowTableName == null) return;

            DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));

            ColumnName = "Title";
            DataType = "System.String";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                // Existing rows get an empty string instead of DBNull.
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row[ColumnName] = "";
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row[ColumnName] = "";
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "Address";
            DataType = "System.String";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row[ColumnName] = "";
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row[ColumnName] = "";
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "VabastegiType";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row[ColumnName] = 1;
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row[ColumnName] = 1;
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "ParentId";
            DataType = "System.Int64";
            // ParentId is added with no fill, so every existing row holds DBNull in it.
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }
            // Unlike the earlier steps, this one changes only the main Org file; the extra Org
            // files get neither SubSchoolsCount nor a new SecurityCode.
            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "SubSchoolsCount";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                // Only the first row is updated. An Org table with no rows makes Rows[0] throw
                // IndexOutOfRangeException, and any further rows keep DBNull in the new column.
                DataRow rowSchool = ds.Tables[TableName].Rows[0];
                // SubSchools.bak is read whether or not the index lists it. A missing file makes
                // File.ReadAllBytes throw here, after the column was added in memory but before
                // the Org file is written.
                DataSet dsSubSchool=DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path+@"\SubSchools.bak"));
                int SubSchoolCount = 0;
                // A packed set with no tables counts as zero sub-schools; otherwise the count is
                // the row count of its first table, so 4 rows give SubSchoolsCount 4.
                if (dsSubSchool.Tables.Count > 0)
                    SubSchoolCount = dsSubSchool.Tables[0].Rows.Count; 
                // Set before the text below is built, because that text reads SubSchoolsCount back
                // from the row; building it first would take DBNull's empty text instead.
                rowSchool[ColumnName]=SubSchoolCount;

                // Joins the fields' string forms in a fixed order, with fixed literals between
                // some of them and no separators elsewhere. For example ID 7, RegionID 12 and
                // Title A start the text as spz712A, followed by co. Each named column must exist
                // in the Org table or the indexer throws, and DBNull values add empty text.
                string PackedStr = "spz" + 
                    rowSchool["ID"].ToString() + 
                    rowSchool["RegionID"].ToString() + 
                    rowSchool["Title"].ToString() + 
                    "co" + 
                    rowSchool["Gender"].ToString() + 
                    rowSchool["LevelID"].ToString() +
                    rowSchool["SchoolTypeID"].ToString() +
                    rowSchool["SubSchoolsCount"].ToString() +
                    rowSchool["PortalState"].ToString() +
                    "Vasta" +
                    rowSchool["HasStudentOperations"].ToString() +
                    rowSchool["HasEmployeeOperations"].ToString();

                // SecurityCode is overwritten with Functions.GetHashId of that text, so it matches
                // the row's new SubSchoolsCount; any change to the field list or its order changes
                // the stored code.
                rowSchool["SecurityCode"] = Functions.GetHashId(PackedStr);

                // This single write saves both the new column and the SecurityCode update to the
                // main file.
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));

                
            }
        }
        /// <summary>
        /// Adds DorehId to the StudentShahriePaymented backup and sets it to 0 in every row of the
        /// main and extra files.
        /// </summary>
        public void StudentShahriePaymentedBackupRepair(string Path)
        {
            String ColumnName = "";
            String DataType = "";
            String TableName = "StudentShahriePaymented";
            DataSet dsBackupTablesName = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\BackupTablesName.bak"));
            DataRow rowTableName = null;
            foreach (DataRow rowTable in dsBackupTablesName.Tables[0].Rows)
            {
                if (rowTable["TableName"].ToString().Equals(TableName))
                {
                    rowTableName = rowTable;
                    break;
                }
            }
            if (rowTableName == null) return;

            DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));

            ColumnName = "DorehId";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row[ColumnName] = 0;
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row[ColumnName] = 0;
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }
        }
        /// <summary>
        /// Adds Title to the Vams backup.
        /// </summary>
        public void VamsBackupRepair(string Path)
        {
            String ColumnName = "";
            String DataType = "";
            String TableName = "Vams";
            DataSet dsBackupTablesName = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\BackupTablesName.bak"));
            DataRow rowTableName = null;
            foreach (DataRow rowTable in dsBackupTablesName.Tables[0].Rows)
            {
                if (rowTable["TableName"].ToString().Equals(TableName))
                {
                    rowTableName = rowTable;
                    break;
                }
            }
            if (rowTableName == null) return;

            DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));

            ColumnName = "Title";
            DataType = "System.String";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                // Every existing row in each file gets the same fixed title text.
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row[ColumnName] = "\u0081وام مساعده";
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row[ColumnName] = "\u0081وام مساعده";
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

        }
        /// <summary>
        /// Adds seven columns to the StudentCheques backup in a fixed order. The order is needed
        /// because ChequeState is derived partly from ForooshDate, which is added first. Each step
        /// reloads the main file and runs only if that file lacks its column.
        /// </summary>
        public void StudentChequesBackupRepair(string Path)
        {
            String ColumnName = "";
            String DataType = "";
            String TableName = "StudentCheques";
            DataSet dsBackupTablesName = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\BackupTablesName.bak"));
            DataRow rowTableName = null;
            foreach (DataRow rowTable in dsBackupTablesName.Tables[0].Rows)
            {
                if (rowTable["TableName"].ToString().Equals(TableName))
                {
                    rowTableName = rowTable;
                    break;
                }
            }
            if (rowTableName == null) return;

            DataSet ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));

            ColumnName = "ForooshDate";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                // No fill: when ForooshDate is added here, existing rows hold DBNull in it, which
                // the ChequeState step below treats as an unset date.
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));

                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }
            
            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "CreditorAccountId";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "CreditorName";
            DataType = "System.String";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }
            
            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "docId4";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            // ChequeState is derived from each row's PassDate, ReturnBackDate, ForooshDate and
            // NotPassDate, which must all exist in the table or the indexer throws
            // ArgumentException.
            ColumnName = "ChequeState";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                {
                    // Starts at 1, and each later date that is set overwrites the value, so the
                    // last matching check wins: NotPassDate gives 7, else ForooshDate 6, else
                    // ReturnBackDate 5, else PassDate 3, else 1. For example, a row whose PassDate
                    // and ReturnBackDate are both above zero ends at 5.
                    row[ColumnName] = 1;
                    // An empty cell reads as DBNull rather than null, and DBNull's text is empty,
                    // so the empty-string test is what skips unset dates. Zero or negative dates
                    // also count as unset, and non-numeric text makes Convert.ToInt64 throw
                    // FormatException.
                    if (row["PassDate"] != null)
                        if (!row["PassDate"].ToString().Equals(""))
                            if (Convert.ToInt64(row["PassDate"].ToString()) > 0)
                                row[ColumnName] = 3;
                    if (row["ReturnBackDate"] != null)
                        if (!row["ReturnBackDate"].ToString().Equals(""))
                            if (Convert.ToInt64(row["ReturnBackDate"].ToString()) > 0)
                                row[ColumnName] = 5;
                    if (row["ForooshDate"] != null)
                        if (!row["ForooshDate"].ToString().Equals(""))
                            if (Convert.ToInt64(row["ForooshDate"].ToString()) > 0)
                                row[ColumnName] =6;
                    if (row["NotPassDate"] != null)
                        if (!row["NotPassDate"].ToString().Equals(""))
                            if (Convert.ToInt64(row["NotPassDate"].ToString()) > 0)
                                row[ColumnName] = 7;
                }
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    // Extra files get the same derivation as the main file, so both copies of
                    // these rules must be changed together.
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                    {
                        row[ColumnName] = 1;
                        if (row["PassDate"] != null)
                            if (!row["PassDate"].ToString().Equals(""))
                                if (Convert.ToInt64(row["PassDate"].ToString()) > 0)
                                    row[ColumnName] = 3;
                        if (row["ReturnBackDate"] != null)
                            if (!row["ReturnBackDate"].ToString().Equals(""))
                                if (Convert.ToInt64(row["ReturnBackDate"].ToString()) > 0)
                                    row[ColumnName] = 5;
                        if (row["ForooshDate"] != null)
                            if (!row["ForooshDate"].ToString().Equals(""))
                                if (Convert.ToInt64(row["ForooshDate"].ToString()) > 0)
                                    row[ColumnName] = 6;
                        if (row["NotPassDate"] != null)
                            if (!row["NotPassDate"].ToString().Equals(""))
                                if (Convert.ToInt64(row["NotPassDate"].ToString()) > 0)
                                    row[ColumnName] = 7;
                    }
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }
            
            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "BankId";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row["BankBranch"] = "0";
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row["BankBranch"] = "0";
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "TankhahAccountId";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }

            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            ColumnName = "SandooghAccountId";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                // Only rows without a usable BankAccountId receive a value; the rest keep DBNull
                // in SandooghAccountId.
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                {
                    // The !IsEmptyRow guard on each test stops checking once a row is known to be
                    // empty, which keeps Convert.ToInt64 from parsing empty text. For example,
                    // BankAccountId '' or '0' marks the row empty so it gets the value, while '42'
                    // leaves it untouched.
                    bool IsEmptyRow = false;
                    // An empty cell reads as DBNull, not null, so it is caught by the next test
                    // through its empty text.
                    if (!IsEmptyRow && row["BankAccountId"] == null) IsEmptyRow = true;
                    if (!IsEmptyRow && row["BankAccountId"].ToString().Equals("")) IsEmptyRow = true;
                    if (!IsEmptyRow && Convert.ToInt64(row["BankAccountId"].ToString())<=0) IsEmptyRow = true;
                    // AccountingEngin.Accounts.SandooghAccountId is read for each row, so whatever
                    // it holds when the repair runs is what gets stored.
                    if (IsEmptyRow)
                        row[ColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                }
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                    {
                        bool IsEmptyRow = false;
                        if (!IsEmptyRow && row["BankAccountId"] == null) IsEmptyRow = true;
                        if (!IsEmptyRow && row["BankAccountId"].ToString().Equals("")) IsEmptyRow = true;
                        if (!IsEmptyRow && Convert.ToInt64(row["BankAccountId"].ToString()) <= 0) IsEmptyRow = true;
                        if (IsEmptyRow)
                            row[ColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                    }
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }
            ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + @"\" + TableName + ".bak"));
            // FutureFiscalYearId is set to 0 in every row of every file rather than left as
            // DBNull.
            ColumnName = "FutureFiscalYearId";
            DataType = "System.Int64";
            if (!ExistColumn(ds.Tables[TableName], ColumnName))
            {
                ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                foreach (DataRow row in ds.Tables[TableName].Rows)
                    row[ColumnName] = 0;
                System.IO.File.WriteAllBytes(Path + @"\" + TableName + ".bak", DataPacker.PackDataSet(ds));
                for (int i = 1; i < Convert.ToInt32(rowTableName["OtherFileCount"].ToString()); i++)
                {
                    string FilePath = Path + @"\" + TableName + i.ToString() + ".bak";
                    ds = DataPacker.UnpackData(System.IO.File.ReadAllBytes(FilePath));
                    ds.Tables[TableName].Columns.Add(ColumnName, System.Type.GetType(DataType));
                    foreach (DataRow row in ds.Tables[TableName].Rows)
                        row[ColumnName] = 0;
                    System.IO.File.WriteAllBytes(FilePath, DataPacker.PackDataSet(ds));
                }
            }
        }
    }
}
