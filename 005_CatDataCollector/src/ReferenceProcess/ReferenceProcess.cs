/*
 * Fills the form's data grid with reference data, logs any exception, and then, if the form still
 * has a window handle, invokes the form's finished delegate on its UI thread.
 */
namespace CatDataCollector.ReferenceProcess
{
    using LorbeBex.ExceptionLog;
    using System;
    using System.Threading;

    public class ReferenceProcess
    {
        private ManualResetEvent mEventStop;
        private ManualResetEvent mEventStopped;
        private CatDataForm mMainForm;

        public ReferenceProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, CatDataForm form)
        {
            this.mEventStop = eventStop;
            this.mEventStopped = eventStopped;
            this.mMainForm = form;
        }

        public void Run()
        {
            try
            {
                this.mMainForm.PopulateDataGridWithReference();
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("Unhandled exception on reference process", exception);
            }
            finally
            {
                // Invoke needs a created handle, and it blocks until the delegate has run on the
                // UI thread.
                if ((this.mMainForm != null) && this.mMainForm.IsHandleCreated)
                {
                    this.mMainForm.Invoke(this.mMainForm.mReferenceThreadFinished);
                }
            }
        }

        private bool ProcessFinish()
        {
            // A zero timeout polls without waiting; when a stop is seen, setting the stopped event
            // acknowledges it to the waiting side.
            if (this.mEventStop.WaitOne(0, true))
            {
                this.mEventStopped.Set();
                return true;
            }
            return false;
        }
    }
}
