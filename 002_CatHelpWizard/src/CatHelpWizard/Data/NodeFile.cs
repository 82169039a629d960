using System;
using System.IO;
using System.Windows.Forms;

namespace CatHelpWizard.Data
{
    /// <summary>
    /// Reads the node (step) file in the data folder and raises one event per data line, as
    /// TopicFile does for topics. The first line is a header; each other line holds
    /// comma-separated fields with the node ID in the first one.
    /// </summary>
    public class NodeFile
    {
        /* Public methods */
        public NodeFile( )
        {
        }

        /// <summary>
        /// Returns false when the file is missing or cannot be read.
        /// </summary>
        public bool Load(CatHelpEvent.CatHelpEvent.LoadNodeEventHandler loadNode)
        {
            m_NodeLoaded = loadNode;
            var folder = string.Empty;
            var found = LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder( ref folder );
            var path = Path.Combine( folder, NODE_FILE_NAME );
            if ( !File.Exists( path ) ) {
                var caption = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName( Resources.StringTable.GetString( 109 ), Resources.StringTable.GetString( 168 ) );
                var message = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName( Resources.StringTable.GetString( 203 ), Resources.StringTable.GetString( 280 ) );
                MessageBox.Show( message + Environment.NewLine + path, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand );
                return false;
            }
            string[] lines;
            try {
                lines = File.ReadAllLines( path );
            } catch (Exception e) {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write( Resources.StringTable.GetString( 317 ), e );
                var caption = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName( Resources.StringTable.GetString( 109 ), Resources.StringTable.GetString( 168 ) );
                var message = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName( Resources.StringTable.GetString( 346 ), Resources.StringTable.GetString( 423 ) );
                MessageBox.Show( message + Environment.NewLine + path, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand );
                return false;
            }
            var isHeader = true;
            foreach (var line in lines) {
                if (isHeader) {
                    isHeader = false;
                    continue;
                }
                var node = new Node( );
                ParseNode( line, ref node );
                m_NodeLoaded( this, new CatHelpEvent.CatHelpEvent.LoadNodeEventArgs( node ) );
            }
            return true;
        }

        /* Private methods */
        void ParseNode(string line, ref Node node)
        {
            var fields = line.Split( ',' );
            // A line with no ID (an empty line included) gives a default node, ID -1.
            if (fields[0].Trim( ).Length == 0) {
                return;
            }
            node.ID = Convert.ToInt32( fields[0] );
        }

        /* Attributes */
        public const string NODE_FILE_NAME = "HelpNodes.csv";
        private CatHelpEvent.CatHelpEvent.LoadNodeEventHandler m_NodeLoaded;
    }
}
