using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Commons.Controls
{
    /// <summary>
    /// Help window: the help titles as a tree on the right and the text of the selected title on
    /// the left. The node of the calling form is selected at start. The text of a title is read
    /// from the Help folder under the install path, as formName.rtf or formName.txt.
    /// </summary>
    public class frmHelp : Form
    {
        private TreeView treeView1;
        private RichTextBox txtHelp;
        private Splitter splitter1;

        string formName = "";

        private IContainer components = null;

        /// <summary>
        /// Throws when there are no help titles, so the caller can report missing help files.
        /// </summary>
        public frmHelp(string formName)
        {
            InitializeComponent();
            this.formName = formName ?? "";
            LoadData();
        }

        void LoadData()
        {
            HelpNode[] nodes = Functions.getHelpTitles();
            if (nodes == null || nodes.Length == 0)
            {
                throw new Exception("فايل هاي راهنما نصب نشده اند");
            }

            // Nodes come ordered by priority. A node goes under the node whose formName is its
            // parentName; one with no parent, or with a parent not in the list, is a root.
            Dictionary<string, HelpNode> byName = new Dictionary<string, HelpNode>();
            foreach (HelpNode n in nodes)
            {
                if (!byName.ContainsKey(n.formName)) byName.Add(n.formName, n);
            }
            treeView1.BeginUpdate();
            foreach (HelpNode n in nodes)
            {
                HelpNode parent;
                if (!n.parentName.Equals("") && !n.parentName.Equals(n.formName) && byName.TryGetValue(n.parentName, out parent) && parent != n)
                {
                    parent.Nodes.Add(n);
                }
                else
                {
                    treeView1.Nodes.Add(n);
                }
            }
            treeView1.EndUpdate();

            // A sub form is forwarded to the help of its main form; otherwise its own name is
            // looked for.
            string helpName = "";
            try
            {
                helpName = Functions.getHelpFormName(formName);
            }
            catch
            {
                helpName = "";
            }
            if (helpName == null || helpName.Equals("")) helpName = formName;

            HelpNode selected;
            if (byName.TryGetValue(helpName, out selected))
            {
                treeView1.SelectedNode = selected;
                selected.EnsureVisible();
            }
            else if (treeView1.Nodes.Count > 0)
            {
                treeView1.SelectedNode = treeView1.Nodes[0];
            }
        }

        void ShowHelpText(HelpNode node)
        {
            txtHelp.Clear();
            if (node == null) return;
            string folder = Path.Combine(Functions.InstallPath, "Help");
            string rtf = Path.Combine(folder, node.formName + ".rtf");
            string txt = Path.Combine(folder, node.formName + ".txt");
            try
            {
                if (File.Exists(rtf))
                {
                    txtHelp.LoadFile(rtf, RichTextBoxStreamType.RichText);
                    return;
                }
                if (File.Exists(txt))
                {
                    txtHelp.Text = File.ReadAllText(txt);
                    return;
                }
            }
            catch
            {
            }
            txtHelp.Text = node.title + "\n\nمتن راهنماي اين بخش موجود نيست";
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowHelpText(e.Node as HelpNode);
        }

        private void frmHelp_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.treeView1 = new TreeView();
            this.splitter1 = new Splitter();
            this.txtHelp = new RichTextBox();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Right;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new Point(534, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(250, 501);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Right;
            this.splitter1.Location = new Point(530, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(4, 501);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // txtHelp
            // 
            this.txtHelp.BackColor = Color.White;
            this.txtHelp.Dock = DockStyle.Fill;
            this.txtHelp.Location = new Point(0, 0);
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.Size = new Size(530, 501);
            this.txtHelp.TabIndex = 2;
            this.txtHelp.Text = "";
            // 
            // frmHelp
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 501);
            this.Controls.Add(this.txtHelp);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeView1);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.KeyPreview = true;
            this.Name = "frmHelp";
            this.RightToLeft = RightToLeft.Yes;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "راهنماي نرم افزار";
            this.KeyDown += new KeyEventHandler(this.frmHelp_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
