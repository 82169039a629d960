/*
 * Holds a serial number and date strings; Clear resets both to empty for reuse.
 */
using System.Collections.Generic;

namespace LorbeBex.ImportData
{
    public class Import
    {
        public string SerialNumber;
        public List<string> Dates;

        public Import()
        {
            SerialNumber = string.Empty;
            Dates = new List<string>();
        }

        public void Clear()
        {
            SerialNumber = string.Empty;
            // Empties the existing list in place rather than replacing it.
            Dates.Clear();
        }
    }
}
