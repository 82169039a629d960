/*
 * Sends one control word to the USB unit through the static UsbInterface command message and
 * returns an integer status. Control clears the shared buffers and reinitialises both messages
 * before filling them, so nothing left from an earlier command carries into this one; 0 means the
 * send succeeded.
 */
namespace CatManager.CodecMessage
{
    using LorbeBex.ExceptionLog;
    using LorbeBex.UsbInterface;
    using System;

    public class CodecMessage
    {
        public CodecMessage()
        {
        }

        public int Control(uint u32Control)
        {
            int num = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();
                // Clearing must come before these four slots are filled; slots 0 to 2 take fixed
                // values and only slot 3 carries the caller's control word.
                UsbInterface.SetCommandMessage(0, 4);
                UsbInterface.SetCommandMessage(1, 3);
                UsbInterface.SetCommandMessage(2, 0x3e9);
                UsbInterface.SetCommandMessage(3, u32Control);
                num = UsbInterface.SendCommand();
                // Any nonzero send result becomes -4. An exception is logged and also yields -4.
                if (num != 0)
                {
                    Console.WriteLine("*****æ¥ç¶šå¤±æ•—: Result={0}", num);
                    return -4;
                }
            }
            catch (Exception exception1)
            {
                ExceptionLog.Instance.Write("CodecMessage.", exception1);
                return -4;
            }
            return num;
        }
    }
}
