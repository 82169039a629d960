namespace LorbeBex.TimeServiceInterface
{
    using System;

    /// <summary>
    /// Current UTC time from the time web service.
    /// </summary>
    public class TimeServiceInterface
    {
        private static readonly TimeServiceInterface instance = new TimeServiceInterface();

        public static TimeServiceInterface Instance
        {
            get { return instance; }
        }

        private TimeServiceInterface()
        {
        }

        /// <summary>
        /// Sets utc to the service's time, or to this machine's UTC time with -1 and the reason in
        /// message when the service does not answer.
        /// </summary>
        public int UTC(ref DateTime utc, ref string message)
        {
            try
            {
                using (TimeService service = new TimeService())
                {
                    service.Timeout = 5000;
                    utc = service.GetUTC().ToUniversalTime();
                    return 0;
                }
            }
            catch (Exception exception)
            {
                message = exception.Message;
                utc = DateTime.UtcNow;
                return -1;
            }
        }
    }
}
