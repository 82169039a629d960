using System;
using System.Runtime.InteropServices;
using LorbeBex.ExceptionLog;
using LorbeBex.Utilities;

namespace CatManager.EcertData
{
   #region EcertData class
   /// <summary>
   /// With Sequential and Pack = 1, the marshalled layout is the fields in declaration order with
   /// no padding: 24 uint words (96 bytes), then the 96-byte block, 192 bytes in all, matching
   /// Length. Field order must follow the index constants; adding, removing or reordering fields
   /// shifts every later word.
   /// </summary>
   [StructLayout(LayoutKind.Sequential, Pack = 1)]
   public class EcertData
   {
      #region Constants
      /// <summary>
      /// Number of uint32 pieces within section that
      /// can be used for data.
      /// </summary>
      public const int ECERT_CFG_SIZE_U32 = 24;

      /// <summary>
      /// Size in bytes of the additional information block.
      /// </summary>
      private const int AdditionalInformationSize = 96;

      /// <summary>
      /// Indices into union.
      /// </summary>
      public const int DISPATCH_DATE = 0;
      public const int CALSAFE_DATE = 1;
      public const int CALIBRATION_VALIDTO_DATE = 2;
      public const int EXTENDED_CAL_EXPIRY_DATE = 3;
      public const int ECERT_DATE = 4;
      public const int ECERT_VALIDITY_PERIOD = 5;
      public const int ORIGINAL_CALIBRATION_VALIDITY_PERIOD = 6;
      public const int SPARE_1_INDEX = 7;
      public const int SPARE_2_INDEX = 8;
      public const int SPARE_3_INDEX = 9;
      public const int SPARE_4_INDEX = 10;
      public const int SPARE_5_INDEX = 11;
      public const int SPARE_6_INDEX = 12;
      public const int SPARE_7_INDEX = 13;
      public const int SPARE_8_INDEX = 14;
      public const int SPARE_9_INDEX = 15;
      public const int SPARE_10_INDEX = 16;
      public const int SPARE_11_INDEX = 17;
      public const int SPARE_12_INDEX = 18;
      public const int SPARE_13_INDEX = 19;
      public const int SPARE_14_INDEX = 20;
      public const int SPARE_15_INDEX = 21;
      public const int SPARE_16_INDEX = 22;
      /// <summary>
      /// The checksum is the last configuration word, at byte offset 92.
      /// </summary>
      public const int ECERT_CFG_CHECKSUM_INDEX = 23;
      /// <summary>
      /// Index 24 is the first word after the 24 configuration words, where the additional
      /// information block starts at byte 96.
      /// </summary>
      public const int RANDOM_DATA_INDEX = 24;
      #endregion

      #region Fields
      /// <summary>
      /// Date of dispatch.
      /// </summary>
      private uint dispatchDate;

      /// <summary>
      /// Date when calibration was safe.
      /// </summary>
      private uint calSafeDate;

      /// <summary>
      /// Date when calibration is valid to.
      /// </summary>
      private uint calibrationValidToDate;

      /// <summary>
      /// Date when (extended) calibration expires.
      /// </summary>
      private uint extendedCalExpiryDate;

      /// <summary>
      /// Date when ecert was generated.
      /// </summary>
      private uint ecertDate;

      /// <summary>
      /// Validity period (in days) for the ecert.
      /// </summary>
      private uint ecertValidityPeriod;

      /// <summary>
      /// Origin cal validity period (in days).
      /// </summary>
      private uint originalCalibrationValidityPeriod;

      /// <summary>
      /// Spare words.
      /// </summary>
      private uint spare1;
      /// <summary>
      /// The spare words have no properties; they are reached only through the marshalled word
      /// arrays.
      /// </summary>
      private uint spare2;
      private uint spare3;
      private uint spare4;
      private uint spare5;
      private uint spare6;
      private uint spare7;
      private uint spare8;
      private uint spare9;
      private uint spare10;
      private uint spare11;
      private uint spare12;
      private uint spare13;
      private uint spare14;
      private uint spare15;
      private uint spare16;

      /// <summary>
      /// (Recalculated) Checksum.
      /// </summary>
      private uint checksum;

      /// <summary>
      /// Unused but needed for alignment.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = AdditionalInformationSize)]
      private byte [] additionalInformation;
      #endregion

      #region Constructor
      /// <summary>
      /// Constructor
      /// </summary>
      public EcertData()
      {
         // The array is allocated at the SizeConst length so that it matches the 96 bytes the
         // layout reserves.
         additionalInformation = new byte[AdditionalInformationSize];
         Clear();
      }

      /// <summary>
      /// Copy constructor.
      /// </summary>
      public EcertData(EcertData ed)
      {
         additionalInformation = new byte[AdditionalInformationSize];

         this.dispatchDate = ed.DispatchDate;
         this.calSafeDate = ed.CalSafeDate;
         this.calibrationValidToDate = ed.CalibrationValidToDate;
         this.extendedCalExpiryDate = ed.ExtendedCalExpiryDate;
         this.ecertDate = ed.EcertDate;
         this.ecertValidityPeriod = ed.EcertValidityPeriod;
         this.originalCalibrationValidityPeriod = ed.OriginalCalibrationValidityPeriod;
         this.checksum = ed.Checksum;
         // The array reference is shared with ed, so a change to the bytes through either object
         // shows in both.
         this.additionalInformation = ed.AdditionalInformation;
      }
      #endregion
      
      #region Methods
      /// <summary>
      /// Clear all data.
      /// </summary>
      public void Clear()
      {
         dispatchDate = 0;
         calSafeDate = 0;
         calibrationValidToDate = 0;
         extendedCalExpiryDate = 0;
         ecertDate = 0;
         // Both validity periods default to 366 days, so a cleared record is not all zeros. Clear
         // leaves additionalInformation untouched.
         ecertValidityPeriod = 366;
         originalCalibrationValidityPeriod = 366;
         spare1 = 0;
         spare2 = 0;
         spare3 = 0;
         spare4 = 0;
         spare5 = 0;
         spare6 = 0;
         spare7 = 0;
         spare8 = 0;
         spare9 = 0;
         spare10 = 0;
         spare11 = 0;
         spare12 = 0;
         spare13 = 0;
         spare14 = 0;
         spare15 = 0;
         spare16 = 0;
         checksum = 0;
      }

      /// <summary>
      /// Dispatch date
      /// </summary>
      public uint DispatchDate
      {
         get { return this.dispatchDate; }
         set { this.dispatchDate = value; }
      }

      /// <summary>
      /// Cal safe date
      /// </summary>
      public uint CalSafeDate
      {
         get { return this.calSafeDate; }
         set { this.calSafeDate = value; }
      }

      /// <summary>
      /// Valid To date.
      /// </summary>
      public uint CalibrationValidToDate
      {
         get { return this.calibrationValidToDate; }
         set { this.calibrationValidToDate = value; }
      }

      /// <summary>
      /// Extended Cal expirary date.
      /// </summary>
      public uint ExtendedCalExpiryDate
      {
         get { return this.extendedCalExpiryDate; }
         set { this.extendedCalExpiryDate = value; }
      }

      /// <summary>
      /// Ecert date.
      /// </summary>
      public uint EcertDate
      {
         get { return this.ecertDate; }
         set { this.ecertDate = value; }
      }

      /// <summary>
      /// Ecert validity period (in days)
      /// </summary>
      public uint EcertValidityPeriod
      {
         get { return this.ecertValidityPeriod; }
         set { this.ecertValidityPeriod = value; }
      }

      /// <summary>
      /// Original calibration validity period (in days)
      /// (Need to know when a live certificate becomes a dead certificate.)
      /// </summary>
      public uint OriginalCalibrationValidityPeriod
      {
         get { return this.originalCalibrationValidityPeriod; }
         set { this.originalCalibrationValidityPeriod = value; }
      }

      /// <summary>
      /// Checksum
      /// </summary>
      public uint Checksum
      {
         get { return this.checksum; }
         set { this.checksum = value; }
      }

      /// <summary>
      /// Additional information.
      /// </summary>
      public byte [] AdditionalInformation
      {
         get { return this.additionalInformation; }
         set { this.additionalInformation = value; }
      }

      /// <summary>
      /// Get length of object in bytes.
      /// </summary>
      public static int Length
      {
         // 4 * 24 + 96 = 192 bytes, which is 48 uint words.
         get { return (4 * ECERT_CFG_SIZE_U32) + AdditionalInformationSize; }
      }

      /// <summary>
      /// Convert from uint32 array to struct using marshalling.
      /// </summary>
      /// <param name="uintArray"></param>
      /// <param name="ecertData"></param>
      /// <returns></returns>
      public static int ConvertToRecord(uint [] uintArray, ref EcertData ecertData)
      {
         // Returns 0 on success and 55 on any exception. ecertData is replaced by a new object
         // built from the bytes, not filled in place.
         try
         {
            // first convert into byte array
            byte [] tempArray = Utilities.ConvertArrayU32toU8(uintArray);
            // The bytes are forced to 192: extra ones are dropped and missing ones become zero, so
            // a short input yields zeros at the end of the record.
            System.Array.Resize<byte>(ref tempArray, EcertData.Length);

            // allocate native memory of the record size
            int nativeSize = EcertData.Length;
            System.IntPtr ptr = Marshal.AllocHGlobal(nativeSize);

            // copy array data into the native memory
            Marshal.Copy(tempArray, 0, ptr, nativeSize);

            // let the marshaller transform the native data into an EcertData object
            ecertData = (EcertData)Marshal.PtrToStructure(ptr, typeof(EcertData));

            // free allocated native memory
            Marshal.FreeHGlobal(ptr);

            return 0;
         }

         catch (System.Exception ex)
         {
            ExceptionLog.Instance.Write(@"Failure in EcertData.ConvertToRecord", ex);
            return 55;
         }
      }

      /// <summary>
      /// Convert from struct to uint32 array using marshalling.
      /// </summary>
      /// <param name="uintArray"></param>
      /// <param name="ecertData"></param>
      /// <returns></returns>
      public static int ConvertToArray(EcertData ecertData, ref uint[] uintArray)
      {
         try
         {
            // Returns 0 on success and 55 on any exception; uintArray is replaced by a new array
            // built from the 192 marshalled bytes. StructureToPtr is given false because the fresh
            // AllocHGlobal block holds no old structure to release.
            int sizeOf = (int)EcertData.Length;

            // array to hold struct data
            byte[] structData = new byte[sizeOf];

            // allocate memory to hold struct
            System.IntPtr ptr = Marshal.AllocHGlobal(sizeOf);

            // copy struct into native memory
            Marshal.StructureToPtr(ecertData, ptr, false);

            // copy native memory into byte array
            Marshal.Copy(ptr, structData, 0, sizeOf);

            // free memory held by pointer
            Marshal.FreeHGlobal(ptr);

            uintArray = Utilities.ConvertArrayU8toU32(structData);
            return 0;
         }

         catch (System.Exception ex)
         {
            ExceptionLog.Instance.Write(@"Failure in EcertData.ConvertToArray", ex);
            return 55;
         }
      }
      #endregion
   }
   #endregion
}
