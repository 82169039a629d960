/*
 * Holds one wizard topic: its ID, its display text and one start-node number for each supported
 * Windows edition and bitness. TopicFile fills it field by field from a comma-separated line, and
 * SequenceData.GetTopicStartNode reads the field that matches the running OS. Every number
 * defaults to -1, which is also the value GetTopicStartNode returns when it finds no match.
 */
namespace CatHelpWizard.Data
{
    public class Topic
    {
        /* Properties */
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
        /// <summary>
        /// SequenceData.GetTopicStartNode reads these six start-node fields, one per OS case, and
        /// each holds a node ID.
        /// </summary>
        public int WndXP32StartNode
        {
            get { return m_WndXP32StartNode; }
            set { m_WndXP32StartNode = value; }
        }
        public int WndXP64StartNode
        {
            get { return m_WndXP64StartNode; }
            set { m_WndXP64StartNode = value; }
        }
        public int WndVista32StartNode
        {
            get { return m_WndVista32StartNode; }
            set { m_WndVista32StartNode = value; }
        }
        public int WndVista64StartNode
        {
            get { return m_WndVista64StartNode; }
            set { m_WndVista64StartNode = value; }
        }
        public int Wnd732StartNode
        {
            get { return m_Wnd732StartNode; }
            set { m_Wnd732StartNode = value; }
        }
        public int Wnd764StartNode
        {
            get { return m_Wnd764StartNode; }
            set { m_Wnd764StartNode = value; }
        }
        
        /* Public methods */
        public Topic( )
        {
            // A line that ParseTopic rejects leaves all these defaults in place, so such a topic
            // still loads with ID -1 and empty text.
            m_ID = -1;
            m_Text = string.Empty;
            m_WndXP32StartNode = -1;
            m_WndXP64StartNode = -1;
            m_WndVista32StartNode = -1;
            m_WndVista64StartNode = -1;
            m_Wnd732StartNode = -1;
            m_Wnd764StartNode = -1;
        }

        /* Attributes */
        private int m_ID;
        private string m_Text;
        private int m_WndXP32StartNode;
        private int m_WndXP64StartNode;
        private int m_WndVista32StartNode;
        private int m_WndVista64StartNode;
        private int m_Wnd732StartNode;
        private int m_Wnd764StartNode;
    }
}
