using System;
using System.Windows.Forms;

namespace CatLanguage.NewLanguageForm {
    public partial class NewLanguageForm : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox newLanguageTextBox;
        private System.Windows.Forms.ComboBox baseLanguageComboBox;
        private System.Windows.Forms.Label baseLabel;
        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            #region Windows Form Designer generated code

            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = 
            new System.ComponentModel.ComponentResourceManager(typeof(NewLanguageForm));
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            nameLabel = new System.Windows.Forms.Label();
            newLanguageTextBox = new System.Windows.Forms.TextBox();
            baseLanguageComboBox = new System.Windows.Forms.ComboBox();
            baseLabel = new System.Windows.Forms.Label();
            instructionLabel = new System.Windows.Forms.Label();
            toolTip = new System.Windows.Forms.ToolTip(components);
            this.SuspendLayout();
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.AutoSize = true;
            okButton.Location = new System.Drawing.Point(106, 102);
            okButton.Name = EmbeddedResources.StringDecoder.DecodeString( 1837 );
            okButton.Size = new System.Drawing.Size(105, 23);
            okButton.TabIndex = 0;
            okButton.Text = EmbeddedResources.StringDecoder.DecodeString( 1856 );
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(OkButton_Click);
            // 
            // cancelButton
            // 
            cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelButton.AutoSize = true;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(223, 102);
            cancelButton.Name = EmbeddedResources.StringDecoder.DecodeString( 1797 );
            cancelButton.Size = new System.Drawing.Size(105, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = EmbeddedResources.StringDecoder.DecodeString( 1824 );
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // nameLabel
            // 
            nameLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            nameLabel.AutoSize = true;
            nameLabel.Location = new System.Drawing.Point(32, 41);
            nameLabel.Name = EmbeddedResources.StringDecoder.DecodeString( 7313 );
            nameLabel.Size = new System.Drawing.Size(29, 13);
            nameLabel.TabIndex = 2;
            nameLabel.Text = EmbeddedResources.StringDecoder.DecodeString( 5420 );
            // 
            // newLanguageTextBox
            // 
            newLanguageTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            newLanguageTextBox.Location = new System.Drawing.Point(83, 38);
            newLanguageTextBox.MaxLength = 32;
            newLanguageTextBox.Name = EmbeddedResources.StringDecoder.DecodeString( 7340 );
            newLanguageTextBox.Size = new System.Drawing.Size(244, 20);
            newLanguageTextBox.TabIndex = 3;
            newLanguageTextBox.TextChanged += new EventHandler(NewLanguageTextBox_TextChanged);
            // 
            // baseLanguageComboBox
            // 
            baseLanguageComboBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            baseLanguageComboBox.FormattingEnabled = true;
            baseLanguageComboBox.Location = new System.Drawing.Point(83, 69);
            baseLanguageComboBox.Name = EmbeddedResources.StringDecoder.DecodeString( 7365 );
            baseLanguageComboBox.Size = new System.Drawing.Size(244, 21);
            baseLanguageComboBox.TabIndex = 4;
            // 
            // baseLabel
            // 
            baseLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            baseLabel.AutoSize = true;
            baseLabel.Location = new System.Drawing.Point(32, 73);
            baseLabel.Name = EmbeddedResources.StringDecoder.DecodeString( 7400 );
            baseLabel.Size = new System.Drawing.Size(23, 13);
            baseLabel.TabIndex = 5;
            baseLabel.Text = EmbeddedResources.StringDecoder.DecodeString( 7427 );
            // 
            // instructionLabel
            // 
            instructionLabel.AutoSize = true;
            instructionLabel.ForeColor = System.Drawing.Color.Teal;
            instructionLabel.Location = new System.Drawing.Point(32, 13);
            instructionLabel.Name = EmbeddedResources.StringDecoder.DecodeString( 7434 );
            instructionLabel.Size = new System.Drawing.Size(236, 13);
            instructionLabel.TabIndex = 6;
            instructionLabel.Text = EmbeddedResources.StringDecoder.DecodeString( 7469 );
            // 
            // NewLanguageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MintCream;
            this.CancelButton = cancelButton;
            this.ClientSize = new System.Drawing.Size(340, 136);
            this.Controls.Add(instructionLabel);
            this.Controls.Add(baseLabel);
            this.Controls.Add(baseLanguageComboBox);
            this.Controls.Add(newLanguageTextBox);
            this.Controls.Add(nameLabel);
            this.Controls.Add(cancelButton);
            this.Controls.Add(okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(EmbeddedResources.StringDecoder.DecodeString( 6477 ))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = EmbeddedResources.StringDecoder.DecodeString( 7574 );
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = EmbeddedResources.StringDecoder.DecodeString( 7605 );
            this.Load += new EventHandler(NewLanguageForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

            #endregion

        }
        #endregion
    } // public partial class NewLanguageForm
} // namespace CatLanguage.NewLanguageForm
