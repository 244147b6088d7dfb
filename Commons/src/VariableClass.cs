using System;

namespace Commons
{
    /// <summary>
    /// کلاس تعریف یک متغیر
    /// </summary>
    public class VariableClass
    {
        /// <summary>
        /// نام متغیر
        /// </summary>
        public string Name;
        /// <summary>
        /// نوع داده ای
        /// </summary>
        public Type type;
        /// <summary>
        /// مقدار
        /// </summary>
        public object Value;
        /// <summary>
        /// مقدار پیش فرض
        /// </summary>
        public object Default;
        /// <summary>
        /// سازنده کلاس 
        /// </summary>
        /// <param name="Name">نام متغیر</param>
        /// <param name="type">نوع داده</param>
        /// <param name="Value">مقدار</param>
        /// <param name="Default">مقدار پیش فرض</param>
        public VariableClass(string Name, Type type, object Value, object Default)
        {
            // Only this constructor rejects a null or empty name.
            if (Name == null)
                throw new Exception("نام متغير نا مشخص است");
            if (Name.Equals(""))
                throw new Exception("نام متغير نا مشخص است");
            this.Name = Name;
            this.type = type;
            this.Value = Value;
            this.Default = Default;
        }
        /// <summary>
        /// سازنده کلاس 
        /// </summary>
        /// <param name="Name">نام متغیر</param>
        /// <param name="type">نوع داده</param>
        /// <param name="Value">مقدار</param>
        public VariableClass(string Name, Type type, object Value)
        {
            // There is no name check here, so Name may be null or empty. Default starts as the
            // same object as Value.
            this.Name = Name;
            this.type = type;
            this.Value = Value;
            this.Default = Value;
        }
        /// <summary>
        /// باز گرداندن مقدار بصورت بولين
        /// </summary>
        /// <returns></returns>
        public bool AsBool()
        {
            // Each As method casts Value directly and ignores type. The boxed type must match
            // exactly, so a boxed int makes AsLong throw InvalidCastException. A null Value makes
            // the value-type methods throw NullReferenceException.
            return (bool)this.Value;
        }
        /// <summary>
        /// باز گرداندن مقدار بصورت عددي صحيح
        /// </summary>
        /// <returns></returns>
        public int AsInt()
        {
            return (int)this.Value;
        }        
        /// <summary>
        /// باز گرداندن مقدار بصورت عددي صحيح بلند
        /// </summary>
        /// <returns></returns>
        public long AsLong()
        {
            return (long)this.Value;
        }
        /// <summary>
        /// باز گرداندن مقدار بصورت رشته ای
        /// </summary>
        /// <returns></returns>
        public string AsString()
        {
            // A null Value returns null here instead of throwing.
            return (string)this.Value;
        }
        /// <summary>
        /// باز گرداندن مقدار بصورت اعشاري با دقت مضاعف
        /// </summary>
        /// <returns></returns>
        public double AsDouble()
        {
            // No numeric conversion is applied, so a boxed float or int fails here too.
            return (double)this.Value;
        }
        /// <summary>
        /// باز گرداندن مقدار بصورت اعشاري
        /// </summary>
        /// <returns></returns>
        public float AsFloat()
        {
            return (float)this.Value;
        }
    }
}
