using System;
using System.Globalization;
using System.Windows.Forms;

namespace CatDataCollector.DataFilterForm
{
    /// <summary>
    /// TreeView 비교
    /// Sorts the nodes of a System.Windows.Forms.TreeView.
    /// </summary>
    public class DataFilterTreeViewComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Constructs the new comparer.
        /// </summary>
        public DataFilterTreeViewComparer()
        {
        }

        public int Compare(object x, object y)
        {
            int result = -1;

            // These casts sit outside the try, so a non-TreeNode argument throws instead of
            // falling back.
            TreeNode list_x = (TreeNode)x;
            TreeNode list_y = (TreeNode)y;

            try
            {
                // Level is zero-based, so 2 means the third level, the date folders. Only x's
                // level is checked; y is parsed with the same format.
                if (2 == list_x.Level)
                {
                    //서버별 폴더 날짜 순으로 정렬하기 때문에 날짜의 경우 정렬할 때 날짜로 인식하도록 보정.
                    string dirFormat = string.Empty;
                    LorbeBex.CatRegistry.CatRegistry.Instance.GetDateFormat(ref dirFormat);

                    DateTime dt_A = System.DateTime.ParseExact(list_x.Text, dirFormat, System.Globalization.CultureInfo.InvariantCulture);
                    DateTime dt_B = System.DateTime.ParseExact(list_y.Text, dirFormat, System.Globalization.CultureInfo.InvariantCulture);

                    result = System.DateTime.Compare(dt_A, dt_B);
                }
                else
                {
                    result = String.Compare(list_x.Text, list_y.Text);
                }

            }
            catch
            {
                // If either node's text fails to parse as a date, the pair falls back to text
                // order.
                result = String.Compare(list_x.Text, list_y.Text);
            }

            return result;
        }
    }
}
