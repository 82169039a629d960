using System.ComponentModel;

namespace CatManager.GpsMessage
{
    /// <summary>
    /// The satellite module the unit reports in reply word 3 of command 1201.
    /// </summary>
    public enum Module
    {
        None = 0,
        Unknown = 1,
        [Description("UC530")]
        Uc530 = 2,
        [Description("CAM-M8")]
        CamM8 = 3
    }
}
