namespace LorbeBex.Global
{
    /// <summary>
    /// Status codes of the device message helpers.
    /// </summary>
    public static class Constants
    {
        public const int CATDLL_OK = 0;
    }
}
