/*
 * Carries one item at a time from the file readers to their listener. NodeFile.Load calls a
 * LoadNodeEventHandler once per data line, passing a LoadNodeEventArgs that wraps the new node.
 * The topic handler and its arguments mirror the node pair.
 */
using System;
using CatHelpWizard.Data;

namespace CatHelpWizard.CatHelpEvent
{
    /// <summary>
    /// Events raised by the topic and node files, one per line read.
    /// </summary>
    public class CatHelpEvent
    {
        public delegate void LoadTopicEventHandler(object sender, LoadTopicEventArgs e);

        public delegate void LoadNodeEventHandler(object sender, LoadNodeEventArgs e);

        public class LoadTopicEventArgs : EventArgs
        {
            public LoadTopicEventArgs(Topic topic)
            {
                mTopic = topic;
            }

            /// <summary>
            /// A public field, read directly by the handler.
            /// </summary>
            public Topic mTopic;
        }

        public class LoadNodeEventArgs : EventArgs
        {
            public LoadNodeEventArgs(Node node)
            {
                mNode = node;
            }

            public Node mNode;
        }
    }
}
