namespace CatManager.ConfigurationForm
{
    /// <summary>
    /// Reads a combo box item as a ComboBoxOptionItem.
    /// </summary>
    public static class ComboBoxItemCaster
    {
        /// <summary>
        /// The item as a ComboBoxOptionItem, or null when it is not one.
        /// </summary>
        public static ComboBoxOptionItem AsComboBoxOptionItem(object item)
        {
            return item as ComboBoxOptionItem;
        }
    }
}
