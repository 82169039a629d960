/*
 * Shows a small WinForms panel where the user enters three short values (log reference, plant
 * number and free text), each in a single-line rich text box. The constructor runs
 * InitializeComponent and then places a clear button inside each box. A host subscribes through
 * SetReferenceEvent. Pressing Done or Enter then trims the three texts and raises the private
 * ReferenceRequested event with them. Set fills the boxes, and SetFocus (also called whenever the
 * control becomes visible) puts the caret at the end of the first box. Each handler here except
 * ProcessDialogKey and Dispose catches exceptions and writes them to ExceptionLog instead of
 * letting them escape.
 */
using System;
using System.Windows.Forms;
using LorbeBex.LanguageData;
using CatDataCollector.CatDataEvent;
using LorbeBex.ExceptionLog;

namespace CatDataCollector.ReferenceControl
{
    public class ReferenceControl : UserControl
    {
        /// <summary>
        /// Becomes true once SetReferenceEvent has run; okButton_Click checks it so the event is
        /// not invoked before any handler was added, when the delegate would still be null.
        /// </summary>
        private bool eventWired;
        private Button clearLogButton;
        private Button clearPlantButton;
        private Button clearFreeTextButton;
        private System.ComponentModel.IContainer components;
        private Button okButton;
        private RichTextBox logReferenceBox;
        private ImageList buttonImages;
        private RichTextBox plantNumberBox;
        private RichTextBox freeTextBox;
        private Label logReferenceLabel;
        private Label plantNumberLabel;
        private Label freeTextLabel;

        /// <summary>
        /// Private, so the only way to subscribe is SetReferenceEvent; there is no way to
        /// unsubscribe.
        /// </summary>
        private event CatDataEvent.CatDataEvent.ReferenceEventHandler ReferenceRequested;

        public ReferenceControl()
        {
            try
            {
                // Must run first: the clear buttons below read the boxes' ClientSize and use
                // buttonImages, which are all created here.
                InitializeComponent();

                eventWired = false;
                clearLogButton = new Button();
                // The button is 25 pixels wide and two pixels taller than the box's client area,
                // so it covers the full height including the border rows.
                clearLogButton.Size = new System.Drawing.Size(25, logReferenceBox.ClientSize.Height + 2);
                // Right-aligns the button inside the box; for example, with a client width of 282
                // the button starts at x = 257, and y = -1 lifts it one pixel to overlap the top
                // edge.
                clearLogButton.Location = new System.Drawing.Point(logReferenceBox.ClientSize.Width - clearLogButton.Width, -1);
                clearLogButton.Cursor = System.Windows.Forms.Cursors.Default;
                clearLogButton.BackColor = System.Drawing.Color.Transparent;
                clearLogButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
                clearLogButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
                clearLogButton.FlatAppearance.BorderSize = 1;
                clearLogButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
                clearLogButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
                clearLogButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                clearLogButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // Uses the first image of buttonImages, loaded from the control's resource stream
                // in InitializeComponent.
                clearLogButton.ImageIndex = 0;
                clearLogButton.ImageList = buttonImages;
                clearLogButton.UseVisualStyleBackColor = false;
                // Keeps Tab moving through the boxes (TabIndex 1 to 3) and then Done (4) without
                // stopping on the clear buttons.
                clearLogButton.TabStop = false;
                // Adding the button as a child of the box makes it move and draw with the box
                // rather than with this control.
                logReferenceBox.Controls.Add(clearLogButton);
                clearLogButton.Click += new System.EventHandler(clearLogButton_Click);
                clearPlantButton = new Button();
                clearPlantButton.Size = new System.Drawing.Size(25, plantNumberBox.ClientSize.Height + 2);
                clearPlantButton.Location = new System.Drawing.Point(plantNumberBox.ClientSize.Width - clearPlantButton.Width, -1);
                clearPlantButton.Cursor = System.Windows.Forms.Cursors.Default;
                clearPlantButton.BackColor = System.Drawing.Color.Transparent;
                clearPlantButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
                clearPlantButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
                clearPlantButton.FlatAppearance.BorderSize = 1;
                clearPlantButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
                clearPlantButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
                clearPlantButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                clearPlantButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                clearPlantButton.ImageIndex = 0;
                clearPlantButton.ImageList = buttonImages;
                clearPlantButton.UseVisualStyleBackColor = false;
                clearPlantButton.TabStop = false;
                plantNumberBox.Controls.Add(clearPlantButton);
                clearPlantButton.Click += new System.EventHandler(clearPlantButton_Click);
                clearFreeTextButton = new Button();
                clearFreeTextButton.Size = new System.Drawing.Size(25, freeTextBox.ClientSize.Height + 2);
                clearFreeTextButton.Location = new System.Drawing.Point(freeTextBox.ClientSize.Width - clearFreeTextButton.Width, -1);
                clearFreeTextButton.Cursor = System.Windows.Forms.Cursors.Default;
                clearFreeTextButton.BackColor = System.Drawing.Color.Transparent;
                clearFreeTextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
                clearFreeTextButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
                clearFreeTextButton.FlatAppearance.BorderSize = 1;
                clearFreeTextButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
                clearFreeTextButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
                clearFreeTextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                clearFreeTextButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                clearFreeTextButton.ImageIndex = 0;
                clearFreeTextButton.ImageList = buttonImages;
                clearFreeTextButton.UseVisualStyleBackColor = false;
                clearFreeTextButton.TabStop = false;
                freeTextBox.Controls.Add(clearFreeTextButton);
                clearFreeTextButton.Click += new System.EventHandler(clearFreeTextButton_Click);
            }
            catch (System.Exception p_cException)
            {
                // On failure the exception is logged and construction still completes, so the
                // control may lack some clear buttons.
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        
        #region Private Event Handler
        /// <summary>
        /// Handles the Load event of the ReferenceControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ReferenceControl_Load(object sender, EventArgs e)
        {
            try
            {
                // Overwrites the Constants values that InitializeComponent put on the Done button
                // and the labels with text looked up through LanguageData.
                okButton.Text = LanguageData.Instance.GetTagFromName(Constants.COMMON_FORM_REF, Constants.COMMON_GENERIC_DONE);
                logReferenceLabel.Text = LanguageData.Instance.GetTagFromName(Constants.LABEL_REFERENCE_MANUAL, Constants.LABEL_REFERENCE_MANUAL_LOG_REF);
                plantNumberLabel.Text = LanguageData.Instance.GetTagFromName(Constants.LABEL_REFERENCE_MANUAL, Constants.LABEL_REFERENCE_MANUAL_PLANT_NUMBER);
                freeTextLabel.Text = LanguageData.Instance.GetTagFromName(Constants.LABEL_REFERENCE_MANUAL, Constants.LABEL_REFERENCE_MANUAL_FREE_TEXT);
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        #endregion
        #region Public Methods
        public void SetFocus()
        {
            try
            {
                // Setting ActiveControl as well as calling Focus makes the box the active child
                // even when the focus call has no effect, for example while the control is hidden.
                ActiveControl = logReferenceBox;
                logReferenceBox.Focus();
                // A zero-length selection at Text.Length places the caret after the last character
                // without highlighting anything.
                logReferenceBox.Select(logReferenceBox.Text.Length, 0);
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        public void SetReferenceEvent(CatDataEvent.CatDataEvent.ReferenceEventHandler referenceEvent)
        {
            try
            {
                eventWired = true;
                // Each call adds another handler, so calling this twice makes every Done click
                // notify both. A null argument still sets eventWired; the click then throws, and
                // the exception is logged.
                ReferenceRequested += new CatDataEvent.CatDataEvent.ReferenceEventHandler(referenceEvent);
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter anywhere in the control acts as a Done click; the boxes are single-line, so
            // they do not use the key for new lines.
            if (keyData == Keys.Return)
            {
                okButton.PerformClick();
            }

            // The key is still passed to the base class, so normal dialog-key handling continues
            // after the click.
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// Fills all three boxes at once, for example to show values that were entered earlier.
        /// </summary>
        public void Set(string szLogReference, string szPlantNumber, string szFreeText)
        {
            try
            {
                // A null argument throws on Trim; the exception is logged, and any boxes already
                // assigned keep their new text while the rest stay unchanged.
                logReferenceBox.Text = szLogReference.Trim();
                plantNumberBox.Text = szPlantNumber.Trim();
                freeTextBox.Text = szFreeText.Trim();
                // Moves the caret to the end and scrolls so the end of a long reference is visible
                // in the 286-pixel box.
                logReferenceBox.SelectionStart = logReferenceBox.TextLength;
                logReferenceBox.ScrollToCaret();
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        #endregion
        #region Private Event Handler
        /// <summary>
        /// Handles the Click event of the okButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a subscriber the click does nothing and the entered values stay in the
                // boxes.
                if (eventWired)
                {
                    // Trimmed again because the user may have typed spaces; "  A12 " is sent as
                    // "A12". An empty box is sent as an empty string.
                    string szLogReference = logReferenceBox.Text.Trim();
                    string szPlantNumber = plantNumberBox.Text.Trim();
                    string szFreeText = freeTextBox.Text.Trim();
                    // Handlers run synchronously on the UI thread; an exception in a handler is
                    // caught and logged below.
                    ReferenceRequested(this, new CatDataEvent.CatDataEvent.ReferenceEventArgs(szLogReference, szPlantNumber, szFreeText));
                }
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        /// <summary>
        /// Handles the Click event of the clearLogButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void clearLogButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Only empties the box; the host is not notified until Done is pressed.
                logReferenceBox.Clear();
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        /// <summary>
        /// Handles the Click event of the clearPlantButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void clearPlantButton_Click(object sender, EventArgs e)
        {
            try
            {
                plantNumberBox.Clear();
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        /// <summary>
        /// Handles the Click event of the clearFreeTextButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void clearFreeTextButton_Click(object sender, EventArgs e)
        {
            try
            {
                freeTextBox.Clear();
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }

        private void ReferenceControl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // VisibleChanged fires on both show and hide, so focus is taken only when the
                // control appears.
                if (this.Visible)
                {
                    SetFocus();
                }
            }
            catch (System.Exception p_cException)
            {
                ExceptionLog.Instance.Write("ReferenceControl", p_cException);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// The components container owns buttonImages, which was created with it; child controls
        /// are disposed through base.Dispose.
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

        /// <summary>
        /// Lays out a Done button at the top left and three label-and-box rows. The boxes sit at y
        /// = 31, 73 and 115 on a 292 by 142 surface, and each is limited to 40 characters with no
        /// scroll bars. The labels are anchored top-right so they stay aligned with the boxes'
        /// right edge.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReferenceControl));
            logReferenceBox = new RichTextBox();
            okButton = new Button();
            buttonImages = new ImageList(components);
            plantNumberBox = new RichTextBox();
            freeTextBox = new RichTextBox();
            logReferenceLabel = new Label();
            plantNumberLabel = new Label();
            freeTextLabel = new Label();
            this.SuspendLayout();
            // logReferenceBox
            logReferenceBox.Location = new System.Drawing.Point(3, 31);
            logReferenceBox.MaxLength = 40;
            logReferenceBox.Multiline = false;
            logReferenceBox.Name = "logReferenceBox";
            logReferenceBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            logReferenceBox.Size = new System.Drawing.Size(286, 23);
            logReferenceBox.TabIndex = 1;
            logReferenceBox.Text = "";
            // okButton
            okButton.FlatAppearance.BorderColor = System.Drawing.Color.GhostWhite;
            okButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
            okButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            okButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            okButton.ImageList = buttonImages;
            okButton.Location = new System.Drawing.Point(3, 3);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(80, 25);
            okButton.TabIndex = 4;
            okButton.Text = Constants.COMMON_GENERIC_DONE;
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(okButton_Click);
            // buttonImages
            buttonImages.ImageStream = (ImageListStreamer)resources.GetObject("buttonImages.ImageStream");
            buttonImages.TransparentColor = System.Drawing.Color.White;
            buttonImages.Images.SetKeyName(0, "image0");
            buttonImages.Images.SetKeyName(1, "image1");
            // plantNumberBox
            plantNumberBox.Location = new System.Drawing.Point(3, 73);
            plantNumberBox.MaxLength = 40;
            plantNumberBox.Multiline = false;
            plantNumberBox.Name = "plantNumberBox";
            plantNumberBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            plantNumberBox.Size = new System.Drawing.Size(286, 23);
            plantNumberBox.TabIndex = 2;
            plantNumberBox.Text = "";
            // freeTextBox
            freeTextBox.Location = new System.Drawing.Point(3, 115);
            freeTextBox.MaxLength = 40;
            freeTextBox.Multiline = false;
            freeTextBox.Name = "freeTextBox";
            freeTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            freeTextBox.Size = new System.Drawing.Size(286, 23);
            freeTextBox.TabIndex = 3;
            freeTextBox.Text = "";
            // logReferenceLabel
            logReferenceLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            logReferenceLabel.AutoSize = true;
            logReferenceLabel.Location = new System.Drawing.Point(205, 15);
            logReferenceLabel.Name = "logReferenceLabel";
            logReferenceLabel.Size = new System.Drawing.Size(84, 13);
            logReferenceLabel.TabIndex = 0;
            logReferenceLabel.Text = Constants.LABEL_REFERENCE_MANUAL_LOG_REF;
            // plantNumberLabel
            plantNumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            plantNumberLabel.AutoSize = true;
            plantNumberLabel.Location = new System.Drawing.Point(212, 57);
            plantNumberLabel.Name = "plantNumberLabel";
            plantNumberLabel.Size = new System.Drawing.Size(77, 13);
            plantNumberLabel.TabIndex = 0;
            plantNumberLabel.Text = Constants.LABEL_REFERENCE_MANUAL_PLANT_NUMBER;
            // freeTextLabel
            freeTextLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            freeTextLabel.AutoSize = true;
            freeTextLabel.Location = new System.Drawing.Point(231, 99);
            freeTextLabel.Name = "freeTextLabel";
            freeTextLabel.Size = new System.Drawing.Size(58, 13);
            freeTextLabel.TabIndex = 0;
            freeTextLabel.Text = Constants.LABEL_REFERENCE_MANUAL_FREE_TEXT;
            // ReferenceControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(freeTextLabel);
            this.Controls.Add(plantNumberLabel);
            this.Controls.Add(logReferenceLabel);
            this.Controls.Add(freeTextBox);
            this.Controls.Add(plantNumberBox);
            this.Controls.Add(okButton);
            this.Controls.Add(logReferenceBox);
            this.Name = "ReferenceControl";
            this.Size = new System.Drawing.Size(292, 142);
            this.Load += new System.EventHandler(ReferenceControl_Load);
            this.VisibleChanged += new System.EventHandler(ReferenceControl_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
