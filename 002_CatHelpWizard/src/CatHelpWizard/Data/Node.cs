namespace CatHelpWizard.Data
{
    /// <summary>
    /// One step of the wizard, read from a line of the node file; topics name their first step by
    /// this ID.
    /// </summary>
    public class Node
    {
        /* Properties */
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /* Public methods */
        public Node( )
        {
            // -1 marks a node that is not in the file, as for Topic.
            m_ID = -1;
        }

        /* Attributes */
        private int m_ID;
    }
}
