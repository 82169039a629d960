/*
 * Lists Windows 7, 8 and 10, plus Unsupported and Unrecognized as fallback values.
 */
namespace LorbeBex.OperatingSystem
{
    public enum FriendlyOperatingSystemName
    {
        Windows7,
        Windows8,
        Windows10,
        Unsupported,
        Unrecognized
    }
}
