using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CatManager;
using CatManager.ValidationForm.ValidationFormData;
using LorbeBex.CatRegistry;
using LorbeBex.WebServiceInterface;
using Xunit;

namespace Cat.Tests
{
    /// <summary>
    /// The Validation tab as CatForm creates it (new ValidationForm(), Open, the toolbar
    /// buttons), with the unit and the account service stand-ins started in-process.
    /// </summary>
    public class ValidationTests
    {
        const string User = Manager.User, Password = Manager.Password;

        /// <summary>
        /// Signs in as the service's user, then lets the USB watcher's "present" answer and the
        /// identify thread read the stand-in unit into the session.
        /// </summary>
        static void Connect()
        {
            Manager.WriteVersion();
            Manager.Identify();
        }

        static int Credits()
        {
            string s = string.Empty, count = string.Empty, message = string.Empty;
            WebServiceInterface.Instance.GetUserRecord(User, Password, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref count, ref s, ref s, ref s, ref message);
            return Convert.ToInt32(count);
        }

        static string RecordFolder()
        {
            string log = string.Empty;
            CatRegistry.Instance.GetLogFolder(ref log);
            return Path.Combine(log, "AB1234");
        }

        /// <summary>
        /// Runs act on the first open form that match picks, once it is shown (the modal dialogs
        /// the tab opens: operator form, progress dialog, confirmation box).
        /// </summary>
        static System.Windows.Forms.Timer WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                timer.Stop();
                act(form);
            };
            timer.Start();
            return timer;
        }

        static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The operator form refuses to continue without a passcode, then continues with one.
        /// </summary>
        static System.Windows.Forms.Timer AcceptDisclaimer(List<bool> continueEnabled)
        {
            return WhenShown(f => f is CatManager.ValidationForm.DisclaimerForm.DisclaimerForm, form =>
            {
                Button continueButton = (Button)Find(form, "btn_continue");
                Find(form, "tbx_title").Text = "Session 1";
                Find(form, "tbx_idcode").Text = string.Empty;
                continueEnabled.Add(continueButton.Enabled);
                Find(form, "tbx_idcode").Text = "1234";
                continueEnabled.Add(continueButton.Enabled);
                continueButton.PerformClick();
            });
        }

        /// <summary>
        /// Runs an e-Cert validation from the tab's button and returns the certificate it opened.
        /// </summary>
        static string Validate(CatManager.ValidationForm.ValidationForm page, Action<Form> whileRunning = null)
        {
            DateTime start = DateTime.Now.AddSeconds(-1);
            List<bool> continueEnabled = new List<bool>();
            using (AcceptDisclaimer(continueEnabled))
            using (WhenShown(f => f is CatManager.CancelThreadForm.CancelThreadForm && whileRunning != null, f => whileRunning(f)))
            {
                page.EcertValidationToolStripButton.PerformClick();
            }
            Assert.Equal(new[] { false, true }, continueEnabled);
            return Certificate(start);
        }

        static string Certificate(DateTime since)
        {
            string log = string.Empty;
            CatRegistry.Instance.GetLogFolder(ref log);
            FileInfo html = new DirectoryInfo(log).GetFiles("*.html").Where(f => f.LastWriteTime >= since).OrderBy(f => f.LastWriteTime).LastOrDefault();
            return html == null ? null : File.ReadAllText(html.FullName);
        }

        static CatManager.ValidationForm.ValidationForm OpenTab()
        {
            Manager.Fresh();
            Connect();
            CatManager.ValidationForm.ValidationForm page = new CatManager.ValidationForm.ValidationForm();
            IntPtr handle = page.Handle;
            page.Open();
            return page;
        }

        static ListViewItem[] Rows(CatManager.ValidationForm.ValidationForm page)
        {
            return Manager.Field<ListView>(page, "progressDataListView").Items.Cast<ListViewItem>().ToArray();
        }

        [Fact]
        public void EcertValidationTakesOneCreditWritesTheEcertAndListsThePassRecord()
        {
            CatManager.ValidationForm.ValidationForm page = OpenTab();
            int credits = Credits();
            Assert.Equal(credits.ToString(), Manager.Field<ToolStripLabel>(page, "eCertCountToolStripLabel").Text);
            Assert.True(page.EcertValidationToolStripButton.Enabled);

            string certificate = Validate(page);

            Assert.True(ValidationFormData.Instance.ValidationData.OverallStatus, ValidationFormData.Instance.ErrorMessage);
            Assert.Equal(credits - 1, Credits());
            Assert.Equal((credits - 1).ToString(), Manager.Field<ToolStripLabel>(page, "eCertCountToolStripLabel").Text);
            string record = Path.Combine(RecordFolder(), "AB1234_Val_" + ValidationFormData.Instance.LastFileTimeStamp.Replace('/', '-') + ".xml");
            Assert.True(File.Exists(record));

            // The certificate is built from the record read back: a pass, with the unit's
            // calibration details.
            Assert.Contains("Pass", certificate);
            Assert.DoesNotContain("Fail", certificate);
            Assert.Contains("CAT3111", certificate);
            Assert.Contains("Signal generator", certificate);

            // The list shows the serial's record as Pass.
            Assert.Equal("AB-1234", page.CalibrationSerialNumberToolStripComboBox.Text);
            Assert.Contains(Rows(page), i => i.SubItems[1].Text == "Pass");

            // The next identify reads back the e-Cert block written after the pass.
            Connect();
            object ecert = Manager.Session("Ecert");
            uint ecertDate = (uint)ecert.GetType().GetProperty("EcertDate").GetValue(ecert);
            Assert.Equal((uint)(DateTime.UtcNow.Date - new DateTime(1970, 1, 1)).TotalSeconds, ecertDate);
        }

        [Fact]
        public void FailingUnitGivesAFailCertificateAndTakesNoCredit()
        {
            CatManager.ValidationForm.ValidationForm page = OpenTab();
            int credits = Credits();
            StandIns.Unit.State.GpsModule = 1;
            try
            {
                string certificate = Validate(page);

                Assert.False(ValidationFormData.Instance.ValidationData.OverallStatus);
                Assert.Equal(credits, Credits());
                Assert.Contains("Fail", certificate);
            }
            finally
            {
                StandIns.Unit.State.GpsModule = 3;
            }
        }

        [Fact]
        public void CancelStopsTheValidationWithoutTakingACredit()
        {
            CatManager.ValidationForm.ValidationForm page = OpenTab();
            int credits = Credits();

            // The run starts by clearing the last run's state, the cancel flag with it: Cancel is
            // pressed once the run is under way (past its first check, where Status turns true).
            ValidationFormData.Instance.Clear();
            string certificate = Validate(page, progress =>
            {
                Manager.Pump(() => ValidationFormData.Instance.Status || !progress.Visible, 10000);
                ((Button)Find(progress, "btnCancel")).PerformClick();
            });

            Assert.True(ValidationFormData.Instance.Cancel);
            Assert.False(ValidationFormData.Instance.Status);
            Assert.Equal(credits, Credits());
            Assert.Null(certificate);
        }

        [Fact]
        public void FactoryCalibrationRecordIsListedViewedAndDeleted()
        {
            CatManager.ValidationForm.ValidationForm page = OpenTab();
            DateTime start = DateTime.Now.AddSeconds(-1);

            page.FactoryCalibrationToolStripButton.PerformClick();

            // The record is named after the unit's calibration date and opened as a report.
            string record = Path.Combine(RecordFolder(), "AB1234_Cal_15-01-2024.xml");
            Assert.True(File.Exists(record));
            string report = Certificate(start);
            Assert.Contains("<font size=\"4\">PASSED</font>", report);
            Assert.Contains("CAT3111", report);
            Assert.Contains("Signal generator", report);
            // Each reading's row: frequency, value, calibrated value, uncertainty, limits.
            Assert.Contains("<th colspan=\"2\">32768</th><th colspan=\"2\">32768</th><th colspan=\"2\">0.5</th><th colspan=\"2\">33000</th>", report);

            // The list shows the record under its date in the user's format; view opens it again.
            string date = LorbeBex.CommonData.Date.ConvertStringDateFormat("15/01/2024", LorbeBex.CommonData.DateFormat.Database, CatRegistry.Instance.GetDateFormat());
            ListViewItem row = Rows(page).Single(i => i.Text == date);
            row.Selected = true;
            start = DateTime.Now.AddSeconds(-1);
            Thread.Sleep(1000);
            Manager.Field<ToolStripButton>(page, "viewCalibrationDataToolStripButton").PerformClick();
            Assert.Contains("CAT3111", Certificate(start));

            // Delete asks first, then removes the file and the row.
            using (WhenShown(f => f.GetType().FullName.Contains("MessageBox"), box => box.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick()))
            {
                Rows(page).Single(i => i.Text == date).Selected = true;
                Manager.Field<ToolStripButton>(page, "deleteCalibrationDataToolStripButton").PerformClick();
            }
            Assert.False(File.Exists(record));
            Assert.DoesNotContain(Rows(page), i => i.Text == date);
        }

        [Fact]
        public void FactoryCalibrationWithAnAmpersandInAnInstrumentAndAReadingWithNoNumberIsKeptAndFails()
        {
            CatManager.ValidationForm.ValidationForm page = OpenTab();
            // The unit's calibration text with an instrument named with an ampersand and a reading
            // that is not a number.
            Dictionary<uint, uint> flash = StandIns.Unit.State.Flash;
            byte[] text = new byte[4096];
            for (uint i = 0; i < 1024; i++)
                BitConverter.GetBytes(flash[CatUnit.UnitState.CalibrationText + 2 * i]).CopyTo(text, 4 * i);
            string calibration = System.Text.Encoding.ASCII.GetString(text).TrimEnd('\0').Replace("Signal generator", "Signal & sweep generator").Replace("32768", "OVL");
            System.Text.Encoding.ASCII.GetBytes(calibration).CopyTo(text, 0);
            for (uint i = 0; i < 1024; i++)
                flash[CatUnit.UnitState.CalibrationText + 2 * i] = BitConverter.ToUInt32(text, (int)(4 * i));
            DateTime start = DateTime.Now.AddSeconds(-1);

            page.FactoryCalibrationToolStripButton.PerformClick();

            Assert.Contains("<font size=\"4\">FAILED</font>", Certificate(start));
            // The record reads back whole: viewing it shows the instrument.
            string date = LorbeBex.CommonData.Date.ConvertStringDateFormat("15/01/2024", LorbeBex.CommonData.DateFormat.Database, CatRegistry.Instance.GetDateFormat());
            Rows(page).Single(i => i.Text == date).Selected = true;
            start = DateTime.Now.AddSeconds(-1);
            Thread.Sleep(1000);
            Manager.Field<ToolStripButton>(page, "viewCalibrationDataToolStripButton").PerformClick();
            Assert.Contains("sweep generator", Certificate(start));
            File.Delete(Path.Combine(RecordFolder(), "AB1234_Cal_15-01-2024.xml"));
        }

        [Fact]
        public void FilterNarrowsTheSerialListAndTheCountLinkShowsTheCredits()
        {
            CatManager.ValidationForm.ValidationForm page = OpenTab();
            page.FactoryCalibrationToolStripButton.PerformClick();
            ToolStripComboBox serials = page.CalibrationSerialNumberToolStripComboBox;
            Assert.Contains("AB-1234", serials.Items.Cast<string>());

            Action<string> filter = text =>
            {
                using (WhenShown(f => f is CatManager.FilterForm.FilterForm, f => { f.Controls.OfType<TextBox>().Single().Text = text; ((Button)f.AcceptButton).PerformClick(); }))
                {
                    Manager.Field<ToolStripButton>(page, "filterToolStripButton").PerformClick();
                }
            };
            filter("zz");
            Assert.Empty(serials.Items);
            Assert.False(serials.Enabled);
            filter("b-12");
            Assert.Equal(new[] { "AB-1234" }, serials.Items.Cast<string>());

            Manager.Field<ToolStripLabel>(page, "eCertCountToolStripLabel").Text = string.Empty;
            Manager.Field<ToolStripLabel>(page, "ecertsToolStripLabel").PerformClick();
            Assert.Equal(Credits().ToString(), Manager.Field<ToolStripLabel>(page, "eCertCountToolStripLabel").Text);
        }
    }
}
