/*
 * Appends timestamped messages to a SystemMessage.log file inside the data folder given by
 * CatRegistry, through a single lazily created instance. The first read of Instance builds the
 * path and creates the folder and an empty log file if they are missing. On failure it logs the
 * exception and shows a warning box instead of throwing. Write opens the file in append mode for
 * each message, writes a time and date line and then the message, and reports failures the same
 * way.
 */
using System;
using System.IO;
using System.Windows.Forms;

using LorbeBex.CatRegistry;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;


namespace CatManager.SystemMessageLog
{
    public class SystemMessageLog
    {
        static SystemMessageLog m_Instance;
        /// <summary>
        /// Holds the data folder until the constructor appends the file name, and from then on the
        /// full log file path used by Write.
        /// </summary>
        private string m_SystemMassageLogPath;
        
        private SystemMessageLog()
        {
            m_SystemMassageLogPath = string.Empty;

            // Fills the path by reference with the data folder location.
            CatRegistry.Instance.GetDataFolder(ref m_SystemMassageLogPath);

            if (!Directory.Exists(m_SystemMassageLogPath))
            {
                try
                {
                    DirectoryInfo newDir = Directory.CreateDirectory(m_SystemMassageLogPath);
                }
                catch (Exception Ex)
                {
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Could not create the CAT data directory", Ex);

                    string szReloadTagCaption = LanguageData.Instance.GetTagFromName("CONFORM_EXCEPTION_CAPTION", "ERROR");
                    string szReloadTagText = LanguageData.Instance.GetTagFromName("CONFORM_CREATE_DATA_FOLDER_EXCEPTION", "Could not create data directory on the local PC.\nIf the condition persists please contact your system administrator!");

                    DialogResult Result = MessageBox.Show(szReloadTagText, szReloadTagCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // The file name is appended even when the folder could not be created, so the step
            // below may then fail and show a second warning.
            m_SystemMassageLogPath = Path.Combine(m_SystemMassageLogPath, "SystemMessage.log");
            if (!File.Exists(m_SystemMassageLogPath))
            {
                try
                {
                    // File.Create returns an open stream; closing it at once leaves an empty file
                    // and frees the handle before Write opens the file again.
                    FileStream fsSystemMassageLog = File.Create(m_SystemMassageLogPath);
                    fsSystemMassageLog.Close();
                }
                catch (Exception Ex)
                {
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Failed to create the new .log file", Ex);

                    string szReloadTagCaption = LanguageData.Instance.GetTagFromName("CONFORM_EXCEPTION_CAPTION", "ERROR");
                    string szReloadTagText = LanguageData.Instance.GetTagFromName("CONFORM_CREATE_LOG_FILE_EXCEPTION", "Could not create the log file in the data directory on the local PC.\nIf the condition persists please contact your system administrator!");

                    DialogResult Result = MessageBox.Show(szReloadTagText, szReloadTagCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        
       

        public static SystemMessageLog Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new SystemMessageLog();

                return m_Instance;
            }
        }


        public void Write(string szSystemMessage)
        {
            try
            {
                // AppendText creates the file if it is missing and writes at its end, so each call
                // adds two lines: the long time and long date, then the message.
                StreamWriter sw = File.AppendText(m_SystemMassageLogPath);
                sw.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                sw.WriteLine(szSystemMessage);

                sw.Flush();
                sw.Close();

              }
            catch (Exception Ex)
            {
                // The failure is logged and shown to the user but not rethrown, so the caller
                // carries on.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Mailbox data exception (Write Shortcut Record)", Ex);              
                string szErrorTagCaption = LanguageData.Instance.GetTagFromName("CONFORM_EXCEPTION_CAPTION", "ERROR");
                string szErrorTagText = LanguageData.Instance.GetTagFromName("DATA_EXCEPTION_WRITE_SHORTCUT_RECORD", "There is a problem writing the shortcut record to the data file.\nIf the fault persists, please contact your system administrator!");
                MessageBox.Show(szErrorTagText, szErrorTagCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            }
        }
    }
}
