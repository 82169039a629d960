/*
 * Signs the user in with a stored or newly made account. The constructor sets localised texts and
 * fills in the user name that CatRegistry holds. OK checks the trimmed user name and the password,
 * which is not trimmed, with UserExists. A match stores both through CatRegistry and closes the
 * dialog with DialogResult.OK. Otherwise a warning is shown and the dialog stays open. New account
 * opens UserDetailsForm, then closes with OK only if the service then reports a registered user.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorbeBex.CatRegistry;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;
using LorbeBex.WebServiceInterface;

namespace CatManager.LoginForm
{
    /// <summary>
    /// Asks for the user name and password when none are stored. OK checks them with the account
    /// service and stores them through CatRegistry, so that the sign-in can go on; Cancel closes
    /// without storing.
    /// </summary>
    public class LoginForm : Form
    {
        private Label userNameLabel;
        private TextBox userNameTextBox;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Button okButton;
        private Button cancelButton;
        private Button newAccountButton;

        public LoginForm()
        {
            InitializeComponent();

            // A failure here is logged and the form still opens; texts not yet replaced keep their
            // designer defaults.
            try
            {
                Text = LanguageData.Instance.GetTagFromName("LOGIN_FORM_TITLE", "Sign In");
                userNameLabel.Text = LanguageData.Instance.GetTagFromName("LOGIN_FORM_USERNAME", "User name");
                passwordLabel.Text = LanguageData.Instance.GetTagFromName("LOGIN_FORM_PASSWORD", "Password");
                okButton.Text = LanguageData.Instance.GetTagFromName("DIALOG_OK", "OK");
                cancelButton.Text = LanguageData.Instance.GetTagFromName("DIALOG_CANCEL", "Cancel");
                newAccountButton.Text = LanguageData.Instance.GetTagFromName("LOGIN_FORM_NEW_ACCOUNT", "New account...");

                // GetUsername fills this through ref; if it does not, the box stays empty.
                string userName = string.Empty;
                CatRegistry.Instance.GetUsername(ref userName);
                userNameTextBox.Text = userName;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("LoginForm", ex);
            }
        }

        /// <summary>
        /// The OK button has no DialogResult of its own, so a failed check leaves the dialog open
        /// for another try.
        /// </summary>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            try
            {
                bool found = false;
                string message = string.Empty;
                string userName = userNameTextBox.Text.Trim();
                string password = passwordTextBox.Text;

                WebServiceInterface.Instance.UserExists(userName, password, ref found, ref message, false);
                if (found)
                {
                    CatRegistry.Instance.SetUsername(userName);
                    CatRegistry.Instance.SetPassword(password);
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }

                // The service's own message is preferred; the localised fallback is used only when
                // it gives none.
                if (string.IsNullOrEmpty(message))
                {
                    message = LanguageData.Instance.GetTagFromName("LOGIN_FORM_FAILED", "The user name or password is not correct.");
                }
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                // An exception is logged and the dialog stays open, with nothing stored.
                ExceptionLog.Instance.Write("LoginForm.OnOkButtonClick", ex);
            }
        }

        /// <summary>
        /// Opens the account details dialog for a new user; it stores the new credentials itself.
        /// </summary>
        private void OnNewAccountButtonClick(object sender, EventArgs e)
        {
            try
            {
                using (UserDetailsForm.UserDetailsForm form = new UserDetailsForm.UserDetailsForm())
                {
                    form.ShowDialog(this);
                }

                // The result of the details dialog is not read; the service decides whether
                // sign-in can go on.
                if (WebServiceInterface.Instance.RegisteredUserExists())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("LoginForm.OnNewAccountButtonClick", ex);
            }
        }

        private void InitializeComponent()
        {
            this.userNameLabel = new Label();
            this.userNameTextBox = new TextBox();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.newAccountButton = new Button();
            this.SuspendLayout();

            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new Point(12, 15);
            this.userNameLabel.Text = "User name";

            this.userNameTextBox.Location = new Point(110, 12);
            this.userNameTextBox.Size = new Size(200, 20);

            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new Point(12, 45);
            this.passwordLabel.Text = "Password";

            this.passwordTextBox.Location = new Point(110, 42);
            this.passwordTextBox.Size = new Size(200, 20);
            this.passwordTextBox.UseSystemPasswordChar = true;

            this.newAccountButton.Location = new Point(12, 76);
            this.newAccountButton.Size = new Size(110, 23);
            this.newAccountButton.Text = "New account...";
            this.newAccountButton.Click += new EventHandler(this.OnNewAccountButtonClick);

            this.okButton.Location = new Point(154, 76);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.OnOkButtonClick);

            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(235, 76);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";

            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(322, 111);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.userNameTextBox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.newAccountButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sign In";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
