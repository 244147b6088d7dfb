/*
 * Holds named run-time values in one static dictionary, so every Variables instance shares the
 * same entries; Get returns an unstored empty string for unknown names.
 */
using System.Collections.Generic;

namespace Commons
{
    /// <summary>
    /// متغیرهای عمومی برنامه در طول اجرا
    /// </summary>
    public class Variables
    {
        private static Dictionary<string, VariableClass> items = new Dictionary<string, VariableClass>();

        public VariableClass Get(string Name)
        {
            VariableClass v;
            if (items.TryGetValue(Name, out v)) return v;
            return new VariableClass(Name, typeof(string), "");
        }

        public void Set(string Name, object Value)
        {
            // A null Value throws here, from GetType.
            items[Name] = new VariableClass(Name, Value.GetType(), Value);
        }
    }
}
