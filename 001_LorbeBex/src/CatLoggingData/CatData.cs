using System.IO;

namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// The PC store of unit logs: the log and index of the unit last read.
    /// </summary>
    public class CatData
    {
        private static readonly CatData instance = new CatData();

        private readonly object mLock = new object();

        private CatLoggingIndexData mLoggingIndexData;

        public static CatData Instance
        {
            get { return instance; }
        }

        public CatLoggingData LoggingData { get; private set; }

        public CatLoggingIndexData LoggingIndexData
        {
            get { return mLoggingIndexData; }
        }

        private CatData()
        {
            LoggingData = new CatLoggingData();
            mLoggingIndexData = new CatLoggingIndexData();
        }

        /// <summary>
        /// Makes sure the folder of the unit's files exists; missing files are left to the writers.
        /// </summary>
        public void LogFileCheck(string serial)
        {
            lock (mLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(CatLoggingData.FileName(serial)));
            }
        }

        public bool ReadLoggingFile(string path)
        {
            lock (mLock)
            {
                return LoggingData.Read(path);
            }
        }

        public bool ReadLoggingIndexFile(string path)
        {
            lock (mLock)
            {
                return CatLoggingIndexData.Read(path, ref mLoggingIndexData);
            }
        }
    }
}
