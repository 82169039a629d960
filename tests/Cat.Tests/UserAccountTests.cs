/*
 * These tests drive the Account tab and the user details dialog against the account web service,
 * checking what the page shows and what the service then holds. xUnit builds a new instance for
 * each test, so each constructor adds its own user record, stores its credentials in CatRegistry,
 * marks the session signed in and collects system messages. Dispose clears the credentials and
 * signs out. Click answers the modal window a link opens, and Record reads a user back to see what
 * the service stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CatManager.CatEvent;
using CatManager.ConnectionManager;
using LorbeBex.CatRegistry;
using LorbeBex.CommonData;
using LorbeBex.WebServiceInterface;
using Xunit;
using AccountPage = CatManager.UserAccountForm.UserAccountForm;
using DetailsDialog = CatManager.UserDetailsForm.UserDetailsForm;
using Messages = CatManager.SystemMessageData.SytemMessageData;

namespace Cat.Tests
{
    // The Account tab and the user details dialog, hooked up as CatForm hooks them, against the
    // account-service stand-in. Each test signs in a fresh user of its own.
    public class UserAccountTests : IDisposable
    {
        /// <summary>
        /// "acct" plus the first 12 hex digits of a hyphen-free GUID gives a 16-character name that
        /// differs on every run, so tests never share a record.
        /// </summary>
        readonly string name = "acct" + Guid.NewGuid().ToString("N").Substring(0, 12);
        const string Password = "pass2024";
        /// <summary>
        /// Each system message's text is kept here so refusals can be asserted later.
        /// </summary>
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// One entry for each raise of the update-user event, holding the name it carried.
        /// </summary>
        readonly List<string> labelNames = new List<string>();
        int deleted;
        readonly AccountPage page;

        public UserAccountTests()
        {
            Manager.Fresh();
            string message = string.Empty;
            // A zero return means the record was added. These values are what later tests compare
            // against: company "Firm", country "Land", and "5" as the e-Cert count.
            Assert.Equal(0, WebServiceInterface.Instance.AddUserRecord(name, Password, "Real Name", "User", "Firm", "1 Road", "", "PC1", "Shire", "Land", "0123", "0777", "real.name@example.com", "5", LorbeBex.Common.BOOLSTR[1], "True", "False", ref message));
            CatRegistry.Instance.SetUsername(name);
            CatRegistry.Instance.SetPassword(Password);
            SignedIn = true;
            // A later SetMessageEvent call may replace this handler, so it is set after the
            // service call above.
            Messages.Instance.SetMessageEvent((s, e) => messages.Add(e.mszText));

            page = new AccountPage();
            // CatForm's UpdateUserEvent writes the user label; DeleteAccountEvent runs the delete
            // worker.
            page.SetEvent((s, e) => labelNames.Add(e.mUser.UserName), (s, e) =>
            {
                deleted++;
                // RunDelete runs synchronously on the test thread, so the delete has finished by
                // the time the click returns; the delete test's assertions rely on that.
                new WebServiceConnectionThread(new ManualResetEvent(false), new ManualResetEvent(false), null).RunDelete();
            });
        }

        public void Dispose()
        {
            page.Dispose();
            CatRegistry.Instance.SetUsername(string.Empty);
            CatRegistry.Instance.SetPassword(string.Empty);
            SignedIn = false;
        }

        // App.CalibrationSession is internal to CatManager; its switch is Off while signed in.
        static bool SignedIn
        {
            // Any value other than "Off", including "On", reads as signed out.
            get { return Manager.Session("SwitchState").ToString() == "Off"; }
            set { Manager.SetSession("SwitchState", value ? "Off" : "On"); }
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            // Find searches nested containers too, and Single throws when no control, or more than
            // one, has the name.
            return (T)root.Controls.Find(name, true).Single();
        }

        static User Record(string userName, string password)
        {
            User user = new User { UserName = userName, Password = password };
            // A false lookup gives null, which tests use to show that a name and password pair no
            // longer matches a record.
            return user.GetUserRecord() ? user : null;
        }

        // Clicks the link; while the modal window it opens is shown, `answer` runs once on it. A
        // window the answer leaves open is closed, so that a failure cannot hang the run.
        static void Click(Control root, string link, Action<Form> answer)
        {
            LinkLabel label = Find<LinkLabel>(root, link);
            Exception failure = null;
            // Ticks arrive through the message loop that ShowDialog runs, so this callback runs
            // while the click below is still blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (modal != null)
                {
                    // The timer is stopped before answering so the answer runs only once, even if
                    // it pumps messages.
                    timer.Stop();
                    // An exception thrown inside a tick would surface in the message loop, not the
                    // test, so it is kept and rethrown after the modal returns.
                    try { answer(modal); }
                    catch (Exception ex) { failure = ex; }
                    if (modal.Visible && modal.DialogResult == DialogResult.None)
                        modal.Close();
                }
            };
            timer.Start();
            // OnLinkClicked is protected, so reflection raises LinkClicked with the first link as
            // a user click would. When no modal opens, the tick never finds one and the answer
            // never runs.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
            timer.Dispose();
            if (failure != null)
                throw failure;
        }

        [Fact]
        public void OpenShowsTheServiceRecord()
        {
            page.Open();

            Assert.Equal(name, Find<Label>(page, "userNameValueLabel").Text);
            Assert.Equal("Firm", Find<Label>(page, "companyValueLabel").Text);
            Assert.StartsWith("1 Road", Find<Label>(page, "addressValueLabel").Text);
            Assert.Equal("real.name@example.com", Find<Label>(page, "emailValueLabel").Text);
            Assert.Equal("Advanced user", Find<Label>(page, "userTypeValueLabel").Text);
        }

        [Fact]
        public void EditRenamesAndKeepsTheFieldsTheDialogDoesNotShow()
        {
            page.Open();
            Click(page, "userAccountLinkLabel", dialog =>
            {
                Assert.IsType<DetailsDialog>(dialog);
                Assert.Equal("Firm", Find<RichTextBox>(dialog, "richTextBoxCompany").Text);
                Find<RichTextBox>(dialog, "richTextBoxUserName").Text = name + "x";
                Find<TextBox>(dialog, "textBoxPassword").Text = "new2025";
                Find<TextBox>(dialog, "textBoxVerifyPassword").Text = "new2025";
                Find<RichTextBox>(dialog, "richTextBoxCompany").Text = "New Firm";
                Find<CheckBox>(dialog, "checkBoxNotification").Checked = false;
                Find<CheckBox>(dialog, "checkBoxMarketingNotification").Checked = true;
                Find<Button>(dialog, "buttonCancel").PerformClick();
            });
            // After the dialog closes, the labels follow the checkboxes: unchecked gives "N",
            // checked gives "Y".
            Assert.Equal(new[] { "N", "Y" }, new[] { Find<Label>(page, "notificationValueLabel").Text, Find<Label>(page, "marketingNotificationValueLabel").Text });

            // Null here shows that the rename and the new password replaced the old pair.
            Assert.Null(Record(name, Password));
            User edited = Record(name + "x", "new2025");
            Assert.Equal("New Firm", edited.Company);
            // These fields are absent from the dialog but keep the values given in the
            // constructor.
            Assert.Equal(new[] { "Real Name", "0123", "0777", "real.name@example.com", "5" }, new[] { edited.RealName, edited.Telephone, edited.Mobile, edited.SmtpMailServer, edited.EcertCount });
            Assert.Equal("New Firm", Find<Label>(page, "companyValueLabel").Text);
            Assert.Equal(new[] { name + "x" }, labelNames);
            string stored = string.Empty;
            CatRegistry.Instance.GetUsername(ref stored);
            Assert.Equal(name + "x", stored);
        }

        [Fact]
        public void MistakesAreRefusedAndNothingIsStored()
        {
            bool stillOpen = false;
            Click(page, "userAccountLinkLabel", dialog =>
            {
                // With a mismatched verification, pressing buttonCancel is refused with a message.
                // Restoring it and emptying the country gets a second refusal.
                Find<TextBox>(dialog, "textBoxVerifyPassword").Text = "other1";
                Find<Button>(dialog, "buttonCancel").PerformClick();
                Find<TextBox>(dialog, "textBoxVerifyPassword").Text = Password;
                Find<RichTextBox>(dialog, "richTextBoxCountry").Text = string.Empty;
                Find<Button>(dialog, "buttonCancel").PerformClick();
                stillOpen = dialog.Visible;
                Find<Button>(dialog, "buttonOK").PerformClick();
            });

            // The dialog stayed visible after the second refusal.
            Assert.True(stillOpen);
            Assert.Contains(messages, m => m.StartsWith("Unacceptable password verification"));
            Assert.Contains(messages, m => m.StartsWith("Unacceptable country"));
            // The country is still the constructor's "Land", so neither refusal stored anything.
            Assert.Equal("Land", Record(name, Password).Country);
            Assert.Empty(labelNames);
        }

        [Fact]
        public void DeleteAsksThenRenamesClearsCredentialsAndSignsOut()
        {
            string question = null;
            Click(page, "deleteAccountLinkLabel", box =>
            {
                question = box.Text;
                // Setting DialogResult closes the box and answers Yes to the question.
                box.DialogResult = DialogResult.Yes;
            });

            Assert.NotNull(question);
            Assert.Equal(1, deleted);
            Assert.Null(Record(name, Password));
            // The old pair no longer matches, but the same password still matches a record whose
            // name carries this prefix.
            Assert.NotNull(Record("UNREADABLE_STRING" + name, Password));
            // Both values are seeded with "x", so an empty result proves the getters overwrote
            // them.
            string storedName = "x", storedPassword = "x";
            CatRegistry.Instance.GetUsername(ref storedName);
            CatRegistry.Instance.GetPassword(ref storedPassword);
            Assert.Equal(string.Empty, storedName + storedPassword);
            Assert.False(SignedIn);
        }

        [Fact]
        public void SystemDataLinkNeitherAsksNorDeletes()
        {
            bool asked = false;
            Click(page, "systemDataLinkLabel", box =>
            {
                asked = true;
                box.DialogResult = DialogResult.No;
            });

            // No modal appeared, so the answer never ran.
            Assert.False(asked);
            Assert.Equal(0, deleted);
            Assert.NotNull(Record(name, Password));
        }
    }
}
