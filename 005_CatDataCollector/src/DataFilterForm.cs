/*
 * Lets the user choose which logged dates, grouped under each serial number, are selected, and
 * saves that choice. On load it builds a three-level tree: a root node, one node per serial-number
 * index file, and one node per date read from that file. It then checks the dates already stored
 * through SelectionData and expands only the serials that have a stored selection. Checking a box
 * updates the OK button and the checked-date counter, and the tool strip clears every check or
 * expands and collapses the tree. OK writes the checked dates back and, if a callback was
 * registered earlier with SetDisplayEvent, invokes it before the form closes.
 */
#region Using Directives

using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LorbeBex;
using LorbeBex.CatLoggingData;
using LorbeBex.CatRegistry;
using LorbeBex.CommonData;
using LorbeBex.ExceptionLog;
using LorbeBex.LanguageData;
using LorbeBex.SelectionData;

using CatDataCollector.CatDataEvent;

#endregion Using Directives

namespace CatDataCollector
{
    namespace DataFilterForm
    {
        public partial class DataFilterForm : Form
        {
            #region Private field

            /// <summary>
            /// True once SetDisplayEvent has stored a callback; buttonOK_Click invokes displayEvent
            /// only when this is set.
            /// </summary>
            private bool isSetDisplayEvent;

            private CatDataEvent.CatDataEvent.DisplayEventHandler displayEvent;

            /// <summary>
            /// Root of the tree; its children are serial-number nodes and their children are date
            /// nodes. Every loop in this form walks exactly these two levels below it.
            /// </summary>
            private TreeNode dataTreeNode;

            #endregion Private field

            #region Constructor

            public DataFilterForm()
            {
                InitializeComponent();

                // The sorter is assigned before any nodes exist, so each node added in
                // DataFilterForm_Load is placed in the comparer's order.
                this.treeView.TreeViewNodeSorter = new DataFilterTreeViewComparer();

                isSetDisplayEvent = false;
            }

            #endregion Constructor 

            #region Event procedure

            private void DataFilterForm_Load(object sender, EventArgs e)
            {
                try
                {
                    // Localized texts are applied first, so they are in place even if building the
                    // tree later throws.
                    Refresh_Language(this, new EventArgs());

                    DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();

                    // Each returned path is one serial-number index file, and it becomes one
                    // serial-number node.
                    string[] fileNames = CatData.Instance.LoggingIndexData.SerialNumberFiles();

                    treeView.Nodes.Clear();

                    dataTreeNode = new TreeNode("データ");
                    dataTreeNode.ForeColor = Color.Black;
                    treeView.Nodes.Add(dataTreeNode);


                    // Any exception in this loop, such as a file that cannot be read, goes to the
                    // catch below and leaves the tree with only the nodes added so far.
                    foreach (string fileName in fileNames)
                    {
                        string baseName = Path.GetFileNameWithoutExtension(fileName);

                        // The display text drops the first three characters of the base name and
                        // puts a colon after the next two; for example "ABC12345" becomes
                        // "12:345". A base name shorter than five characters makes Substring
                        // throw.
                        string serialNumberStr = baseName.Substring(3, 2) + ":" + baseName.Substring(5, baseName.Length - 5);

                        TreeNode serialNumberNode = new TreeNode(serialNumberStr);
                        serialNumberNode.ForeColor = Color.Black;


                        int index = this.dataTreeNode.Nodes.Add(serialNumberNode);

                        CatLoggingIndexData catLoggingIndexData = new CatLoggingIndexData();

                        CatLoggingIndexData.Read(fileName, ref catLoggingIndexData);

                        foreach(Date date in catLoggingIndexData.Date)
                        {
                            // The date is shown in the user's registry date format; the stored
                            // selection uses a fixed format, so it is converted back whenever it
                            // is compared or saved.
                            TreeNode dateNode = new TreeNode(date.ConvertDateToString(dateFormat));
                            dateNode.ForeColor = Color.Black;

                            index = serialNumberNode.Nodes.Add(dateNode);
                        }
                    }

                    // Everything is expanded first, and the loop below then collapses serials that
                    // have no stored selection.
                    treeView.ExpandAll();


                    List<Selection> selections = new List<Selection>();

                    SelectionData.Read(ref selections);


                    foreach (TreeNode serialNumberNode in this.dataTreeNode.Nodes)
                    {
                        // Stored selections are keyed by the serial node's display text, because
                        // buttonOK_Click saves serialNumberNode.Text, so this lookup matches what
                        // was written there.
                        Selection selection = selections.Find(c => (c.SerialNumber == serialNumberNode.Text));

                        if(selection == null)
                        {
                            serialNumberNode.Collapse();
                            continue;
                        }

                        foreach (TreeNode dateNode in serialNumberNode.Nodes)
                        {
                            // The displayed date is converted to yy_M_d so that it matches the
                            // saved strings whatever date format is currently set.
                            string val = Date.ConvertStringDateFormat(dateNode.Text, dateFormat, DateFormat.yy_M_d);

                            if (selection.Dates.Contains(val))
                            {
                                // Setting Checked here raises treeView_AfterCheck, which keeps the
                                // OK button state and the counter in step with the restored
                                // checks.
                                dateNode.Checked = true;
                            }
                        }

                        serialNumberNode.Expand();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("DataFilterForm_Load", ex);
                }
            }

            /// <summary>
            /// Each caller below asks LanguageData for a tag by name and passes either the
            /// control's current text or a fixed string as the second argument. The first exception
            /// is logged, and every assignment after it is skipped.
            /// </summary>
            private void Refresh_Language(object sender, EventArgs e)
            {
                try
                {
                    Text = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormCaption", Text);

                    buttonOK.Text = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormButtonOKText", buttonOK.Text);

                    buttonCancel.Text = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormButtonCancelText", buttonCancel.Text);

                    toolStripButtonAllChecked.Text = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormToolStripButtonAllCheckedText", toolStripButtonAllChecked.Text);

                    toolStripButtonTreeExpand.Text = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormToolStripButtonTreeExpandText", toolStripButtonTreeExpand.Text);

                    toolStripButtonTreeCollapse.Text = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormToolStripButtonTreeCollapseText", toolStripButtonTreeCollapse.Text);

                    toolStripButtonAllChecked.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormToolStripButtonAllCheckedToolTip", "SẼ`FbNdO菜B");

                    toolStripButtonTreeExpand.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormToolStripButtonTreeExpandToolTip", "SW^vWĐ\\URgR[hƓtĐ\\B");

                    toolStripButtonTreeCollapse.ToolTipText = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormToolStripButtonTreeCollapseToolTip", "SW^vWĂ鐔萍vWj遤B");

                    string text = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormButtonOKToolTip", "`FbŇoCh̕\\wŐf[^B");

                    toolTip.SetToolTip(buttonOK, text);

                    text = LorbeBex.LanguageData.LanguageData.Instance.
                        GetTagFromName("DataFilterFormButtonCancelToolTip", "艹}j[zbNX\\B");

                    toolTip.SetToolTip(buttonCancel, text);


                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("DataFilterForm Refresh_Language", ex);
                }
            }

            #endregion Event procedure

            #region Event procedure

            private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
            {
                try
                {
                    // HasCheckedNodes belongs to CustomTreeView, and its result decides whether OK
                    // can be pressed.
                    buttonOK.Enabled = treeView.HasCheckedNodes;

                    // Only date nodes, the grandchildren of the root, are counted; the root and
                    // serial nodes are not, even when they are checked.
                    int isCheckedCount = 0;

                    foreach (TreeNode serialNumber in this.dataTreeNode.Nodes)
                    {
                        foreach (TreeNode dateNode in serialNumber.Nodes)
                        {
                            if (dateNode.Checked)
                            {
                                isCheckedCount++;
                            }
                        }
                    }

                    // The "#,0" format adds group separators, so a count of 1234 is shown as
                    // 1,234.
                    textBoxCheckedCount.Text = isCheckedCount.ToString("#,0");
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("treeView_AfterCheck", ex);
                }
            }

            /// <summary>
            /// Clears the check on the root, on every serial node and on every date node. Each
            /// change raises treeView_AfterCheck, so when it finishes the counter shows 0 and the
            /// OK button follows HasCheckedNodes.
            /// </summary>
            private void toolStripButtonAllUnChecked_Click(object sender, EventArgs e)
            {
                try
                {
                    dataTreeNode.Checked = false;

                    foreach (TreeNode serialNumber in dataTreeNode.Nodes)
                    {
                        serialNumber.Checked = false;

                        foreach (TreeNode dateNode in serialNumber.Nodes)
                        {
                            dateNode.Checked = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("toolStripButtonAllUnChecked_Click", ex);
                }
            }

            private void toolStripButtonTreeExpand_Click(object sender, EventArgs e)
            {
                try
                {
                    treeView.ExpandAll();
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("toolStripButtonTreeExpand_Click", ex);
                }

            }

            /// <summary>
            /// Collapses only the serial-number level, so the root stays expanded and the serial
            /// list stays visible.
            /// </summary>
            private void toolStripButtonTreeCollapse_Click(object sender, EventArgs e)
            {
                try
                {
                    foreach (TreeNode rootNode in treeView.Nodes)
                    {
                        foreach (TreeNode serialNumberNode in rootNode.Nodes)
                        {
                            serialNumberNode.Collapse();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("toolStripButtonTreeCollapse_Click", ex);
                }
            }

            /// <summary>
            /// Builds one Selection for each serial node, holding its checked dates in yy_M_d form.
            /// A serial with no checked date is left out, so when nothing is checked an empty list
            /// is written.
            /// </summary>
            private void buttonOK_Click(object sender, EventArgs e)
            {
                try
                {
                    List<Selection> selections = new List<Selection>();

                    DateFormat dateFormat = CatRegistry.Instance.GetDateFormat();

                    foreach (TreeNode serialNumberNode in this.dataTreeNode.Nodes)
                    {
                        Selection selection = new Selection();

                        selection.SerialNumber = serialNumberNode.Text;

                        foreach (TreeNode dateNode in serialNumberNode.Nodes)
                        {
                            if (dateNode.Checked)
                            {
                                string val = Date.ConvertStringDateFormat(dateNode.Text, dateFormat, DateFormat.yy_M_d);

                                selection.Dates.Add(val);
                            }
                        }

                        if (selection.Dates.Count > 0)
                        {
                            selections.Add(selection);
                        }
                    }


                    // The write comes before the callback, so the callback runs after the new
                    // selection has been saved.
                    SelectionData.Write(selections);

                    if (isSetDisplayEvent)
                    {
                        displayEvent(this, new EventArgs());
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("buttonOK_Click", ex);
                }
                finally
                {
                    // Close runs in finally, so the form closes even when the write or the
                    // callback throws; that error is only logged.
                    Close();
                }
            }

            private void buttonCancel_Click(object sender, EventArgs e)
            {
                Close();
            }

            #endregion Event procedure

            #region Public method

            /// <summary>
            /// Only the first call has an effect, and later calls are ignored. The callback is
            /// wrapped in a new delegate of the same type and is invoked only from buttonOK_Click.
            /// </summary>
            public void SetDisplayEvent(CatDataEvent.CatDataEvent.DisplayEventHandler displayEvent)
            {
                try
                {
                    if (isSetDisplayEvent == false)
                    {
                        isSetDisplayEvent = true;

                        this.displayEvent = new CatDataEvent.CatDataEvent.DisplayEventHandler(displayEvent);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.Instance.Write("SetDisplayEvent", ex);
                }
            }

            #endregion Public method
        }
    }
}
