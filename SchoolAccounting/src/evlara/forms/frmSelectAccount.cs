/*
 * Lets the user choose one account from the chart of accounts, shown as a tree. loadData groups
 * the active accounts by parent ID into childs once. ShowTree then rebuilds the TreeView from that
 * map on every search edit, with CreateNode recursing depth first. A branch is kept only while
 * some account under it can be chosen and matches the search. IsSelectable is the one rule for
 * what may be chosen, and ShowSelected, the double-click handler and AcceptSelected all check it.
 * Accepting sets FormResult and may store the account ID in a static shared by later openings of
 * the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AccountingEngin;
using Commons;

namespace evlara.forms
{
    /// <summary>
    /// Chart-of-accounts picker. Only active leaf accounts (HasChild false) that pass the filter
    /// can be chosen; their parents are shown only to place them in the tree. The result is in
    /// FormResult: ChangesSaved when an account was chosen, otherwise Cancel.
    /// </summary>
    public class frmSelectAccount : Form
    {
        private Label label1;
        private TextBox txtSearch;
        private TreeView tvAccounts;
        private Label lblSelected;
        private Button btnOk;
        private Button btnCancel;

        public Commons.FormResultTypes FormResult = Commons.FormResultTypes.Cancel;

        /// <summary>
        /// The account chosen last with saveLast set, kept for the whole run of the program.
        /// -1 until the first such choice.
        /// </summary>
        private static long LastSelectedAccountId = -1;

        /// <summary>
        /// The account ID to preselect; ShowTree only matches it against leaf nodes that are shown.
        /// </summary>
        private long selectedId = -1;
        private bool saveLast = false;
        private common.FilterAccountTypes filter = common.FilterAccountTypes.All;
        private common.AccountClass selectedAccount = null;
        /// <summary>
        /// Parent ID to its active child accounts, sorted by ID. Key 0 holds the roots and also any
        /// account whose parent ID is not a known account.
        /// </summary>
        private Dictionary<long, List<common.AccountClass>> childs = null;

        private IContainer components = null;

        /// <summary>
        /// selectedId is selected when the tree opens. When it is not a positive id and saveLast is
        /// set, the account chosen last time is selected instead.
        /// </summary>
        public frmSelectAccount(long selectedId, bool saveLast, common.FilterAccountTypes filter)
        {
            InitializeComponent();
            this.selectedId = selectedId;
            this.saveLast = saveLast;
            this.filter = filter;
            // With selectedId 0, saveLast set and 1203 chosen last time, 1203 is preselected. It
            // is still -1 when nothing was saved.
            if (this.selectedId <= 0 && saveLast)
                this.selectedId = LastSelectedAccountId;
            // The All filter keeps the designer's title.
            switch (filter)
            {
                case common.FilterAccountTypes.Costs:
                    this.Text = "انتخاب حساب هزینه";
                    break;
                case common.FilterAccountTypes.Revenue:
                    this.Text = "انتخاب حساب درآمد / دریافت";
                    break;
            }
            loadData();
        }

        /// <summary>
        /// Null until an account is chosen with the OK button or a double click.
        /// </summary>
        public common.AccountClass GetSelectedAccount()
        {
            return selectedAccount;
        }

        /// <summary>
        /// Revenue takes both revenue and receive accounts (isRevenue 1 and 2), as
        /// Accounts.getRevenueOrRecieveAccounts does.
        /// </summary>
        private bool PassFilter(common.AccountClass a)
        {
            switch (filter)
            {
                case common.FilterAccountTypes.Costs:
                    return a.isCost;
                case common.FilterAccountTypes.Revenue:
                    return a.isRevenue || a.isRecieve;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only an active leaf that passes the filter can be chosen. A null account, as from an
        /// empty selection, is rejected.
        /// </summary>
        private bool IsSelectable(common.AccountClass a)
        {
            if (a == null) return false;
            if (a.HasChild) return false;
            if (!a.isActive) return false;
            return PassFilter(a);
        }

        private void loadData()
        {
            // Accounts are loaded on first use. If the list is still null, childs stays empty and
            // the tree shows nothing.
            if (Accounts.accounts == null)
                Accounts.loadAccounts();
            childs = new Dictionary<long, List<common.AccountClass>>();
            if (Accounts.accounts == null)
                return;
            // All IDs are gathered first, inactive ones included, so a parent counts as present
            // even when it is not active.
            List<long> ids = new List<long>();
            foreach (common.AccountClass a in Accounts.accounts)
                ids.Add(a.ID);
            foreach (common.AccountClass a in Accounts.accounts)
            {
                if (!a.isActive)
                    continue;
                // An account whose parent is missing is shown at the top level.
                long parentId = a.parentId;
                if (!ids.Contains(parentId))
                    parentId = 0;
                if (!childs.ContainsKey(parentId))
                    childs.Add(parentId, new List<common.AccountClass>());
                childs[parentId].Add(a);
            }
            foreach (List<common.AccountClass> l in childs.Values)
                l.Sort(delegate(common.AccountClass x, common.AccountClass y) { return x.ID.CompareTo(y.ID); });
            ShowTree();
        }

        /// <summary>
        /// Rebuilds the tree. With a search text only the selectable accounts whose code or title
        /// contains it are shown, with their parents.
        /// </summary>
        private void ShowTree()
        {
            string search = Functions.RepairFarsiText(txtSearch.Text.Trim());
            // BeginUpdate and EndUpdate hold back repainting while the whole tree is rebuilt.
            tvAccounts.BeginUpdate();
            tvAccounts.Nodes.Clear();
            common.TreeAccount selectedNode = null;
            if (childs.ContainsKey(0))
            {
                foreach (common.AccountClass a in childs[0])
                {
                    common.TreeAccount node = CreateNode(a, search, ref selectedNode);
                    if (node != null)
                        tvAccounts.Nodes.Add(node);
                }
            }
            // When searching or filtering, matches may sit deep in the tree, so every branch is
            // expanded to show them.
            if (!search.Equals("") || filter != common.FilterAccountTypes.All)
                tvAccounts.ExpandAll();
            if (selectedNode != null)
            {
                selectedNode.EnsureVisible();
                // Setting SelectedNode raises AfterSelect. The ShowSelected call below also clears
                // the label when the tree comes out empty and nothing is selected.
                tvAccounts.SelectedNode = selectedNode;
            }
            else if (tvAccounts.Nodes.Count > 0)
            {
                tvAccounts.SelectedNode = tvAccounts.Nodes[0];
            }
            tvAccounts.EndUpdate();
            ShowSelected();
        }

        /// <summary>
        /// Null when neither the account nor any account under it can be chosen.
        /// </summary>
        private common.TreeAccount CreateNode(common.AccountClass a, string search, ref common.TreeAccount selectedNode)
        {
            // Children are built first, because whether this node is kept depends on what survives
            // below it.
            common.TreeAccount node = new common.TreeAccount();
            node.account = a;
            node.Name = a.ID.ToString();
            node.Text = a.ID + " - " + a.title;
            if (childs.ContainsKey(a.ID))
            {
                foreach (common.AccountClass c in childs[a.ID])
                {
                    common.TreeAccount cn = CreateNode(c, search, ref selectedNode);
                    if (cn != null)
                        node.Nodes.Add(cn);
                }
            }
            // A node with any surviving child is kept whatever its own state or the search text.
            // It is drawn in navy as a parent that cannot be chosen.
            if (node.Nodes.Count > 0)
            {
                node.ForeColor = Color.Navy;
                return node;
            }
            // A childless node is shown only when it can be chosen. This drops parents whose
            // children were all filtered out.
            if (!IsSelectable(a))
                return null;
            // The search tests the ID and title of leaves only. Searching "12" keeps leaf 1201
            // and, through it, its parent, but drops a leaf 1301 whose title lacks "12".
            if (!search.Equals("") && !a.ID.ToString().Contains(search) && !Functions.RepairFarsiText(a.title).Contains(search))
                return null;
            // Only a shown leaf can become the preselected node; a parent's ID never matches here.
            if (a.ID == selectedId)
                selectedNode = node;
            return node;
        }

        private common.AccountClass GetNodeAccount()
        {
            // The cast gives null when no node is selected or the node is not a TreeAccount, and
            // callers treat that as nothing selected.
            common.TreeAccount node = tvAccounts.SelectedNode as common.TreeAccount;
            if (node == null)
                return null;
            return node.account;
        }

        private void ShowSelected()
        {
            common.AccountClass a = GetNodeAccount();
            if (a == null)
            {
                lblSelected.Text = "";
                return;
            }
            // A parent node is shown with a prompt to choose a sub-account instead of its own
            // name.
            if (IsSelectable(a))
                lblSelected.Text = "حساب انتخاب شده: " + a.ID + " - " + a.title;
            else
                lblSelected.Text = "این حساب دارای زیر حساب است؛ یک حساب جزء انتخاب نمائید";
        }

        /// <summary>
        /// Accepts the selected node when it is a selectable account, as the OK button does.
        /// </summary>
        private void AcceptSelected()
        {
            common.AccountClass a = GetNodeAccount();
            // IsSelectable also covers a null account, so with no node selected the same message
            // appears.
            if (!IsSelectable(a))
            {
                FarsiMSG.Show("فقط حساب های جزء (بدون زیر حساب) قابل انتخاب هستند");
                return;
            }
            selectedAccount = a;
            // The static ID is updated only for dialogs opened with saveLast, and it lasts while
            // the program runs.
            if (saveLast)
                LastSelectedAccountId = a.ID;
            FormResult = Commons.FormResultTypes.ChangesSaved;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            AcceptSelected();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            FormResult = Commons.FormResultTypes.Cancel;
            Close();
        }

        private void tvAccounts_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowSelected();
        }

        private void tvAccounts_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Checked first, so double-clicking a parent node shows no message and the click only
            // works on the tree.
            if (IsSelectable(GetNodeAccount()))
                AcceptSelected();
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            ShowTree();
        }

        private void frmSelectAccount_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so this handler sees Return and Escape before the tree or the
            // search box does.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                AcceptSelected();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                btnCancel_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Down && txtSearch.Focused)
            {
                // Down in the search box moves focus into the tree so arrow keys can walk the
                // nodes.
                e.Handled = true;
                tvAccounts.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// HideSelection is off, so the selected node stays highlighted while focus is in the
        /// search box.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtSearch = new TextBox();
            this.tvAccounts = new TreeView();
            this.lblSelected = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.Location = new Point(372, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(100, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "جستجو (کد یا نام):";
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSearch.Location = new Point(12, 12);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(354, 22);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            // 
            // tvAccounts
            // 
            this.tvAccounts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tvAccounts.HideSelection = false;
            this.tvAccounts.Location = new Point(12, 42);
            this.tvAccounts.Name = "tvAccounts";
            this.tvAccounts.Size = new Size(460, 380);
            this.tvAccounts.TabIndex = 2;
            this.tvAccounts.AfterSelect += new TreeViewEventHandler(this.tvAccounts_AfterSelect);
            this.tvAccounts.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tvAccounts_NodeMouseDoubleClick);
            // 
            // lblSelected
            // 
            this.lblSelected.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSelected.BackColor = Color.FromArgb(255, 255, 192);
            this.lblSelected.Location = new Point(12, 428);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new Size(460, 22);
            this.lblSelected.TabIndex = 3;
            this.lblSelected.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(380, 458);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(92, 28);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "انتخاب";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(282, 458);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(92, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmSelectAccount
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(484, 496);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.tvAccounts);
            this.Controls.Add(this.lblSelected);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 400);
            this.Name = "frmSelectAccount";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "انتخاب حساب";
            this.KeyDown += new KeyEventHandler(this.frmSelectAccount_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
