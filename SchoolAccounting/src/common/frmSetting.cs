using System;
using System.Data;
using System.Reflection;
using Commons;

namespace common
{
    /// <summary>
    /// تنظیمات برنامه در جدول Setting
    /// </summary>
    public class frmSetting
    {
        /// <summary>
        /// Copies each column of the one Setting row into the static field of the same name in
        /// STVariables and in Accounts (account ids, accounting type, SMS texts, insurance).
        /// </summary>
        public static void LoadSetting()
        {
            DBAccess db = DBAccess.GetDB("Setting");
            DataTable t = db.LoadRecords();
            if (db.IsEmptyTable(t)) return;
            DataRow row = t.Rows[0];
            foreach (Type type in new Type[] { typeof(StudentTeacherManagment.STVariables), typeof(AccountingEngin.Accounts) })
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (f.IsInitOnly || !t.Columns.Contains(f.Name) || row[f.Name] == DBNull.Value) continue;
                    object v = row[f.Name];
                    if (f.FieldType == typeof(bool)) v = v.ToString().Equals("1") || v.ToString().Equals("True");
                    else if (f.FieldType.IsEnum) v = Enum.ToObject(f.FieldType, Convert.ToInt32(v));
                    else v = Convert.ChangeType(v, f.FieldType);
                    f.SetValue(null, v);
                }
            }
        }
    }
}
