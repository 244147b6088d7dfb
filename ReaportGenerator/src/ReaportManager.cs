using System.Collections.Generic;
using System.Data;
using System.IO;
using Commons;

namespace ReaportGenerator
{
    /// <summary>
    /// اطلاعات اولیه گزارش ساز (جدولها و فیلدهای آنها) که frmCreateBasicInfo ثبت می کند
    /// </summary>
    public class ReaportManager
    {
        private static string tablesFieldsFileName = null;

        /// <summary>
        /// فایل جدولها و فیلدها؛ اگر تعیین نشده باشد در پوشه برنامه
        /// </summary>
        public static string TablesFieldsFileName
        {
            get
            {
                if (tablesFieldsFileName == null)
                    return Functions.InstallPath + "\\ReaportTables.info";
                return tablesFieldsFileName;
            }
            set
            {
                tablesFieldsFileName = value;
            }
        }

        /// <summary>
        /// جدولها به همان ترتیبی که ثبت شده اند، هر کدام با فیلدهایش؛ اگر هنوز چیزی ثبت نشده null.
        /// فیلدها با ستون TableName به اولین جدول همنام خود وصل می شوند و "1" یعنی true
        /// </summary>
        public TableClass[] GetTables()
        {
            if (!File.Exists(TablesFieldsFileName))
                return null;

            DataSet ds = DataPacker.UnpackData(File.ReadAllBytes(TablesFieldsFileName));
            DataTable tablesDataTable = ds.Tables["Tables"];
            DataTable fieldDataTable = ds.Tables["Fields"];
            if (tablesDataTable == null)
                return null;

            List<TableClass> tables = new List<TableClass>();
            foreach (DataRow r in tablesDataTable.Rows)
            {
                TableClass t = new TableClass();
                t.Name = r["TableName"].ToString();
                t.FarsiName = r["FarsiTableName"].ToString();
                t.Fields = new List<FieldClass>();
                tables.Add(t);
            }

            if (fieldDataTable != null)
            {
                foreach (DataRow r in fieldDataTable.Rows)
                {
                    TableClass t = tables.Find(x => x.Name.Equals(r["TableName"].ToString()));
                    if (t == null)
                        continue;

                    FieldClass f = new FieldClass();
                    f.Name = r["FieldName"].ToString();
                    f.FarsiName = r["FarsiFieldName"].ToString();
                    f.IsNumeric = r["IsNumeric"].ToString().Equals("1");
                    f.IsCurrency = r["IsCurrency"].ToString().Equals("1");
                    f.IsDate = r["IsDate"].ToString().Equals("1");
                    f.IsLogical = r["IsLogical"].ToString().Equals("1");
                    f.SelectionTable = r["SelectionTable"].ToString();
                    f.SelectionId = r["SelectionId"].ToString();
                    f.SelectionTitle1 = r["SelectionTitle1"].ToString();
                    f.SelectionTitle2 = r["SelectionTitle2"].ToString();
                    t.Fields.Add(f);
                }
            }

            return tables.ToArray();
        }
    }
}
