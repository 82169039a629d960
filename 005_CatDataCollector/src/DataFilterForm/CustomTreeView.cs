using System;
using System.Windows.Forms;

using LorbeBex.ExceptionLog;

namespace CatDataCollector.DataFilterForm
{
    /// <summary>
    /// Tree of units and dates with tick boxes: a tick made by the user spreads to the children, a
    /// parent is ticked when all its children are, the root stays open and double-clicks are
    /// swallowed.
    /// </summary>
    public class CustomTreeView : TreeView
    {
        private const int WM_LBUTTONDBLCLK = 515;

        private bool mbUserCheckRunning;

        public CustomTreeView()
            : base()
        {
            AfterCheck += this_AfterCheck;
            BeforeCollapse += this_BeforeCollapse;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <returns>True if any node at any level is ticked.</returns>
        public bool HasCheckedNodes
        {
            get { return HasChecked(Nodes); }
        }

        private static bool HasChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked || HasChecked(node.Nodes))
                {
                    return true;
                }
            }
            return false;
        }

        private void this_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only a user's tick spreads down; ticks set from code, also those a user's tick sets
            // (under Mono they come with the user's action until the user's AfterCheck returns),
            // only update the parents.
            bool userCheck = e.Action != TreeViewAction.Unknown && !this.mbUserCheckRunning;
            try
            {
                if (userCheck)
                {
                    this.mbUserCheckRunning = true;
                    SetChildNodeCheckedState(e.Node, e.Node.Checked);
                }

                SetParentNodeCheckedState(e.Node);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CustomTreeView AfterCheck", ex);
            }
            finally
            {
                if (userCheck) this.mbUserCheckRunning = false;
            }
        }

        private void this_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Parent == null)
            {
                e.Cancel = true;
            }
        }

        private static void SetParentNodeCheckedState(TreeNode node)
        {
            TreeNode parent = node.Parent;
            if (parent == null)
            {
                return;
            }

            bool allChecked = true;
            foreach (TreeNode child in parent.Nodes)
            {
                if (!child.Checked)
                {
                    allChecked = false;
                    break;
                }
            }

            if (parent.Checked != allChecked)
            {
                parent.Checked = allChecked;
            }
            else
            {
                SetParentNodeCheckedState(parent);
            }
        }

        private static void SetChildNodeCheckedState(TreeNode node, bool state)
        {
            foreach (TreeNode child in node.Nodes)
            {
                child.Checked = state;
                SetChildNodeCheckedState(child, state);
            }
        }
    }
}
