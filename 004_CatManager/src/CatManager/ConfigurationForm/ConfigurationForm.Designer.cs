namespace CatManager.ConfigurationForm
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ConfigurationForm : UserControl
    {
        private FlowLayoutPanel pagePanel;
        private Button calSafeDecreaseButton;
        private Button calSafeIncreaseButton;

        /// <summary>
        /// Creates the controls of the Configuration tab and hooks them to their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip = new ToolStrip();
            this.downloadButton = new ToolStripButton();
            this.toolStripSeparator = new ToolStripSeparator();
            this.gpsResetButton = new ToolStripButton();
            this.imageList = new ImageList(this.components);
            this.toolTip = new ToolTip(this.components);
            this.increaseTimer = new Timer(this.components);
            this.decreaseTimer = new Timer(this.components);
            this.pagePanel = new FlowLayoutPanel();

            this.generalPanel = new TableLayoutPanel();
            this.downloadLayoutPanel = new TableLayoutPanel();
            this.logLayoutPanel = new TableLayoutPanel();
            this.errorLayoutPanel = new TableLayoutPanel();

            this.downloadPanel = new Panel();
            this.upgradePanel = new Panel();
            this.downloadOptionPanel = new Panel();
            this.upgradeOptionPanel = new Panel();
            this.gpsOptionPanel = new Panel();
            this.timeZonePanel = new Panel();
            this.errorPanel = new Panel();
            this.statusPanel = new Panel();
            this.sensorPanel = new Panel();
            this.sensorStatusPanel = new Panel();
            this.networkPanel = new Panel();
            this.networkStatusPanel = new Panel();
            this.vehiclePanel = new Panel();
            this.vehicleStatusPanel = new Panel();
            this.gpsPanel = new Panel();

            this.downloadEnabledRadio = new RadioButton();
            this.downloadDisabledRadio = new RadioButton();
            this.downloadOptionOneRadio = new RadioButton();
            this.downloadOptionTwoRadio = new RadioButton();
            this.optionRadio5 = new RadioButton();
            this.optionRadio6 = new RadioButton();
            this.gpsOptionOneRadio = new RadioButton();
            this.gpsOptionTwoRadio = new RadioButton();
            this.optionRadio9 = new RadioButton();
            this.optionRadio10 = new RadioButton();
            this.errorOptionOneRadio = new RadioButton();
            this.errorOptionTwoRadio = new RadioButton();
            this.mapOptionOneRadio = new RadioButton();
            this.mapOptionTwoRadio = new RadioButton();

            this.calSafeTrackBar = new TrackBar();
            this.gpsLockSeekTrackBar = new TrackBar();
            this.errorLevelTrackBar = new TrackBar();
            this.calSafeDecreaseButton = new Button();
            this.calSafeIncreaseButton = new Button();
            this.comboDepthUnits = new ComboBox();
            this.logTextBox = new RichTextBox();
            this.errorTextBox = new RichTextBox();
            this.confirmButton = new Button();

            this.generalLabel = NewLabel();
            this.dateLabelTwo = NewLabel();
            this.dateLabelOne = NewLabel();
            this.footerLabel = NewLabel();
            this.blankLabel = NewLabel();
            this.daysValueLabel = NewLabel();
            this.dateLabel = NewLabel();
            this.statusLabel = NewLabel();
            this.gpsTitleLabel = NewLabel();
            this.captionLabelOne = NewLabel();
            this.captionLabelTwo = NewLabel();
            this.baudRateLabel = NewLabel();
            this.captionLabelFour = NewLabel();
            this.captionLabelFive = NewLabel();
            this.saveHintLabel = NewLabel();
            this.dayLabel = NewLabel();
            this.descriptionLabel = NewLabel();
            this.minuteLabel = NewLabel();
            this.logTitleLabel = NewLabel();
            this.logHintLabel = NewLabel();
            this.errorTitleLabel = NewLabel();
            this.errorLevelLabel = NewLabel();
            this.gpsEnableLabel = NewLabel();
            this.footnoteLabel = NewLabel();
            this.hintLabel = NewLabel();
            this.statusUnitLabel = NewLabel();
            this.gpsRemainOnLabel = NewLabel();
            this.sensorValueLabel = NewLabel();
            this.networkLabel = NewLabel();
            this.gpsRemainOnCaptionLabel = NewLabel();
            this.vehicleValueLabel = NewLabel();
            this.vehicleUnitLabel = NewLabel();

            this.toolStrip.SuspendLayout();
            this.pagePanel.SuspendLayout();
            this.SuspendLayout();

            //
            // toolStrip: download to the unit, GPS reset
            //
            this.downloadButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.downloadButton.Enabled = false;
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.Click += new System.EventHandler(this.SaveUserInformation);
            this.gpsResetButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.gpsResetButton.Enabled = false;
            this.gpsResetButton.Name = "gpsResetButton";
            this.gpsResetButton.Click += new System.EventHandler(this.StartGpsReset);
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.downloadButton, this.toolStripSeparator, this.gpsResetButton });
            this.toolStrip.Name = "toolStrip";

            //
            // Radio pairs, off then on, each pair in a container of its own
            //
            LayoutRadioPair(this.gpsOptionPanel, this.gpsOptionOneRadio, this.gpsOptionTwoRadio);
            this.gpsOptionTwoRadio.CheckedChanged += new System.EventHandler(this.StrikeAlertOnChanged);
            this.gpsOptionOneRadio.CheckedChanged += new System.EventHandler(this.StrikeAlertOffChanged);

            LayoutRadioPair(this.downloadPanel, this.downloadEnabledRadio, this.downloadDisabledRadio);
            this.downloadDisabledRadio.CheckedChanged += new System.EventHandler(this.CalSafeOnChanged);
            this.downloadEnabledRadio.CheckedChanged += new System.EventHandler(this.CalSafeOffChanged);

            LayoutRadioPair(this.upgradeOptionPanel, this.optionRadio5, this.optionRadio6);
            this.optionRadio6.CheckedChanged += new System.EventHandler(this.SwingWarningOnChanged);
            this.optionRadio5.CheckedChanged += new System.EventHandler(this.SwingWarningOffChanged);

            LayoutRadioPair(this.downloadOptionPanel, this.downloadOptionOneRadio, this.downloadOptionTwoRadio);
            this.downloadOptionTwoRadio.CheckedChanged += new System.EventHandler(this.BluetoothOnChanged);
            this.downloadOptionOneRadio.CheckedChanged += new System.EventHandler(this.BluetoothOffChanged);

            LayoutRadioPair(this.errorPanel, this.errorOptionOneRadio, this.errorOptionTwoRadio);
            this.errorOptionTwoRadio.CheckedChanged += new System.EventHandler(this.GpsOnChanged);
            this.errorOptionOneRadio.CheckedChanged += new System.EventHandler(this.GpsOffChanged);

            LayoutRadioPair(this.gpsPanel, this.mapOptionOneRadio, this.mapOptionTwoRadio);
            this.mapOptionTwoRadio.CheckedChanged += new System.EventHandler(this.DiagnosticOnChanged);
            this.mapOptionOneRadio.CheckedChanged += new System.EventHandler(this.DiagnosticOffChanged);

            LayoutRadioPair(this.timeZonePanel, this.optionRadio9, this.optionRadio10);
            this.optionRadio10.CheckedChanged += new System.EventHandler(this.RtcShutdownOnChanged);
            this.optionRadio9.CheckedChanged += new System.EventHandler(this.RtcShutdownOffChanged);

            //
            // Depth units
            //
            this.comboDepthUnits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboDepthUnits.Size = new Size(200, 21);
            this.comboDepthUnits.SelectedIndexChanged += new System.EventHandler(this.DepthUnitsChanged);

            //
            // Configuration upgrade
            //
            this.confirmButton.AutoSize = true;
            this.confirmButton.Location = new Point(0, 0);
            this.confirmButton.Text = "Upgrade";
            this.confirmButton.Click += new System.EventHandler(this.OnStartConfigurationUpgrade);
            this.upgradePanel.Size = new Size(300, 30);
            this.upgradePanel.Controls.Add(this.confirmButton);

            //
            // CalSafe slider (days after despatch) with its step buttons
            //
            this.calSafeTrackBar.Minimum = 0;
            this.calSafeTrackBar.Maximum = 0;
            this.calSafeTrackBar.Location = new Point(30, 0);
            this.calSafeTrackBar.Size = new Size(240, 45);
            this.calSafeTrackBar.Scroll += new System.EventHandler(this.UpdateDateDisplay);
            this.calSafeDecreaseButton.Location = new Point(0, 4);
            this.calSafeDecreaseButton.Size = new Size(26, 23);
            this.calSafeDecreaseButton.Text = "<";
            this.calSafeDecreaseButton.Click += new System.EventHandler(this.OnDecreaseClick);
            this.calSafeDecreaseButton.MouseDown += new MouseEventHandler(this.OnDecreaseButtonMouseDown);
            this.calSafeDecreaseButton.MouseUp += new MouseEventHandler(this.OnDecreaseButtonMouseUp);
            this.calSafeIncreaseButton.Location = new Point(274, 4);
            this.calSafeIncreaseButton.Size = new Size(26, 23);
            this.calSafeIncreaseButton.Text = ">";
            this.calSafeIncreaseButton.Click += new System.EventHandler(this.OnIncreaseClick);
            this.calSafeIncreaseButton.MouseDown += new MouseEventHandler(this.OnIncreaseButtonMouseDown);
            this.calSafeIncreaseButton.MouseUp += new MouseEventHandler(this.OnIncreaseButtonMouseUp);
            this.increaseTimer.Interval = 200;
            this.increaseTimer.Tick += new System.EventHandler(this.OnIncreaseClick);
            this.decreaseTimer.Interval = 200;
            this.decreaseTimer.Tick += new System.EventHandler(this.OnDecreaseClick);
            this.vehiclePanel.Size = new Size(300, 48);
            this.vehiclePanel.Controls.Add(this.calSafeDecreaseButton);
            this.vehiclePanel.Controls.Add(this.calSafeTrackBar);
            this.vehiclePanel.Controls.Add(this.calSafeIncreaseButton);

            //
            // GPS periods in seconds: lock seek (shown in errorLevelLabel), remain on (errorTitleLabel).
            // The three sliders write the session on Scroll (the user's moves) only: ClearScreen
            // sets them to 0, and PopulateScreen and the step buttons call the handlers themselves.
            //
            LayoutPeriod(this.statusPanel, this.gpsLockSeekTrackBar, this.errorLevelLabel);
            this.gpsLockSeekTrackBar.Scroll += new System.EventHandler(this.GpsLockSeekChanged);
            LayoutPeriod(this.sensorPanel, this.errorLevelTrackBar, this.errorTitleLabel);
            this.errorLevelTrackBar.Scroll += new System.EventHandler(this.GpsRemainOnChanged);

            //
            // Plant number and free text
            //
            this.logTextBox.Multiline = false;
            this.logTextBox.Size = new Size(300, 22);
            this.logTextBox.MaxLength = LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.PlantNumberLength;
            this.logTextBox.KeyPress += new KeyPressEventHandler(this.OnAlphaNumericKeyPress);
            this.errorTextBox.Size = new Size(300, 60);
            this.errorTextBox.MaxLength = LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.FreeTextLength;
            this.errorTextBox.KeyPress += new KeyPressEventHandler(this.OnAlphaNumericKeyPressSecondary);

            //
            // The four groups the page enables once a unit is read
            //
            LayoutTable(this.downloadLayoutPanel,
                this.captionLabelOne, this.gpsOptionPanel,
                this.baudRateLabel, this.comboDepthUnits,
                this.captionLabelTwo, this.upgradeOptionPanel,
                this.captionLabelFour, this.downloadOptionPanel,
                this.captionLabelFive, this.timeZonePanel,
                this.saveHintLabel, this.upgradePanel);
            LayoutTable(this.generalPanel,
                this.generalLabel, this.downloadPanel,
                this.gpsTitleLabel, this.dateLabelOne,
                this.footerLabel, this.dateLabelTwo,
                this.blankLabel, this.vehiclePanel,
                this.statusLabel, this.dateLabel,
                this.footnoteLabel, this.daysValueLabel);
            LayoutTable(this.errorLayoutPanel,
                this.minuteLabel, this.errorPanel,
                this.gpsEnableLabel, this.gpsPanel,
                this.descriptionLabel, this.statusPanel,
                this.gpsRemainOnCaptionLabel, this.sensorPanel,
                this.dayLabel, this.gpsRemainOnLabel);
            LayoutTable(this.logLayoutPanel,
                this.logTitleLabel, this.logTextBox,
                this.logHintLabel, this.errorTextBox,
                this.hintLabel, this.statusUnitLabel);

            this.pagePanel.AutoScroll = true;
            this.pagePanel.Dock = DockStyle.Fill;
            this.pagePanel.FlowDirection = FlowDirection.TopDown;
            this.pagePanel.WrapContents = false;
            this.pagePanel.Controls.Add(this.downloadLayoutPanel);
            this.pagePanel.Controls.Add(this.generalPanel);
            this.pagePanel.Controls.Add(this.errorLayoutPanel);
            this.pagePanel.Controls.Add(this.logLayoutPanel);

            //
            // ConfigurationForm
            //
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.toolStrip);
            this.Name = "ConfigurationForm";
            this.Size = new Size(700, 500);
            this.Tag = "ConfigurationForm";
            this.Load += new System.EventHandler(this.FocusControlOnLoad);
            this.Enter += new System.EventHandler(this.FocusControlOnEnter);
            this.KeyDown += new KeyEventHandler(this.HandleKeyDown);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pagePanel.ResumeLayout(false);
            this.pagePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static Label NewLabel()
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            return label;
        }

        private static void LayoutRadioPair(Panel panel, RadioButton offRadio, RadioButton onRadio)
        {
            offRadio.AutoSize = true;
            offRadio.Location = new Point(0, 3);
            onRadio.AutoSize = true;
            onRadio.Location = new Point(150, 3);
            panel.Size = new Size(300, 26);
            panel.Controls.Add(offRadio);
            panel.Controls.Add(onRadio);
        }

        private static void LayoutPeriod(Panel panel, TrackBar trackBar, Label valueLabel)
        {
            trackBar.Minimum = 0;
            trackBar.Maximum = 3600;
            trackBar.SmallChange = 1;
            trackBar.LargeChange = 60;
            trackBar.TickFrequency = 300;
            trackBar.Location = new Point(0, 0);
            trackBar.Size = new Size(220, 45);
            valueLabel.Location = new Point(226, 8);
            panel.Size = new Size(320, 48);
            panel.Controls.Add(trackBar);
            panel.Controls.Add(valueLabel);
        }

        private static void LayoutTable(TableLayoutPanel table, params Control[] cells)
        {
            table.AutoSize = true;
            table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.RowCount = cells.Length / 2;
            table.Margin = new Padding(6);
            for (int i = 0; i < cells.Length; i++)
            {
                table.Controls.Add(cells[i], i % 2, i / 2);
            }
        }
    }
}
