using System.Collections.Generic;
using System.IO;

using LorbeBex.CommonData;

namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// The logged days of one unit, kept in the data folder as "Idx" + serial + ".idx" beside the
    /// unit's log file, one "year month day" line per day; each day is held once, in date order.
    /// </summary>
    public class CatLoggingIndexData
    {
        internal const string FilePrefix = "Idx";
        internal const string FileExtension = ".idx";

        private readonly object mLock = new object();

        public List<Date> Date;

        public CatLoggingIndexData()
        {
            Date = new List<Date>();
        }

        public static string FileName(string serial)
        {
            return Path.Combine(CatLoggingData.DataFolder(), FilePrefix + CatLoggingData.SerialKey(serial) + FileExtension);
        }

        public string[] SerialNumberFiles()
        {
            return CatLoggingData.ListFiles(FilePrefix, FileExtension);
        }

        /// <summary>
        /// Adds a day unless the same day is already listed.
        /// </summary>
        public void Add(Date date)
        {
            lock (mLock)
            {
                if (!Date.Exists(d => d.Day == date.Day && d.Month == date.Month && d.Year == date.Year))
                {
                    // Kept in date order, so the lists show the days in order.
                    int key = (date.Year * 100 + date.Month) * 100 + date.Day;
                    int index = Date.FindIndex(d => (d.Year * 100 + d.Month) * 100 + d.Day > key);
                    Date.Insert(index < 0 ? Date.Count : index, new Date(date.Day, date.Month, date.Year));
                }
            }
        }

        /// <summary>
        /// Removes the days shown (in the current display format) in the list. Returns true when no
        /// day is left.
        /// </summary>
        public bool Delete(List<string> displayDates)
        {
            DateFormat format = LorbeBex.CatRegistry.CatRegistry.Instance.GetDateFormat();

            lock (mLock)
            {
                Date.RemoveAll(d => displayDates.Contains(d.ConvertDateToString(format)));
                return Date.Count == 0;
            }
        }

        /// <summary>
        /// Replaces the days of the instance passed with those of the file; a missing file gives none.
        /// </summary>
        public static bool Read(string path, ref CatLoggingIndexData data)
        {
            if (data == null)
            {
                data = new CatLoggingIndexData();
            }

            lock (data.mLock)
            {
                data.Date.Clear();

                if (!File.Exists(path))
                {
                    return false;
                }

                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split(' ');
                    if (parts.Length == 3)
                    {
                        data.Date.Add(new Date(byte.Parse(parts[2]), byte.Parse(parts[1]), short.Parse(parts[0])));
                    }
                }
            }

            return true;
        }

        public bool Write(string path)
        {
            lock (mLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));

                List<string> lines = new List<string>();
                foreach (Date date in Date)
                {
                    lines.Add(string.Format("{0} {1} {2}", date.Year, date.Month, date.Day));
                }

                File.WriteAllLines(path, lines.ToArray());
                return true;
            }
        }
    }
}
