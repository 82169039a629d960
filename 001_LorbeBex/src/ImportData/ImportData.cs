/*
 * Passes the import selection between callers through one locked static list. Write stores a copy
 * of the given list and Read hands back a fresh copy, so adding or removing imports or dates on
 * either side does not reach the stored list.
 */
using System.Collections.Generic;

namespace LorbeBex.ImportData
{
    /// <summary>
    /// The units and dates ticked in the import dialog, handed to the import worker in the same
    /// process.
    /// </summary>
    public static class ImportData
    {
        private static readonly object mLock = new object();

        private static List<Import> mImports = new List<Import>();

        public static void Write(List<Import> imports)
        {
            lock (mLock)
            {
                mImports = Copy(imports);
            }
        }

        public static void Read(ref List<Import> imports)
        {
            lock (mLock)
            {
                imports = Copy(mImports);
            }
        }

        /// <summary>
        /// Each Import is rebuilt with its serial number and dates, and an empty list gives an
        /// empty copy. A null list throws at the foreach, which leaves the stored list unchanged
        /// when Write is the caller.
        /// </summary>
        private static List<Import> Copy(List<Import> imports)
        {
            List<Import> copy = new List<Import>();
            foreach (Import import in imports)
            {
                Import item = new Import();
                item.SerialNumber = import.SerialNumber;
                item.Dates.AddRange(import.Dates);
                copy.Add(item);
            }
            return copy;
        }
    }
}
