/*
 * Describes a salary print layout as nested lists. A SalaryRowPrintClass holds columns, and each
 * SalaryColumnPrintClass has a width and a list of SalaryFieldPrintClass entries. Each entry pairs
 * a header with a field name, a reduce flag, a merge flag and an amount that starts at 0.
 */
using System.Collections.Generic;

namespace StudentTeacherManagment
{
    public class SalaryFieldPrintClass
    {
        public string Header;
        public string Field;
        public bool IsReduce;
        public bool CanMerg = true;
        public long Amount = 0;

        public SalaryFieldPrintClass(string Header, string Field, bool IsReduce)
        {
            this.Header = Header;
            this.Field = Field;
            this.IsReduce = IsReduce;
        }

        /// <summary>
        /// Same as the three-argument constructor but sets CanMerg explicitly; the other
        /// constructor leaves it at its default of true.
        /// </summary>
        public SalaryFieldPrintClass(string Header, string Field, bool IsReduce, bool CanMerg)
        {
            this.Header = Header;
            this.Field = Field;
            this.IsReduce = IsReduce;
            this.CanMerg = CanMerg;
        }

    }
    public class SalaryColumnPrintClass
    {
        public int width;
        public List<SalaryFieldPrintClass> Values = 
            new List<SalaryFieldPrintClass>();
    }
  
    public class SalaryRowPrintClass
    {
        public List<SalaryColumnPrintClass> Values =
new List<SalaryColumnPrintClass>();
    }
}
