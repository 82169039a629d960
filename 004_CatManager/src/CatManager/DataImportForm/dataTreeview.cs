using LorbeBex.ExceptionLog;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CatManager.DataImportForm
{
    public class DataTreeView : TreeView
    {
        #region Constants

        private const Int32 WM_LBUTTONDBLCLK = 515;

        #endregion Constants

        private Boolean mbUserCheckRunning;

        #region Constructor

        public DataTreeView()
            : base()
        {
            AfterCheck += this_AfterCheck;
            BeforeCollapse += this_BeforeCollapse;
        }

        #endregion Constructor

        #region Overides

        protected override void WndProc(ref Message m)
        {
            // Double left clicks never reach the base handler, so they cannot expand, collapse or
            // toggle a node.
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        #endregion Overides

        #region Properties

        /// <returns>True if there are any checked nodes.</returns>
        public bool HasCheckedNodes
        {
            get
            {
                // See if there are any checked nodes.
                List<String> checkedList = new List<string>();
                // An empty tree gives an empty list, so this returns false.
                checkedList = FindCheckedNameList(Nodes);
                return checkedList.Count > 0;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Walks the whole subtree depth first; a null collection gives an empty list, and nodes
        /// with equal Text are each listed.
        /// </summary>
        private List<String> FindCheckedNameList(TreeNodeCollection treeNodeCollection)
        {
            // Make a list of the checked node text values.
            List<String> checkedList = new List<string>();
            if (treeNodeCollection != null)
            {
                foreach (TreeNode treeNode in treeNodeCollection)
                {
                    if (treeNode.Checked) checkedList.Add(treeNode.Text);

                    // See if this node has child nodes.
                    checkedList.AddRange(FindCheckedNameList(treeNode.Nodes));
                }
            }

            return checkedList;
        }

        #endregion

        #region Events

        /// <summary>
        /// Set the check state for all child nodes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void this_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting Checked from code raises AfterCheck again, with Action Unknown (under Mono with
            // the user's own action until the user's AfterCheck returns), so only a user's tick, and
            // none of the changes it makes, spreads down to children; without this test the parent
            // updates would re-tick or clear whole subtrees.
            Boolean userCheck = e.Action != TreeViewAction.Unknown && !mbUserCheckRunning;
            try
            {
                if (userCheck)
                {
                    mbUserCheckRunning = true;
                    if (e.Node.Nodes.Count > 0) SetChildNodeCheckedState(e.Node, e.Node.Checked);
                }

                // Runs for code-driven changes too, so every child set by the cascade recomputes
                // its ancestors.
                if (e.Node.Parent != null) SetParentNodeCheckedState(e.Node);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("this_AfterCheck", ex);
            }
            finally
            {
                if (userCheck) mbUserCheckRunning = false;
            }
        }

        /// <summary>
        /// Don't allow the top node to be collapsed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void this_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Every top-level node has no Parent, so none of them can be collapsed.
                if (e.Node.Parent == null)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("this_BeforeCollapseBefore", ex);
            }
        }

        /// <summary>
        /// Check to see if parent node has any unchecked nodes and then update accordingly
        /// </summary>
        /// <param name="inputNode">Node that was checked</param>
        private void SetParentNodeCheckedState(TreeNode inputNode)
        {
            try
            {
                if (inputNode.Parent != null)
                {
                    TreeNode parentNode = inputNode.Parent;
                    Boolean allNodeChecked = true;
                    foreach (TreeNode node in parentNode.Nodes)
                    {
                        if (!node.Checked)
                        {
                            allNodeChecked = false;
                            break;
                        }
                    }
                    // One unticked child clears the parent, and this repeats up to the top node.
                    inputNode.Parent.Checked = allNodeChecked;
                    SetParentNodeCheckedState(parentNode);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("windowPanel_DataPreview SetParentNodeCheckedState", ex);
            }
        }

        /// <summary>
        /// Ensures that node changes are applied to all child nodes
        /// </summary>
        /// <param name="inputNode">Node that was checked</param>
        /// <param name="state">State of inputNode</param>
        private void SetChildNodeCheckedState(TreeNode inputNode, Boolean state)
        {
            // A failure is logged and swallowed, so nodes already set keep their new state.
            try
            {
                foreach (TreeNode node in inputNode.Nodes)
                {
                    // This assignment re-enters this_AfterCheck, which only updates the parents.
                    node.Checked = state;
                    if (node.Nodes.Count > 0)
                    {
                        SetChildNodeCheckedState(node, state);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("windowPanel_DataPreview SetChildNodeCheckedState", ex);
            }
        }
        #endregion
    }
}
