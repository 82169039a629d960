using System;
using System.Linq;

namespace CatManager.ConfigurationMessage
{
    /// <summary>
    /// Reads and writes the three configuration blocks through the USB command buffer. ReadCFI has
    /// to run first, because SetMessageParameters derives each block's seed and keys from the flash
    /// identity bytes that ReadCFI stores.
    /// </summary>
    public class ConfigurationMessage
    {
        /// <summary>
        /// The result code of a configuration command; 0 is success.
        /// </summary>
        public enum Error { NoError = 0 }

        /// <summary>
        /// Number of bytes provided by the squirrel to identify this particlar flash part.
        /// </summary>
        private const int cu32NoCfiBytes = 8;

        /// <summary>
        /// Number of unencrypted bytes in the communications message.
        /// </summary>
        private const int cu32UnencryptedMessageSize = 4;

        /// <summary>
        /// The common flash parameter data stored by the flash and read by the processor.
        /// </summary>
        private byte[] mCommonFlashData;

        /// <summary>
        /// The blocks of data which are to be used to update the unit.
        /// </summary>
        public enum ConfigurationBlock
        {
            FactoryConfiguration = 0,
            UpdatedConfiguration = 1,
            UserSettings = 2
        };

        public ConfigurationMessage()
        {
            mCommonFlashData = new byte[cu32NoCfiBytes];
        }

        /// <summary>
        /// Reads one block and decodes it into configurationData. userInformationData is only
        /// filled for UserSettings. Returns 111 for an unknown block, -4 when the command cannot be
        /// sent, -5 when a checksum does not match (nothing more is converted), or any non-zero
        /// code from a record conversion. An exception is logged and -4 is returned.
        /// </summary>
        public int ReadSector(ConfigurationBlock configurationBlock, ref LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration configurationData, ref LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation userInformationData)
        {
            int s32Res = 0;

            try
            {
                // SetMessageParameters must run before the command is built. It loads the
                // decryption seed and keys and returns the payload size used in the header.
                uint u32DataSize = 0;

                // Set all the message parameters as required for reading a sector.
                s32Res = SetMessageParameters(configurationBlock, ref u32DataSize);
                if (s32Res != 0)
                {
                    return (s32Res);
                }

                LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();

                LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
                LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();

                // Build a configuration read command.
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, cu32UnencryptedMessageSize);
                // Word 1 holds the header size minus one plus the payload size: 3 + 48 = 51 for
                // the configuration blocks, and 3 + 93 = 96 for UserSettings.
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, (cu32UnencryptedMessageSize - 1) + u32DataSize);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 0x25D);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, (uint)configurationBlock);

                // Read the selected sector.
                s32Res = LorbeBex.UsbInterface.UsbInterface.SendCommand();
                if (s32Res != 0)
                {
                    Console.WriteLine("Reading {0} failed. Unable to send command to squirrel. s32Res = {1}", configurationBlock.ToString(), s32Res);
                    return (-4);
                }

                // Response layout: words 3 to 26 hold the 24 encrypted words (96 bytes), and words
                // 27 to 50 hold the XOR vectors sent with them. For UserSettings, words 51 to 95
                // hold the user information.
                UInt32[] u32Data = new UInt32[24];

                // Copy the received data.
                UInt32 i;
                for (i = 0; i < 24; i++)
                {
                    u32Data[i] = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage((int)(3 + i));
                }

                // Decrypt the data.
                LorbeBex.Encryption.CEncryption.DoDecryption(ref u32Data, 96);

                // XOR the encryption vector into the data to create the original plaintext.
                for (i = 0; i < 24; i++)
                {
                    // Each vector sits 24 words after its data word. The XOR comes after
                    // decryption because WriteSector XORs before it encrypts.
                    UInt32 u32XORData = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage((int)(27 + i));
                    u32Data[i] ^= u32XORData;
                }

                // Test the checksum.
                UInt32 u32ChecksumCalculation = Checksum(u32Data, 0, 23);
                // The third argument of Checksum is a count, so words 0 to 22 are summed and
                // compared with word 23.
                if (u32Data[23] != u32ChecksumCalculation)
                {
                    Console.WriteLine("Checksum incorrect when Reading downloaded data. u32ChecksumCalculation = ");
                    return (-5);
                }
                else
                {
                    Console.WriteLine("Downloaded data checksum correct.");
                }

                s32Res = LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration.ConvertToRecord(u32Data, ref configurationData);
                if (s32Res != 0)
                {
                    return (s32Res);
                }

                // If reading the user data also extract and convert the user information data.
                if (configurationBlock == ConfigurationBlock.UserSettings)
                {
                    // These 45 words are neither decrypted nor XORed here. Word 44 holds the sum
                    // of words 0 to 43.
                    u32Data = new UInt32[45];

                    // Copy the received data.
                    for (i = 0; i < 45; i++)
                    {
                        u32Data[i] = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage((int)(51 + i));
                    }

                    // Test the checksum.
                    u32ChecksumCalculation = Checksum(u32Data, 0, 44);
                    Console.WriteLine("Retrieved checksum u32Data[44] = {0}", u32Data[44]);
                    Console.WriteLine("Calculated checksum u32ChecksumCalculation = {0}", u32ChecksumCalculation);

                    if (u32Data[44] != u32ChecksumCalculation)
                    {
                        Console.WriteLine("User data checksum incorrect when Reading downloaded data.");
                        return (-5);
                    }
                    else
                    {
                        Console.WriteLine("Downloaded user data checksum correct.");
                    }

                    s32Res = LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.ConvertToRecord(u32Data, ref userInformationData);
                    if (s32Res != 0)
                    {
                        return (s32Res);
                    }
                }
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Exception reading configuration data", e);
                s32Res = -4;
            }

            return (s32Res);
        }

        /// <summary>
        /// Erases the block's flash sector, then writes it. Returns 111 for an unknown block, -3
        /// when the erase fails, -4 when the command cannot be sent, or a conversion code. Any
        /// failure after the erase leaves the sector erased.
        /// </summary>
        public int WriteSector(ConfigurationBlock configurationBlock, LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration configurationData, LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation userInformationData)
        {
            int s32Res = 0;

            try
            {
                uint u32DataSize = 0;

                // Set all the message parameters as required for writing a sector.
                s32Res = SetMessageParameters(configurationBlock, ref u32DataSize);
                if (s32Res != 0)
                {
                    return (s32Res);
                }

                uint u32StartingAddress = 0;
                int s32RandomNumberSeedOffset = 0;

                // Find the correct flash start address for the selected block. Also find the randow number seed offset.
                switch (configurationBlock)
                {
                    // Each block has its own sector address and its own offset for seeding the XOR
                    // vectors.
                    case ConfigurationBlock.FactoryConfiguration:
                        {
                            u32StartingAddress = 0xC0000;
                            s32RandomNumberSeedOffset = 5;
                        }
                        break;
                    case ConfigurationBlock.UpdatedConfiguration:
                        {
                            u32StartingAddress = 0xD8000;
                            s32RandomNumberSeedOffset = 51;
                        }
                        break;
                    case ConfigurationBlock.UserSettings:
                        {
                            u32StartingAddress = 0xE0000;
                            s32RandomNumberSeedOffset = 73;
                        }
                        break;
                    default:
                        return 111;
                }

                // Erase the flash sector to be written.
                if (FlashSectorErase(u32StartingAddress) <= 0)
                {
                    // Erase failed.
                    Console.WriteLine("Flash erase Failed for sector with start address {0}.", u32StartingAddress);
                    return -3;
                }

                // A zero or negative result from FlashSectorErase counts as failure, and it returns zero
                // when its status poll times out. The erase used the message buffers, so they are
                // reset before the write command is built.
                LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();

                LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
                LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();

                // Build a flash write command.
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, (cu32UnencryptedMessageSize + u32DataSize));
                // Unlike the read command, word 0 carries the header size plus the payload size (4
                // + 48 = 52, or 4 + 93 = 97), and word 1 is fixed at 3.
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 3);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 0x25E);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, (uint)configurationBlock);

                // Command layout: words 4 to 27 carry the XORed and encrypted data, and words 28
                // to 51 carry the XOR vectors. For UserSettings, words 52 to 95 carry the user
                // information and word 96 carries its sum.
                UInt32[] u32Data = new UInt32[24];

                s32Res = LorbeBex.ConfigurationData.ConfigurationData.UnitConfiguration.ConvertToArray(configurationData, ref u32Data);
                if (s32Res != 0)
                {
                    return (s32Res);
                }

                // Word 23 gets the sum of words 0 to 22 before the XOR and encryption, matching
                // the check in ReadSector. The sum wraps modulo 2^32.
                UInt32 u32ChecksumCalculation = 0;
                for (int i = 0; i < 23; i++)
                {
                    u32ChecksumCalculation += u32Data[i];
                }

                u32Data[23] = u32ChecksumCalculation;

                // The seed is the current second plus the block offset, so it lies between offset
                // and offset + 59. Two writes of the same block within one second produce the same
                // vectors.
                Random rng = new Random(DateTime.Now.Second + s32RandomNumberSeedOffset);

                // Construct and send 24 x 32-bit XOR vectors.
                for (UInt32 i = 0; i < 24; i++)
                {
                    UInt32 u32Dat = u32Data[i];
                    // Next() never returns a negative value, so the first value is shifted to fill
                    // the upper bits. The shift and addition wrap in the default unchecked
                    // context, and the cast keeps all 32 bits.
                    UInt32 u32XORData = (UInt32)((rng.Next() << 16) + rng.Next());
                    u32Dat ^= u32XORData;

                    //Set 32-bit data in the unencryptedMessage element.
                    LorbeBex.UsbInterface.UsbInterface.SetCommandMessage((int)(4 + i), u32Dat);
                    LorbeBex.UsbInterface.UsbInterface.SetCommandMessage((int)(4 + i + 24), u32XORData);
                }

                // Copy the now XOR'd data.
                UInt32[] u32EncryptionData = new UInt32[24];
                UInt32 u32;
                for (u32 = 0; u32 < 24; u32++)
                {
                    // The XORed words are read back from the command buffer, so encryption works
                    // on exactly what was stored. The vectors in words 28 to 51 stay unencrypted.
                    u32EncryptionData[u32] = LorbeBex.UsbInterface.UsbInterface.GetCommandMessage((int)(4 + u32));
                }

                // Encrypt the XOR'd data.
                UInt16 u16NoBytes = 96;
                LorbeBex.Encryption.CEncryption.DoEncryption(ref u32EncryptionData, u16NoBytes);

                // Set the encrypted data in the message.
                for (u32 = 0; u32 < 24; u32++)
                {
                    LorbeBex.UsbInterface.UsbInterface.SetCommandMessage((int)(4 + u32), u32EncryptionData[u32]);
                }

                // UnitUserInformation.Length / 4 must be at least 44, since the loop below reads
                // 44 words from the array.
                if (configurationBlock == ConfigurationBlock.UserSettings)
                {
                    // Copy in the user information data.
                    u32Data = new uint[LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.Length / 4];

                    s32Res = LorbeBex.ConfigurationData.ConfigurationData.UnitUserInformation.ConvertToArray(userInformationData, ref u32Data);
                    if (s32Res != 0)
                    {
                        return (s32Res);
                    }

                    UInt32 u32Checksum = 0;
                    for (u32 = 0; u32 < 44; u32++)
                    {
                        LorbeBex.UsbInterface.UsbInterface.SetCommandMessage((int)(52 + u32), (u32Data[u32]));
                        u32Checksum += u32Data[u32];
                    }

                    // Set the checksum of the second frame of data.
                    LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(96, u32Checksum);
                    Console.WriteLine("Checksum for userUpdateData = {0}", u32Checksum);
                }

                s32Res = LorbeBex.UsbInterface.UsbInterface.SendCommand();
                if (s32Res != 0)
                {
                    Console.WriteLine("Reading {0} failed. Unable to send command to squirrel. s32Res = {1}", u32StartingAddress, s32Res);
                    return (-4);
                }

                Console.WriteLine("Writing to sector {0} successful.", u32StartingAddress);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Exception writing configuration data", e);
                s32Res = -4;
            }

            return (s32Res);
        }

        /// <summary>
        /// Reads the flash identity and stores it for SetMessageParameters. Returns -1 when the
        /// command cannot be sent. An exception is logged and the current status is returned.
        /// </summary>
        public int ReadCFI()
        {
            int s32Res = 0;

            try
            {
                // Build a flash CFI read command.
                LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();

                LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
                LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();

                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 3);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 7);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 0x198);

                s32Res = LorbeBex.UsbInterface.UsbInterface.SendCommand();
                if (s32Res != 0)
                {
                    Console.WriteLine("Reading CFI data failed. Unable to send command to squirrel.");
                    return (-1);
                }

                UInt32[] u32ReadFlashData = new UInt32[4];

                // Only the low 16 bits of response words 3 to 6 are kept, low byte first. A word
                // of 0x0000ABCD stores 0xCD and then 0xAB.
                u32ReadFlashData[0] = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(3);
                u32ReadFlashData[1] = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(4);
                u32ReadFlashData[2] = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(5);
                u32ReadFlashData[3] = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(6);

                // Store up the CFI data to be used in driver update.
                mCommonFlashData[0] = (byte)(u32ReadFlashData[0] & 0xFF);
                mCommonFlashData[1] = (byte)((u32ReadFlashData[0] & 0xFF00) >> 8);
                mCommonFlashData[2] = (byte)(u32ReadFlashData[1] & 0xFF);
                mCommonFlashData[3] = (byte)((u32ReadFlashData[1] & 0xFF00) >> 8);
                mCommonFlashData[4] = (byte)(u32ReadFlashData[2] & 0xFF);
                mCommonFlashData[5] = (byte)((u32ReadFlashData[2] & 0xFF00) >> 8);
                mCommonFlashData[6] = (byte)(u32ReadFlashData[3] & 0xFF);
                mCommonFlashData[7] = (byte)((u32ReadFlashData[3] & 0xFF00) >> 8);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Exception attempting to read CFI", e);
            }

            return (s32Res);
        }

        /// <summary>
        /// Loads the seed and four keys for the given block into CEncryption and returns the
        /// payload size through u32DataSize. The seed is XORed with identity bytes 4 to 7, and each
        /// key with one of bytes 0 to 3, in an order that differs per block. Reads and writes of a
        /// block must therefore use the same case. Returns 111 for an unknown block without loading
        /// anything.
        /// </summary>
        public int SetMessageParameters(ConfigurationBlock configuration, ref uint u32DataSize)
        {
            int s32Res = 0;

            uint u32Seed = 0;
            UInt32[] u32Keys = new UInt32[4];
            UInt32 u32CompareMask = 0;

            switch (configuration)
            {
                case ConfigurationBlock.FactoryConfiguration:
                    {
                        u32Seed = 395179370;
                        u32Keys[0] = 33;
                        u32Keys[1] = 247;
                        u32Keys[2] = 169;
                        u32Keys[3] = 227;

                        // Set the two arrays based on the CFI bytes.
                        u32CompareMask = (uint)((uint)(mCommonFlashData[7] << 24) & 0xFF000000);
                        // For example, identity bytes 7, 6, 5 and 4 of 0x11, 0x22, 0x33 and 0x44
                        // give a mask of 0x11223344.
                        u32CompareMask += (uint)((uint)(mCommonFlashData[6] << 16) & 0x00FF0000);
                        u32CompareMask += (uint)((uint)(mCommonFlashData[5] << 8) & 0x0000FF00);
                        u32CompareMask += (uint)((uint)mCommonFlashData[4] & 0x000000FF);
                        u32Seed = (uint)(u32Seed ^ u32CompareMask);

                        u32Keys[0] = (uint)(u32Keys[0] ^ (uint)((uint)mCommonFlashData[3] & 0x000000FF));
                        u32Keys[1] = (uint)(u32Keys[1] ^ (uint)((uint)mCommonFlashData[2] & 0x000000FF));
                        u32Keys[2] = (uint)(u32Keys[2] ^ (uint)((uint)mCommonFlashData[1] & 0x000000FF));
                        u32Keys[3] = (uint)(u32Keys[3] ^ (uint)((uint)mCommonFlashData[0] & 0x000000FF));

                        u32DataSize = 48;            //16 x 3 bytes                    
                    }
                    break;
                case ConfigurationBlock.UpdatedConfiguration:
                    {
                        u32Seed = 1008722440;
                        u32Keys[0] = 153;
                        u32Keys[1] = 23;
                        u32Keys[2] = 240;
                        u32Keys[3] = 90;

                        // Set the two arrays based on the CFI bytes.
                        u32CompareMask = (uint)((uint)(mCommonFlashData[7] << 24) & 0xFF000000);
                        u32CompareMask += (uint)((uint)(mCommonFlashData[6] << 16) & 0x00FF0000);
                        u32CompareMask += (uint)((uint)(mCommonFlashData[4] << 8) & 0x0000FF00);
                        u32CompareMask += (uint)((uint)mCommonFlashData[5] & 0x000000FF);
                        u32Seed = (uint)(u32Seed ^ u32CompareMask);

                        u32Keys[0] = (uint)(u32Keys[0] ^ (uint)((uint)mCommonFlashData[2] & 0x000000FF));
                        u32Keys[1] = (uint)(u32Keys[1] ^ (uint)((uint)mCommonFlashData[3] & 0x000000FF));
                        u32Keys[2] = (uint)(u32Keys[2] ^ (uint)((uint)mCommonFlashData[1] & 0x000000FF));
                        u32Keys[3] = (uint)(u32Keys[3] ^ (uint)((uint)mCommonFlashData[0] & 0x000000FF));

                        u32DataSize = 48;            //16 x 3 bytes 
                    }
                    break;
                case ConfigurationBlock.UserSettings:
                    {
                        u32Seed = 1907615142;
                        u32Keys[0] = 167;
                        u32Keys[1] = 131;
                        u32Keys[2] = 57;
                        u32Keys[3] = 40;
                        // Set the two arrays based on the CFI bytes.
                        u32CompareMask = (uint)((uint)(mCommonFlashData[6] << 24) & 0xFF000000);
                        u32CompareMask += (uint)((uint)(mCommonFlashData[7] << 16) & 0x00FF0000);
                        u32CompareMask += (uint)((uint)(mCommonFlashData[4] << 8) & 0x0000FF00);
                        u32CompareMask += (uint)((uint)mCommonFlashData[5] & 0x000000FF);
                        u32Seed = (uint)(u32Seed ^ u32CompareMask);

                        u32Keys[0] = (uint)(u32Keys[0] ^ (uint)((uint)mCommonFlashData[3] & 0x000000FF));
                        u32Keys[1] = (uint)(u32Keys[1] ^ (uint)((uint)mCommonFlashData[2] & 0x000000FF));
                        u32Keys[2] = (uint)(u32Keys[2] ^ (uint)((uint)mCommonFlashData[0] & 0x000000FF));
                        u32Keys[3] = (uint)(u32Keys[3] ^ (uint)((uint)mCommonFlashData[1] & 0x000000FF));

                        // 45 is the number of user information words that ReadSector reads after
                        // the 48.
                        u32DataSize = 48 + 45; // + user data second 32-bit agglomerated frame
                    }
                    break;
                default:
                    return 111;
            }

            // s32Res is never changed in the switch, so the parameters are loaded whenever a known
            // block was given.
            if (s32Res == 0)
            {
                // Set up the encryption parameters.
                LorbeBex.Encryption.CEncryption.SetParameters(u32Seed, u32Keys);
            }

            return (s32Res);
        }

        /// <summary>
        /// Starts erasing the sector at u32Address and polls for a status. Returns the last
        /// SendCommand result, which is zero when the poll times out. If the erase command does not
        /// answer 1, its own result is returned without polling.
        /// </summary>
        public int FlashSectorErase(uint u32Address)
        {
            int s32Res = 0;

            try
            {
                // Because the loop test post-decrements, up to 66 polls are sent 100 ms apart.
                // After a timeout the counter ends at -1, which is the value the log line shows.
                int s32MaxRetryCount = 65;  // Just over 6.5 second timeout.
                int s32RetryPeriod = 100; // Every 100ms

                Console.WriteLine("Starting flash erase for sector with start address {0}.", u32Address);

                LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();

                LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
                LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();

                // Build a flash erase command.
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 4);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 3);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 0x194);
                LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, u32Address);

                // Erase the selected sector.
                s32Res = LorbeBex.UsbInterface.UsbInterface.SendCommand();
                if (s32Res == 1)
                {

                    // This is the correct response to the erase command. Keep polling until there is some status response from the microprocessor.
                    LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 3);
                    LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 3);
                    LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 0x195);

                    do
                    {
                        System.Threading.Thread.Sleep(s32RetryPeriod);

                        s32Res = LorbeBex.UsbInterface.UsbInterface.SendCommand();
                    }
                    while ((s32MaxRetryCount-- != 0) && (s32Res == 0));
                }

                Console.WriteLine("Erase Sector Response Value ({0}) MaxRetries ({1})", s32Res, s32MaxRetryCount);
            }
            catch (Exception e)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Exception attempting to erase sector", e);
            }

            return (s32Res);
        }

        /// <summary>
        /// Simple checksum that just sums the indicated 32-bit words.
        /// </summary>
        /// <param name="u32Data">The collection of data that is to be checksummed.</param>
        /// <param name="u32StartIndex">The first 32-bit word to use in the checksum calculation.</param>
        /// <param name="u32No32BitWords">The number of words in u32Data to include in the checksum.</param>
        public uint Checksum(UInt32[] u32Data, UInt32 u32StartIndex, UInt32 u32No32BitWords)
        {
            // The sum wraps modulo 2^32, and a count of zero gives 0. u32StartIndex +
            // u32No32BitWords must not exceed the array length, or an IndexOutOfRangeException is
            // thrown.
            uint u32Checksum = 0;

            for (uint i = 0; i < u32No32BitWords; i++)
            {
                u32Checksum += u32Data[u32StartIndex + i];
            }

            return u32Checksum;
        }

    }
}
