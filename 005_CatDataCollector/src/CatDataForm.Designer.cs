namespace CatDataCollector
{
    partial class CatDataForm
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
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripButton();
            this.panelReference = new System.Windows.Forms.Panel();
            this.referenceControl = new CatDataCollector.ReferenceControl.ReferenceControl();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFilter});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(784, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonFilter.Text = "Data filter";
            this.toolStripButtonFilter.Click += new System.EventHandler(this.toolStripButtonFilter_Click);
            // 
            // referenceControl
            // 
            this.referenceControl.Location = new System.Drawing.Point(0, 0);
            this.referenceControl.Name = "referenceControl";
            this.referenceControl.TabIndex = 1;
            // 
            // panelReference
            // 
            this.panelReference.Controls.Add(this.referenceControl);
            this.panelReference.AutoSize = true;
            this.panelReference.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelReference.Location = new System.Drawing.Point(0, 25);
            this.panelReference.Name = "panelReference";
            this.panelReference.Size = new System.Drawing.Size(784, 142);
            this.panelReference.TabIndex = 1;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.Add("SerialNumber", "Serial number");
            this.dataGridView.Columns.Add("Date", "Date");
            this.dataGridView.Columns.Add("Time", "Time");
            this.dataGridView.Columns.Add("Depth", "Depth");
            this.dataGridView.Columns.Add("SignalStrength", "Signal strength");
            this.dataGridView.Columns.Add("Description", "Description");
            this.dataGridView.Columns.Add("LogReference", "Log reference");
            this.dataGridView.Columns.Add("PlantNumber", "Plant number");
            this.dataGridView.Columns.Add("FreeText", "Free text");
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 167);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.Size = new System.Drawing.Size(784, 394);
            this.dataGridView.TabIndex = 2;
            // 
            // CatDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.panelReference);
            this.Controls.Add(this.toolStrip);
            this.Name = "CatDataForm";
            this.Text = "Cat Data Collector";
            this.Load += new System.EventHandler(this.CatDataForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CatDataForm_FormClosing);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonFilter;
        private System.Windows.Forms.Panel panelReference;
        private CatDataCollector.ReferenceControl.ReferenceControl referenceControl;
        private System.Windows.Forms.DataGridView dataGridView;
    }
}
