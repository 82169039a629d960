namespace CatHelpWizard.Data
{
    /// <summary>
    /// The Windows versions and bitnesses a topic gives a start node for.
    /// </summary>
    public enum OS
    {
        OSUnknown,
        OSWindowsXP_32,
        OSWindowsXP_64,
        OSWindowsVista_32,
        OSWindowsVista_64,
        OSWindows7_32,
        OSWindows7_64
    }
}
