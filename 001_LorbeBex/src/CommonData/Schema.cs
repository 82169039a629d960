namespace LorbeBex.CommonData
{
    /// <summary>
    /// Version of a data-log record layout, stored as 100 x major + minor.
    /// </summary>
    public class Schema
    {
        public ushort Version { get; set; }

        public Schema(ushort version)
        {
            Version = version;
        }
    }
}
