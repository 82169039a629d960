/*
 * Runs the Level2 filter build of the language form as a worker. Run calls the form's
 * CreateLevel2Filter for the stored Level1 filter and logs any exception. It then posts
 * mCreateLevel2FilterThreadFinished to the form's thread whether or not the build succeeded.
 */
namespace CatLanguage.CreateLevel2FilterProcess
{
    using LorbeBex.ExceptionLog;
    using System;
    using System.Threading;

    /// <summary>
    /// Worker of the language form: builds the Level2 filter list of a Level1 filter, then posts
    /// the finish notice to the form's thread.
    /// </summary>
    public class CreateLevel2FilterProcess
    {
        private ManualResetEvent mEventStop;
        private ManualResetEvent mEventStopped;
        private global::LanguageForm.LanguageForm mMainForm;
        private string mszLevel1Filter;

        public CreateLevel2FilterProcess(ManualResetEvent eventStop, ManualResetEvent eventStopped, global::LanguageForm.LanguageForm form, string szLevel1Filter)
        {
            this.mEventStop = eventStop;
            this.mEventStopped = eventStopped;
            this.mMainForm = form;
            this.mszLevel1Filter = szLevel1Filter;
        }

        public void Run()
        {
            try
            {
                this.mMainForm.CreateLevel2Filter(this.mszLevel1Filter);
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed, so the form still gets its finish notice
                // below.
                ExceptionLog.Instance.Write("Unhandled exception on create level2 filter process", exception);
            }
            finally
            {
                // This is skipped when the form has no window handle, because BeginInvoke would
                // throw inside the finally block.
                if ((this.mMainForm != null) && this.mMainForm.IsHandleCreated)
                {
                    this.mMainForm.BeginInvoke(this.mMainForm.mCreateLevel2FilterThreadFinished);
                }
            }
        }
    }
}
