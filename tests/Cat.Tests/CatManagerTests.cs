/*
 * The tests drive CatManager's main window, which the constructor opens once for each test after
 * StandIns.Start, Program.InstallDataFiles and a swap of the user's language store for the one in
 * the test output's Data folder. Dispose closes the window and writes back the original store
 * bytes. Controls are reached through their private field names with Manager.Field. Waits on
 * background work go through Manager.Pump, which the assertions treat as true once its condition
 * holds and false when it times out. Tests that change registry values, such as the password or
 * the date format, set them back themselves.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CatManager;
using LorbeBex.LanguageData;
using Registry = LorbeBex.CatRegistry.CatRegistry;
using Xunit;

namespace Cat.Tests
{
    // Runs CatManager's main window, as Program starts it, against the unit and service stand-ins
    // started in-process; the shipped language store is put in place for the run.
    [Collection("LanguageStore")]
    public class CatManagerTests : IDisposable
    {
        /// <summary>
        /// Each test gets a new instance of the class, so each one has its own window.
        /// </summary>
        readonly CatForm form;
        readonly string storePath;
        /// <summary>
        /// The user's store file as it was before the swap, written back by RestoreStore.
        /// </summary>
        readonly byte[] storeBytes;

        /// <summary>
        /// The order matters: the data files must be installed and the store's bytes kept before
        /// the shipped store is copied over it.
        /// </summary>
        public CatManagerTests()
        {
            StandIns.Start();
            Program.InstallDataFiles();
            string folder = string.Empty;
            Registry.Instance.GetDataFolder(ref folder);
            storePath = Path.Combine(folder, LanguageData.STORE_FILE_NAME);
            storeBytes = File.ReadAllBytes(storePath);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", LanguageData.STORE_FILE_NAME), storePath, true);
            // The shared language instance is reloaded so that it uses the shipped store just
            // copied in.
            LanguageData.Instance.CreateDataTable(string.Empty, string.Empty);
            // An empty password and sign-in turned off at start let Open come up signed out, with
            // the two pages the start-up test expects.
            Registry.Instance.SetPassword(string.Empty);
            Registry.Instance.SetSignInOnStartup("False");
            try
            {
                // The USB watcher finds the unit and identifies it.
                form = Manager.Open();
            }
            catch
            {
                // xUnit does not call Dispose when the constructor throws, so the store is
                // restored here before the exception is rethrown.
                RestoreStore();
                throw;
            }
        }

        public void Dispose()
        {
            // The window is closed before the store is restored and reloaded.
            Manager.Close(form);
            RestoreStore();
        }

        void RestoreStore()
        {
            File.WriteAllBytes(storePath, storeBytes);
            LanguageData.Instance.CreateDataTable(string.Empty, string.Empty);
        }

        /// <summary>
        /// Looks up a private field of the main window by name, as Manager.Field does, and returns
        /// it as T.
        /// </summary>
        T Get<T>(string field)
        {
            return Manager.Field<T>(form, field);
        }

        ToolStripStatusLabel Serial { get { return Get<ToolStripStatusLabel>("mSerialNumberToolStripStatusLabel"); } }
        TabControl Tabs { get { return Get<TabControl>("mCatTabControl"); } }
        RichTextBox Pad { get { return Get<CatManager.MessageControl.MessageControl>("mMessageControl").MessageTextBox; } }

        [Fact]
        public void StartUp_ShowsTheSoftwareAndDataLogPages_AndLogsTheDiagnostics()
        {
            // Signed out, only the import and data log pages are shown, and in this order.
            Assert.Equal(new[] { Get<TabPage>("mImportTabPage"), Get<TabPage>("mDataLogTabPage") }, Tabs.TabPages.Cast<TabPage>());
            string logFolder = string.Empty;
            // The diagnostic written at start is looked for in CatException.log in the log folder.
            Registry.Instance.GetLogFolder(ref logFolder);
            // The diagnostic lists the version files of the data folder.
            Assert.Contains("Zc6748", File.ReadAllText(Path.Combine(logFolder, "CatException.log")));
        }

        [Fact]
        public void Watchers_FollowTheServiceAndTheUnit_AndIdentifyFillsThePages()
        {
            // The message passed with each Pump assertion names the wait that timed out.
            Assert.True(Manager.Pump(() => Get<ToolStripLabel>("mWebToolStripLabel").Enabled), "web label on");
            Assert.True(Get<ToolStripLabel>("mUSBToolStripLabel").Enabled);
            // Identify has already written the unit's serial to the message pad by the time Open
            // returns.
            Assert.Contains("Serial number: AB-1234", Pad.Text);
            Assert.True(Get<CatManager.SoftwareForm.SoftwareForm>("mSoftwareForm").DownloadToolStripButton.Enabled);

            // The port is kept so the unit can be started again on the same port, where the USB
            // watcher looks for it.
            int port = StandIns.Unit.Port;
            StandIns.Unit.Stop();
            try
            {
                // An unplugged unit shows up as the USB label being disabled and the serial label
                // being hidden, and Download is turned off.
                Assert.True(Manager.Pump(() => !Get<ToolStripLabel>("mUSBToolStripLabel").Enabled && !Serial.Visible), "unplugged");
                Assert.False(Get<CatManager.SoftwareForm.SoftwareForm>("mSoftwareForm").DownloadToolStripButton.Enabled);
            }
            finally
            {
                // The unit is restarted in finally so that a failed wait does not leave it
                // stopped.
                StandIns.Unit.Start(port);
            }
            Assert.True(Manager.Pump(() => Serial.Visible), "plugged in again");
        }

        [Fact]
        public void SerialLabel_IdentifiesTheUnitAgain()
        {
            // Clearing the pad first means the later check can only pass on output from the new
            // identify.
            Pad.Clear();
            Serial.PerformClick();
            Assert.True(Manager.Pump(() => Pad.Text.Contains("Serial number: AB-1234")));
        }

        [Fact]
        public void SignInRefreshAndSignOut_FollowTheUser_AndTheClockRuns()
        {
            // These credentials are the ones the sign-in is expected to accept.
            Registry.Instance.SetUsername("surveyor");
            Registry.Instance.SetPassword("cat2024");
            ToolStripButton signIn = Get<ToolStripButton>("mSignInToolStripButton");
            signIn.PerformClick();
            Assert.True(Manager.Pump(() => Tabs.TabPages.Contains(Get<TabPage>("mUserAccountTabPage"))), "signed in");
            Assert.True(Tabs.TabPages.Contains(Get<TabPage>("mValidationTabPage")));
            Assert.True(Tabs.TabPages.Contains(Get<TabPage>("mConfigurationTabPage")));
            Assert.Equal("Sign Out", signIn.Text);

            // Reads the session's TimeStamp through Manager.Session each time it is called.
            Func<DateTime> timeStamp = () => (DateTime)Manager.Session("TimeStamp");
            DateTime start = timeStamp();
            // The second argument is the timeout, 5000, for a wait that needs the clock to move at
            // least 2 seconds past its first reading.
            Assert.True(Manager.Pump(() => timeStamp() >= start.AddSeconds(2), 5000), "clock runs");

            // Sign-in is disabled while work is running, so each click waits until it is enabled
            // again.
            Assert.True(Manager.Pump(() => signIn.Enabled));
            Get<ToolStripLabel>("mUsernameToolStripLabel").PerformClick();
            Assert.True(Manager.Pump(() => Pad.Text.Contains("refreshed user's profile")), "refreshed");

            Assert.True(Manager.Pump(() => signIn.Enabled));
            signIn.PerformClick();
            // Back to the two signed-out pages.
            Assert.True(Manager.Pump(() => Tabs.TabPages.Count == 2), "signed out");
            // The password is preset to "x", so reading back an empty string shows that sign-out
            // cleared the stored password.
            string password = "x";
            Registry.Instance.GetPassword(ref password);
            Assert.Equal(string.Empty, password);
        }

        [Fact]
        public void SignIn_AskedOverIdentify_LeavesTheWindowUsable()
        {
            // As at a start with sign-in on and no stored password: sign-in starts while identify's
            // processing dialog is shown, and its dialog is answered once identify has finished beneath it.
            ToolStripButton signIn = Get<ToolStripButton>("mSignInToolStripButton");
            Registry.Instance.SetUsername(Manager.User);
            // The processing dialog is whichever CancelThreadForm is visible at the time.
            Func<Form> processing = () => Application.OpenForms.OfType<CatManager.CancelThreadForm.CancelThreadForm>().FirstOrDefault(f => f.Visible);
            bool asked = false, stuck = false;
            DateTime? answered = null;
            // A Windows Forms timer ticks on the UI thread, so it also fires inside the modal
            // loops of the processing and login dialogs.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form login = Application.OpenForms.OfType<CatManager.LoginForm.LoginForm>().FirstOrDefault(f => f.Visible);
                // The first tick that sees the processing dialog clicks sign-in once, and asked
                // keeps it from clicking again.
                if (!asked && processing() != null)
                {
                    asked = true;
                    signIn.PerformClick();
                }
                else if (login != null && !Get<System.Threading.Thread>("mIdentifyThread").IsAlive)
                {
                    Manager.Field<TextBox>(login, "passwordTextBox").Text = Manager.Password;
                    Manager.Field<Button>(login, "okButton").PerformClick();
                    answered = DateTime.Now;
                }
                else if (processing() != null && DateTime.Now > answered?.AddSeconds(10))
                {
                    // Ends a processing dialog left open, so that a failure cannot hang the run.
                    stuck = true;
                    processing().DialogResult = DialogResult.Abort;
                }
            };
            timer.Start();
            try
            {
                // The serial label starts identify, which shows the processing dialog the timer is
                // waiting for.
                Serial.PerformClick();
                // The wait ends only when sign-in has succeeded and no processing dialog is left.
                Assert.True(Manager.Pump(() => signIn.Text == "Sign Out" && processing() == null), "signed in");
                Assert.False(stuck);
                Assert.True(Tabs.TabPages.Contains(Get<TabPage>("mUserAccountTabPage")));
            }
            finally
            {
                timer.Dispose();
                // The password set for the sign-in is cleared even when the test fails.
                Registry.Instance.SetPassword(string.Empty);
            }
        }

        [Fact]
        public void MessagePad_ShowsAndLogsTheLines_ClearEmptiesIt()
        {
            // The line is sent at warning level through the message data's Text.
            CatManager.SystemMessageData.SytemMessageData.Instance.Text("CatManagerTests pad line", CatManager.SystemMessageData.SytemMessageData.Message.Warning);
            Assert.Contains("CatManagerTests pad line", Pad.Text);
            string dataFolder = string.Empty;
            Registry.Instance.GetDataFolder(ref dataFolder);
            // The same line is also appended to SystemMessage.log in the data folder.
            Assert.Contains("CatManagerTests pad line", File.ReadAllText(Path.Combine(dataFolder, "SystemMessage.log")));

            var control = Get<CatManager.MessageControl.MessageControl>("mMessageControl");
            ((ToolStripButton)typeof(CatManager.MessageControl.MessageControl).GetField("toolStripButton_Clear", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control)).PerformClick();
            Assert.Equal(string.Empty, Pad.Text);
        }

        [Fact]
        public void Options_AreSavedAndShownAgain()
        {
            string saved = string.Empty;
            // The date format is kept here and written back in finally, because choosing an option
            // saves it.
            Registry.Instance.GetDateFormat(ref saved);
            try
            {
                bool raised = false;
                var options = new CatManager.OptionsForm.OptionsForm();
                // The handler records that the date-time event was raised.
                options.SetDateTimeEvent((s, e) => raised = true);
                options.Show();
                ComboBox dates = (ComboBox)options.Controls.Find("cb_DateTime", true).Single();
                // The item is picked by its tag, "ISO", and not by its shown text.
                dates.SelectedItem = dates.Items.Cast<LorbeBex.ComboBoxItem>().Single(i => i.Tag == "ISO");
                options.Close();
                // After the choice and the close, the date-time event has been raised.
                Assert.True(raised);

                // A new options form shows the saved format, so the choice was stored and not only
                // kept in the first form.
                options = new CatManager.OptionsForm.OptionsForm();
                options.Show();
                dates = (ComboBox)options.Controls.Find("cb_DateTime", true).Single();
                Assert.Equal("ISO", ((LorbeBex.ComboBoxItem)dates.SelectedItem).Tag);
                options.Close();
            }
            finally
            {
                Registry.Instance.SetDateFormat(saved);
            }
        }

        [Fact]
        public void LanguageSwitch_ChangesTheCaptions_AndIsKept()
        {
            ToolStripMenuItem languages = Get<ToolStripMenuItem>("mLanguagesToolStripMenuItem");
            ToolStripButton german = languages.DropDownItems.OfType<ToolStripButton>().Single(b => b.Text == "Deutsch");
            german.PerformClick();
            // A language other than English adds its name to the window title in brackets.
            Assert.Equal("eCert Manager (Deutsch)", form.Text);
            Assert.Equal("Anmelden", Get<ToolStripButton>("mSignInToolStripButton").Text);
            // The choice is written to the store file as its CurrentLanguage attribute, so it is
            // kept for the next start.
            Assert.Contains("CurrentLanguage=\"Deutsch\"", File.ReadAllText(storePath));

            // Switching back to English removes the suffix from the title.
            languages.DropDownItems.OfType<ToolStripButton>().Single(b => b.Text == "English").PerformClick();
            Assert.Equal("eCert Manager", form.Text);
        }

        [Fact]
        public void ImportButton_ShowsWhileImportFilesExist()
        {
            string logFolder = string.Empty;
            Registry.Instance.GetLogFolder(ref logFolder);
            // The name is "ZZ" plus the first six hex digits of a new Guid, so it cannot clash
            // with an existing unit folder.
            string unit = Path.Combine(logFolder, "ZZ" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(unit);
            try
            {
                // An empty file with the log extension is enough to count as an import file.
                File.WriteAllText(Path.Combine(unit, "import" + LorbeBex.Define.CST_LOG_EXTENSION), "");
                // ImportEvent is private, so it is invoked by reflection to recount the files
                // without waiting for whatever normally raises it.
                typeof(CatForm).GetMethod("ImportEvent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
                Assert.True(Get<ToolStripButton>("mImportToolStripButton").Available);
            }
            finally
            {
                // The folder is deleted in finally so no import file is left behind.
                Directory.Delete(unit, true);
            }
            typeof(CatForm).GetMethod("ImportEvent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
            // Other folders may still hold import files, so after the recount the button's
            // visibility is compared with the live count and not with false.
            Assert.Equal(CatManager.DataImportForm.DataImportForm.CountImportFiles() > 0, Get<ToolStripButton>("mImportToolStripButton").Available);
        }

        [Fact]
        public void Exit_DeletesTheManagerLogs()
        {
            string logFolder = string.Empty;
            Registry.Instance.GetLogFolder(ref logFolder);
            string log = Path.Combine(logFolder, "eCertManagerTest.log");
            File.WriteAllText(log, "");
            // Closing the main window is the exit path that deletes the manager's log files.
            form.Close();
            Assert.False(File.Exists(log));
        }
    }
}
