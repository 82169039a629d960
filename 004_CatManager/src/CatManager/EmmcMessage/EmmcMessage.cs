/*
 * Sends eMMC commands to the unit through the static USB message buffers. Each call resets and
 * refills those buffers. Word 0 holds the command length, word 1 the response length and word 2 a
 * command code, and any arguments follow. Initialise sends one command and prints the reply.
 * EraseSectors starts an erase, then reuses the same buffer to poll the unit until the status
 * leaves 1, the poll budget runs out or the user cancels.
 */
namespace CatManager.EmmcMessage {
    using App;
    using LorbeBex.ExceptionLog;
    using LorbeBex.UsbInterface;
    using CatManager;
    using CatManager.CancelMessage;
    using CatManager.DataLogForm.DataLogFormData;
    using CatManager.FirmwareMessage;
    using System;
    using System.Threading;
    using System.Windows.Forms;

    public class EmmcMessage {
        public EmmcMessage() {
        }

        /// <summary>
        /// Returns the send status, or -1 when an exception was logged. The first response word is
        /// printed, not checked.
        /// </summary>
        public int Initialise() {
            int result = 0;
            try {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();
                uint commandLength = 3;
                uint responseLength = 3;
                UsbInterface.SetCommandMessage(0, commandLength);
                UsbInterface.SetCommandMessage(1, responseLength);
                UsbInterface.SetCommandMessage(2, 0x12d);
                result = UsbInterface.SendCommand();
                Console.WriteLine(StringTable.Get(128331), result);
                uint responseMessage = UsbInterface.GetResponseMessage(0);
                Console.WriteLine(StringTable.Get(128446), responseMessage, responseLength);
            } catch (Exception exception) {
                ExceptionLog.Instance.Write(StringTable.Get(128539), exception);
                result = -1;
            }
            return result;
        }

        public int EraseSectors(uint u32StartSector, uint u32NoSectors) {
            int result = 0;
            try {
                // The poll budget grows with the sector count. 300 sectors give pollCount 10, so
                // up to 11 polls 100 ms apart, about 1.1 s. Fewer than 30 sectors give a single
                // poll.
                int pollCount = (int) (u32NoSectors / 30);
                int millisecondsTimeout = 100;
                int pollIndex = 0;
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();
                uint commandLength = 5;
                uint responseLength = 3;
                UsbInterface.SetCommandMessage(0, commandLength);
                UsbInterface.SetCommandMessage(1, responseLength);
                UsbInterface.SetCommandMessage(2, 0x131);
                UsbInterface.SetCommandMessage(3, u32StartSector);
                UsbInterface.SetCommandMessage(4, u32NoSectors);
                result = UsbInterface.SendCommand();
                Console.WriteLine(StringTable.Get(128584), result);
                if (result == 0) {
                    // The buffers are not reset here, so words 3 and 4 still hold the erase
                    // arguments, but the length word now says 3 and word 2 holds the poll code.
                    UsbInterface.SetCommandMessage(0, 3);
                    UsbInterface.SetCommandMessage(1, 3);
                    UsbInterface.SetCommandMessage(2, 0x132);
                    do {
                        Thread.Sleep(millisecondsTimeout);
                        result = UsbInterface.SendCommand();
                        if (DataLogFormData.Instance.Cancel) {
                            // A cancel stops the erase on the unit and ends the poll as a failed
                            // erase, whatever the cancel message returns.
                            new CancelMessage().Send();
                            result = -1;
                        }
                        // Prints a progress mark on every tenth poll, about once a second at 100
                        // ms per poll, and starts a new line every 600 polls.
                        if ((pollIndex % 10) == 0) {
                            if ((pollIndex % 600) == 0) {
                                Console.WriteLine();
                            }
                            Console.Write(StringTable.Get(75918));
                        }
                        pollIndex++;
                    } while ((pollCount-- > 0) && (result == 1));
                }
                Console.WriteLine();
                // Status 5 and a status of 1 still standing after the budget runs out each print
                // their own message. Any other status, 0 included, is printed with its value. All
                // three paths return the status unchanged.
                if (result == 5) {
                    Console.WriteLine(StringTable.Get(128681));
                    return result;
                }
                if (result == 1) {
                    Console.WriteLine(StringTable.Get(128776));
                    return result;
                }
                Console.WriteLine(StringTable.Get(128871), result);
            } catch (Exception exception) {
                ExceptionLog.Instance.Write(StringTable.Get(128976), exception);
                result = -1;
            }
            return result;
        }
    }
}
