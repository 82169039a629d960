using System;
using System.Collections.Generic;

namespace LorbeBex.UsbInterface
{
    /// <summary>
    /// The devices of a setup class that are plugged in. The locator unit counts as plugged in
    /// while it answers on its link.
    /// </summary>
    public class DeviceDriverList : IDisposable
    {
        private readonly Guid classGuid;

        public DeviceDriverList(Guid classGuid, string caller, IntPtr hwndParent, Digcf flags)
        {
            this.classGuid = classGuid;
        }

        public IEnumerable<DeviceInfoData> EnumDeviceInfo()
        {
            if (UsbInterface.UnitAnswers())
            {
                yield return new DeviceInfoData(classGuid.ToString("B"));
            }
        }

        public void Dispose()
        {
        }
    }
}
