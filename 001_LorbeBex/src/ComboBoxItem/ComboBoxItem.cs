namespace LorbeBex
{
    #region Documentation Tags
    /// <summary>
    /// A combo box entry: the text shown and the tag stored.
    /// </summary>
    #endregion
    public class ComboBoxItem
    {
        public ComboBoxItem(string text, string tag)
        {
            Text = text;
            Tag = tag;
        }

        public string Text { get; set; }

        public string Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
