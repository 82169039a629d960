namespace LorbeBex.CommonData
{
    /// <summary>
    /// Date text layouts. Names that stand for the two ends of one hand-off share a value:
    /// yyyy_MM_dd / YYMMDD (import list, dd/MM/yyyy as in the log file names) and CMDV6 / yy_M_d
    /// (selection file written by the manager and read by the data collector).
    /// </summary>
    public enum DateFormat
    {
        EnglishMMDDYY = 0,
        EnglishDDMMYY = 1,
        MetricYYMMDD = 2,
        MetricYYDDMM = 3,
        Julian = 4,
        JulianDecimal = 5,
        ISO = 6,
        yyyy_MM_dd = 7,
        YYMMDD = 7,
        CMDV6 = 8,
        yy_M_d = 8,
        Database = 9
    }
}
