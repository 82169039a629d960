namespace CatManager.ValidationForm.DisclaimerForm
{
    partial class DisclaimerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DisclaimerForm ) );
            this.pnl_buttons = new System.Windows.Forms.Panel();
            this.lb_agreetext = new System.Windows.Forms.Label();
            this.btn_continue = new System.Windows.Forms.Button();
            this.btn_quit = new System.Windows.Forms.Button();
            this.lb_warningtext = new System.Windows.Forms.Label();
            this.tt_dialog = new System.Windows.Forms.ToolTip( this.components );
            this.pnl_user = new System.Windows.Forms.Panel();
            this.lb_idcode = new System.Windows.Forms.Label();
            this.lb_title = new System.Windows.Forms.Label();
            this.lb_authoridentification = new System.Windows.Forms.Label();
            this.tbx_idcode = new System.Windows.Forms.RichTextBox();
            this.tbx_title = new System.Windows.Forms.RichTextBox();
            this.tbx_username = new System.Windows.Forms.RichTextBox();
            this.pnl_buttons.SuspendLayout();
            this.pnl_user.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_buttons
            // 
            this.pnl_buttons.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.pnl_buttons.AutoSize = true;
            this.pnl_buttons.BackColor = System.Drawing.Color.DimGray;
            this.pnl_buttons.Controls.Add( this.lb_agreetext );
            this.pnl_buttons.Controls.Add( this.btn_continue );
            this.pnl_buttons.Controls.Add( this.btn_quit );
            this.pnl_buttons.Location = new System.Drawing.Point( 0, 342 );
            this.pnl_buttons.Name = "pnl_buttons";
            this.pnl_buttons.Size = new System.Drawing.Size( 618, 48 );
            this.pnl_buttons.TabIndex = 0;
            // 
            // lb_agreetext
            // 
            this.lb_agreetext.AutoSize = true;
            this.lb_agreetext.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lb_agreetext.ForeColor = System.Drawing.Color.White;
            this.lb_agreetext.Location = new System.Drawing.Point( 16, 17 );
            this.lb_agreetext.Name = "lb_agreetext";
            this.lb_agreetext.Size = new System.Drawing.Size( 316, 15 );
            this.lb_agreetext.TabIndex = 2;
            this.lb_agreetext.Text = "I have read and understood the Warning text and information and will follow the instruction given";
            // 
            // btn_continue
            // 
            this.btn_continue.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btn_continue.AutoSize = true;
            this.btn_continue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_continue.Location = new System.Drawing.Point( 437, 13 );
            this.btn_continue.Name = "btn_continue";
            this.btn_continue.Size = new System.Drawing.Size( 79, 23 );
            this.btn_continue.TabIndex = 0;
            this.btn_continue.Text = "Continue";
            this.btn_continue.UseVisualStyleBackColor = true;
            this.btn_continue.Click += new System.EventHandler( this.btn_continue_Click );
            // 
            // btn_quit
            // 
            this.btn_quit.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btn_quit.AutoSize = true;
            this.btn_quit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_quit.Location = new System.Drawing.Point( 526, 13 );
            this.btn_quit.Name = "btn_quit";
            this.btn_quit.Size = new System.Drawing.Size( 79, 23 );
            this.btn_quit.TabIndex = 1;
            this.btn_quit.Text = "Quit";
            this.btn_quit.UseVisualStyleBackColor = true;
            this.btn_quit.Click += new System.EventHandler( this.btn_quit_Click );
            // 
            // lb_warningtext
            // 
            this.lb_warningtext.AutoSize = true;
            this.lb_warningtext.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lb_warningtext.Location = new System.Drawing.Point( 25, 15 );
            this.lb_warningtext.Name = "lb_warningtext";
            this.lb_warningtext.Size = new System.Drawing.Size( 16, 15 );
            this.lb_warningtext.TabIndex = 1;
            this.lb_warningtext.Text = "...";
            // 
            // pnl_user
            // 
            this.pnl_user.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.pnl_user.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 152 ) ) ) ), ( (int)( ( (byte)( 180 ) ) ) ), ( (int)( ( (byte)( 194 ) ) ) ) );
            this.pnl_user.Controls.Add( this.lb_idcode );
            this.pnl_user.Controls.Add( this.lb_title );
            this.pnl_user.Controls.Add( this.lb_authoridentification );
            this.pnl_user.Controls.Add( this.tbx_idcode );
            this.pnl_user.Controls.Add( this.tbx_title );
            this.pnl_user.Controls.Add( this.tbx_username );
            this.pnl_user.Location = new System.Drawing.Point( 0, 238 );
            this.pnl_user.Name = "pnl_user";
            this.pnl_user.Size = new System.Drawing.Size( 616, 104 );
            this.pnl_user.TabIndex = 3;
            // 
            // lb_idcode
            // 
            this.lb_idcode.AutoSize = true;
            this.lb_idcode.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lb_idcode.Location = new System.Drawing.Point( 12, 78 );
            this.lb_idcode.Name = "lb_idcode";
            this.lb_idcode.Size = new System.Drawing.Size( 77, 15 );
            this.lb_idcode.TabIndex = 5;
            this.lb_idcode.Text = "Passcode";
            // 
            // lb_title
            // 
            this.lb_title.AutoSize = true;
            this.lb_title.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lb_title.Location = new System.Drawing.Point( 12, 46 );
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size( 53, 15 );
            this.lb_title.TabIndex = 4;
            this.lb_title.Text = "Session";
            // 
            // lb_authoridentification
            // 
            this.lb_authoridentification.AutoSize = true;
            this.lb_authoridentification.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lb_authoridentification.Location = new System.Drawing.Point( 12, 14 );
            this.lb_authoridentification.Name = "lb_authoridentification";
            this.lb_authoridentification.Size = new System.Drawing.Size( 33, 15 );
            this.lb_authoridentification.TabIndex = 3;
            this.lb_authoridentification.Text = "Name";
            // 
            // tbx_idcode
            // 
            this.tbx_idcode.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.tbx_idcode.Location = new System.Drawing.Point( 138, 71 );
            this.tbx_idcode.MaxLength = 60;
            this.tbx_idcode.Multiline = false;
            this.tbx_idcode.Name = "tbx_idcode";
            this.tbx_idcode.Size = new System.Drawing.Size( 472, 26 );
            this.tbx_idcode.TabIndex = 2;
            this.tbx_idcode.Text = "";
            this.tbx_idcode.TextChanged += new System.EventHandler( this.idcode_TextChanged );
            // 
            // tbx_title
            // 
            this.tbx_title.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.tbx_title.Location = new System.Drawing.Point( 138, 39 );
            this.tbx_title.MaxLength = 60;
            this.tbx_title.Multiline = false;
            this.tbx_title.Name = "tbx_title";
            this.tbx_title.Size = new System.Drawing.Size( 472, 26 );
            this.tbx_title.TabIndex = 1;
            this.tbx_title.Text = "";
            this.tbx_title.TextChanged += new System.EventHandler( this.title_TextChanged );
            // 
            // tbx_username
            // 
            this.tbx_username.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.tbx_username.Location = new System.Drawing.Point( 138, 7 );
            this.tbx_username.MaxLength = 60;
            this.tbx_username.Multiline = false;
            this.tbx_username.Name = "tbx_username";
            this.tbx_username.Size = new System.Drawing.Size( 472, 26 );
            this.tbx_username.TabIndex = 0;
            this.tbx_username.Text = "";
            this.tbx_username.TextChanged += new System.EventHandler( this.user_TextChanged );
            // 
            // DisclaimerForm
            // 
            this.AcceptButton = this.btn_continue;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btn_quit;
            this.ClientSize = new System.Drawing.Size( 616, 390 );
            this.Controls.Add( this.pnl_user );
            this.Controls.Add( this.lb_warningtext );
            this.Controls.Add( this.pnl_buttons );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisclaimerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DISCLAIMER";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.DisclaimerForm_FormClosing );
            this.Load += new System.EventHandler( this.DisclaimerForm_Load );
            this.pnl_buttons.ResumeLayout( false );
            this.pnl_buttons.PerformLayout();
            this.pnl_user.ResumeLayout( false );
            this.pnl_user.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel pnl_buttons;
        private System.Windows.Forms.Button btn_quit;
        private System.Windows.Forms.Button btn_continue;
        private System.Windows.Forms.Label lb_agreetext;
        private System.Windows.Forms.Label lb_warningtext;
        private System.Windows.Forms.ToolTip tt_dialog;
        private System.Windows.Forms.Panel pnl_user;
        private System.Windows.Forms.Label lb_idcode;
        private System.Windows.Forms.Label lb_title;
        private System.Windows.Forms.Label lb_authoridentification;
        private System.Windows.Forms.RichTextBox tbx_idcode;
        private System.Windows.Forms.RichTextBox tbx_title;
        private System.Windows.Forms.RichTextBox tbx_username;
    }
}
