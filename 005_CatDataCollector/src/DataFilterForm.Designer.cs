namespace CatDataCollector
{
    namespace DataFilterForm
    {
        partial class DataFilterForm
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

            #region Windows Form Designer generated code

            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataFilterForm));
                this.buttonCancel = new System.Windows.Forms.Button();
                this.buttonOK = new System.Windows.Forms.Button();
                this.toolStrip = new System.Windows.Forms.ToolStrip();
                this.toolStripButtonAllChecked = new System.Windows.Forms.ToolStripButton();
                this.toolStripButtonTreeExpand = new System.Windows.Forms.ToolStripButton();
                this.toolStripButtonTreeCollapse = new System.Windows.Forms.ToolStripButton();
                this.toolTip = new System.Windows.Forms.ToolTip(this.components);
                this.textBoxCheckedCount = new System.Windows.Forms.Label();
                this.treeView = new CustomTreeView();
                this.toolStrip.SuspendLayout();
                this.SuspendLayout();
                // 
                // buttonCancel
                // 
                this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.buttonCancel.Location = new System.Drawing.Point(208, 306);
                this.buttonCancel.Name = "buttonCancel";
                this.buttonCancel.Size = new System.Drawing.Size(75, 23);
                this.buttonCancel.TabIndex = 0;
                this.buttonCancel.Text = "ャ塤繧";
                this.buttonCancel.UseVisualStyleBackColor = true;
                this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
                // 
                // buttonOK
                // 
                this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.buttonOK.Location = new System.Drawing.Point(123, 306);
                this.buttonOK.Name = "buttonOK";
                this.buttonOK.Size = new System.Drawing.Size(75, 23);
                this.buttonOK.TabIndex = 1;
                this.buttonOK.Text = "OK";
                this.buttonOK.UseVisualStyleBackColor = true;
                this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
                // 
                // toolStrip
                // 
                this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
                this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
                this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.toolStripButtonAllChecked,
                    this.toolStripButtonTreeExpand,
                    this.toolStripButtonTreeCollapse});
                this.toolStrip.Location = new System.Drawing.Point(0, 0);
                this.toolStrip.Name = "toolStrip";
                this.toolStrip.Size = new System.Drawing.Size(291, 25);
                this.toolStrip.TabIndex = 4;
                this.toolStrip.Text = "toolStrip";
                // 
                // toolStripButtonAllChecked
                // 
                this.toolStripButtonAllChecked.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                this.toolStripButtonAllChecked.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.toolStripButtonAllChecked.Name = "toolStripButtonAllChecked";
                this.toolStripButtonAllChecked.Size = new System.Drawing.Size(38, 22);
                this.toolStripButtonAllChecked.Text = "Ь";
                this.toolStripButtonAllChecked.Click += new System.EventHandler(this.toolStripButtonAllUnChecked_Click);
                // 
                // toolStripButtonTreeExpand
                // 
                this.toolStripButtonTreeExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                this.toolStripButtonTreeExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.toolStripButtonTreeExpand.Name = "toolStripButtonTreeExpand";
                this.toolStripButtonTreeExpand.Size = new System.Drawing.Size(49, 22);
                this.toolStripButtonTreeExpand.Text = "XV";
                this.toolStripButtonTreeExpand.Click += new System.EventHandler(this.toolStripButtonTreeExpand_Click);
                // 
                // toolStripButtonTreeCollapse
                // 
                this.toolStripButtonTreeCollapse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                this.toolStripButtonTreeCollapse.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.toolStripButtonTreeCollapse.Name = "toolStripButtonTreeCollapse";
                this.toolStripButtonTreeCollapse.Size = new System.Drawing.Size(56, 22);
                this.toolStripButtonTreeCollapse.Text = "䖶";
                this.toolStripButtonTreeCollapse.Click += new System.EventHandler(this.toolStripButtonTreeCollapse_Click);
                // 
                // textBoxCheckedCount
                // 
                this.textBoxCheckedCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                this.textBoxCheckedCount.BackColor = System.Drawing.Color.White;
                this.textBoxCheckedCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.textBoxCheckedCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.textBoxCheckedCount.Location = new System.Drawing.Point(7, 306);
                this.textBoxCheckedCount.Name = "textBoxCheckedCount";
                this.textBoxCheckedCount.Size = new System.Drawing.Size(51, 23);
                this.textBoxCheckedCount.TabIndex = 5;
                this.textBoxCheckedCount.Text = "0";
                this.textBoxCheckedCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // treeView
                // 
                this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.treeView.CheckBoxes = true;
                this.treeView.ForeColor = System.Drawing.Color.RoyalBlue;
                this.treeView.Location = new System.Drawing.Point(7, 33);
                this.treeView.Name = "treeView";
                this.treeView.ShowRootLines = false;
                this.treeView.Size = new System.Drawing.Size(276, 260);
                this.treeView.TabIndex = 3;
                this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
                // 
                // DataFilterForm
                // 
                this.AcceptButton = this.buttonOK;
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
                this.CancelButton = this.buttonCancel;
                this.ClientSize = new System.Drawing.Size(291, 341);
                this.Controls.Add(this.textBoxCheckedCount);
                this.Controls.Add(this.toolStrip);
                this.Controls.Add(this.treeView);
                this.Controls.Add(this.buttonOK);
                this.Controls.Add(this.buttonCancel);
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.MinimumSize = new System.Drawing.Size(290, 347);
                this.Name = "DataFilterForm";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Text = "データ フィルター";
                this.Load += new System.EventHandler(this.DataFilterForm_Load);
                this.toolStrip.ResumeLayout(false);
                this.toolStrip.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();
            }

            #endregion

            private System.Windows.Forms.Button buttonCancel;
            private System.Windows.Forms.Button buttonOK;
            private CustomTreeView treeView;
            private System.Windows.Forms.ToolStrip toolStrip;
            private System.Windows.Forms.ToolStripButton toolStripButtonAllChecked;
            private System.Windows.Forms.ToolStripButton toolStripButtonTreeExpand;
            private System.Windows.Forms.ToolStripButton toolStripButtonTreeCollapse;
            private System.Windows.Forms.ToolTip toolTip;
            private System.Windows.Forms.Label textBoxCheckedCount;
        }
    }
}
