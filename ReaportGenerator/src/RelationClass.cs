namespace ReaportGenerator
{
    /// <summary>
    /// ارتباط دو جدول از طریق یک فیلد از هر کدام؛ نام جدولها و فیلدها همان Name آنهاست نه نام فارسی
    /// </summary>
    public class RelationClass
    {
        public string table1 = "";
        public string field1 = "";
        public string table2 = "";
        public string field2 = "";
        public JoinTypes joinType = JoinTypes.equal;
    }
}
