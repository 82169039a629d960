/*
 * Polls internet reachability on a background thread and mirrors the result into the shared
 * CalibrationSession availability, refreshing the CatForm display only when that value changes. On
 * each pass, Run tests the connection through WebServiceInterface and maps the result to an
 * Availability value. It compares that value with the session's current one; on a change it writes
 * the session and marshals UpdateInternetConnectionStatus onto the UI thread. Between passes it
 * waits up to five seconds on stopEvent and exits once that event is signalled, setting
 * stoppedEvent as acknowledgement.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using LorbeBex;
using LorbeBex.ConfigurationData;
using LorbeBex.ExceptionLog;
using LorbeBex.WebServiceInterface;


namespace CatManager.ConnectionManager
{
    public class InternetConnectionThread
    {
        private ManualResetEvent stopEvent;
        private ManualResetEvent stoppedEvent;
        private CatForm form;

        /// <summary>
        /// Instance of the internet connection status
        /// </summary>
        private App.CalibrationSession.Availability internetConnectionStatus;

        /// <summary>
        /// Construct an instance of InternetConnectionThread.
        /// </summary>
        public InternetConnectionThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, CatForm form)
        {
            stopEvent = eventStop;
            stoppedEvent = eventStopped;
            this.form = form;

            // Assume "No Internet Connection".
            internetConnectionStatus = App.CalibrationSession.Availability.Available;
        }

        /// <summary>
        /// Thread function for updating Internet connection status.
        /// </summary>
        public void Run()
        {
            try
            {
                while (true)
                {
                    string message = string.Empty;
                    // The previous value is read from the shared session, not from the local
                    // field, so a change made elsewhere is also compared against.
                    App.CalibrationSession.Availability oldInternetConnectionStatus =
                        App.CalibrationSession.Instance.CalibrationAvailability;
                    if (WebServiceInterface.Instance.TestInternetConnection(ref message))
                    {
                        internetConnectionStatus =
                            App.CalibrationSession.Availability.Unavailable;
                        // Each branch writes the session and updates the form only when the value
                        // differs, so a steady connection state causes no UI calls.
                        if (oldInternetConnectionStatus !=
                            App.CalibrationSession.Availability.Unavailable)
                        {
                            App.CalibrationSession.Instance.CalibrationAvailability =
                                App.CalibrationSession.Availability.Unavailable;
                            // Invoke runs the update synchronously on the UI thread; any exception
                            // it throws leaves the loop through the outer catch, ending monitoring
                            // without setting stoppedEvent.
                            object res = form.Invoke(
                                (MethodInvoker)(() => form.UpdateInternetConnectionStatus()));
                        }
                    }
                    else
                    {
                        internetConnectionStatus =
                            App.CalibrationSession.Availability.Available;
                        if (oldInternetConnectionStatus !=
                            App.CalibrationSession.Availability.Available)
                        {
                            App.CalibrationSession.Instance.CalibrationAvailability =
                                App.CalibrationSession.Availability.Available;
                            object res = form.Invoke(
                                (MethodInvoker)(() => form.UpdateInternetConnectionStatus()));
                        }
                    }

                    // wait for five seconds, until the window stops the watcher
                    stopEvent.WaitOne(5000);
                    // The timed wait returns early once stopEvent is set, so a stop request ends
                    // the pause at once and IsStopped then confirms it.
                    if (IsStopped())
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("InternetConnectionThread.Run", ex);
            }
        }

        /// <summary>
        /// Any exception from the poll is logged and reported as not stopped, so the loop carries
        /// on.
        /// </summary>
        private bool IsStopped()
        {
            try
            {
                if (stopEvent.WaitOne(0, true))
                {
                    stoppedEvent.Set();
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("InternetConnectionThread.isStopped", ex);
                return false;
            }
        }
    }
}
