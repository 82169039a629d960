/*
 * Pairs a shown string with a second string value; the parameterless constructor starts both empty
 * rather than null.
 */
using System;

namespace CatDataCollector.OptionsForm
{
    public class ComboBoxItem
    {
        public ComboBoxItem()
        {
            this.Text = String.Empty;
            this.Tag = String.Empty;
        }

        public ComboBoxItem(string szText, string szTag)
        {
            this.Text = szText;
            this.Tag = szTag;
        }

        public string Text
        {
            get;
            set;
        }

        public string Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Controls that show items via ToString display Text, not Tag.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
