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

            this.calSafePanel = new Panel();
            this.upgradePanel = new Panel();
            this.bluetoothPanel = new Panel();
            this.swingWarningPanel = new Panel();
            this.strikeAlertPanel = new Panel();
            this.rtcShutdownPanel = new Panel();
            this.gpsOnOffPanel = new Panel();
            this.statusPanel = new Panel();
            this.sensorPanel = new Panel();
            this.sensorStatusPanel = new Panel();
            this.networkPanel = new Panel();
            this.networkStatusPanel = new Panel();
            this.vehiclePanel = new Panel();
            this.vehicleStatusPanel = new Panel();
            this.diagnosticPanel = new Panel();

            this.calSafeOffRadio = new RadioButton();
            this.calSafeOnRadio = new RadioButton();
            this.bluetoothOffRadio = new RadioButton();
            this.bluetoothOnRadio = new RadioButton();
            this.swingWarningOffRadio = new RadioButton();
            this.swingWarningOnRadio = new RadioButton();
            this.strikeAlertOffRadio = new RadioButton();
            this.strikeAlertOnRadio = new RadioButton();
            this.rtcShutdownOffRadio = new RadioButton();
            this.rtcShutdownOnRadio = new RadioButton();
            this.gpsOffRadio = new RadioButton();
            this.gpsOnRadio = new RadioButton();
            this.diagnosticOffRadio = new RadioButton();
            this.diagnosticOnRadio = new RadioButton();

            this.calSafeTrackBar = new TrackBar();
            this.gpsLockSeekTrackBar = new TrackBar();
            this.gpsRemainOnTrackBar = new TrackBar();
            this.calSafeDecreaseButton = new Button();
            this.calSafeIncreaseButton = new Button();
            this.comboDepthUnits = new ComboBox();
            this.plantNumberTextBox = new RichTextBox();
            this.freeTextTextBox = new RichTextBox();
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
            this.strikeAlertLabel = NewLabel();
            this.swingWarningLabel = NewLabel();
            this.baudRateLabel = NewLabel();
            this.bluetoothLabel = NewLabel();
            this.captionLabelFive = NewLabel();
            this.saveHintLabel = NewLabel();
            this.dayLabel = NewLabel();
            this.descriptionLabel = NewLabel();
            this.minuteLabel = NewLabel();
            this.logTitleLabel = NewLabel();
            this.logHintLabel = NewLabel();
            this.gpsRemainOnValueLabel = NewLabel();
            this.gpsLockSeekValueLabel = NewLabel();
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
            LayoutRadioPair(this.strikeAlertPanel, this.strikeAlertOffRadio, this.strikeAlertOnRadio);
            this.strikeAlertOnRadio.CheckedChanged += new System.EventHandler(this.StrikeAlertOnChanged);
            this.strikeAlertOffRadio.CheckedChanged += new System.EventHandler(this.StrikeAlertOffChanged);

            LayoutRadioPair(this.calSafePanel, this.calSafeOffRadio, this.calSafeOnRadio);
            this.calSafeOnRadio.CheckedChanged += new System.EventHandler(this.CalSafeOnChanged);
            this.calSafeOffRadio.CheckedChanged += new System.EventHandler(this.CalSafeOffChanged);

            LayoutRadioPair(this.swingWarningPanel, this.swingWarningOffRadio, this.swingWarningOnRadio);
            this.swingWarningOnRadio.CheckedChanged += new System.EventHandler(this.SwingWarningOnChanged);
            this.swingWarningOffRadio.CheckedChanged += new System.EventHandler(this.SwingWarningOffChanged);

            LayoutRadioPair(this.bluetoothPanel, this.bluetoothOffRadio, this.bluetoothOnRadio);
            this.bluetoothOnRadio.CheckedChanged += new System.EventHandler(this.BluetoothOnChanged);
            this.bluetoothOffRadio.CheckedChanged += new System.EventHandler(this.BluetoothOffChanged);

            LayoutRadioPair(this.gpsOnOffPanel, this.gpsOffRadio, this.gpsOnRadio);
            this.gpsOnRadio.CheckedChanged += new System.EventHandler(this.GpsOnChanged);
            this.gpsOffRadio.CheckedChanged += new System.EventHandler(this.GpsOffChanged);

            LayoutRadioPair(this.diagnosticPanel, this.diagnosticOffRadio, this.diagnosticOnRadio);
            this.diagnosticOnRadio.CheckedChanged += new System.EventHandler(this.DiagnosticOnChanged);
            this.diagnosticOffRadio.CheckedChanged += new System.EventHandler(this.DiagnosticOffChanged);

            LayoutRadioPair(this.rtcShutdownPanel, this.rtcShutdownOffRadio, this.rtcShutdownOnRadio);
            this.rtcShutdownOnRadio.CheckedChanged += new System.EventHandler(this.RtcShutdownOnChanged);
            this.rtcShutdownOffRadio.CheckedChanged += new System.EventHandler(this.RtcShutdownOffChanged);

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
            // GPS periods in seconds: lock seek (shown in gpsLockSeekValueLabel), remain on (gpsRemainOnValueLabel).
            // The three sliders write the session on Scroll (the user's moves) only: ClearScreen
            // sets them to 0, and PopulateScreen and the step buttons call the handlers themselves.
            //
            LayoutPeriod(this.statusPanel, this.gpsLockSeekTrackBar, this.gpsLockSeekValueLabel);
            this.gpsLockSeekTrackBar.Scroll += new System.EventHandler(this.GpsLockSeekChanged);
            LayoutPeriod(this.sensorPanel, this.gpsRemainOnTrackBar, this.gpsRemainOnValueLabel);
            this.gpsRemainOnTrackBar.Scroll += new System.EventHandler(this.GpsRemainOnChanged);

            //
            // Plant number and free text
            //
            this.plantNumberTextBox.Multiline = false;
            this.plantNumberTextBox.Size = new Size(300, 22);
            this.plantNumberTextBox.MaxLength = LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.PlantNumberLength;
            this.plantNumberTextBox.KeyPress += new KeyPressEventHandler(this.OnAlphaNumericKeyPress);
            this.freeTextTextBox.Size = new Size(300, 60);
            this.freeTextTextBox.MaxLength = LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.FreeTextLength;
            this.freeTextTextBox.KeyPress += new KeyPressEventHandler(this.OnAlphaNumericKeyPressSecondary);

            //
            // The four groups the page enables once a unit is read
            //
            LayoutTable(this.downloadLayoutPanel,
                this.strikeAlertLabel, this.strikeAlertPanel,
                this.baudRateLabel, this.comboDepthUnits,
                this.swingWarningLabel, this.swingWarningPanel,
                this.bluetoothLabel, this.bluetoothPanel,
                this.captionLabelFive, this.rtcShutdownPanel,
                this.saveHintLabel, this.upgradePanel);
            LayoutTable(this.generalPanel,
                this.generalLabel, this.calSafePanel,
                this.gpsTitleLabel, this.dateLabelOne,
                this.footerLabel, this.dateLabelTwo,
                this.blankLabel, this.vehiclePanel,
                this.statusLabel, this.dateLabel,
                this.footnoteLabel, this.daysValueLabel);
            LayoutTable(this.errorLayoutPanel,
                this.minuteLabel, this.gpsOnOffPanel,
                this.gpsEnableLabel, this.diagnosticPanel,
                this.descriptionLabel, this.statusPanel,
                this.gpsRemainOnCaptionLabel, this.sensorPanel,
                this.dayLabel, this.gpsRemainOnLabel);
            LayoutTable(this.logLayoutPanel,
                this.logTitleLabel, this.plantNumberTextBox,
                this.logHintLabel, this.freeTextTextBox,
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
