/*
 * The tests open CatManager's main window with StartManager, drive the Data Logs page or the
 * import dialog, and close the window and delete their unit data in finally. The unit's stored
 * logs are set up and removed through LoggingDataTests, so each test starts from known files.
 * Find, Descendants and Item search the control tree; Raise invokes protected On handlers by
 * reflection; Answering and WithDialog run a Windows Forms timer while a modal loop is running, to
 * answer message boxes or act on a dialog. PumpUntil turns a timed-out Manager.Pump wait into a
 * failed assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CatManager;
using LorbeBex.CatLoggingData;
using LorbeBex.CommonData;
using LorbeBex.ImportData;
using LorbeBex.SelectionData;
using Xunit;
using DataImportForm = CatManager.DataImportForm.DataImportForm;
using DataLogForm = CatManager.DataLogForm.DataLogForm;
using Registry = LorbeBex.CatRegistry.CatRegistry;

namespace Cat.Tests
{
    /// <summary>
    /// The Data Logs tab and the data import dialog, as CatForm creates them, against the unit stand-in.
    /// </summary>
    [Collection("DataLogStore")]
    public class DataLogTests
    {
        /// <summary>
        /// The serial the connected unit reports at identify, also seen in the message pad in the
        /// manager tests.
        /// </summary>
        private const string Serial = "AB-1234";

        /// <summary>
        /// Searches depth first in control order and returns the first control of type T, or null
        /// if there is none.
        /// </summary>
        private static T Find<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T found) return found;
                T inner = Find<T>(child);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>The space key on the tree's selected node: the tick a user makes.</summary>
        internal static void PressSpace(TreeView tree)
        {
            typeof(TreeView).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new KeyEventArgs(Keys.Space) });
        }

        /// <summary>
        /// ToolStrip items are not controls, so the search goes through every ToolStrip below root;
        /// First throws if no item has the name.
        /// </summary>
        private static ToolStripItem Item(Control root, string name)
        {
            return root.Controls.Find(name, true).OfType<ToolStrip>().Concat(Descendants(root).OfType<ToolStrip>())
                .SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == name);
        }

        /// <summary>
        /// Yields every control below root lazily, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control inner in Descendants(child)) yield return inner;
            }
        }

        /// <summary>Runs the action, answering every message box it raises with the given button.</summary>
        private static void Answering(DialogResult answer, Action action)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Message boxes are matched by the type name MessageBoxForm; the list is copied
                // first because setting DialogResult closes a box and changes OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    box.DialogResult = answer;
            };
            timer.Start();
            // The action blocks inside the message box's modal loop, which is where the timer's
            // ticks arrive; the timer is disposed afterwards even if the action throws.
            try { action(); }
            finally { timer.Dispose(); }
        }

        /// <summary>Opens a modal dialog with the click and runs the action on it once shown.</summary>
        internal static void WithDialog<T>(Action open, Action<T> action) where T : Form
        {
            Exception failure = null;
            bool ran = false;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Until the dialog of type T is visible, each tick does nothing.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                // The timer is stopped before the action so the action runs only once, even if it
                // pumps messages itself.
                timer.Stop();
                ran = true;
                try { action(dialog); }
                catch (Exception ex) { failure = ex; dialog.Close(); }
            };
            timer.Start();
            // open blocks while the modal dialog runs, so the check and the rethrow below happen
            // only after the dialog has closed.
            open();
            timer.Dispose();
            // Fails if the dialog never appeared before open returned.
            Assert.True(ran);
            if (failure != null) throw new Exception("dialog", failure);
        }

        // The X display calls with which a window manager gives a window the keyboard focus.
        [System.Runtime.InteropServices.DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(string name);

        [System.Runtime.InteropServices.DllImport("libX11")]
        private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        [System.Runtime.InteropServices.DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// The method is looked up on the control's runtime type, so an override there is the one
        /// called.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        private static string[] Texts(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>Starts CatManager's main window and waits until it has listed the stand-in unit's logs.</summary>
        private static CatForm StartManager(out DataLogForm page)
        {
            CatForm form = Manager.Open();
            page = Find<DataLogForm>(form);
            DataLogForm logs = page;
            // The unit stored two days of logs, so two items in the unit list means identify's
            // listing has finished.
            PumpUntil(() => logs.CatListView.Items.Count == 2);
            return form;
        }

        private static void PumpUntil(Func<bool> done)
        {
            Assert.True(Manager.Pump(done));
        }

        private static void Select(ListView list, params int[] rows)
        {
            // Selects exactly the given rows and deselects all the others.
            foreach (ListViewItem item in list.Items) item.Selected = rows.Contains(item.Index);
        }

        [Fact]
        public void DataLogs_TransferFilterViewAndDelete()
        {
            DateFormat format = Registry.Instance.GetDateFormat();
            DateTime today = DateTime.UtcNow.Date;
            // The unit's logs cover the two days before today in UTC, written in the user's date
            // format.
            string[] unitDays = { new Date(today.AddDays(-2)).ConvertDateToString(format), new Date(today.AddDays(-1)).ConvertDateToString(format) };
            Date earlier = new Date(1, 1, 2020);
            // Removing the unit first keeps data left by an earlier run from changing the counts
            // below.
            LoggingDataTests.RemoveUnit(Serial);
            LoggingDataTests.WriteUnit(Serial, LoggingDataTests.Record(earlier, 9, 5, "earlier"));
            // The unit gets one stored day and ZQ-9881 gets two, so each serial is offered in the
            // combo box.
            LoggingDataTests.WriteUnit("ZQ-9881", LoggingDataTests.Record(earlier, 9, 5, "other"), LoggingDataTests.Record(new Date(2, 1, 2020), 9, 5, "other"));
            CatForm form = null;
            try
            {
                form = StartManager(out DataLogForm page);
                // The unit's logs are listed after identify; the Data Logs tab lists the stored units.
                Assert.Equal(unitDays, Texts(page.CatListView));
                TabControl tabs = Find<TabControl>(form);
                tabs.SelectedTab = tabs.TabPages["mDataLogTabPage"];
                ComboBox serials = page.SerialNumberToolStripComboBox.ComboBox;
                Assert.Contains(Serial, serials.Items.Cast<string>());
                Assert.Contains("ZQ-9881", serials.Items.Cast<string>());

                // Transfer the unit's second day with the button, then both by drag and drop: each day once, in date order.
                ListView dates = (ListView)page.Controls.Find("catLogDateListView", true)[0];
                page.SerialNumberToolStripComboBox.SelectedItem = Serial;
                // One item is the unit's single stored day.
                PumpUntil(() => dates.Items.Count == 1);
                Select(page.CatListView, 1);
                Assert.True(page.CatTransferToolStripButton.Enabled);
                page.CatTransferToolStripButton.PerformClick();
                // The button transfers only the selected second day, which gives two dates.
                PumpUntil(() => dates.Items.Count == 2);
                Select(page.CatListView, 0, 1);
                // The drop carries no data; the result shows the handler takes the days from the
                // unit list's selection, and the day already stored is not added again.
                Raise(dates, "OnDragDrop", new DragEventArgs(null, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                PumpUntil(() => dates.Items.Count == 3);
                // Three dates in date order: the stored earlier day first, then the unit's two
                // days.
                Assert.Equal(new[] { earlier.ConvertDateToString(format) }.Concat(unitDays), Texts(dates));

                // The date-format change redraws the date list.
                DateFormat other = format == DateFormat.ISO ? DateFormat.EnglishDDMMYY : DateFormat.ISO;
                page.DateTimeEvent(this, new CatManager.CatEvent.DateTimeEventArgs(format, other, "", ""));
                // Row 2 is yesterday's date, now written in the other format.
                Assert.Equal(new Date(today.AddDays(-1)).ConvertDateToString(other), dates.Items[2].Text);
                // The original format is put back for the rest of the test.
                page.DateTimeEvent(this, new CatManager.CatEvent.DateTimeEventArgs(other, format, "", ""));

                // The unit filter lists only the matching serials.
                WithDialog<CatManager.FilterForm.FilterForm>(() => Item(page, "filterEditToolStripButton").PerformClick(), dialog =>
                {
                    // The filter "9881" matches only the serial ZQ-9881.
                    Find<TextBox>(dialog).Text = "9881";
                    // The keyboard focus given to the dialog, as a window manager does when it opens.
                    IntPtr display = XOpenDisplay(null);
                    XSetInputFocus(display, dialog.Handle, 2, IntPtr.Zero);
                    XCloseDisplay(display);
                    // A condition that is never true makes Pump just run the message loop for 500
                    // ms.
                    Manager.Pump(() => false, 500);
                    // A click on OK, which takes the focus. The date list's progress dialog, shown over this one,
                    // closes itself; one still open after 10 s is ended here and fails the test.
                    bool hung = false;
                    using (Timer guard = new Timer { Interval = 10000 })
                    {
                        guard.Tick += (s, e) =>
                        {
                            guard.Stop();
                            foreach (Form left in Application.OpenForms.OfType<CatManager.CancelThreadForm.CancelThreadForm>().Where(f => f.Visible).ToList())
                            {
                                hung = true;
                                left.DialogResult = DialogResult.Cancel;
                            }
                        };
                        guard.Start();
                        // The button takes the focus before the click, as a mouse click would give
                        // it.
                        Find<Button>(dialog).Select();
                        Find<Button>(dialog).PerformClick();
                    }
                    Assert.False(hung);
                });
                // Only the matching serial is left in the list.
                Assert.Equal(new[] { "ZQ-9881" }, serials.Items.Cast<string>().ToArray());
                // Opened again, typing replaces the shown filter.
                WithDialog<CatManager.FilterForm.FilterForm>(() => Item(page, "filterEditToolStripButton").PerformClick(), dialog =>
                {
                    // Opened again, the text box has the focus with the previous filter selected,
                    // so typing replaces it.
                    Assert.Same(Find<TextBox>(dialog), dialog.ActiveControl);
                    Assert.Equal("9881", Find<TextBox>(dialog).SelectedText);
                    dialog.Close();
                });
                Item(page, "filterRemoveToolStripButton").PerformClick();
                // Removing the filter brings back the other serials.
                Assert.Contains(Serial, serials.Items.Cast<string>());

                // View: the selection is written for the viewer (started from the program folder; under the
                // test host that folder has none, and the "viewer not found" box is answered).
                page.SerialNumberToolStripComboBox.SelectedItem = Serial;
                PumpUntil(() => dates.Items.Count == 3);
                // Rows 1 and 2 are the unit's two days; row 0 is the earlier day.
                Select(dates, 1, 2);
                Answering(DialogResult.OK, () => Raise(dates, "OnDoubleClick", EventArgs.Empty));
                List<Selection> selections = new List<Selection>();
                SelectionData.Read(ref selections);
                // The selection written for the viewer holds those two days in the CMDV6 format.
                Assert.Equal(unitDays.Select(d => Date.ConvertStringDateFormat(d, format, DateFormat.CMDV6)), selections.Single().Dates);

                // Delete the selected dates (button, then the Delete key): a unit that keeps dates stays
                // selected, a unit with no dates left disappears.
                page.SerialNumberToolStripComboBox.SelectedItem = "ZQ-9881";
                PumpUntil(() => dates.Items.Count == 2);
                Select(dates, 0);
                Answering(DialogResult.Yes, () => Item(page, "clearSelectedDatesToolStripButton").PerformClick());
                Assert.Equal("ZQ-9881", serials.SelectedItem);
                // ZQ-9881 had two dates, so deleting one leaves one and the serial stays selected.
                Assert.Single(Texts(dates));
                page.SerialNumberToolStripComboBox.SelectedItem = Serial;
                PumpUntil(() => dates.Items.Count == 3);
                Select(dates, 0);
                Answering(DialogResult.Yes, () => Item(page, "clearSelectedDatesToolStripButton").PerformClick());
                // Deleting row 0, the earlier day, leaves the unit's two days.
                Assert.Equal(unitDays, Texts(dates));
                Select(dates, 0, 1);
                Answering(DialogResult.Yes, () => Raise(dates, "OnKeyDown", new KeyEventArgs(Keys.Delete)));
                // With no dates left, the unit leaves the list and its log file is deleted.
                Assert.DoesNotContain(Serial, serials.Items.Cast<string>());
                Assert.False(File.Exists(CatLoggingData.FileName(Serial)));
            }
            finally
            {
                Manager.Close(form);
                LoggingDataTests.RemoveUnit(Serial);
                LoggingDataTests.RemoveUnit("ZQ-9881");
            }
        }

        [Fact]
        public void DataLogs_ClearErasesTheUnitsLogsForAnAdvancedUser()
        {
            Registry.Instance.SetUsername("surveyor");
            Registry.Instance.SetPassword("cat2024");
            CatForm form = null;
            try
            {
                form = StartManager(out DataLogForm page);
                // The unit's state is kept so its storage can be checked after the clear.
                CatUnit.UnitState unit = StandIns.Unit.State;
                TabControl tabs = Find<TabControl>(form);
                tabs.SelectedTab = tabs.TabPages["mDataLogTabPage"];
                // Clear is disabled before sign-in.
                Assert.False(page.ClearToolStripButton.Enabled);

                // Signed in as an advanced user, Clear erases the unit's log directory and Transfer is disabled.
                Item(form, "mSignInToolStripButton").PerformClick();
                // Clear is enabled once the signed-in user's rights have been applied.
                PumpUntil(() => page.ClearToolStripButton.Enabled);
                Answering(DialogResult.Yes, () => page.ClearToolStripButton.PerformClick());
                Assert.Empty(page.CatListView.Items);
                Assert.False(page.CatTransferToolStripButton.Enabled);
                // The clear removes the DirectorySector entry from the unit's Emmc storage.
                Assert.DoesNotContain(CatUnit.UnitState.DirectorySector, unit.Emmc.Keys);
            }
            finally
            {
                Manager.Close(form);
                Registry.Instance.SetPassword(string.Empty);
            }
        }

        [Fact]
        public void DataImport_ListsTicksAndImportsTheLogFolder()
        {
            string logFolder = string.Empty;
            Registry.Instance.GetLogFolder(ref logFolder);
            // The folder is named ZQ9891, and the dialog shows the unit as ZQ-9891.
            string unitFolder = Path.Combine(logFolder, "ZQ9891");
            Directory.CreateDirectory(unitFolder);
            string header = "Version;Date;Time;Depth;Signal;Power;Radio;Genny33;GennyHF;Sensitivity;Mode;LineSonde;Strike;Swing;StrikeWarning;Battery;DOP;Overload;Blade;Paddle;PowerAudio;RadioAudio;Genny33Audio;GennyHFAudio;R1;R2;R3;R4";
            string row = "1.4;11-01-2024;09:30:00;120;1;2;3;4;5;6;x;x;x;x;x;x;x;x;1;2;3;4;5;6;1;2;3;4";
            // The file names give the day and time as day-month-year, with the serial in front.
            File.WriteAllLines(Path.Combine(unitFolder, "ZQ9891_10-01-2024_09-30-00.csv"), new[] { header, row });
            File.WriteAllLines(Path.Combine(unitFolder, "ZQ9891_11-01-2024_09-30-00.csv"), new[] { header, row });
            DateFormat format = Registry.Instance.GetDateFormat();
            // The two days of the files, in the user's format, as the tree lists them.
            string[] days = { new Date(10, 1, 2024).ConvertDateToString(format), new Date(11, 1, 2024).ConvertDateToString(format) };
            CatForm form = null;
            try
            {
                form = StartManager(out DataLogForm page);
                ToolStripItem importTool = Item(form, "mImportToolStripButton");
                WithDialog<DataImportForm>(() => importTool.PerformClick(), dialog =>
                {
                    TreeView tree = Find<TreeView>(dialog);
                    // The unit nodes sit under the tree's first root node.
                    TreeNode unit = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "ZQ-9891");
                    Assert.Equal(days, unit.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                    ToolStrip tools = Find<ToolStrip>(dialog);
                    // The item named CollapseButton is the one that is enabled only while a date
                    // is ticked, and a click on it runs the import below.
                    ToolStripItem import = tools.Items["CollapseButton"];
                    Assert.False(import.Enabled);

                    unit.Nodes[0].Checked = true;
                    Assert.True(import.Enabled);
                    // The item named ImportButton clears every tick, which disables the import
                    // item again.
                    tools.Items["ImportButton"].PerformClick();
                    Assert.False(unit.Nodes[0].Checked);
                    Assert.False(import.Enabled);
                    // The item named CheckAllButton expands the unit node, and the one named
                    // ExpandButton collapses it.
                    tools.Items["CheckAllButton"].PerformClick();
                    Assert.True(unit.IsExpanded);
                    tools.Items["ExpandButton"].PerformClick();
                    Assert.False(unit.IsExpanded);

                    // A user's tick of the unit (the space key) spreads to all its dates, and back.
                    tree.SelectedNode = unit;
                    PressSpace(tree);
                    Assert.True(unit.Checked && unit.Nodes.Cast<TreeNode>().All(n => n.Checked));
                    PressSpace(tree);
                    Assert.False(unit.Checked || unit.Nodes.Cast<TreeNode>().Any(n => n.Checked));

                    // The import gets exactly the ticked date of the unit, and the dialog closes when it ends.
                    unit.Nodes[1].Checked = true;
                    import.PerformClick();
                    List<Import> imports = new List<Import>();
                    ImportData.Read(ref imports);
                    Assert.Equal("ZQ-9891", imports.Single().SerialNumber);
                    // The import holds only the ticked second day, converted to the YYMMDD format.
                    Assert.Equal(new[] { Date.ConvertStringDateFormat(days[1], format, DateFormat.YYMMDD) }, imports.Single().Dates);
                });
                // The dialog closed itself when the import ended.
                Assert.Empty(Application.OpenForms.OfType<DataImportForm>());
                // The tool's text gives the current count of import files.
                Assert.Equal("Data Import: " + DataImportForm.CountImportFiles() + ".", importTool.Text);
            }
            finally
            {
                Manager.Close(form);
                Directory.Delete(unitFolder, true);
                // Removes the unit data the import created under this serial.
                LoggingDataTests.RemoveUnit("ZQ-9891");
            }
        }
    }
}
