/*
 * Holds the wizard's topics and nodes in memory and picks which node a topic starts from on the
 * running Windows version. Load has a TopicFile and a NodeFile read their data, and each parsed
 * record comes back through OnLoadTopic or OnLoadNode, which appends it to a list. The lookup
 * methods then read those lists by position or, for nodes, by ID. GetTopicStartNode combines a
 * topic's six per-version start fields with GetOperatingSystem, so Load must run before any lookup
 * returns data.
 */
using System;
using System.Collections.Generic;

namespace CatHelpWizard.Data
{
    public class SequenceData
    {
        /* Public methods */
        public SequenceData( )
        {
            // Both lists start empty and only grow. Nothing clears them, so calling Load a second
            // time appends every topic and node again.
            m_NodeList = new List<Node>( );
            m_TopicList = new List<Topic>( );
        }

        public OS GetOperatingSystem( )
        {
            var value = OS.OSUnknown;
            // The result combines the OS version's major and minor numbers with this bitness flag.
            var b64 = LorbeBex.Utilities.Utilities.Is64BitOperatingSystem( );
            var major = Environment.OSVersion.Version.Major;
            var minor = Environment.OSVersion.Version.Minor;
            // Only 5.1 and 5.2 map to XP, 6.0 to Vista and 6.1 to 7. For example, major 6 and
            // minor 1 on a 64-bit system gives OSWindows7_64, while 5.0, 6.2 or any other pair
            // keeps OSUnknown.
            if (major == 5) {
                // XP
                switch (minor) {
                    case 1:
                    case 2:
                        if (b64) {
                            value = OS.OSWindowsXP_64;
                        } else {
                            value = OS.OSWindowsXP_32;
                        }
                        break;
                }
            } else if (major == 6) {
                switch (minor) {
                    case 0:
                        // vista or
                        if (b64) {
                            value = OS.OSWindowsVista_64;
                        } else {
                            value = OS.OSWindowsVista_32;
                        }
                        break;

                    case 1:
                        // 7
                        if (b64) {
                            value = OS.OSWindows7_64;
                        } else {
                            value = OS.OSWindows7_32;
                        }
                        break;
                }
            }
            return value;
        }

        public bool Load( )
        {
            var topic = new TopicFile( );
            var node = new NodeFile( );
            // The node file is read even when the topic load fails, because both calls run before
            // either result is checked. Load returns true only when both do.
            var b1 = topic.Load(OnLoadTopic);
            var b2 = node.Load(OnLoadNode);
            if (b1) {
                return b2;
            }
            return false;
        }

        public int GetNodeCount( )
        {
            return m_NodeList.Count;
        }

        public Node GetNodeAt(int nIndex)
        {
            return m_NodeList[nIndex];
        }

        public Node GetNode(int nID)
        {
            var node = new Node( );
            // The search is linear, and with duplicate IDs the first match in load order wins.
            foreach ( var n in m_NodeList ) {
                if (n.ID == nID) {
                    node = n;
                    break;
                }
            }
            // When no ID matches, the caller gets the new Node built above, not null.
            return node;
        }

        public int GetTopicCount( )
        {
            return m_TopicList.Count;
        }

        public Topic GetTopicAt(int nIndex)
        {
            return m_TopicList[nIndex];
        }

        public int GetTopicStartNode(int nIndex)
        {
            // The -1 stays when the OS is unknown. In that case the index is never used, so even
            // an out-of-range index returns -1 instead of throwing.
            int nStartNode = -1;
            var os = GetOperatingSystem( );
            // Example: on 32-bit Vista (6.0) this returns the topic's WndVista32StartNode, which
            // may itself be -1 if the file gave that value.
            switch (os) {
                case OS.OSWindowsXP_32:
                    nStartNode = m_TopicList[nIndex].WndXP32StartNode;
                    break;
                case OS.OSWindowsXP_64:
                    nStartNode = m_TopicList[nIndex].WndXP64StartNode;
                    break;
                case OS.OSWindowsVista_32:
                    nStartNode = m_TopicList[nIndex].WndVista32StartNode;
                    break;
                case OS.OSWindowsVista_64:
                    nStartNode = m_TopicList[nIndex].WndVista64StartNode;
                    break;
                case OS.OSWindows7_32:
                    nStartNode = m_TopicList[nIndex].Wnd732StartNode;
                    break;
                case OS.OSWindows7_64:
                    nStartNode = m_TopicList[nIndex].Wnd764StartNode;
                    break;
            }
            return nStartNode;
        }

        /* Private methods */
        void AddTopic(Topic topic)
        {
            m_TopicList.Add( topic );
        }

        void AddNode(Node node)
        {
            m_NodeList.Add( node );
        }

        /* Event processe methods */
        void OnLoadNode(object sender, CatHelpEvent.CatHelpEvent.LoadNodeEventArgs e)
        {
            // Runs once for each node record that NodeFile.Load raises, in file order, so list
            // positions follow the file.
            AddNode( e.mNode );
        }

        void OnLoadTopic(object sender, CatHelpEvent.CatHelpEvent.LoadTopicEventArgs e)
        {
            // Runs once for each data line of the topic file, so GetTopicAt's index matches line
            // order after the header.
            AddTopic( e.mTopic );
        }

        /* Attributes */
        private List<Node> m_NodeList;
        private List<Topic> m_TopicList;
    }
}
