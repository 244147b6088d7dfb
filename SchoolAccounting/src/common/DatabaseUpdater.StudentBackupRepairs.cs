/*
 * Upgrades table backups on disk so that older backup files gain the columns that the Student,
 * StudentShahrieAghsat, BestankaranCheques and Employees tables now carry. Each method reads the
 * BackupTablesName.bak index in the given folder and returns if its table is not listed there. For
 * each column that the primary <table>.bak lacks, it adds the column, fills existing rows where a
 * default applies, and writes the primary file back. It then does the same to the numbered files
 * <table>1.bak up to one less than the index row's OtherFileCount. Every file is decoded and
 * re-encoded through Commons.DataPacker, and only the primary file's schema decides whether a
 * column is added.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace common
{
    partial class DatabaseUpdater
    {
        /// <summary>
        /// Adds up to twelve columns to the Student backup, one block per column, each following
        /// the same steps: check the primary, add and fill, save the primary, patch each numbered
        /// file, then reload the primary. String columns get "", Int64 columns get 0, and SchoolId
        /// gets the current organisation setting. Path is joined to file names with a backslash, so
        /// it names the folder itself; inside this method the parameter hides the System.IO.Path
        /// class. A missing index or primary file makes File.ReadAllBytes throw before anything is
        /// written.
        /// </summary>
        public void StudentBackupRepair(string Path)
        {
            // The name and type pair is reassigned at the top of each block, so every block can
            // share the same Columns.Add and Type.GetType code.
            string newColumnName = "";
            string newColumnType = "";
            // Used both as the file base name (Student.bak, Student1.bak, ...) and as the
            // DataTable name looked up inside each unpacked DataSet, so the table inside every
            // file must carry this exact name.
            string tblName = "Student";
            // Get file of Backup Table name info
            DataSet tablesInfoDataset = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            // Holds this table's index row; its OtherFileCount value is read again in every
            // block's loop over the numbered files.
            DataRow singleBackupTblInfoDataRow = null;
            // Find the Table in BackupTableName directory
            foreach (DataRow tblRow in tablesInfoDataset.Tables[0].Rows)
            {
                // String.Equals is ordinal and case-sensitive here, so an index entry spelled with
                // different casing would not match, and the method would return without repairing
                // anything.
                if (tblRow["TableName"].ToString().Equals(tblName))
                {
                    singleBackupTblInfoDataRow = tblRow;
                    // Only the first matching index row is used; any later rows with the same
                    // TableName are ignored.
                    break;
                }
            }
            // An empty index table, or one that does not list this table, leaves every backup file
            // untouched.
            if (singleBackupTblInfoDataRow == null) return;// Not Find this Table in Backup, no Repair need
            // Open Primary File
            DataSet tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            // Check to see for missing Column
            // Missing Column 1
            newColumnName = "Phone";
            // Type.GetType resolves this core type name to typeof(string); the Int64 blocks
            // further down resolve to typeof(long) the same way.
            newColumnType = "System.String";
            // Only the primary file is checked. The numbered files are assumed to share its
            // schema, so the whole block runs on them whenever the primary lacks the column.
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                // The new column starts as DBNull in every existing row, and the loop below
                // replaces that value.
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // Existing rows get an empty string rather than DBNull, so code that reads
                    // this column later always finds a string.
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    // With an OtherFileCount of 3, the loop visits files 1 and 2 (Student1.bak and
                    // Student2.bak); a count of 0 or 1 patches only the primary. The count is
                    // converted on each pass, so a non-numeric value throws FormatException after
                    // the primary has already been saved.
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    // tblDataSet is reused here, so after this point it no longer holds the
                    // primary file's data.
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    // The numbered file gets no ExistColumn check. If it already had the column,
                    // Columns.Add would throw DuplicateNameException, and the primary file would
                    // already be saved by then.
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                // Reloads the saved primary so that the next block's ExistColumn check reads the
                // primary file, not the last numbered file the loop left in tblDataSet.
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 2
            newColumnName = "Mobile";
            // Mobile follows the Phone steps exactly. Because the primary was just reloaded, the
            // check below sees any Phone column added above and tests only for Mobile.
            newColumnType = "System.String";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    // With an OtherFileCount of 2, only Student1.bak is patched for Mobile.
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                // Without this reload, the Address check would run against the last numbered file
                // instead of the primary.
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 3
            newColumnName = "Address";
            newColumnType = "System.String";
            // A primary that already has Address skips the whole block, including every numbered
            // file, even if some numbered file still lacks the column.
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    // Each numbered file is read, changed and written back on its own, so a
                    // failure partway through leaves the earlier files already updated.
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 4
            newColumnName = "MeliCode";
            newColumnType = "System.String";
            // MeliCode is another string column filled with "" through the same
            // primary-then-numbered sequence.
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 5
            newColumnName = "IDNo";
            newColumnType = "System.String";
            // IDNo is handled like the other string columns; its new cells start empty, not
            // DBNull.
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 6
            newColumnName = "BirthPlace";
            // BirthPlace is the last string column; from BirthDate onward, the blocks add Int64
            // columns filled with 0.
            newColumnType = "System.String";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 7
            newColumnName = "BirthDate";
            // From here on the columns are Int64, so existing rows are filled with 0 instead of
            // "".
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // The int literal 0 is stored through the DataRow indexer, which converts it
                    // to the column's Int64 type.
                    dr1[newColumnName] = 0;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        // Numbered files get the same 0 so that every file ends up with an
                        // identical BirthDate default.
                        dr1[newColumnName] = 0;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 8
            newColumnName = "Gender";
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // Gender gets 0 in every existing row, like the other numeric columns.
                    dr1[newColumnName] = 0;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = 0;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 9
            newColumnName = "FatherJobId";
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // FatherJobId is set to 0 in every existing primary row.
                    dr1[newColumnName] = 0;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = 0;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 10
            newColumnName = "MotherJobId";
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // MotherJobId is set to 0 for existing rows, matching FatherJobId.
                    dr1[newColumnName] = 0;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = 0;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 11
            newColumnName = "Moadel";
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // Moadel gets 0 like the other Int64 columns in this method.
                    dr1[newColumnName] = 0;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = 0;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 12
            newColumnName = "SchoolId";
            // SchoolId is the final block, so no reload of the primary follows it; nothing reads
            // tblDataSet afterwards.
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // Every existing row is stamped with the single organisation id held in the
                    // application's saved settings when the repair runs, not with a value taken
                    // from the backup.
                    dr1[newColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        // The numbered files receive the same organisation id as the primary, so
                        // all rows across the backup agree on SchoolId.
                        dr1[newColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
            }
            // Check  Missing Column End
            // END
        }
        /// <summary>
        /// Repairs the StudentShahrieAghsat backup with two Int64 columns, using the same index
        /// lookup, primary-first save and numbered-file loop as StudentBackupRepair.
        /// TankhahAccountId is added without values, leaving DBNull in every row. SandooghAccountId
        /// is filled only for rows whose BankAccountId is empty or not positive; all other rows
        /// keep DBNull.
        /// </summary>
        public void StudentShahrieAghsatBackupRepair(string Path)
        {
            string newColumnName = "";
            string newColumnType = "";
            // This table name must match both the index entry and the DataTable name inside
            // StudentShahrieAghsat.bak and its numbered files.
            string tblName = "StudentShahrieAghsat";
            // Get file of Backup Table name info
            DataSet tablesInfoDataset = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            DataRow singleBackupTblInfoDataRow = null;
            // Find the Table in BackupTableName directory
            foreach (DataRow tblRow in tablesInfoDataset.Tables[0].Rows)
            {
                if (tblRow["TableName"].ToString().Equals(tblName))
                {
                    singleBackupTblInfoDataRow = tblRow;
                    break;
                }
            }
            // A table not listed in the index needs no repair, so no file is read beyond the
            // index.
            if (singleBackupTblInfoDataRow == null) return;// Not Find this Table in Backup, no Repair need
            // Open Primary File
            DataSet tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            // Check to see for missing Column
            // Missing Column 1
            newColumnName = "TankhahAccountId";
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                // No fill loop follows, so TankhahAccountId stays DBNull in every existing row of
                // every file.
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    // For example, file 1 resolves to StudentShahrieAghsat1.bak in the same
                    // folder.
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                // Reload the primary so that the SandooghAccountId check below reads its schema
                // rather than the last numbered file.
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 2
            newColumnName = "SandooghAccountId";
            newColumnType = "System.Int64";
            // SandooghAccountId is the last column in this method, so no reload of the primary
            // follows its loop.
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // isBitli records whether the row has no usable bank account id. Each test
                    // below runs only while it is still false, so later tests are skipped once an
                    // earlier one matches.
                    bool isBitli = false;
                    if (!isBitli && dr1["BankAccountId"] == null)
                        isBitli = true;
                    // DBNull.ToString() yields an empty string, so an unset BankAccountId is
                    // caught here. This test also keeps the Convert.ToInt64 below from being
                    // reached with "", which would throw FormatException.
                    if (!isBitli && dr1["BankAccountId"].ToString().Equals(""))
                        isBitli = true;
                    // A stored zero or negative id also counts: BankAccountId 0 leads to
                    // SandooghAccountId being set, while BankAccountId 7 leaves it DBNull.
                    // Non-numeric text would throw FormatException here and stop the repair, and
                    // the rows need a BankAccountId column for the indexer to succeed.
                    if (!isBitli && Convert.ToInt64(dr1["BankAccountId"].ToString()) <= 0)
                        isBitli = true;
                    // Only matching rows receive AccountingEngin.Accounts.SandooghAccountId; the
                    // rest keep the DBNull that the new column starts with.
                    if (isBitli)
                        dr1[newColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    // Added without an existence check, as in every numbered-file loop, so each
                    // numbered file must still lack SandooghAccountId.
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        // Each numbered file's rows use the same per-row rule as the primary, so a
                        // row's SandooghAccountId depends only on its own BankAccountId.
                        bool isBitli = false;
                        if (!isBitli && dr1["BankAccountId"] == null)
                            isBitli = true;
                        if (!isBitli && dr1["BankAccountId"].ToString().Equals(""))
                            isBitli = true;
                        if (!isBitli && Convert.ToInt64(dr1["BankAccountId"].ToString()) <= 0)
                            isBitli = true;
                        if (isBitli)
                            dr1[newColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
            }
            // Check  Missing Column End
            // END
        }
        /// <summary>
        /// Adds a single Int64 RealChequeId column to the BestankaranCheques backup and leaves it
        /// DBNull in every existing row of the primary and numbered files. Because this is the only
        /// block, the primary is not reloaded after the loop.
        /// </summary>
        public void BestankaranChequesBackupRepair(string Path)
        {
            string newColumnName = "";
            string newColumnType = "";
            // The name must match the index's TableName value, the file base name and the
            // DataTable name inside the unpacked files.
            string tblName = "BestankaranCheques";
            // Get file of Backup Table name info
            DataSet tablesInfoDataset = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            DataRow singleBackupTblInfoDataRow = null;
            // Find the Table in BackupTableName directory
            foreach (DataRow tblRow in tablesInfoDataset.Tables[0].Rows)
            {
                if (tblRow["TableName"].ToString().Equals(tblName))
                {
                    singleBackupTblInfoDataRow = tblRow;
                    break;
                }
            }
            // Without an index entry, the method returns before it opens BestankaranCheques.bak.
            if (singleBackupTblInfoDataRow == null) return;// Not Find this Table in Backup, no Repair need
            // Open Primary File
            DataSet tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            // Check to see for missing Column
            // Missing Column 1
            newColumnName = "RealChequeId";
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                // No rows are filled, so existing cheque rows carry DBNull in RealChequeId until
                // other code assigns a value.
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    // For an OtherFileCount of 3, this builds BestankaranCheques1.bak and then
                    // BestankaranCheques2.bak.
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    // As elsewhere, a numbered file that already has RealChequeId would make
                    // Columns.Add throw DuplicateNameException.
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
            }
            // Check  Missing Column End
            // END
        }
        /// <summary>
        /// Repairs the Employees backup with five columns in the StudentBackupRepair pattern:
        /// IsIrani as Int64 set to 1, three Mosalsal string columns set to "", and SchoolId set to
        /// the current organisation id from settings. Each block except the last reloads the
        /// primary so that the next check reads its schema.
        /// </summary>
        public void EmployeesBackupRepair(string Path)
        {
            string newColumnName = "";
            string newColumnType = "";
            // Employees serves as the index entry, the file base name and the DataTable name
            // inside each file.
            string tblName = "Employees";
            // Get file of Backup Table name info
            DataSet tablesInfoDataset = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            DataRow singleBackupTblInfoDataRow = null;
            // Find the Table in BackupTableName directory
            foreach (DataRow tblRow in tablesInfoDataset.Tables[0].Rows)
            {
                if (tblRow["TableName"].ToString().Equals(tblName))
                {
                    singleBackupTblInfoDataRow = tblRow;
                    break;
                }
            }
            // An index that does not list Employees leaves all of its backup files unchanged.
            if (singleBackupTblInfoDataRow == null) return;// Not Find this Table in Backup, no Repair need
            // Open Primary File
            DataSet tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            // Check to see for missing Column
            // Missing Column 1
            newColumnName = "IsIrani";
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // Existing employees get 1 rather than 0 in IsIrani, unlike the zero default
                    // the Student numeric columns receive.
                    dr1[newColumnName] = 1;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    // With an OtherFileCount of 2, only Employees1.bak is patched here.
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        // Numbered files get the same value of 1, so IsIrani agrees across all
                        // parts of the backup.
                        dr1[newColumnName] = 1;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                // Reloads the primary so that the MosalsalHarf check reads the primary file, not
                // the last numbered file.
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 2
            newColumnName = "MosalsalHarf";
            newColumnType = "System.String";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // MosalsalHarf cells start as "" rather than DBNull in every existing primary
                    // row.
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                // Reload again so that the MosalsalAdad check below looks at the saved primary.
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 3
            newColumnName = "MosalsalAdad";
            newColumnType = "System.String";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // MosalsalAdad gets the same empty-string default as MosalsalHarf.
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 4
            newColumnName = "MosalsalSerial";
            newColumnType = "System.String";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // MosalsalSerial is the last string column here and is also filled with "".
                    dr1[newColumnName] = "";
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        dr1[newColumnName] = "";
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
                tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(Path + "\\" + tblName + ".bak"));
            }
            // Missing Column 5
            newColumnName = "SchoolId";
            // SchoolId is the final Employees block, so the primary is not reloaded after its
            // loop.
            newColumnType = "System.Int64";
            if (!this.ExistColumn(tblDataSet.Tables[tblName], newColumnName))
            {
                tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                {
                    // Every existing employee row takes the organisation id from the application
                    // settings at the moment the repair runs.
                    dr1[newColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                }
                // Save Primary File
                File.WriteAllBytes(Path + "\\" + tblName + ".bak", Commons.DataPacker.PackDataSet(tblDataSet));
                // Open Other File if exist
                // Load from the other files for this table
                for (int file = 1; file < Convert.ToInt32(singleBackupTblInfoDataRow["OtherFileCount"].ToString()); file++)
                {
                    string otherFileName = Path + "\\" + tblName + file.ToString() + ".bak";
                    tblDataSet = Commons.DataPacker.UnpackData(File.ReadAllBytes(otherFileName));
                    tblDataSet.Tables[tblName].Columns.Add(newColumnName, Type.GetType(newColumnType));
                    foreach (DataRow dr1 in tblDataSet.Tables[tblName].Rows)
                    {
                        // Numbered files take the same settings value, keeping SchoolId consistent
                        // with the primary file.
                        dr1[newColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                    }
                    // Save Other File
                    File.WriteAllBytes(otherFileName, Commons.DataPacker.PackDataSet(tblDataSet));
                }
            }
            // Check  Missing Column End
            // END
        }
    }
}
