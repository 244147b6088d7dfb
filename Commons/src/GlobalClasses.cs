/*
 * Plain data classes for a user, a menu item and a menu group, holding public fields and no
 * behavior. Both menu classes carry a Key; menu items also hold a GroupKey, and their shorter
 * constructors fill in missing text.
 */
using System.Windows.Forms;


namespace Commons
{
    public class UserClass
    {
        public string Username;
        public string Firstname;
        public string Lastnaem;
    }
    public class MenuClass
    {
        public string Key;
        public string Title;
        public string ToolTipText;
        public string GroupKey;
        public MenuClass(string GroupKey, string Key, string Title, string ToolTipText)
        {
            this.GroupKey = GroupKey;
            this.Key = Key;
            this.Title = Title;
            this.ToolTipText = ToolTipText;
        }
        /// <summary>
        /// When no tooltip is passed, ToolTipText falls back to the Title.
        /// </summary>
        public MenuClass(string GroupKey, string Key, string Title)
        {
            this.GroupKey = GroupKey;
            this.Key = Key;
            this.Title = Title;
            this.ToolTipText = Title;
        }
        /// <summary>
        /// Title and ToolTipText stay null with this constructor.
        /// </summary>
        public MenuClass(string GroupKey, string Key)
        {
            this.GroupKey = GroupKey;
            this.Key = Key;
        }
    }
    public class MenuGroupClass
    {
        public string Key;
        public string Title;
        public string ToolTipText;

        public MenuGroupClass(string Key, string Title, string ToolTipText)
        {
            this.Key = Key;
            this.Title = Title;
            this.ToolTipText = ToolTipText;
        }
        /// <summary>
        /// ToolTipText repeats the Title when no tooltip is given.
        /// </summary>
        public MenuGroupClass(string Key, string Title)
        {
            this.Key = Key;
            this.Title = Title;
            this.ToolTipText = Title;
        }
    }
}
