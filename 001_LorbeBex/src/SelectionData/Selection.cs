using System.Collections.Generic;

namespace LorbeBex.SelectionData
{
    /// <summary>
    /// One unit's dates chosen for the viewer.
    /// </summary>
    public class Selection
    {
        public string SerialNumber;
        public List<string> Dates;

        public Selection()
        {
            SerialNumber = string.Empty;
            Dates = new List<string>();
        }
    }
}
