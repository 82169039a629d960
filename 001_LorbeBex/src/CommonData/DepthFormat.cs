namespace LorbeBex.CommonData
{
    /// <summary>
    /// Depth display units, one per Depth tag.
    /// </summary>
    public enum DepthFormat
    {
        Default = 0,
        Metres = 1,
        Fathoms = 2,
        Feet = 3
    }
}
