using App;
using CatManager.ConnectionManager;
using ConfigurationData = LorbeBex.ConfigurationData.ConfigurationData;

namespace CatManager.CommonForm.CommonFormData
{
    /// <summary>
    /// The unit data the configuration download writes: a view of the session that the
    /// Configuration tab edits, not a store of its own.
    /// </summary>
    internal class CommonFormData
    {
        private static readonly CommonFormData instance = new CommonFormData();

        private CommonFormData()
        {
        }

        public static CommonFormData Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The unit's configuration; SBASRequestedIsOff tells whether the unit's SBAS is off now
        /// (identify stores "on" in IsCancelled).
        /// </summary>
        public ConfigurationData.UnitConfiguration CurrentConfiguration
        {
            get
            {
                ConfigurationData.UnitConfiguration configuration = CalibrationSession.Instance.UnitHeader.CurrentConfiguration;
                configuration.SBASRequestedIsOff = !CalibrationSession.Instance.IsCancelled;
                return configuration;
            }
        }

        public ConfigurationData.UnitConfigurationSettings CurrentConfigurationSettings
        {
            get { return CalibrationSession.Instance.UnitHeader.CurrentConfigurationSettings; }
        }

        /// <summary>
        /// The SBAS state the user asked for on the Configuration tab (IsReady is "on").
        /// </summary>
        public ConfigurationData.UnitConfiguration NewStoredConfiguration
        {
            get
            {
                ConfigurationData.UnitConfiguration configuration = new ConfigurationData.UnitConfiguration();
                configuration.SBASRequestedIsOff = !CalibrationSession.Instance.IsReady;
                return configuration;
            }
        }

        public CalSafeData UnitEcert
        {
            get { return CalibrationSession.Instance.CalSafe; }
        }

        /// <summary>
        /// True when a unit is identified.
        /// </summary>
        public bool DeviceValid()
        {
            return CalibrationSession.Instance.ValueOrigin == CalibrationSession.Origin.Internal
                && CalibrationSession.Instance.ConfirmResponse == CalibrationSession.Response.No;
        }
    }
}
