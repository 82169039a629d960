namespace LorbeBex.CommonData
{
    /// <summary>
    /// Stored tags of the depth display units.
    /// </summary>
    public static class Depth
    {
        public const string Default = "Default";
        public const string Metres = "Metres";
        public const string Fathoms = "Fathoms";
        public const string Feet = "Feet";

        /// <summary>
        /// The unit for a stored tag; an unknown tag gives Default.
        /// </summary>
        public static DepthFormat GetFormat(string tag)
        {
            switch (tag)
            {
                case Metres: return DepthFormat.Metres;
                case Fathoms: return DepthFormat.Fathoms;
                case Feet: return DepthFormat.Feet;
                default: return DepthFormat.Default;
            }
        }
    }
}
