namespace CatManager.DataLogForm.DataLogFormData
{
    /// <summary>
    /// Whether a data-log transfer takes every logged day or only the days selected.
    /// </summary>
    public enum TransferMode
    {
        All,
        Selected
    }

    public static class DataLogTransferMode
    {
        public const TransferMode TransferAll = TransferMode.All;
    }
}
