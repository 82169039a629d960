/*
 * Runs the language form's table build as a worker. Run calls the form's CreateDataTable with the
 * two filters it was given and logs any exception. It then always posts the form's
 * mCreateDataTableThreadFinished delegate to the form's thread, so the finish handling runs on the
 * UI thread.
 */
namespace CatLanguage.CreateDataTableProcess
{
    using LorbeBex.ExceptionLog;
    using System;
    using System.Threading;

    /// <summary>
    /// Worker of the language form: builds the language table for the two filters, then posts
    /// the finish notice to the form's thread.
    /// </summary>
    public class CreateDataTableProcess
    {
        private ManualResetEvent mEventStop;
        private ManualResetEvent mEventStopped;
        private global::LanguageForm.LanguageForm mMainForm;
        private string mszLevel1Filter;
        private string mszLevel2Filter;

        public CreateDataTableProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, global::LanguageForm.LanguageForm form, string szLevel1Filter, string szLevel2Filter)
        {
            this.mEventStop = eventStop;
            this.mEventStopped = eventStopped;
            this.mMainForm = form;
            this.mszLevel1Filter = szLevel1Filter;
            this.mszLevel2Filter = szLevel2Filter;
        }

        public void Run()
        {
            try
            {
                this.mMainForm.CreateDataTable(this.mszLevel1Filter, this.mszLevel2Filter);
            }
            catch (Exception exception)
            {
                // Catching here keeps an exception from leaving the worker unhandled, and the
                // finish notice is still posted afterwards.
                ExceptionLog.Instance.Write("Unhandled exception on create data table process", exception);
            }
            finally
            {
                // BeginInvoke needs a window handle. A form that has not been shown yet, or has
                // already been closed, has none, so the notice is skipped rather than thrown from
                // the finally block.
                if ((this.mMainForm != null) && this.mMainForm.IsHandleCreated)
                {
                    this.mMainForm.BeginInvoke(this.mMainForm.mCreateDataTableThreadFinished);
                }
            }
        }
    }
}
