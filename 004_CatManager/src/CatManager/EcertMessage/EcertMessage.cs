using System;

namespace CatManager.EcertMessage
{
	/// <summary>
	/// Builds and parses flash record commands in the shared USB message buffers. Each sector call
	/// sets the global CEncryption parameters again before encrypting or decrypting.
	/// </summary>
	public class EcertMessage
	{
		
		#region Local Class Constants
		
		private const int READ_BUF_SIZE		= 8;
		private const int ENCRYPT_KEY_SIZE	= 4;
		
		
		
		
		public enum EcertBlock : int
		{
			Service = 3,
			Ecert = 4
		}
		
		
		#endregion
		
		#region Local Types
		
		
		
		#endregion
		
		
		#region Class Members
		
		
		// Flash identification data read from the device
		private Byte[] readBuf						= null;
		
		
		
		#endregion
		
		
		
		#region Constructor
		
		
		public EcertMessage ()
		{
			// Filled only by ReadCFI, so ReadCFI must run before any sector read or write for the
			// parameters to come from the device.
			readBuf = new Byte[READ_BUF_SIZE];
		}
		
		#endregion
		
		#region Manifest Data Methods
		
		/// <summary>
		/// Returns 0 on success, -4 if the send fails, -1 on an exception, or a code from
		/// SetMessageParameters or ConvertToRecord. The record is converted even when the checksum
		/// fails, so callers must check bChecksumStatus. Exceptions are logged, not rethrown.
		/// </summary>
		public int ReadSector (EcertBlock ecertBlock, ref CatManager.EcertData.EcertData ecertData, ref bool bChecksumStatus)
		{
			int retVal = 0;
			// Cleared first so every early return reports a failed checksum.
			bChecksumStatus = false;
			
			try {
				uint u32Length = 0;
				
				retVal = SetMessageParameters (ecertBlock, ref u32Length);
				
				if (retVal != 0) {
					return retVal;
				}
				
				LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers ();
				
				// Prepare message
				LorbeBex.UsbInterface.UsbInterface.InitCommandMessage ();
				LorbeBex.UsbInterface.UsbInterface.InitResponseMessage ();
				
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (0, 4);
				
				// Now set parameters
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (1, (uint)(u32Length + 3));
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (2, 605);
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (3, (uint)ecertBlock);
				
				
				retVal = LorbeBex.UsbInterface.UsbInterface.SendCommand ();
				
				if (retVal != 0) {
					System.Console.WriteLine (Messages.MessageIds.UnexpectedMessageResponseFormatString, ecertBlock.ToString (), retVal);
					return -4;
				}
				
				// Get Data
				uint[] u32Data = new uint[6 * sizeof(uint)];
				
				// 6 * sizeof(uint) gives 24 words. Response words 3 to 26 hold the encrypted data,
				// and the last of them is the checksum.
				for (uint i = 0; i < u32Data.Length; i++) {
					u32Data [i] = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage (3 + (int)i);
				}
				
				// Decrypt the data
				LorbeBex.Encryption.CEncryption.DoDecryption (ref u32Data, 6 * (sizeof(uint) * 4));
				
				// Retrieve the XOR data
				for (uint i = 0; i < u32Data.Length; i++) {
					// Pads sit in response words 27 to 50 and are removed after decryption. This
					// is the inverse of WriteSector, which XORs before encrypting.
					uint x = LorbeBex.UsbInterface.UsbInterface.GetResponseMessage (27 + (int)i);
					u32Data [i] ^= x;
				}
				
				
				// Check data checksum
				uint u32Checksum = Checksum (u32Data, 0, (uint)(u32Data.Length - 1));
				
				// The first 23 words are summed and compared with word 23. The sum must wrap the
				// same way as in WriteSector.
				if (u32Data [u32Data.Length - 1] != u32Checksum) {
					bChecksumStatus = false;
				} else {
					bChecksumStatus = true;
				}
				
				retVal = CatManager.EcertData.EcertData.ConvertToRecord (u32Data, ref ecertData);
				
				if (retVal != 0) {
					return retVal;
				}
				
				
			} catch (Exception ex) {
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write (Messages.MessageIds.ServiceLineReadException, ex);
				bChecksumStatus = false;
				retVal = -1;
			}
			
			return retVal;
		}
		
		
		/// <summary>
		/// Converts the record, erases the sector, then writes 24 XORed data words plus their 24
		/// pads. Returns 0 on success, -3 if the erase fails, -4 if the send fails, -1 on an
		/// exception, or the conversion's code, in which case the sector is not erased.
		/// </summary>
		public int WriteSector (EcertBlock ecertBlock, CatManager.EcertData.EcertData ecertData)
		{
			
			int retVal = 0;
			
			try {
				
				uint u32Length = 0;
				
				retVal = SetMessageParameters (ecertBlock, ref u32Length);
				
				if (retVal != 0) {
					return retVal;
				}
				
				
				UInt32 flashFirstSectorAddress = 0;
				
				int randSeed;
				switch (ecertBlock) {
				case EcertBlock.Service:
					flashFirstSectorAddress = 0x000D0000;
					randSeed = 23;	// Just add some value to the seed
					break;
				case EcertBlock.Ecert:
					flashFirstSectorAddress = 0x000F0000;
					randSeed = 51;
					break;
				default:
					return 111;
				}
				                
				
				uint[] u32Data = new uint[6 * sizeof(uint)];
				
				// Convert data to 32 bit array
				retVal = CatManager.EcertData.EcertData.ConvertToArray (ecertData, ref u32Data);
				
				if (retVal != 0) {
					return retVal;
				}
				
				// Erase the flash ready for programming.
				if (FlashSectorErase (flashFirstSectorAddress) <= 0) {
					System.Console.WriteLine (Messages.MessageIds.EcertFlashEraseFailedString, flashFirstSectorAddress);
					return -3;
				}
				
				LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers ();
				
				// Prepare message
				LorbeBex.UsbInterface.UsbInterface.InitCommandMessage ();
				LorbeBex.UsbInterface.UsbInterface.InitResponseMessage ();
				
				// 4 header words plus 48 payload words in command words 4 to 51 gives 52.
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (0, (uint)(u32Length + 4));
				
				// Now set parameters
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (1, (uint)3);
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (2, 606);
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (3, (uint)ecertBlock);
				
				
				// The block holds 24 words (checksum in word 23); the additional information
				// beyond them is not written.
				System.Array.Resize (ref u32Data, CatManager.EcertData.EcertData.ECERT_CFG_SIZE_U32);
				
				// Calculate checksums
				// Data checksum
				uint u32Checksum = 0;
				for (int i=0; i < ( u32Data.Length - 1); i++) {
					u32Checksum += u32Data[i];
				}
				
				// The last word holds the wrapping sum of the other 23, which ReadSector checks
				// with Checksum.
				u32Data[u32Data.Length - 1] = u32Checksum;
				
				// Now XOR encrypt it and store the XOR data after the data
				
				Random rnd = new Random (System.DateTime.Now.Second + randSeed);
				
				for (uint i=0; i<u32Data.Length; i++) {
					UInt32 randomData;
					randomData = u32Data[i];
					UInt32 xorData = (UInt32)(rnd.Next () << 16) + (UInt32)rnd.Next ();
					randomData ^= xorData;
					
					// Pads go to command words 28 to 51 as they are. Only the XORed data in words
					// 4 to 27 is encrypted below.
					LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (4 + (int)i, randomData);
					LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (4 + (int)i + 24, xorData);
				}
				
				
				// Confirm what we have entered
				uint[] u32xorData = new uint[24];
				
				// Reads the XORed words back so the encryption runs on exactly what is in the
				// buffer.
				for (uint i=0; i<u32xorData.Length; i++) {
					u32xorData [i] = LorbeBex.UsbInterface.UsbInterface.GetCommandMessage (4 + (int)i);
				}
				
				// Encrypt the data
				UInt16 u16Length = sizeof(uint) * 6 * 4;
				// 6 * 4 * 4 = 96 bytes, the 24 data words.
				LorbeBex.Encryption.CEncryption.DoEncryption (ref u32xorData, u16Length);
				
				// Put in command buffer
				for (uint i=0; i<u32xorData.Length; i++) {
					LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (4 + (int)i, u32xorData [i]);
				}
				
				// Now send to defibrillator
				retVal = LorbeBex.UsbInterface.UsbInterface.SendCommand ();
				
				if (retVal != 0) {
					System.Console.WriteLine (Messages.MessageIds.UnexpectedMessageResponseFormatString, flashFirstSectorAddress, retVal);
					return -4;
				}
				
				System.Console.WriteLine (Messages.MessageIds.EcertWriteSuccessFormatString, flashFirstSectorAddress);
				
				
			} catch (Exception ex) {
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write (Messages.MessageIds.ArchivedRepairsEcertWriteException, ex);
				retVal = -1;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Response words 3 to 6 each carry two bytes in their low 16 bits, low byte first. For
		/// example, 0x1234 gives 0x34 then 0x12. Returns -1 if the send fails.
		/// </summary>
		public int ReadCFI ()
		{
			int retVal = 0;
			try {
				LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers ();
				
				// Prepare message
				LorbeBex.UsbInterface.UsbInterface.InitCommandMessage ();
				LorbeBex.UsbInterface.UsbInterface.InitResponseMessage ();
				
				// Now set parameters
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (0, 3);
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (1, 7);
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (2, 408);
				
				// Send the message
				retVal = LorbeBex.UsbInterface.UsbInterface.SendCommand ();
				
				if (retVal != 0) {
					System.Console.WriteLine (Messages.MessageIds.EcertReadCFIUnexpectedResponse);
					return -1;
				}
				
				uint[] u32Data = new uint[4];
				
				// Retrieve the Data
				u32Data [0] = (uint)LorbeBex.UsbInterface.UsbInterface.GetResponseMessage (3);
				u32Data [1] = (uint)LorbeBex.UsbInterface.UsbInterface.GetResponseMessage (4);
				u32Data [2] = (uint)LorbeBex.UsbInterface.UsbInterface.GetResponseMessage (5);
				u32Data [3] = (uint)LorbeBex.UsbInterface.UsbInterface.GetResponseMessage (6);
				
				readBuf [0] = (Byte)(u32Data [0] & 0xFF);
				readBuf [1] = (Byte)((u32Data [0] & 0xFF00) >> 8);
				readBuf [2] = (Byte)(u32Data [1] & 0xFF);
				readBuf [3] = (Byte)((u32Data [1] & 0xFF00) >> 8);
				readBuf [4] = (Byte)(u32Data [2] & 0xFF);
				readBuf [5] = (Byte)((u32Data [2] & 0xFF00) >> 8);
				readBuf [6] = (Byte)(u32Data [3] & 0xFF);
				readBuf [7] = (Byte)((u32Data [3] & 0xFF00) >> 8);
				
				
			} catch (Exception ex) {
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write (Messages.MessageIds.ArchivedRepairsProgramDefibECertUpdateException, ex);
			}
			return retVal;
		}
		
		/// <summary>
		/// Derives the CEncryption seed and key from readBuf bytes, with its own byte order for
		/// each block. For an unknown block it returns 111 and leaves the encryption parameters
		/// unchanged. u32DataSize is 48 for both blocks: 24 data words and 24 pad words.
		/// </summary>
		public int SetMessageParameters (EcertBlock ecertBlock, ref uint u32DataSize)
		{
			int retVal = 0;
			uint u32Seed = 0;
			uint[] u32EncryptKey = new uint[ENCRYPT_KEY_SIZE];
			
			UInt32 temp = 0;
			
			switch (ecertBlock) {
			case EcertBlock.Service:
				// Placeholder key material
				u32Seed = 0x00000000;
				u32EncryptKey [0] = 0x00;
				u32EncryptKey [1] = 0x00;
				u32EncryptKey [2] = 0x00;
				u32EncryptKey [3] = 0x00;
				temp = ((UInt32)readBuf [0] << 24) & 0xFF000000;
				temp += ((UInt32)readBuf [3] << 16) & 0xFF0000;
				temp += ((UInt32)readBuf [1] << 8) & 0xFF00;
				temp += (UInt32)(readBuf [2] & 0xFF);
				
				u32Seed ^= temp;
				
				u32EncryptKey [0] ^= (UInt32)(readBuf [7] & 0xFF);
				u32EncryptKey [1] ^= (UInt32)(readBuf [5] & 0xFF);
				u32EncryptKey [2] ^= (UInt32)(readBuf [6] & 0xFF);
				u32EncryptKey [3] ^= (UInt32)(readBuf [4] & 0xFF);
				
				u32DataSize = 48;
				break;
			case EcertBlock.Ecert:
			
				// Placeholder key material
				u32Seed = 0x00000000;
				u32EncryptKey [0] = 0x00;
				u32EncryptKey [1] = 0x00;
				u32EncryptKey [2] = 0x00;
				u32EncryptKey [3] = 0x00;
				
				temp = ((UInt32)readBuf [0] << 24) & 0xFF000000;
				temp += ((UInt32)readBuf [7] << 16) & 0xFF0000;
				temp += ((UInt32)readBuf [2] << 8) & 0xFF00;
				temp += (UInt32)(readBuf [1] & 0xFF);
				
				u32Seed ^= temp;
				
				u32EncryptKey [0] ^= (UInt32)(readBuf [5] & 0xFF);
				u32EncryptKey [1] ^= (UInt32)(readBuf [6] & 0xFF);
				u32EncryptKey [2] ^= (UInt32)(readBuf [3] & 0xFF);
				u32EncryptKey [3] ^= (UInt32)(readBuf [4] & 0xFF);
				
				u32DataSize = 48;
				break;
			default:
				retVal = 111;
				break;
			}
			
			if (retVal == 0) {
				LorbeBex.Encryption.CEncryption.SetParameters (u32Seed, u32EncryptKey);
			}
			
			return retVal;
		}
		
		
		/// <summary>
		/// Starts a sector erase with 404. A reply of 1 starts polling 405 every 100 ms for as long
		/// as the reply is 0. The do-while sends at most 66 polls, about 6.6 s. Returns the last
		/// reply, and WriteSector treats 0 or a negative link error as failure.
		/// </summary>
		public int FlashSectorErase (UInt32 u32Address)
		{
			int retVal = 0;
			try {
				int eraseRetryCount = 65;
				int eraseTimeoutMs = 100;
				
				System.Console.WriteLine (Messages.MessageIds.EcertFlashSectorEraseFormatString, u32Address);
				
				LorbeBex.UsbInterface.UsbInterface.ResetMessageBuffers ();
				
				// Prepare message
				LorbeBex.UsbInterface.UsbInterface.InitCommandMessage ();
				LorbeBex.UsbInterface.UsbInterface.InitResponseMessage ();
				
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (0, 4);
				
				// Now set parameters
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (1, 3);
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (2, 404);
				LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (3, u32Address);
				
				// Send the message
				retVal = LorbeBex.UsbInterface.UsbInterface.SendCommand ();
				
				if (retVal == 1) {
					LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (0, 3);
					
					// Now set parameters
					LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (1, 3);
					LorbeBex.UsbInterface.UsbInterface.SetCommandMessage (2, 405);
					
					
					do {
						
						//delay a bit
						System.Threading.Thread.Sleep (eraseTimeoutMs);
						
						// Send the message
						retVal = LorbeBex.UsbInterface.UsbInterface.SendCommand ();
					} while ((eraseRetryCount-- > 0) && (retVal == 0));
				}
				
				
				System.Console.WriteLine (Messages.MessageIds.EcertFlashSectorEraseCountFormatString, retVal, eraseRetryCount);
				
				
			} catch (Exception ex) {
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write (Messages.MessageIds.ArchivedRepairsFlashSectorEraseException, ex);
			}
			
			return retVal;
			
		}
		
		/// <summary>
		/// Wrapping sum of u32No32BitWords words from u32StartIndex. ReadSector passes Length - 1
		/// so the stored checksum word is left out.
		/// </summary>
		public UInt32 Checksum (uint[] u32Data, uint u32StartIndex, uint u32No32BitWords)
		{
			UInt32 u32Checksum = 0;
			
			for (uint counter = 0; counter < u32No32BitWords; counter++) {
				u32Checksum += (UInt32)u32Data[u32StartIndex + counter];
			}
			
			return u32Checksum;
		}	
		#endregion
	}
}
