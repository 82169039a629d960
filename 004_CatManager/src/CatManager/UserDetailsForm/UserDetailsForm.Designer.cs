using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using LorbeBex;
using CommonData = LorbeBex.CommonData;
using ExceptionLog = LorbeBex.ExceptionLog;
using LanguageData = LorbeBex.LanguageData;
using DataValidation = LorbeBex.DataValidation;
using WebServices = LorbeBex.WebServiceInterface;



namespace CatManager.UserDetailsForm
{
    public partial class UserDetailsForm : Form
    {

       /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      public UserDetailsForm()
      {
         try
         {
            InitializeComponent();

            mszCurrentUsername        = String.Empty;
            mszCurrentPassword        = String.Empty;
            mszAccess                 = "User";
            mszEcertCount             = "0";
            mszAdvanced               = "False";
            mszNotification           = "true";
            mszMarketingNotification  = "true";
            bUpdateUserEvent          = false;
            mbNewUser                 = true;

            // hide the passwords
            textBoxPassword.UseSystemPasswordChar = true;
            textBoxVerifyPassword.UseSystemPasswordChar = true;
         }
         catch (Exception ex)
         {
            ExceptionLog.ExceptionLog.Instance.Write("Error while creating the user details form", ex);
         }
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(UserDetailsForm));
         this.richTextBoxCompany = new System.Windows.Forms.RichTextBox();
         this.richTextBoxAddressLine1 = new System.Windows.Forms.RichTextBox();
         this.richTextBoxPostCode = new System.Windows.Forms.RichTextBox();
         this.richTextBoxCounty = new System.Windows.Forms.RichTextBox();
         this.richTextBoxCountry = new System.Windows.Forms.RichTextBox();
         this.buttonOK = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.richTextBoxAddressLine2 = new System.Windows.Forms.RichTextBox();
         this.textBoxPassword = new System.Windows.Forms.TextBox();
         this.textBoxVerifyPassword = new System.Windows.Forms.TextBox();
         this.richTextBoxUserName = new System.Windows.Forms.RichTextBox();
         this.labelNotification = new System.Windows.Forms.Label();
         this.labelMarketingNotification = new System.Windows.Forms.Label();
         this.labelCountry = new System.Windows.Forms.Label();
         this.labelCounty = new System.Windows.Forms.Label();
         this.labelPostCode = new System.Windows.Forms.Label();
         this.labelAddress2 = new System.Windows.Forms.Label();
         this.labelAddress1 = new System.Windows.Forms.Label();
         this.labelCompany = new System.Windows.Forms.Label();
         this.tableLayoutPanelUserDetails = new System.Windows.Forms.TableLayoutPanel();
         this.labelPassword = new System.Windows.Forms.Label();
         this.labelDisplayName = new System.Windows.Forms.Label();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.linkLabelHelp = new System.Windows.Forms.LinkLabel();
         this.checkBoxMarketingNotification = new System.Windows.Forms.CheckBox();
         this.checkBoxNotification = new System.Windows.Forms.CheckBox();
         this.tableLayoutPanelUserDetails.SuspendLayout();
         this.SuspendLayout();
         // 
         // richTextBoxCompany
         // 
         this.richTextBoxCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.richTextBoxCompany.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.richTextBoxCompany.Location = new System.Drawing.Point(216, 95);
         this.richTextBoxCompany.Margin = new System.Windows.Forms.Padding(1);
         this.richTextBoxCompany.MaxLength = 30;
         this.richTextBoxCompany.Multiline = false;
         this.richTextBoxCompany.Name = "richTextBoxCompany";
         this.richTextBoxCompany.Size = new System.Drawing.Size(319, 24);
         this.richTextBoxCompany.TabIndex = 6;
         this.richTextBoxCompany.Text = "";
         this.richTextBoxCompany.KeyPress += new KeyPressEventHandler(richTextBoxCompany_KeyPress);
         // 
         // richTextBoxAddressLine1
         // 
         this.richTextBoxAddressLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.richTextBoxAddressLine1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.richTextBoxAddressLine1.Location = new System.Drawing.Point(216, 126);
         this.richTextBoxAddressLine1.Margin = new System.Windows.Forms.Padding(1);
         this.richTextBoxAddressLine1.MaxLength = 30;
         this.richTextBoxAddressLine1.Name = "richTextBoxAddressLine1";
         this.richTextBoxAddressLine1.Size = new System.Drawing.Size(319, 24);
         this.richTextBoxAddressLine1.TabIndex = 7;
         this.richTextBoxAddressLine1.Text = "";
         this.richTextBoxAddressLine1.KeyPress += new KeyPressEventHandler(richTextBoxAddressLine1_KeyPress);
         // 
         // richTextBoxPostCode
         // 
         this.richTextBoxPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.richTextBoxPostCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.richTextBoxPostCode.Location = new System.Drawing.Point(216, 188);
         this.richTextBoxPostCode.Margin = new System.Windows.Forms.Padding(1);
         this.richTextBoxPostCode.MaxLength = 30;
         this.richTextBoxPostCode.Multiline = false;
         this.richTextBoxPostCode.Name = "richTextBoxPostCode";
         this.richTextBoxPostCode.Size = new System.Drawing.Size(319, 24);
         this.richTextBoxPostCode.TabIndex = 9;
         this.richTextBoxPostCode.Text = "";
         this.richTextBoxPostCode.KeyPress += new KeyPressEventHandler(richTextBoxPostCode_KeyPress);
         // 
         // richTextBoxCounty
         // 
         this.richTextBoxCounty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.richTextBoxCounty.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.richTextBoxCounty.Location = new System.Drawing.Point(216, 219);
         this.richTextBoxCounty.Margin = new System.Windows.Forms.Padding(1);
         this.richTextBoxCounty.MaxLength = 30;
         this.richTextBoxCounty.Multiline = false;
         this.richTextBoxCounty.Name = "richTextBoxCounty";
         this.richTextBoxCounty.Size = new System.Drawing.Size(319, 24);
         this.richTextBoxCounty.TabIndex = 10;
         this.richTextBoxCounty.Text = "";
         this.richTextBoxCounty.KeyPress += new KeyPressEventHandler(richTextBoxCounty_KeyPress);
         // 
         // richTextBoxCountry
         // 
         this.richTextBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.richTextBoxCountry.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.richTextBoxCountry.Location = new System.Drawing.Point(216, 250);
         this.richTextBoxCountry.Margin = new System.Windows.Forms.Padding(1);
         this.richTextBoxCountry.MaxLength = 30;
         this.richTextBoxCountry.Multiline = false;
         this.richTextBoxCountry.Name = "richTextBoxCountry";
         this.richTextBoxCountry.Size = new System.Drawing.Size(319, 24);
         this.richTextBoxCountry.TabIndex = 11;
         this.richTextBoxCountry.Text = "";
         this.richTextBoxCountry.KeyPress += new KeyPressEventHandler(richTextBoxCountry_KeyPress);
         // 
         // buttonOK
         // 
         this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonOK.AutoSize = true;
         this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonOK.Location = new System.Drawing.Point(453, 471);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Size = new System.Drawing.Size(96, 23);
         this.buttonOK.TabIndex = 16;
         this.buttonOK.Text = "Cancel";
         this.buttonOK.UseVisualStyleBackColor = true;
         this.buttonOK.Click += new System.EventHandler(this.buttonOK_OnClick);
         // 
         // buttonCancel
         // 
         this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonCancel.AutoSize = true;
         this.buttonCancel.Location = new System.Drawing.Point(345, 471);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(96, 23);
         this.buttonCancel.TabIndex = 15;
         this.buttonCancel.Text = "Save";
         this.buttonCancel.UseVisualStyleBackColor = true;
         this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_OnClick);
         // 
         // richTextBoxAddressLine2
         // 
         this.richTextBoxAddressLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.richTextBoxAddressLine2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.richTextBoxAddressLine2.Location = new System.Drawing.Point(216, 157);
         this.richTextBoxAddressLine2.Margin = new System.Windows.Forms.Padding(1);
         this.richTextBoxAddressLine2.MaxLength = 30;
         this.richTextBoxAddressLine2.Name = "richTextBoxAddressLine2";
         this.richTextBoxAddressLine2.Size = new System.Drawing.Size(319, 24);
         this.richTextBoxAddressLine2.TabIndex = 8;
         this.richTextBoxAddressLine2.Text = "";
         this.richTextBoxAddressLine2.KeyPress += new KeyPressEventHandler(richTextBoxAddressLine2_KeyPress);
         // 
         // textBoxPassword
         // 
         this.textBoxPassword.AcceptsReturn = true;
         this.textBoxPassword.Font = new System.Drawing.Font("Arial", 9.75F);
         this.textBoxPassword.Location = new System.Drawing.Point(216, 33);
         this.textBoxPassword.Margin = new System.Windows.Forms.Padding(1);
         this.textBoxPassword.MaxLength = 30;
         this.textBoxPassword.Name = "textBoxPassword";
         this.textBoxPassword.Size = new System.Drawing.Size(319, 22);
         this.textBoxPassword.TabIndex = 2;
         this.textBoxPassword.UseSystemPasswordChar = true;
         this.textBoxPassword.KeyPress += new KeyPressEventHandler(textBoxUserName_KeyPress);
         // 
         // textBoxVerifyPassword
         // 
         this.textBoxVerifyPassword.AcceptsReturn = true;
         this.textBoxVerifyPassword.Font = new System.Drawing.Font("Arial", 9.75F);
         this.textBoxVerifyPassword.Location = new System.Drawing.Point(216, 64);
         this.textBoxVerifyPassword.Margin = new System.Windows.Forms.Padding(1);
         this.textBoxVerifyPassword.MaxLength = 30;
         this.textBoxVerifyPassword.Name = "textBoxVerifyPassword";
         this.textBoxVerifyPassword.Size = new System.Drawing.Size(319, 22);
         this.textBoxVerifyPassword.TabIndex = 4;
         this.textBoxVerifyPassword.UseSystemPasswordChar = true;
         this.textBoxVerifyPassword.KeyPress += new KeyPressEventHandler(textBoxVerifyPassword_KeyPress);
         // 
         // richTextBoxUserName
         // 
         this.richTextBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.richTextBoxUserName.Font = new System.Drawing.Font("Arial", 9.75F);
         this.richTextBoxUserName.Location = new System.Drawing.Point(216, 2);
         this.richTextBoxUserName.Margin = new System.Windows.Forms.Padding(1);
         this.richTextBoxUserName.MaxLength = 45;
         this.richTextBoxUserName.Multiline = false;
         this.richTextBoxUserName.Name = "richTextBoxUserName";
         this.richTextBoxUserName.Size = new System.Drawing.Size(319, 24);
         this.richTextBoxUserName.TabIndex = 1;
         this.richTextBoxUserName.Text = "";
         // 
         // labelNotification
         // 
         this.labelNotification.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelNotification.AutoSize = true;
         this.labelNotification.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelNotification.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelNotification.ForeColor = System.Drawing.Color.White;
         this.labelNotification.Location = new System.Drawing.Point(4, 252);
         this.labelNotification.Margin = new System.Windows.Forms.Padding(3);
         this.labelNotification.Name = "labelNotification";
         this.labelNotification.Size = new System.Drawing.Size(207, 24);
         this.labelNotification.TabIndex = 0;
         this.labelNotification.Text = "Notification";
         this.labelNotification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // labelMarketingNotification
         // 
         this.labelMarketingNotification.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelMarketingNotification.AutoSize = true;
         this.labelMarketingNotification.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelMarketingNotification.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelMarketingNotification.ForeColor = System.Drawing.Color.White;
         this.labelMarketingNotification.Location = new System.Drawing.Point(4, 221);
         this.labelMarketingNotification.Margin = new System.Windows.Forms.Padding(3);
         this.labelMarketingNotification.Name = "labelMarketingNotification";
         this.labelMarketingNotification.Size = new System.Drawing.Size(207, 24);
         this.labelMarketingNotification.TabIndex = 0;
         this.labelMarketingNotification.Text = "Marketing Notification";
         this.labelMarketingNotification.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // labelCountry
         // 
         this.labelCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelCountry.AutoSize = true;
         this.labelCountry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelCountry.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelCountry.ForeColor = System.Drawing.Color.White;
         this.labelCountry.Location = new System.Drawing.Point(4, 190);
         this.labelCountry.Margin = new System.Windows.Forms.Padding(3);
         this.labelCountry.Name = "labelCountry";
         this.labelCountry.Size = new System.Drawing.Size(207, 24);
         this.labelCountry.TabIndex = 0;
         this.labelCountry.Text = "Country";
         this.labelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // labelCounty
         // 
         this.labelCounty.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelCounty.AutoSize = true;
         this.labelCounty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelCounty.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelCounty.ForeColor = System.Drawing.Color.White;
         this.labelCounty.Location = new System.Drawing.Point(4, 128);
         this.labelCounty.Margin = new System.Windows.Forms.Padding(3);
         this.labelCounty.Name = "labelCounty";
         this.labelCounty.Size = new System.Drawing.Size(207, 24);
         this.labelCounty.TabIndex = 0;
         this.labelCounty.Text = "County";
         this.labelCounty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // labelPostCode
         // 
         this.labelPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelPostCode.AutoSize = true;
         this.labelPostCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelPostCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelPostCode.ForeColor = System.Drawing.Color.White;
         this.labelPostCode.Location = new System.Drawing.Point(4, 97);
         this.labelPostCode.Margin = new System.Windows.Forms.Padding(3);
         this.labelPostCode.Name = "labelPostCode";
         this.labelPostCode.Size = new System.Drawing.Size(207, 24);
         this.labelPostCode.TabIndex = 0;
         this.labelPostCode.Text = "PostCode";
         this.labelPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // labelAddress2
         // 
         this.labelAddress2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelAddress2.AutoSize = true;
         this.labelAddress2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelAddress2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelAddress2.ForeColor = System.Drawing.Color.White;
         this.labelAddress2.Location = new System.Drawing.Point(4, 66);
         this.labelAddress2.Margin = new System.Windows.Forms.Padding(3);
         this.labelAddress2.Name = "labelAddress2";
         this.labelAddress2.Size = new System.Drawing.Size(207, 24);
         this.labelAddress2.TabIndex = 0;
         this.labelAddress2.Text = "Address Line 2";
         this.labelAddress2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // labelAddress1
         // 
         this.labelAddress1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelAddress1.AutoSize = true;
         this.labelAddress1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelAddress1.Cursor = System.Windows.Forms.Cursors.Help;
         this.labelAddress1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelAddress1.ForeColor = System.Drawing.Color.White;
         this.labelAddress1.Location = new System.Drawing.Point(4, 35);
         this.labelAddress1.Margin = new System.Windows.Forms.Padding(3);
         this.labelAddress1.Name = "labelAddress1";
         this.labelAddress1.Size = new System.Drawing.Size(207, 24);
         this.labelAddress1.TabIndex = 0;
         this.labelAddress1.Text = "Address Line 1";
         this.labelAddress1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.labelAddress1.MouseDown += new MouseEventHandler(labelAddress1_OnMouseDown);
         this.labelAddress1.MouseUp += new MouseEventHandler(labelAddress1_OnMouseUp);
         // 
         // labelCompany
         // 
         this.labelCompany.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelCompany.AutoSize = true;
         this.labelCompany.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelCompany.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelCompany.ForeColor = System.Drawing.Color.White;
         this.labelCompany.Location = new System.Drawing.Point(4, 4);
         this.labelCompany.Margin = new System.Windows.Forms.Padding(3);
         this.labelCompany.Name = "labelCompany";
         this.labelCompany.Size = new System.Drawing.Size(207, 24);
         this.labelCompany.TabIndex = 0;
         this.labelCompany.Text = "Company";
         this.labelCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // tableLayoutPanelUserDetails
         // 
         this.tableLayoutPanelUserDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.tableLayoutPanelUserDetails.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
         this.tableLayoutPanelUserDetails.ColumnCount = 2;
         this.tableLayoutPanelUserDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
         this.tableLayoutPanelUserDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
         this.tableLayoutPanelUserDetails.Controls.Add(this.textBoxPassword, 1, 1);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelNotification, 0, 8);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelMarketingNotification, 0, 7);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelCountry, 0, 6);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelCounty, 0, 4);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelPostCode, 0, 3);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelAddress2, 0, 2);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelAddress1, 0, 1);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelCompany, 0, 0);
         this.tableLayoutPanelUserDetails.Controls.Add(this.richTextBoxUserName, 1, 0);
         this.tableLayoutPanelUserDetails.Controls.Add(this.richTextBoxCountry, 1, 8);
         this.tableLayoutPanelUserDetails.Controls.Add(this.richTextBoxAddressLine2, 1, 5);
         this.tableLayoutPanelUserDetails.Controls.Add(this.richTextBoxCompany, 1, 3);
         this.tableLayoutPanelUserDetails.Controls.Add(this.richTextBoxCounty, 1, 7);
         this.tableLayoutPanelUserDetails.Controls.Add(this.richTextBoxAddressLine1, 1, 4);
         this.tableLayoutPanelUserDetails.Controls.Add(this.richTextBoxPostCode, 1, 6);
         this.tableLayoutPanelUserDetails.Controls.Add(this.textBoxVerifyPassword, 1, 2);
         this.tableLayoutPanelUserDetails.Controls.Add(this.labelPassword, 0, 5);
         this.tableLayoutPanelUserDetails.Location = new System.Drawing.Point(13, 36);
         this.tableLayoutPanelUserDetails.Name = "tableLayoutPanelUserDetails";
         this.tableLayoutPanelUserDetails.RowCount = 9;
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelUserDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelUserDetails.Size = new System.Drawing.Size(537, 280);
         this.tableLayoutPanelUserDetails.TabIndex = 29;
         // 
         // labelPassword
         // 
         this.labelPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.labelPassword.AutoSize = true;
         this.labelPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
         this.labelPassword.ForeColor = System.Drawing.Color.White;
         this.labelPassword.Location = new System.Drawing.Point(4, 159);
         this.labelPassword.Margin = new System.Windows.Forms.Padding(3);
         this.labelPassword.Name = "labelPassword";
         this.labelPassword.Size = new System.Drawing.Size(207, 24);
         this.labelPassword.TabIndex = 14;
         // 
         // labelDisplayName
         // 
         this.labelDisplayName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.labelDisplayName.AutoSize = true;
         this.labelDisplayName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelDisplayName.ForeColor = System.Drawing.Color.White;
         this.labelDisplayName.Location = new System.Drawing.Point(389, 11);
         this.labelDisplayName.Name = "labelDisplayName";
         this.labelDisplayName.Size = new System.Drawing.Size(159, 15);
         this.labelDisplayName.TabIndex = 30;
         this.labelDisplayName.Text = "Display Name";
         // 
         // linkLabelHelp
         // 
         this.linkLabelHelp.AutoSize = true;
         this.linkLabelHelp.Cursor = System.Windows.Forms.Cursors.Help;
         this.linkLabelHelp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.linkLabelHelp.ForeColor = System.Drawing.Color.White;
         this.linkLabelHelp.LinkColor = System.Drawing.Color.White;
         this.linkLabelHelp.Location = new System.Drawing.Point(16, 11);
         this.linkLabelHelp.Name = "linkLabelHelp";
         this.linkLabelHelp.Size = new System.Drawing.Size(104, 15);
         this.linkLabelHelp.TabIndex = 32;
         this.linkLabelHelp.TabStop = true;
         this.linkLabelHelp.Text = "User Details Help";
         this.linkLabelHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHelp_LinkClicked);
         // 
         // checkBoxMarketingNotification
         // 
         this.checkBoxMarketingNotification.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.checkBoxMarketingNotification.AutoSize = true;
         this.checkBoxMarketingNotification.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.checkBoxMarketingNotification.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.checkBoxMarketingNotification.ForeColor = System.Drawing.Color.White;
         this.checkBoxMarketingNotification.Location = new System.Drawing.Point(134, 440);
         this.checkBoxMarketingNotification.Name = "checkBoxMarketingNotification";
         this.checkBoxMarketingNotification.Size = new System.Drawing.Size(414, 19);
         this.checkBoxMarketingNotification.TabIndex = 35;
         this.checkBoxMarketingNotification.Text = "Send emails for marketing notifications if option is enabled";
         this.checkBoxMarketingNotification.UseVisualStyleBackColor = true;
         // 
         // checkBoxNotification
         // 
         this.checkBoxNotification.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.checkBoxNotification.AutoSize = true;
         this.checkBoxNotification.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.checkBoxNotification.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.checkBoxNotification.ForeColor = System.Drawing.Color.White;
         this.checkBoxNotification.Location = new System.Drawing.Point(140, 417);
         this.checkBoxNotification.Name = "checkBoxNotification";
         this.checkBoxNotification.Size = new System.Drawing.Size(408, 19);
         this.checkBoxNotification.TabIndex = 34;
         this.checkBoxNotification.Text = "Send emails for all notifications if option is enabled";
         this.checkBoxNotification.UseVisualStyleBackColor = true;
         // 
         // UserDetailsForm
         // 
         this.AcceptButton = this.buttonCancel;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
         this.CancelButton = this.buttonOK;
         this.ClientSize = new System.Drawing.Size(562, 503);
         this.Controls.Add(this.checkBoxMarketingNotification);
         this.Controls.Add(this.checkBoxNotification);
         this.Controls.Add(this.linkLabelHelp);
         this.Controls.Add(this.labelDisplayName);
         this.Controls.Add(this.tableLayoutPanelUserDetails);
         this.Controls.Add(this.buttonCancel);
         this.Controls.Add(this.buttonOK);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.KeyPreview = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "UserDetailsForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Tag = "761";
         this.Text = "User Details Form";
         this.Load += new System.EventHandler(this.UserDetailsForm_Load);
         this.KeyDown += new KeyEventHandler(UserDetailsForm_KeyDown);
         this.tableLayoutPanelUserDetails.ResumeLayout(false);
         this.tableLayoutPanelUserDetails.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.RichTextBox richTextBoxCompany;
      private System.Windows.Forms.RichTextBox richTextBoxPostCode;
      private System.Windows.Forms.RichTextBox richTextBoxCounty;
      private System.Windows.Forms.RichTextBox richTextBoxCountry;
      private System.Windows.Forms.Button buttonOK;
      private System.Windows.Forms.Button buttonCancel;
      private System.Windows.Forms.RichTextBox richTextBoxAddressLine1;
      private System.Windows.Forms.RichTextBox richTextBoxAddressLine2;
      private System.Windows.Forms.TextBox textBoxPassword;
      private System.Windows.Forms.TextBox textBoxVerifyPassword;
      private System.Windows.Forms.RichTextBox richTextBoxUserName;
      private System.Windows.Forms.Label labelNotification;
      private System.Windows.Forms.Label labelMarketingNotification;
      private System.Windows.Forms.Label labelCountry;
      private System.Windows.Forms.Label labelCounty;
      private System.Windows.Forms.Label labelPostCode;
      private System.Windows.Forms.Label labelAddress2;
      private System.Windows.Forms.Label labelAddress1;
      private System.Windows.Forms.Label labelCompany;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanelUserDetails;
      private System.Windows.Forms.Label labelDisplayName;
      private System.Windows.Forms.ToolTip toolTip;
      private System.Windows.Forms.LinkLabel linkLabelHelp;
      private System.Windows.Forms.CheckBox checkBoxMarketingNotification;
      private System.Windows.Forms.CheckBox checkBoxNotification;
      private System.Windows.Forms.Label labelPassword;

      private string mszCurrentUsername;
      private string mszCurrentPassword;
      private string mszAccess;
      private string mszEcertCount;
      private string mszAdvanced;
      private string mszNotification;
      private string mszMarketingNotification;
      private event CatEvent.UpdateUserEventHandler UpdateUserEventHandler;
      private bool bUpdateUserEvent;
      private bool mbNewUser;
      private CommonData.User mUserOld = new CommonData.User();

      #region Form Event Handling

      private void UserDetailsForm_Load(object sender, System.EventArgs e)
      {
         try{

             // call to generic form loading
             this.UserDetailsForm_FormLoadSetText(this, new EventArgs() );
           CommonData.User userOld = new CommonData.User();

           userOld.ReadFromRegistry();
           bool bFoundUser = false;
           string mszResponseMsg = String.Empty;

           // look for an exact match for the user
           int retVal = WebServices.WebServiceInterface.Instance.UserExists(userOld.UserName, userOld.Password, ref bFoundUser, ref mszResponseMsg, false);

           // got a user
           if (bFoundUser == true)
           {

             // format the response message
             mszResponseMsg = String.Empty;

             if (WebServices.WebServiceInterface.Instance.GetUserRecord( userOld.mszUserName,
                                                                         userOld.mszPassword,
                                                                         ref userOld.mszRealName,
                                                                         ref userOld.mszAccess,
                                                                         ref userOld.mszCompany,
                                                                         ref userOld.mszAddressLine1,
                                                                         ref userOld.mszAddressLine2,
                                                                         ref userOld.mszPostCode,
                                                                         ref userOld.mszCounty,
                                                                         ref userOld.mszCountry,
                                                                         ref userOld.mszTelephone,
                                                                         ref userOld.mszMobile,
                                                                         ref userOld.mszSmtpMailServer,
                                                                         ref userOld.mszEcertCount,
                                                                         ref userOld.mszAdvanced,
                                                                         ref userOld.mszNotification,
                                                                         ref userOld.mszMarketingNotification,
                                                                         ref mszResponseMsg)         == -1)
             {
               SystemMessageData.SytemMessageData.Message sysMesg = SystemMessageData.SytemMessageData.Message.Error;
               SystemMessageData.SytemMessageData.Instance.Text(mszResponseMsg, sysMesg);
               SystemMessageData.SytemMessageData.Instance.Divider(sysMesg);
               return;
             }

             // we don't want to know about new users
             mbNewUser = false;

             // set the users details
             SetUser(ref userOld);
           }
         }catch(Exception ex)
         {
           ExceptionLog.ExceptionLog.Instance.Write("Error while trying to load the user details form", ex);
         }
      }

      private void UserDetailsForm_FormLoadSetText(object sender, System.EventArgs e)
      {
        try
        {

          this.Text = LanguageData.LanguageData.Instance.GetTagFromName("761", "User Details Form");
          buttonOK.Text = LanguageData.LanguageData.Instance.GetTagFromName("25", "Cancel");
          buttonCancel.Text = LanguageData.LanguageData.Instance.GetTagFromName("726", "Save");
          labelCompany.Text = LanguageData.LanguageData.Instance.GetTagFromName("1", "Company");
          labelDisplayName.Text = LanguageData.LanguageData.Instance.GetTagFromName("11", "Display Name");
          labelAddress1.Text = LanguageData.LanguageData.Instance.GetTagFromName("774", "Address Line 1");
          labelAddress2.Text = LanguageData.LanguageData.Instance.GetTagFromName("775", "Address Line 2");
          labelNotification.Text = LanguageData.LanguageData.Instance.GetTagFromName("820", "Notification");
          labelPostCode.Text = LanguageData.LanguageData.Instance.GetTagFromName("776", "Post Code");
          labelCounty.Text = LanguageData.LanguageData.Instance.GetTagFromName("777", "County");
          labelCountry.Text = LanguageData.LanguageData.Instance.GetTagFromName("778", "Country");
          labelMarketingNotification.Text = LanguageData.LanguageData.Instance.GetTagFromName("821", "Marketing Notification");
          checkBoxNotification.Text = LanguageData.LanguageData.Instance.GetTagFromName("800", "Send notification e-mail(s)");
          checkBoxMarketingNotification.Text = LanguageData.LanguageData.Instance.GetTagFromName("801", "Send marketing e-mail(s)");

          string szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("710", "Unique User Identification string (login name)");
          toolTip.SetToolTip(this.richTextBoxUserName, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("711", "Password of your Login");
          toolTip.SetToolTip(this.textBoxPassword, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("759", "Verify the password correctness");
          toolTip.SetToolTip(this.textBoxVerifyPassword, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("712", "Your Organisation Name");
          toolTip.SetToolTip(this.richTextBoxCompany, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("713", "Your Business Address 1");
          toolTip.SetToolTip(this.richTextBoxAddressLine1, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("714", "Your Business Address 2");
          toolTip.SetToolTip(this.richTextBoxAddressLine2, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("715", "Your Business Address Post Code");
          toolTip.SetToolTip(this.richTextBoxPostCode, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("716", "Your Business Address County");
          toolTip.SetToolTip(this.richTextBoxCounty, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("717", "Your Business Address Country");
          toolTip.SetToolTip(this.richTextBoxCountry, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("718", "Click to cancel any changes to user details");
          toolTip.SetToolTip(this.buttonOK, szToolTip);

          szToolTip = LanguageData.LanguageData.Instance.GetTagFromName("719", "Click to save your user details");
          toolTip.SetToolTip(this.buttonCancel, szToolTip);
        }
        catch (Exception ex)
        {
          ExceptionLog.ExceptionLog.Instance.Write("Error on user details form", ex);
        }
      }
      #endregion

      #region Setting User

      public void SetUser(ref CommonData.User user)
      {
         try{
             mUserOld = user;
             mszCurrentUsername = user.UserName;
             mszCurrentPassword = user.Password;
             mszAccess          = user.Access;
             this.richTextBoxUserName.Text  = user.UserName;
             this.textBoxPassword.Text      = user.Password;
             this.textBoxVerifyPassword.Text = user.Password;
             this.richTextBoxCompany.Text   = user.Company;
             this.richTextBoxAddressLine1.Text = user.AddressLine1;
             this.richTextBoxAddressLine2.Text = user.AddressLine2;
             this.richTextBoxPostCode.Text     = user.PostCode;
             this.richTextBoxCounty.Text       = user.County;
             this.richTextBoxCountry.Text      = user.Country;
             mszEcertCount                     = user.EcertCount;
             mszAdvanced                       = user.Advanced;

             // notification setting
             if ((String.Compare(user.Notification, "true", true) == 0))
             {
               this.checkBoxNotification.Checked = true;
             }
             else
             {
               this.checkBoxNotification.Checked = false;

             }

             // marketing notifications
             if ((String.Compare(user.MarketingNotification, "true", true) == 0))
             {
               this.checkBoxMarketingNotification.Checked = true;
             }
             else
             {
               this.checkBoxMarketingNotification.Checked = false;

             }

             mszNotification            = user.Notification;
             mszMarketingNotification   = user.MarketingNotification;
         }catch(Exception ex)
         {
             ExceptionLog.ExceptionLog.Instance.Write("Error setting user details",ex);
         }
     }

      public void SetUpdateUserEvent(CatManager.CatEvent.UpdateUserEventHandler updateUserEvent)
      {
         try{
            bUpdateUserEvent = true;
            this.UpdateUserEventHandler += new CatEvent.UpdateUserEventHandler(updateUserEvent.Invoke);

         }catch(Exception ex)
         {
            ExceptionLog.ExceptionLog.Instance.Write("Error while setting update user event", ex);
         }
      }
      #endregion

      #region Button Event Handling

      private void buttonOK_OnClick(object sender, System.EventArgs e)
      {
         // close down
         Close();
      }

      private void buttonCancel_OnClick(object sender, System.EventArgs e)
      {
         try{
             // get the display language tags
             string szMsg;

             // package data
             CommonData.User user = new CommonData.User();

             // check
             LanguageData.LanguageData.Instance.GetTagFromName("1031", "Unacceptable username - must be between 1 and 20 chars (a-z, A-Z, 0-9)!");
             if (DataValidation.DataValidation.IsUsernameValid(richTextBoxUserName.Text) == false)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("766", "User details not saved!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }

             if (DataValidation.DataValidation.IsPasswordValid(textBoxPassword.Text) == false)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("766", "User details not saved!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }



             if (DataValidation.DataValidation.IsPasswordValid(textBoxVerifyPassword.Text) == false)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("766", "User details not saved!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }

             if (String.Compare(textBoxPassword.Text, textBoxVerifyPassword.Text, false) != 0)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("1033", "Unacceptable password verification - password and password verification are not the same!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }

             if (String.IsNullOrEmpty(richTextBoxCompany.Text) == true)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("1019", "Unacceptable company name - must be provided!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }

             if (String.IsNullOrEmpty(richTextBoxAddressLine1.Text) == true)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("1023", "Unacceptable address line one - must be provided!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }

             if (String.IsNullOrEmpty(richTextBoxPostCode.Text) == true)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("1021", "Unacceptable post code - must be provided!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }

             if (String.IsNullOrEmpty(richTextBoxCounty.Text) == true)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("1025", "Unacceptable county - must be provided!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }

             if (String.IsNullOrEmpty(richTextBoxCountry.Text) == true)
             {
               szMsg = LanguageData.LanguageData.Instance.GetTagFromName("1017", "Unacceptable country - must be provided!");
               SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Warning);
               SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
               return;
             }

             // passed all checks - got user details ok - set the user object.
             user.UserName    = richTextBoxUserName.Text;
             user.Password    = textBoxPassword.Text;
             user.Access      = mszAccess;
             user.Company     = richTextBoxCompany.Text;
             user.AddressLine1 = richTextBoxAddressLine1.Text;
             user.AddressLine2 = richTextBoxAddressLine2.Text;
             user.PostCode    = richTextBoxPostCode.Text;
             user.County      = richTextBoxCounty.Text;
             user.Country     = richTextBoxCountry.Text;
             user.mszRealName     = mUserOld.RealName;
             user.mszTelephone    = mUserOld.Telephone;
             user.mszMobile       = mUserOld.Mobile;
             user.SmtpMailServer  = mUserOld.SmtpMailServer;
             user.EcertCount = mszEcertCount;
             user.Advanced = mszAdvanced;

             if (checkBoxNotification.Checked == true)
             {
               user.Notification = "True";

             }
             else
             {
               user.Notification = "False";
             }

             // marketing notifications
             if (checkBoxMarketingNotification.Checked == true)
             {
               user.MarketingNotification = "True";
             }
             else
             {
               user.MarketingNotification = "False";
             }

             // if we haven't previously specified a user then we need to make sure that we can actually add this new one
             bool bFoundUser = false;
             String mszResponseMsg = String.Empty;

             if (mbNewUser == true)
             {
               // look for an exact match for the user
               int retVal = WebServices.WebServiceInterface.Instance.UserNameExists(user.UserName, ref bFoundUser);

               // got a user
               if (bFoundUser == true)
               {
                 // uh-oh - this is not going to work
                 String szText = LanguageData.LanguageData.Instance.GetTagFromName("728", "User details not saved - this username is already in use.");
                 SystemMessageData.SytemMessageData.Instance.Text(szText, SystemMessageData.SytemMessageData.Message.Warning);
                 SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
                 return;
               }
             }

             // look for an exact match for the user
             WebServices.WebServiceInterface.Instance.UserExists(mszCurrentUsername, mszCurrentPassword, ref bFoundUser, ref mszResponseMsg, false);

             // got a user
             if (bFoundUser == true)
             {
               if (String.Compare(user.UserName, mszCurrentUsername) != 0)
               {
                 WebServices.WebServiceInterface.Instance.UserNameExists(user.UserName, ref bFoundUser);

                 // got a user
                 if (bFoundUser == true)
                 {
                   // uh-oh - this is not going to work
                   String szText = LanguageData.LanguageData.Instance.GetTagFromName("728", "User details not saved - this username is already in use.");
                   SystemMessageData.SytemMessageData.Instance.Text(szText, SystemMessageData.SytemMessageData.Message.Warning);
                   SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Warning);
                   return;
                 }
               }

               // format the response message
               mszResponseMsg = String.Empty;

               if (WebServices.WebServiceInterface.Instance.EditUserRecord(mszCurrentUsername,
                                                                           mszCurrentPassword,
                                                                           user.mszUserName,
                                                                           user.mszPassword,
                                                                           user.mszRealName,
                                                                           user.mszAccess,
                                                                           user.mszCompany,
                                                                           user.mszAddressLine1,
                                                                           user.mszAddressLine2,
                                                                           user.mszPostCode,
                                                                           user.mszCounty,
                                                                           user.mszCountry,
                                                                           user.mszTelephone,
                                                                           user.mszMobile,
                                                                           user.mszSmtpMailServer,
                                                                           user.mszEcertCount,
                                                                           user.mszAdvanced,
                                                                           user.mszNotification,
                                                                           user.mszMarketingNotification,
                                                                           ref mszResponseMsg) == -1)
               {
                 SystemMessageData.SytemMessageData.Message sysMesg = SystemMessageData.SytemMessageData.Message.Error;
                 SystemMessageData.SytemMessageData.Instance.Text(mszResponseMsg, sysMesg);
                 SystemMessageData.SytemMessageData.Instance.Divider(sysMesg);
                 return;
               }

             }
             else
             {
               // format the response message
               mszResponseMsg = String.Empty;

               if (WebServices.WebServiceInterface.Instance.AddUserRecord(user.mszUserName,
                                                                          user.mszPassword,
                                                                          user.mszRealName,
                                                                          user.mszAccess,
                                                                          user.mszCompany,
                                                                          user.mszAddressLine1,
                                                                          user.mszAddressLine2,
                                                                          user.mszPostCode,
                                                                          user.mszCounty,
                                                                          user.mszCountry,
                                                                          user.mszTelephone,
                                                                          user.mszMobile,
                                                                          user.mszSmtpMailServer,
                                                                          user.mszEcertCount,
                                                                          user.mszAdvanced,
                                                                          user.mszNotification,
                                                                          user.mszMarketingNotification,
                                                                          ref mszResponseMsg) == -1)
               {
                 SystemMessageData.SytemMessageData.Message sysMesg = SystemMessageData.SytemMessageData.Message.Error;
                 SystemMessageData.SytemMessageData.Instance.Text(mszResponseMsg, sysMesg);
                 SystemMessageData.SytemMessageData.Instance.Divider(sysMesg);
                 return;
               }
             }

             // write details to the registry
             user.WriteToRegistry();

             // if == true then an update user event has been set via 'SetUpdateUserEvent', so its set to raise Update User event
             if (bUpdateUserEvent == true)
             {
               CatEvent.UserEventArgs UEventArgs = new CatEvent.UserEventArgs(user);
               UpdateUserEventHandler(this, UEventArgs);
             }

             // close down
             Close();
         }catch(Exception ex)
         {
            ExceptionLog.ExceptionLog.Instance.Write("Error while saving user details", ex);
         }
      }

      #endregion

      #region Help Handling

      private void linkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         try
         {
            // open the help file for the current language
            string szDataFolder = String.Empty;
            LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref szDataFolder);
            string szHelpFile = String.Concat(szDataFolder, "\\Help\\UserDetails_", LanguageData.LanguageData.Instance.CurrentLanguage, ".chm");

            System.Diagnostics.Process helpProcess = new System.Diagnostics.Process();
            helpProcess.StartInfo.FileName = szHelpFile;
            helpProcess.Start();
         }
         catch (Exception ex)
         {
            ExceptionLog.ExceptionLog.Instance.Write("Error while opening the user details help", ex);
            string szMsg = LanguageData.LanguageData.Instance.GetTagFromName("1035", "Unable to open the help file!");
            SystemMessageData.SytemMessageData.Instance.Text(szMsg, SystemMessageData.SytemMessageData.Message.Error);
            SystemMessageData.SytemMessageData.Instance.Divider(SystemMessageData.SytemMessageData.Message.Error);
         }
      }

      #endregion

      #region Keyboard Event Handling

      private void textBoxUserName_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (!Char.IsLetterOrDigit(e.KeyChar))
          {
              if (e.KeyChar != (char)Keys.Back)
              {
                  e.Handled = true;
              }
          }
      }


      private void textBoxVerifyPassword_KeyPress(object sender, KeyPressEventArgs e)
      {
         if (!Char.IsLetterOrDigit(e.KeyChar))
         {
             if (e.KeyChar != (char)Keys.Back)
             {
                 e.Handled = true;
             }
         }
      }

      private void richTextBoxCompany_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (!Char.IsLetterOrDigit(e.KeyChar))
          {
              if (e.KeyChar != (char)Keys.Back)
              {
                  if (e.KeyChar != (char)Keys.Space)
                  {
                      if (e.KeyChar != ',')         // picks up ","
                      {
                          if (e.KeyChar != '-')     // pick up "-"
                          {
                              if (e.KeyChar != '.')    // pick up "."
                              {
                                  e.Handled = true;
                              }
                          }
                      }
                  }
              }
          }
      }

      private void richTextBoxAddressLine1_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (!Char.IsLetterOrDigit(e.KeyChar))
          {
              if (e.KeyChar != (char)Keys.Back)
              {
                  if (e.KeyChar != (char)Keys.Space)
                  {
                      if (e.KeyChar != ',')         // picks up ","
                      {
                          if (e.KeyChar != '-')     // pick up "-"
                          {
                              if (e.KeyChar != '.')    // pick up "."
                              {
                                  e.Handled = true;
                              }
                          }
                      }
                  }
              }
          }
      }

      private void richTextBoxAddressLine2_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (!Char.IsLetterOrDigit(e.KeyChar))
          {
              if (e.KeyChar != (char)Keys.Back)
              {
                  if (e.KeyChar != (char)Keys.Space)
                  {
                      if (e.KeyChar != ',')         // picks up ","
                      {
                          if (e.KeyChar != '-')     // pick up "-"
                          {
                              if (e.KeyChar != '.')    // pick up "."
                              {
                                  e.Handled = true;
                              }
                          }
                      }
                  }
              }
          }
      }

      private void richTextBoxPostCode_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (!Char.IsLetterOrDigit(e.KeyChar))
          {
              if (e.KeyChar != (char)Keys.Back)
              {
                  if (e.KeyChar != (char)Keys.Space)
                  {
                      if (e.KeyChar != ',')         // picks up ","
                      {
                          if (e.KeyChar != '-')     // pick up "-"
                          {
                              if (e.KeyChar != '.')    // pick up "."
                              {
                                  e.Handled = true;
                              }
                          }
                      }
                  }
              }
          }
      }

      private void richTextBoxCounty_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (!Char.IsLetterOrDigit(e.KeyChar))
          {
              if (e.KeyChar != (char)Keys.Back)
              {
                  if (e.KeyChar != (char)Keys.Space)
                  {
                      if (e.KeyChar != ',')         // picks up ","
                      {
                          if (e.KeyChar != '-')     // pick up "-"
                          {
                              if (e.KeyChar != '.')    // pick up "."
                              {
                                  e.Handled = true;
                              }
                          }
                      }
                  }
              }
          }
      }

      private void richTextBoxCountry_KeyPress(object sender, KeyPressEventArgs e)
      {
          if (!Char.IsLetterOrDigit(e.KeyChar))
          {
              if (e.KeyChar != (char)Keys.Back)
              {
                  if (e.KeyChar != (char)Keys.Space)
                  {
                      if (e.KeyChar != ',')         // picks up ","
                      {
                          if (e.KeyChar != '-')     // pick up "-"
                          {
                              if (e.KeyChar != '.')    // pick up "."
                              {
                                  e.Handled = true;
                              }
                          }
                      }
                  }
              }
          }
      }

      private void UserDetailsForm_KeyDown(object sender, KeyEventArgs e)
      {
          try
          {
              // check
              if (e.Control == true )
              {
                  if (e.KeyCode == Keys.F2)
                  {
                      LorbeBex.Utilities.Utilities.LaunchHelp(this.Tag.ToString());
                      e.Handled = true;
                  }
                  else if (e.KeyCode == Keys.F3)
                  {
                      MessageBox.Show(this.Tag.ToString(), "User Details Tag", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                      e.Handled = true;
                  }
              }
          }
          catch (Exception ex)
          {
              ExceptionLog.ExceptionLog.Instance.Write("Error while handling key events", ex);

          }
      }

      #endregion

      #region Mouse Event Handling

      private void labelAddress1_OnMouseDown(object sender, MouseEventArgs e)
      {
          try
          {
              // show the password clear
              textBoxPassword.UseSystemPasswordChar = false;
              textBoxVerifyPassword.UseSystemPasswordChar = false;
          }
          catch (Exception ex)
          {
              ExceptionLog.ExceptionLog.Instance.Write("Error while handling mouse events", ex);
          }
      }

      private void labelAddress1_OnMouseUp(object sender, MouseEventArgs e)
      {
          try
          {
              // hide the password again
              textBoxPassword.UseSystemPasswordChar = true;
              textBoxVerifyPassword.UseSystemPasswordChar = true;
          }
          catch (Exception ex)
          {
              ExceptionLog.ExceptionLog.Instance.Write("Error while handling mouse events", ex);
          }
      }

      #endregion

   }
}
