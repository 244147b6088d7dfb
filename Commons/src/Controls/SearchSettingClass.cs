using System;
using System.Collections.Generic;

namespace Commons.Controls
{
    /// <summary>
    /// For setting a SearchBox
    /// </summary>
    public class SearchSettingClass
    {
        /// <summary>
        ///if set a sql this will be user for searching
        /// </summary>
        public string SearchSql = "";
        /// <summary>
        /// condition as where
        /// </summary>
        public string BaseCondition = "";
        /// <summary>
        /// Order by general
        /// </summary>
        public string OrderBy = "";
        /// <summary>
        /// Primary key
        /// </summary>
        public string PK = "";
        /// <summary>
        /// Table name
        /// </summary>
        public string table;
        /// <summary>
        /// Tells contro to show rowindex or not
        /// </summary>
        public bool ShowRowIndex = true;
        /// <summary>
        /// Minimum search characters
        /// </summary>
        public int MinCharSearch = 3;
        /// <summary>
        /// List of fields
        /// </summary>
        public List<SearchFieldClass> Fields = new List<SearchFieldClass>();

        /// <summary>
        /// return sqlstring
        /// </summary>
        /// <param name="cond"></param>
        /// <returns></returns>
        public string GetSearchSql(string cond)
        {
            string s = "";
            // Empty strings mean no condition; when both are set the result is wrapped as "
            // (BaseCondition)AND(cond)", e.g. "a=1" and "b=2" give " (a=1)AND(b=2)". cond must not
            // be null, since it is compared with Equals either here or below.
            if (BaseCondition.Equals("")) s = cond;
            else if (cond.Equals("")) s = BaseCondition;
            else s = " (" + BaseCondition + ")AND(" + cond + ")";

            string w = "";
            if (SearchSql.Equals(""))
            {
                w = "SELECT ";
                if (Fields.Count == 0)
                {
                    // With no fields every column is selected; table must be set here, because
                    // GetFieldName calls IndexOf on it.
                    w += "* FROM " + GetFieldName(table) + " ";
                }
                else
                {
                    // The first column has no leading comma. Each column is aliased to its bare
                    // name, so "[dbo].[T].[Code]" is read back as column "Code".
                    w += GetFieldName(Fields[0].Name) + " AS " + GetAbsoluteName(Fields[0].Name) + " ";
                    for (int j = 1; j < Fields.Count; j++)
                        w += ", " + GetFieldName(Fields[j].Name) + " AS " + GetAbsoluteName(Fields[j].Name) + " ";
                    w += " FROM " + GetFieldName(table) + " ";
                }
            }
            else
            {
                // A custom SearchSql is used as it stands, so Fields and table are ignored, but
                // WHERE and ORDER BY are still appended; it must be a statement that can take them
                // at its end.
                w = SearchSql;
            }
            if (!s.Equals(""))
            {
                w += " WHERE " + s;
            }
            if (!OrderBy.Equals(""))
            {
                w += " ORDER BY " + OrderBy;
            }
            return w;
        }
        /// <summary>
        /// return appropriate format to be used
        /// </summary>
        /// <param name="Feild"></param>
        /// <returns></returns>
        public static string GetFieldName(string Feild)
        {
            // Any '[' is taken to mean the name is already bracketed and it is returned unchanged.
            // Otherwise the whole string is wrapped, so "dbo.T" becomes the single identifier
            // "[dbo.T]".
            if (Feild.IndexOf("[") >= 0)
                return Feild;
            else
                return "[" + Feild + "]";
        }
        /// <summary>
        /// return absolute name
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public static string GetAbsoluteName(string FieldName)
        {
            string s = FieldName;
            // All brackets are removed, then only the part after the last dot is kept, e.g.
            // "[dbo].[Orders]" gives "Orders" and "a.b.c" gives "c".
            if (s.IndexOf("[") != -1)
            {
                s = s.Replace("[", "");
                s = s.Replace("]", "");
            }
            if (s.IndexOf(".") != -1)
            {
                s = s.Substring(s.LastIndexOf(".") + 1);
            }
            return s;
        }
    }

    /// <summary>
    /// For setting a field in search box
    /// </summary>
    public class SearchFieldClass
    {
        /// <summary>
        /// Tells absolute name
        /// </summary>
        public string Name;
        /// <summary>
        /// Tells Ccolumn caption
        /// </summary>
        public string Caption;
        /// <summary>
        /// Tells field is numeric or not
        /// </summary>
        public bool IsNumeric;
        /// <summary>
        /// Tells grid to show the column or not
        /// </summary>
        public bool ShowInGrid;
        /// <summary>
        /// Tells searchbox to show the column or not
        /// </summary>
        public bool ShowInControl;
        /// <summary>
        /// Table name
        /// </summary>
        public string Table = "";
        /// <summary>
        /// Tells searchbox to search base on this column or not
        /// </summary>
        public bool IsInSearchCondition = true;


        /// <summary>
        /// Columns width
        /// </summary>
        public int ColWidth = 60;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Table"></param>
        /// <param name="Name"></param>
        /// <param name="Caption"></param>
        /// <param name="IsNumeric"></param>
        /// <param name="ShowInControl"></param>
        /// <param name="ShowInGrid"></param>
        /// <param name="IsInSearchCondition"></param>
        public SearchFieldClass(string Table, string Name, string Caption, bool IsNumeric, bool ShowInControl, bool ShowInGrid, bool IsInSearchCondition)
        {
            // Only this constructor sets IsInSearchCondition; the others keep the default of true.
            this.IsInSearchCondition = IsInSearchCondition;
            this.Table = Table;
            this.Name = Name;
            this.Caption = Caption;
            this.IsNumeric = IsNumeric;
            this.ShowInGrid = ShowInGrid;
            this.ShowInControl = ShowInControl;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Table"></param>
        /// <param name="Name"></param>
        /// <param name="Caption"></param>
        /// <param name="IsNumeric"></param>
        /// <param name="ShowInControl"></param>
        /// <param name="ShowInGrid"></param>
        public SearchFieldClass(string Table, string Name, string Caption, bool IsNumeric, bool ShowInControl, bool ShowInGrid)
        {
            this.Table = Table;
            this.Name = Name;
            this.Caption = Caption;
            this.IsNumeric = IsNumeric;
            this.ShowInGrid = ShowInGrid;
            this.ShowInControl = ShowInControl;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Caption"></param>
        /// <param name="IsNumeric"></param>
        /// <param name="ShowInControl"></param>
        /// <param name="ShowInGrid"></param>
        public SearchFieldClass( string Name, string Caption, bool IsNumeric, bool ShowInControl, bool ShowInGrid)
        {
            // Table keeps its default of "" here.
            this.Name = Name;
            this.Caption = Caption;
            this.IsNumeric = IsNumeric;
            this.ShowInGrid = ShowInGrid;
            this.ShowInControl = ShowInControl;
        }
    }
}
