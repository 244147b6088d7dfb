namespace ReaportGenerator
{
    /// <summary>
    /// یک فیلد از جدول: نام در بانک، عنوان فارسی، نوع مقدار و جدول دیگری که مقدار از آن انتخاب می شود
    /// (فیلد اصلی و دو فیلد عنوان آن جدول)
    /// </summary>
    public class FieldClass
    {
        public string Name = "";
        public string FarsiName = "";
        public bool IsNumeric;
        public bool IsCurrency;
        public bool IsDate;
        public bool IsLogical;
        public string SelectionTable = "";
        public string SelectionId = "";
        public string SelectionTitle1 = "";
        public string SelectionTitle2 = "";
    }
}
