namespace LorbeBex.DataLogExportFilter
{
    // The namespace is imported by CatManager and holds no public type; this type makes it exist in the assembly.
    internal static class DataLogExportFilter
    {
    }
}
