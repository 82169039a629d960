namespace CatManager.SoftwareForm
{
    partial class SoftwareForm
    {
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton downloadToolStripButton;
        private System.Windows.Forms.TableLayoutPanel layoutPanel;
        private System.Windows.Forms.Label hardwareLabel;
        private System.Windows.Forms.Label hardwareValueLabel;
        private System.Windows.Forms.Label firmwareLabel;
        private System.Windows.Forms.Label firmwareValueLabel;
        private System.Windows.Forms.Label availableLabel;
        private System.Windows.Forms.Label availableValueLabel;

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.downloadToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.hardwareLabel = new System.Windows.Forms.Label();
            this.hardwareValueLabel = new System.Windows.Forms.Label();
            this.firmwareLabel = new System.Windows.Forms.Label();
            this.firmwareValueLabel = new System.Windows.Forms.Label();
            this.availableLabel = new System.Windows.Forms.Label();
            this.availableValueLabel = new System.Windows.Forms.Label();
            this.toolStrip.SuspendLayout();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip
            //
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.downloadToolStripButton });
            this.toolStrip.Name = "toolStrip";
            //
            // downloadToolStripButton
            //
            this.downloadToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.downloadToolStripButton.Enabled = false;
            this.downloadToolStripButton.Name = "downloadToolStripButton";
            this.downloadToolStripButton.Text = "Download";
            this.downloadToolStripButton.Click += new System.EventHandler(this.OnDownloadButtonClick);
            //
            // layoutPanel
            //
            this.layoutPanel.ColumnCount = 2;
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanel.Controls.Add(this.hardwareLabel, 0, 0);
            this.layoutPanel.Controls.Add(this.hardwareValueLabel, 1, 0);
            this.layoutPanel.Controls.Add(this.firmwareLabel, 0, 1);
            this.layoutPanel.Controls.Add(this.firmwareValueLabel, 1, 1);
            this.layoutPanel.Controls.Add(this.availableLabel, 0, 2);
            this.layoutPanel.Controls.Add(this.availableValueLabel, 1, 2);
            this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanel.Name = "layoutPanel";
            this.layoutPanel.Padding = new System.Windows.Forms.Padding(8);
            this.layoutPanel.RowCount = 4;
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            //
            // labels
            //
            this.hardwareLabel.AutoSize = true;
            this.hardwareLabel.Name = "hardwareLabel";
            this.hardwareValueLabel.AutoSize = true;
            this.hardwareValueLabel.Name = "hardwareValueLabel";
            this.firmwareLabel.AutoSize = true;
            this.firmwareLabel.Name = "firmwareLabel";
            this.firmwareValueLabel.AutoSize = true;
            this.firmwareValueLabel.Name = "firmwareValueLabel";
            this.availableLabel.AutoSize = true;
            this.availableLabel.Name = "availableLabel";
            this.availableValueLabel.AutoSize = true;
            this.availableValueLabel.Name = "availableValueLabel";
            //
            // SoftwareForm
            //
            this.Controls.Add(this.layoutPanel);
            this.Controls.Add(this.toolStrip);
            this.Name = "SoftwareForm";
            this.Size = new System.Drawing.Size(600, 400);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
