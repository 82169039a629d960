namespace App
{
    /// <summary>
    /// Called by the sign-in worker after a successful sign-in (WebServiceConnectionThread.RunConnect).
    /// No file says what the update check sends or what is done with its answer, and the result is
    /// not used, so it sends nothing; sign-in goes on at once.
    /// </summary>
    static class UpdateWorker
    {
        public static void Send()
        {
        }
    }
}
