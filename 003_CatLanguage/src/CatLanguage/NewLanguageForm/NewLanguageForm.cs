/*
 * Creates a new language by copying an existing language's data folder under a new name. Loading
 * fills the base list from LanguageData, and OK is enabled only for a non-empty name not already
 * listed. OK copies the folder tree, renames the language in the copied config file through
 * LanguageXml, raises the optional create-data-table event and closes. Each handler logs
 * exceptions to ExceptionLog instead of letting them propagate.
 */
using System;
using System.Windows.Forms;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;
using LorbeBex.CatRegistry;
using CatLanguage.LanguageEvent;
using System.IO;

namespace CatLanguage.NewLanguageForm {
    public partial class NewLanguageForm : Form {
        /// <summary>
        /// Becomes true once SetCreateDataTableThreadEvent attaches a handler. OkButton_Click
        /// raises CreateDataTableEvent only then, because the event is null with no subscriber and
        /// invoking it would throw.
        /// </summary>
        private bool mbCreateDataTableThreadEvent;

        public NewLanguageForm() {
            InitializeComponent();
            mbCreateDataTableThreadEvent = false;
        }

        private void NewLanguageForm_Load(object sender, EventArgs e) {
            try {
                // Stays disabled until NewLanguageTextBox_TextChanged sees a usable name.
                okButton.Enabled = false;

                for ( int iIndex = 0; iIndex < LanguageData.Instance.LanguageCount; ++iIndex ) {
                    string szLanguage = LanguageData.Instance.LanguageAtIndex(iIndex);
                    baseLanguageComboBox.Items.Add(szLanguage);
                }
                // With no languages, index 0 throws, the catch logs it, and the tooltips below are
                // left unset.
                baseLanguageComboBox.SelectedIndex = 0;

                toolTip.SetToolTip(newLanguageTextBox, EmbeddedResources.StringDecoder.DecodeString( 6643 ));
                toolTip.SetToolTip(baseLanguageComboBox, EmbeddedResources.StringDecoder.DecodeString( 6696 ));
                toolTip.SetToolTip(okButton, EmbeddedResources.StringDecoder.DecodeString( 6751 ));
                toolTip.SetToolTip(cancelButton, EmbeddedResources.StringDecoder.DecodeString( 6824 ));
            } catch( Exception exception ) {
                ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString( 6895 ), exception);
            }
        } // NewLanguageForm_Load

        /// <summary>
        /// Each call adds one more subscription, so a handler attached twice runs twice.
        /// </summary>
        public void SetCreateDataTableThreadEvent(CreateDataTableEventHandler createDataTableThreadEvent) {
            try {
                mbCreateDataTableThreadEvent = true;
                CreateDataTableEvent += createDataTableThreadEvent;
            } catch( Exception exception ) {
                ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString( 6968 ), exception);
            }
        }

        private void NewLanguageTextBox_TextChanged(object sender, EventArgs e) {
            try {
                // Contains uses case-sensitive string equality, so a name differing only in case
                // from a listed language still enables OK.
                if(!String.IsNullOrEmpty(newLanguageTextBox.Text) &&
                    !baseLanguageComboBox.Items.Contains(newLanguageTextBox.Text)) {
                    okButton.Enabled = true;
                } else {
                    okButton.Enabled = false;
                }
            } catch( Exception exception ) {
                ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString( 7059 ), exception);
            }
        } // NewLanguageTextBox_TextChanged

        private void OkButton_Click(object sender, EventArgs e) {
            try {
                // Stays disabled for the whole operation and is re-enabled only when the target
                // folder already exists.
                okButton.Enabled = false;

                string szDataFolder = String.Empty;
                CatRegistry.Instance.GetDataFolder( ref szDataFolder );
                szDataFolder += EmbeddedResources.StringDecoder.DecodeString( 7140 );

                string szSourceFolder = szDataFolder + EmbeddedResources.StringDecoder.DecodeString( 7161 ) + baseLanguageComboBox.SelectedItem.ToString();
                string szTargetFolder = szDataFolder + EmbeddedResources.StringDecoder.DecodeString( 7161 ) + newLanguageTextBox.Text;
                // Refuses an existing target with a message so the user can pick another name.
                if(Directory.Exists( szTargetFolder )) {
                    MessageBox.Show(EmbeddedResources.StringDecoder.DecodeString( 7164 ), EmbeddedResources.StringDecoder.DecodeString( 3172 ), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    okButton.Enabled = true;
                } else {
                    DirectoryInfo targetDirInfo = Directory.CreateDirectory( szTargetFolder );

                    // Directories are created before files are copied, so every target folder
                    // exists for File.Copy. Each path is mapped by replacing the source prefix:
                    // source path plus X becomes target path plus X.
                    foreach( string dirPath in Directory.GetDirectories( szSourceFolder, EmbeddedResources.StringDecoder.DecodeString( 7213 ), SearchOption.AllDirectories ) ) {
                        DirectoryInfo sourceDirInfo = Directory.CreateDirectory(dirPath.Replace(szSourceFolder, szTargetFolder));
                    }

                    foreach( string newPath in Directory.GetFiles( szSourceFolder, EmbeddedResources.StringDecoder.DecodeString( 7216 ), SearchOption.AllDirectories ) ) {
                        File.Copy( newPath, newPath.Replace( szSourceFolder, szTargetFolder ) );
                    }

                    // The copied config file still holds the base language's name, so it is read,
                    // renamed and written back.
                    string szLanguageConfigFile = szTargetFolder + EmbeddedResources.StringDecoder.DecodeString( 7223 );
                    LanguageXml cLanguageXml = new LanguageXml();
                    cLanguageXml.Read( szLanguageConfigFile );
                    cLanguageXml.Language = newLanguageTextBox.Text;
                    cLanguageXml.Write( szLanguageConfigFile );

                    if(mbCreateDataTableThreadEvent) {
                        EventArgs args = new EventArgs();
                        CreateDataTableEvent(this, args);
                    }

                    // Reached only on success; after an exception the form stays open with OK
                    // disabled.
                    Close();
                }
            } catch( Exception exception ) {
                ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString( 7250 ), exception);
            }
        } // OkButton_Click

        // Private event handlers.
        private event CreateDataTableEventHandler CreateDataTableEvent;
    } // public partial class NewLanguageForm
} // namespace CatLanguage.NewLanguageForm
