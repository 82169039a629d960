namespace LanguageForm
{
    using CatLanguage.LanguageEvent;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Language form
    /// </summary>
    public class LanguageForm : Form
    {
        #region Fields

        private bool mbCallbackEventSet;

        private bool mbFindFormOpen;

        private CatLanguage.PleaseWaitForm.PleaseWaitForm mPleaseWaitForm;

        private int mnLevel1FilterIndex;

        private string mszLevel1Filter;

        private int mnLevel2FilterIndex;

        private string mszLevel2Filter;

        private string mszInitialLevel1Filter;

        private string mszInitialLevel2Filter;

        private Thread mCreateDataTableThread;

        private ManualResetEvent mCreateDataTableEvent1;

        private ManualResetEvent mCreateDataTableEvent2;

        private event CatLanguage.LanguageEvent.CallbackEventHandler Callback;

        public delegate void CreateDataTableThreadFinished();

        public LanguageForm.CreateDataTableThreadFinished mCreateDataTableThreadFinished;

        /// <summary>
        /// CreateLevel2FilterThreadFinished
        /// CreateLevel2FilterThread tamamlandıktan sonra çağrılan fonksiyon
        /// </summary>
        public delegate void CreateLevel2FilterThreadFinished();

        private Thread mCreateLevel2FilterThread;

        private ManualResetEvent mCreateLevel2FilterEvent1;

        private ManualResetEvent mCreateLevel2FilterEvent2;

        public LanguageForm.CreateLevel2FilterThreadFinished mCreateLevel2FilterThreadFinished;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxLevel1Filter;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxLevel2Filter;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonFind;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonEdit;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemImport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonLanguage;
        #endregion Fields

        #region Constructors

        public LanguageForm(string[] args)
        {
            this.InitializeComponent();

            this.mszInitialLevel1Filter = string.Empty;
            this.mszInitialLevel2Filter = string.Empty;

            if (args.Length > 0)
            {
                this.mszInitialLevel1Filter = args[0].Split('.')[0];
                this.mszInitialLevel2Filter = args[0].Split('.')[1];
            }

            this.mbCallbackEventSet = false;
            this.mbFindFormOpen = false;

            this.mCreateDataTableEvent1 = new ManualResetEvent(false);
            this.mCreateDataTableEvent2 = new ManualResetEvent(false);
            this.mCreateDataTableThreadFinished = new LanguageForm.CreateDataTableThreadFinished(this.OnCreateDataTableThreadFinished); ;

            this.mCreateLevel2FilterEvent1 = new ManualResetEvent(false);
            this.mCreateLevel2FilterEvent2 = new ManualResetEvent(false);
            this.mCreateLevel2FilterThreadFinished = new LanguageForm.CreateLevel2FilterThreadFinished(this.OnCreateLevel2FilterThreadFinished);

            this.mPleaseWaitForm = new CatLanguage.PleaseWaitForm.PleaseWaitForm();
        }

        #endregion Constructors

        #region Methods

        private void LanguageForm_Load(object sender, EventArgs args)
        {
            try
            {
                this.toolStripComboBoxLevel1Filter.Items.Clear();
                int num = this.toolStripComboBoxLevel1Filter.Items.Add(EmbeddedResources.StringDecoder.DecodeString(1));
                this.toolStripComboBoxLevel1Filter.SelectedIndex = 0;
                this.toolStripComboBoxLevel2Filter.Items.Clear();
                int num2 = this.toolStripComboBoxLevel2Filter.Items.Add(EmbeddedResources.StringDecoder.DecodeString(1));
                this.toolStripComboBoxLevel2Filter.SelectedIndex = 0;
                this.mszLevel1Filter = EmbeddedResources.StringDecoder.DecodeString(1);
                this.mnLevel1FilterIndex = 0;
                this.mszLevel2Filter = EmbeddedResources.StringDecoder.DecodeString(1);
                this.mnLevel2FilterIndex = 0;
                this.StartCreateDataTable(sender, args);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2172), e);
            }
        }

        private void StartCreateDataTable(object sender, EventArgs args)
        {
            if (this.dataGridView.Rows.Count > 0)
            {
                this.dataGridView.CurrentCell = this.dataGridView[0, 0];
            }
            this.dataGridView.DataSource = null;
            this.dataGridView.Rows.Clear();
            bool flag = this.mCreateDataTableEvent1.Reset();
            bool flag2 = this.mCreateDataTableEvent2.Reset();
            this.mCreateDataTableThread = new Thread(this.CreateDataTableThreadProc);
            this.mCreateDataTableThread.Name = EmbeddedResources.StringDecoder.DecodeString(2207);
            this.mCreateDataTableThread.Start();
            DialogResult dialogResult = this.mPleaseWaitForm.ShowDialog();
        }

        private void CreateDataTableThreadProc()
        {
            if (!string.IsNullOrEmpty(this.mszInitialLevel1Filter))
            {
                this.mszLevel1Filter = this.mszInitialLevel1Filter;
                this.mnLevel1FilterIndex = -1;
            }

            if (!string.IsNullOrEmpty(this.mszInitialLevel2Filter))
            {
                this.mszLevel2Filter = this.mszInitialLevel2Filter;
                this.mnLevel2FilterIndex = -1;
            }

            CatLanguage.CreateDataTableProcess.CreateDataTableProcess createDataTableProcess = new CatLanguage.CreateDataTableProcess.CreateDataTableProcess(this.mCreateDataTableEvent1, this.mCreateDataTableEvent2, this, this.mszLevel1Filter, this.mszLevel2Filter);
            createDataTableProcess.Run();
            this.mszInitialLevel1Filter = string.Empty;
            this.mszInitialLevel2Filter = string.Empty;
        }

        private void OnCreateDataTableThreadFinished()
        {
            try
            {
    	        this.toolStripDropDownButtonLanguage.DropDownItems.Clear();
                this.toolStripComboBoxLevel1Filter.Items.Clear();
                this.toolStripComboBoxLevel2Filter.Items.Clear();
                this.dataGridView.DataSource = LorbeBex.LanguageData.LanguageData.Instance.DataTable;

                foreach (DataGridViewColumn dataGridViewColumn in this.dataGridView.Columns)
                {
                    dataGridViewColumn.Frozen = false;
                    dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                this.Text = EmbeddedResources.StringDecoder.DecodeString(2256) + LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage;
                this.FillLanguagesAndFilters();
                this.mPleaseWaitForm.Close();
            }
            catch (Exception e)
            {
		        LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2293), e);
            }
        }

        /// <summary>
        /// DataTable oluşturan fonksiyon
        /// </summary>
        /// <param name="szLevel1Filter">Level1Filter değeri</param>
        /// <param name="szLevel2Filter">Level2Filter değeri</param>
        public void CreateDataTable(string szLevel1Filter, string szLevel2Filter)
        {
            try
            {
                LorbeBex.LanguageData.LanguageData.Instance.CreateDataTable(szLevel1Filter, szLevel2Filter);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2366), e);
            }
        }

        /// <summary>
        /// PleaseWaitForm açan fonksiyon
        /// </summary>
        private void StartCreateLevel2Filter()
        {
            //Ayrı bir thread'de işlemlerimizi yapalım (Form bekletilmesin diye)
            bool flag = this.mCreateLevel2FilterEvent1.Reset();
            this.mCreateLevel2FilterEvent2.Reset();
            this.mCreateLevel2FilterThread = new Thread(this.CreateLevel2FilterThreadProc);
            this.mCreateLevel2FilterThread.Name = EmbeddedResources.StringDecoder.DecodeString(2423);
            this.mCreateLevel2FilterThread.Start();
            //Threadlerimizin bitmesini bekliyoruz. (Öncesinde PleaseWaitForm açalım ki Thread'ler bitene kadar o beklesin)
            DialogResult dialogResult = this.mPleaseWaitForm.ShowDialog();
        }

        /// <summary>
        /// Level2 filter thread fonksiyonu
        /// </summary>
        private void CreateLevel2FilterThreadProc()
        {
            CatLanguage.CreateLevel2FilterProcess.CreateLevel2FilterProcess createLevel2FilterProcess = new CatLanguage.CreateLevel2FilterProcess.CreateLevel2FilterProcess(this.mCreateLevel2FilterEvent1, this.mCreateLevel2FilterEvent2, this, this.mszLevel1Filter);
            createLevel2FilterProcess.Run();
        }

        /// <summary>
        /// CreateLevel2FilterThreadFinished tetiklendiğinde çağrılan fonksiyon
        /// </summary>
        private void OnCreateLevel2FilterThreadFinished()
        {
            try
            {
                this.toolStripComboBoxLevel2Filter.Items.Clear();
                this.toolStripComboBoxLevel2Filter.Items.Add(EmbeddedResources.StringDecoder.DecodeString(1));
                this.toolStripComboBoxLevel2Filter.SelectedIndex = 0;
                int num2 = 0;
                while (num2 < LorbeBex.LanguageData.LanguageData.Instance.Level2FilterCount)
                {
                    string szText = LorbeBex.LanguageData.LanguageData.Instance.Level2FilterAtIndex(num2);
                    int num3 = this.toolStripComboBoxLevel2Filter.Items.Add(szText);
                    num2++;
                }
                this.mPleaseWaitForm.Close();
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2480), e);
            }
        }
        
        /// <summary>
        /// Level2 filterları oluşturan fonksiyon
        /// </summary>
        /// <param name="szLevel1Filter">Level1Filter değeri</param>
        public void CreateLevel2Filter(string szLevel1Filter)
        {
            try
            {
                LorbeBex.LanguageData.LanguageData.Instance.CreateLevel2Filter(szLevel1Filter);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2557), e);
            }
        }

        /// <summary>
        /// CallbackEventHandler'ı atayan fonksiyon
        /// </summary>
        /// <param name="callbackEvent">Event</param>
        public void SetCallbackEvent(CatLanguage.LanguageEvent.CallbackEventHandler callbackEvent)
        {
            try
            {
                this.mbCallbackEventSet = true;
                this.Callback = (CatLanguage.LanguageEvent.CallbackEventHandler)Delegate.Combine(this.Callback, new CatLanguage.LanguageEvent.CallbackEventHandler(callbackEvent.Invoke)); ;
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2620), e);
            }
        }

        private void toolStripMenuItemImport_Click(object sender, EventArgs args)
        {
            try
            {
                DialogResult dialogResult = this.openFileDialog.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    this.mszLevel1Filter = EmbeddedResources.StringDecoder.DecodeString(1);
                    this.mnLevel1FilterIndex = 0;
                    this.mszLevel2Filter = EmbeddedResources.StringDecoder.DecodeString(1);
                    this.mnLevel2FilterIndex = 0;
                    LorbeBex.LanguageData.LanguageData.Instance.ReadXLS(this.openFileDialog.FileName);
                    LorbeBex.LanguageData.LanguageData.Instance.WriteXML();
                    this.StartCreateDataTable(sender, args);
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2679), e);
            }
        }

        private void toolStripMenuItemExport_Click(object sender, EventArgs args)
        {
            try
            {
                DialogResult dialogResult = this.saveFileDialog.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    if (System.IO.File.Exists(this.saveFileDialog.FileName))
                    {
                        System.IO.File.Delete(this.saveFileDialog.FileName);
                    }
                    LorbeBex.LanguageData.LanguageData.Instance.WriteXLS(this.saveFileDialog.FileName);
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2774), e);
            }
        }

        private void toolStripMenuItemSave_Click(object sender, EventArgs args)
        {
            try
            {
                LorbeBex.LanguageData.LanguageData.Instance.DataTable = (DataTable)this.dataGridView.DataSource;
                LorbeBex.LanguageData.LanguageData.Instance.WriteXML();
                if (this.mbCallbackEventSet)
                {
                    this.Callback(this, new EventArgs());
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2869), e);
            }
        }

        private void toolStripMenuItemExit_Click(object sender, EventArgs args)
        {
            try
            {
                this.Close();
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(2960), e);
            }
        }

        private void LanguageForm_FormClosing(object sender, FormClosingEventArgs args)
        {
            try
            {
                if (MessageBox.Show(EmbeddedResources.StringDecoder.DecodeString(3051), EmbeddedResources.StringDecoder.DecodeString(3172), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.toolStripMenuItemSave_Click(sender, args);
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3203), e);
            }
        }

        private void languageMenuItem_Click(object sender, EventArgs args)
        {
            try
            {
                this.Text = EmbeddedResources.StringDecoder.DecodeString(2256) + sender.ToString();
                LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage = sender.ToString();
                LorbeBex.LanguageData.LanguageData.Instance.WriteXML();

                ToolStripMenuItem toolStripMenuItem;

                foreach (object obj in this.toolStripDropDownButtonLanguage.DropDownItems)
                {
                    toolStripMenuItem = (ToolStripMenuItem)obj;

                    if (toolStripMenuItem.Text == LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage)
                    {
                        toolStripMenuItem.Checked = true;
                    }
                    else
                    {
                        toolStripMenuItem.Checked = false;
                    }
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3278), e);
            }
        }

        private void LanguageForm_MouseEnter(object sender, EventArgs args)
        {
            bool flag = this.Focus();
        }

        private void toolStrip1_MouseEnter(object sender, EventArgs args)
        {
            bool flag = this.Focus();
        }

        private void FillLanguagesAndFilters()
        {
            try
            {
                int i = 0;
                string _szLanguage;

                while (i < LorbeBex.LanguageData.LanguageData.Instance.LanguageCount)
                {
                    _szLanguage = LorbeBex.LanguageData.LanguageData.Instance.LanguageAtIndex(i);
                    this.toolStripDropDownButtonLanguage.DropDownItems.Add(_szLanguage, null, new EventHandler(this.languageMenuItem_Click));	
                    i++;
                }

                this.toolStripComboBoxLevel1Filter.Items.Add(EmbeddedResources.StringDecoder.DecodeString(1));
                int j = 0;
                string _szLevel1Filter;

                while (j < LorbeBex.LanguageData.LanguageData.Instance.Level1FilterCount)
                {
                    _szLevel1Filter = LorbeBex.LanguageData.LanguageData.Instance.Level1FilterAtIndex(j);
                    this.toolStripComboBoxLevel1Filter.Items.Add(_szLevel1Filter);
                    if (string.Compare(_szLevel1Filter, this.mszLevel1Filter) == 0 && this.mnLevel1FilterIndex == -1)
                    {
                        this.mnLevel1FilterIndex = j + 1;
                    }
                    j++;
                }
                this.toolStripComboBoxLevel1Filter.SelectedIndex = this.mnLevel1FilterIndex;
                this.toolStripComboBoxLevel2Filter.Items.Add(EmbeddedResources.StringDecoder.DecodeString(1));
                int k = 0;
                string _szLevel2Filter;

                while (k < LorbeBex.LanguageData.LanguageData.Instance.Level2FilterCount)
                {
                    _szLevel2Filter = LorbeBex.LanguageData.LanguageData.Instance.Level2FilterAtIndex(k);
                    this.toolStripComboBoxLevel2Filter.Items.Add(_szLevel2Filter);
                    if (string.Compare(_szLevel2Filter, this.mszLevel2Filter) == 0 && this.mnLevel2FilterIndex == -1)
                    {
                        this.mnLevel2FilterIndex = k + 1;
                    }
                    k++;
                }
                this.toolStripComboBoxLevel2Filter.SelectedIndex = this.mnLevel2FilterIndex;
                
                ToolStripMenuItem toolStripMenuItem;

                foreach (object obj in this.toolStripDropDownButtonLanguage.DropDownItems)
                {
                    toolStripMenuItem = (ToolStripMenuItem)obj;

                    if (toolStripMenuItem.Text == LorbeBex.LanguageData.LanguageData.Instance.CurrentLanguage)
                    {
                        toolStripMenuItem.Checked = true;
                    }
                    else
                    {
                        toolStripMenuItem.Checked = false;
                    }
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3331), e);
            }
        }

        private void toolStripComboBoxLevel1Filter_SelectedIndexChanged(object sender, EventArgs args)
        {
            try
            {
                if (this.mnLevel1FilterIndex == this.toolStripComboBoxLevel1Filter.SelectedIndex)
                {
                    return;
                }
                this.mnLevel1FilterIndex = this.toolStripComboBoxLevel1Filter.SelectedIndex;
                this.mszLevel1Filter = this.toolStripComboBoxLevel1Filter.SelectedItem.ToString();
                if (string.Compare(this.mszLevel1Filter, EmbeddedResources.StringDecoder.DecodeString(1), true) == 0)
                {
                    this.toolStripComboBoxLevel2Filter.Items.Clear();
                    this.toolStripComboBoxLevel2Filter.Items.Add(EmbeddedResources.StringDecoder.DecodeString(1));
                    this.toolStripComboBoxLevel2Filter.SelectedIndex = 0;
                }
                else
                {
                    this.StartCreateLevel2Filter();
                }
                bool flag = this.toolStrip1.Focus();
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3398), e);
            }
        }

        private void toolStripComboBoxLevel2Filter_SelectedIndexChanged(object sender, EventArgs args)
        {
            try
            {
                this.mnLevel2FilterIndex = this.toolStripComboBoxLevel2Filter.SelectedIndex;
                this.mszLevel2Filter = this.toolStripComboBoxLevel2Filter.SelectedItem.ToString();
                this.toolStrip1.Focus();
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3528), e);
            }
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs args)
        {
            if (MessageBox.Show(EmbeddedResources.StringDecoder.DecodeString(3658), EmbeddedResources.StringDecoder.DecodeString(3172), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.toolStripMenuItemSave_Click(sender, args);
            }
            this.StartCreateDataTable(sender, args);
        }

        private void FindForm_Find(object sender, CatLanguage.LanguageEvent.FindEventArgs args)
        {
            try
            {
                if (args.mbForwards)
                {
                    this.SearchForwards(args);
                }
                else
                {
                    this.SearchBackwards(args);
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3804), e);
            }
        }

        public void SearchForwards(CatLanguage.LanguageEvent.FindEventArgs e)
        {
            try
            {
                int currentRowIndex;
                int currentColumnIndex;
                currentRowIndex = this.dataGridView.CurrentCell.RowIndex;
                currentColumnIndex = this.dataGridView.CurrentCell.ColumnIndex;
                bool isFound = false;

                for (int currentRow = currentRowIndex; currentRow < this.dataGridView.Rows.Count; currentRow++)
                {
                    if (isFound == true)
                    {
                        break;
                    }

                    int nextColumn = currentRow == currentRowIndex ? currentColumnIndex + 1 : 0;

                    for (int nextColumnIndex = nextColumn; nextColumnIndex < this.dataGridView.Columns.Count; ++nextColumnIndex)
                    {
                        if (string.Compare(e.mszColumn, EmbeddedResources.StringDecoder.DecodeString(1), true) == 0 || string.Compare(e.mszColumn, dataGridView.Columns[nextColumnIndex].Name, true) == 0  )
                        {
                            string szCell = this.dataGridView[nextColumnIndex, currentRow].Value.ToString();

                            if (this.Compare(szCell, e.mszText, e))
                            {
                                this.dataGridView.CurrentCell = this.dataGridView[nextColumnIndex, currentRow];
                                isFound = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3863), ex);
            }
        }

        public void SearchBackwards(CatLanguage.LanguageEvent.FindEventArgs e)
        {
            try
            {
                int currentRowIndex;
                int currentColumnIndex;
                currentRowIndex = this.dataGridView.CurrentCell.RowIndex;
                currentColumnIndex = this.dataGridView.CurrentCell.ColumnIndex;
                bool isFound = false;

                for (int currentRow = currentRowIndex; currentRow >= 0; currentRow--)
                {
                    if (isFound == true)
                    {
                        break;
                    }

                    int prevColumn = currentRow == currentRowIndex ? currentColumnIndex - 1 : this.dataGridView.Columns.Count - 1;

                    for (int prevColumnIndex = prevColumn; prevColumnIndex >= 0; prevColumnIndex--)
                    {
                        if (string.Compare(e.mszColumn, EmbeddedResources.StringDecoder.DecodeString(1), true) == 0 || string.Compare(e.mszColumn, this.dataGridView.Columns[prevColumnIndex].Name, true) == 0 )
                        {
                            string szCell = this.dataGridView[prevColumnIndex, currentRow].Value.ToString();

                            if (this.Compare(szCell, e.mszText, e))
                            {
                                this.dataGridView.CurrentCell = this.dataGridView[prevColumnIndex, currentRow];
                                isFound = true;
                                break;
                            }
                        }    
                    }
                }
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3918), ex);
            }
        }

        /// <summary>
        /// Verilen text ile cell içindeki text'i karşılaştıran fonksiyon
        /// </summary>
        /// <param name="szCell">Karşılaştırılacak Cell text'i değeri</param>
        /// <param name="szText">Karşılaştırılacak olan text'in değeri</param>
        public bool Compare(string szCell, string szText, CatLanguage.LanguageEvent.FindEventArgs e)
        {
            try
            {
                bool bResult = false;

                if (e.mbMatchWholeWord == true)
                {
                    if (!e.mbMatchCase)
                    {
                        bResult = string.Compare(szCell, szText, true) == 0;
                    }
                    else
                    {
                        bResult = string.Compare(szCell, szText, false) == 0;
                    }
                }
                else
                {
                    if (!e.mbMatchCase)
                    {
                        bResult = szCell.IndexOf(szText, StringComparison.OrdinalIgnoreCase) >= 0;
                    }
                    else
                    {
                        bResult = szCell.IndexOf(szText, StringComparison.Ordinal) >= 0;
                    }
                }
                return bResult;
            }
            catch (Exception e2)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(3975), e2);
                return false;
            }
        }

        private void FindForm_Close(object sender, EventArgs args)
        {
            try
            {
                this.mbFindFormOpen = false;
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(4016), e);
            }
        }

        private void toolStripButtonFind_Click(object sender, EventArgs args)
        {
            try
            {
                if (this.mbFindFormOpen == false)
                {
                    this.mbFindFormOpen = true;
                    CatLanguage.FindForm.FindForm findForm = new CatLanguage.FindForm.FindForm();
                    findForm.SetFindEvent(new CatLanguage.LanguageEvent.FindEventHandler(this.FindForm_Find));
                    findForm.SetCloseEvent(new CatLanguage.LanguageEvent.CloseEventHandler(this.FindForm_Close));
                    findForm.Show();
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(4077), e);
            }
        }

        private void LanguageForm_KeyDown(object sender, KeyEventArgs args)
        {
            try
            {
                if (args.Control)
                {
                    if (args.KeyCode == Keys.F2)
                    {
                        LorbeBex.Utilities.Utilities.LaunchHelp(this.Tag.ToString());
                        args.Handled = true;
                    }
                    else if (args.KeyCode == Keys.F3)
                    {
                        DialogResult dialogResult = MessageBox.Show(this.Tag.ToString(), EmbeddedResources.StringDecoder.DecodeString(4156), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        args.Handled = true;
                    }
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(4163), e);
            }
        }

        private void toolStripMenuItem_Click(object sender, EventArgs args)
        {
            try
            {
                CatLanguage.NewLanguageForm.NewLanguageForm newLanguageForm = new CatLanguage.NewLanguageForm.NewLanguageForm();
                newLanguageForm.SetCreateDataTableThreadEvent(new CatLanguage.LanguageEvent.CreateDataTableEventHandler(this.StartCreateDataTable));
                DialogResult dialogResult = newLanguageForm.ShowDialog(this);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(4230), e);
            }
        }

        private void toolStripButtonEdit_Click(object sender, EventArgs args)
        {
            try
            {
                int rowIndex;
                int columnIndex;
                rowIndex = this.dataGridView.CurrentCell.RowIndex;
                columnIndex = this.dataGridView.CurrentCell.ColumnIndex;

                if (rowIndex < 0 || columnIndex < 0)
                {
                    return;
                } 

                string szCell = this.dataGridView.Rows[rowIndex].Cells[columnIndex].Value.ToString();
                CatLanguage.CellEditorForm.CellEditorForm cellEditorForm = new CatLanguage.CellEditorForm.CellEditorForm();
                cellEditorForm.CellText = szCell;

                DialogResult dialogResult = cellEditorForm.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    // The grid's own edit of the cell is ended first, so it can't write the old text back.
                    this.dataGridView.EndEdit();
                    this.dataGridView.Rows[rowIndex].Cells[columnIndex].Value = cellEditorForm.CellText;
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(4319), e);
            }
        }

        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs args)
        {
            try
            {
                int rowIndex;
                int columnIndex;
                rowIndex = args.RowIndex;
                columnIndex = args.ColumnIndex;

                if (rowIndex < 0 || columnIndex < 0)
                {
                    return;
                }

                string szCell = this.dataGridView.Rows[rowIndex].Cells[columnIndex].Value.ToString();
                CatLanguage.CellEditorForm.CellEditorForm cellEditorForm = new CatLanguage.CellEditorForm.CellEditorForm();
                cellEditorForm.CellText = szCell;

                DialogResult dialogResult = cellEditorForm.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    // The grid's own edit of the cell is ended first, so it can't write the old text back.
                    this.dataGridView.EndEdit();
                    this.dataGridView.Rows[rowIndex].Cells[columnIndex].Value = cellEditorForm.CellText;
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(EmbeddedResources.StringDecoder.DecodeString(4398), e);
            }
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageForm));
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxLevel1Filter = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxLevel2Filter = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonLanguage = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.BackgroundColor = System.Drawing.Color.GhostWhite;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(7, 32);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(874, 376);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellDoubleClick);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Excel Dosyası (*.xls)|*.xls";
            this.saveFileDialog.Title = "Dil kelime listesi export işlemi";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Excel Dosyası (*.xls)|*.xls";
            this.openFileDialog.Title = "Dil kelime listesi import işlemi";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ForeColor = System.Drawing.Color.CadetBlue;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(33, 22);
            this.toolStripLabel2.Text = "Level1";
            // 
            // toolStripComboBoxLevel1Filter
            // 
            this.toolStripComboBoxLevel1Filter.Name = "toolStripComboBoxLevel1Filter";
            this.toolStripComboBoxLevel1Filter.Size = new System.Drawing.Size(180, 25);
            this.toolStripComboBoxLevel1Filter.ToolTipText = "Kelimeleri farklı sekmelere ayırmak için kullanılır, standart Language tablosu te" +
                "ki fark etmez";
            this.toolStripComboBoxLevel1Filter.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxLevel1Filter_SelectedIndexChanged);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.ForeColor = System.Drawing.Color.CadetBlue;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel3.Text = " ";
            // 
            // toolStripComboBoxLevel2Filter
            // 
            this.toolStripComboBoxLevel2Filter.Name = "toolStripComboBoxLevel2Filter";
            this.toolStripComboBoxLevel2Filter.Size = new System.Drawing.Size(180, 25);
            this.toolStripComboBoxLevel2Filter.ToolTipText = "Kelimeleri farklı sekmelere ayırmak için kullanılır, standart Language tablosu te" +
                "ki fark etmez";
            this.toolStripComboBoxLevel2Filter.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxLevel2Filter_SelectedIndexChanged);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRefresh.Image")));
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(58, 22);
            this.toolStripButtonRefresh.Text = "Refresh";
            this.toolStripButtonRefresh.ToolTipText = "Refresh Language table";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Honeydew;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonFile,
            this.toolStripSeparator1,
            this.toolStripDropDownButtonLanguage,
            this.toolStripSeparator4,
            this.toolStripLabel2,
            this.toolStripComboBoxLevel1Filter,
            this.toolStripLabel3,
            this.toolStripComboBoxLevel2Filter,
            this.toolStripButtonRefresh,
            this.toolStripSeparator2,
            this.toolStripButtonFind,
            this.toolStripSeparator5,
            this.toolStripButtonEdit});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(888, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.MouseEnter += new System.EventHandler(this.toolStrip1_MouseEnter);
            // 
            // toolStripDropDownButtonFile
            // 
            this.toolStripDropDownButtonFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem,
            this.toolStripSeparator3,
            this.toolStripMenuItemImport,
            this.toolStripMenuItemExport,
            this.toolStripSeparator6,
            this.toolStripMenuItemSave,
            this.toolStripMenuItemExit});
            this.toolStripDropDownButtonFile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonFile.Image")));
            this.toolStripDropDownButtonFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonFile.Name = "toolStripDropDownButtonFile";
            this.toolStripDropDownButtonFile.Size = new System.Drawing.Size(38, 22);
            this.toolStripDropDownButtonFile.Text = "File";
            // 
            // toolStripMenuItem
            // 
            this.toolStripMenuItem.Name = "toolStripMenuItem";
            this.toolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem.Text = "New Language";
            this.toolStripMenuItem.ToolTipText = "New language tanımlamak için kullanılır";
            this.toolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // toolStripMenuItemImport
            // 
            this.toolStripMenuItemImport.Image = EmbeddedResources.LocalizedImages.Import;
            this.toolStripMenuItemImport.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripMenuItemImport.Name = "toolStripMenuItemImport";
            this.toolStripMenuItemImport.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemImport.Text = "Import(.xls)";
            this.toolStripMenuItemImport.ToolTipText = "Excel dosyasından almak için kullanılır";
            this.toolStripMenuItemImport.Click += new System.EventHandler(this.toolStripMenuItemImport_Click);
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.Image = EmbeddedResources.LocalizedImages.Export;
            this.toolStripMenuItemExport.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemExport.Text = "Export(.xls)";
            this.toolStripMenuItemExport.ToolTipText = "Excel dosyasına atmak için kullanılır";
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.toolStripMenuItemExport_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(149, 6);
            // 
            // toolStripMenuItemSave
            // 
            this.toolStripMenuItemSave.Image = EmbeddedResources.LocalizedImages.Save;
            this.toolStripMenuItemSave.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
            this.toolStripMenuItemSave.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemSave.Text = "Save";
            this.toolStripMenuItemSave.ToolTipText = "Değişiklikleri kaydetmek için kullanılır";
            this.toolStripMenuItemSave.Click += new System.EventHandler(this.toolStripMenuItemSave_Click);
            // 
            // toolStripMenuItemExit
            // 
            this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            this.toolStripMenuItemExit.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemExit.Text = "Exit";
            this.toolStripMenuItemExit.ToolTipText = EmbeddedResources.StringDecoder.DecodeString(5921);
            this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
            // 
            // toolStripDropDownButtonLanguage
            // 
            this.toolStripDropDownButtonLanguage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonLanguage.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonLanguage.Image")));
            this.toolStripDropDownButtonLanguage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonLanguage.Name = "toolStripDropDownButtonLanguage";
            this.toolStripDropDownButtonLanguage.Size = new System.Drawing.Size(72, 22);
            this.toolStripDropDownButtonLanguage.Text = "Language";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonFind
            // 
            this.toolStripButtonFind.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFind.Image")));
            this.toolStripButtonFind.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonFind.Name = "toolStripButtonFind";
            this.toolStripButtonFind.Size = new System.Drawing.Size(50, 22);
            this.toolStripButtonFind.Text = "Find";
            this.toolStripButtonFind.ToolTipText = "Find cell";
            this.toolStripButtonFind.Click += new System.EventHandler(this.toolStripButtonFind_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEdit.Image")));
            this.toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEdit.Text = "Edit";
            this.toolStripButtonEdit.ToolTipText = "Edit cell";
            this.toolStripButtonEdit.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
            // 
            // LanguageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MintCream;
            this.ClientSize = new System.Drawing.Size(888, 415);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dataGridView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "LanguageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "Program: Language\r\n\r\nLocation: Tools--Language\r\n\r\nPurpose: язык errormsg и Re";
            this.Text = "Language Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LanguageForm_FormClosing);
            this.Load += new System.EventHandler(this.LanguageForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LanguageForm_KeyDown);
            this.MouseEnter += new System.EventHandler(this.LanguageForm_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion Methods
    }
}
