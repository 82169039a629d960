namespace LorbeBex.Global
{
    /// <summary>
    /// Word indices and values of the standard (real-time clock) commands. With these values
    /// ReadRTC sends [3, 9, GetRtc] and WriteRTC [9, 3, SetRtc, Y, M, D, h, m, s], the same
    /// framing as every other command (length, reply length, id).
    /// </summary>
    public static class CommandHandler
    {
        public enum StandardComms
        {
            InterfaceType = 0,
            CommandType2 = 1,
            Command = 2,
            Status = 2
        }

        public enum InterfacesType : uint
        {
            Com = 3
        }

        public enum CommandType2 : uint
        {
            RealTimeClock = 9
        }

        public enum StandardCommand : uint
        {
            GetRtc = 201,
            SetRtc = 202
        }
    }
}
