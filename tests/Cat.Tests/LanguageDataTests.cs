/*
 * Exercises the LanguageData singleton, which holds each tag's text per language in a DataTable
 * loaded from LanguageData.xml in the data folder. Each test snapshots that file at the start. At
 * the end it writes the bytes back and reloads the table, because WriteXML changes the shared
 * store. The tests cover default texts for missing tags, saving a filtered view of the table, and
 * exporting to and importing from an .xls file.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using LorbeBex.LanguageData;
using Xunit;
using Registry = LorbeBex.CatRegistry.CatRegistry;

namespace Cat.Tests
{
    // The language store is one file shared by the whole test process: its tests run one at a
    // time and put the file back as they found it.
    [CollectionDefinition("LanguageStore")]
    public class LanguageStoreCollection
    {
    }

    [Collection("LanguageStore")]
    public class LanguageDataTests : IDisposable
    {
        /// <summary>
        /// Location of the store and its bytes at construction; Dispose restores them byte for
        /// byte.
        /// </summary>
        private readonly string storePath;
        private readonly byte[] storeBytes;

        public LanguageDataTests()
        {
            // The singleton is fetched before the file is read, so whatever its creation does
            // happens before the snapshot is taken.
            LanguageData unused = LanguageData.Instance;
            string folder = string.Empty;
            Registry.Instance.GetDataFolder(ref folder);
            this.storePath = Path.Combine(folder, "LanguageData.xml");
            this.storeBytes = File.ReadAllBytes(this.storePath);
        }

        public void Dispose()
        {
            File.WriteAllBytes(this.storePath, this.storeBytes);
            // Empty filters reload the whole table from the restored file, so the in-memory state
            // matches the disk again.
            LanguageData.Instance.CreateDataTable(string.Empty, string.Empty);
        }

        internal static void AddText(DataTable table, string level1, string level2, string tag, string text)
        {
            DataRow row = table.NewRow();
            row["Level1"] = level1;
            row["Level2"] = level2;
            row["Tag"] = tag;
            // Only the current language's column is set; the row's other language columns stay
            // unset.
            row[LanguageData.Instance.CurrentLanguage] = text;
            table.Rows.Add(row);
        }

        [Fact]
        public void MissingTag_GivesTheDefault_AndTheProductConfigurationFormatIsNumeric()
        {
            LanguageData data = LanguageData.Instance;
            Assert.Equal("Default text", data.GetTagFromName("LanguageDataTests.Missing", "Default text"));
            // Without a default, the tag name itself comes back.
            Assert.Equal("LanguageDataTests.Missing", data.GetTagFromName("LanguageDataTests.Missing"));
            Assert.Equal("Warning", data.GetTagFromName(DayOfWeek.Friday, "Warning"));

            string format = data.GetTagFromName(0, (int)LanguageData.ProductConfigurationTags.ProductConfigurationFormat);
            // The format must place its two arguments so that 3 and "2" read as 3.2 under the
            // invariant culture, whatever the current culture is.
            Assert.Equal(3.2f, Convert.ToSingle(string.Format(format, 3, "2"), CultureInfo.InvariantCulture));
        }

        [Fact]
        public void SavedText_ReadsBack_AndSavingAFilteredTableKeepsTheOtherRows()
        {
            LanguageData data = LanguageData.Instance;
            data.CreateDataTable(string.Empty, string.Empty);
            AddText(data.DataTable, "LanguageDataTests", "One", "LanguageDataTests.One", "First text");
            AddText(data.DataTable, "LanguageDataTests", "Two", "LanguageDataTests.Two", "Second text");
            data.WriteXML();

            // Filtering by Level1 and Level2 leaves one row in the table, while Level2FilterCount
            // reports 2.
            data.CreateDataTable("LanguageDataTests", "Two");
            Assert.Equal(1, data.DataTable.Rows.Count);
            Assert.Equal(2, data.Level2FilterCount);
            data.DataTable.Rows[0][data.CurrentLanguage] = "Second text, edited";
            // Writing the filtered table must merge it into the store, not replace the store with
            // the one visible row.
            data.WriteXML();

            // Reloaded from the file: both rows are there, the edit included.
            data.CreateDataTable(string.Empty, string.Empty);
            Assert.Equal("First text", data.GetTagFromName("LanguageDataTests.One", "x"));
            Assert.Equal("Second text, edited", data.GetTagFromName("LanguageDataTests.Two", "x"));
        }

        [Fact]
        public void ExportedXls_ImportsBackIntoTheStore()
        {
            LanguageData data = LanguageData.Instance;
            data.CreateDataTable(string.Empty, string.Empty);
            AddText(data.DataTable, "LanguageDataTests", "Xls", "LanguageDataTests.Xls", "Exported text");
            data.WriteXML();
            data.CreateDataTable("LanguageDataTests", "Xls");
            string xls = Path.Combine(Path.GetTempPath(), "LanguageDataTests.xls");
            // The export holds the filtered row with its text as it was before the change below.
            data.WriteXLS(xls);

            data.DataTable.Rows[0][data.CurrentLanguage] = "Changed text";
            data.WriteXML();
            Assert.Equal("Changed text", data.GetTagFromName("LanguageDataTests.Xls", "x"));

            // Importing overwrites the changed text with the exported one, and WriteXML then saves
            // it so the reload sees it.
            data.ReadXLS(xls);
            data.WriteXML();
            File.Delete(xls);
            data.CreateDataTable(string.Empty, string.Empty);
            Assert.Equal("Exported text", data.GetTagFromName("LanguageDataTests.Xls", "x"));
        }
    }
}
