/*
 * Keeps one process-wide table of translated texts, read from an XML file in the data folder when
 * Instance is first used and written back by Save. Each lookup locks storeLock, finds the row
 * whose Tag matches the key and returns that row's cell in the current language column, or the
 * caller's default when there is none. The numeric overloads first turn their numbers into that
 * string key. The private constructor runs Load before any lookup can happen, and Save expects its
 * caller to already hold storeLock. Columns 0 to 2 are fixed, so every language index is offset by
 * 3.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace LorbeBex.LanguageData
{
    #region Documentation Tags
    /// <summary>
    /// The language texts of the suite. They live in one store file in the data folder
    /// (STORE_FILE_NAME): the list of languages, the current language and one entry per tag,
    /// each entry holding a text per language and the two filter levels used by the editor.
    /// A missing store is created with one language and no entries; a tag the store lacks (or
    /// holds without text in the current language) gives the caller's default text.
    /// </summary>
    #endregion
    public partial class LanguageData
    {
        /// <summary>
        /// GetTagFromName(int, int) compares its tag argument with this member's number to choose
        /// the format default.
        /// </summary>
        public enum ProductConfigurationTags
        {
            // A value no other screen's tag uses, so the format request is recognised by it.
            ProductConfigurationFormat = 7001
        }

        /// <summary>
        /// File name only; StorePath joins it to the data folder on each call.
        /// </summary>
        public const string STORE_FILE_NAME = "LanguageData.xml";
        /// <summary>
        /// Language given to a new or language-less store, and the current language when the file
        /// has no CurrentLanguage attribute.
        /// </summary>
        public const string DEFAULT_LANGUAGE = "English";
        /// <summary>
        /// Composite format with two placeholders: string.Format with 3 and 12 gives "3.12".
        /// </summary>
        public const string PRODUCT_CONFIGURATION_FORMAT = "{0}.{1}";

        /// <summary>
        /// These names are also the attribute names of each Text element in the store file, so a
        /// file written with other names loads with empty values for them.
        /// </summary>
        public const string COLUMN_LEVEL1 = "Level1";
        public const string COLUMN_LEVEL2 = "Level2";
        public const string COLUMN_TAG = "Tag";

        // KML options form: its tags are grouped under the form's name.
        public const string KML_OPT_FORM_LANGUAGE_FILENAME = "KMLOptionsForm";
        public const string LABEL_KML_SPECIAL_Z_FILE = "Z file";
        public const string LABEL_KML_SPECIAL_NO_VALUE = "No value";
        public const string LABEL_KML_SPECIAL_U_FILE = "U file";
        public const string LABEL_KML_PRECISION_1 = "1";
        public const string LABEL_KML_PRECISION_2 = "2";
        public const string LABEL_KML_PRECISION_5 = "5";
        public const string LABEL_KML_PRECISION_10 = "10";
        public const string LABEL_KML_PRECISION_20 = "20";
        public const string LABEL_KML_PRECISION_1000 = "1000";
        public const string CATEXCEPTIONLOG_KML_OPTIONS_LOAD = "KML options form load failed";

        /// <summary>
        /// Guards only the creation of the singleton; storeLock guards the table and the current
        /// language.
        /// </summary>
        private static readonly object instanceLock = new object();
        /// <summary>
        /// volatile so a thread that skips the lock in Instance sees a fully assigned reference.
        /// </summary>
        private static volatile LanguageData instance;
        /// <summary>
        /// Taken by every public read and by Load; Save relies on its caller already holding it.
        /// </summary>
        private readonly object storeLock = new object();

        // Columns Level1, Level2, Tag, then one column per language; Tag is the key.
        private DataTable mStore;
        /// <summary>
        /// May name a language that has no column; lookups then return the default text.
        /// </summary>
        private string mCurrentLanguage;

        /// <summary>
        /// Private so Instance is the only way in; the file is read here, once, before any caller
        /// can look up a text.
        /// </summary>
        private LanguageData()
        {
            this.Load();
        }

        public static LanguageData Instance
        {
            get
            {
                // The first check skips the lock once the instance exists; the second, inside the
                // lock, stops two threads that both saw null from each building and loading a
                // store.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new LanguageData();
                        }
                    }
                }
                return instance;
            }
        }

        #region Runtime

        /// <summary>
        /// The setter changes only memory: it does not check that the language exists and does not
        /// save, so the file keeps its old CurrentLanguage until a save.
        /// </summary>
        public string CurrentLanguage
        {
            get { lock (this.storeLock) { return this.mCurrentLanguage; } }
            set { lock (this.storeLock) { this.mCurrentLanguage = value; } }
        }

        public int LanguageCount
        {
            // Subtracts the Level1, Level2 and Tag columns: a store holding English and French has
            // 5 columns, giving 5 - 3 = 2.
            get { lock (this.storeLock) { return this.mStore.Columns.Count - 3; } }
        }

        /// <summary>
        /// Valid indexes are 0 to LanguageCount - 1; index 0 reads column 3, the first language,
        /// and an index past the end makes the column indexer throw.
        /// </summary>
        public string LanguageAtIndex(int index)
        {
            lock (this.storeLock)
            {
                return this.mStore.Columns[index + 3].ColumnName;
            }
        }

        /// <summary>
        /// Returns defaultText when the tag or current language is null, the language has no
        /// column, no row has the tag, the cell is empty or DBNull (the as cast gives null), or
        /// anything throws; a failure is logged with the tag appended.
        /// </summary>
        public string GetTagFromName(string tag, string defaultText)
        {
            try
            {
                lock (this.storeLock)
                {
                    if (tag != null && this.mCurrentLanguage != null && this.mStore.Columns.Contains(this.mCurrentLanguage))
                    {
                        // Find searches the Tag primary key set up in NewStore.
                        DataRow row = this.mStore.Rows.Find(tag);
                        if (row != null)
                        {
                            string text = row[this.mCurrentLanguage] as string;
                            if (!string.IsNullOrEmpty(text))
                            {
                                return text;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("LanguageData.GetTagFromName " + tag, ex);
            }
            return defaultText;
        }

        public string GetTagFromName(string tag)
        {
            // The tag is its own default, so an untranslated tag shows as its key; a null tag
            // gives an empty string.
            return this.GetTagFromName(tag, tag ?? string.Empty);
        }

        public string GetTagFromName(Enum tag, string defaultText)
        {
            // The member name, not its number, is the key: ProductConfigurationFormat looks up the
            // row tagged "ProductConfigurationFormat". A null tag throws here, outside the inner
            // try.
            return this.GetTagFromName(tag.ToString(), defaultText);
        }

        // Screen and tag numbers form the key "screen.tag"; the product configuration format
        // defaults to a numeric format of major and minor.
        public string GetTagFromName(int screen, int tag)
        {
            string key = screen + "." + tag;
            // Screen 12 with tag 7001 gives key "12.7001" and default "{0}.{1}"; screen 12 with
            // tag 5 gives "12.5" as both key and default.
            string defaultText = tag == (int)ProductConfigurationTags.ProductConfigurationFormat ? PRODUCT_CONFIGURATION_FORMAT : key;
            return this.GetTagFromName(key, defaultText);
        }

        public string Text(int id)
        {
            string key = id.ToString();
            // Same lookup keyed by the number's text: Text(345) reads the row tagged "345" and
            // falls back to "345".
            return this.GetTagFromName(key, key);
        }

        #endregion

        #region Store

        private static string StorePath()
        {
            string folder = string.Empty;
            CatRegistry.CatRegistry.Instance.GetDataFolder(ref folder);
            return Path.Combine(folder, STORE_FILE_NAME);
        }

        /// <summary>
        /// Builds the empty schema: two level columns that default to empty, then Tag as primary
        /// key, which lets Rows.Find work and makes adding a second row with the same tag throw.
        /// </summary>
        private static DataTable NewStore()
        {
            DataTable table = new DataTable("Text");
            table.Columns.Add(COLUMN_LEVEL1, typeof(string)).DefaultValue = string.Empty;
            table.Columns.Add(COLUMN_LEVEL2, typeof(string)).DefaultValue = string.Empty;
            DataColumn tagColumn = table.Columns.Add(COLUMN_TAG, typeof(string));
            table.PrimaryKey = new DataColumn[] { tagColumn };
            return table;
        }

        private static void AddLanguage(DataTable table, string language)
        {
            // Null, empty or already present names are ignored, so it can be called once per Value
            // element without adding duplicates.
            if (!string.IsNullOrEmpty(language) && !table.Columns.Contains(language))
            {
                table.Columns.Add(language, typeof(string)).DefaultValue = string.Empty;
            }
        }

        // Reads the store file; a missing file is created with one language.
        private void Load()
        {
            // The whole read runs under storeLock; the table is built in a local and only stored
            // in mStore at the end.
            lock (this.storeLock)
            {
                DataTable store = NewStore();
                string current = DEFAULT_LANGUAGE;
                try
                {
                    string path = StorePath();
                    // A missing file gets a store with just the default language, saved at once;
                    // if that save throws, the catch below still installs the same in-memory
                    // store.
                    if (!File.Exists(path))
                    {
                        AddLanguage(store, DEFAULT_LANGUAGE);
                        this.mStore = store;
                        this.mCurrentLanguage = current;
                        // Save reads the fields, not the local table, so they must be assigned
                        // first.
                        this.Save();
                        return;
                    }

                    XElement root = XDocument.Load(path).Root;
                    // The value is not checked against the Language elements.
                    current = (string)root.Attribute("CurrentLanguage") ?? DEFAULT_LANGUAGE;
                    foreach (XElement language in root.Elements("Language"))
                    {
                        AddLanguage(store, (string)language.Attribute("Name"));
                    }
                    // Each Text element becomes one row; a Value may name a language missing from
                    // the Language list, and that language is added as a column on the spot.
                    foreach (XElement text in root.Elements("Text"))
                    {
                        DataRow row = store.NewRow();
                        row[COLUMN_LEVEL1] = (string)text.Attribute(COLUMN_LEVEL1) ?? string.Empty;
                        row[COLUMN_LEVEL2] = (string)text.Attribute(COLUMN_LEVEL2) ?? string.Empty;
                        row[COLUMN_TAG] = (string)text.Attribute(COLUMN_TAG) ?? string.Empty;
                        foreach (XElement value in text.Elements("Value"))
                        {
                            string language = (string)value.Attribute("Language");
                            AddLanguage(store, language);
                            row[language] = value.Value;
                        }
                        // A row whose tag is already present is dropped, so the first Text element
                        // for a tag wins; an element without a Tag attribute gets an empty tag,
                        // and only the first of those is kept.
                        if (store.Rows.Find(row[COLUMN_TAG]) == null)
                        {
                            store.Rows.Add(row);
                        }
                    }
                    // A file with no languages still ends with one language column, so after a
                    // normal load LanguageCount is at least 1.
                    if (store.Columns.Count == 3)
                    {
                        AddLanguage(store, DEFAULT_LANGUAGE);
                    }
                }
                catch (Exception ex)
                {
                    // After a read or parse error the rows read so far are kept, and the current
                    // language is whatever was read before the error, or the default.
                    ExceptionLog.ExceptionLog.Instance.Write("LanguageData.Load", ex);
                    if (store.Columns.Count == 3)
                    {
                        AddLanguage(store, DEFAULT_LANGUAGE);
                    }
                }
                // Marks every loaded row unchanged, so row states start clean.
                store.AcceptChanges();
                this.mStore = store;
                this.mCurrentLanguage = current;
            }
        }

        // Writes the whole store and the current language; the caller holds the lock.
        private void Save()
        {
            // Writes the whole file each time: the root with CurrentLanguage, one Language element
            // per column from index 3 in column order, then one Text element per row.
            XElement root = new XElement("LanguageData", new XAttribute("CurrentLanguage", this.mCurrentLanguage ?? DEFAULT_LANGUAGE));
            for (int i = 3; i < this.mStore.Columns.Count; i++)
            {
                root.Add(new XElement("Language", new XAttribute("Name", this.mStore.Columns[i].ColumnName)));
            }
            foreach (DataRow row in this.mStore.Rows)
            {
                // Rows marked deleted are left out; the AcceptChanges at the end then removes them
                // from the table.
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                XElement text = new XElement("Text",
                    new XAttribute(COLUMN_LEVEL1, row[COLUMN_LEVEL1] as string ?? string.Empty),
                    new XAttribute(COLUMN_LEVEL2, row[COLUMN_LEVEL2] as string ?? string.Empty),
                    new XAttribute(COLUMN_TAG, row[COLUMN_TAG] as string ?? string.Empty));
                for (int i = 3; i < this.mStore.Columns.Count; i++)
                {
                    string value = row[i] as string;
                    // Empty and null texts are not written, so on reload they read as empty and
                    // GetTagFromName returns the default for them either way.
                    if (!string.IsNullOrEmpty(value))
                    {
                        text.Add(new XElement("Value", new XAttribute("Language", this.mStore.Columns[i].ColumnName), value));
                    }
                }
                root.Add(text);
            }
            // Written before AcceptChanges, so if writing throws the row states stay as they were.
            new XDocument(root).Save(StorePath());
            this.mStore.AcceptChanges();
        }

        #endregion
    }
}
