/*
 * Writes firmware images to the unit's flash and keeps a version sector at 0xc8000 in step with
 * them. The sector holds an overall version and, for each image slot, a version, a CRC and a word
 * count, followed by a checksum. The whole sector is rewritten after each image. The instance
 * fields cache the CRC and word-count words. A sector read loads them from the device, and a
 * sector write recalculates only the target image's pair from its file. A read therefore comes
 * before each write, so the other slots keep the device's values.
 */
namespace CatManager.FirmwareMessage {
    using App;
    using LorbeBex.CatRegistry;
    using static LorbeBex.ConfigurationData.ConfigurationData;
    using LorbeBex.ExceptionLog;
    using LorbeBex.UsbInterface;
    using CatManager.CommonMessage;
    using System;
    using System.Management;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class C6748FirmwareMessage : FirmwareMessage {
        /// <summary>
        /// Command word index that carries the bootloader CRC in the sector write.
        /// </summary>
        private const int BootloaderCrcWord = 0x11;
        /// <summary>
        /// 0x19 is 25 words, the sector size sent as word 3 of both the read and the write.
        /// </summary>
        private const int VersionSectorWordCount = 0x19;
        /// <summary>
        /// Flash address of the program image, the same value UpdateSoftware passes for the program
        /// file.
        /// </summary>
        private const int ProgramAddress = 0x10000;
        /// <summary>
        /// Flash address of the receiver image.
        /// </summary>
        private const int ReceiverAddress = 0x30000;
        /// <summary>
        /// Flash address of the USB1 image.
        /// </summary>
        private const int Usb1Address = 0x50000;
        private const int SpareAddress = 0x70000;
        private const int CrcPolynomial = 0x8408;
        /// <summary>
        /// One CRC and word-count pair per sector slot. They are loaded by
        /// ReadAppFirmwareVersionSector and sent back unchanged by the write unless that slot is
        /// the write's target.
        /// </summary>
        private uint catCrc;
        private uint catWordCount;
        private uint usb1Crc;
        private uint usb1WordCount;
        private uint usb2Crc;
        private uint usb2WordCount;
        private uint bootloaderCrc;
        private uint bootloaderWordCount;
        private uint reservedCrc;
        private uint reservedWordCount;

        private uint bluetoothCrc;
        private uint bluetoothWordCount;

        /// <summary>
        /// The BLE pair lives in sector words 20 to 22, after the checksum word, so the sector
        /// checksum does not cover it.
        /// </summary>
        private uint bleCrc;
        private uint bleWordCount;


        public C6748FirmwareMessage() {
            this.catCrc = 0;
            this.catWordCount = 0;
            this.usb1Crc = 0;
            this.usb1WordCount = 0;
            this.usb2Crc = 0;
            this.usb2WordCount = 0;
            this.bootloaderCrc = 0;
            this.bootloaderWordCount = 0;
            this.reservedCrc = 0;
            this.reservedWordCount = 0;
        }

        /// <summary>
        /// Flashes the program, USB1 and receiver images, then the peripheral image on BR_4_1
        /// units. After each image that flashes, the version sector is read, one version field is
        /// taken from pcVersion and the sector is written back. Fields for images not written keep
        /// the device's values. A step runs only when the ones before it returned 0, so the first
        /// failure status is returned.
        /// </summary>
        public int UpdateSoftware(C6748FirmwareVersion pcVersion, string szProductType, ref bool b207WarningMessage) {
            int result = 0;
            try {
                uint progCrc = 0;
                uint progWords = 0;
                uint usb1FileCrc = 0;
                uint usb1FileWords = 0;
                uint rcvrCrc = 0;
                uint rcvrWords = 0;
                string dataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref dataFolder);
                // WriteAppFirmwareVersionSector rebuilds the program, USB1 and receiver paths from
                // the same format strings, so the CRC it stores comes from the file just flashed.
                // Its BLE path uses the format string that builds the peripheral path here.
                string ini_Filename_Prog = string.Format(StringTable.Get(125911), dataFolder, szProductType);
                string ini_Filename_Usb1 = string.Format(StringTable.Get(125944), dataFolder, szProductType);
                string ini_Filename_Rcvr = string.Format(StringTable.Get(125977), dataFolder, szProductType);
                string ini_Filename_Ble = string.Format(StringTable.Get(126010), dataFolder, szProductType);
                string ini_Filename_Peripheral = string.Format(StringTable.Get(126051), dataFolder, szProductType);
                // progCrc and progWords are filled by the flash write, but the sector's program
                // pair is recalculated from the file during the sector write.
                result = FlashWriteFile(ini_Filename_Prog, 0x10000, ref progCrc, ref progWords);
                C6748FirmwareVersion firmwareVersion = new C6748FirmwareVersion();
                if (result == 0) {
                    result = ReadAppFirmwareVersionSector(ref firmwareVersion);
                    // The field is set even when the read fails. In that case the write is skipped
                    // and result carries the read's status forward.
                    firmwareVersion.CatVersion = pcVersion.CatVersion;
                    if (result == 0) {
                        result = WriteAppFirmwareVersionSector(firmwareVersion, szProductType, FirmwareTarget.Primary);
                    }
                }
                if (result == 0) {
                    result = FlashWriteFile(ini_Filename_Usb1, 0x50000, ref usb1FileCrc, ref usb1FileWords);
                    if (result == 0) {
                        result = ReadAppFirmwareVersionSector(ref firmwareVersion);
                        // The other version fields keep the values read from the device, so only
                        // the USB1 slot changes in this write.
                        firmwareVersion.USB1Version = pcVersion.USB1Version;
                        if (result == 0) {
                            result = WriteAppFirmwareVersionSector(firmwareVersion, szProductType, FirmwareTarget.Usb1Image);
                        }
                    }
                }
                if (result == 0) {
                    // The receiver image has no sector write of its own at this point. Its version
                    // and CRC go into the reserved slot in the step below.
                    result = FlashWriteFile(ini_Filename_Rcvr, 0x30000, ref rcvrCrc, ref rcvrWords);
                }
                if (result == 0) {
                    UnitConfiguration unitConfiguration = new UnitConfiguration();
                    // The factory-information status is replaced by the sector read's status on
                    // the next line, so only the read gates the write. unitConfiguration still
                    // supplies the Bluetooth type.
                    result = CommonMessage.ReadUnitFactoryInformation(ref unitConfiguration);
                    result = ReadAppFirmwareVersionSector(ref firmwareVersion);
                    // The reserved slot takes the receiver's version, and a write with
                    // ReservedImage recalculates that slot's CRC and word count from the receiver
                    // file.
                    firmwareVersion.ReservedVersion = pcVersion.ReservedVersion;
                    // On BR_4_1 units the overall version is held back until the peripheral image
                    // and its sector write succeed. A failed peripheral step therefore leaves the
                    // device's old overall version in place.
                    if (unitConfiguration.BluetoothType != BluetoothType.BR_4_1)
                    {
                        firmwareVersion.OverallVersion = pcVersion.OverallVersion;
                    }
                    if (result == 0) {
                        result = WriteAppFirmwareVersionSector(firmwareVersion, szProductType, FirmwareTarget.ReservedImage);
                    }

                    if (result == 0 && unitConfiguration.BluetoothType == BluetoothType.BR_4_1) {
                        result = FirmwareMessage.Peripheral_Write_File(ini_Filename_Peripheral, ref bleCrc, ref bleWordCount);

                        if (result == 0) {
                            // This read replaces the bleCrc and bleWordCount values set by
                            // Peripheral_Write_File with the device's values. The sector write
                            // then recalculates them from the BLE file.
                            result = ReadAppFirmwareVersionSector(ref firmwareVersion);
                            firmwareVersion.BleVersion = pcVersion.BleVersion;
                            firmwareVersion.OverallVersion = pcVersion.OverallVersion;
                            if (result == 0) {
                                result = WriteAppFirmwareVersionSector(firmwareVersion, szProductType, FirmwareTarget.BleImage);
                            }
                        }

                        // The flag is set only inside this branch, on status 103 with
                        // OverallVersion 0xcf. If the peripheral write itself returned 103, that
                        // version is still the one read from the device before the reserved-slot
                        // write.
                        if (result == 103) {
                            if (firmwareVersion.OverallVersion == 0xcf) {
                                b207WarningMessage = true;
                            }
                        }

                    }
                }
            } catch (Exception exception) {
                // Logged, not rethrown; the caller gets a failure status.
                ExceptionLog.Instance.Write(StringTable.Get(126080), exception);
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Reads the 0x19-word version sector at 0xc8000. Returns -4 if the command cannot be sent,
        /// -5 on a checksum mismatch, -1 on an exception, otherwise the send status.
        /// </summary>
        public int ReadAppFirmwareVersionSector(ref C6748FirmwareVersion versionInformation) {
            int result = 0;
            try {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();
                uint commandLength = 5;
                // The response has 0x1c (28) words: three header words, then the 0x19 sector words
                // starting at index 3. The last one read is index 25.
                uint responseLength = 0x1c;
                UsbInterface.SetCommandMessage(0, commandLength);
                UsbInterface.SetCommandMessage(1, responseLength);
                // Words 3 and 4 carry the same word count and sector address that the write
                // command sends.
                UsbInterface.SetCommandMessage(2, 0x199);
                UsbInterface.SetCommandMessage(3, 0x19);
                UsbInterface.SetCommandMessage(4, 0xC8000);
                result = UsbInterface.SendCommand();
                if (result != 0) {
                    Console.WriteLine(StringTable.Get(126151), 0xc8000, result);
                    return -4;
                }
                int index = 3;
                // ChecksumResponse runs from index 3 over 0x10 words, which covers the overall
                // version through the reserved word count. The result is compared with the stored
                // checksum at index 19.
                uint checksum = this.ChecksumResponse(index, 0x10);
                Console.WriteLine(StringTable.Get(126260), 0xc8000);
                Console.WriteLine(StringTable.Get(126377), UsbInterface.GetResponseMessage(index));
                Console.WriteLine(StringTable.Get(126424), UsbInterface.GetResponseMessage(index + 1), UsbInterface.GetResponseMessage(index + 2), UsbInterface.GetResponseMessage(index + 3));
                Console.WriteLine(StringTable.Get(126533), UsbInterface.GetResponseMessage(index + 4), UsbInterface.GetResponseMessage(index + 5), UsbInterface.GetResponseMessage(index + 6));
                Console.WriteLine(StringTable.Get(126642), UsbInterface.GetResponseMessage(index + 7), UsbInterface.GetResponseMessage(index + 8), UsbInterface.GetResponseMessage(index + 9));
                Console.WriteLine(StringTable.Get(126751), UsbInterface.GetResponseMessage(index + 10), UsbInterface.GetResponseMessage(index + 11), UsbInterface.GetResponseMessage(index + 12));
                Console.WriteLine(StringTable.Get(126860), UsbInterface.GetResponseMessage(index + 13), UsbInterface.GetResponseMessage(index + 14), UsbInterface.GetResponseMessage(index + 15));
                Console.WriteLine(StringTable.Get(126979), UsbInterface.GetResponseMessage(index + 0x10));
                Console.WriteLine(StringTable.Get(127048), checksum);

                // BLE words are read at index 23 to 25, skipping the three words after the
                // checksum.
                Console.WriteLine(StringTable.Get(127117), UsbInterface.GetResponseMessage(index + 20), UsbInterface.GetResponseMessage(index + 21), UsbInterface.GetResponseMessage(index + 22));
                if (UsbInterface.GetResponseMessage(index + 0x10) != checksum) {
                    // On a mismatch neither versionInformation nor the cached CRC and word-count
                    // fields change.
                    Console.WriteLine(StringTable.Get(80568));
                    result = -5;
                }
                else {
                    Console.WriteLine(StringTable.Get(80613));
                    versionInformation.OverallVersion = UsbInterface.GetResponseMessage(index);
                    versionInformation.CatVersion = UsbInterface.GetResponseMessage(index + 1);
                    this.catCrc = UsbInterface.GetResponseMessage(index + 2);
                    this.catWordCount = UsbInterface.GetResponseMessage(index + 3);
                    versionInformation.USB1Version = UsbInterface.GetResponseMessage(index + 4);
                    this.usb1Crc = UsbInterface.GetResponseMessage(index + 5);
                    this.usb1WordCount = UsbInterface.GetResponseMessage(index + 6);
                    versionInformation.USB2Version = UsbInterface.GetResponseMessage(index + 7);
                    this.usb2Crc = UsbInterface.GetResponseMessage(index + 8);
                    this.usb2WordCount = UsbInterface.GetResponseMessage(index + 9);
                    versionInformation.BootloaderVersion = UsbInterface.GetResponseMessage(index + 10);
                    this.bootloaderCrc = UsbInterface.GetResponseMessage(index + 11);
                    this.bootloaderWordCount = UsbInterface.GetResponseMessage(index + 12);
                    // The sector write fills these three words from ReservedVersion, reservedCrc
                    // and reservedWordCount.
                    versionInformation.ReservedVersion = UsbInterface.GetResponseMessage(index + 13);
                    this.reservedCrc = UsbInterface.GetResponseMessage(index + 14);
                    this.reservedWordCount = UsbInterface.GetResponseMessage(index + 15);

                    // Data offsets 20 to 22 match write command words 0x1a to 0x1c, because the
                    // write's data starts at word 6 and the read's at index 3.
                    versionInformation.BleVersion = UsbInterface.GetResponseMessage(index + 20);
                    this.bleCrc = UsbInterface.GetResponseMessage(index + 21);
                    this.bleWordCount = UsbInterface.GetResponseMessage(index + 22);
                }
            }
            catch (Exception exception) {
                ExceptionLog.Instance.Write(StringTable.Get(127224), exception);
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Recomputes the CRC and word count of the target image from its file, erases the sector,
        /// writes every field and reads the sector back. Returns -3 if the erase fails, -4 if the
        /// write cannot be sent and -1 on an exception.
        /// </summary>
        private int WriteAppFirmwareVersionSector(C6748FirmwareVersion versionInformation, string productType, FirmwareTarget target) {
            int result = 0;
            try {
                string dataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref dataFolder);
                string ini_Filename_Prog = string.Format(StringTable.Get(125911), dataFolder, productType);
                string ini_Filename_Usb1 = string.Format(StringTable.Get(125944), dataFolder, productType);
                string ini_Filename_Rcvr = string.Format(StringTable.Get(125977), dataFolder, productType);

                string ini_Filename_Ble = string.Format(StringTable.Get(126051), dataFolder, productType);


                // Only the target's pair is recalculated, and the other pairs go out as last read
                // from the device. For example, a Usb1Image write sends the program CRC that was
                // just read back, not one taken from the program file.
                if (target == FirmwareTarget.Primary) {
                    result = this.CalculateFileCRC(ini_Filename_Prog, ref this.catCrc, ref this.catWordCount);
                }
                if ((result == 0) && (target == FirmwareTarget.Usb1Image)) {
                    result = this.CalculateFileCRC(ini_Filename_Usb1, ref this.usb1Crc, ref this.usb1WordCount);
                }
                if ((result == 0) && (target == FirmwareTarget.ReservedImage)) {
                    result = this.CalculateFileCRC(ini_Filename_Rcvr, ref this.reservedCrc, ref this.reservedWordCount);
                }

                if (result == 0 && target == FirmwareTarget.BleImage) {
                    // The BLE pair is recalculated from the file at the path UpdateSoftware used
                    // for the peripheral image.
                    this.Calculate_BLE_CRC_and_NWords(ini_Filename_Ble, ref this.bleCrc, ref this.bleWordCount);
                }

                // FlashSectorErase reports success as 1, unlike the 0 the other calls here use.
                // The sector must be erased before it is written.
                if (FlashSectorErase(0xc8000) != 1) {
                    Console.WriteLine(StringTable.Get(127323), 0xc8000);
                    return -3;
                }
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();
                // Length 0x1f with a 3-word response. Word 5 goes out as 0, and the sector data
                // starts at word 6.
                UsbInterface.SetCommandMessage(0, 0x1f);
                UsbInterface.SetCommandMessage(1, 3);
                UsbInterface.SetCommandMessage(2, 0x19c);
                UsbInterface.SetCommandMessage(3, 0x19);
                UsbInterface.SetCommandMessage(4, 0xc8000);
                UsbInterface.SetCommandMessage(5, 0);
                UsbInterface.SetCommandMessage(6, (uint) versionInformation.OverallVersion);
                UsbInterface.SetCommandMessage(7, (uint) versionInformation.CatVersion);
                UsbInterface.SetCommandMessage(8, this.catCrc);
                UsbInterface.SetCommandMessage(9, this.catWordCount);
                UsbInterface.SetCommandMessage(10, (uint) versionInformation.USB1Version);
                UsbInterface.SetCommandMessage(11, this.usb1Crc);
                UsbInterface.SetCommandMessage(12, this.usb1WordCount);
                UsbInterface.SetCommandMessage(13, (uint) versionInformation.USB2Version);
                UsbInterface.SetCommandMessage(14, this.usb2Crc);
                UsbInterface.SetCommandMessage(15, this.usb2WordCount);
                UsbInterface.SetCommandMessage(0x10, (uint) versionInformation.BootloaderVersion);
                UsbInterface.SetCommandMessage(BootloaderCrcWord, this.bootloaderCrc);
                UsbInterface.SetCommandMessage(0x12, this.bootloaderWordCount);
                UsbInterface.SetCommandMessage(0x13, (uint) versionInformation.ReservedVersion);
                UsbInterface.SetCommandMessage(0x14, this.reservedCrc);
                UsbInterface.SetCommandMessage(0x15, this.reservedWordCount);
                // The checksum covers words 6 to 0x15, 16 words, and is stored at 0x16, the
                // position ReadAppFirmwareVersionSector checks. The BLE words set after it are
                // outside the checksum.
                UsbInterface.SetCommandMessage(0x16, this.ChecksumCommand(6, 0x10));


                UsbInterface.SetCommandMessage(0x1a, (uint) versionInformation.BleVersion);
                UsbInterface.SetCommandMessage(0x1b, bleCrc);

                UsbInterface.SetCommandMessage(0x1c, bleWordCount);

                Console.WriteLine(StringTable.Get(127384), 0xc8000);
                Console.WriteLine(StringTable.Get(126377), UsbInterface.GetCommandMessage(6));
                Console.WriteLine(StringTable.Get(127505), UsbInterface.GetCommandMessage(7), UsbInterface.GetCommandMessage(8), UsbInterface.GetCommandMessage(9));
                Console.WriteLine(StringTable.Get(127616), UsbInterface.GetCommandMessage(10), UsbInterface.GetCommandMessage(11), UsbInterface.GetCommandMessage(12));
                Console.WriteLine(StringTable.Get(127727), UsbInterface.GetCommandMessage(13), UsbInterface.GetCommandMessage(14), UsbInterface.GetCommandMessage(15));
                Console.WriteLine(StringTable.Get(127838), UsbInterface.GetCommandMessage(0x10), UsbInterface.GetCommandMessage(BootloaderCrcWord), UsbInterface.GetCommandMessage(0x12));
                Console.WriteLine(StringTable.Get(127949), UsbInterface.GetCommandMessage(0x13), UsbInterface.GetCommandMessage(0x14), UsbInterface.GetCommandMessage(0x15));
                Console.WriteLine(StringTable.Get(128070), UsbInterface.GetCommandMessage(0x16));

                Console.WriteLine(StringTable.Get(128121), UsbInterface.GetCommandMessage(0x1a), UsbInterface.GetCommandMessage(0x1b), UsbInterface.GetCommandMessage(0x1c));

                result = UsbInterface.SendCommand();
                if (result != 0) {
                    Console.WriteLine(StringTable.Get(184), 0xc8000, result);
                    return -4;
                }
                // Reads the sector back and returns that status. A -5 checksum mismatch on the
                // read-back therefore reports the write as failed. On a match, the cached CRC and
                // word-count fields take the values the device now holds.
                result = this.ReadAppFirmwareVersionSector(ref versionInformation);
            } catch (Exception exception) {
                ExceptionLog.Instance.Write(StringTable.Get(128230), exception);
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Chooses which slot's CRC and word count WriteAppFirmwareVersionSector recalculates from
        /// a file. ReservedImage uses the receiver file, and BleImage uses the peripheral file.
        /// </summary>
        private enum FirmwareTarget {
            Primary = 0,
            Usb1Image = 1,
            ReservedImage = 2,

            BleImage = 3,
        }
    }
}
