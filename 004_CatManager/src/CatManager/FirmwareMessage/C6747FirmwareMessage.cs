/*
 * Writes a product's two USB firmware images to flash and keeps the device's version sector in
 * step with them, using the base class's USB command and response buffers. UpdateSoftware flashes
 * the USB1 file, then the USB2 file, reads the version sector, replaces the overall and CAT
 * versions with the supplied ones and rewrites the sector, running each step only if the previous
 * one returned 0. Reading checks a checksum over 13 response words before copying anything. The
 * eight size and CRC fields carry the values read into the later write, so a write should follow a
 * read on the same object.
 */
using System;
using System.Xml.XPath;
using System.Windows.Forms;
using LorbeBex.ExceptionLog;
using LorbeBex.UsbInterface;
using LorbeBex.CatRegistry;

namespace CatManager.FirmwareMessage
{
   /// <summary>
   /// C-6747 firmware update and version sector access.
   /// </summary>
   public class C6747FirmwareMessage : FirmwareMessage
   {
      #region Constants
      /// <summary>
      /// Number of uint32 data elements in command
      /// or response.
      /// </summary>
      private const int ECertElementCount = 14;

      /// <summary>
      /// Flash location of the USB1 firmware image.
      /// </summary>
      private const uint OverallVersionAddress = 0x00010000;

      /// <summary>
      /// Flash location of the USB2 firmware image.
      /// </summary>
      private const uint ApplicationChecksumAddress = 0x00050000;

      /// <summary>
      /// Flash location of the E-Cert block.
      /// </summary>
      private const uint EcertAddress = 0x00080000;

      /// <summary>
      /// Flash location of the version sector.
      /// </summary>
      private const uint VersionSectorAddress = 0x000C8000;

      #endregion

      #region Fields
      /// <summary>
      /// Sizes and CRCs of the USB1, USB2, application and boot images.
      /// ReadAppFirmwareVersionSector sets all eight when the checksum matches, and
      /// WriteAppVersionSector sends all eight back. It recomputes the USB1, USB2 and application
      /// pairs first, so the boot pair is passed through unchanged.
      /// </summary>
      private uint USB1Size;
      private uint USB1CRC;
      private uint USB2Size;
      private uint USB2CRC;
      private uint appSize;
      private uint appCRC;
      private uint bootSize;
      private uint bootCRC;
      #endregion

      /// <summary>
      /// Constructor
      /// </summary>
      public C6747FirmwareMessage():base()
      {
         // All eight stay 0 until a read with a matching checksum, so a write with no read before
         // it would store a zero boot size and CRC.
         USB1Size = 0;
         USB1CRC = 0;
         USB2Size = 0;
         USB2CRC = 0;
         appSize = 0;
         appCRC = 0;
         bootSize = 0;
         bootCRC = 0;
      }

      /// <summary>
      /// Update the Software in the Flash.
      /// </summary>
      /// <param name="pcVersion"></param>
      public int UpdateSoftware(C6747FirmwareVersion pcVersion, string szProductType)
      {
         // Holds the status of the latest step. A value of 0 lets the next step run. Any other
         // value from FlashWriteFile, the read or the write is returned as it is, and an exception
         // turns it into -1.
         int result = 0;

         try
         {
            // These locals hide the fields of the same names, so the sizes and CRCs that
            // FlashWriteFile reports stay in this method. The fields are later filled by
            // WriteAppVersionSector from the same zip files.
            uint USB1Size = 0;
            uint USB1CRC = 0;
            uint USB2Size = 0;
            uint USB2CRC = 0;

            // Get the data folder
            string stringFolder = string.Empty;
            bool b = CatRegistry.Instance.GetDataFolder(ref stringFolder);

            // Folder C:\Data and product X give C:\Data\X_USB1.zip.
            string stringUSB1File = System.IO.Path.Combine(stringFolder, string.Format("{0}_USB1.zip", szProductType));
            string stringUSB2File = System.IO.Path.Combine(stringFolder, string.Format("{0}_USB2.zip", szProductType));

            // USB1 Firmware
            result = FlashWriteFile(stringUSB1File, OverallVersionAddress, ref USB1Size, ref USB1CRC);
            // The USB2 image is flashed only after the USB1 write returned 0, so a failed first
            // write leaves the second flash region untouched.
            if (result == 0)
            {
               // USB2 Firmware
               result = FlashWriteFile(stringUSB2File, ApplicationChecksumAddress, ref USB2Size, ref USB2CRC);
            }

            // Create a new C6747FirmwareVersion object
            C6747FirmwareVersion oCatVersion = new C6747FirmwareVersion();

            // Now read the version sector.
            if (result == 0)
            {
               // Reading first loads the USB1, USB2 and bootloader versions and the boot size and
               // CRC from the device. Because of that, the write below keeps them and replaces
               // only the two versions set next.
               result = ReadAppFirmwareVersionSector(ref oCatVersion);
            }

            // Add the new version information into the version sector.
            if (result == 0)
            {
               oCatVersion.OverallVersion = pcVersion.OverallVersion;
               oCatVersion.CatVersion = pcVersion.CatVersion;
               // The write recomputes the USB sizes and CRCs from the two zip files just flashed,
               // so both sides describe the same files.
               result = WriteAppVersionSector(oCatVersion, szProductType);
            }
         }
         catch (System.Exception ex)
         {
            ExceptionLog.Instance.Write(CustomDictionary.Lookup(ExceptionsDocDictEnum.c066705690b0e2670c4f7756b165be4b1), ex);
            result = -1;
         }

         return result;
      }




      /// <summary>
      /// ReadCATVersionInfo
      /// </summary>
      /// <param name="versionInformation"></param>
      public int ReadAppFirmwareVersionSector(ref C6747FirmwareVersion versionInformation)
      {
         // Returns 0, -4 when the send fails, -5 on a checksum mismatch or -1 on an exception. A
         // mismatch copies nothing, leaving versionInformation and the fields as they were.
         int result = 0;

         try
         {
            // Build the Command message.
            UsbInterface.ResetMessageBuffers();
            UsbInterface.InitCommandMessage();
            UsbInterface.InitResponseMessage();
            uint commandMessageFramingType = 5;
            uint commandMessageCommandId = 17;
            // Words 0 to 4 form the request. Word 3 is 14, which equals ECertElementCount and
            // matches the 13 data words plus one checksum word. Word 4 points at the version
            // sector.
            UsbInterface.SetCommandMessage(0, commandMessageFramingType);
            UsbInterface.SetCommandMessage(1, commandMessageCommandId);
            UsbInterface.SetCommandMessage(2, 409u);
            UsbInterface.SetCommandMessage(3, 14u);
            UsbInterface.SetCommandMessage(4, VersionSectorAddress);

            // Put the command on the bus.
            result = UsbInterface.SendCommand();
            // Any nonzero send status is logged with the address and replaced by -4, and the
            // response buffer is not read.
            if (result != 0)
            {
               Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c33cc9093f66625dffb36b92ec8d14e57), VersionSectorAddress, result);
               return -4;
            }

            // Parse response packet.
            int offset = 3;
            // The response data starts at word 3. ChecksumResponse(3, 13) is computed over it and
            // compared below with the stored checksum in word 16 (offset 3 + 13).
            uint ChecksumContent = ChecksumResponse(offset, (ECertElementCount - 1));

            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c16a453f01cc720608d4e15528913d7c3), VersionSectorAddress);
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c92f6a7737d956e54bd015b5b9cc35b5c), UsbInterface.GetResponseMessage(offset + 0));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.cbd0100bb8872fea9f2037a07971c2c76), UsbInterface.GetResponseMessage(offset + 1), UsbInterface.GetResponseMessage(offset + 2), UsbInterface.GetResponseMessage(offset + 3));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c8d8c9aaf943a43ea677633ca4cad8970), UsbInterface.GetResponseMessage(offset + 4), UsbInterface.GetResponseMessage(offset + 5), UsbInterface.GetResponseMessage(offset + 6));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.cba9b7d599e94e16cc276318f89d04877), UsbInterface.GetResponseMessage(offset + 7), UsbInterface.GetResponseMessage(offset + 8), UsbInterface.GetResponseMessage(offset + 9));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.ca4a85f90cbc300ad0aa2a5d7040ca5ec), UsbInterface.GetResponseMessage(offset + 10), UsbInterface.GetResponseMessage(offset + 11), UsbInterface.GetResponseMessage(offset + 12));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.cba192d63f70b5462750e5dbf4a32c4a4), UsbInterface.GetResponseMessage(offset + 13));
            // The same message format prints the stored checksum and then the computed one, so the
            // two appear one after the other.
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.cba192d63f70b5462750e5dbf4a32c4a4), ChecksumContent);
            if (UsbInterface.GetResponseMessage(offset + 13) != ChecksumContent)
            {
               Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c5188690737ee2ddd91e8145ddea0fb0b));
               result = -5;
            }
            else
            {
               Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c8813571bd04b731b2c4dd6343e3df93a));

               // Response words 3 to 15 map, in order, to: overall version; CAT version; USB1
               // size, CRC and version; USB2 size, CRC and version; app size and CRC; bootloader
               // version; boot size and CRC. WriteAppVersionSector sends the same order in command
               // words 6 to 18.
               versionInformation.OverallVersion = UsbInterface.GetResponseMessage(offset + 0);
               versionInformation.CatVersion = UsbInterface.GetResponseMessage(offset + 1);

               USB1Size = UsbInterface.GetResponseMessage(offset + 2);
               USB1CRC = UsbInterface.GetResponseMessage(offset + 3);

               versionInformation.USB1Version = UsbInterface.GetResponseMessage(offset + 4);

               USB2Size = UsbInterface.GetResponseMessage(offset + 5);
               USB2CRC = UsbInterface.GetResponseMessage(offset + 6);

               versionInformation.USB2Version = UsbInterface.GetResponseMessage(offset + 7);

               appSize = UsbInterface.GetResponseMessage(offset + 8);
               appCRC = UsbInterface.GetResponseMessage(offset + 9);

               versionInformation.BootloaderVersion = UsbInterface.GetResponseMessage(offset + 10);

               bootSize = UsbInterface.GetResponseMessage(offset + 11);
               bootCRC = UsbInterface.GetResponseMessage(offset + 12);
            }
         }
         catch (System.Exception ex)
         {
            ExceptionLog.Instance.Write(CustomDictionary.Lookup(ExceptionsDocDictEnum.c27f01d8d8f2938994192ede2827ea0cb), ex);
            result = -1;
         }

         return result;
      }

      /// <summary>
      /// WriteAppVersionSector
      /// </summary>
      /// <param name="versionInformation"></param>
      private int WriteAppVersionSector(C6747FirmwareVersion versionInformation, string szProductType)
      {
         // Returns -3 if the erase fails, -4 if the send fails and -1 on an exception; otherwise it
         // returns the result of reading the sector back.
         int result = 0;

         try
         {
            // Get the data folder
            string szPath = string.Empty;
            CatRegistry.Instance.GetDataFolder(ref szPath);

            string stringUSB1File = System.IO.Path.Combine(szPath, string.Format("{0}_USB1.zip", szProductType));
            string stringUSB2File = System.IO.Path.Combine(szPath, string.Format("{0}_USB2.zip", szProductType));

            // Sizes and CRCs come from the local zip files, not from the device. The USB2 file is
            // processed only if the USB1 calculation returned 0.
            result = this.CalculateFileCRC(stringUSB1File, ref this.USB1Size, ref this.USB1CRC);
            if (result == 0)
            {
               result = this.CalculateFileCRC(stringUSB2File, ref this.USB2Size, ref this.USB2CRC);
            }

            // The application entry takes the USB2 size and CRC, so command words 14 and 15 repeat
            // words 11 and 12.
            this.appSize = this.USB2Size;
            this.appCRC = this.USB2CRC;

            // FlashSectorErase reports success as 1, unlike the 0 used by the other calls here. On
            // any other value the method returns -3 before a write command is built.
            if (this.FlashSectorErase(VersionSectorAddress) != 1)
            {
               Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.cf74cbb08cbb28148516e155f1912535b), VersionSectorAddress);
               return -3;
            }

            UsbInterface.ResetMessageBuffers();
            UsbInterface.InitCommandMessage();
            UsbInterface.InitResponseMessage();
            // The write request has an extra 0 at word 5, so the 13 data words start at word 6.
            // Word 19 carries ChecksumCommand(6, 13), the counterpart of the reader's
            // ChecksumResponse(3, 13).
            UsbInterface.SetCommandMessage(0, 20u);
            UsbInterface.SetCommandMessage(1, 3u);
            UsbInterface.SetCommandMessage(2, 412u);
            UsbInterface.SetCommandMessage(3, 14u);
            UsbInterface.SetCommandMessage(4, VersionSectorAddress);
            UsbInterface.SetCommandMessage(5, 0u);
            // Overall Version
            UsbInterface.SetCommandMessage(6, versionInformation.OverallVersion);
            // CAT chip software version
            UsbInterface.SetCommandMessage(7, versionInformation.CatVersion);
            // USB1 Software filesize (compressed)
            UsbInterface.SetCommandMessage(8, this.USB1Size);
            // USB1 Software image CRC
            UsbInterface.SetCommandMessage(9, this.USB1CRC);
            // USB1 chip software version
            UsbInterface.SetCommandMessage(10, versionInformation.USB1Version);
            // USB2 Software filesize (compressed)
            UsbInterface.SetCommandMessage(11, this.USB2Size);
            // USB2 Software image CRC
            UsbInterface.SetCommandMessage(12, this.USB2CRC);
            // USB2 chip software version
            UsbInterface.SetCommandMessage(13, versionInformation.USB2Version);
            // Application Software Filesize
            UsbInterface.SetCommandMessage(ECertElementCount, this.appSize);
            // Application Software image CRC
            UsbInterface.SetCommandMessage(15, this.appCRC);
            // Native Boot Firmware version
            UsbInterface.SetCommandMessage(16, versionInformation.BootloaderVersion);
            // Native Boot Firmware Filesize
            UsbInterface.SetCommandMessage(17, this.bootSize);
            // Native Boot Firmware image CRC
            UsbInterface.SetCommandMessage(18, this.bootCRC);

            // Checksum of the version data
            UsbInterface.SetCommandMessage(19, ChecksumCommand(6, (ECertElementCount - 1)));

            // These lines print outgoing words 6 to 19 to the console before sending and leave the
            // buffer unchanged.
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c488c6c05e7704c81a9c924780e09c8fa), VersionSectorAddress);
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c92f6a7737d956e54bd015b5b9cc35b5c), UsbInterface.GetCommandMessage(6));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c3d1f58c2c1bdedbe3dc105ec8c91d90e), UsbInterface.GetCommandMessage(7), UsbInterface.GetCommandMessage(8), UsbInterface.GetCommandMessage(9));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c9a6f0bd30fb2ac2f725f2fe91bce3527), UsbInterface.GetCommandMessage(10), UsbInterface.GetCommandMessage(11), UsbInterface.GetCommandMessage(12));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c2b7a7666ae2c10a9b8aeb1ed62877b78), UsbInterface.GetCommandMessage(13), UsbInterface.GetCommandMessage(ECertElementCount), UsbInterface.GetCommandMessage(15));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c2044dd4a4239b755e72a50ebf8a57489), UsbInterface.GetCommandMessage(16), UsbInterface.GetCommandMessage(17), UsbInterface.GetCommandMessage(18));
            Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.cf29e19f690d435d11b8da7ebca2c2b21), UsbInterface.GetCommandMessage(19));

            // Put the command on the bus.
            result = UsbInterface.SendCommand();
            // Reaching this point means the sector was already erased, so -4 here follows a
            // successful erase with a failed send.
            if (result != 0)
            {
               Console.WriteLine(CustomDictionary.Lookup(CATMessagesDictEnum.c33cc9093f66625dffb36b92ec8d14e57), VersionSectorAddress, result);
               return -4;
            }

            // Reading the sector back checks the checksum the device now holds and refreshes
            // versionInformation and the eight fields from it. The method therefore returns 0 only
            // if the stored data passes that check.
            result = this.ReadAppFirmwareVersionSector(ref versionInformation);
         }
         catch (System.Exception ex)
         {
            ExceptionLog.Instance.Write(CustomDictionary.Lookup(ExceptionsDocDictEnum.c6f1ce9958a19d180156b0b773faeeab6), ex);
            result = -1;
         }

         return result;
      }
   }
}
