using System.Collections.Generic;

namespace ReaportGenerator
{
    /// <summary>
    /// یک جدول در اطلاعات اولیه گزارش ساز: نام جدول در بانک، نام فارسی آن و فیلدهایش به ترتیب نمایش
    /// </summary>
    public class TableClass
    {
        public string Name = "";
        public string FarsiName = "";
        public List<FieldClass> Fields = new List<FieldClass>();
    }
}
