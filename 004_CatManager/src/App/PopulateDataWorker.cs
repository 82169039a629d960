/*
 * Loads logging data for the serial number the form displays, away from the UI thread. It reads
 * the data folder from the registry, runs a log file check for that serial, then reads the logging
 * index file whose name CatLoggingIndexData derives from the same serial. Exceptions are logged
 * and swallowed. The finally block then invokes the form's mPopulateThreadFinished delegate on the
 * UI thread when the form exists and has a window handle.
 */
using System;
using System.Text;
using System.Threading;
using LorbeBex.CatLoggingData;
using LorbeBex.ExceptionLog;

using LorbeBex.CatRegistry;

using CatManager.DataLogForm;
using CatManager.DataLogForm.DataLogFormData;


namespace App
{
    class PopulateDataWorker
    {
        private ManualResetEvent stopEvent;
        private ManualResetEvent stoppedEvent;
       
        private CatManager.DataLogForm.DataLogForm form;
        public PopulateDataWorker(ManualResetEvent stopEvent, ManualResetEvent stoppedEvent, DataLogForm form)
        {
            this.stopEvent = stopEvent;
            this.stoppedEvent = stoppedEvent;
            this.form = form;
        }
        public void Execute()
        {
            try
            {
                
                string dataFolder = string.Empty;
                LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref dataFolder);
                string serialNumber = DataLogFormData.Instance.DisplaySerialNumber;
                
                // The log file check runs before the index file is read, and both use the serial
                // number taken from DataLogFormData.
                LorbeBex.CatLoggingData.CatData.Instance.LogFileCheck(serialNumber);
                
                string indexFileName = CatLoggingIndexData.FileName(serialNumber);
                CatData.Instance.ReadLoggingIndexFile(indexFileName);

            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(StringTable.GetString(76105), ex);
            }
            finally
            {
                if (this.form != null)
                {
                    // Control.Invoke needs a window handle, so the callback is skipped if the form
                    // was never shown. Invoke blocks until the UI thread has run the callback.
                    if (this.form.IsHandleCreated)
                    {
                        this.form.Invoke(this.form.mPopulateThreadFinished, new object[] { });
                    }
                }

            }

        }
        private bool IsStopRequested()
        {
            // A zero timeout makes this a non-blocking poll; a pending stop is acknowledged by
            // setting stoppedEvent.
            if (this.stopEvent.WaitOne(0, true))
            {
                this.stoppedEvent.Set();
                return true;
            }
            return false;
        }
    }
}
