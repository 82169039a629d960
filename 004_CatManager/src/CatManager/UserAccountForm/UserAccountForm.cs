/*
 * A Windows Forms user control that shows the current user's account in a two-column table and
 * offers links to edit the account, open a log file, open a system-data web page and delete the
 * account. Open and Refresh pass a user straight to DisplayUser, and the details dialog's update
 * callback does so as well once SetEvent has been called. DisplayUser keeps the real password in a
 * field while its label shows a mask, which the password label's mouse handlers swap in and out.
 * The host is expected to call SetEvent to subscribe its update and delete handlers before either
 * event is raised. A single details dialog is created in the constructor, recreated after
 * disposal, and closed by CloseChildForms.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using CatManager.CatEvent;
using LorbeBex.Utilities;

namespace CatManager.UserAccountForm
{
    /// <summary>
    /// The layout is built in InitializeComponent: a link bar across the top and an eight-row table
    /// of caption and value labels below it, whose value texts are replaced by DisplayUser.
    /// </summary>
    public class UserAccountForm : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label userTypeValueLabel;
        private System.Windows.Forms.Label userTypeLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label emailValueLabel;
        private System.Windows.Forms.Label emailLabel;
        private System.Windows.Forms.Label passwordValueLabel;
        private System.Windows.Forms.Label userNameValueLabel;
        private System.Windows.Forms.Label companyValueLabel;
        private System.Windows.Forms.Label addressValueLabel;
        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.Label companyLabel;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.Panel linkPanel;
        private System.Windows.Forms.LinkLabel userAccountLinkLabel;
        private System.Windows.Forms.LinkLabel systemLogsLinkLabel;
        private System.Windows.Forms.LinkLabel deleteAccountLinkLabel;
        private System.Windows.Forms.TableLayoutPanel detailsTableLayoutPanel;
        private System.Windows.Forms.Label notificationLabel;
        private System.Windows.Forms.Label notificationValueLabel;
        private System.Windows.Forms.Label marketingNotificationValueLabel;
        private System.Windows.Forms.Label marketingNotificationLabel;
        private System.Windows.Forms.LinkLabel systemDataLinkLabel;

        /// <summary>
        /// Raised by UpdateUserEvent, before the display is refreshed, whenever the details dialog
        /// reports a change and SetEvent has run.
        /// </summary>
        private event UpdateUserEventHandler UserUpdated;
        /// <summary>
        /// Raised from the delete link only after the user answers Yes to the confirmation box.
        /// </summary>
        private event DeleteAccountEventHandler AccountDeleted;
        /// <summary>
        /// Set by SetEvent; UpdateUserEvent checks it so the update path does nothing until a
        /// handler has been subscribed.
        /// </summary>
        private bool isEventSet;
        /// <summary>
        /// Real password from the last DisplayUser call; it starts empty and reaches the screen
        /// only while a mouse button is held on the password label.
        /// </summary>
        private String password;
        /// <summary>
        /// Fixed eight asterisks, so the masked label gives no hint of the real password's length.
        /// </summary>
        private String passwordMask;
        /// <summary>
        /// The one edit dialog this control owns; its update callback is wired to UpdateUserEvent,
        /// so saving there flows back into this control and then to the host.
        /// </summary>
        private UserDetailsForm.UserDetailsForm userDetailsForm;

        public UserAccountForm()
        {
            InitializeComponent();
            // UserPaint, OptimizedDoubleBuffer and AllPaintingInWmPaint together make the control
            // paint through an off-screen buffer in one pass, reducing flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            isEventSet = false;

            // Created eagerly so CloseChildForms and the edit link always have an instance to work
            // with.
            userDetailsForm = new UserDetailsForm.UserDetailsForm();
            userDetailsForm.SetUpdateUserEvent(new UpdateUserEventHandler(UpdateUserEvent));

            password = String.Empty;
            passwordMask = "********";

            // Runs last so the captions set in InitializeComponent are replaced by the looked-up
            // texts; the method has an event-handler signature, hence the sender and empty
            // EventArgs.
            SetLanguages(this, new EventArgs());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components, including the tooltip that is registered in the container, are
            // released only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.userTypeValueLabel = new System.Windows.Forms.Label();
            this.userTypeLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.emailValueLabel = new System.Windows.Forms.Label();
            this.emailLabel = new System.Windows.Forms.Label();
            this.passwordValueLabel = new System.Windows.Forms.Label();
            this.userNameValueLabel = new System.Windows.Forms.Label();
            this.companyValueLabel = new System.Windows.Forms.Label();
            this.addressValueLabel = new System.Windows.Forms.Label();
            this.addressLabel = new System.Windows.Forms.Label();
            this.companyLabel = new System.Windows.Forms.Label();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.linkPanel = new System.Windows.Forms.Panel();
            this.systemDataLinkLabel = new System.Windows.Forms.LinkLabel();
            this.deleteAccountLinkLabel = new System.Windows.Forms.LinkLabel();
            this.userAccountLinkLabel = new System.Windows.Forms.LinkLabel();
            this.systemLogsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.detailsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.notificationLabel = new System.Windows.Forms.Label();
            this.notificationValueLabel = new System.Windows.Forms.Label();
            this.marketingNotificationValueLabel = new System.Windows.Forms.Label();
            this.marketingNotificationLabel = new System.Windows.Forms.Label();
            this.linkPanel.SuspendLayout();
            this.detailsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // userTypeValueLabel
            // 
            this.userTypeValueLabel.AutoSize = true;
            this.userTypeValueLabel.BackColor = System.Drawing.Color.White;
            this.userTypeValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userTypeValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userTypeValueLabel.ForeColor = System.Drawing.Color.Black;
            this.userTypeValueLabel.Location = new System.Drawing.Point(183, 233);
            this.userTypeValueLabel.Margin = new System.Windows.Forms.Padding(1);
            this.userTypeValueLabel.Name = "userTypeValueLabel";
            this.userTypeValueLabel.Size = new System.Drawing.Size(181, 30);
            this.userTypeValueLabel.TabIndex = 56;
            this.userTypeValueLabel.Text = "label44";
            this.userTypeValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userTypeLabel
            // 
            this.userTypeLabel.AutoSize = true;
            this.userTypeLabel.BackColor = System.Drawing.Color.White;
            this.userTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userTypeLabel.ForeColor = System.Drawing.Color.Black;
            this.userTypeLabel.Location = new System.Drawing.Point(1, 233);
            this.userTypeLabel.Margin = new System.Windows.Forms.Padding(1);
            this.userTypeLabel.Name = "userTypeLabel";
            this.userTypeLabel.Size = new System.Drawing.Size(180, 30);
            this.userTypeLabel.TabIndex = 55;
            this.userTypeLabel.Text = "label43";
            this.userTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.BackColor = System.Drawing.Color.White;
            this.passwordLabel.Cursor = System.Windows.Forms.Cursors.Help;
            this.passwordLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.passwordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passwordLabel.ForeColor = System.Drawing.Color.Black;
            this.passwordLabel.Location = new System.Drawing.Point(1, 33);
            this.passwordLabel.Margin = new System.Windows.Forms.Padding(1);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(180, 30);
            this.passwordLabel.TabIndex = 51;
            this.passwordLabel.Text = "Password";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.passwordLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.passwordLabel_MouseDown);
            this.passwordLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.passwordLabel_MouseUp);
            // 
            // emailValueLabel
            // 
            this.emailValueLabel.AutoSize = true;
            this.emailValueLabel.BackColor = System.Drawing.Color.White;
            this.emailValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emailValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emailValueLabel.ForeColor = System.Drawing.Color.Black;
            this.emailValueLabel.Location = new System.Drawing.Point(183, 65);
            this.emailValueLabel.Margin = new System.Windows.Forms.Padding(1);
            this.emailValueLabel.Name = "emailValueLabel";
            this.emailValueLabel.Size = new System.Drawing.Size(181, 30);
            this.emailValueLabel.TabIndex = 50;
            this.emailValueLabel.Text = "label44";
            this.emailValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // emailLabel
            // 
            this.emailLabel.AutoSize = true;
            this.emailLabel.BackColor = System.Drawing.Color.White;
            this.emailLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emailLabel.ForeColor = System.Drawing.Color.Black;
            this.emailLabel.Location = new System.Drawing.Point(1, 65);
            this.emailLabel.Margin = new System.Windows.Forms.Padding(1);
            this.emailLabel.Name = "emailLabel";
            this.emailLabel.Size = new System.Drawing.Size(180, 30);
            this.emailLabel.TabIndex = 49;
            this.emailLabel.Text = "Email";
            this.emailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // passwordValueLabel
            // 
            this.passwordValueLabel.AutoSize = true;
            this.passwordValueLabel.BackColor = System.Drawing.Color.White;
            this.passwordValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.passwordValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passwordValueLabel.ForeColor = System.Drawing.Color.Black;
            this.passwordValueLabel.Location = new System.Drawing.Point(183, 33);
            this.passwordValueLabel.Margin = new System.Windows.Forms.Padding(1);
            this.passwordValueLabel.Name = "passwordValueLabel";
            this.passwordValueLabel.Size = new System.Drawing.Size(181, 30);
            this.passwordValueLabel.TabIndex = 48;
            this.passwordValueLabel.Text = "label44";
            this.passwordValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userNameValueLabel
            // 
            this.userNameValueLabel.AutoSize = true;
            this.userNameValueLabel.BackColor = System.Drawing.Color.White;
            this.userNameValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userNameValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userNameValueLabel.ForeColor = System.Drawing.Color.Black;
            this.userNameValueLabel.Location = new System.Drawing.Point(183, 1);
            this.userNameValueLabel.Margin = new System.Windows.Forms.Padding(1);
            this.userNameValueLabel.Name = "userNameValueLabel";
            this.userNameValueLabel.Size = new System.Drawing.Size(181, 30);
            this.userNameValueLabel.TabIndex = 47;
            this.userNameValueLabel.Text = "label44";
            this.userNameValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // companyValueLabel
            // 
            this.companyValueLabel.AutoSize = true;
            this.companyValueLabel.BackColor = System.Drawing.Color.White;
            this.companyValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.companyValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.companyValueLabel.ForeColor = System.Drawing.Color.Black;
            this.companyValueLabel.Location = new System.Drawing.Point(183, 97);
            this.companyValueLabel.Margin = new System.Windows.Forms.Padding(1);
            this.companyValueLabel.Name = "companyValueLabel";
            this.companyValueLabel.Size = new System.Drawing.Size(181, 30);
            this.companyValueLabel.TabIndex = 45;
            this.companyValueLabel.Text = "label44";
            this.companyValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // addressValueLabel
            // 
            this.addressValueLabel.AutoSize = true;
            this.addressValueLabel.BackColor = System.Drawing.Color.White;
            this.addressValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addressValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addressValueLabel.ForeColor = System.Drawing.Color.Black;
            this.addressValueLabel.Location = new System.Drawing.Point(183, 129);
            this.addressValueLabel.Margin = new System.Windows.Forms.Padding(1);
            this.addressValueLabel.Name = "addressValueLabel";
            this.addressValueLabel.Size = new System.Drawing.Size(181, 102);
            this.addressValueLabel.TabIndex = 42;
            this.addressValueLabel.Text = "label44";
            this.addressValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // addressLabel
            // 
            this.addressLabel.AutoSize = true;
            this.addressLabel.BackColor = System.Drawing.Color.White;
            this.addressLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addressLabel.ForeColor = System.Drawing.Color.Black;
            this.addressLabel.Location = new System.Drawing.Point(1, 129);
            this.addressLabel.Margin = new System.Windows.Forms.Padding(1);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(180, 102);
            this.addressLabel.TabIndex = 37;
            this.addressLabel.Text = "Address";
            this.addressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // companyLabel
            // 
            this.companyLabel.AutoSize = true;
            this.companyLabel.BackColor = System.Drawing.Color.White;
            this.companyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.companyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.companyLabel.ForeColor = System.Drawing.Color.Black;
            this.companyLabel.Location = new System.Drawing.Point(1, 97);
            this.companyLabel.Margin = new System.Windows.Forms.Padding(1);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(180, 30);
            this.companyLabel.TabIndex = 36;
            this.companyLabel.Text = "Company";
            this.companyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.BackColor = System.Drawing.Color.White;
            this.userNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userNameLabel.ForeColor = System.Drawing.Color.Black;
            this.userNameLabel.Location = new System.Drawing.Point(1, 1);
            this.userNameLabel.Margin = new System.Windows.Forms.Padding(1);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(180, 30);
            this.userNameLabel.TabIndex = 39;
            this.userNameLabel.Text = "Username";
            this.userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkPanel
            // 
            this.linkPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkPanel.BackColor = System.Drawing.Color.DimGray;
            this.linkPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkPanel.Controls.Add(this.systemDataLinkLabel);
            this.linkPanel.Controls.Add(this.deleteAccountLinkLabel);
            this.linkPanel.Controls.Add(this.userAccountLinkLabel);
            this.linkPanel.Controls.Add(this.systemLogsLinkLabel);
            this.linkPanel.Location = new System.Drawing.Point(9, 10);
            this.linkPanel.Name = "linkPanel";
            this.linkPanel.Padding = new System.Windows.Forms.Padding(3);
            this.linkPanel.Size = new System.Drawing.Size(732, 28);
            this.linkPanel.TabIndex = 59;
            // 
            // systemDataLinkLabel
            // 
            this.systemDataLinkLabel.ActiveLinkColor = System.Drawing.Color.Black;
            this.systemDataLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.systemDataLinkLabel.BackColor = System.Drawing.Color.White;
            this.systemDataLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.systemDataLinkLabel.ForeColor = System.Drawing.Color.Black;
            this.systemDataLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.systemDataLinkLabel.LinkColor = System.Drawing.Color.Black;
            this.systemDataLinkLabel.Location = new System.Drawing.Point(614, 3);
            this.systemDataLinkLabel.Margin = new System.Windows.Forms.Padding(3);
            this.systemDataLinkLabel.Name = "systemDataLinkLabel";
            this.systemDataLinkLabel.Size = new System.Drawing.Size(113, 20);
            this.systemDataLinkLabel.TabIndex = 62;
            this.systemDataLinkLabel.TabStop = true;
            this.systemDataLinkLabel.Text = "system data";
            this.systemDataLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.systemDataLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ShowSystemData_LinkClicked);
            // 
            // deleteAccountLinkLabel
            // 
            this.deleteAccountLinkLabel.AutoSize = true;
            this.deleteAccountLinkLabel.Cursor = System.Windows.Forms.Cursors.Help;
            this.deleteAccountLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteAccountLinkLabel.ForeColor = System.Drawing.Color.White;
            this.deleteAccountLinkLabel.LinkColor = System.Drawing.Color.White;
            this.deleteAccountLinkLabel.Location = new System.Drawing.Point(291, 5);
            this.deleteAccountLinkLabel.Name = "deleteAccountLinkLabel";
            this.deleteAccountLinkLabel.Size = new System.Drawing.Size(96, 15);
            this.deleteAccountLinkLabel.TabIndex = 61;
            this.deleteAccountLinkLabel.TabStop = true;
            this.deleteAccountLinkLabel.Text = "Delete account";
            this.deleteAccountLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ConfirmDeleteAccount_LinkClicked);
            // 
            // userAccountLinkLabel
            // 
            this.userAccountLinkLabel.AutoSize = true;
            this.userAccountLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userAccountLinkLabel.ForeColor = System.Drawing.Color.White;
            this.userAccountLinkLabel.LinkColor = System.Drawing.Color.White;
            this.userAccountLinkLabel.Location = new System.Drawing.Point(1, 5);
            this.userAccountLinkLabel.Name = "userAccountLinkLabel";
            this.userAccountLinkLabel.Size = new System.Drawing.Size(98, 15);
            this.userAccountLinkLabel.TabIndex = 0;
            this.userAccountLinkLabel.TabStop = true;
            this.userAccountLinkLabel.Text = "User Account";
            this.userAccountLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.userAccountLinkLabel_LinkClicked);
            // 
            // systemLogsLinkLabel
            // 
            this.systemLogsLinkLabel.AutoSize = true;
            this.systemLogsLinkLabel.Cursor = System.Windows.Forms.Cursors.Help;
            this.systemLogsLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.systemLogsLinkLabel.ForeColor = System.Drawing.Color.White;
            this.systemLogsLinkLabel.LinkColor = System.Drawing.Color.White;
            this.systemLogsLinkLabel.Location = new System.Drawing.Point(124, 5);
            this.systemLogsLinkLabel.Name = "systemLogsLinkLabel";
            this.systemLogsLinkLabel.Size = new System.Drawing.Size(139, 15);
            this.systemLogsLinkLabel.TabIndex = 31;
            this.systemLogsLinkLabel.TabStop = true;
            this.systemLogsLinkLabel.Text = "System Application Logs";
            this.systemLogsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.systemLogsLinkLabel_LinkClicked);
            // 
            // detailsTableLayoutPanel
            // 
            this.detailsTableLayoutPanel.ColumnCount = 2;
            this.detailsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.detailsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.detailsTableLayoutPanel.Controls.Add(this.userTypeValueLabel, 1, 5);
            this.detailsTableLayoutPanel.Controls.Add(this.userNameLabel, 0, 0);
            this.detailsTableLayoutPanel.Controls.Add(this.userTypeLabel, 0, 5);
            this.detailsTableLayoutPanel.Controls.Add(this.userNameValueLabel, 1, 0);
            this.detailsTableLayoutPanel.Controls.Add(this.passwordLabel, 0, 1);
            this.detailsTableLayoutPanel.Controls.Add(this.companyValueLabel, 1, 3);
            this.detailsTableLayoutPanel.Controls.Add(this.emailValueLabel, 1, 2);
            this.detailsTableLayoutPanel.Controls.Add(this.addressValueLabel, 1, 4);
            this.detailsTableLayoutPanel.Controls.Add(this.passwordValueLabel, 1, 1);
            this.detailsTableLayoutPanel.Controls.Add(this.emailLabel, 0, 2);
            this.detailsTableLayoutPanel.Controls.Add(this.companyLabel, 0, 3);
            this.detailsTableLayoutPanel.Controls.Add(this.addressLabel, 0, 4);
            this.detailsTableLayoutPanel.Controls.Add(this.notificationLabel, 0, 6);
            this.detailsTableLayoutPanel.Controls.Add(this.notificationValueLabel, 1, 6);
            this.detailsTableLayoutPanel.Controls.Add(this.marketingNotificationValueLabel, 1, 7);
            this.detailsTableLayoutPanel.Controls.Add(this.marketingNotificationLabel, 0, 7);
            this.detailsTableLayoutPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.detailsTableLayoutPanel.Location = new System.Drawing.Point(9, 43);
            this.detailsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this.detailsTableLayoutPanel.Name = "detailsTableLayoutPanel";
            this.detailsTableLayoutPanel.RowCount = 8;
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.detailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.detailsTableLayoutPanel.Size = new System.Drawing.Size(365, 326);
            this.detailsTableLayoutPanel.TabIndex = 60;
            // 
            // notificationLabel
            // 
            this.notificationLabel.AutoSize = true;
            this.notificationLabel.BackColor = System.Drawing.Color.White;
            this.notificationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notificationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.notificationLabel.ForeColor = System.Drawing.Color.Black;
            this.notificationLabel.Location = new System.Drawing.Point(1, 265);
            this.notificationLabel.Margin = new System.Windows.Forms.Padding(1);
            this.notificationLabel.Name = "notificationLabel";
            this.notificationLabel.Size = new System.Drawing.Size(180, 30);
            this.notificationLabel.TabIndex = 57;
            this.notificationLabel.Text = "Notification";
            this.notificationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // notificationValueLabel
            // 
            this.notificationValueLabel.AutoSize = true;
            this.notificationValueLabel.BackColor = System.Drawing.Color.White;
            this.notificationValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notificationValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.notificationValueLabel.ForeColor = System.Drawing.Color.Black;
            this.notificationValueLabel.Location = new System.Drawing.Point(183, 265);
            this.notificationValueLabel.Margin = new System.Windows.Forms.Padding(1);
            this.notificationValueLabel.Name = "notificationValueLabel";
            this.notificationValueLabel.Size = new System.Drawing.Size(181, 30);
            this.notificationValueLabel.TabIndex = 59;
            this.notificationValueLabel.Text = "label44";
            this.notificationValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // marketingNotificationValueLabel
            // 
            this.marketingNotificationValueLabel.AutoSize = true;
            this.marketingNotificationValueLabel.BackColor = System.Drawing.Color.White;
            this.marketingNotificationValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.marketingNotificationValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.marketingNotificationValueLabel.ForeColor = System.Drawing.Color.Black;
            this.marketingNotificationValueLabel.Location = new System.Drawing.Point(183, 297);
            this.marketingNotificationValueLabel.Margin = new System.Windows.Forms.Padding(1);
            this.marketingNotificationValueLabel.Name = "marketingNotificationValueLabel";
            this.marketingNotificationValueLabel.Size = new System.Drawing.Size(181, 30);
            this.marketingNotificationValueLabel.TabIndex = 60;
            this.marketingNotificationValueLabel.Text = "label44";
            this.marketingNotificationValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // marketingNotificationLabel
            // 
            this.marketingNotificationLabel.AutoSize = true;
            this.marketingNotificationLabel.BackColor = System.Drawing.Color.White;
            this.marketingNotificationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.marketingNotificationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.marketingNotificationLabel.ForeColor = System.Drawing.Color.Black;
            this.marketingNotificationLabel.Location = new System.Drawing.Point(1, 297);
            this.marketingNotificationLabel.Margin = new System.Windows.Forms.Padding(1);
            this.marketingNotificationLabel.Name = "marketingNotificationLabel";
            this.marketingNotificationLabel.Size = new System.Drawing.Size(180, 30);
            this.marketingNotificationLabel.TabIndex = 58;
            this.marketingNotificationLabel.Text = "Marketing Notification";
            this.marketingNotificationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserAccountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.Controls.Add(this.detailsTableLayoutPanel);
            this.Controls.Add(this.linkPanel);
            this.DoubleBuffered = true;
            this.Name = "UserAccountForm";
            this.Size = new System.Drawing.Size(750, 560);
            this.Tag = "M_UserAccountForm";
            this.Load += new System.EventHandler(this.UserAccountForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserAccountForm_KeyDown);
            this.MouseEnter += new System.EventHandler(this.UserAccountForm_MouseEnter);
            this.linkPanel.ResumeLayout(false);
            this.linkPanel.PerformLayout();
            this.detailsTableLayoutPanel.ResumeLayout(false);
            this.detailsTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Left empty; all setup happens in the constructor, and the data is loaded when the host
        /// calls Open.
        /// </summary>
        private void UserAccountForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each caption and tooltip is fetched by tag, with the English text passed as the second
        /// argument. An exception stops the remaining assignments and is only logged, so later
        /// labels keep whatever text they had.
        /// </summary>
        public void SetLanguages(object sender, EventArgs e)
        {
            try
            {
                userAccountLinkLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_01", "User Account");
                userNameLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_02", "Username");
                passwordLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_Password", "Password");
                emailLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_03", "Email");
                companyLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_04", "Company");
                addressLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_05", "Address");
                userTypeLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_06", "User type");
                notificationLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_07", "Notification");
                marketingNotificationLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_08", "Marketing Notification");
                systemLogsLinkLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_09", "System Application Logs");
                deleteAccountLinkLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_10", "Delete account");
                systemDataLinkLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_32", "system data");

                // Tooltips
                toolTip.SetToolTip(userAccountLinkLabel, LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_12", "Show user account details, including password and email."
                    + System.Environment.NewLine + "Edit user details."));

                toolTip.SetToolTip(systemLogsLinkLabel, LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_13", "Show details of the most recent system activity."
                    + System.Environment.NewLine + "This will open the Application System Log which will show the chronological system and user events including errors, warnings and informative messages."
                    + System.Environment.NewLine + "These logs are only available if your user role is set to Administrator or Manager."));

                toolTip.SetToolTip(passwordLabel, LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_14", "Show current user password."
                    + System.Environment.NewLine + "Move the cursor away from this label to re-obscure the password."));

                toolTip.SetToolTip(deleteAccountLinkLabel, LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_15", "Permanently delete this user account."
                    + System.Environment.NewLine + "You will need to create a new user account to log back in again."));

                toolTip.SetToolTip(systemDataLinkLabel, LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_33", "Show details of your system. This is useful for other users to know when asking for support."));
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in SetLanguages.", ex);
            }
        }

        /// <summary>
        /// Builds a fresh user from the registry and then from its user record, in that order.
        /// </summary>
        public void Open()
        {
            try
            {
                // Populate User
                LorbeBex.CommonData.User tempUser = new LorbeBex.CommonData.User();

                bool processed = tempUser.ReadFromRegistry();
                // The result of the registry read is overwritten here and neither result decides
                // anything, so DisplayUser shows whatever the object holds after both calls.
                processed = tempUser.GetUserRecord();

                DisplayUser(tempUser);
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in Open.", ex);
            }
        }

        /// <summary>
        /// Shows a user supplied by the caller without touching the registry or the user record;
        /// being an overload, it does not replace the parameterless Control.Refresh.
        /// </summary>
        public void Refresh(LorbeBex.CommonData.User user)
        {
            try
            {
                DisplayUser(user);
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in Refresh.", ex);
            }
        }

        /// <summary>
        /// Fills every value label from the given user; a null user throws on the first line and is
        /// logged, leaving the previous display in place.
        /// </summary>
        private void DisplayUser(LorbeBex.CommonData.User user)
        {
            try
            {
                userNameValueLabel.Text = user.UserName;

                // The field is updated and the label is re-masked together, so redisplaying a user
                // always hides the password again.
                password = user.Password;
                passwordValueLabel.Text = passwordMask;
                emailValueLabel.Text = user.SmtpMailServer;
                companyValueLabel.Text = user.Company;
                // Five parts joined by four line breaks always give five lines; for example an
                // empty AddressLine2 leaves a blank second line, and a null part is concatenated
                // as empty. The 104-pixel table row gives room for them.
                addressValueLabel.Text = user.AddressLine1 + System.Environment.NewLine + user.AddressLine2 + System.Environment.NewLine + user.County + System.Environment.NewLine + user.Country + System.Environment.NewLine + user.PostCode;

                // The comparisons ignore case, so "Y" and "y" both match here. The advanced level is
                // Common.BOOLSTR[1], as CatForm reads it. A null value falls through to the last
                // branch.
                if (String.Compare(user.Advanced, "Y", true) == 0)
                {
                    userTypeValueLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_16", "Developer user");
                }
                else if (String.Compare(user.Advanced, LorbeBex.Common.BOOLSTR[1], true) == 0)
                {
                    userTypeValueLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_17", "Advanced user");
                }
                else
                {
                    userTypeValueLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_18", "User");
                }

                // The user details dialog stores "True" or "False" and reads "true" in any case as
                // ticked; any other value, including null or empty, is shown as "N".
                if (String.Compare(user.Notification, "true", true) == 0)
                {
                    notificationValueLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_19", "Y");
                }
                else
                {
                    notificationValueLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_20", "N");
                }

                if (String.Compare(user.MarketingNotification, "true", true) == 0)
                {
                    marketingNotificationValueLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_21", "Y");
                }
                else
                {
                    marketingNotificationValueLabel.Text = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_22", "N");
                }
            }
            catch (Exception ex)
            {
                // An exception part way through leaves the labels already set showing the new user
                // and the rest showing the old one.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in DisplayUser.", ex);
            }
        }

        /// <summary>
        /// Does nothing; the edit dialog is closed through CloseChildForms instead.
        /// </summary>
        public void Close()
        {

        }

        /// <summary>
        /// Handlers are added with +=, so calling this twice subscribes each handler twice and each
        /// event then calls it twice. The flag is set before subscribing.
        /// </summary>
        public void SetEvent(UpdateUserEventHandler updateUserEvent, DeleteAccountEventHandler deleteAccountEvent)
        {
            try
            {
                isEventSet = true;
                UserUpdated += new UpdateUserEventHandler(updateUserEvent);
                AccountDeleted += new DeleteAccountEventHandler(deleteAccountEvent);
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in SetEvent.", ex);
            }
        }

        /// <summary>
        /// The host's handler runs first and DisplayUser second; if the host's handler throws, the
        /// display is not refreshed and the exception is only logged.
        /// </summary>
        public void UpdateUserEvent(Object source, UserEventArgs e)
        {
            try
            {
                if (isEventSet)
                {
                    UserUpdated(source, e);

                    DisplayUser(e.mUser);
                }
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in UpdateUserEvent.", ex);
            }
        }

        private void UserAccountForm_MouseEnter(object sender, EventArgs e)
        {
            // Taking focus whenever the mouse enters lets the KeyDown handler below receive the
            // help shortcuts without the user clicking first; the returned flag is not used.
            bool processed = this.Focus();
        }

        /// <summary>
        /// Only Ctrl+F2 and Ctrl+F3 are handled, both using the control's Tag as the help key;
        /// other keys are left unhandled for other controls.
        /// </summary>
        private void UserAccountForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control)
                {
                    if (e.KeyCode == Keys.F2)
                    {
                        // Tag is set to "M_UserAccountForm" in InitializeComponent and is passed
                        // to the help launcher as the context.
                        LorbeBex.Utilities.Utilities.LaunchHelp(this.Tag.ToString());
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                        // Shows the raw tag text, so the user can see which help context this
                        // control uses.
                        DialogResult msg = MessageBox.Show(this.Tag.ToString(), "Context sensitive help", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in UserAccountForm_KeyDown.", ex);
            }
        }

        /// <summary>
        /// Opens the details dialog modally unless the calibration session switch is on, in which
        /// case a warning is shown and nothing opens.
        /// </summary>
        private void userAccountLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (App.CalibrationSession.Instance.SwitchState == App.CalibrationSession.OnOff.On)
                {
                    String message = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_23", "Users are not permitted to use this dialog when Password Migration is enabled."
                        + System.Environment.NewLine + "Turn off Password Migration before attempting to edit user details.");
                    String title = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGEDATA", "T_Warning");
                    DialogResult msg = MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A disposed form cannot be shown again, so a new dialog is built and given the
                // same update callback before it is displayed.
                if (userDetailsForm.IsDisposed)
                {
                    userDetailsForm = new UserDetailsForm.UserDetailsForm();
                    userDetailsForm.SetUpdateUserEvent(new UpdateUserEventHandler(UpdateUserEvent));
                }

                // Display
                DialogResult result = userDetailsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in userAccountLinkLabel_LinkClicked.", ex);
            }
        }

        /// <summary>
        /// Opens the log file for the current language from the configured data folder by handing
        /// its path to Process.Start.
        /// </summary>
        private void systemLogsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                String dataFolder = String.Empty;
                bool processed = LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref dataFolder);
                // For example, a data folder of C:\Data with current language "en" gives
                // C:\Data\CommonOleDbLog_en.log.
                String filename = dataFolder + "\\CommonOleDbLog_" + LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage + ".log";

                Process logProcess = new Process();
                logProcess.StartInfo.FileName = filename;
                processed = logProcess.Start();
            }
            catch (Exception ex)
            {
                // A missing file or a failed start ends here: the exception is logged, and an
                // error line and a divider are posted to the system message area.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in systemLogsLinkLabel_LinkClicked.", ex);

                String t1 = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_24", "Error in opening the system activity file.");
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(t1, CatManager.SystemMessageData.SytemMessageData.Message.Error);
                CatManager.SystemMessageData.SytemMessageData.Instance.Divider(CatManager.SystemMessageData.SytemMessageData.Message.Error);
            }
        }

        /// <summary>
        /// Reveals the stored password while the mouse button is held down on the password label.
        /// </summary>
        private void passwordLabel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                passwordValueLabel.Text = password;
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in passwordLabel_MouseDown.", ex);
            }
        }

        /// <summary>
        /// Restores the mask when the button is released, so the password stays visible only
        /// between the press and the release.
        /// </summary>
        private void passwordLabel_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                passwordValueLabel.Text = passwordMask;
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in passwordLabel_MouseUp.", ex);
            }
        }

        /// <summary>
        /// Asks the web service for the "Echo" system record and opens the returned text as a web
        /// address. A -1 return, a value that is not an absolute URI, or any exception all produce
        /// the same error message and divider.
        /// </summary>
        private void ShowSystemData_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string retval = String.Empty;
                string retMsg = String.Empty;
                if (LorbeBex.WebServiceInterface.WebServiceInterface.Instance.GetSystemRecord("Echo", ref retval, ref retMsg) == -1)
                {
                    string msg = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_28", "Error in opening thhe system files dialog.");
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(msg, CatManager.SystemMessageData.SytemMessageData.Message.Error);
                    CatManager.SystemMessageData.SytemMessageData.Instance.Divider(CatManager.SystemMessageData.SytemMessageData.Message.Error);
                    return;
                }

                Uri systemDataUri;
                if (!Uri.TryCreate(retval, UriKind.Absolute, out systemDataUri)
                    || (systemDataUri.Scheme != Uri.UriSchemeHttp && systemDataUri.Scheme != Uri.UriSchemeHttps))
                {
                    string msg = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_28", "Error in opening thhe system files dialog.");
                    CatManager.SystemMessageData.SytemMessageData.Instance.Text(msg, CatManager.SystemMessageData.SytemMessageData.Message.Error);
                    CatManager.SystemMessageData.SytemMessageData.Instance.Divider(CatManager.SystemMessageData.SytemMessageData.Message.Error);
                    return;
                }

                Process p = new Process();
                // AbsoluteUri passes the parsed, normalised form of the address rather than the
                // raw returned string.
                p.StartInfo.FileName = systemDataUri.AbsoluteUri;
                p.Start();
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in ShowSystemData_LinkClicked.", ex);
                String msg = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_28", "Error in opening thhe system files dialog.");
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(msg, CatManager.SystemMessageData.SytemMessageData.Message.Error);
                CatManager.SystemMessageData.SytemMessageData.Instance.Divider(CatManager.SystemMessageData.SytemMessageData.Message.Error);
            }
        }

        /// <summary>
        /// Answering No does nothing; Yes raises AccountDeleted with this control as sender, which
        /// relies on SetEvent having subscribed a handler.
        /// </summary>
        private void ConfirmDeleteAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                String message = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("T_UserAccountForm_29", "You are about to permanently delete this user account."
                    + System.Environment.NewLine + "Are you sure you want to do this?");

                String title = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("SYSTEMMESSAGEDATA", "T_Warning");
                if (MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    AccountDeleted(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in ConfirmDeleteAccount_LinkClicked.", ex);
            }
        }

        /// <summary>
        /// Closes the edit dialog and only logs a failure, so the host can call this while shutting
        /// down without it throwing.
        /// </summary>
        public void CloseChildForms()
        {
            try
            {
                userDetailsForm.Close();
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("UserAccountForm: Exception in CloseChildForms.", ex);
            }
        }
    }
}
