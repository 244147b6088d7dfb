/*
 * Extends the WinForms TreeNode with four extra public data fields.
 */
using System.Windows.Forms;




namespace Commons
{
    public class HelpNode : TreeNode
    {
        public string parentName;
        public string formName;
        public string title;
        /// <summary>
        /// Defaults to zero until assigned.
        /// </summary>
        public int priority;
    }
}
