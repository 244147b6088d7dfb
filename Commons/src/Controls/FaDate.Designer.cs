namespace Commons.Controls
{
    partial class FaDate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FaDate));
            this.btnSelectDate = new System.Windows.Forms.Button();
            this.yy = new System.Windows.Forms.TextBox();
            this.mm = new System.Windows.Forms.TextBox();
            this.dd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSelectDate
            // 
            this.btnSelectDate.BackColor = System.Drawing.Color.White;
            this.btnSelectDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectDate.BackgroundImage")));
            this.btnSelectDate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSelectDate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectDate.Location = new System.Drawing.Point(0, 0);
            this.btnSelectDate.Margin = new System.Windows.Forms.Padding(0);
            this.btnSelectDate.Name = "btnSelectDate";
            this.btnSelectDate.Size = new System.Drawing.Size(20, 21);
            this.btnSelectDate.TabIndex = 3;
            this.btnSelectDate.TabStop = false;
            this.btnSelectDate.UseVisualStyleBackColor = false;
            this.btnSelectDate.Click += new System.EventHandler(this.btnSelectDate_Click);
            this.btnSelectDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnSelectDate_MouseDown);
            this.btnSelectDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnSelectDate_KeyDown);
            // 
            // yy
            // 
            this.yy.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.yy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.yy.Location = new System.Drawing.Point(25, 3);
            this.yy.MaxLength = 4;
            this.yy.Name = "yy";
            this.yy.Size = new System.Drawing.Size(25, 14);
            this.yy.TabIndex = 0;
            this.yy.TextChanged += new System.EventHandler(this.yy_TextChanged);
            this.yy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.yy_KeyDown);
            this.yy.Enter += new System.EventHandler(this.yy_Enter);
            // 
            // mm
            // 
            this.mm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mm.Location = new System.Drawing.Point(59, 3);
            this.mm.MaxLength = 2;
            this.mm.Name = "mm";
            this.mm.Size = new System.Drawing.Size(19, 14);
            this.mm.TabIndex = 1;
            this.mm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mm.TextChanged += new System.EventHandler(this.mm_TextChanged);
            this.mm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mm_KeyDown);
            this.mm.Enter += new System.EventHandler(this.mm_Enter);
            // 
            // dd
            // 
            this.dd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dd.Location = new System.Drawing.Point(87, 3);
            this.dd.MaxLength = 2;
            this.dd.Name = "dd";
            this.dd.Size = new System.Drawing.Size(23, 14);
            this.dd.TabIndex = 2;
            this.dd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dd.TextChanged += new System.EventHandler(this.dd_TextChanged);
            this.dd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dd_KeyDown);
            this.dd.Enter += new System.EventHandler(this.dd_Enter);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(52, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(9, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "/";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(79, 3);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(9, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "/";
            // 
            // FaDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.yy);
            this.Controls.Add(this.dd);
            this.Controls.Add(this.mm);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSelectDate);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(635, 23);
            this.MinimumSize = new System.Drawing.Size(116, 21);
            this.Name = "FaDate";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(116, 21);
            this.Load += new System.EventHandler(this.FaDate_Load);
            this.BackColorChanged += new System.EventHandler(this.FaDate_BackColorChanged);
            this.RightToLeftChanged += new System.EventHandler(this.FaDate_RightToLeftChanged);
            this.FontChanged += new System.EventHandler(this.FaDate_FontChanged);
            this.Resize += new System.EventHandler(this.FaDate_Resize);
            this.Enter += new System.EventHandler(this.FaDate_Enter);
            this.EnabledChanged += new System.EventHandler(this.FaDate_EnabledChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FaDate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Button btnSelectDate;
        public System.Windows.Forms.TextBox yy;
        public System.Windows.Forms.TextBox mm;
        public System.Windows.Forms.TextBox dd;
    }
}
