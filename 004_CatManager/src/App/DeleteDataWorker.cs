/*
 * Runs a data delete for a DataLogForm away from the UI thread. It posts a localized start
 * message, polls the stop event once, then calls form.DeleteData. Exceptions are logged rather
 * than thrown. Whether the run deletes, stops early or fails, the finally block posts an end
 * message and a divider, then invokes the form's mDeleteThreadFinished delegate on the UI thread
 * when the form has a window handle.
 */
using LorbeBex.CatRegistry;
using LorbeBex.LanguageData;
using LorbeBex.ExceptionLog;

using CatManager.SystemMessageData;
using CatManager.DataLogForm;
using CatManager.DataLogForm.DataLogFormData;
using System;
using System.Threading;

namespace App
{
    class DeleteDataWorker
    {
        /// <summary>
        /// Polled by this worker to see whether the caller wants it to stop before the delete
        /// starts.
        /// </summary>
        private System.Threading.ManualResetEvent stopEvent;
        /// <summary>
        /// Set by this worker to acknowledge a stop request, so a caller waiting on it knows the
        /// delete was skipped.
        /// </summary>
        private System.Threading.ManualResetEvent stoppedEvent;
        /// <summary>
        /// Target of both DeleteData and the completion callback. If it is null, DeleteData throws,
        /// and that exception is caught and logged.
        /// </summary>
        private CatManager.DataLogForm.DataLogForm form;
        public DeleteDataWorker(ManualResetEvent stopEvent, ManualResetEvent stoppedEvent, DataLogForm form)
        {
            this.stopEvent = stopEvent;
            this.stoppedEvent = stoppedEvent;
            this.form = form;
        }
        public void Execute()
        {
            try
            {
                string startMessage = string.Empty;
                startMessage = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(
                    StringTable.GetString(75321), StringTable.GetString(75422));
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(startMessage,
                    CatManager.SystemMessageData.SytemMessageData.Message.Information);

                // The stop request is checked only once, before deleting, so a running DeleteData
                // is not interrupted. Returning here still runs the finally block.
                if (this.IsStopRequested())
                {
                    return;
                }

                this.form.DeleteData();
            }
            catch (Exception ex)
            {
                // The exception is swallowed so the finally block can still notify the form.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(StringTable.GetString(75451), ex);
            }
            finally
            {
                string endMessage = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(
                    StringTable.GetString(75486), StringTable.GetString(75589));
                CatManager.SystemMessageData.SytemMessageData.Instance.Text(endMessage,
                    CatManager.SystemMessageData.SytemMessageData.Message.Information);
                CatManager.SystemMessageData.SytemMessageData.Instance.Divider(
                    CatManager.SystemMessageData.SytemMessageData.Message.Information);

                if (this.form != null)
                {
                    // Control.Invoke needs a created window handle, so without this check it would
                    // throw when the form was never shown or has already been destroyed.
                    if (this.form.IsHandleCreated)
                    {
                        // Invoke blocks this thread until the UI thread has run the callback. Its
                        // return value is not read.
                        object deleteThreadFinishedRes =
                            this.form.Invoke(
                                this.form.mDeleteThreadFinished, new object[] { });
                    }
                }
            }
        }
        private bool IsStopRequested()
        {
            // A zero timeout makes this a non-blocking check of the stop event.
            if (this.stopEvent.WaitOne(0, true))
            {
                this.stoppedEvent.Set();
                return true;
            }
            return false;
        }
    }
}
