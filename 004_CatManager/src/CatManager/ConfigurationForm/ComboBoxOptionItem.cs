namespace CatManager.ConfigurationForm
{
    /// <summary>
    /// Combobox option item
    /// </summary>
    public class ComboBoxOptionItem
    {
        private string text;       //text of option
        private int value;          //value (in register) of hte option

        /// <summary>
        /// Constructor
        /// </summary>
        public ComboBoxOptionItem()
        {
            // Starts with empty text rather than null, and a value of 0.
            this.Text = string.Empty;
            this.Value = 0;
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        public ComboBoxOptionItem(string szText, int nValue)
        {
            // Stored as given: null text and duplicate texts or values among items are accepted.
            this.Text = szText;
            this.Value = nValue;
        }

        /// <summary>
        /// Text property.  This is displayed within the combo box.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Value property.  This is the value in the register.
        /// </summary>
        public int Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Returns the text of the combo box entry as the string representation
        /// of this class.
        /// </summary>
        public override string ToString()
        {
            // A ComboBox with no DisplayMember shows items through ToString, so this sets the
            // visible text.
            return this.Text;
        }
    }
}
