namespace CatLanguage.PleaseWaitForm
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Modal wait box shown while a worker of the language form runs; one instance is shown
    /// again for every job. A worker that finishes before the box is visible asks to close it
    /// too early: that request is kept and carried out once the box is shown.
    /// </summary>
    public class PleaseWaitForm : Form
    {
        private bool mbShown;
        private bool mbCloseRequested;

        public PleaseWaitForm()
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = "Please wait...";
            this.Controls.Add(label);
            this.ClientSize = new Size(240, 70);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = string.Empty;
        }

        public new void Close()
        {
            if (this.mbShown)
            {
                base.Close();
            }
            else
            {
                this.mbCloseRequested = true;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            this.mbShown = this.Visible;
            if (this.Visible && this.mbCloseRequested)
            {
                this.mbCloseRequested = false;
                this.BeginInvoke((MethodInvoker)delegate { base.Close(); });
            }
        }
    }
}
