/*
 * Runs web-service connection work for a CatForm, meant to be called from a worker thread.
 * RunConnect and RunDelete first call Ping. Ping sets the shared CalibrationSession switch state
 * from a web-service ping and a registered-user check, and shows a login dialog on the form's
 * thread when no registered user exists. RunConnect then calls UpdateWorker.Send when the state is
 * the enum's default value, and RunDelete edits the stored user's record when the state is On. In
 * their finally blocks, all three Run methods invoke a finished delegate on the form when the form
 * exists and has a handle, so the form is notified even after an exception.
 */
namespace CatManager.ConnectionManager
{
    using App;
    using LorbeBex.CatRegistry;
    using LorbeBex.CommonData;
    using LorbeBex.ExceptionLog;
    using LorbeBex.LanguageData;
    using LorbeBex.WebServiceInterface;
    using CatManager.SystemMessageData;
    using System;
    using System.Threading;
    using System.Windows.Forms;

    public class WebServiceConnectionThread
    {
        /// <summary>
        /// Both events are supplied by the caller: StopThread polls mEventStop and answers by
        /// setting mEventStopped.
        /// </summary>
        private ManualResetEvent mEventStop;
        private ManualResetEvent mEventStopped;
        private CatForm mParentForm;
        /// <summary>
        /// Static, so all instances share it. Ping creates it the first time it needs to show the
        /// login form.
        /// </summary>
        private static MethodInvoker mShowLoginFormInvoker;

        public WebServiceConnectionThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, CatForm form)
        {
            this.mEventStop = eventStop;
            this.mEventStopped = eventStopped;
            this.mParentForm = form;
        }

        public void RunDelete()
        {
            try
            {
                this.Ping();
                // Proceeds only when Ping left the state On, for example after a failed ping or a
                // login that still produced no registered user.
                if (CalibrationSession.Instance.SwitchState == CalibrationSession.OnOff.On)
                {
                    User user = new User();
                    bool flag = user.ReadFromRegistry();
                    // Continues only if a user record is found for the credentials read from the
                    // registry.
                    if (user.GetUserRecord())
                    {
                        string error = string.Empty;
                        // Renames the account to a fixed prefix plus the current user name, and
                        // passes every other field back unchanged from the fetched record.
                        int result = WebServiceInterface.Instance.EditUserRecord(user.UserName, user.Password, "UNREADABLE_STRING" + user.UserName, user.Password, user.RealName, user.Access, user.Company, user.AddressLine1, user.AddressLine2, user.PostCode, user.County, user.Country, user.Telephone, user.Mobile, user.SmtpMailServer, user.EcertCount, user.Advanced, user.Notification, user.MarketingNotification, ref error);
                        // The stored credentials are cleared whatever the web-service result was.
                        CatRegistry.Instance.SetUsername(string.Empty);
                        CatRegistry.Instance.SetPassword(string.Empty);
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WebServiceConnectionThread.Run", exception);
            }
            finally
            {
                // Control.Invoke needs a created window handle. Invoke also blocks until the UI
                // thread has run the delegate.
                if ((this.mParentForm != null) && this.mParentForm.IsHandleCreated)
                {
                    this.mParentForm.Invoke(this.mParentForm.mWebServiceConnectionThreadFinished, new object[] { true });
                }
            }
        }

        public void RunConnect()
        {
            try
            {
                this.Ping();
                // Compares against the enum's zero value, the same test Ping makes before it
                // changes the state.
                if (CalibrationSession.Instance.SwitchState == default(CalibrationSession.OnOff))
                {
                    UpdateWorker.Send();
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WebServiceConnectionThread.Run", exception);
            }
            finally
            {
                if ((this.mParentForm != null) && this.mParentForm.IsHandleCreated)
                {
                    this.mParentForm.Invoke(this.mParentForm.mWebServiceConnectionThreadFinished, new object[] { true });
                }
            }
        }

        public void RunRefresh()
        {
            // Does no work of its own; it only signals the refresh-finished delegate.
            try
            {
            }
            finally
            {
                if ((this.mParentForm != null) && this.mParentForm.IsHandleCreated)
                {
                    this.mParentForm.Invoke(this.mParentForm.mWebServiceRefreshConnectionThreadFinished, new object[] { true });
                }
            }
        }

        private bool StopThread()
        {
            try
            {
                // A zero timeout polls the event without blocking. The true argument exits the
                // synchronization context before the wait.
                if (this.mEventStop.WaitOne(0, true))
                {
                    this.mEventStopped.Set();
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                ExceptionLog.Instance.Write("WebServiceConnectionThread.StopThread", exception);
                return false;
            }
        }

        private void Ping()
        {
            try
            {
                string pogErrorMsg = string.Empty;
                // From the default state, the state is set to On without calling the web service.
                if (CalibrationSession.Instance.SwitchState == default(CalibrationSession.OnOff))
                {
                    CalibrationSession.Instance.SwitchState = CalibrationSession.OnOff.On;
                }
                else if (!WebServiceInterface.Instance.Ping(ref pogErrorMsg))
                {
                    CalibrationSession.Instance.SwitchState = CalibrationSession.OnOff.On;
                    string tagFromName = LanguageData.Instance.GetTagFromName("UNREADABLE_STRING", "ProductNotConnectedMessage");
                    SytemMessageData.Instance.Text(tagFromName, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
                else if (WebServiceInterface.Instance.RegisteredUserExists())
                {
                    CalibrationSession.Instance.SwitchState = CalibrationSession.OnOff.Off;
                }
                else
                {
                    // Invoke runs ShowLoginForm on the form's thread and blocks here until the
                    // modal dialog closes, so the second RegisteredUserExists check sees the
                    // result of the login.
                    CatForm form = this.mParentForm;
                    if (mShowLoginFormInvoker == null)
                    {
                        mShowLoginFormInvoker = new MethodInvoker(ShowLoginForm);
                    }
                    form.Invoke(mShowLoginFormInvoker);
                    if (WebServiceInterface.Instance.RegisteredUserExists())
                    {
                        CalibrationSession.Instance.SwitchState = CalibrationSession.OnOff.Off;
                    }
                    else
                    {
                        CalibrationSession.Instance.SwitchState = CalibrationSession.OnOff.On;
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed, and the switch state keeps whatever value
                // was last assigned.
                ExceptionLog.Instance.Write("WebServiceConnectionThread.Ping", exception);
            }
        }

        private static void ShowLoginForm()
        {
            LoginForm.LoginForm form = new LoginForm.LoginForm();
            // ShowDialog is modal, so this returns only after the user closes the login form.
            form.ShowDialog();
        }
    }
}
