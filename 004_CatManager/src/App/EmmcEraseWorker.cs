/*
 * Clears a data logger's eMMC storage on a worker thread and reports each stage through localized
 * system messages and the shared DataLogFormData status flag. EraseEmmc checks the stop event
 * once. It refuses when the current configuration has data logging disabled, then initialises an
 * EmmcMessage and erases a fixed sector range; any nonzero return ends the run with warnings. The
 * finally block posts a stopped message and signals the owning form on success, failure,
 * cancellation and exception alike.
 */
using System;
using System.Threading;
using LorbeBex;
using LorbeBex.ConfigurationData;
using CatManager.DataLogForm;
using CatManager.DataLogForm.DataLogFormData;
using CatManager.EmmcMessage;
using CatManager.SystemMessageData;
using ExceptionLog = LorbeBex.ExceptionLog;
using LanguageData = LorbeBex.LanguageData;

namespace App
{
    internal class EmmcEraseWorker
    {
        /// <summary>
        /// Shared with the thread's owner: stopEvent is polled for a cancellation request, and
        /// stoppedEvent is set to acknowledge it.
        /// </summary>
        private ManualResetEvent stopEvent;
        private ManualResetEvent stoppedEvent;
        /// <summary>
        /// May be null; when it is set and has a window handle, its mClearThreadFinished delegate
        /// runs on the UI thread once the erase ends.
        /// </summary>
        private DataLogForm dataLogForm;

        public EmmcEraseWorker(
            ManualResetEvent eventStop,
            ManualResetEvent eventStopped,
            DataLogForm form)
        {
            stopEvent = eventStop;
            stoppedEvent = eventStopped;
            dataLogForm = form;
        }

        public void EraseEmmc()
        {
            try
            {
                string message = string.Empty;
                message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_STARTING", "LOGGER_STARTING");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                // The shown data is cleared before the stop check, so a cancelled run still leaves
                // the log cleared.
                DataLogFormData.Instance.Clear();
                // Cancellation is checked only here; once initialisation starts, the erase runs to
                // its end regardless of stopEvent.
                if (IsStopped())
                {
                    return;
                }

                // Status stays true only if every step succeeds, because each failure path below
                // resets it to false before returning.
                DataLogFormData.Instance.Status = true;
                int itemp = 0;
                if (CalibrationSession.Instance.UnitHeader.CurrentConfiguration.DataLogging ==
                    ConfigurationData.DataLogging.DISABLED)
                {
                    message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_EMMC_COMMS_FAILED",
                        "LOGGER_EMMC_COMMS_FAILED");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    DataLogFormData.Instance.Status = false;
                    return;
                }

                message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_INIT", "LOGGER_INIT");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                EmmcMessage emmcMessage = new EmmcMessage();
                // Initialise and EraseSectors both signal success with zero, and any other value
                // is treated as failure.
                itemp = emmcMessage.Initialise();

                if (itemp != 0)
                {
                    message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_INIT_FAILED",
                        "LOGGER_INIT_FAILED");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_NOT_STARTED",
                        "LOGGER_NOT_STARTED");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    DataLogFormData.Instance.Status = false;
                    return;
                }

                message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_STARTING", "LOGGER_STARTING");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                uint startAddress = 3801088;
                uint eraseBlockCount = 22;
                // The start address and block count are fixed values passed through unchanged.
                itemp = emmcMessage.EraseSectors(startAddress, eraseBlockCount);
                if (itemp != 0)
                {
                    message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_ERASE_FAILED",
                        "LOGGER_ERASE_FAILED");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_NOT_STARTED",
                        "LOGGER_NOT_STARTED");
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Warning);
                    DataLogFormData.Instance.Status = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the caller's thread ends normally, with
                // Status false.
                ExceptionLog.ExceptionLog.Instance.Write("DataLoggerThread.ThreadFunction", ex);
                DataLogFormData.Instance.Status = false;
            }
            finally
            {
                // Every return above also passes through here, so the stopped message and divider
                // appear after every run, including a successful one.
                string message = LanguageData.LanguageData.Instance.GetTagFromName("LOGGER_STOPPED",
                    "LOGGER_STOPPED");
                SytemMessageData.Instance.Text(message, SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);

                // IsHandleCreated skips forms whose window does not exist yet or has been
                // destroyed; Invoke blocks this thread until the UI thread has run the delegate.
                if (dataLogForm != null &&
                    dataLogForm.IsHandleCreated)
                {
                    dataLogForm.Invoke(
                        dataLogForm.mClearThreadFinished);
                }
            }
        }

        /// <summary>
        /// A zero timeout makes this a non-blocking poll; when stopEvent is signalled, stoppedEvent
        /// is set as acknowledgement before returning true.
        /// </summary>
        private bool IsStopped()
        {
            if (stopEvent.WaitOne(0, true))
            {
                stoppedEvent.Set();
                return true;
            }

            return false;
        }
    }
}
