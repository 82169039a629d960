using System;

namespace LorbeBex.UsbInterface
{
    /// <summary>
    /// Which devices a DeviceDriverList enumerates.
    /// </summary>
    [Flags]
    public enum Digcf
    {
        Present = 0x02,
        AllClasses = 0x04
    }
}
