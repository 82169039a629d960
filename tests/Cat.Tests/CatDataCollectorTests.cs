/*
 * Checks that the data collector form shows only the dates CatManager left in Selection.sel, lets
 * the user add reference texts and narrow the dates through the filter dialog, and keeps the new
 * tick. The test writes three log records for one unit on two dates, plus a selection naming only
 * the first date. It then drives the form and the modal filter dialog, waiting on the grid between
 * steps. The finally block removes the unit and puts back the user's own selection file, if there
 * was one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CatDataCollector;
using LorbeBex.CommonData;
using LorbeBex.SelectionData;
using Xunit;
using Registry = LorbeBex.CatRegistry.CatRegistry;
using FilterForm = CatDataCollector.DataFilterForm.DataFilterForm;

namespace Cat.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so tests that share this data store
    /// cannot change it under each other.
    /// </summary>
    [Collection("DataLogStore")]
    public class CatDataCollectorTests
    {
        /// <summary>
        /// Fails the test when Manager.Pump reports false for the condition within its limit of
        /// 10000.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            Assert.True(Manager.Pump(done, 10000));
        }

        /// <summary>Clicks the form's filter button and runs the action on the modal dialog.</summary>
        private static void WithFilterDialog(CatDataForm form, Action<FilterForm> action)
        {
            // Find searches all child controls; indexing [0] throws if the control is not found,
            // which also fails the test.
            ToolStrip toolStrip = (ToolStrip)form.Controls.Find("toolStrip", true)[0];
            DataLogTests.WithDialog(() => toolStrip.Items["toolStripButtonFilter"].PerformClick(), action);
        }

        private static TreeNode UnitNode(FilterForm dialog, string serial)
        {
            TreeView tree = (TreeView)dialog.Controls.Find("treeView", true)[0];
            // Single throws when no node, or more than one node, under the first root has this
            // text, so a missing or duplicated unit node fails here.
            return tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == serial);
        }

        [Fact]
        public void Collector_ShowsTheManagersSelection_FiltersDates_AndAppliesTheReference()
        {
            string folder = string.Empty;
            Registry.Instance.GetDataFolder(ref folder);
            string selectionPath = Path.Combine(folder, "Selection.sel");
            // null records that no selection file existed, so the finally block deletes the one
            // this test writes instead of restoring it.
            byte[] saved = File.Exists(selectionPath) ? File.ReadAllBytes(selectionPath) : null;
            Date first = new Date(10, 1, 2024), second = new Date(11, 1, 2024);
            DateFormat format = Registry.Instance.GetDateFormat();
            try
            {
                LoggingDataTests.WriteUnit("ZQ-9875",
                    LoggingDataTests.Record(first, 8, 10, "first_1"), LoggingDataTests.Record(first, 9, 11, "first_2"),
                    LoggingDataTests.Record(second, 8, 12, "second_1"));

                // As CatManager's view button leaves it: the combo serial and CMDV6 dates.
                Selection selection = new Selection { SerialNumber = "ZQ-9875" };
                selection.Dates.Add(first.ConvertDateToString(DateFormat.CMDV6));
                SelectionData.Write(new List<Selection> { selection });

                using (CatDataForm form = new CatDataForm())
                {
                    form.Show();
                    DataGridView grid = (DataGridView)form.Controls.Find("dataGridView", true)[0];
                    // Two rows means only the two records of the first date are shown; second_1 is
                    // excluded by the selection.
                    PumpUntil(() => grid.Rows.Count == 2);
                    // The grid shows the serial with a colon where the written serial has a
                    // hyphen.
                    Assert.Equal("ZQ:9875", grid["SerialNumber", 0].Value);
                    Assert.Equal("first_1", grid["Description", 0].Value);

                    // Reference entry: the three trimmed texts reach the grid through the reference process.
                    ((RichTextBox)form.Controls.Find("logReferenceBox", true)[0]).Text = " REF-1 ";
                    ((RichTextBox)form.Controls.Find("plantNumberBox", true)[0]).Text = "PL 7";
                    ((RichTextBox)form.Controls.Find("freeTextBox", true)[0]).Text = "note";
                    ((Button)form.Controls.Find("okButton", true)[0]).PerformClick();
                    // Polls instead of asserting at once, and checks the trimmed text: " REF-1 "
                    // must arrive as "REF-1".
                    PumpUntil(() => "REF-1".Equals(grid["LogReference", 1].Value));
                    Assert.Equal("PL 7", grid["PlantNumber", 1].Value);
                    Assert.Equal("note", grid["FreeText", 1].Value);

                    // Data filter: the manager's date is ticked; clear, collapse, expand, tick the other day, OK.
                    WithFilterDialog(form, dialog =>
                    {
                        TreeNode unit = UnitNode(dialog, "ZQ:9875");
                        // The dialog lists both dates in the registry's date format, not the CMDV6
                        // format the selection file holds.
                        Assert.Equal(new[] { first.ConvertDateToString(format), second.ConvertDateToString(format) },
                            unit.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                        Assert.True(unit.Nodes[0].Checked);
                        Assert.False(unit.Nodes[1].Checked);

                        ToolStrip tools = (ToolStrip)dialog.Controls.Find("toolStrip", true)[0];
                        Button ok = (Button)dialog.Controls.Find("buttonOK", true)[0];
                        // After this button the first date is no longer ticked, and OK stays
                        // disabled while no date is ticked.
                        tools.Items["toolStripButtonAllChecked"].PerformClick();
                        Assert.False(unit.Nodes[0].Checked);
                        Assert.False(ok.Enabled);

                        // A user's tick of the unit (the space key) spreads to all its dates, and back.
                        TreeView tree = (TreeView)dialog.Controls.Find("treeView", true)[0];
                        tree.SelectedNode = unit;
                        DataLogTests.PressSpace(tree);
                        Assert.True(unit.Checked && unit.Nodes.Cast<TreeNode>().All(n => n.Checked));
                        DataLogTests.PressSpace(tree);
                        Assert.False(unit.Checked || unit.Nodes.Cast<TreeNode>().Any(n => n.Checked));

                        tools.Items["toolStripButtonTreeCollapse"].PerformClick();
                        Assert.False(unit.IsExpanded);
                        tools.Items["toolStripButtonTreeExpand"].PerformClick();
                        Assert.True(unit.IsExpanded);

                        // Ticking only the second date enables OK, and the count box then reads
                        // "1".
                        unit.Nodes[1].Checked = true;
                        Assert.True(ok.Enabled);
                        Assert.Equal("1", dialog.Controls.Find("textBoxCheckedCount", true)[0].Text);
                        ok.PerformClick();
                    });
                    // The grid now holds just the one record of the second date.
                    PumpUntil(() => grid.Rows.Count == 1 && "second_1".Equals(grid["Description", 0].Value));

                    // Reopening shows the saved tick.
                    WithFilterDialog(form, dialog =>
                    {
                        TreeNode unit = UnitNode(dialog, "ZQ:9875");
                        // The first date stays unticked and the second stays ticked, so the dialog
                        // reads back the choice confirmed with OK.
                        Assert.False(unit.Nodes[0].Checked);
                        Assert.True(unit.Nodes[1].Checked);
                        ((Button)dialog.Controls.Find("buttonCancel", true)[0]).PerformClick();
                    });
                }
            }
            finally
            {
                LoggingDataTests.RemoveUnit("ZQ-9875");
                // Runs even when an assertion fails, so a failed run leaves neither the test unit
                // nor the test's selection behind.
                if (saved != null) File.WriteAllBytes(selectionPath, saved); else File.Delete(selectionPath);
            }
        }
    }
}
