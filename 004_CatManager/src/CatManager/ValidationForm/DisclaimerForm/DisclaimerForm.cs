/*
 * Shows a disclaimer dialog where the operator confirms a safety notice and gives a name, a
 * session and a passcode. On load, the captions, the notice and the tooltips are replaced through
 * LanguageData lookups, and the three fields are filled from CatRegistry. Each text change in the
 * fields enables or disables Continue. On closing, whichever way the form closes, the current
 * field contents are written back to CatRegistry. Any exception in these handlers is passed to
 * ExceptionLog, so the dialog stays open instead of failing.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using LorbeBex.CatRegistry;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;

#endregion

namespace CatManager.ValidationForm.DisclaimerForm
{
    public partial class DisclaimerForm : Form
    {
        public DisclaimerForm()
        {
            InitializeComponent();
        }

        private void DisclaimerForm_Load( object sender, EventArgs e )
        {
            try
            {
                // The captions are localized first, so the notice label has its final text and
                // size before the registry values are loaded.
                OnDisclaimerFormChange( this, new EventArgs() );

                // Each read starts from an empty string, so if the registry call leaves the ref
                // argument unchanged, the matching box shows empty.
                string tmpStr = string.Empty;
                bool bOk = CatRegistry.Instance.GetOperatorName( ref tmpStr );
                tbx_username.Text = tmpStr;

                tmpStr = string.Empty;
                bOk = CatRegistry.Instance.GetOperatorTitle( ref tmpStr );
                tbx_title.Text = tmpStr;

                tmpStr = string.Empty;
                bOk = CatRegistry.Instance.GetOperatorID( ref tmpStr );
                tbx_idcode.Text = tmpStr;

                // Sets the initial Continue state from the loaded values, because the TextChanged
                // handlers only run when a field's text actually changes.
                btn_continue.Enabled = ( tbx_idcode.Text.Length > 0 ) &&
                               ( tbx_title.Text.Length > 0 ) &&
                               ( tbx_idcode.Text.Length > 0 );
            }
            catch ( Exception ex )
            {
                ExceptionLog.Instance.Write( "" + "CommentForm_Load", ex );
            }
        }

        /// <summary>
        /// Each lookup pairs a language tag with the English text the designer also shows, so the
        /// controls keep readable text in either case.
        /// </summary>
        private void OnDisclaimerFormChange( object sender, EventArgs e )
        {
            try
            {
                Text = LanguageData.Instance.GetTagFromName( "DISCLAIMER_FORM_TITLE_TEXT", "DISCLAIMER" );

                btn_continue.Text = LanguageData.Instance.GetTagFromName( "DIALOG_CONTINUE", "Continue" );
                btn_quit.Text = LanguageData.Instance.GetTagFromName( "DIALOG_QUIT", "Quit" );

                lb_agreetext.Text = LanguageData.Instance.GetTagFromName( "DISCLAIMER_AGREE_TEXT", "I have read and understood the Warning text and information and will follow the instruction given" );
                lb_authoridentification.Text = LanguageData.Instance.GetTagFromName( "USERINPUT_LB_IDENTIFICATION", "Name" );
                lb_title.Text = LanguageData.Instance.GetTagFromName( "USERINPUT_LB_TITLE", "Session" );
                lb_idcode.Text = LanguageData.Instance.GetTagFromName( "USERINPUT_LB_IDCODE", "Passcode" );

                lb_warningtext.Text = LanguageData.Instance.GetTagFromName( "IMPORTANT_NOTICE", "IMPORTANT NOTICE" + Environment.NewLine
                                                       + Environment.NewLine
                                                       + "The employer's controlling isolation switch must not be operated by the employee - main switch must be operated by load."
                                                       + Environment.NewLine
                                                       + "The operator of the system must activate the operation."
                                                       + Environment.NewLine
                                                       + "Employer and operator are the same person."
                                                       + Environment.NewLine
                                                       + "Manager must act as the operator's representative."
                                                       + Environment.NewLine
                                                       + "In the event of an accident or danger the operator must deactivate the faulty equipment."
                                                       + Environment.NewLine
                                                       + Environment.NewLine
                                                       + "Installer and Contoso Machines Inc. shall not be held liable to personal injury, material damage or economic loss as a result of anyone ignoring the Important Notice provided by Installer or Contoso Machines Inc. This information is principal working reminder and does not exclude other essential form of operational risk assessment or personnel training related safety issues. " );

                // Tooltips go through the shared ToolTip component, which the designer created in
                // the form's container and which is disposed with it.
                tt_dialog.SetToolTip( btn_continue,
                                           LanguageData.Instance.GetTagFromName( "DIALOG_BTN_CONTINUE_TOOLTIP",
                                                                                 "Continue to validation with your ID and comment" ) );
                tt_dialog.SetToolTip( btn_quit, LanguageData.Instance.GetTagFromName( "DIALOG_BTN_QUIT_TOOLTIP", "Quit validation" ) );

                // adjust form size automatically
                int fixedWidth = Math.Max( lb_warningtext.Size.Width + 50, Size.Width );
                // Grows the form, never shrinks it, to fit the notice label after it has sized
                // itself to the new text. For example, a 700 by 300 label asks for at least 750 by
                // 400, while a 500 by 200 label leaves the current size as it is.
                int fixedHeight = Math.Max( lb_warningtext.Size.Height + 100, Size.Height );
                Size = new System.Drawing.Size( fixedWidth, fixedHeight );
            }

            catch ( Exception ex )
            {
                ExceptionLog.Instance.Write( "" + "CommentForm_OnChange", ex );
            }
        }

        /// <summary>
        /// Continue depends only on the session and passcode boxes. An empty session or an empty
        /// passcode disables it.
        /// </summary>
        private void user_TextChanged( object sender, EventArgs e )
        {
            try
            {
                btn_continue.Enabled = ( tbx_title.Text.Length > 0 ) &&
                               ( tbx_idcode.Text.Length > 0 );
            }
            catch ( Exception ex )
            {
                ExceptionLog.Instance.Write( "" + "user_TextChanged", ex );
            }
        }

        private void title_TextChanged( object sender, EventArgs e )
        {
            try
            {
                btn_continue.Enabled = ( tbx_title.Text.Length > 0 ) &&
                               ( tbx_idcode.Text.Length > 0 );
            }
            catch ( Exception ex )
            {
                ExceptionLog.Instance.Write( "" + "title_TextChanged", ex );
            }
        }

        private void idcode_TextChanged( object sender, EventArgs e )
        {
            try
            {
                btn_continue.Enabled = ( tbx_title.Text.Length > 0 ) &&
                               ( tbx_idcode.Text.Length > 0 );
            }
            catch ( Exception ex )
            {
                ExceptionLog.Instance.Write( "" + "idcode_TextChanged", ex );
            }
        }

        /// <summary>
        /// This runs on Continue, on Quit and on the title-bar close alike, so the registry
        /// receives whatever is typed, whatever the dialog result.
        /// </summary>
        private void DisclaimerForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            try
            {
                string strUser = tbx_username.Text;
                bool bOk = CatRegistry.Instance.SetOperatorName( strUser );

                string strTitle = tbx_title.Text;
                bOk = CatRegistry.Instance.SetOperatorTitle( strTitle );

                string strIdcode = tbx_idcode.Text;
                bOk = CatRegistry.Instance.SetOperatorID( strIdcode );
            }

            catch ( Exception ex )
            {
                ExceptionLog.Instance.Write( "" + "CommentForm_FormClosing", ex );
            }
        }

        /// <summary>
        /// Enter moves focus to Continue and clicks it before the base class handles the key as
        /// usual.
        /// </summary>
        protected override bool ProcessDialogKey( Keys keyData )
        {
            if ( keyData == Keys.Enter )
            {
                btn_continue.Focus();
                btn_continue.PerformClick();
            }

            return base.ProcessDialogKey( keyData );
        }

        /// <summary>
        /// The caller sees Cancel, set as this button's DialogResult in the designer. Closing also
        /// triggers the save in FormClosing.
        /// </summary>
        private void btn_quit_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        /// <summary>
        /// The caller sees OK, which comes from this button's DialogResult.
        /// </summary>
        private void btn_continue_Click( object sender, EventArgs e )
        {
            this.Close();
        }

    }
}
