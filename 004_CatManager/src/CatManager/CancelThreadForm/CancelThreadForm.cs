/*
 * Shows a small dialog with a Cancel button and an elapsed-time counter while a task runs. A
 * caller registers its cancel handler through SetCancelThreadEvent, and the Cancel button raises
 * that handler only after one has been registered. On Load the texts come from the language data
 * and a one-second timer starts, turning a seconds count into an hh:mm:ss status text until the
 * form closes. Ctrl+F2 and Ctrl+F3 use the form's Tag to open help or show it in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CatManager;
using CatManager.CatEvent;
using LorbeBex.Utilities;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;

namespace CatManager.CancelThreadForm
{
    public class CancelThreadForm : Form
    {
        /// <summary>
        /// Stays null until SetCancelThreadEvent adds a handler, which is why the click handler
        /// checks m_EventEnabled before raising it.
        /// </summary>
        private event CancelThreadEventHandler CancelThreadEvent;

        private string m_szTask = string.Empty;
        private bool m_EventEnabled = false;
        /// <summary>
        /// Seconds elapsed since Load, one per timer tick.
        /// </summary>
        private float m_fTaskTime = 0;

        private IContainer components = null;
        private Button btnCancel;
        private Label lblExporting;
        private Timer tmrTimer;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tsStatus;
        private ToolTip toolTip1;

        public CancelThreadForm()
        {
            InitializeComponent();

            m_EventEnabled = false;
            m_szTask = string.Empty;
            m_fTaskTime = 0;
        }

        /// <summary>
        /// When bCancelEnabled is false the button cannot be clicked, so the cancel event is never
        /// raised from the UI.
        /// </summary>
        public CancelThreadForm(bool bCancelEnabled)
        {
            InitializeComponent();
            btnCancel.Enabled = bCancelEnabled;

            m_EventEnabled = false;
            m_szTask = string.Empty;
            m_fTaskTime = 0;
        }

        private void CancelThreadForm_Load(object sender, EventArgs e)
        {
            try
            {
                m_fTaskTime = 0;
                // Replaced straight away by the language text, and then by the first timer tick.
                tsStatus.Text = "Elapsed Time:";

                // Runs before the timer starts, so the first tick overwrites the translated label
                // text.
                CancelThreadForm_SetLanguage(this, new EventArgs());


                //Start Timer
                tmrTimer.Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in frmCancel_Load", ex);
            }

        }

        private void CancelThreadForm_SetLanguage(object sender, EventArgs e)
        {
            try
            {
                this.Text = LanguageData.Instance.GetTagFromName("CANCEL_FROM_TEXT", "Cancelling Processing");
                lblExporting.Text = LanguageData.Instance.GetTagFromName("LABEL_CANCEL_EXPORTING_CORES_ALL", "Please wait while canceling the core file's");
                btnCancel.Text = LanguageData.Instance.GetTagFromName("CANCEL_BUTTON_TEXT", "Cancel");
                tsStatus.Text = LanguageData.Instance.GetTagFromName("CANCEL_LABEL_TEXT", "Elapsed Time:");

                string szToolTip = LanguageData.Instance.GetTagFromName("CANCEL_TOOLTIP", "Click to cancel processing");
                toolTip1.SetToolTip(btnCancel, szToolTip);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in frmCancel_SetLanguage", ex);
            }

        }

        public void SetTaskName(string szTask)
        {
            m_szTask = szTask;
        }

        /// <summary>
        /// Each call adds another handler, so registering the same handler twice makes it run twice
        /// per click; errors are logged, not rethrown.
        /// </summary>
        public void SetCancelThreadEvent(CancelThreadEventHandler cancelThreadEvent)
        {
            try
            {
                m_EventEnabled = true;
                CancelThreadEvent += new CancelThreadEventHandler(cancelThreadEvent);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on SetCancelThreadHandler", ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_EventEnabled == true)
                {
                    // Raised on the UI thread; the handler does the actual cancelling.
                    CancelThreadEvent(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on Cancel Button Click", ex);
            }
        }

        void tmrTimer_Tick(object sender, EventArgs e)
        {
            m_fTaskTime++;

            //calculate
            int hr = (int)(m_fTaskTime / 3600);
            // Example: 3725 seconds gives hr 1, min 125/60 = 2, sec 125%60 = 5, shown as
            // "01:02:05"; past 99 hours the hour field grows beyond two digits.
            int min = (int)((m_fTaskTime % 3600) / 60);
            int sec = (int)(m_fTaskTime % 3600 % 60);

            tsStatus.Text = string.Format("{0}:{1}:{2}", hr.ToString("00"), min.ToString("00"), sec.ToString("00"));
        }

        private void CancelThreadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops further ticks from writing to the status label while the form is closing.
            tmrTimer.Enabled = false;
        }

        private void CancelThreadForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyPreview is set in InitializeComponent, so the form sees these keys even when
                // the button has focus.
                if (e.Control == true)
                {
                    if(e.KeyCode == Keys.F2)
                    {
                        //Show Help File
                        Utilities.LaunchHelp(this.Tag.ToString());

                        //cancel event
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                        MessageBox.Show(this.Tag.ToString(), "Version", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        //cancel event
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on KeyDown event", ex);
            }
        }

        /// <summary>
        /// components owns the timer and tooltip, so disposing it releases both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 1000 ms timer interval is what makes each tick count as one second in tmrTimer_Tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnCancel = new Button();
            this.lblExporting = new Label();
            this.tmrTimer = new Timer(this.components);
            this.statusStrip1 = new StatusStrip();
            this.tsStatus = new ToolStripStatusLabel();
            this.toolTip1 = new ToolTip(this.components);
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.AutoSize = true;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(211, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(108, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblExporting
            // 
            this.lblExporting.AutoSize = true;
            this.lblExporting.Location = new Point(4, 17);
            this.lblExporting.Name = "lblExporting";
            this.lblExporting.Size = new Size(159, 15);
            this.lblExporting.TabIndex = 1;
            this.lblExporting.Text = "Please wait...";
            // 
            // tmrTimer
            // 
            this.tmrTimer.Interval = 1000;
            this.tmrTimer.Tick += new EventHandler(this.tmrTimer_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = Color.FromArgb(152, 180, 194);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.tsStatus });
            this.statusStrip1.Location = new Point(0, 52);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(332, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsStatus
            // 
            this.tsStatus.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tsStatus.ForeColor = Color.White;
            this.tsStatus.Name = "tsStatus";
            this.tsStatus.Size = new Size(49, 17);
            this.tsStatus.Text = "Elapsed Time:";
            // 
            // CancelThreadForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(332, 74);
            this.ControlBox = false;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lblExporting);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CancelThreadForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Tag = "CancelThreadForm";
            this.Text = "Cancelling Processing";
            this.FormClosing += new FormClosingEventHandler(this.CancelThreadForm_FormClosing);
            this.Load += new EventHandler(this.CancelThreadForm_Load);
            this.KeyDown += new KeyEventHandler(this.CancelThreadForm_KeyDown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
