using System.Windows.Forms;

namespace common
{
    internal partial class DatabaseUpdater
    {
        /// <summary>
        /// Adds DarsId, LevelId, Degree and FieldId, each Int64 filled with 0, to the Eblagh backup
        /// in Path: first the main file, then every numbered file. A region is skipped when the
        /// main file already has its column, so running this again leaves finished columns
        /// untouched.
        /// </summary>
        public void EblaghBackupRepair(string Path)
        {
            string ColumnName = "", ColumnType = "";
            string tableName = "Eblagh";
            // BackupTablesName.bak is read as the backup's index. Its first table has one row per
            // table, with TableName and OtherFileCount.
            System.Data.DataSet pds = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            System.Data.DataRow myTable = null;
            // TableName is compared exactly, case included, and the first matching row wins.
            foreach (System.Data.DataRow iRow in pds.Tables[0].Rows)
            {
                if (iRow["TableName"].ToString().Equals(tableName))
                {
                    myTable = iRow;
                    break;
                }
            }
            // If the index has no Eblagh row, return without reading or writing any table file.
            if (myTable == null)
                return;
            System.Data.DataSet ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));

            //----------------------------
            #region--------Col DarsId----------
            ColumnName = "DarsId";
            // Type.GetType resolves "System.Int64" to long; every column added in this file uses
            // that type.
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = 0;
                }
                // The main file is saved before any numbered file is touched. If the loop throws,
                // the main file already has the column, and a later run skips this whole region.
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                // OtherFileCount counts the main file as well: numbered files run from 1 to
                // OtherFileCount - 1. For example, a count of 3 means Eblagh.bak, Eblagh1.bak and
                // Eblagh2.bak, and a count of 0 or 1 means only the main file. The count is parsed
                // again on each pass and must be an Int32 string.
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    // Only the main file was tested with ExistColumn. Each numbered file is
                    // expected to lack the column too, since Columns.Add throws when the name is
                    // already present.
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = 0;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // ddss now holds the last numbered file, so the main file is reloaded for the next
                // region's ExistColumn check.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion

            //----------------------------
            #region--------Col LevelId----------
            ColumnName = "LevelId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = 0;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = 0;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion

            //----------------------------
            #region--------Col Degree----------
            ColumnName = "Degree";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = 0;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = 0;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion

            //----------------------------
            #region--------Col FieldId----------
            ColumnName = "FieldId";
            ColumnType = "System.Int64";

            // This is the last region, so ddss is not reloaded after its loop; nothing reads it
            // again.
            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = 0;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = 0;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
            }
            #endregion
        }
        /// <summary>
        /// Adds FiscalYearId, SchoolId and DorehTypeId to a Doreh backup, and rewrites FiscalYearId
        /// values from fiscal-year IDs to begin years. The FiscalYearId region must come first,
        /// because the rewrite pass reads that column from every row.
        /// </summary>
        public void DorehBackupRepair(string Path)
        {
            string ColumnName = "", ColumnType = "";
            string tableName = "Doreh";
            System.Data.DataSet pds = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            System.Data.DataRow myTable = null;
            foreach (System.Data.DataRow iRow in pds.Tables[0].Rows)
            {
                if (iRow["TableName"].ToString().Equals(tableName))
                {
                    myTable = iRow;
                    break;
                }
            }
            if (myTable == null)
                return;
            System.Data.DataSet ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));

            //----------------------------
            #region--------Col FiscalYearId----------
            ColumnName = "FiscalYearId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    // New FiscalYearId values start as the current fiscal year ID from settings.
                    // The pass below then maps them through FiscalYear.bak.
                    iRow[ColumnName] = ZalroNex.Properties.Settings.Default.currentFiscalYearId;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = ZalroNex.Properties.Settings.Default.currentFiscalYearId;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // Reload the main file, because the rewrite pass below starts from it.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            // This pass runs on every call, not only when FiscalYearId was just added. Each Doreh
            // row whose FiscalYearId equals a FiscalYear ID is rewritten to that year's begin
            // year, in the main file and in every numbered file. FiscalYear.bak must be in Path,
            // or ReadAllBytes throws.
            System.Data.DataSet fdss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\FiscalYear.bak"));
            foreach (System.Data.DataRow iRow in fdss.Tables["FiscalYear"].Rows)
            {
                int id = System.Convert.ToInt32(iRow["ID"].ToString());
                // The year is the first four characters of StartDate, and a StartDate containing
                // "0101" moves it back by one. For example, "20200101" gives 2019 and "20200321"
                // gives 2020. StartDate must start with four digits, or Substring or ToInt32
                // throws.
                int beginYear = System.Convert.ToInt32(iRow["StartDate"].ToString().Substring(0, 4));//For OldDates
                if (iRow["StartDate"].ToString().IndexOf("0101") >= 0)
                {
                    beginYear=beginYear - 1;
                }
                foreach (System.Data.DataRow jRow in ddss.Tables[tableName].Rows)
                {
                    // Every row must hold a FiscalYearId that parses as Int32. An empty value
                    // reads as DBNull, whose string form is empty, so ToInt32 throws on it.
                    if (System.Convert.ToInt32(jRow[ColumnName].ToString()) != id)
                        continue;
                    jRow[ColumnName] = beginYear;
                }
                // The main file is saved once per fiscal year, and then each numbered file is
                // loaded, rewritten and saved the same way.
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    foreach (System.Data.DataRow jRow in ddss.Tables[tableName].Rows)
                    {
                        if (System.Convert.ToInt32(jRow[ColumnName].ToString()) != id)
                            continue;
                        jRow[ColumnName] = beginYear;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // The loop left ddss holding the last numbered file, so the main file is reloaded
                // before the next fiscal year and before the SchoolId check.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion

            //----------------------------
            #region--------Col SchoolId----------
            ColumnName = "SchoolId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    // Rows that predate SchoolId get currentOrgId from application settings.
                    iRow[ColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion

            //----------------------------
            #region--------Col DorehTypeId----------
            ColumnName = "DorehTypeId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    // DorehTypeId copies each row's DarsId as text, and the Int64 column converts
                    // it on store. So DarsId must already exist in the Doreh table and hold a
                    // whole number.
                    iRow[ColumnName] = iRow["DarsId"].ToString();
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = iRow["DarsId"].ToString();
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
            }
            #endregion
        }
        /// <summary>
        /// Adds FieldId (0), a running ID and SchoolId to a LevelShahrie backup. The ID region must
        /// stay before SchoolId, because SchoolId checks the reloaded main file.
        /// </summary>
        public void LevelShahrieBackupRepair(string Path)
        {
            string ColumnName = "", ColumnType = "";
            string tableName = "LevelShahrie";
            System.Data.DataSet pds = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            System.Data.DataRow myTable = null;
            foreach (System.Data.DataRow iRow in pds.Tables[0].Rows)
            {
                if (iRow["TableName"].ToString().Equals(tableName))
                {
                    myTable = iRow;
                    break;
                }
            }
            if (myTable == null)
                return;
            System.Data.DataSet ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));

            //----------------------------
            #region--------Col FieldId----------
            ColumnName = "FieldId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = 0;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = 0;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // Reload the main file so the ID check below looks at it and numbering starts from
                // its first row.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion

            //----------------------------
            #region--------Col ID----------
            ColumnName = "ID";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                // nextId is not reset between files, so IDs keep counting across the main file and
                // then the numbered files in order. For example, 3 rows in LevelShahrie.bak get 1
                // to 3, and the first row of LevelShahrie1.bak gets 4.
                int nextId = 1;
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = nextId;
                    nextId++;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = nextId;
                        nextId++;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // Reload the main file for the SchoolId check.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion

            //----------------------------
            #region--------Col SchoolId----------
            ColumnName = "SchoolId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = ZalroNex.Properties.Settings.Default.currentOrgId;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
            }
            #endregion

        }
        /// <summary>
        /// Adds IsSystemic to a ParentJobs backup, with every row that predates the column set to
        /// 1.
        /// </summary>
        public void ParentJobsBackupRepair(string Path)
        {
            string ColumnName = "", ColumnType = "";
            string tableName = "ParentJobs";
            System.Data.DataSet pds = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            System.Data.DataRow myTable = null;
            foreach (System.Data.DataRow iRow in pds.Tables[0].Rows)
            {
                if (iRow["TableName"].ToString().Equals(tableName))
                {
                    myTable = iRow;
                    break;
                }
            }
            if (myTable == null)
                return;
            System.Data.DataSet ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));

            //----------------------------
            #region--------Col IsSystemic----------
            ColumnName = "IsSystemic";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = 1;//SystemicToken
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = 1;//SystemicToken
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
            }
            #endregion
        }
        /// <summary>
        /// Adds docRowDetailId to a BankCoverages backup, with 0 in every existing row.
        /// </summary>
        public void BankCoveragesBackupRepair(string Path)
        {
            string ColumnName = "", ColumnType = "";
            string tableName = "BankCoverages";
            System.Data.DataSet pds = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            System.Data.DataRow myTable = null;
            foreach (System.Data.DataRow iRow in pds.Tables[0].Rows)
            {
                if (iRow["TableName"].ToString().Equals(tableName))
                {
                    myTable = iRow;
                    break;
                }
            }
            if (myTable == null)
                return;
            System.Data.DataSet ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));

            //----------------------------
            #region--------Col docRowDetailId----------
            ColumnName = "docRowDetailId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = 0;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = 0;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
            }
            #endregion
        }
        /// <summary>
        /// Adds TankhahAccountId and SandooghAccountId to an InsuranceVariz backup. Every existing
        /// row gets whatever AccountingEngin.Accounts holds at the moment of the call.
        /// </summary>
        public void InsuranceVarizBackupRepair(string Path)
        {
            string ColumnName = "", ColumnType = "";
            string tableName = "InsuranceVariz";
            System.Data.DataSet pds = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            System.Data.DataRow myTable = null;
            foreach (System.Data.DataRow iRow in pds.Tables[0].Rows)
            {
                if (iRow["TableName"].ToString().Equals(tableName))
                {
                    myTable = iRow;
                    break;
                }
            }
            if (myTable == null)
                return;
            System.Data.DataSet ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            //----------------------------
            #region--------Col TankhahAccountId----------
            ColumnName = "TankhahAccountId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = AccountingEngin.Accounts.TankhahAccountId;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = AccountingEngin.Accounts.TankhahAccountId;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // Reload the main file so the SandooghAccountId check looks at it and not at the
                // last numbered file.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion
            #region--------Col SandooghAccountId----------
            ColumnName = "SandooghAccountId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
            }
            #endregion
        }
        /// <summary>
        /// Adds TankhahAccountId and SandooghAccountId to an EmployeeSalaryPaymented backup. Every
        /// existing row gets whatever AccountingEngin.Accounts holds at the moment of the call.
        /// </summary>
        public void EmployeeSalaryPaymentedBackupRepair(string Path)
        {
            string ColumnName = "", ColumnType = "";
            string tableName = "EmployeeSalaryPaymented";
            System.Data.DataSet pds = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            System.Data.DataRow myTable = null;
            foreach (System.Data.DataRow iRow in pds.Tables[0].Rows)
            {
                if (iRow["TableName"].ToString().Equals(tableName))
                {
                    myTable = iRow;
                    break;
                }
            }
            if (myTable == null)
                return;
            System.Data.DataSet ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            //---------------------------
            #region--------Col TankhahAccountId----------
            ColumnName = "TankhahAccountId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = AccountingEngin.Accounts.TankhahAccountId;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = AccountingEngin.Accounts.TankhahAccountId;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // Reload the main file before the SandooghAccountId check.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion
            #region--------Col SandooghAccountId----------
            ColumnName = "SandooghAccountId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    iRow[ColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
            }
            #endregion
        }

        /// <summary>
        /// Updates a StudentPayments backup in three steps. TankhahAccountId is added empty.
        /// SandooghAccountId is filled only for rows without a positive BankAccountId.
        /// FutureFiscalYearId is set to 0 in every row.
        /// </summary>
        public void StudentPaymentsBackupRepair(string Path)
        {
            string ColumnName = "", ColumnType = "";
            string tableName = "StudentPayments";
            System.Data.DataSet pds = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\BackupTablesName.bak"));
            System.Data.DataRow myTable = null;
            foreach (System.Data.DataRow iRow in pds.Tables[0].Rows)
            {
                if (iRow["TableName"].ToString().Equals(tableName))
                {
                    myTable = iRow;
                    break;
                }
            }
            if (myTable == null)
                return;
            System.Data.DataSet ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            //---------------------------
            #region--------Col TankhahAccountId----------
            ColumnName = "TankhahAccountId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                // Only the column is added here; existing rows keep DBNull in TankhahAccountId.
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // Reload the main file before the SandooghAccountId check.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion
            #region--------Col SandooghAccountId----------
            ColumnName = "SandooghAccountId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    bool flg = false;
                    // A missing value reads back as DBNull, whose string form is empty, so the
                    // second test catches it. Because each test only runs while flg is false, the
                    // ToInt64 parse on the third test only sees non-empty text.
                    if (!flg && iRow["BankAccountId"] == null) flg = true;
                    if (!flg && iRow["BankAccountId"].ToString().Equals("")) flg = true;
                    // A BankAccountId that is not a whole number makes ToInt64 throw here.
                    if (!flg && System.Convert.ToInt64(iRow["BankAccountId"].ToString()) <= 0) flg = true;
                    // Only rows with no positive BankAccountId get
                    // AccountingEngin.Accounts.SandooghAccountId; the rest keep DBNull in the new
                    // column. For example, BankAccountId 0 or -3 is filled, and 7 stays empty.
                    if (flg) iRow[ColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        bool flg = false;
                        if (!flg && iRow["BankAccountId"] == null) flg = true;
                        if (!flg && iRow["BankAccountId"].ToString().Equals("")) flg = true;
                        if (!flg && System.Convert.ToInt64(iRow["BankAccountId"].ToString()) <= 0) flg = true;
                        if (flg) iRow[ColumnName] = AccountingEngin.Accounts.SandooghAccountId;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
                // Reload the main file before the FutureFiscalYearId check.
                ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(Path + "\\" + tableName + ".bak"));
            }
            #endregion
            #region------Col FutureFiscalYearId--------
            ColumnName = "FutureFiscalYearId";
            ColumnType = "System.Int64";

            if (!ExistColumn(ddss.Tables[tableName], ColumnName))
            {
                ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                {
                    // Every row that predates FutureFiscalYearId gets 0.
                    iRow[ColumnName] = 0;
                }
                System.IO.File.WriteAllBytes(Path + "\\" + tableName + ".bak", Commons.DataPacker.PackDataSet(ddss));
                for (int i = 1; i < System.Convert.ToInt32(myTable["OtherFileCount"].ToString()); i++)
                {
                    string aFileName = Path + "\\" + tableName + i.ToString() + ".bak";
                    ddss = Commons.DataPacker.UnpackData(System.IO.File.ReadAllBytes(aFileName));
                    ddss.Tables[tableName].Columns.Add(ColumnName, System.Type.GetType(ColumnType));
                    foreach (System.Data.DataRow iRow in ddss.Tables[tableName].Rows)
                    {
                        iRow[ColumnName] = 0;
                    }
                    System.IO.File.WriteAllBytes(aFileName, Commons.DataPacker.PackDataSet(ddss));
                }
            }
            #endregion
        }

    }
}
