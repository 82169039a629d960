using System;
using System.Drawing;
using System.Windows.Forms;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;
using CatManager.CatEvent;

namespace CatManager.FilterForm
{
    /// <summary>
    /// Asks for the text that filters a list. OK hands the text to the handler given by
    /// Initialise (empty text clears the filter); Cancel closes without calling it.
    /// </summary>
    public class FilterForm : Form
    {
        private TextBox filterTextBox;
        private Label filterLabel;
        private Button okButton;
        private Button cancelButton;
        private FilterEventHandler filterEvent;

        public FilterForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the current filter and replaces the handler called on OK.
        /// </summary>
        public void Initialise(string currentFilter, FilterEventHandler handler)
        {
            filterEvent = handler;
            filterTextBox.Text = currentFilter ?? string.Empty;
            // The dialog opens with the text box focused and its text selected, so typing replaces it.
            filterTextBox.SelectAll();
            ActiveControl = filterTextBox;

            try
            {
                Text = LanguageData.Instance.GetTagFromName("FILTER_FORM_TITLE", "Filter");
                filterLabel.Text = LanguageData.Instance.GetTagFromName("FILTER_FORM_TEXT", "Show only the entries containing:");
                okButton.Text = LanguageData.Instance.GetTagFromName("DIALOG_OK", "OK");
                cancelButton.Text = LanguageData.Instance.GetTagFromName("DIALOG_CANCEL", "Cancel");
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("FilterForm.Initialise", ex);
            }
        }

        private void OnOkButtonClick(object sender, EventArgs e)
        {
            FilterEventHandler handler = filterEvent;
            if (handler != null)
            {
                handler(this, new FilterEventArgs(filterTextBox.Text.Trim()));
            }
            // A dialog shown with ShowDialog is hidden, not disposed, on close, so it can be
            // shown again.
            Close();
        }

        private void InitializeComponent()
        {
            this.filterLabel = new Label();
            this.filterTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.filterLabel.AutoSize = true;
            this.filterLabel.Location = new Point(12, 12);
            this.filterLabel.Text = "Show only the entries containing:";

            this.filterTextBox.Location = new Point(12, 34);
            this.filterTextBox.Size = new Size(300, 20);

            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(156, 66);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.OnOkButtonClick);

            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(237, 66);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";

            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(324, 101);
            this.Controls.Add(this.filterLabel);
            this.Controls.Add(this.filterTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Filter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
