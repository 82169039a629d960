using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using App;

namespace CatManager.DataLogForm 
{
    partial class DataLogForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The initialise component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataLogForm));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.catListView = new System.Windows.Forms.ListView();
            this.columnHeaderCatFiles = new System.Windows.Forms.ColumnHeader();
            this.catListToolStrip = new System.Windows.Forms.ToolStrip();
            this.instrumentToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.catTransferToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.clearToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.CatLogDateListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.filterToolStrip = new System.Windows.Forms.ToolStrip();
            this.catSerialNumberStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.filterEditToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.filterCurrentValueLabel = new System.Windows.Forms.ToolStripLabel();
            this.filterRemoveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.catLogDateLabel = new System.Windows.Forms.Label();
            this.catPanelBorder = new System.Windows.Forms.Panel();
            this.catCurrentDateLabel = new System.Windows.Forms.Label();
            this.catLogListToolStrip = new System.Windows.Forms.ToolStrip();
            this.catDataLogDateLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearSelectedDatesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.clearAllDatesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.catToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.catListToolStrip.SuspendLayout();
            this.filterToolStrip.SuspendLayout();
            this.catPanelBorder.SuspendLayout();
            this.catLogListToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.splitContainer.Panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.splitContainer.Panel1.Controls.Add(this.catListView);
            this.splitContainer.Panel1.Controls.Add(this.catListToolStrip);
            this.splitContainer.Panel1.MouseEnter += new System.EventHandler(this.InstrumentPanel1MouseEnterEventHandler);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.splitContainer.Panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.splitContainer.Panel2.Controls.Add(this.CatLogDateListView);
            this.splitContainer.Panel2.Controls.Add(this.filterToolStrip);
            this.splitContainer.Panel2.Controls.Add(this.catLogDateLabel);
            this.splitContainer.Panel2.Controls.Add(this.catPanelBorder);
            this.splitContainer.Panel2.Controls.Add(this.catLogListToolStrip);
            this.splitContainer.Panel2.MouseEnter += new System.EventHandler(this.InstrumentPanel2MouseEnterEventHandler);
            this.splitContainer.Size = new System.Drawing.Size(895, 500);
            this.splitContainer.SplitterDistance = 414;
            this.splitContainer.TabIndex = 0;
            this.splitContainer.TabStop = false;
            // 
            // catListView
            // 
            this.catListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.catListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCatFiles});
            this.catListView.ForeColor = System.Drawing.Color.Black;
            this.catListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.catListView.HideSelection = false;
            this.catListView.Location = new System.Drawing.Point(3, 28);
            this.catListView.Name = "catListView";
            this.catListView.Size = new System.Drawing.Size(406, 467);
            this.catListView.TabIndex = 5;
            this.catListView.UseCompatibleStateImageBehavior = false;
            this.catListView.View = System.Windows.Forms.View.Details;
            this.catListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.CatListViewItemDrag);
            this.catListView.SelectedIndexChanged += new System.EventHandler(this.CatListViewOnSelectedIndexChanged);
            // 
            // columnHeaderCatFiles
            // 
            this.columnHeaderCatFiles.Width = 200;
            // 
            // catListToolStrip
            // 
            this.catListToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.catListToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.catListToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.instrumentToolStripLabel,
            this.toolStripSeparator1,
            this.catTransferToolStripButton,
            this.toolStripSeparator4,
            this.clearToolStripButton});
            this.catListToolStrip.Location = new System.Drawing.Point(0, 0);
            this.catListToolStrip.Name = "catListToolStrip";
            this.catListToolStrip.Size = new System.Drawing.Size(412, 25);
            this.catListToolStrip.TabIndex = 0;
            this.catListToolStrip.Text = "CatListToolStrip";
            this.catListToolStrip.MouseEnter += new System.EventHandler(this.InstrumentPanel1Panel2MouseEnterEventHandler);
            // 
            // instrumentToolStripLabel
            // 
            this.instrumentToolStripLabel.Image = ((System.Drawing.Image)(Icons.Cat1));
            this.instrumentToolStripLabel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.instrumentToolStripLabel.Name = "instrumentToolStripLabel";
            this.instrumentToolStripLabel.Size = new System.Drawing.Size(52, 22);
            this.instrumentToolStripLabel.Text = "Logs";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // catTransferToolStripButton
            // 
            this.catTransferToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("catTransferToolStripButton.Image")));
            this.catTransferToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.catTransferToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.catTransferToolStripButton.Name = "catTransferToolStripButton";
            this.catTransferToolStripButton.Size = new System.Drawing.Size(94, 22);
            this.catTransferToolStripButton.Text = "Transfer";
            this.catTransferToolStripButton.ToolTipText = "Download selected logs from controller.";
            this.catTransferToolStripButton.Click += new System.EventHandler(this.CatListOnSelectedIndexChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // clearToolStripButton
            // 
            this.clearToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("clearToolStripButton.Image")));
            this.clearToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.clearToolStripButton.Name = "clearToolStripButton";
            this.clearToolStripButton.Size = new System.Drawing.Size(54, 22);
            this.clearToolStripButton.Text = "Clear";
            this.clearToolStripButton.ToolTipText = "Clear the selected logs that are stored on the controller.";
            this.clearToolStripButton.Click += new System.EventHandler(this.ClearLogFilesOnButtonClick);
            // 
            // CatLogDateListView
            // 
            this.CatLogDateListView.AllowDrop = true;
            this.CatLogDateListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CatLogDateListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.CatLogDateListView.ForeColor = System.Drawing.Color.Black;
            this.CatLogDateListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.CatLogDateListView.HideSelection = false;
            this.CatLogDateListView.Location = new System.Drawing.Point(3, 59);
            this.CatLogDateListView.Name = "catLogDateListView";
            this.CatLogDateListView.Size = new System.Drawing.Size(469, 436);
            this.CatLogDateListView.TabIndex = 26;
            this.CatLogDateListView.UseCompatibleStateImageBehavior = false;
            this.CatLogDateListView.View = System.Windows.Forms.View.Details;
            this.CatLogDateListView.SelectedIndexChanged += new System.EventHandler(this.ClearLogDateButtonsEvent);
            this.CatLogDateListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.CatLogDateListViewOnDragDrop);
            this.CatLogDateListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.CatLogDateListViewOnDragEnter);
            this.CatLogDateListView.DoubleClick += new System.EventHandler(this.CatLogDateListViewDoubleClick);
            this.CatLogDateListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CatLogDateListViewKeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 200;
            // 
            // filterToolStrip
            // 
            this.filterToolStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.filterToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.filterToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.catSerialNumberStripComboBox,
            this.filterEditToolStripButton,
            this.toolStripSeparator3,
            this.filterCurrentValueLabel,
            this.filterRemoveToolStripButton});
            this.filterToolStrip.Location = new System.Drawing.Point(0, 25);
            this.filterToolStrip.Name = "filterToolStrip";
            this.filterToolStrip.Size = new System.Drawing.Size(475, 31);
            this.filterToolStrip.TabIndex = 25;
            this.filterToolStrip.Text = "CatListToolStrip";
            // 
            // catSerialNumberStripComboBox
            // 
            this.catSerialNumberStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.catSerialNumberStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.catSerialNumberStripComboBox.Name = "catSerialNumberStripComboBox";
            this.catSerialNumberStripComboBox.Size = new System.Drawing.Size(160, 31);
            this.catSerialNumberStripComboBox.SelectedIndexChanged += new System.EventHandler(this.CatSerialNumberStripComboBoxSelChange);
            // 
            // filterEditToolStripButton
            // 
            this.filterEditToolStripButton.Image = ((System.Drawing.Image)(Icons.Filter));
            this.filterEditToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.filterEditToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.filterEditToolStripButton.Name = "filterEditToolStripButton";
            this.filterEditToolStripButton.Size = new System.Drawing.Size(61, 28);
            this.filterEditToolStripButton.Text = "Filter";
            this.filterEditToolStripButton.Click += new System.EventHandler(this.FilterEditToolStripButtonClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
            // 
            // filterCurrentValueLabel
            // 
            this.filterCurrentValueLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            this.filterCurrentValueLabel.Name = "filterCurrentValueLabel";
            this.filterCurrentValueLabel.Size = new System.Drawing.Size(12, 28);
            this.filterCurrentValueLabel.Text = "-";
            // 
            // filterRemoveToolStripButton
            // 
            this.filterRemoveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.filterRemoveToolStripButton.Image = ((System.Drawing.Image)(Icons.Close));
            this.filterRemoveToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.filterRemoveToolStripButton.Name = "filterRemoveToolStripButton";
            this.filterRemoveToolStripButton.Size = new System.Drawing.Size(23, 28);
            this.filterRemoveToolStripButton.Text = "Remove Filter";
            this.filterRemoveToolStripButton.Click += new System.EventHandler(this.FilterRemoveToolStripButtonClick);
            // 
            // catLogDateLabel
            // 
            this.catLogDateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.catLogDateLabel.AutoSize = true;
            this.catLogDateLabel.Location = new System.Drawing.Point(7, 541);
            this.catLogDateLabel.Name = "catLogDateLabel";
            this.catLogDateLabel.Size = new System.Drawing.Size(110, 13);
            this.catLogDateLabel.TabIndex = 9;
            this.catLogDateLabel.Text = "Data Log Unit Dates:";
            // 
            // catPanelBorder
            // 
            this.catPanelBorder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.catPanelBorder.BackColor = System.Drawing.Color.Beige;
            this.catPanelBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.catPanelBorder.Controls.Add(this.catCurrentDateLabel);
            this.catPanelBorder.Location = new System.Drawing.Point(3, 563);
            this.catPanelBorder.Name = "catPanelBorder";
            this.catPanelBorder.Size = new System.Drawing.Size(499, 22);
            this.catPanelBorder.TabIndex = 6;
            // 
            // catCurrentDateLabel
            // 
            this.catCurrentDateLabel.AutoSize = true;
            this.catCurrentDateLabel.ForeColor = System.Drawing.Color.MediumBlue;
            this.catCurrentDateLabel.Location = new System.Drawing.Point(7, 3);
            this.catCurrentDateLabel.Name = "catCurrentDateLabel";
            this.catCurrentDateLabel.Size = new System.Drawing.Size(16, 13);
            this.catCurrentDateLabel.TabIndex = 0;
            this.catCurrentDateLabel.Text = "---";
            // 
            // catLogListToolStrip
            // 
            this.catLogListToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.catLogListToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.catLogListToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.catDataLogDateLabel,
            this.toolStripSeparator2,
            this.clearSelectedDatesToolStripButton,
            this.clearAllDatesToolStripButton});
            this.catLogListToolStrip.Location = new System.Drawing.Point(0, 0);
            this.catLogListToolStrip.Name = "catLogListToolStrip";
            this.catLogListToolStrip.Size = new System.Drawing.Size(475, 25);
            this.catLogListToolStrip.TabIndex = 0;
            this.catLogListToolStrip.Text = "CatLogListToolStrip";
            this.catLogListToolStrip.MouseEnter += new System.EventHandler(this.InstrumentPanel2Panel2MouseEnterEventHandler);
            // 
            // catDataLogDateLabel
            // 
            this.catDataLogDateLabel.Image = ((System.Drawing.Image)(Icons.PC1));
            this.catDataLogDateLabel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.catDataLogDateLabel.Name = "catDataLogDateLabel";
            this.catDataLogDateLabel.Size = new System.Drawing.Size(38, 22);
            this.catDataLogDateLabel.Text = "Date";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // clearSelectedDatesToolStripButton
            // 
            this.clearSelectedDatesToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("clearSelectedDatesToolStripButton.Image")));
            this.clearSelectedDatesToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.clearSelectedDatesToolStripButton.Name = "clearSelectedDatesToolStripButton";
            this.clearSelectedDatesToolStripButton.Size = new System.Drawing.Size(52, 22);
            this.clearSelectedDatesToolStripButton.Text = "Clear";
            this.clearSelectedDatesToolStripButton.ToolTipText = "Delete the selected log files from the database.";
            this.clearSelectedDatesToolStripButton.Click += new System.EventHandler(this.DeleteSelectedDatesOnButtonClick);
            // 
            // clearAllDatesToolStripButton
            // 
            this.clearAllDatesToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("clearAllDatesToolStripButton.Image")));
            this.clearAllDatesToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.clearAllDatesToolStripButton.Name = "clearAllDatesToolStripButton";
            this.clearAllDatesToolStripButton.Size = new System.Drawing.Size(60, 22);
            this.clearAllDatesToolStripButton.Text = "Clear All";
            this.clearAllDatesToolStripButton.ToolTipText = "Delete all the log files from the database.";
            this.clearAllDatesToolStripButton.Click += new System.EventHandler(this.DeleteSelectedDatesOnButtonClick);
            // 
            // catToolTip
            // 
            this.catToolTip.ForeColor = System.Drawing.SystemColors.ControlText;
            this.catToolTip.UseAnimation = false;
            // 
            // DataLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.splitContainer);
            this.DoubleBuffered = true;
            this.Name = "DataLogForm";
            this.Size = new System.Drawing.Size(895, 500);
            this.Tag = "CmdDatasLog";
            this.Load += new System.EventHandler(this.DataLogFormLoad);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataLogFormControlKeyDown);
            this.MouseEnter += new System.EventHandler(this.DataLogFormControlMouseEnter);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.catListToolStrip.ResumeLayout(false);
            this.catListToolStrip.PerformLayout();
            this.filterToolStrip.ResumeLayout(false);
            this.filterToolStrip.PerformLayout();
            this.catPanelBorder.ResumeLayout(false);
            this.catPanelBorder.PerformLayout();
            this.catLogListToolStrip.ResumeLayout(false);
            this.catLogListToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The remove item from log serial number combo function.
        /// </summary>
        private void RemoveItemFromLogSerialNumberCombo()
        {
            catSerialNumberStripComboBox.Items.Remove(mszCurrentLogSerialNumber);
        }

        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ToolStrip catListToolStrip;
        private System.Windows.Forms.ToolStrip catLogListToolStrip;
        private System.Windows.Forms.ToolStripLabel instrumentToolStripLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel catDataLogDateLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton catTransferToolStripButton;
        private System.Windows.Forms.ToolTip catToolTip;
        private System.Windows.Forms.ToolStripButton clearSelectedDatesToolStripButton;
        private System.Windows.Forms.ToolStripButton clearAllDatesToolStripButton;
        private System.Windows.Forms.Panel catPanelBorder;
        private System.Windows.Forms.Label catCurrentDateLabel;
        private System.Windows.Forms.ToolStripButton clearToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.Label catLogDateLabel;
        private System.Windows.Forms.ListView catListView;
        private System.Windows.Forms.ColumnHeader columnHeaderCatFiles;
        private System.Windows.Forms.ToolStrip filterToolStrip;
        private System.Windows.Forms.ToolStripComboBox catSerialNumberStripComboBox;
        private System.Windows.Forms.ToolStripButton filterEditToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel filterCurrentValueLabel;
        private System.Windows.Forms.ToolStripButton filterRemoveToolStripButton;
        private System.Windows.Forms.ListView CatLogDateListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
