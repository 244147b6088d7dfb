/*
 * A clickable tile that shows an icon over a caption and raises MenuItemClicked when the tile is
 * clicked or when the first context-menu entry is chosen. A mouse-down with any button other than
 * left clears IsInClick, so the Click that follows is consumed without raising the event. The
 * other two context-menu entries edit a semicolon-separated list of "username_key" entries kept in
 * application settings, save it, and then climb the Parent chain to frmHome to redraw the
 * shortcuts. Setting Selected swaps between a highlight colour and the colour captured at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using System.ComponentModel;
namespace ZalroNex.common
{
    [DefaultEvent("MenuItemClicked")]
    public class NewMenuItem : UserControl
    {
        public PictureBox pictureBox1;
        public Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem mnuOpen;
        private ToolStripMenuItem mnuAddToShortcuts;
        private ToolStripMenuItem mnuRemoveFromShortcuts;

        /// <summary>
        /// The context menu strip is created with this.components as its container, so disposing
        /// components here also disposes that menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label, the picture box and the control itself share one context menu and the same
        /// Click and MouseDown handlers, so a click anywhere on the tile behaves the same way.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddToShortcuts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveFromShortcuts = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.ContextMenuStrip = this.contextMenuStrip1;
            this.label1.Location = new System.Drawing.Point(5, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 44);
            this.label1.TabIndex = 1;
            this.label1.Text = "-";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label1.Click += new System.EventHandler(this.NewMenuItem_Click);
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NewMenuItem_MouseDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Image = global::ZalroNex.Properties.Resources.DefaultMenuItem;
            this.pictureBox1.Location = new System.Drawing.Point(41, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.NewMenuItem_Click);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NewMenuItem_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.Color.LemonChiffon;
            this.contextMenuStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.mnuAddToShortcuts,
            this.mnuRemoveFromShortcuts});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(196, 70);
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(195, 22);
            this.mnuOpen.Text = "اجرا شود";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // mnuAddToShortcuts
            // 
            this.mnuAddToShortcuts.Name = "mnuAddToShortcuts";
            this.mnuAddToShortcuts.Size = new System.Drawing.Size(195, 22);
            this.mnuAddToShortcuts.Text = "افزودن به ميانبر هاي من";
            this.mnuAddToShortcuts.Click += new System.EventHandler(this.mnuAddToShortcuts_Click);
            // 
            // mnuRemoveFromShortcuts
            // 
            this.mnuRemoveFromShortcuts.Name = "mnuRemoveFromShortcuts";
            this.mnuRemoveFromShortcuts.Size = new System.Drawing.Size(195, 22);
            this.mnuRemoveFromShortcuts.Text = "حذف از ميانبرهاي من";
            this.mnuRemoveFromShortcuts.Click += new System.EventHandler(this.mnuRemoveFromShortcuts_Click);
            // 
            // NewMenuItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Name = "NewMenuItem";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(130, 110);
            this.Click += new System.EventHandler(this.NewMenuItem_Click);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NewMenuItem_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private IContainer components = null;
        public delegate void MenuItemClickedCompletedEventHandler(object sender,
            System.EventArgs e);

        public event MenuItemClickedCompletedEventHandler MenuItemClicked;

        /// <summary>
        /// Captured from BackColor right after InitializeComponent in both constructors, and
        /// restored when Selected is set to false.
        /// </summary>
        private Color MainColor = Color.White;
        public string Key="";
        private bool _Selected = false;
        /// <summary>
        /// Starts true. A non-left MouseDown sets it false, and the next Click resets it to true
        /// and returns without raising the event.
        /// </summary>
        private bool IsInClick = true;

        /// <summary>
        /// Title becomes both the caption and the tooltip of the picture and label. A null icon
        /// leaves the default resource image in place.
        /// </summary>
        public NewMenuItem(string Key, string Title, Image icon)
        {
            InitializeComponent();
            MainColor = this.BackColor;
            this.Key = Key;
            ToolTip Tip = new ToolTip();
            Tip.SetToolTip(this.pictureBox1, Title);
            Tip.SetToolTip(this.label1, Title);
            this.label1.Text = Title;
            if (icon != null)
                this.pictureBox1.Image = icon;
        }
        public NewMenuItem()
        {
            InitializeComponent();
            MainColor = this.BackColor;
        }

        /// <summary>
        /// Any exception thrown by a subscriber is caught here and not rethrown to the caller.
        /// </summary>
        public void RaisMenuItemClickedEvent()
        {
            try
            {
                if (MenuItemClicked != null)
                    MenuItemClicked(this, new System.EventArgs());
            }
            catch (Exception exp)
            { }
        }

        private void NewMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsInClick)
            {
                IsInClick = true;
                return;
            }
            this.RaisMenuItemClickedEvent();
        }
        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;
                if (_Selected)
                {
                    this.BackColor = Color.LightSteelBlue;
                    this.label1.ForeColor = Color.White;
                }
                else
                {
                    this.BackColor = MainColor;
                    this.label1.ForeColor = Color.Black;
                }
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            this.RaisMenuItemClickedEvent();
        }

        private void mnuAddToShortcuts_Click(object sender, EventArgs e)
        {
            // A null setting is treated as an empty list, so the first pin produces a single entry
            // with no separator.
            string UserShortcuts = Properties.Settings.Default.MenuShortcuts;
            if (UserShortcuts == null)
                UserShortcuts = "";
            Commons.StringTokenizer str = new Commons.StringTokenizer(UserShortcuts, ";");

            string tmp;
            // Entries that do not start with the current user's name are skipped. This means User
            // must already be set, or reading Username throws NullReferenceException.
            while (str.hasNext())
            {
                tmp=str.next();
                if (tmp.IndexOf(global::common.MyVariables.User.Username) != 0)
                    continue;
                // Only an entry equal to this user's name, "_" and this key counts as already
                // pinned, and then the add is skipped.
                if (tmp.Equals(global::common.MyVariables.User.Username + "_" + this.Key))
                    return;
            }

            // The separator is only added between entries. For example, "" becomes "a_1", and then
            // "a_1" becomes "a_1;a_2".
            if (!UserShortcuts.Equals(""))
                UserShortcuts += ";";
            UserShortcuts += global::common.MyVariables.User.Username + "_" + this.Key;

            Properties.Settings.Default.MenuShortcuts = UserShortcuts;
            Properties.Settings.Default.Save();

            // This expects the tile to sit in a container inside a TabPage whose TabControl's
            // parent is frmHome. Any other nesting makes one of these casts throw
            // InvalidCastException.
            Control ParentTabPage = this.Parent;
            ParentTabPage = ParentTabPage.Parent;
            TabPage TabPageParent2 = ((TabPage)ParentTabPage);
            TabControl ParentTabControl = (TabControl)TabPageParent2.Parent;
            (((SchoolAccounting.frmHome)ParentTabControl.Parent)).ShowShortcuts();

        }

        private void mnuRemoveFromShortcuts_Click(object sender, EventArgs e)
        {
            string UserShortcuts = Properties.Settings.Default.MenuShortcuts;
            if (UserShortcuts == null)
                UserShortcuts = "";
            // With no stored shortcuts there is nothing to remove, so no save or refresh happens.
            if (UserShortcuts.Equals(""))
                return;

            Commons.StringTokenizer str = new Commons.StringTokenizer(UserShortcuts, ";");
            string NewtUserShortcuts = "";

            string tmp;
            while (str.hasNext())
            {
                tmp = str.next();
                // An entry is kept unless it equals this user's name, "_" and the key, so the same
                // exact match as the add removes only this user's entry for this key.
                if (!tmp.Equals(global::common.MyVariables.User.Username + "_" + this.Key))
                {
                    // The list is rebuilt from the entries that are kept. For example, user "a"
                    // removing key "1" from "a_1;a_2;b_1" leaves "a_2;b_1".
                    if (!NewtUserShortcuts.Equals(""))
                        NewtUserShortcuts += ";";
                    NewtUserShortcuts += tmp;
                }
            }

            Properties.Settings.Default.MenuShortcuts = NewtUserShortcuts;
            Properties.Settings.Default.Save();

            Control ParentTabPage = this.Parent;
            ParentTabPage = ParentTabPage.Parent;
            TabPage TabPageParent2 = ((TabPage)ParentTabPage);
            TabControl ParentTabControl = (TabControl)TabPageParent2.Parent;
            (((SchoolAccounting.frmHome)ParentTabControl.Parent)).ShowShortcuts();
        }

        private void NewMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the button is checked here. A left press leaves the flag as it was.
            if (e.Button != MouseButtons.Left)
                IsInClick = false;
        }
    }
}
