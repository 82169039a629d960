/*
 * Reads device flash over the static UsbInterface: a block of calibration certificate words into a
 * caller's array, and a service time stored at a fixed address, returned as a UTC DateTime. Each
 * request resets and fills the shared command buffers, sends the command and reads response words
 * starting at index 3. Both methods return 0 on success and CatReply.FLASH_FAILED when a send
 * fails; exceptions are logged, and the last send status is returned.
 */
using System;
using System.Windows.Forms;
using LorbeBex.UsbInterface;
using LorbeBex.ExceptionLog;
using LorbeBex;
using LorbeBex.CatRegistry;

namespace CatManager.CalibrationMessage
{
    public class CalibrationMessage
    {
        public const int CAT4_CAL_CERT_DATA_START = 0xB1000;//first page of calibration cert data
        public const int CALCERT_DATA_SIZE_U32 = (8 * 256); //includes signature
        public const int BUF_SIZE_BYTES = 256;
        public const int BUF_SIZE_U32 = (BUF_SIZE_BYTES / 4);

        public CalibrationMessage()
        {

        }

        /// <summary>
        /// u32Data must already hold at least 1024 elements. The address starts at
        /// CAT4_CAL_CERT_DATA_START and advances by 128 per pass until it reaches that start plus
        /// 2048, so the loop runs 16 times and stores 64 words each time.
        /// </summary>
        public int ReadFlashCSVFile(ref UInt32[] u32Data)
        {
            int nRetVal = 0;

            try
            {
                UInt32 nStartAddr = CAT4_CAL_CERT_DATA_START;
                UInt32 index = 0;

                do
                {
                    UsbInterface.ResetMessageBuffers();
                    UsbInterface.InitCommandMessage();
                    UsbInterface.InitResponseMessage();

                    UsbInterface.SetCommandMessage((int)CatCommand.RequestType, (uint)CatRequest.Flash);
                    UsbInterface.SetCommandMessage((int)CatCommand.Command1, (uint)CommandID_e.CommandID_READ);
                    UsbInterface.SetCommandMessage((int)CatCommand.Command2, (uint)FlashCommand.ReadFlash);
                    // Command3 carries the word count (64) and Command4 the flash address for this
                    // pass.
                    UsbInterface.SetCommandMessage((int)CatCommand.Command3, (int)BUF_SIZE_U32);
                    UsbInterface.SetCommandMessage((int)CatCommand.Command4, nStartAddr);

                    nRetVal = UsbInterface.SendCommand();
                    if (nRetVal != 0)
                    {
                        Console.WriteLine("SetFreq : FAILED to send command for addr {0:X}  return status {1} .\n", CAT4_CAL_CERT_DATA_START, nRetVal);
                        return (int)CatReply.FLASH_FAILED;
                    }

                    for (int i = 0; i < BUF_SIZE_U32; i++)
                    {
                        // The 64 response words of each pass fill the next 64 slots of u32Data. A
                        // too-short array throws; the exception is logged, and 0 is returned with
                        // the array partly filled.
                        u32Data[i + index] = UsbInterface.GetResponseMessage(3 + i);
                    }

                    index += BUF_SIZE_U32;

                    nStartAddr += BUF_SIZE_BYTES / 2;
                } while (nStartAddr < CAT4_CAL_CERT_DATA_START + (8 * 256));
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("ReadFlashCSVFile", e);
            }

            return nRetVal;
        }

        public int ReadServiceSector(ref DateTime dateTime)
        {
            int nRetVal = 0;

            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage((int)CatCommand.RequestType, (uint)CatRequest.Flash);
                UsbInterface.SetCommandMessage((int)CatCommand.Command1, 5u);
                UsbInterface.SetCommandMessage((int)CatCommand.Command2, (uint)FlashCommand.ReadFlash);
                // Two words are requested from the fixed address 0xD0000.
                UsbInterface.SetCommandMessage((int)CatCommand.Command3, 2/*size*/);
                UsbInterface.SetCommandMessage((int)CatCommand.Command4, 0xD0000);

                nRetVal = UsbInterface.SendCommand();
                if (nRetVal != 0)
                {
                    Console.WriteLine("SetFreq : FAILED to send command for addr {0:X}  return status {1} .\n", 0xD0000, nRetVal);
                    return (int)CatReply.FLASH_FAILED;
                }

                UInt32 u32ServiceSectorCount1 = UsbInterface.GetResponseMessage(3);
                UInt32 u32ServiceSectorCount2 = UsbInterface.GetResponseMessage(4);

                // The two words are compared only to choose the console message; the first word
                // becomes the service time either way.
                if (u32ServiceSectorCount1 != u32ServiceSectorCount2)
                {
                    Console.WriteLine("WARNING: Service Sector Read Error - count irration - setting default service time");
                }
                else
                {
                    Console.WriteLine("ReadServiceSector: successfully read service sector");
                }

                UInt32 u32ServiceTimeRaw = UsbInterface.GetResponseMessage(3);
                Console.WriteLine("Service time RAW = {0}", u32ServiceTimeRaw);

                DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                
                // The raw value is counted in seconds from the 1970 epoch in UTC, so 86400 gives
                // midnight one day later. DateTimeKind.Utc is kept through Date and AddSeconds.
                dateTime = dt1970.Date.AddSeconds(u32ServiceTimeRaw);

                Console.WriteLine(dateTime.ToString(@"yyyy-MM-dd' 'HH\:mm\:sszzz"));
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("ReadServiceSector: ", e);
            }

            return nRetVal;
        }
    }
}
