/*
 * Loads the parent form's grid with reference data and logs any exception it throws. In every case
 * it then asks the form, through Invoke on the form's own thread, to run its finished delegate.
 * The stop and stopped events support a non-blocking stop check.
 */
using System;
using System.Threading;
using LorbeBex.ExceptionLog;

namespace CatDataCollector.ReferenceProcess
{
    public class ReferenceProcess
    {
        private ManualResetEvent mStopEvent;
        private ManualResetEvent mStoppedEvent;
        private CatDataForm mParentForm;

        public ReferenceProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, CatDataForm form)
        {
            mStopEvent = eventStop;
            mStoppedEvent = eventStopped;
            mParentForm = form;
        }

        public void Run()
        {
            try
            {
                mParentForm.PopulateDataGridWithReference();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("ReferenceProcess.Run", ex);
            }
            finally
            {
                // Invoke throws when the form's window handle does not exist yet, so the callback
                // is skipped in that case.
                if (mParentForm != null && mParentForm.IsHandleCreated)
                    mParentForm.Invoke(mParentForm.mReferenceThreadFinished);
            }
        }

        private bool WaitIfStopped()
        {
            // A zero timeout polls without blocking. When a stop is requested, it signals the
            // stopped event and reports true.
            if (mStopEvent.WaitOne(0, true))
            {
                bool mStop = mStoppedEvent.Set();
                return true;
            }
            return false;
        }
    }
}
