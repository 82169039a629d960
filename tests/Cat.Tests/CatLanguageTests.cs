/*
 * The test seeds the language store with two texts under one first level and opens the language
 * editor with one text's name as its argument. It checks the grid, the two filter combo boxes and
 * the cell editor dialog, then saves and reads the store back to confirm the edit reached the
 * file. The store file's bytes are kept before anything is written, and the finally block writes
 * them back and reloads the table, so the other tests in the collection see the store as it was.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LorbeBex.LanguageData;
using Xunit;
using Registry = LorbeBex.CatRegistry.CatRegistry;

namespace Cat.Tests
{
    /// <summary>
    /// Sharing the "LanguageStore" collection with the manager tests keeps xUnit from running them
    /// in parallel, because both rewrite the same store file.
    /// </summary>
    [Collection("LanguageStore")]
    public class CatLanguageTests
    {
        [Fact]
        public void Editor_StartsWithTheFilterOfItsArgument_AndSaveReachesThePrograms()
        {
            LanguageData data = LanguageData.Instance;
            string folder = string.Empty;
            Registry.Instance.GetDataFolder(ref folder);
            string storePath = Path.Combine(folder, "LanguageData.xml");
            // This is the copy that the outer finally writes back, whether or not the test fails.
            byte[] storeBytes = File.ReadAllBytes(storePath);
            try
            {
                // This call is made again after the save to read the file back, so here it reloads
                // the table from the store before the two rows are added.
                data.CreateDataTable(string.Empty, string.Empty);
                LanguageDataTests.AddText(data.DataTable, "CatLanguageTests", "A", "CatLanguageTests.A", "Alpha");
                LanguageDataTests.AddText(data.DataTable, "CatLanguageTests", "B", "CatLanguageTests.B", "Beta");
                // The rows are written to the store before the form is created, so the form starts
                // with them in place.
                data.WriteXML();

                // As Program starts it: the wait box, the worker and the grid.
                global::LanguageForm.LanguageForm form = new global::LanguageForm.LanguageForm(new[] { "CatLanguageTests.A" });
                try
                {
                    form.Show();
                    DataGridView grid = (DataGridView)form.Controls.Find("dataGridView", true)[0];
                    // Only text A matches the name given as the argument, so the filtered grid has
                    // exactly one row.
                    Assert.Equal(1, grid.Rows.Count);
                    Assert.EndsWith(data.CurrentLanguage, form.Text);
                    // The grid has a column named after the current language, and the text being
                    // edited is in that column.
                    int column = grid.Columns[data.CurrentLanguage].Index;
                    Assert.Equal("Alpha", grid[column, 0].Value);

                    // Level1 to "all" and back: the wait box is shown again for the Level2 list.
                    ToolStrip toolStrip = (ToolStrip)form.Controls.Find("toolStrip1", true)[0];
                    ToolStripComboBox level1 = (ToolStripComboBox)toolStrip.Items["toolStripComboBoxLevel1Filter"];
                    ToolStripComboBox level2 = (ToolStripComboBox)toolStrip.Items["toolStripComboBoxLevel2Filter"];
                    // The first-level index is kept so the filter can be put back after the
                    // switch.
                    int index = level1.SelectedIndex;
                    level1.SelectedIndex = 0;
                    Assert.Single(level2.Items.Cast<object>());
                    // With the first level restored, the second-level list holds its leading entry
                    // plus "A" and "B", the second levels of the two seeded rows.
                    level1.SelectedIndex = index;
                    Assert.Equal(new object[] { level2.Items[0], "A", "B" }, level2.Items.Cast<object>());

                    // The cell editor, opened while the grid's own edit of the cell is open (a second click on it).
                    grid.CurrentCell = grid[column, 0];
                    // The grid's own edit of the cell is opened first, so the double click reaches
                    // a cell that is already in edit mode.
                    grid.BeginEdit(false);
                    // WithDialog fills the modal editor and closes it with OK while the double
                    // click's handler is still waiting on it.
                    DataLogTests.WithDialog<CatLanguage.CellEditorForm.CellEditorForm>(
                        () => DataLogTests.Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(column, 0)),
                        dialog => { dialog.CellText = "Alpha, edited"; dialog.DialogResult = DialogResult.OK; });
                    // Moving the current cell to the column on the left ends the grid's edit so
                    // the new value is committed before it is read.
                    grid.CurrentCell = grid[column - 1, 0];
                    Assert.Equal("Alpha, edited", grid[column, 0].Value);
                    ToolStripDropDownButton file = (ToolStripDropDownButton)toolStrip.Items["toolStripDropDownButtonFile"];
                    // Save writes the grid's table back to the store file.
                    file.DropDownItems["toolStripMenuItemSave"].PerformClick();
                }
                finally
                {
                    // The form is disposed even when an assertion fails, so it is not left open
                    // for later tests.
                    form.Dispose();
                }

                // Reloading from the file proves the saved text came from disk and not from the
                // in-memory table.
                data.CreateDataTable(string.Empty, string.Empty);
                Assert.Equal("Alpha, edited", data.GetTagFromName("CatLanguageTests.A", "x"));
                // The text that was not edited keeps its value through the save.
                Assert.Equal("Beta", data.GetTagFromName("CatLanguageTests.B", "x"));
            }
            finally
            {
                // The original store file is written back first, and the next line reloads the
                // table so the shared instance matches the file again.
                File.WriteAllBytes(storePath, storeBytes);
                data.CreateDataTable(string.Empty, string.Empty);
            }
        }
    }
}
