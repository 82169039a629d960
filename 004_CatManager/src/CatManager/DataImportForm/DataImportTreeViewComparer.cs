/*
 * Sorts tree nodes. Nodes at level 2 are compared as dates, parsed with the date format from the
 * registry, and all other nodes are compared by text. If anything in the date path throws, the
 * pair is compared by text instead.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using LorbeBex.CatRegistry;
namespace CatManager.DataImportForm
{
	public class DataImportTreeViewComparer : IComparer
	{
		public DataImportTreeViewComparer()
		{
		}

		public int Compare(object x, object y)
		{
			int result = -1;
			TreeNode firstNode = x as TreeNode;
			TreeNode secondNode = y as TreeNode;
			try
			{
				if (firstNode.Level == 2)
				{
					string dateFormat = string.Empty;
					CatRegistry.Instance.GetDateFormat(ref dateFormat);
					// ParseExact throws FormatException when a node's text does not match the
					// format exactly, which sends the pair to the text comparison in the catch.
					DateTime firstDate = DateTime.ParseExact(firstNode.Text, dateFormat, CultureInfo.InvariantCulture);
					DateTime secondDate = DateTime.ParseExact(secondNode.Text, dateFormat, CultureInfo.InvariantCulture);
					result = DateTime.Compare(firstDate, secondDate);
				}
				else
				{
					result = string.Compare(firstNode.Text, secondNode.Text);
				}
			}
			catch
			{
				result = string.Compare(firstNode.Text, secondNode.Text);
			}
			return result;
		}
	}
}
