/*
 * Shows the program's title and version in a fixed dialog. The constructor builds the controls,
 * then replaces their texts with the assembly's title and version and with language tags. Each tag
 * lookup is given an English default.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;

namespace CatManager.AboutForm
{
    /// <summary>
    /// Tools > About: the program's title and version.
    /// </summary>
    public class AboutForm : Form
    {
        private Label titleLabel;
        private Label versionLabel;
        private Button okButton;

        public AboutForm()
        {
            InitializeComponent();

            try
            {
                Assembly assembly = typeof(AboutForm).Assembly;
                object[] titles = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // Falls back to the assembly's simple name when it carries no AssemblyTitle
                // attribute.
                string title = titles.Length > 0 ? ((AssemblyTitleAttribute)titles[0]).Title : assembly.GetName().Name;

                Text = LanguageData.Instance.GetTagFromName("ABOUT_FORM_TITLE", "About");
                titleLabel.Text = title;
                versionLabel.Text = string.Format("{0} {1}", LanguageData.Instance.GetTagFromName("ABOUT_FORM_VERSION", "Version"), assembly.GetName().Version);
                okButton.Text = LanguageData.Instance.GetTagFromName("DIALOG_OK", "OK");
            }
            catch (Exception ex)
            {
                // If any step above throws, the error is logged and the dialog keeps the English
                // texts set in InitializeComponent.
                ExceptionLog.Instance.Write("AboutForm", ex);
            }
        }

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Escape each close the dialog
        /// with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.versionLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();

            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.titleLabel.Location = new Point(16, 16);

            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new Point(16, 48);

            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(197, 80);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";

            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.ClientSize = new Size(284, 115);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
