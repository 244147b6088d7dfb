/*
 * Edits a join between two tables: table 1 and field 1, table 2 and field 2, and one of three join
 * kinds. Combo items are FarsiName values added in array order, so a combo's SelectedIndex also
 * serves as an index into tables or into the chosen table's Fields. GetRelation uses those indices
 * to map back to Name values. The constructor fills the table lists and then loads the given
 * relation, or blanks for null. The confirm button checks all five selections and requires two
 * different tables before setting winState to OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ReaportGenerator
{
	public class frmSetNewRelation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbTable1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cmbRelation;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbField2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbTable2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbField1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
	
		public Commons.FormResultTypes winState = Commons.FormResultTypes.Cancel;

		/// <summary>
		/// Order must stay in step with the cmbTable1 and cmbTable2 items, because their indices
		/// are used directly into this array.
		/// </summary>
		private TableClass[] tables = null;
		private int CurrentRowIndex = -1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmSetNewRelation(TableClass[] tables, RelationClass relation)
		{
			// required for Windows Form Designer support.
			InitializeComponent();

			this.tables = tables;
			// Tables must be listed first, because LoadData selects items by setting Text, and
			// that only matches items that already exist.
			FillTables();
			LoadData(relation);
		}

		private void LoadData( RelationClass relation)
		{
			// A null relation leaves every combo empty for entering a new relation.
			if(relation == null)
			{
				cmbTable1.Text = "";
				cmbTable2.Text = "";
				cmbTable1.SelectedIndex = -1;
				cmbTable2.SelectedIndex = -1;
				cmbField1.Items.Clear();
				cmbField2.Items.Clear();
				cmbRelation.SelectedIndex = -1;
				return;
			}

			// Loading Table 1---------
			string table = relation.table1;
			string field = relation.field1;
			
			// Lookup is by Name, not FarsiName. If the table is not found, t is null, FindField
			// returns null, and both combos for that side are blanked.
			TableClass t = FindTable(table);
			FieldClass f = FindField(t, field);

			FillFields(t, cmbField1);

			// On a DropDownList combo, setting Text selects the matching item. That fires
			// cmbTable1_SelectedIndexChanged, which refills cmbField1, so the field text has to be
			// set after this line. Duplicate FarsiName values resolve to the first match.
			if(t != null) cmbTable1.Text = t.FarsiName;
			else
			{
				cmbTable1.Text = "";
				cmbTable1.SelectedIndex = -1;
			}

			if(f != null) cmbField1.Text = f.FarsiName;
			else
			{
				cmbField1.Text = "";
				cmbField1.SelectedIndex = -1;
			}
			
			// Loading Table 2---------
			table = relation.table2;
			field = relation.field2;
			
			t = FindTable(table);
			f = FindField(t, field);

			FillFields(t, cmbField2);

			if(t != null) cmbTable2.Text = t.FarsiName;
			else
			{
				cmbTable2.Text = "";
				cmbTable2.SelectedIndex = -1;
			}

			if(f != null) cmbField2.Text = f.FarsiName;
			else
			{
				cmbField2.Text = "";
				cmbField2.SelectedIndex = -1;
			}
			
			// Load Join Type
			if(relation.joinType == JoinTypes.equal)
			{
				cmbRelation.SelectedIndex = 0;
			}
			else if(relation.joinType == JoinTypes.table1)
			{	
				cmbRelation.SelectedIndex = 1;
			}
			else if(relation.joinType == JoinTypes.table2)
			{	
				cmbRelation.SelectedIndex = 2;				
			}
		}

		private void FillTables()
		{
			cmbTable1.Items.Clear();
			cmbTable2.Items.Clear();

			// With no tables, both table combos stay empty.
			if(tables == null) return;

			foreach (TableClass t in tables)
			{
				cmbTable1.Items.Add(t.FarsiName);
				cmbTable2.Items.Add(t.FarsiName);
			}
		}

		private void FillFields(TableClass t, ComboBox cmb)
		{
			cmb.Items.Clear();
			if(t == null) return;
			if(t.Fields == null) return;
			
			// Items are added in Fields order, so a field combo's SelectedIndex indexes t.Fields.
			foreach (FieldClass f in t.Fields)
			{
				cmb.Items.Add(f.FarsiName);
			}
		}

		private TableClass FindTable(string table)
		{
			if(tables == null) return null;
			
			foreach (TableClass t in tables)
			{
				// Case-sensitive match, and the first one wins. A null name never matches.
				if(t.Name.Equals(table)) return t;
			}

			return null;
		}

		private FieldClass FindField(TableClass t, string field)
		{
			if(t == null) return null;
			if(t.Fields == null) return null;

			foreach (FieldClass f in t.Fields)
			{
				if(f.Name.Equals(field)) return f;
			}
			return null;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Checks run in order, and focus goes to the first unfilled combo.
			if(cmbTable1.SelectedIndex == -1)
			{
				cmbTable1.Focus();
				Commons.FarsiMSG.Show("جدول 1 انتخاب نشده است");
				return;
			}

			if(cmbField1.SelectedIndex == -1)
			{
				cmbField1.Focus();
				Commons.FarsiMSG.Show("فيلد 1 انتخاب نشده است");
				return;
			}

			if(cmbTable2.SelectedIndex == -1)
			{
				cmbTable2.Focus();
				Commons.FarsiMSG.Show("جدول 2 انتخاب نشده است");
				return;
			}

			if(cmbField2.SelectedIndex == -1)
			{
				cmbField2.Focus();
				Commons.FarsiMSG.Show("فيلد 2 انتخاب نشده است");
				return;
			}

			if(cmbRelation.SelectedIndex == -1)
			{
				cmbRelation.Focus();
				Commons.FarsiMSG.Show("نوع رابطه انتخاب نشده است");
				return;
			}

			// Compares positions, so picking the same table at index 2 in both combos is rejected.
			if(cmbTable1.SelectedIndex == cmbTable2.SelectedIndex)
			{
				cmbTable1.Focus();
				Commons.FarsiMSG.Show("براي ايجاد رابطه، هر دو جدول نمي توانند یکسان باشند ");
				return;
			}


			winState = Commons.FormResultTypes.OK;
			Close();
		}

		public RelationClass GetRelation()
		{
			RelationClass r = new RelationClass();
			// Needs all four selections to be non-negative, which the confirm handler ensures.
			// Example: table index 1 and field index 0 give tables[1].Fields[0].Name.
			r.field1 = tables[cmbTable1.SelectedIndex].Fields[cmbField1.SelectedIndex].Name;
			r.field2 = tables[cmbTable2.SelectedIndex].Fields[cmbField2.SelectedIndex].Name;
			r.table1 = tables[cmbTable1.SelectedIndex].Name;
			r.table2 = tables[cmbTable2.SelectedIndex].Name;
			
			// Inverse of the mapping in LoadData.
			if(cmbRelation.SelectedIndex == 0) r.joinType = JoinTypes.equal;
			else if(cmbRelation.SelectedIndex == 1) r.joinType = JoinTypes.table1;
			else if(cmbRelation.SelectedIndex == 2) r.joinType = JoinTypes.table2;

			return r;
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cmbTable1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refilling clears the previous field selection, so changing the table makes the user
			// choose a field again.
			if(cmbTable1.SelectedIndex == -1) 
			{
				cmbField1.Items.Clear();
			}
			else 
			{
				FillFields(tables[cmbTable1.SelectedIndex], cmbField1);
			}
		}

		private void cmbTable2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmbTable2.SelectedIndex == -1) 
			{
				cmbField2.Items.Clear();
			}
			else 
			{
				FillFields(tables[cmbTable2.SelectedIndex], cmbField2);
			}
		}
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox2 = new System.Windows.Forms.GroupBox();
			label5 = new System.Windows.Forms.Label();
			cmbRelation = new System.Windows.Forms.ComboBox();
			label3 = new System.Windows.Forms.Label();
			cmbField2 = new System.Windows.Forms.ComboBox();
			label4 = new System.Windows.Forms.Label();
			cmbTable2 = new System.Windows.Forms.ComboBox();
			label2 = new System.Windows.Forms.Label();
			cmbField1 = new System.Windows.Forms.ComboBox();
			label1 = new System.Windows.Forms.Label();
			cmbTable1 = new System.Windows.Forms.ComboBox();
			button1 = new System.Windows.Forms.Button();
			button2 = new System.Windows.Forms.Button();
			groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			groupBox2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			groupBox2.Controls.Add(label5);
			groupBox2.Controls.Add(cmbRelation);
			groupBox2.Controls.Add(label3);
			groupBox2.Controls.Add(cmbField2);
			groupBox2.Controls.Add(label4);
			groupBox2.Controls.Add(cmbTable2);
			groupBox2.Controls.Add(label2);
			groupBox2.Controls.Add(cmbField1);
			groupBox2.Controls.Add(label1);
			groupBox2.Controls.Add(cmbTable1);
			groupBox2.Location = new System.Drawing.Point(18, 12);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(598, 165);
			groupBox2.TabIndex = 1;
			groupBox2.TabStop = false;
			groupBox2.Text = "مشخصات رابطه";
			// 
			// label5
			// 
			label5.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			label5.Location = new System.Drawing.Point(527, 128);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(65, 19);
			label5.TabIndex = 9;
			label5.Text = "نوع ارتباط : ";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbRelation
			// 
			cmbRelation.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			cmbRelation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbRelation.FormattingEnabled = true;
			cmbRelation.Items.AddRange(new object[] {
														"فيلد هاي 1 و 2 از هر دو جدول موجود و با هم برابر باشند",
														" در هر صورت طلاعات جدول 1 بطور کامل نمايش داده شود",
														" در هر صورت اطلاعات جدول 2 بطور کامل نمايش داده شود"});
			cmbRelation.Location = new System.Drawing.Point(143, 128);
			cmbRelation.Name = "cmbRelation";
			cmbRelation.Size = new System.Drawing.Size(378, 21);
			cmbRelation.TabIndex = 4;
			// 
			// label3
			// 
			label3.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			label3.Location = new System.Drawing.Point(209, 79);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(65, 19);
			label3.TabIndex = 7;
			label3.Text = "فيلد 2 : ";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbField2
			// 
			cmbField2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			cmbField2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbField2.FormattingEnabled = true;
			cmbField2.Location = new System.Drawing.Point(17, 76);
			cmbField2.Name = "cmbField2";
			cmbField2.Size = new System.Drawing.Size(186, 21);
			cmbField2.TabIndex = 3;
			// 
			// label4
			// 
			label4.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			label4.Location = new System.Drawing.Point(209, 38);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(65, 19);
			label4.TabIndex = 5;
			label4.Text = "جدول 2 : ";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbTable2
			// 
			cmbTable2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			cmbTable2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbTable2.FormattingEnabled = true;
			cmbTable2.Location = new System.Drawing.Point(17, 38);
			cmbTable2.Name = "cmbTable2";
			cmbTable2.Size = new System.Drawing.Size(186, 21);
			cmbTable2.TabIndex = 2;
			cmbTable2.SelectedIndexChanged += new System.EventHandler(this.cmbTable2_SelectedIndexChanged);
			// 
			// label2
			// 
			label2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			label2.Location = new System.Drawing.Point(527, 82);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(65, 19);
			label2.TabIndex = 3;
			label2.Text = "فيلد 1 : ";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbField1
			// 
			cmbField1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			cmbField1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbField1.FormattingEnabled = true;
			cmbField1.Location = new System.Drawing.Point(335, 82);
			cmbField1.Name = "cmbField1";
			cmbField1.Size = new System.Drawing.Size(186, 21);
			cmbField1.TabIndex = 1;
			// 
			// label1
			// 
			label1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			label1.Location = new System.Drawing.Point(527, 38);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(65, 19);
			label1.TabIndex = 1;
			label1.Text = "جدول 1 : ";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbTable1
			// 
			cmbTable1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			cmbTable1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cmbTable1.FormattingEnabled = true;
			cmbTable1.Location = new System.Drawing.Point(335, 38);
			cmbTable1.Name = "cmbTable1";
			cmbTable1.Size = new System.Drawing.Size(186, 21);
			cmbTable1.TabIndex = 0;
			cmbTable1.SelectedIndexChanged += new System.EventHandler(this.cmbTable1_SelectedIndexChanged);
			// 
			// button1
			// 
			button1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			button1.Image = global::ReaportGenerator.Properties.Resources.Accept_16;
			button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			button1.Location = new System.Drawing.Point(542, 196);
			button1.Name = "button1";
			button1.Size = new System.Drawing.Size(65, 25);
			button1.TabIndex = 5;
			button1.Text = "تائيد";
			button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			button1.UseVisualStyleBackColor = true;
			button1.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// button2
			// 
			button2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			button2.Image = global::ReaportGenerator.Properties.Resources.Delete_16;
			button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			button2.Location = new System.Drawing.Point(471, 196);
			button2.Name = "button2";
			button2.Size = new System.Drawing.Size(65, 25);
			button2.TabIndex = 2;
			button2.Text = "بستن";
			button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			button2.UseVisualStyleBackColor = true;
			button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// frmSetNewRelation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.CancelButton = button2;
			this.ClientSize = new System.Drawing.Size(642, 230);
			this.Controls.Add(button1);
			this.Controls.Add(groupBox2);
			this.Controls.Add(button2);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(648, 246);
			this.Name = "frmSetNewRelation";
			this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ثبت ارتباط بين دو جدول";
			groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
