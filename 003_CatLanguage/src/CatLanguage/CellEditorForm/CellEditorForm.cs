/*
 * A small dialog for editing one cell's text. The caller sets CellText, shows the form modally,
 * and reads CellText back when the result is OK. Both buttons close the form through their
 * DialogResult, and Escape acts as Cancel.
 */
namespace CatLanguage.CellEditorForm
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Edits the text of one cell of the language table in a multi-line box.
    /// </summary>
    public class CellEditorForm : Form
    {
        private TextBox textBox;

        public CellEditorForm()
        {
            this.textBox = new TextBox();
            this.textBox.Multiline = true;
            this.textBox.AcceptsReturn = true;
            this.textBox.ScrollBars = ScrollBars.Vertical;
            this.textBox.Location = new Point(8, 8);
            this.textBox.Size = new Size(384, 150);
            // Anchored on all four sides, so the box grows with the form while the buttons stay
            // pinned to the bottom-right corner.
            this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(236, 166);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(317, 166);
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            this.ClientSize = new Size(400, 197);
            this.Controls.Add(this.textBox);
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
            // With no accept button and AcceptsReturn set, Enter adds a line break in the box
            // instead of closing the dialog. Only a click on OK accepts.
            this.AcceptButton = null;
            this.CancelButton = cancelButton;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
        }

        public string CellText
        {
            get { return this.textBox.Text; }
            set { this.textBox.Text = value; }
        }
    }
}
