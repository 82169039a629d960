/*
 * Orders ListView log rows by the date text in their first column, using the registry's date
 * format, and falls back to plain text ordering when that fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using LorbeBex.CatRegistry;

namespace CatManager.ListViewLogComparer
{
  public class ListViewLogComparer : IComparer
  {
        public ListViewLogComparer() { } 
        public int Compare(object x, object y) 
        {             
            int rv = -1;   
            
            try {
                string sDateFormat = string.Empty;
                CatRegistry.Instance.GetDateFormat(ref sDateFormat);
                // The text must match the format exactly; otherwise ParseExact throws and the
                // catch takes over.
                DateTime time1 = DateTime.ParseExact(((ListViewItem)x).SubItems[0].Text, sDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                DateTime time2 = DateTime.ParseExact(((ListViewItem)y).SubItems[0].Text, sDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                rv = DateTime.Compare(time1, time2);
            } catch (Exception) {
                // Any failure, including an unparsable date in either row, compares both rows' raw
                // first-column text with culture-sensitive string ordering.
                rv = String.Compare(((ListViewItem)x).SubItems[0].Text, ((ListViewItem)y).SubItems[0].Text); 
            }            
            return rv; 
      }
    }          
}
