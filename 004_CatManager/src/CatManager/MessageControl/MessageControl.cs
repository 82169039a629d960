/*
 * Shows messages in a read-only rich text box docked above a bottom tool strip with Clear and Copy
 * buttons. InitializeComponent builds the layout and wires the Load and Click handlers. On Load,
 * the button captions are replaced with text looked up from the language data. Each handler
 * catches its own exceptions and writes them to the exception log, so a failure never reaches the
 * caller. Other code reaches the text box through the MessageTextBox property.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LorbeBex;

namespace CatManager.MessageControl
{
	public class MessageControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Designer container; it may stay null, which Dispose checks before disposing it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel_MessageTextBox;
		/// <summary>
		/// Read-only box whose whole text is cleared or copied by the tool strip buttons.
		/// </summary>
		private System.Windows.Forms.RichTextBox richTextBox_Message;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButton_Clear;
		private System.Windows.Forms.ToolStripButton toolStripButton_Copy;

		//--------------------------------------------------------------------------------
		// Function    : MessageControl
		//
		// Description : Constructor, initializes the control
		//

		public MessageControl()
		{
			// Initialise the controls
			this.InitializeComponent();

		}

		//--------------------------------------------------------------------------------
		// Function    : MessageControl_Load
		//
		// Description : Called when the Message Control is Loaded
		//

		private void MessageControl_Load(object sender, System.EventArgs e)
		{
			// The captions keep the designer defaults of Clear and Copy until this runs, when the
			// control first loads.
			try
			{
				CatControlLoaded(this, new EventArgs());
			}
			catch (Exception ex)
			{
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("MessageControl.cs, MessageControl_Load()", ex);
			}
		}

		//--------------------------------------------------------------------------------
		// Function    : CatControlLoaded
		//
		// Description : Sets up the text on the tool strip buttons.
		//

		void CatControlLoaded(object sender, EventArgs e)
		{
			try
			{
        // Both captions come from the same section of the language data, keyed by button tag. If
        // the first lookup throws, the second caption is not set either.
        this.toolStripButton_Clear.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("MESSAGECONTROL_MESSAGESCREEN", "BUTTON_CLEAR");
        this.toolStripButton_Copy.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("MESSAGECONTROL_MESSAGESCREEN", "BUTTON_COPY");
			}
			catch (Exception ex)
			{
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("MessageControl.cs, OnChangeLanguage(...)", ex);
			}

		}

		//--------------------------------------------------------------------------------
		// Function    : toolStripButton_Clear_Click
		//
		// Description : Clears the message box.
		//

		private void toolStripButton_Clear_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Invalidate queues a repaint of the emptied box.
				this.richTextBox_Message.Clear();
				this.richTextBox_Message.Invalidate();
			}
			catch (Exception ex)
			{
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("MessageControl.cs, toolStripButton_Clear_Click(...)", ex);
			}
		}

		//--------------------------------------------------------------------------------
		// Function    : toolStripButton_Copy_Click
		//
		// Description : Copies the message text to the clipboard.
		//

		private void toolStripButton_Copy_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The clipboard is emptied first. With an empty message box SetText throws, so the
				// clipboard is left empty and the error is logged.
				Clipboard.Clear();
				Clipboard.SetText(this.richTextBox_Message.Text);
			}
			catch (Exception ex)
			{
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("MessageControl.cs, toolStripButton_Copy_Click(...)", ex);
			}
		}



		//--------------------------------------------------------------------------------
		// Function    : MessageTextBox
		//
		// Description : Gets or sets the message box.
		//

		public RichTextBox MessageTextBox
		{
			get { return this.richTextBox_Message; }
			// Replacing the box only changes which box the Clear and Copy handlers act on; the
			// designer-built box stays in its panel.
			set { this.richTextBox_Message = value; }
		}
   
		
		//--------------------------------------------------------------------------------
		// Function    : Dispose
		//
		// Description : Clean up any resources being used.
		//

		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on an explicit Dispose, not on the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageControl));
			this.panel_MessageTextBox = new System.Windows.Forms.Panel();
			this.richTextBox_Message = new System.Windows.Forms.RichTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton_Clear = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_Copy = new System.Windows.Forms.ToolStripButton();
			this.panel_MessageTextBox.SuspendLayout();
			this.panel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();

			this.panel_MessageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_MessageTextBox.Controls.Add(this.richTextBox_Message);
			this.panel_MessageTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_MessageTextBox.Location = new System.Drawing.Point(0, 0);
			this.panel_MessageTextBox.Name = "panel_MessageTextBox";
			this.panel_MessageTextBox.Size = new System.Drawing.Size(295, 539);
			this.panel_MessageTextBox.TabIndex = 14;

			this.richTextBox_Message.BackColor = System.Drawing.Color.White;
			this.richTextBox_Message.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox_Message.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBox_Message.ForeColor = System.Drawing.Color.Red;
			this.richTextBox_Message.Location = new System.Drawing.Point(0, 0);
			this.richTextBox_Message.Name = "richTextBox_Message";
			this.richTextBox_Message.ReadOnly = true;
			this.richTextBox_Message.Size = new System.Drawing.Size(293, 537);
			this.richTextBox_Message.TabIndex = 7;
			this.richTextBox_Message.Text = "";

			this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(180)), ((System.Byte)(194)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.toolStrip1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 539);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(295, 31);
			this.panel1.TabIndex = 11;

			this.toolStrip1.BackColor = System.Drawing.Color.DimGray;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton_Clear,
			this.toolStripButton_Copy});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(293, 29);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";

			this.toolStripButton_Clear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_Clear.ForeColor = System.Drawing.Color.White;
			this.toolStripButton_Clear.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Clear.Image")));
			this.toolStripButton_Clear.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton_Clear.Name = "toolStripButton_Clear";
			this.toolStripButton_Clear.Size = new System.Drawing.Size(38, 26);
			this.toolStripButton_Clear.Text = "Clear";
			this.toolStripButton_Clear.Click += new System.EventHandler(this.toolStripButton_Clear_Click);

			this.toolStripButton_Copy.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButton_Copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_Copy.ForeColor = System.Drawing.Color.White;
			this.toolStripButton_Copy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Copy.Image")));
			this.toolStripButton_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton_Copy.Name = "toolStripButton_Copy";
			this.toolStripButton_Copy.Size = new System.Drawing.Size(56, 26);
			this.toolStripButton_Copy.Text = "Copy";
			this.toolStripButton_Copy.Click += new System.EventHandler(this.toolStripButton_Copy_Click);

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel_MessageTextBox);
			this.Controls.Add(this.panel1);
			this.Name = "MessageControl";
			this.Size = new System.Drawing.Size(295, 570);
			this.Load += new System.EventHandler(this.MessageControl_Load);
			this.panel_MessageTextBox.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
