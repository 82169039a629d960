using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace LorbeBex.LanguageData
{
    #region Documentation Tags
    /// <summary>
    /// The editor's view of the store (used by CatLanguage): a DataTable of the entries that
    /// pass the two filters, the filter names, the column names, .xls import and export, and
    /// WriteXML, which merges the edited rows back into the whole store and saves it. A filter
    /// value that is not one of the filter names (the empty text included) means no filter.
    /// </summary>
    #endregion
    public partial class LanguageData
    {
        private DataTable mDataTable;
        private readonly List<string> mLevel1Filters = new List<string>();
        private readonly List<string> mLevel2Filters = new List<string>();

        public DataTable DataTable
        {
            get { lock (this.storeLock) { return this.mDataTable; } }
            set { lock (this.storeLock) { this.mDataTable = value; } }
        }

        public int Level1FilterCount
        {
            get { lock (this.storeLock) { return this.mLevel1Filters.Count; } }
        }

        public string Level1FilterAtIndex(int index)
        {
            lock (this.storeLock) { return this.mLevel1Filters[index]; }
        }

        public int Level2FilterCount
        {
            get { lock (this.storeLock) { return this.mLevel2Filters.Count; } }
        }

        public string Level2FilterAtIndex(int index)
        {
            lock (this.storeLock) { return this.mLevel2Filters[index]; }
        }

        // The first column offered by Find: the texts of the current language.
        public string Column1
        {
            get { return this.CurrentLanguage; }
        }

        public int ColumnCount
        {
            get { lock (this.storeLock) { return this.mStore.Columns.Count; } }
        }

        public string ColumnAtIndex(int index)
        {
            lock (this.storeLock) { return this.mStore.Columns[index].ColumnName; }
        }

        // Reloads the store (another program may have saved it), then builds the filter lists
        // and the table of the rows that pass both filters.
        public void CreateDataTable(string level1Filter, string level2Filter)
        {
            this.Load();
            lock (this.storeLock)
            {
                this.FillLevel1Filters();
                this.FillLevel2Filters(level1Filter);
                bool byLevel1 = this.mLevel1Filters.Contains(level1Filter);
                bool byLevel2 = byLevel1 && this.mLevel2Filters.Contains(level2Filter);

                DataTable table = this.mStore.Clone();
                foreach (DataRow row in this.mStore.Rows)
                {
                    if ((!byLevel1 || (string)row[COLUMN_LEVEL1] == level1Filter)
                        && (!byLevel2 || (string)row[COLUMN_LEVEL2] == level2Filter))
                    {
                        table.ImportRow(row);
                    }
                }
                table.AcceptChanges();
                this.mDataTable = table;
            }
        }

        public void CreateLevel2Filter(string level1Filter)
        {
            lock (this.storeLock)
            {
                this.FillLevel2Filters(level1Filter);
            }
        }

        private void FillLevel1Filters()
        {
            this.mLevel1Filters.Clear();
            foreach (DataRow row in this.mStore.Rows)
            {
                string level1 = (string)row[COLUMN_LEVEL1];
                if (level1.Length > 0 && !this.mLevel1Filters.Contains(level1))
                {
                    this.mLevel1Filters.Add(level1);
                }
            }
        }

        private void FillLevel2Filters(string level1Filter)
        {
            this.mLevel2Filters.Clear();
            foreach (DataRow row in this.mStore.Rows)
            {
                string level2 = (string)row[COLUMN_LEVEL2];
                if ((string)row[COLUMN_LEVEL1] == level1Filter && level2.Length > 0 && !this.mLevel2Filters.Contains(level2))
                {
                    this.mLevel2Filters.Add(level2);
                }
            }
        }

        // Merges the rows edited in DataTable into the store by their Tag, then saves the store
        // and the current language.
        public void WriteXML()
        {
            lock (this.storeLock)
            {
                if (this.mDataTable != null)
                {
                    foreach (DataRow row in this.mDataTable.Rows)
                    {
                        if (row.HasVersion(DataRowVersion.Proposed))
                        {
                            row.EndEdit();
                        }
                        if (row.RowState != DataRowState.Modified && row.RowState != DataRowState.Added)
                        {
                            continue;
                        }
                        DataRow target = this.mStore.Rows.Find(row[COLUMN_TAG]);
                        if (target == null)
                        {
                            target = this.mStore.NewRow();
                            target[COLUMN_TAG] = row[COLUMN_TAG];
                            this.mStore.Rows.Add(target);
                        }
                        foreach (DataColumn column in this.mDataTable.Columns)
                        {
                            if (column.ColumnName != COLUMN_TAG)
                            {
                                AddLanguage(this.mStore, column.ColumnName);
                                target[column.ColumnName] = row[column] is DBNull ? string.Empty : row[column];
                            }
                        }
                    }
                    this.mDataTable.AcceptChanges();
                }
                this.Save();
            }
        }

        // Imports an .xls sheet laid out as WriteXLS writes it: Level1, Level2, Tag, then one
        // column per language named in the first row. Entries are updated or added by Tag.
        public void ReadXLS(string path)
        {
            HSSFWorkbook workbook;
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                workbook = new HSSFWorkbook(stream);
            }
            ISheet sheet = workbook.GetSheetAt(0);
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            DataFormatter formatter = new DataFormatter();

            lock (this.storeLock)
            {
                List<string> languages = new List<string>();
                for (int c = 3; header != null && c < header.LastCellNum; c++)
                {
                    string language = formatter.FormatCellValue(header.GetCell(c)).Trim();
                    AddLanguage(this.mStore, language);
                    languages.Add(language);
                }
                for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
                {
                    IRow line = sheet.GetRow(r);
                    string tag = line == null ? string.Empty : formatter.FormatCellValue(line.GetCell(2));
                    if (tag.Length == 0)
                    {
                        continue;
                    }
                    DataRow row = this.mStore.Rows.Find(tag);
                    if (row == null)
                    {
                        row = this.mStore.NewRow();
                        row[COLUMN_TAG] = tag;
                        this.mStore.Rows.Add(row);
                    }
                    row[COLUMN_LEVEL1] = formatter.FormatCellValue(line.GetCell(0));
                    row[COLUMN_LEVEL2] = formatter.FormatCellValue(line.GetCell(1));
                    for (int i = 0; i < languages.Count; i++)
                    {
                        if (languages[i].Length > 0)
                        {
                            row[languages[i]] = formatter.FormatCellValue(line.GetCell(i + 3));
                        }
                    }
                }
                // The grid's rows are stale now; the next CreateDataTable rebuilds them.
                this.mDataTable = null;
            }
        }

        // Writes the table shown in the editor (the whole store when none is built yet).
        public void WriteXLS(string path)
        {
            lock (this.storeLock)
            {
                DataTable table = this.mDataTable ?? this.mStore;
                HSSFWorkbook workbook = new HSSFWorkbook();
                ISheet sheet = workbook.CreateSheet(STORE_FILE_NAME.Substring(0, STORE_FILE_NAME.IndexOf('.')));
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                }
                int r = 1;
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    IRow line = sheet.CreateRow(r++);
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        line.CreateCell(c).SetCellValue(row[c] as string ?? string.Empty);
                    }
                }
                using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    workbook.Write(stream);
                }
            }
        }
    }
}
