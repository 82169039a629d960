/*
 * Watches for a USB device of one setup class and mirrors whether it is there into the shared
 * CalibrationSession's ConfirmResponse: No while present, Yes while absent. Run sets up the USB
 * interface once, then checks for the device about once a second. When the session value differs
 * from the device state, it writes the new value and synchronously asks the form to refresh its
 * USB status. The owner signals eventStop to end the loop, and CheckStop answers by setting
 * eventStopped. Errors go to the exception log instead of being thrown.
 */
using System;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using App;
using LorbeBex.ExceptionLog;
using LorbeBex.UsbInterface;

namespace CatManager.ConnectionManager
{
    public class USBConnectionThread
    {
        /// <summary>
        /// Signalled by the owner to end polling; the loop also waits on it, so a signal cuts the
        /// one-second pause short.
        /// </summary>
        private ManualResetEvent eventStop;
        /// <summary>
        /// Set only by CheckStop once the stop request is seen, so the owner can wait for the loop
        /// to finish.
        /// </summary>
        private ManualResetEvent eventStopped;
        private CatForm catForm;
        /// <summary>
        /// Overwritten each pass with the value matching the current device state before the
        /// comparison, so it is the target value, not the previous pass's state.
        /// </summary>
        private CalibrationSession.Response lastResponse;

        public USBConnectionThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, CatForm form)
        {
            this.eventStop = eventStop;
            this.eventStopped = eventStopped;
            catForm = form;
            lastResponse = CalibrationSession.Response.Yes;
        }

        public void Run()
        {
            try
            {
                UsbInterface.New();
                UsbInterface.Initialise();

                while (true)
                {
                    bool present = UsbPresent("{25dbce51-6c8f-4a72-8a6d-b54c2b4fc835}"); // Check for the port being valid
                    // Read before any write so the session and form change only on a transition.
                    // For example, if the device appears while the session holds Yes, the target
                    // is No, so the session becomes No and the form refreshes once; on the next
                    // pass No equals No and nothing happens.
                    CalibrationSession.Response current = CalibrationSession.Instance.ConfirmResponse;

                    if (present)
                    {
                        lastResponse = CalibrationSession.Response.No;
                        if (current != lastResponse)
                        {
                            CalibrationSession.Instance.ConfirmResponse = CalibrationSession.Response.No;
                            // Invoke runs the refresh on the form's UI thread and blocks this
                            // thread until it returns.
                            catForm.Invoke(new MethodInvoker(UpdateStatusPresent));
                        }
                    }
                    else
                    {
                        lastResponse = CalibrationSession.Response.Yes;
                        if (current != lastResponse)
                        {
                            CalibrationSession.Instance.ConfirmResponse = CalibrationSession.Response.Yes;
                            catForm.Invoke(new MethodInvoker(UpdateStatusAbsent));
                        }
                    }
                    // Polls the device once a second, until the window stops the watcher.
                    eventStop.WaitOne(1000);
                    if (CheckStop())
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends polling here; eventStopped is set only through CheckStop.
                ExceptionLog.Instance.Write("USBConnectionThread.Run() error", ex);
            }
        }

        /// <summary>
        /// Lists present devices across all classes and returns true on the first whose setup-class
        /// text equals deviceClass, ignoring case. A malformed GUID or a failed enumeration is
        /// logged and gives false.
        /// </summary>
        private bool UsbPresent(string deviceClass)
        {
            try
            {
                Guid classGuid = new Guid(deviceClass);
                using (DeviceDriverList driverList = new DeviceDriverList(classGuid, "ConnectionThread.USBPresent", IntPtr.Zero, Digcf.Present | Digcf.AllClasses))
                {
                    foreach (DeviceInfoData deviceInfo in driverList.EnumDeviceInfo())
                    {
                        if (string.Compare(deviceInfo.SetupClass.ToString(), deviceClass, true) == 0)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ConnectionThread.USBPresent() error", ex);
                return false;
            }
        }

        /// <summary>
        /// Queries WMI for a Plug and Play entity with one fixed device ID, returning true when any
        /// match comes back and false on error.
        /// </summary>
        private bool DetectDevice()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE DeviceID='USB\\\\VID_046D&PID_C626&MI_03\\\\6&2CB7074A&0&0003'");
                return searcher.Get().Count > 0;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("USBConnectionThread.DetectDevice() error", ex);
                return false;
            }
        }

        private bool CheckStop()
        {
            try
            {
                // A zero timeout tests the event without blocking.
                if (eventStop.WaitOne(0, true))
                {
                    eventStopped.Set();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("USBConnectionThread.CheckStop() error", ex);
                return false;
            }
        }

        private void UpdateStatusPresent()
        {
            catForm.UpdateUSBConnectionStatus();
        }

        private void UpdateStatusAbsent()
        {
            catForm.UpdateUSBConnectionStatus();
        }
    }
}
