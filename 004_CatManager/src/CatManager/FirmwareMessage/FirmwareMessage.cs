/*
 * Sends firmware images to a device over USB and computes the checksums used to check them, all
 * through the shared command and response buffers of UsbInterface. Each command is built by
 * writing numbered slots with SetCommandMessage, then sent with SendCommand, and replies are read
 * back with GetResponseMessage. FlashWriteFile erases four sectors through FlashSectorErase,
 * streams a file in 256-byte packets and then compares a device-side CRC with the one CRCAccum
 * builds locally. Peripheral_Write_File streams a file in 28-byte packets through a fixed order of
 * numbered commands, checked against a CRC16Byte value. Slots that a command does not rewrite keep
 * whatever the previous command left in them.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

using LorbeBex.CatRegistry;
using LorbeBex.UsbInterface;
using App;

namespace CatManager
{
    namespace FirmwareMessage
    {
        /// <summary>
        /// Builds and sends the firmware download messages to the device over USB.
        /// </summary>
        public class FirmwareMessage
        {
            /// <summary>
            /// Size in bytes of one packet on the Peripheral_Write_File path; it equals
            /// NUM_PER_NO_WORD_BLOCK words of four bytes each (7 × 4 = 28).
            /// </summary>
            private const uint BLE_NO_WORD_BLOCK = 28;
            private const uint COMMAND_LENGTH_INDEX = 0;
            private const uint NO_OF_COMMAND_INDEX = 1;
            private const uint PER_NO_WORD_FIRMWARE = 4;
            /// <summary>
            /// Reflected polynomial that CRC16Byte XORs into its register whenever the low bit of
            /// the register and the low bit of the data differ.
            /// </summary>
            private const int BYTE_TO_CRC16 = 0x8408;

            /// <summary>
            /// Default constructor.
            /// </summary>
            public FirmwareMessage()
            {
            }

            #region PER and BLE Code Sequence

            /// <summary>
            /// Number of 32-bit payload words per packet on the 28-byte path; it must stay equal to
            /// BLE_NO_WORD_BLOCK / 4 or the packing loop and the copy size no longer line up.
            /// </summary>
            private static uint NUM_PER_NO_WORD_BLOCK = 7;

            /// <summary>
            /// Returns true only when every byte from nIndex up to nIndex + nLength - 1 is zero; an
            /// nLength of 0 returns true, and a range that runs past the end of b1 throws
            /// IndexOutOfRangeException.
            /// </summary>
            protected static bool IsByteArrayZero(Byte[] b1, int nIndex, int nLength)
            {

                for (int per = 0; per < nLength; per++)
                {
                    if (b1[(per + nIndex)] != 0)
                    {
                        return false;
                    }
                }
                return true;

            }

            /// <summary>
            /// Calculate CRC and  No of 16 Bit Words
            /// </summary>
            /// <returns>0 on success, otherwise a negative error code</returns>
            protected int CalculateFileCRC(string szFileName, ref uint pu32CRC, ref uint pu32No16BitWords)
            {
                // Nothing in this method changes anStatus after this line, so the negative codes
                // come only from the early returns, and any other path returns 0, including one
                // that ends in the outer catch.
                int anStatus = 0;

                try
                {
                    if (string.IsNullOrEmpty(szFileName))
                    {
                        Console.WriteLine("Invaild File Path");
                        return -1;
                    }

                    BinaryReader readB;
                    try
                    {
                        // FileMode.Open needs an existing file; any failure to open it is logged
                        // and turned into -2.
                        readB = new BinaryReader(File.Open(szFileName, FileMode.Open));
                    }
                    catch (Exception E)
                    {
                        LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error FirmwareDownLoad:CalculateFileCRC FileOpen", E);
                        Console.WriteLine("Can't Open the File - {0}", szFileName);
                        return -2;
                    }

                    long nFileSize = readB.BaseStream.Length;
                    /* Pad the file buffer to 128 word boundary */
                    int nNumber128ByteBlocks = (int)(nFileSize / 256);
                    // The file is rounded up to whole 256-byte blocks: for example, a 300-byte
                    // file gives 300 / 256 = 1 with remainder 44, so 2 blocks and a 512-byte
                    // buffer.
                    if ((nFileSize % 256) != 0)
                    {
                        nNumber128ByteBlocks++;
                    }

                    int nReadBytesSize = nNumber128ByteBlocks * 256;
                    Byte[] nComBufWrite = new byte[nReadBytesSize];

                    long nReadAccumSize = 0;
                    while (nReadAccumSize < nFileSize)
                    {
                        // Reads at most 256 bytes per pass into the padded buffer; bytes past the
                        // end of the file stay zero, and those zeros are part of the CRC below.
                        long nWordReadSize = Math.Min(256, (nFileSize - nReadAccumSize));
                        Byte[] tempBuff = new byte[(int)nWordReadSize];
                        tempBuff = readB.ReadBytes((int)nWordReadSize);
                        for (int counter = 0; counter < nWordReadSize; counter++)
                        {
                            nComBufWrite[nReadAccumSize + counter] = tempBuff[counter];
                        }

                        nReadAccumSize += nWordReadSize;
                    }

                    // Catches a short read, for example when ReadBytes returns fewer bytes than
                    // asked because the stream ended early.
                    if (nReadAccumSize != nFileSize)
                    {
                        /* File read error */
                        Console.WriteLine("Write fails - Cant Read File");
                        return -4;
                    }

                    Console.WriteLine("For File - {0}", szFileName);
                    Console.WriteLine("File Size         : {0} KB", nFileSize / 1024);
                    Console.WriteLine("Per Block Size    : {0} Bytes  X  No Of Block s: {1}", 256, nNumber128ByteBlocks);
                    Console.WriteLine("Per Buffer Size   : {0} ", nNumber128ByteBlocks);
                    Console.WriteLine("Total Buffer Size : {0} ", nNumber128ByteBlocks);

                    /* Calculate CRC and No of 16-bit Words */
                    pu32CRC = 0;
                    pu32No16BitWords = 0;

                    // The CRC register starts at 0xFFFF and is carried through every block,
                    // padding included, so two files that differ only in trailing zeros inside the
                    // last block give the same result.
                    uint u32CRCTemp = 0xFFFF;
                    uint u32No16BitWordsTemp = 0;
                    int nAccum = 0;
                    int nPerPacket = 0;
                    while (nPerPacket < nNumber128ByteBlocks && (anStatus == 0))
                    {
                        if (nAccum < nReadAccumSize)
                        {
                            Byte[] nBuf = new byte[256];
                            for (int i = 0; i < 256; i++)
                                nBuf[i] = nComBufWrite[i + nAccum];

                            int i_m = 0;
                            int i_n = 0;
                            // Packs four bytes little-endian into one 32-bit word: bytes 01 02 03
                            // 04 give u32Lower 0x0201, u32Upper 0x0403 and word 0x04030201, and
                            // the two 16-bit halves go into the CRC lower half first.
                            while (i_m < 256 && i_n < 64)
                            {
                                uint u32Lower = (uint)nBuf[(i_m)] + ((uint)nBuf[((i_m) + 1)] << 8);
                                uint u32Upper = (uint)nBuf[((i_m) + 2)] + ((uint)nBuf[((i_m) + 3)] << 8);

                                // Fills command slots 6 to 69 with the packed block, but this
                                // method never calls SendCommand, so the only lasting effect is on
                                // the shared buffer contents.
                                UsbInterface.SetCommandMessage(6 + i_n, u32Lower + (u32Upper << 16));
                                u32CRCTemp = CRCAccum(u32Lower, u32CRCTemp);
                                u32CRCTemp = CRCAccum(u32Upper, u32CRCTemp);

                                i_m = i_m + 4;
                                i_n++;
                            }
                        }

                        if (anStatus == 0)
                        {
                            // Each 256-byte block counts as 128 16-bit words, so the 300-byte
                            // example reports 256 words.
                            u32No16BitWordsTemp = u32No16BitWordsTemp + 128;
                            nAccum = nAccum + 256;
                            nPerPacket++;
                        }
                    }
                    pu32CRC = u32CRCTemp;
                    pu32No16BitWords = u32No16BitWordsTemp;

                    readB.Close();
                }
                catch (Exception e)
                {
                    // The exception is logged and the method falls through to return anStatus,
                    // which is still 0 at this point.
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error FirmwareDownLoad:CalculateFileCRC Open", e);
                }

                return anStatus;
            }

            /// <summary>
            /// Erase the flash sectors, write the file to flash and verify its CRC
            /// </summary>
            /// <returns>0 on success, otherwise a negative error code or the send status</returns>
            protected int FlashWriteFile(string szFileName, uint u32BaseAddress, ref uint pu32CRC, ref uint pu32No16BitWords)
            {
                int anStatus = 0;

                try
                {
                    if (string.IsNullOrEmpty(szFileName))
                    {
                        Console.WriteLine("Invaild File Path");
                        return -1;
                    }

                    BinaryReader readB;
                    try
                    {
                        readB = new BinaryReader(File.Open(szFileName, FileMode.Open));
                    }
                    catch (Exception E)
                    {
                        LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error FirmwareDownLoad:FlashWriteFile FileOpen", E);
                        Console.WriteLine("Can't Open the File - {0}", szFileName);
                        return -2;
                    }

                    // Clears and reinitialises the shared buffers before the erase commands, which
                    // also reset them themselves.
                    UsbInterface.ResetMessageBuffers();
                    UsbInterface.InitCommandMessage();
                    UsbInterface.InitResponseMessage();

                    /* Erase the relevant flash setors */
                    bool bEraseStatus = false;

                    if (u32BaseAddress != 0)
                    {
                        // A positive status from FlashSectorErase counts as success here and gates
                        // the three later sectors. A zero base address skips erasing and ends in
                        // -3.
                        bEraseStatus = (FlashSectorErase(u32BaseAddress) > 0);

                        // The four erases step 32768 apart from the base: with a base of 0x10000
                        // the later three go to 0x18000, 0x20000 and 0x28000.
                        if (bEraseStatus)
                            FlashSectorErase(u32BaseAddress + 32768);

                        if (bEraseStatus)
                            FlashSectorErase(u32BaseAddress + (2 * 32768));

                        if (bEraseStatus)
                            FlashSectorErase(u32BaseAddress + (3 * 32768));
                    }

                    // bEraseStatus is only set inside the base-address check, so a base of 0 and a
                    // non-positive first erase status both end here.
                    if (bEraseStatus == false)
                    {
                        Console.WriteLine("Write fails - Error Erase Sector Failure");
                        return -3;
                    }

                    /* WRITE_FLASH command has 64 words in the payload
                     * so the command length is 6 + 64 */
                    uint u32NumWriteBytes = 64;

                    // The write header has to be written after the erases, because each
                    // FlashSectorErase call resets the same shared buffers and writes its own
                    // command into slots 0 to 3.
                    UsbInterface.SetCommandMessage(0, 6 + u32NumWriteBytes);

                    UsbInterface.SetCommandMessage(1, 3);

                    /* Write flash command code */
                    UsbInterface.SetCommandMessage(2, 412);

                    /* Payload[1] - indicate the number of words to write to flash */
                    UsbInterface.SetCommandMessage(3, u32NumWriteBytes);

                    /* Payload[2] - indicate the base address of the flash write */
                    UsbInterface.SetCommandMessage(4, u32BaseAddress);

                    // The file is read a second time here, independently of CalculateFileCRC, into
                    // a buffer padded to whole 256-byte blocks.
                    int nReadAccumSize = 0;
                    long nFileSize = readB.BaseStream.Length;

                    /* Pad the file buffer to 128 word boundary */
                    int nNumber128ByteBlocks = (int)(nFileSize / 256);
                    if ((nFileSize % 256) != 0)
                    {
                        nNumber128ByteBlocks++;
                    }

                    // With the 300-byte example this is 512, and the last 212 bytes stay zero and
                    // are written to flash.
                    int nReadBytesSize = nNumber128ByteBlocks * 256;
                    Byte[] nComBufWrite = new byte[nReadBytesSize];

                    nReadAccumSize = 0;
                    while (nReadAccumSize < nFileSize)
                    {
                        long nWordReadSize = Math.Min(256, (nFileSize - nReadAccumSize));
                        Byte[] tempBuff = new byte[(int)nWordReadSize];
                        tempBuff = readB.ReadBytes((int)nWordReadSize);
                        for (int counter = 0; counter < nWordReadSize; counter++)
                        {
                            nComBufWrite[nReadAccumSize + counter] = tempBuff[counter];
                        }

                        nReadAccumSize += (int)nWordReadSize;
                    }

                    if (nReadAccumSize != nFileSize)
                    {
                        /* File read error */
                        Console.WriteLine("Write fails - Cant Read File");
                        return -4;
                    }

                    Console.WriteLine("For File - {0}", szFileName);
                    Console.WriteLine("File Size         : {0} KB", nFileSize / 1024);
                    Console.WriteLine("Per Block Size    : {0} Bytes  X  No Of Block s: {1}", 256, nNumber128ByteBlocks);
                    Console.WriteLine("Per Buffer Size   : {0} ", nNumber128ByteBlocks);
                    Console.WriteLine("Start ADDress     : {0}", u32BaseAddress);
                    Console.WriteLine("Total Buffer Size : {0} ", nNumber128ByteBlocks);

                    pu32CRC = 0;
                    pu32No16BitWords = 0;

                    uint u32CRCTemp = 0xFFFF;
                    uint u32No16BitWordsTemp = 0;
                    int nAccum = 0;
                    int nPerPacket = 0;

                    uint u32FlashAddrOffset = 0;
                    // Sends one 256-byte block per pass and stops at the first non-zero
                    // SendCommand status, leaving the offset and word count at the last block that
                    // succeeded.
                    while (nPerPacket < nNumber128ByteBlocks && (anStatus == 0))
                    {
                        // Prints a progress dot every 4 packets and starts a new line every 256
                        // packets.
                        if ((nPerPacket % 4) == 0)
                        {
                            if ((nPerPacket % 256) == 0)
                                Console.WriteLine();
                            Console.Write(".");
                        }

                        /* Set Flash write address */
                        UsbInterface.SetCommandMessage(5, u32FlashAddrOffset);

                        // For every packet index below nNumber128ByteBlocks, nAccum is below the
                        // file size, so each sent packet carries fresh data.
                        if (nAccum < nReadAccumSize)
                        {
                            Byte[] nBuf = new byte[256];
                            Array.Clear(nBuf, 0, nBuf.Length);
                            for (int count = 0; count < 256; count++)
                                nBuf[count] = nComBufWrite[count + nAccum];

                            int i_m = 0;
                            int i_n = 0;

                            while (i_m < 256 && i_n < 64)
                            {
                                uint u32Lower = (uint)nBuf[(i_m)] + ((uint)nBuf[((i_m) + 1)] << 8);
                                uint u32Upper = (uint)nBuf[((i_m) + 2)] + ((uint)nBuf[((i_m) + 3)] << 8);

                                UsbInterface.SetCommandMessage(6 + i_n, u32Lower + (u32Upper << 16));
                                u32CRCTemp = CRCAccum(u32Lower, u32CRCTemp);
                                u32CRCTemp = CRCAccum(u32Upper, u32CRCTemp);

                                i_m = i_m + 4;
                                i_n++;
                            }
                        }

                        // Sends the whole buffer as it now stands: the header written before the
                        // loop, the offset in slot 5 and the 64 data words in slots 6 to 69.
                        anStatus = UsbInterface.SendCommand();
                        if (anStatus == 0)
                        {
                            // The flash offset advances by 128 for each 256-byte packet, the same
                            // as the 16-bit word count, so the third packet goes out with offset
                            // 256.
                            u32FlashAddrOffset = u32FlashAddrOffset + 128;
                            u32No16BitWordsTemp = u32No16BitWordsTemp + 128;
                            nAccum = nAccum + 256;
                            nPerPacket++;
                        }
                    }

                    if (anStatus != 0)
                        Console.WriteLine("Write fails");
                    else
                        Console.WriteLine("\nWrite Successful");

                    /* Single Command - Perform flash CRC */

                    /* Only if the flash write is successful - Verify the flash contents */
                    if (anStatus == 0)
                    {
                        // The CRC command only rewrites slots 0 to 4 and sets length 5, so the
                        // data words of the last packet are still in the buffer but lie outside
                        // the stated length.
                        uint u32CheckSum = 0;   // cumulative response checksum for FLASH_CRC command

                        UsbInterface.SetCommandMessage(0, 5);

                        UsbInterface.SetCommandMessage(1, 4);

                        /* Flash CRC command code */
                        UsbInterface.SetCommandMessage(2, 413);

                        /* Payload[1] - indicate the base address of the flash */
                        UsbInterface.SetCommandMessage(3, u32BaseAddress);

                        /* Payload[2] - indicates the number of 16-bit words to compute CRC */
                        UsbInterface.SetCommandMessage(4, u32No16BitWordsTemp);

                        // The device is asked for a CRC over the same 16-bit word count that was
                        // written, so its result can be compared directly with the local running
                        // CRC.
                        anStatus = UsbInterface.SendCommand();
                        if (anStatus == 0)
                        {
                            /* Payload[1] response - contains the CRC for the command */
                            u32CheckSum = UsbInterface.GetResponseMessage(3);

                            Console.WriteLine("FLASH_CRC {0},{1}", u32CheckSum, u32CRCTemp);

                            // The output values are set only on a match; on a mismatch they stay 0
                            // while the method still returns 0, so callers have to check the
                            // outputs as well as the status.
                            if (u32CheckSum == u32CRCTemp)
                            {
                                Console.WriteLine("Flash CRC matched pu32CRC");
                                pu32CRC = u32CRCTemp;
                                pu32No16BitWords = u32No16BitWordsTemp;
                            }
                            else
                            {
                                Console.WriteLine("Flash CRC Failure");
                            }
                        }
                    }

                    readB.Close();
                }
                catch (Exception error)
                {
                    // Exceptions raised after the file opened are logged, and the method returns
                    // the last status it held.
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error FirmwareDownLoad:FlashWriteFile Open", error);
                }

                return anStatus;
            }

            /// <summary>
            /// Calls Flashdriver to erase the sector
            /// </summary>
            /// <returns>status of the last send command</returns>
            protected int FlashSectorErase(uint u32Address)
            {
                // Sends one erase command for the sector at u32Address and, if the reply status is
                // 1, polls the device until the status is non-zero or the retries run out;
                // FlashWriteFile treats a positive result as success.
                int anStatus = 0;

                try
                {
                    // 100 ms between polls; with the retry limit below, at most 66 polls run, so
                    // about 6.6 seconds of sleeping in all.
                    int nEraseSleepinterval = 100;
                    int eraseRetryLimit = 65;
                    Console.WriteLine("Erasing SECTOR Address @ 0x{0}\n", u32Address);

                    // Clears both buffers, so any command a caller built before this call is lost
                    // and has to be written again afterwards.
                    UsbInterface.ResetMessageBuffers();
                    UsbInterface.InitCommandMessage();
                    UsbInterface.InitResponseMessage();

                    /* ERASE_SECTOR command */
                    UsbInterface.SetCommandMessage(0, 4);

                    UsbInterface.SetCommandMessage(1, 3);

                    UsbInterface.SetCommandMessage(2, 404);
                    /* Payload[1] - indicate the base address of the sector to erase */
                    UsbInterface.SetCommandMessage(3, u32Address);

                    anStatus = UsbInterface.SendCommand();
                    // Only a status of exactly 1 starts polling; any other first status, 0
                    // included, is returned as it is.
                    if (anStatus == 1)
                    {
                        /* Try for the following retries: */
                        UsbInterface.SetCommandMessage(0, 3);
                        UsbInterface.SetCommandMessage(1, 3);
                        UsbInterface.SetCommandMessage(2, 405);


                        // The post-decrement check runs with limits 65, 64, … 0 and fails at 0, so
                        // at most 66 sends; polling goes on while the device answers 0 and ends on
                        // the first non-zero answer.
                        do
                        {
                            Thread.Sleep(nEraseSleepinterval);
                            anStatus = UsbInterface.SendCommand();
                        } while ((eraseRetryLimit-- != 0) && (anStatus == 0));
                    }
                }
                catch (Exception e)
                {
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error FirmwareDownLoad:FlashSectorErase", e);
                }

                // The status of the last send is returned: the first send if polling never
                // started, otherwise the last poll, or 0 if every poll answered 0.
                return anStatus;
            }

            /// <summary>
            /// This match the firmware's CRC accumulation.
            /// </summary>
            /// <remarks>Any changes here must be reflected in the firmware.</remarks>
            protected uint CRCAccum(uint data, uint accum)
            {
                // Shifting left by 8 puts bit 7 of data at bit 15, and each pass tests that bit
                // against bit 15 of accum, so each call folds in bits 7 down to 0 of data, most
                // significant first.
                data <<= 8;

                for (int i = 0; i < 8; ++i)
                {
                    // When the two tested bits differ, accum is shifted and XORed with 0x1021; for
                    // example, data 0x80 with accum 0 gives 0x1021 after the first pass.
                    if (((data ^ accum) & 0x8000) != 0)
                        accum = (accum << 1) ^ (0x1021);
                    else
                        accum <<= 1;
                    data <<= 1;
                }

                return accum;
            }

            /// <summary>
            /// This match the firmware's receive command message response checksum calculation.
            /// </summary>
            /// <remarks>Any changes here must be reflected in the firmware.</remarks>
            protected uint ChecksumResponse(int nStartIndex, uint nCount)
            {
                // Adds nCount response slots starting at nStartIndex; the sum wraps modulo 2^32,
                // and an nCount of 0 returns 0.
                uint sum = 0;

                for (int i = 0; i < nCount; ++i, ++nStartIndex)
                {
                    sum += UsbInterface.GetResponseMessage(nStartIndex);
                }

                return sum;
            }

            /// <summary>
            /// This match the firmware's receive command message response checksum calculation.
            /// </summary>
            /// <remarks>Any changes here must be reflected in the firmware.</remarks>
            protected uint ChecksumCommand(int nStartIndex, uint nCount)
            {
                // Same summation as ChecksumResponse, but over the command buffer, so it reflects
                // what is about to be sent rather than what came back.
                uint sum = 0;

                for (int i = 0; i < nCount; ++i, ++nStartIndex)
                {
                    sum += UsbInterface.GetCommandMessage(nStartIndex);
                }

                return sum;
            }
            #endregion

            /// <summary>
            /// Send the xip module files to the peripheral.
            /// </summary>
            /// <returns>0 on success, otherwise a negative error code or the send status</returns>
            public static unsafe int Peripheral_Write_File(string _szFileName, ref UInt32 _u32CRC, ref UInt32 _u32No16BitWords)
            {
                // Opens the file, builds a zero-padded copy, checks its CRC16Byte value against a
                // reference text file, then sends reset, initialise, erase, one write per 28-byte
                // packet, finish and a CRC request in that order, with a different negative code
                // for each failing step.
                Byte[] nComBufWrite;
                Byte[] nBuf = new byte[BLE_NO_WORD_BLOCK];
                Int64 nFileSize = 0;
                int nReadAccumSize = 0;
                int nNumber128ByteBlocks = 0;
                int anStatus = 0;
                Int32 nWordSize = (Int32)BLE_NO_WORD_BLOCK;
                UInt32 u32No16BitWords;
                UInt32 u32CRC;
                UInt16 u16FileCRC;

                string szFileName;
                // Only null is rejected here; an empty string reaches File.Open, which throws, and
                // that gives -2.
                if ((szFileName = _szFileName) == null)
                {
                    string sErrMsg = "Null file name";
                    Console.Write(sErrMsg);
                    return -1;
                }
                BinaryReader readB;
                try
                {
                    readB = new BinaryReader(File.Open(szFileName, FileMode.Open));
                }
                catch (Exception E)
                {
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error FirmwareMessage:Peripheral_Write_File", E);
                    Console.WriteLine("Can't Open the File - {0}", szFileName);
                    return -2;
                }

                // Clears the shared buffers before any command is built, since this method is
                // static and does not depend on earlier state.
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                nFileSize = readB.BaseStream.Length;
                /* Pad the file buffer to the block boundary */
                nNumber128ByteBlocks = (int)(nFileSize / nWordSize);
                // For example, a 100-byte file gives 100 / 28 = 3 with remainder 16, so 4 packets
                // and a 112-byte buffer whose last 12 bytes stay zero.
                if ((nFileSize % nWordSize) != 0)
                {
                    nNumber128ByteBlocks++;
                }

                int nReadBytesSize = nNumber128ByteBlocks * ((int)nWordSize);
                nComBufWrite = new byte[nReadBytesSize];
                nReadAccumSize = 0;
                // Reads at most 28 bytes per pass; anStatus is still 0 at this point, so only the
                // file length ends the loop.
                while (nReadAccumSize < nFileSize && anStatus == 0)
                {
                    long nWordReadSize = Math.Min(nWordSize, (nFileSize - nReadAccumSize));
                    Byte[] tempBuff = new byte[(int)nWordReadSize];
                    tempBuff = readB.ReadBytes((int)nWordReadSize);
                    for (int counter = 0; counter < nWordReadSize; counter++)
                    {
                        // Convert.ToByte of a byte returns it unchanged, so this is a plain copy.
                        nComBufWrite[nReadAccumSize + counter] = (Convert.ToByte(tempBuff[counter]));
                    }

                    nReadAccumSize += (int)nWordReadSize;
                }

                // A short read returns -4 before any command is sent to the device.
                if (nReadAccumSize != nFileSize)
                {
                    /* File read error */
                    Console.WriteLine("Write fails - Cant Read File");
                    return -4;
                }

                /* Calculate CRC of the file */
                u16FileCRC = 0xFFFF;
                // The CRC covers only the real file bytes, not the padding, and is fed one byte
                // per call, so the register value returned by each call is the input to the next.
                for (int i = 0; i < nFileSize; i++)
                {
                    Byte nByte = nComBufWrite[i];

                    unsafe
                    {
                        u16FileCRC = CRC16Byte(u16FileCRC, &nByte, 1);
                    }
                }

                // Both outputs are set before any device step, so they hold the file CRC and the
                // byte count even when a later step fails; the word-count output is the length in
                // bytes.
                _u32CRC = u16FileCRC;
                _u32No16BitWords = (uint)nFileSize;

                Console.WriteLine("For File - {0}", _szFileName);
                Console.WriteLine("File Size : {0} : CRC : {1}", nFileSize, u16FileCRC);
                Console.WriteLine("Per Block Size   : {0} Bytes  X  No Of Block s: {1}", BLE_NO_WORD_BLOCK, nNumber128ByteBlocks);
                string s = String.Empty;
                string s1 = String.Empty;
                s1 = u16FileCRC.ToString("X4");
                string szDataFolder = String.Empty;
                // The reference CRC is read from a text file named after the current hardware
                // configuration inside the registry data folder, for example DataFolder\Name.txt;
                // a missing file throws out of this method, because no try surrounds this call.
                string szHardware = CalibrationSession.Instance.UnitHeader.CurrentConfiguration.Hardware.ToString();
                CatRegistry.Instance.GetDataFolder(ref szDataFolder);
                s = File.ReadAllText(string.Format("{0}\\{1}.txt", szDataFolder, szHardware));
                // The file text must equal the four uppercase hex digits of the CRC, ignoring
                // case, with no other characters; otherwise the method returns -5 before anything
                // is sent.
                if (!s.ToUpper().Equals(s1.ToUpper()))
                {
                    Console.WriteLine("File CRC: {0}::  is Not Equal to File CRC: {1}", s1, s);
                    return -5;
                }

                /* Reset the sequencer */
                UsbInterface.SetCommandMessage(0, 3);
                // Commands 1300, 1301, 1304 and 1305 carry no payload and use length 3, while slot
                // 1 is 4 only for the CRC request.
                UsbInterface.SetCommandMessage(1, 3);
                UsbInterface.SetCommandMessage(2, 1300);

                // Each of the setup steps below returns at once on a non-zero status, so a failed
                // reset never reaches the erase.
                anStatus = UsbInterface.SendCommand();
                if (anStatus != 0)
                {
                    Console.WriteLine("Write fails - Cant Reset Sequencer {0}", anStatus);
                    return -6;
                }

                /* Initialize the sequencer */
                UsbInterface.SetCommandMessage(0, 3);
                UsbInterface.SetCommandMessage(1, 3);
                UsbInterface.SetCommandMessage(2, 1301);
                {
                    // The brace block only groups the send; it adds nothing to the logic.
                    anStatus = UsbInterface.SendCommand();
                }
                if (anStatus != 0)
                {
                    Console.WriteLine("Write fails - SendCommand {0}", anStatus);
                    return -7;
                }

                /* Erase the flash for the size of the file */
                UsbInterface.SetCommandMessage(0, 4);
                UsbInterface.SetCommandMessage(1, 3);
                UsbInterface.SetCommandMessage(2, 1302);
                UsbInterface.SetCommandMessage(3, (uint)(nFileSize));

                // The erase request carries the unpadded file length in bytes in slot 3.
                anStatus = UsbInterface.SendCommand();
                if (anStatus != 0)
                {
                    Console.WriteLine("Write fails - SendCommand {0}", anStatus);
                    return -8;
                }

                /* WRITE_FLASH command has 7 words in the payload
                 * so the command length is 6 + 7 */
                uint u32NoOfWords = NUM_PER_NO_WORD_BLOCK;

                // The header is written once; the loop below rewrites only slot 0 and the payload
                // slots, so slots 1 to 3 keep the write code and word count for every packet.
                UsbInterface.SetCommandMessage(0, 6 + u32NoOfWords);

                UsbInterface.SetCommandMessage(1, 3);

                /* Write flash command code */
                UsbInterface.SetCommandMessage(2, 1303);

                /* Payload[1] - indicate the number of words to write to flash */
                UsbInterface.SetCommandMessage(3, u32NoOfWords);

                nReadAccumSize = 0;
                u32No16BitWords = 0;
                int nPerPacket = 0;

                // One packet per 28-byte block; a non-zero status stops the loop with nPerPacket
                // showing how many packets succeeded.
                while (nPerPacket < nNumber128ByteBlocks && (anStatus == 0))
                {
                    // A new zeroed word array is made for each packet, so no values carry over
                    // from the previous packet inside this array.
                    UInt32[] szBuf1 = new UInt32[NUM_PER_NO_WORD_BLOCK];
                    Array.Clear(szBuf1, 0, szBuf1.Length);

                    if (nReadAccumSize < nFileSize)
                    {
                        unsafe
                        {
                            // Pins the buffer and copies exactly 28 bytes from the current offset;
                            // the padding is what makes a full 28 bytes available for the last,
                            // shorter block.
                            fixed (byte* szPtrBuf = &nComBufWrite[nReadAccumSize])
                            {
                                Marshal.Copy((IntPtr)szPtrBuf, nBuf, 0, (int)nWordSize);
                            }
                        }

                        Int64 i_m = 0;
                        int i_n = 0;
                        // Packs the 28 bytes into 7 little-endian words, for example bytes 01 02
                        // 03 04 into 0x04030201, and places them in slots 4 to 10.
                        while (i_m < nWordSize && i_n < NUM_PER_NO_WORD_BLOCK)
                        {
                            UInt32 u32Lower = (UInt32)nBuf[i_m] + (((UInt32)nBuf[i_m + 1]) << 8);
                            UInt32 u32Upper = (UInt32)nBuf[i_m + 2] + (((UInt32)nBuf[i_m + 3]) << 8);
                            szBuf1[i_n] = u32Lower + (u32Upper << 16);

                            // The length slot is rewritten for every word, so its final value
                            // follows the last word index written.
                            UsbInterface.SetCommandMessage(0, (uint)(6 + i_n));
                            UsbInterface.SetCommandMessage(4 + i_n, szBuf1[i_n]);

                            i_m = i_m + 4;
                            i_n++;
                        }
                    }

                    // The packet goes out with the header from before the loop and the seven words
                    // just packed.
                    anStatus = UsbInterface.SendCommand();
                    if (anStatus == 0)
                    {
                        // The count goes up by 7 per packet, so the 100-byte example ends at 28 if
                        // all 4 packets succeed.
                        u32No16BitWords = u32No16BitWords + NUM_PER_NO_WORD_BLOCK;
                        nReadAccumSize = nReadAccumSize + ((int)nWordSize);
                        nPerPacket++;
                    }
                }

                if (anStatus != 0)
                {
                    Console.WriteLine("Write fails");
                    Console.WriteLine("anStatus: {0}  nPerPacket: {1} ", anStatus, nPerPacket);
                }
                else
                {
                    Console.WriteLine("Image download success");
                }

                /* Finish the flash write */
                UsbInterface.SetCommandMessage(0, 3);
                // The finish command is sent whether or not the packet loop ended in error, and
                // its status replaces the loop's status from here on.
                UsbInterface.SetCommandMessage(1, 3);
                UsbInterface.SetCommandMessage(2, 1304);

                anStatus = UsbInterface.SendCommand();
                if (anStatus != 0)
                {
                    Console.WriteLine("Write fails - Cant Finish Flash Write {0}", anStatus);
                    return -9;
                }

                /* Single Command - Perform flash CRC */
                UsbInterface.SetCommandMessage(0, 3);

                // The CRC request is a three-slot command; its reply is read from response slot 3.
                UsbInterface.SetCommandMessage(1, 4);

                UsbInterface.SetCommandMessage(2, 1305);

                anStatus = UsbInterface.SendCommand();
                if (anStatus == 0)
                {
                    // Response slot 3 holds four characters packed into one 32-bit word, which the
                    // block below turns back into a number.
                    u32CRC = UsbInterface.GetResponseMessage(3);
                    {
                        {
                            // Reads the four bytes of the word in the order they lie in memory,
                            // into Byte8buffer[0] to Byte8buffer[3].
                            byte* pByte8buffer = (byte*)(&u32CRC);
                            Byte[] Byte8buffer = new Byte[4];
                            Byte8buffer[0] = *(pByte8buffer);
                            pByte8buffer++;
                            Byte8buffer[1] = *(pByte8buffer);
                            pByte8buffer++;
                            Byte8buffer[2] = *(pByte8buffer);
                            pByte8buffer++;
                            Byte8buffer[3] = *(pByte8buffer);

                            // Converting the four ASCII bytes to Unicode gives eight bytes, each
                            // character followed by a zero byte, so decoding them as ASCII gives
                            // eight chars with the original ones at the even positions.
                            Byte[] tmpBuffer = Encoding.Convert(Encoding.ASCII, Encoding.Unicode, Byte8buffer);
                            char[] charArray = new char[Encoding.ASCII.GetCharCount(tmpBuffer, 0, tmpBuffer.Length)];
                            Encoding.ASCII.GetChars(tmpBuffer, 0, tmpBuffer.Length, charArray, 0);

                            char[] charArraySize = new char[4];

                            // Both i++ and ++i run each pass, so i takes 0, 2, 4 and 6 while j
                            // takes 0 to 3, which picks the four original characters.
                            for (int i = 0, j = 0; i < 7 && j < 4; i++, j++, ++i)
                            {
                                charArraySize[j] = charArray[i];
                            }

                            string SNoOfWords = new string(charArraySize);
                            // The four characters are parsed as hex, for example "1A2B" gives
                            // 0x1A2B; any non-hex character makes Convert.ToUInt32 throw, and
                            // nothing here catches it.
                            u32No16BitWords = Convert.ToUInt32(SNoOfWords, 16);
                            Console.WriteLine("Checksum: {0} File CRC: {1}", (int)u32CRC, (int)u16FileCRC);
                            // The parsed value is compared with the file CRC stored in _u32CRC
                            // above; a mismatch turns the result into -10.
                            if (u32No16BitWords == _u32CRC)
                            {
                                Console.WriteLine("Update success: Checksum and No of 16Words Equal.");
                            }
                            else
                            {
                                Console.WriteLine("Update failure CRC Error");
                                anStatus = -10;
                            }
                        }
                    }
                }
                else
                {
                    // Reached when the CRC request status is non-zero, and that status is
                    // returned.
                    Console.WriteLine("BLE update in FAIL", anStatus);
                }
                // The reader is closed only on this path; the early returns after the open leave
                // it to the garbage collector.
                readB.Close();
                readB.Dispose();
                return (anStatus);
            }

            /// <summary>
            /// CRC16 from firmware.
            /// </summary>
            unsafe private static UInt16 CRC16Byte(UInt16 wCRCIn, Byte* gpb, UInt16 nLength)
            {
                // Processes each byte least significant bit first, shifting the register right and
                // XORing in BYTE_TO_CRC16 when the low bits of the register and the data differ.
                while (nLength-- > 0)
                {
                    byte i = 0;
                    UInt16 nWindow = (UInt16)(0xFF & *gpb);
                    while (i++ < 8)
                    {
                        // Compares bit 0 of the register with bit 0 of the data window, then the
                        // window shifts right, so all eight data bits are tested in turn.
                        if (((wCRCIn & 0x0001) ^ (nWindow & 0x0001)) > 0)
                        {
                            wCRCIn = (UInt16)((wCRCIn >> 1) ^ BYTE_TO_CRC16);
                        }
                        else
                        {
                            wCRCIn = (UInt16)(wCRCIn >> 1);
                        }
                        nWindow = (UInt16)(nWindow >> 1);
                    }
                    gpb++;
                }

                // The register is inverted and byte-swapped after the whole length, and callers
                // here pass one byte at a time, so the inversion and swap happen after every byte
                // and are fed back into the next call.
                wCRCIn = (UInt16)~wCRCIn;
                UInt16 sTemp = (UInt16)wCRCIn;
                // The swap works through the 16-bit casts: an inverted value of 0x1234 becomes
                // 0x3400 from the shift, ORed with 0x12 from the high byte, giving 0x3412.
                wCRCIn = (UInt16)((wCRCIn << 8) | ((sTemp >> 8) & 0xff));
                return wCRCIn;
            }

            /// <summary>
            /// To Calculate the CRC of BLE file.
            /// </summary>
            public unsafe void Calculate_BLE_CRC_and_NWords(string szFileName, ref uint u32CRC, ref uint u32No16BitWords)
            {
                // Computes the same file CRC16Byte value as Peripheral_Write_File, over the
                // unpadded bytes, without touching the device or the USB buffers; a null name or a
                // failed open returns and leaves both outputs as the caller passed them.
                Byte[] nComBufWrite;
                Int64 nFileSize = 0;
                int nReadAccumSize = 0;
                int nNumber128ByteBlocks = 0;
                string szMessage;
                BinaryReader readB = null;

                if (szFileName == null)
                {
                    szMessage = "Null file name";
                    Console.Write(szMessage);
                    return;
                }
                else
                {
                    try
                    {
                        readB = new BinaryReader(File.Open(szFileName, FileMode.Open));
                    }
                    catch (Exception e)
                    {
                        LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Error FirmwareMessage:Calculate_BLE_CRC", e);
                        Console.WriteLine("Can't Open the File - {0}", szFileName);
                        return;
                    }
                }
                nFileSize = readB.BaseStream.Length;
                /* Pad the file buffer to the block boundary */
                nNumber128ByteBlocks = (int)(nFileSize / BLE_NO_WORD_BLOCK);
                if ((nFileSize % BLE_NO_WORD_BLOCK) != 0)
                {
                    nNumber128ByteBlocks++;
                }

                int nReadBytesSize = nNumber128ByteBlocks * (int)BLE_NO_WORD_BLOCK;
                nComBufWrite = new byte[nReadBytesSize];

                nReadAccumSize = 0;
                while (nReadAccumSize < nFileSize)
                {
                    long nWordReadSize = Math.Min(BLE_NO_WORD_BLOCK, (nFileSize - nReadAccumSize));
                    Byte[] tempBuff = new byte[(int)nWordReadSize];
                    tempBuff = readB.ReadBytes((int)nWordReadSize);
                    for (int counter = 0; counter < nWordReadSize; counter++)
                    {
                        nComBufWrite[nReadAccumSize + counter] = (Convert.ToByte(tempBuff[counter]));
                    }

                    nReadAccumSize += (int)nWordReadSize;
                }

                // A short read is only reported, and the CRC is still computed over the buffer,
                // including any bytes left zero.
                if (nReadAccumSize != nFileSize)
                {
                    /* File read error */
                    Console.WriteLine("Write fails - Cant Read File");
                }

                /* Calculate CRC and No of 16-bit Words */
                UInt16 uint16 = 0xFFFF;
                // Same per-byte chaining as in Peripheral_Write_File, so both methods give equal
                // CRCs for the same file.
                for (int i = 0; i < nFileSize; i++)
                {
                    Byte nByte = nComBufWrite[i];

                    unsafe
                    {
                        uint16 = CRC16Byte(uint16, &nByte, 1);
                    }
                }
                u32CRC = uint16;

                // The byte length is cast to UInt16 before it is stored, so it wraps above 65535:
                // a 70000-byte file reports 70000 − 65536 = 4464.
                u32No16BitWords = (UInt16)readB.BaseStream.Length;

                // Closes the reader on the normal path; the early returns above happen before the
                // reader is open, or when opening it failed.
                readB.Close();
                readB.Dispose();

            }
        };
    }
}
