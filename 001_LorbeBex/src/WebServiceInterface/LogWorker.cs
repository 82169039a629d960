namespace LorbeBex.WebServiceInterface
{
    using System;
    using System.Threading;

    /// <summary>
    /// Sends audit lines to the account web service without holding up the caller.
    /// </summary>
    public static class LogWorker
    {
        /// <summary>
        /// Queues the line and returns at once; a line the service does not take is written to
        /// the exception log.
        /// </summary>
        public static void Send(string line)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    using (QuasabexService.QuasabexService service = WebServiceInterface.CreateService())
                    {
                        service.AddLogRecord(line);
                    }
                }
                catch (Exception exception)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("LogWorker.Send", exception);
                }
            });
        }
    }
}
