namespace CatManager.Cancel
{
    /// <summary>
    /// The language tags of the progress dialog.
    /// </summary>
    public static class CancelForm
    {
        public static class TaskTag
        {
            public const string eTask = "eTask";
        }
    }
}
