/*
 * Sends a diagnostic cancel request for the stress command over the static UsbInterface, then
 * reads replies until a diagnostic reply arrives and its checksum can be checked. Each reply is
 * read as a 512-byte block and converted into 128 words. Other replies are skipped for as long as
 * the reads succeed.
 */
using System;
using System.Windows.Forms;
using LorbeBex.UsbInterface;
using LorbeBex.ExceptionLog;
using LorbeBex;

namespace CatManager.CancelMessage
{
    public class CancelMessage
    {
        public CancelMessage()
        {
           
        }

        public int Send()
        {
            int iRetVal = 0;

            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage((int)CatCommand.RequestType, (uint)CatRequest.Diagnostic);
                UsbInterface.SetCommandMessage((int)CatCommand.Command1, (uint)CommandID_e.CommandID_ERR_STRESS);
                // The cancel and write flags are combined with a bitwise OR into one command word.
                UsbInterface.SetCommandMessage((int)CatCommand.Command2, (uint)(CommandID_e.CommandID_ERR_Cancel | CommandID_e.CommandID_ERR_Write));

                iRetVal = UsbInterface.WriteMessage();

                // The loop continues while the write and each read return 0. A non-zero ReadBytes
                // status ends it, unless that same block is a diagnostic reply.
                while (iRetVal == 0)
                {
                    byte[] abyBuff = new byte[512];

                    iRetVal = UsbInterface.ReadBytes(ref abyBuff, 512, 3000);
                    UInt32[] nResult = new UInt32[128];
                    for (uint nLoop = 0; nLoop < 128; nLoop++)
                        nResult[nLoop] = UsbMessage.ConvertToUint32(abyBuff, nLoop * 4);


                    if (nResult[1] == (uint)CatReply.Diagnostic)
                    {
                        UInt32 nLineLen = nResult[0];
                        iRetVal = (int)ResultCode_e.Success;

                        //All length
                        UInt32 nTotalLen = 0;
                        // Word 0 gives how many words are summed, starting with word 0 itself, and
                        // the sum must equal the word at that index. For example, if word 0 is 3,
                        // words 0 to 2 are added and compared with word 3. A count of 128 or more
                        // throws, and the exception is logged.
                        for(UInt32 i = 0; i < nResult[0]; i++)
                            nTotalLen+= nResult[i];
                        if (nTotalLen == nResult[nLineLen])
                            break;
                        else
                            iRetVal = (int)ResultCode_e.CheckSum;
                        // The first diagnostic reply ends the loop, whether the checksum matched
                        // or not.
                        break;
                    }
                }

                if (iRetVal == (int)ResultCode_e.Success)
                    Console.WriteLine("CommandID_ERR_STRESS cancel Successfully.");
                else
                    Console.WriteLine("CommandID_ERR_STRESS cancel Fail RetVal: {0}", iRetVal);
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("SendCancel: ", e);
            }

            return iRetVal;
        }

    }
}
