namespace LorbeBex.CommonData
{
    /// <summary>
    /// Version of a data-log record layout, stored as 100 x major + minor.
    /// </summary>
    public class Schema
    {
        public ushort Version { get; set; }

        public Schema()
        {
        }

        public Schema(ushort version)
        {
            Version = version;
        }

        public ushort Major { get { return (ushort)(Version / 100); } }
        public ushort Minor { get { return (ushort)(Version % 100); } }

        public override string ToString()
        {
            return string.Format("{0}.{1}", Major, Minor);
        }
    }
}
