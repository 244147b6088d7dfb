/*
 * Holds a table name, a field name and an IsNull flag, all three set together by the constructor.
 */
namespace common
{
    public class TableFieldClass
    {
        public string table;
        public string Field;
        public bool IsNull;

        public TableFieldClass(string table, string Field, bool IsNull)
        {
            this.table = table;
            this.Field = Field;
            this.IsNull = IsNull;
        }

    }
}
