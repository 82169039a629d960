/*
 * Funnels every Write overload into Append, which formats one entry as local timestamp, bracketed
 * process name and text, plus the exception's ToString when one is given, then appends it to the
 * log file under a lock. One instance is shared through Instance, and the file path and process
 * name are looked up on first use and cached. Any exception raised inside Append is caught and
 * dropped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace LorbeBex.ExceptionLog
{
    #region Documentation Tags
    /// <summary>
    /// Appends entries to CatException.log in the log folder. Writes are serialised, and a
    /// failure to write is swallowed: the log is called from catch blocks and worker threads.
    /// </summary>
    #endregion
    public class ExceptionLog
    {
        private const string LOG_FILE_NAME = "CatException.log";

        private static readonly object instanceLock = new object();
        /// <summary>
        /// Volatile so that a thread taking the unlocked fast path in Instance reads the reference
        /// only after the object is fully built.
        /// </summary>
        private static volatile ExceptionLog instance;
        private readonly object writeLock = new object();
        private string logFile;
        private string processName;

        private ExceptionLog()
        {
        }

        public static ExceptionLog Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        // Checked again under the lock, because two threads that both saw null at
                        // the first check would otherwise each create an instance.
                        if (instance == null)
                        {
                            instance = new ExceptionLog();
                        }
                    }
                }
                return instance;
            }
        }

        // The log folder is read straight from the stored settings (without the CatRegistry
        // singleton, which itself writes here on failure).
        private string LogFile
        {
            get
            {
                // The path is resolved once per instance and then cached, so a later change of the
                // stored LogFolder does not move the log.
                if (logFile == null)
                {
                    string folder = CatRegistry.CatRegistry.ReadStoredValue("LogFolder") ?? CatRegistry.CatRegistry.DefaultFolder("Logs");
                    logFile = Path.Combine(CatRegistry.CatRegistry.EnsureFolder(folder), LOG_FILE_NAME);
                }
                return logFile;
            }
        }

        public void Write(string text)
        {
            Append(text, null);
        }

        public void Write(string text, Exception ex)
        {
            Append(text, ex);
        }

        public void Write(MethodBase method, Exception ex)
        {
            // A null method logs an empty text line with the exception. Otherwise the text joins
            // the type name and the method signature, for example "Ns.Foo.Void Run()".
            Append((method == null) ? string.Empty : method.DeclaringType + "." + method, ex);
        }

        private void Append(string text, Exception ex)
        {
            try
            {
                StringBuilder entry = new StringBuilder();
                entry.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                if (processName == null)
                {
                    processName = Process.GetCurrentProcess().ProcessName;
                }
                entry.Append(" [").Append(processName).Append("] ");
                entry.AppendLine(text);
                if (ex != null)
                {
                    entry.AppendLine(ex.ToString());
                }
                // Only the file I/O is locked. The entry is built beforehand, so the lock is held
                // briefly and each entry reaches the file in one write.
                lock (writeLock)
                {
                    // FileMode.Append creates a missing file and seeks to its end, and ReadWrite
                    // sharing lets other open handles coexist. Disposing both objects flushes the
                    // entry before the lock is released.
                    using (FileStream stream = new FileStream(LogFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                    {
                        writer.Write(entry.ToString());
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
