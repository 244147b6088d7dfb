/*
 * Pairs a whitespace-trimmed field name with a value of any type.
 */
using System;

namespace Commons
{
    public class FieldValueClass
    {
        public string field;
        public object value;

        public FieldValueClass(string field, object value)
        {
            // A null field name throws NullReferenceException here.
            this.field = field.Trim();
            this.value = value;
        }
    }

}
