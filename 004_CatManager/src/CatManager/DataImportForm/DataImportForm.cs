/*
 * Builds a checkable tree from the registry's log folder, with one node per serial-number
 * subdirectory and one child per distinct date taken from its log file names. When Import is
 * clicked, the checked dates are written out through ImportData.Write, and an ImportWorker is
 * started on a background thread while a modal cancel dialog blocks the UI. The cancel dialog
 * reaches CancelThread, which only raises the shared mbCancelThread flag. ImportThreadFinish
 * closes the dialog, notifies the optional display handler and closes the form. CountImportFiles
 * applies the same file filter without any form instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using App;

using LorbeBex;
using LorbeBex.CatRegistry;
using LorbeBex.CommonData;
using LorbeBex.ExceptionLog;
using LorbeBex.ImportData;
using LorbeBex.LanguageData;

using CatManager.CancelThreadForm;
using CatManager.CatEvent;

namespace CatManager.DataImportForm
{
    public class DataImportForm : Form
    {
        /// <summary>
        /// Signature of ImportThreadFinish; mImportThreadFinished holds an instance bound to it.
        /// </summary>
        public delegate void ImportThreadFinished();
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip;
        private ToolStripButton uncheckAllButton;
        private ToolStripButton expandAllButton;
        private ToolStripButton collapseAllButton;
        private DataTreeView dataTree;
        private ToolStripButton importButton;
        private Thread importThread;
        /// <summary>
        /// Both events start unsignaled, are reset before each import run and are handed to the
        /// ImportWorker.
        /// </summary>
        private ManualResetEvent importStartEvent;
        private ManualResetEvent importDoneEvent;
        public ImportThreadFinished mImportThreadFinished;
        private CancelThreadForm.CancelThreadForm cancelForm;
        /// <summary>
        /// Cleared before each thread start and set only while the thread is alive; stopping the
        /// worker is left to code that reads this flag.
        /// </summary>
        public bool mbCancelThread;
        private bool isDisplayEventSet;
        private DisplayEventHandler displayEventHandler;
        /// <summary>
        /// Created by RefreshFileTreeView during Load; the button handlers and FileCounter
        /// dereference it, so they depend on Load having run.
        /// </summary>
        private TreeNode rootNode;

        public DataImportForm()
        {
            InitializeComponent();
            importStartEvent = new ManualResetEvent(false);
            importDoneEvent = new ManualResetEvent(false);
            mImportThreadFinished = new ImportThreadFinished(ImportThreadFinish);
            // One dialog instance is created here and reused for every import; the cancel handler
            // is attached only to this instance.
            cancelForm = new CancelThreadForm.CancelThreadForm(true);
            cancelForm.SetTaskName(LID.ImportDataForm);
            cancelForm.SetCancelThreadEvent(new CancelThreadEventHandler(CancelThread));
            // Assigning a sorter makes the tree keep serial and date nodes ordered by
            // DataImportTreeViewComparer as they are added.
            dataTree.TreeViewNodeSorter = new DataImportTreeViewComparer();
            isDisplayEventSet = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The control fields do not match the Name and Text set here, for example uncheckAllButton
        /// is named "ImportButton" with text "Save". SetLanguage later replaces the text of three
        /// buttons, while importButton keeps "Import".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataImportForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.uncheckAllButton = new System.Windows.Forms.ToolStripButton();
            this.expandAllButton = new System.Windows.Forms.ToolStripButton();
            this.collapseAllButton = new System.Windows.Forms.ToolStripButton();
            this.importButton = new System.Windows.Forms.ToolStripButton();
            this.dataTree = new DataTreeView();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uncheckAllButton,
            this.expandAllButton,
            this.collapseAllButton,
            this.importButton});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "ToolStrip";
            this.toolStrip.Size = new System.Drawing.Size(378, 25);
            this.toolStrip.TabIndex = 5;
            this.uncheckAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.uncheckAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uncheckAllButton.Name = "ImportButton";
            this.uncheckAllButton.Size = new System.Drawing.Size(38, 22);
            this.uncheckAllButton.Text = "Save";
            this.uncheckAllButton.Click += new System.EventHandler(this.UncheckAllButton_Click);
            this.expandAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.expandAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.expandAllButton.Name = "CheckAllButton";
            this.expandAllButton.Size = new System.Drawing.Size(49, 22);
            this.expandAllButton.Text = "Check";
            this.expandAllButton.Click += new System.EventHandler(this.ExpandButton_Click);
            this.collapseAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.collapseAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.collapseAllButton.Name = "ExpandButton";
            this.collapseAllButton.Size = new System.Drawing.Size(56, 22);
            this.collapseAllButton.Text = "Expand";
            this.collapseAllButton.Click += new System.EventHandler(this.CollapseButton_Click);
            this.importButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.importButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.importButton.Image = ((System.Drawing.Image)(resources.GetObject("CollapseButton.Image")));
            this.importButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.importButton.Name = "CollapseButton";
            this.importButton.Size = new System.Drawing.Size(47, 22);
            this.importButton.Text = "Import";
            this.importButton.Click += new System.EventHandler(this.ImportButton_Click);
            this.dataTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTree.CheckBoxes = true;
            this.dataTree.Location = new System.Drawing.Point(12, 36);
            this.dataTree.Name = "DataTreeView";
            this.dataTree.Size = new System.Drawing.Size(354, 606);
            this.dataTree.TabIndex = 6;
            this.dataTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.DataTreeView_AfterCheck);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(180)))), ((int)(((byte)(194)))));
            this.ClientSize = new System.Drawing.Size(378, 654);
            this.Controls.Add(this.dataTree);
            this.Controls.Add(this.toolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DataImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DataImportForm";
            this.Load += new System.EventHandler(this.DataImportForm_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void CancelThread(object sender, EventArgs e)
        {
            CancelImportThread();
        }

        private void CancelImportThread()
        {
            // A finished thread or one never started leaves the flag untouched.
            if (importThread != null)
            {
                if (importThread.IsAlive)
                {
                    mbCancelThread = true;
                }
            }
        }

        private void DataImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                SetLanguage(this, new EventArgs());
                // Import stays disabled until DataTreeView_AfterCheck sees a checked node.
                importButton.Enabled = false;
                RefreshFileTreeView();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }

        private void RefreshFileTreeView()
        {
            try
            {
                // The tree is always rebuilt from scratch. If the log folder cannot be listed, the
                // early return leaves just the root node.
                dataTree.Nodes.Clear();
                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();
                rootNode = new TreeNode(LID.ImportTreeRootNode);
                rootNode.ForeColor = Color.Blue;
                dataTree.Nodes.Add(rootNode);
                string logDir = string.Empty;
                bool bRet = CatRegistry.Instance.GetLogFolder(ref logDir);
                string[] serNumDirs;
                try
                {
                    serNumDirs = Directory.GetDirectories(logDir);
                }
                catch (Exception e)
                {
                    ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), e);
                    return;
                }
                foreach (string dir in serNumDirs)
                {
                    // Tracks whether serNumNode has already been attached to the root. A directory
                    // with no usable dated files never shows up.
                    bool bExist = false;
                    string serNumDirName = Path.GetFileName(dir);
                    // Inserts the separator after the first two characters, so a folder "AB1234"
                    // shows as "AB", separator, "1234". A name shorter than two characters throws,
                    // and the outer catch then ends the whole build.
                    string snText = serNumDirName.Substring(0, 2) + Define.CST_LOGFILE_BORDSERNUM_SEPARATER + serNumDirName.Substring(2);
                    TreeNode serNumNode = new TreeNode(snText);
                    serNumNode.ForeColor = Color.Black;
                    // Files matching this "<name>_<CST_EX>_*" pattern are left out of both the
                    // tree and CountImportFiles.
                    string exPath = dir + "\\" + serNumDirName + "_" + Define.CST_EX + "_*" + Define.CST_LOG_EXTENSION;
                    string[] files;
                    try
                    {
                        files = Directory.GetFiles(dir, "*" + Define.CST_LOG_EXTENSION);
                    }
                    catch (Exception e)
                    {
                        ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), e);
                        string strRace = LanguageData.Instance.GetTagFromName(LID.ImportConfirm, LID.ImportLogDirNotRead);
                        strRace += Environment.NewLine + dir;
                        string strTitle = LanguageData.Instance.GetTagFromName(LID.Common_Error, LID.Common_Error_Text);
                        MessageBox.Show(strRace, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returns without adding this directory or any later one and without
                        // expanding the tree.
                        return;
                    }
                    foreach (string file in files)
                    {
                        string logFileName = Path.GetFileName(file);
                        if (!Common.IsMatch(file, exPath))
                        {
                            // A file without '_' is skipped here but is still counted by
                            // CountImportFiles.
                            int numIndex = logFileName.IndexOf('_');
                            if (numIndex != -1)
                            {
                                // Takes the ten characters after the first underscore as
                                // yyyy-MM-dd. Fewer than ten characters throws into the outer
                                // catch.
                                string dateString = logFileName.Substring(numIndex + 1, 10);
                                dateString = dateString.Replace('-', '/');
                                string dateForDisplay = Date.ConvertStringDateFormat(dateString, DateFormat.yyyy_MM_dd, dateFormat);
                                // Several log files from one day collapse into a single date node
                                // because matching is done on the display text.
                                bool bDateExsits = false;
                                foreach (TreeNode dateNode in serNumNode.Nodes)
                                {
                                    if (string.Compare(dateForDisplay, dateNode.Text) == 0)
                                    {
                                        bDateExsits = true;
                                        break;
                                    }
                                }
                                if (!bDateExsits)
                                {
                                    if (!bExist)
                                    {
                                        rootNode.Nodes.Add(serNumNode);
                                        bExist = true;
                                    }
                                    TreeNode dateNode = new TreeNode(dateForDisplay);
                                    // Tag keeps the slash form, while FileCounter converts back
                                    // from the display Text.
                                    dateNode.Tag = dateString;
                                    dateNode.ForeColor = Color.RoyalBlue;

                                    serNumNode.Nodes.Add(dateNode);
                                }
                            }
                        }
                    }
                }
                // Expanding everything and then collapsing each serial node leaves the root open,
                // showing only the serial numbers.
                dataTree.ExpandAll();
                foreach (TreeNode serNumNode in rootNode.Nodes)
                {
                    serNumNode.Collapse();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }


        private void SetLanguage(object sender, EventArgs e)
        {
            try
            {
                this.Text = LanguageData.Instance.GetTagFromName(LID.ImportDataTitle, LID.ImportData);
                // The button field names differ from the captions loaded for them:
                // uncheckAllButton becomes Save, and expandAllButton becomes Select All.
                uncheckAllButton.Text = LanguageData.Instance.GetTagFromName(LID.Common_Save, LID.Common_Save_Text);
                expandAllButton.Text = LanguageData.Instance.GetTagFromName(LID.Common_SelectAll, LID.Common_SelectAll_Text);
                collapseAllButton.Text = LanguageData.Instance.GetTagFromName(LID.Common_Expand, LID.Common_Expand_Text);
                uncheckAllButton.ToolTipText = LanguageData.Instance.GetTagFromName(LID.Common_Save_ToolTipText, LID.Common_Save_ToolTipText_Text);
                expandAllButton.ToolTipText = LanguageData.Instance.GetTagFromName(LID.Common_SelectAll_ToolTipText, LID.Common_SelectAll_ToolTipText_Text);
                collapseAllButton.ToolTipText = LanguageData.Instance.GetTagFromName(LID.Common_Expand_ToolTipText, LID.Common_Expand_ToolTipText_Text);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }

        public void SetDisplayEvent(DisplayEventHandler displayEvent)
        {
            try
            {
                // Only the first registration counts; later calls are silently ignored.
                if (!isDisplayEventSet)
                {
                    isDisplayEventSet = true;
                    displayEventHandler = new DisplayEventHandler(displayEvent);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }



        private void UncheckAllButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears all three levels explicitly, because the tree itself does not propagate
                // check state.
                rootNode.Checked = false;
                foreach (TreeNode serNumNode in rootNode.Nodes)
                {
                    serNumNode.Checked = false;
                    foreach (TreeNode dateNode in serNumNode.Nodes)
                    {
                        dateNode.Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }

        private void ExpandButton_Click(object sender, EventArgs e)
        {
            try
            {
                dataTree.ExpandAll();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }

        private void CollapseButton_Click(object sender, EventArgs e)
        {
            try
            {
                // dataTree.Nodes holds only the root, so the inner loop collapses the
                // serial-number nodes and hides their dates.
                foreach (TreeNode serNumNode in dataTree.Nodes)
                {
                    foreach (TreeNode dateNode in serNumNode.Nodes)
                    {
                        dateNode.Collapse();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The selection file is written before the worker starts. A failure inside
                // FileCounter is only logged, so the thread still starts.
                FileCounter();
                mbCancelThread = false;
                importStartEvent.Reset();
                importDoneEvent.Reset();
                importThread = new Thread(new ThreadStart(ImportThreadMain));
                importThread.Name = "ImportDataThreadMain";
                importThread.Start();
                // Blocks the UI thread until ImportThreadFinish closes this dialog.
                cancelForm.ShowDialog();
            }
            catch (ObjectDisposedException ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString() + "(Cancel Thread cannot access)", ex);
                // Only while the worker still runs: the replacement uses the parameterless
                // constructor and gets neither the task name nor the cancel handler.
                if (!importThread.Join(1000))
                {
                    cancelForm = new CancelThreadForm.CancelThreadForm();
                    cancelForm.ShowDialog();
                }
            }
        }

        private void ImportThreadMain()
        {
            ImportWorker importWorker;
            // Runs on the background thread. mbCancelThread and mImportThreadFinished are public,
            // so code holding this form reference can reach them.
            importWorker = new ImportWorker(importStartEvent, importDoneEvent, this);
            importWorker.Run();
        }

        /// <summary>
        /// Closes and shows controls, so under WinForms it has to run on the UI thread, for example
        /// by invoking mImportThreadFinished.
        /// </summary>
        private void ImportThreadFinish()
        {
            try
            {
                cancelForm.Close();
                if (isDisplayEventSet)
                {
                    displayEventHandler(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }
            finally
            {
                // In finally, so the form closes even if closing the dialog or the display handler
                // throws.
                Close();
            }
        }

        private void FileCounter()
        {
            try
            {
                // Builds one Import per serial node that has at least one checked date. Unchecked
                // serials are dropped, and an empty list is still written.
                List<Import> ImportRefine = new List<Import>();
                DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();
                foreach (TreeNode serNumNode in rootNode.Nodes)
                {
                    Import DataImport;
                    DataImport = new Import();
                    // SerialNumber receives the display text, including the separator inserted by
                    // RefreshFileTreeView.
                    DataImport.SerialNumber = serNumNode.Text;
                    foreach (TreeNode dateNode in serNumNode.Nodes)
                    {
                        if (dateNode.Checked)
                        {
                            // Reverses the display conversion, turning the user's date format back
                            // into yyyy_MM_dd.
                            string strDate = Date.ConvertStringDateFormat(dateNode.Text, dateFormat, DateFormat.yyyy_MM_dd);
                            DataImport.Dates.Add(strDate);
                        }
                    }
                    if (DataImport.Dates.Count > 0)
                    {
                        ImportRefine.Add(DataImport);
                    }
                }
                ImportData.Write(ImportRefine);
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), e);
            }
        }

        private void DataTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Re-evaluated after every check change, so unchecking the last node disables
                // Import again.
                importButton.Enabled = dataTree.HasCheckedNodes;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), ex);
            }

        }

        /// <summary>
        /// Static, so it can run without opening the form. It counts every non-excluded log file,
        /// not the distinct dates shown in the tree.
        /// </summary>
        public static int CountImportFiles()
        {
            int Ret;
            try
            {
                Ret = 0;
                string logDir = string.Empty;
                CatRegistry.Instance.GetLogFolder(ref logDir);
                string[] serNumDirs = Directory.GetDirectories(logDir);
                foreach (string dir in serNumDirs)
                {
                    string serNumDirName = Path.GetFileName(dir);
                    string exPath = dir + "\\" + serNumDirName + "_" + Define.CST_EX + "_*" + Define.CST_LOG_EXTENSION;
                    string[] files = Directory.GetFiles(dir, "*" + Define.CST_LOG_EXTENSION);
                    foreach (string file in files)
                    {
                        if (!Common.IsMatch(file, exPath))
                        {
                            Ret++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ToString(), e);
                // Any failure, such as a missing log folder or an unreadable subdirectory,
                // discards the partial count and returns -1, so callers can tell an error apart
                // from zero files.
                Ret = -1;
            }
            return Ret;
        }
    }
}
