using System;
using LorbeBex.ExceptionLog;

namespace CatManager.ConnectUsbForm
{
    public class ConnectUsbForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblConnectUsb;

        public ConnectUsbForm()
        {
            InitializeComponent();
        }

        private void ConnectUsbFrm_Load(object sender, EventArgs e)
        {
            try
            {
                ConnectUsbForm_Load(this, new EventArgs());
            }
            catch (Exception Ex)
            {
                ExceptionLog.Instance.Write("Called from : ConnectUsbFrm_Load(object sender, EventArgs e).", Ex);
            }
        }

        private void ConnectUsbForm_Load(object sender, EventArgs e)
        {
            try
            {
                Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("ConnectUsb", "Connect");
                lblConnectUsb.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("ConnectUsb_Connect", "Connect USB");
            }
            catch(Exception Ex)
            {
                ExceptionLog.Instance.Write("Called from : ConnectUsbForm_Load(object sender, EventArgs e).", Ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConnectUsb = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblConnectUsb
            // 
            this.lblConnectUsb.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblConnectUsb.AutoSize = true;
            this.lblConnectUsb.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblConnectUsb.ForeColor = System.Drawing.Color.Black;
            this.lblConnectUsb.Location = new System.Drawing.Point(96, 15);
            this.lblConnectUsb.Name = "lblConnectUsb";
            this.lblConnectUsb.Size = new System.Drawing.Size(102, 15);
            this.lblConnectUsb.TabIndex = 1;
            this.lblConnectUsb.Text = "Connect USB";
            // 
            // ConnectUsbForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(307, 46);
            this.Controls.Add(this.lblConnectUsb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectUsbForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConnectUsb";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ConnectUsbFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
