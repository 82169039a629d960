using System;
using System.Collections.Generic;
using System.IO;

namespace LorbeBex.SelectionData
{
    /// <summary>
    /// The selection handed from CatManager's Data Logs tab to CatDataCollector: a file in the data
    /// folder, one line per unit, the serial then its dates, separated by tabs.
    /// </summary>
    public static class SelectionData
    {
        private const string SelectionFileName = "Selection.sel";

        private static readonly object mLock = new object();

        private static string FileName()
        {
            string folder = string.Empty;
            LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref folder);
            return Path.Combine(folder, SelectionFileName);
        }

        /// <summary>
        /// Replaces the stored selection.
        /// </summary>
        public static void Write(List<Selection> selections)
        {
            lock (mLock)
            {
                string path = FileName();
                Directory.CreateDirectory(Path.GetDirectoryName(path));

                List<string> lines = new List<string>();
                foreach (Selection selection in selections)
                {
                    List<string> fields = new List<string>();
                    fields.Add(Uri.EscapeDataString(selection.SerialNumber ?? string.Empty));
                    foreach (string date in selection.Dates)
                    {
                        fields.Add(Uri.EscapeDataString(date));
                    }
                    lines.Add(string.Join("\t", fields.ToArray()));
                }

                File.WriteAllLines(path, lines.ToArray());
            }
        }

        /// <summary>
        /// Reads the stored selection into the list (a missing store gives an empty list). Serials
        /// come back with ':' as the separator at index 2, whichever separator the writer used, as
        /// the viewer's unit nodes show them.
        /// </summary>
        public static void Read(ref List<Selection> selections)
        {
            if (selections == null)
            {
                selections = new List<Selection>();
            }

            selections.Clear();

            lock (mLock)
            {
                string path = FileName();
                if (!File.Exists(path))
                {
                    return;
                }

                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Length == 0)
                    {
                        continue;
                    }

                    string[] fields = line.Split('\t');
                    Selection selection = new Selection();

                    string serial = Uri.UnescapeDataString(fields[0]);
                    if (serial.Length > 2)
                    {
                        serial = serial.Substring(0, 2) + ":" + serial.Substring(3);
                    }
                    selection.SerialNumber = serial;

                    for (int i = 1; i < fields.Length; i++)
                    {
                        selection.Dates.Add(Uri.UnescapeDataString(fields[i]));
                    }

                    selections.Add(selection);
                }
            }
        }
    }
}
