/*
 * Holds one shared boolean status for the configuration form, reached through a single lazily
 * created instance; the constructor and Clear both set it to false.
 */
using System.Management;

using LorbeBex.LanguageData;
using LorbeBex.ExceptionLog;

namespace CatManager.ConfigurationForm.ConfigurationFormData
{
    public class ConfigurationFormData
    {
        static ConfigurationFormData m_Instance;

        private bool m_Status;

        private ConfigurationFormData()
        {
            m_Status = false;
        }

        public bool Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }
       

        public void Clear()
        {
            m_Status = false;
          
        }

       
        public static ConfigurationFormData Instance
        {
            get
            {
                // Built on the first read of Instance; every later read returns that same object.
                if (m_Instance == null)
                    m_Instance = new ConfigurationFormData();

                return m_Instance;
            }
        }
    }
}
