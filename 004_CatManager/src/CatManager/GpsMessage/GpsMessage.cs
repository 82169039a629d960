/*
 * Sends GPS commands to the device through the static LorbeBex UsbInterface message buffers and
 * turns the replies into values, flags and localized text. Each exchange follows the same order:
 * reset the buffers, init the command and response messages, fill command slots 0 to 3, call
 * SendCommand, then read response slots. The write-style commands (Reset, On, Off, SbasOn,
 * SbasOff, WriteSbas) call ReadComplete and then ReadResult when the send succeeds. Because every
 * method rebuilds the same shared buffers, one exchange has to finish before another starts.
 * SbasConfiguration and GetSbasConfiguration combine SBAS and DGPS values with the detected Module
 * into one immutable result.
 */
using System;
using System.Linq;
using System.Text;
using LorbeBex.ExceptionLog;
using LorbeBex.Utilities;
using System.Text.RegularExpressions;

namespace CatManager.GpsMessage
{
   /// <summary>
   /// Read-only snapshot of one module's SBAS state; all three values are fixed in the constructor,
   /// and whether SBAS can be disabled is derived from the module rather than passed in.
   /// </summary>
   public struct SbasConfiguration
   {
      #region Attributes

      private readonly Module _module;
      private readonly bool _isSbasDisableable;
      private readonly bool _isSbasEnabled;

      #endregion Attributes

      #region Constructor

      public SbasConfiguration( Module module, bool isSbasEnabled )
      {
         _module = module;
         // Only Module.CamM8 gives false here; every other value, including Module.None, is
         // treated as disableable.
         _isSbasDisableable = module != Module.CamM8;
         _isSbasEnabled = isSbasEnabled;
      }

      #endregion Constructor

      #region Properties

      public Module Module { get { return _module; } }

      public bool IsSbasDisableable { get { return _isSbasDisableable; } }

      public bool IsSbasEnabled { get { return _isSbasEnabled; } }

      #endregion Properties
   }

   public static class GpsMessage
   {
      #region Members

      public enum GpsMessageType
      {
         GPS_RESET = 0,
         GPS_SBAS_ON,
         GPS_SBAS_OFF
      }

      /// <summary>
      /// Names the four slot positions, 0 to 3, that the methods below pass to SetCommandMessage
      /// and GetResponseMessage.
      /// </summary>
      private enum MessageIndex : uint
      {
         Category = 0,
         Operation = 1,
         Command = 2,
         Argument = 3
      }

      private const string SerialNumberModelAttributeName = "ModelNumber";

      /// <summary>
      /// Matches "Eco;" followed by optional zeros and captures the digits after them; for
      /// "Eco;003" modelType is "3". The digit group needs at least one digit, so for "Eco;000" the
      /// zeros backtrack and modelType is "0".
      /// </summary>
      private static readonly Regex ModelNumberRegex = new Regex( @"Eco;0*(?<modelType>(\d)+)" );
      #endregion

      [Obsolete( "More direct way of finding this out is available using ProduuctType.  This needs removing once that is confirmed as working." )]
      public static bool HasGpsModule( string catSerialNumber )
      {
         // Match finds the first occurrence anywhere in the string, so text before "Eco;" is
         // ignored. A null serial number throws from Regex.Match, and a digit run too large for
         // uint makes uint.Parse throw OverflowException; neither is caught here.
         var match = ModelNumberRegex.Match( catSerialNumber );
         return match.Success
            ? uint.Parse( match.Groups["modelType"].Value ) == 0x03
            : false;
      }

      /// <summary>
      /// Returns the SendCommand status and hands back the module code from response slot 3. The
      /// module is read whether or not the status is zero, so callers should check the return value
      /// before trusting it.
      /// </summary>
      public static int TryDetect( out Module module )
      {
         int U8Ret = 0;

         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage( 0, 0x0003 );
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage( 1, 0x0004 );
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage( 2, 1201 ); // DET
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            // The slot 0 value is read and then discarded.
            LorbeBex.UsbInterface.UsbInterface.GetResponseMessage( 0 ); 
            // The cast accepts any uint, so a reply that matches no declared Module member still
            // comes back as a Module value.
            module = (Module) LorbeBex.UsbInterface.UsbInterface.GetResponseMessage( 3 );
         }
         catch ( Exception ee )
         {
            ExceptionLog.Instance.Write( "Failed GPS Det", ee );
            // The out parameter has to be assigned on every path. If the exception is thrown
            // before SendCommand returns, the method returns 0 together with Module.None.
            module = Module.None;
         }

         return U8Ret;
      }

      public static SbasConfiguration GetSbasConfiguration( uint sbasValue, uint dgpsValue, Module module )
      {
         // SBAS counts as enabled only when sbasValue is 1 and dgpsValue is 1 or 2. For example,
         // (1, 2) gives true, while (1, 0) and (2, 1) give false.
         var sbasEnabled = sbasValue == 1 && new[] { 1, 2 }.Any( value => value == dgpsValue );

         return new SbasConfiguration( module, sbasEnabled );
      }

      /// <summary>
      /// Detects the module over USB first and throws InvalidOperationException when TryDetect
      /// returns a non-zero status. A zero status with Module.None, from an exception caught inside
      /// TryDetect, still goes through.
      /// </summary>
      public static SbasConfiguration GetSbasConfiguration( uint sbasValue, uint dgpsValue )
      {
         Module module;
         if ( TryDetect( out module ) != 0 )
            throw new InvalidOperationException( "Unable to detect module." );

         return GetSbasConfiguration( sbasValue, dgpsValue, module );
      }

      //** DESCRIPTION:
      //**   This function sends a SV reset command to the GPS.
      //**
      //** ARGUMENTS:
      //**   szResult - string returned 
      public static Int32 Reset(ref bool bStatus, ref string szResult)
      {
         Int32 U8Ret = 0;
         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            // Reset fills slots 0 and 1 with the same pair as Rtc and NmeaOn; unlike those two, it
            // then polls for completion and reads a result.
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1213);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();


            // The follow-up only runs when the send succeeded; if it failed, bStatus and szResult
            // keep whatever the caller passed in.
            if (U8Ret == 0)
            {
               int iStatus = ReadComplete();
               // ReadComplete returns the last completion value it read, so bStatus is true only
               // for exactly 1; a timeout, a failed poll or any other value gives false.
               if (iStatus == 1) bStatus = true; else bStatus = false;
               
               // The result code is ignored, and the method returns the status of the original
               // send, not the status of the polling or result reads.
               Int32 iRes = ReadResult(ref szResult);
            }
         }
         catch (Exception Ex)
         {
            // The exception is logged and swallowed, and the status is returned as far as it was
            // set: 0 if SendCommand never returned.
            ExceptionLog.Instance.Write("Failed GPS Reset", Ex);
         }

         return U8Ret;
      }

      //** DESCRIPTION:
      //**   This function sends an On command to the GPS.
      //**
      //** Arguments:
      //**   szResult - string returned  
      public static Int32 On(ref bool bStatus, ref string szResult)
      {
         Int32 U8Ret = 0;
         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0004);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0003);
            // On and Off send the same command and differ only in the argument in slot 3: 0 here,
            // 2 in Off.
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1200);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, 0);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            if (U8Ret == 0)
            {
               int iStatus = ReadComplete();
               if (iStatus == 1) bStatus = true; else bStatus = false;

               Int32 iRes = ReadResult(ref szResult);
            }

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Failed GPS On.", Ex);
         }
         return U8Ret;
      }

      //** DESCRIPTION:
      //**   This function sends an Off command to the GPS.
      public static Int32 Off(ref bool bStatus, ref string szResult)
      {
         Int32 U8Ret = 0;
         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0004);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1200);
            // Identical to On except for argument 2 in slot 3; bStatus and szResult are filled the
            // same way.
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, 2);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            if (U8Ret == 0)
            {
               int iStatus = ReadComplete();
               if (iStatus == 1) bStatus = true; else bStatus = false;

               Int32 iRes = ReadResult(ref szResult);
            }

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Failed GPS Off.", Ex);
         }
         return U8Ret;
      }

      public static Int32 SbasOn(ref bool bStatus, ref string szResult)
      {
         Int32 U8Ret = 0;
         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0004);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0003);
            // SbasOn and SbasOff use the same command as WriteSbas with a fixed argument. SbasOn
            // is equivalent to WriteSbas(2, ...) and SbasOff to WriteSbas(0, ...).
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1205);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, 2);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            if (U8Ret == 0)
            {
               int iStatus = ReadComplete();
               if (iStatus == 1) bStatus = true; else bStatus = false;

               Int32 iRes = ReadResult(ref szResult);
            }

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Failed Sbas On.", Ex);
         }
         return U8Ret;
      }


      public static Int32 SbasOff(ref bool bStatus, ref string szResult)
      {
         Int32 U8Ret = 0;
         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0004);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1205);
            // Argument 0 here; SbasOn sends 2 with the same command.
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, 0);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            if (U8Ret == 0)
            {
               int iStatus = ReadComplete();
               if (iStatus == 1) bStatus = true; else bStatus = false;

               Int32 iRes = ReadResult(ref szResult);
            }

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Failed Sbas off.", Ex);
         }
         return U8Ret;
      }

      /// <summary>
      /// Returns the send status and writes response slot 3 into u32Response. If an exception is
      /// thrown, u32Response keeps the caller's value.
      /// </summary>
      public static Int32 ReadSbas(ref UInt32 u32Response)
      {
         Int32 U8Ret = 0;
         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0004);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1203);
            // The slot 3 value is copied out even when SendCommand reports a non-zero status.
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            UInt32 u32Status = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(0);
            u32Response = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(3);

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Failed Read Sbas.", Ex);
         }
         return U8Ret;

      }

      /// <summary>
      /// Same exchange pattern as ReadSbas with a different command number, plus a console trace.
      /// </summary>
      public static Int32 ReadDgps(ref UInt32 u32Response)
      {
         Int32 U8Ret = 0;

         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0004);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1204);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            UInt32 u32Status = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(0);
            u32Response = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(3);
            // Prints the slot 0 value, the slot 3 value and the send status for each call.
            Console.WriteLine("Command {0}, Response {1}, Result {2}", u32Status, u32Response, U8Ret);

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Failed Read DGPS.", Ex);
         }
         return U8Ret;

      }

      /****************************************************************************
** DESCRIPTION:
**   This function sends the SBAS value to the GPS
**
** ARGUMENTS:
**    nSbas - The value of SBAS
**    szResult - string returned 
****************************************************************************/
      public static Int32 WriteSbas(Int32 nSbas, ref bool bStatus, ref string szResult)
      {
         Int32 U8Ret = 0;
         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0004);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1205);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(3, (uint)nSbas);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            if (U8Ret == 0)
            {
               int iStatus = ReadComplete();
               if (iStatus == 1) bStatus = true; else bStatus = false;

               Int32 iRes = ReadResult(ref szResult);
            }

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Called from : WriteSbas(Int32 nSbas, ref bool bStatus, ref string szResult).", Ex);
         }

         return U8Ret;
      }

      //** DESCRIPTION:
      //**   This function sends a RTC command to the GPS.
      public static Int32 Rtc()
      {
         // Sends a command with no argument; the slot 0 reply is read and then dropped, so only
         // the send status reaches the caller.
         Int32 U8Ret = 0;

         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1208);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            UInt32 u32Status = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(0);


         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Failed CGpsMessage::Rtc.", Ex);
         }
         return U8Ret;

      }

      //** DESCRIPTION:
      //**   This function sends an NMEA On command to the GPS.
      public static Int32 NmeaOn()
      {
         // Fire-and-forget: no response slot is read, and the return value is only the SendCommand
         // status.
         Int32 U8Ret = 0;

         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1207);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Failed NMEA On.", Ex);
         }
         return U8Ret;

      }

      //** DESCRIPTION:
      //**   This function reads the firmware version of the GPS.
      //**
      //** Arguments:
      //**   szFirmware - string returned  
      public static Int32 Firmware(ref string szFirmware)
      {
         Int32 U8Ret = 0;
         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            // The firmware string is returned as 32 uint words, which are read from response slots
            // 3 to 34.
            UInt32 u32FirmwareSize = 32;
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0003);
            // Slot 1 carries 3 + 32 = 35 here, where the shorter reads above send 0x0004.
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 3 + u32FirmwareSize);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1202);
            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            UInt32 u32Status = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(0);
            UInt32[] u32Firmware = new UInt32[u32FirmwareSize];
            for (int i = 0; i < u32FirmwareSize; i++)
            {
               u32Firmware[i] = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(3 + i);
            }

            // The words are turned into bytes, decoded as ASCII, and then leading and trailing NUL
            // characters are trimmed. NUL characters inside the text are left in place, and bytes
            // above 127 decode as '?'.
            byte[] acFirmware = LorbeBex.Utilities.Utilities.ConvertArrayU32toU8(u32Firmware);
            // szFirmware is only assigned when the whole read succeeds; after an exception it
            // keeps the caller's value.
            szFirmware = System.Text.Encoding.ASCII.GetString(acFirmware).Trim(new Char[] { '\0' });

         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Called from : Firmware(ref string szFirmware).", Ex);
         }

         return U8Ret;
      }


      //** DESCRIPTION:
      //**   This function polls the GPS until the last command has completed.
      public static Int32 ReadComplete()
      {
         Int32 GpsReadComplete = 0;
         Int32 U8Ret = 0;
         try
         {
            // Allows up to 100 polls 100 ms apart, so about 10 seconds plus the time each send
            // takes before giving up.
            int iSleep = 100;
            int iRetries = 100;

            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0004);
            // The poll command is built once, and each loop pass resends the same buffers.
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1220);

            do
            {
               // The sleep comes before each send, so even a command that has already finished
               // costs at least 100 ms.
               System.Threading.Thread.Sleep(iSleep);
               U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

               if (U8Ret == 0)
               {
                  // Slot 3 is only read after a successful send; on a failed send the previous
                  // completion value is kept and the loop then exits.
                  UInt32 u32Response = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(3); //read details
                  GpsReadComplete = (Int32)u32Response;
               }
               // The loop stops on a completion value of 1, on a failed send, on any other
               // non-zero value (which is returned as is), or after the 100th attempt, when the
               // pre-decrement reaches 0.
               if (GpsReadComplete == 1) break;

            } while ((--iRetries > 0) && (U8Ret == 0 && GpsReadComplete == 0));


         }
         catch (Exception Ex)
         {
            ExceptionLog.Instance.Write("Called from : ReadComplete", Ex);
         }

         // Returns the completion value, not the send status; a failed first send therefore gives
         // 0, the same as a timeout.
         return GpsReadComplete;
      }


      /****************************************************************************
**      This function reads the result of the last command from the GPS.
**
** Arguments:
**   szResult - string returned
****************************************************************************/
      public static Int32 ReadResult(ref string szResult)
      {
         // Asks the device for the status of the last command and maps the code in slot 3 to a
         // language tag, passing the tag name and an English text.
         Int32 U8Ret = 0;

         try
         {
            LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers();
            LorbeBex.UsbInterface.UsbInterface.InitCommandMessage();
            LorbeBex.UsbInterface.UsbInterface.InitResponseMessage();
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(0, 0x0003);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(1, 0x0004);
            LorbeBex.UsbInterface.UsbInterface.SetCommandMessage(2, 1209);

            U8Ret = LorbeBex.UsbInterface.UsbInterface.SendCommand();

            // On a failed send szResult is left as passed in, and the non-zero send status is
            // returned.
            if (U8Ret == 0)
            {
               UInt32 u32Status = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage(3); //read details
               // Only the listed codes set szResult. Any other code, such as 404 or 408, leaves
               // the caller's string unchanged while the method still returns 0.
               switch (u32Status)
               {
                  case 0:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsSuccess", "GPS Success");
                     break;

                  case 400:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsNoResponse", "GPS No Response");
                     break;

                  case 401:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsNack", "GPS NACK");
                     break;

                  case 402:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsErrorChecksum", "GPS Checksum Error");
                     break;

                  case 403:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsErrorTimeout", "GPS Timeout Error");
                     break;

                  case 405:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsErrorWrite", "GPS Write Error");
                     break;

                  case 406:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsErrorRead", "GPS Number Read");
                     break;

                  case 407:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsWarningNormalizeJD", "GPS Warning Normalise JD");
                     break;

                  case 409:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsWarningInvalidUnit", "GPS Invalid Unit");
                     break;

                  case 410:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsWarningCorrectedGps", "GPS Correction Warning");
                     break;

                  case 411:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsWarningJustCurrAss", "GPS Warning corrected for current");
                     break;

                  case 412:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsWarningIgnoreJD", "GPS Warning ignoring JD");
                     break;

                  case 413:
                     szResult = LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName("GpsWarning", "GPS Warning");
                     break;


               }

            }

         }

         catch (Exception Ex)
         {
            // Lookup or USB exceptions are logged and swallowed; szResult may already have been
            // set if the failure came after the switch.
            ExceptionLog.Instance.Write("Called from : ReadResult(ref string szResult).", Ex);
         }

         return U8Ret;

      }
   }
}
