/*
 * Reads the topic data file and turns each line after the first into a Topic, passing each one to
 * a caller-supplied handler. Load finds the data folder through the registry helper, joins it with
 * a file name from the string table and gets the lines from ReadLines. ReadLines shows a localized
 * error box and returns null when the file is missing or unreadable. Each later line is split on
 * commas by ParseTopic and then raised through the private TopicLoaded event, whose only
 * subscriber is the handler passed to Load.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace CatHelpWizard.Data
{
    public class TopicFile
    {
        /* Public methods */
        public TopicFile( )
        {
        }

        public bool Load(CatHelpEvent.CatHelpEvent.LoadTopicEventHandler loadTopic)
        {
            // The subscription is added on every call and never removed, so calling Load twice on
            // one instance makes the handler run twice for each line.
            TopicLoaded += new CatHelpEvent.CatHelpEvent.LoadTopicEventHandler( loadTopic );
            var folder = string.Empty;
            var found = LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder( ref folder );
            var path = folder + Resources.StringTable.GetString( 72 );
            var lines = ReadLines( path );
            // Returning before the loop means the handler never runs when the file could not be
            // read.
            if (lines == null) {
                return false;
            }
            // line to accessor.
            var isHeader = true;
            foreach (var line in lines) {
                // The first line is treated as a header and skipped, whatever it contains.
                if (isHeader) {
                    isHeader = false;
                    continue;
                }
                var node = new Topic( );
                // A line with other than eight fields, such as an empty line, still produces a
                // Topic with all defaults. A non-numeric number field makes Convert.ToInt32 throw,
                // and that exception leaves Load without being caught here.
                ParseTopic( line, ref node );
                // call topic event.
                var e = new CatHelpEvent.CatHelpEvent.LoadTopicEventArgs( node );
                // The delegate is invoked directly rather than through a null check; it holds the
                // handler subscribed at the top of this call.
                m_TopicLoaded( this, e );
            }
            return true;
        }

        /// <summary>
        /// Reads a data file of the wizard. When the file is missing or cannot be read, it shows the
        /// error box and returns null.
        /// </summary>
        internal static string[] ReadLines(string path)
        {
            // The existence check runs first so that a missing file gets its own message, separate
            // from the read-failure one below.
            if ( !File.Exists( path ) ) {
                // file exist error.
                var caption = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName( Resources.StringTable.GetString( 109 ), Resources.StringTable.GetString( 168 ) );
                var message = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName( Resources.StringTable.GetString( 203 ), Resources.StringTable.GetString( 280 ) );
                MessageBox.Show( message + Environment.NewLine + path, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand );
                return null;
            }
            // read content.
            string[] lines;
            try {
                // The whole file is read at once; the exception is logged before the error box is
                // shown.
                lines = File.ReadAllLines( path );
            } catch (Exception e) {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write( Resources.StringTable.GetString( 317 ), e );
                var caption = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName( Resources.StringTable.GetString( 109 ), Resources.StringTable.GetString( 168 ) );
                var message = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName( Resources.StringTable.GetString( 346 ), Resources.StringTable.GetString( 423 ) );
                var result = MessageBox.Show( message + Environment.NewLine + path, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand );
                return null;
            }
            return lines;
        }

        /* Private methods */
        void ParseTopic(string line, ref Topic topic)
        {
            var text = line;
            char[] separators = { ',', };
            // A comma inside the text field adds a field, which makes the count wrong and the line
            // gets rejected.
            var fields = text.Split( separators );
            // Exactly eight fields are required: ID, text and six start nodes in the order XP
            // 32/64, Vista 32/64, 7 32/64.
            if (fields.Length != 8) {
                return;
            }
            topic.ID = Convert.ToInt32( fields[0] );
            topic.Text = fields[1];
            topic.WndXP32StartNode = Convert.ToInt32( fields[2] );
            topic.WndXP64StartNode = Convert.ToInt32( fields[3] );
            topic.WndVista32StartNode = Convert.ToInt32( fields[4] );
            topic.WndVista64StartNode = Convert.ToInt32( fields[5] );
            topic.Wnd732StartNode = Convert.ToInt32( fields[6] );
            topic.Wnd764StartNode = Convert.ToInt32( fields[7] );
        }

        /* Event processe methods */

        /* Event handlers */
        private event CatHelpEvent.CatHelpEvent.LoadTopicEventHandler TopicLoaded
        {
            add { m_TopicLoaded += value; }
            remove { m_TopicLoaded -= value; }
        }

        /* Attributes */
        private CatHelpEvent.CatHelpEvent.LoadTopicEventHandler m_TopicLoaded;
    }
}
