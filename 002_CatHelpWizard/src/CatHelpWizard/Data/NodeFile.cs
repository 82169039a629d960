using System;
using System.IO;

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
            var folder = string.Empty;
            var found = LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder( ref folder );
            var lines = TopicFile.ReadLines( Path.Combine( folder, NODE_FILE_NAME ) );
            if (lines == null) {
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
                loadNode( this, new CatHelpEvent.CatHelpEvent.LoadNodeEventArgs( node ) );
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
    }
}
