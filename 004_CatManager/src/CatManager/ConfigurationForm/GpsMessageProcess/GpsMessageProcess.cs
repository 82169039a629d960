/*
 * Runs one GPS setting step, chosen by the parent form's mGpsMessage, and writes its outcome to
 * the system message log. Run logs the completion text first, then calls the matching GpsMessage
 * routine, which leaves its result in bError and szError; a closing entry and divider follow at a
 * level picked from bError. Whatever happens, the finally block calls the form's
 * mGpsMessageThreadFinished delegate through Invoke, which runs it on the form's UI thread. The
 * stop and stopped events come from the caller; CheckStopEvent answers a stop request by setting
 * the stopped event.
 */
using System;
using System.Threading;
using LorbeBex.LanguageData;
using CatManager.SystemMessageData;

namespace CatManager.ConfigurationForm.GpsMessageProcess
{
	/// <summary>
	/// GPSè¨­å®šã®å‡¦ç†ã‚¯ãƒ©ã‚¹
	/// </summary>
	public class GpsMessageProcess
	{
		/// <summary>
		/// ã‚¹ãƒ¬ãƒƒãƒ‰åœæ­¢ã‚¤ãƒ™ãƒ³ãƒˆ
		/// </summary>
		private ManualResetEvent m_EventStop;
		/// <summary>
		/// ã‚¹ãƒ¬ãƒƒãƒ‰åœæ­¢å®Œäº†ã‚¤ãƒ™ãƒ³ãƒˆ
		/// </summary>
		private ManualResetEvent m_EventStopped;

		/// <summary>
		/// è¦ªãƒ•ã‚©ãƒ¼ãƒ 
		/// </summary>
		private ConfigurationForm m_Form;

		/// <summary>
		/// ã‚³ãƒ³ã‚¹ãƒˆãƒ©ã‚¯ã‚¿
		/// </summary>
		/// <param name="eventStop">ã‚¹ãƒ¬ãƒƒãƒ‰åœæ­¢ã‚¤ãƒ™ãƒ³ãƒˆ</param>
		/// <param name="eventStopped">ã‚¹ãƒ¬ãƒƒãƒ‰åœæ­¢å®Œäº†ã‚¤ãƒ™ãƒ³ãƒˆ</param>
		/// <param name="form">è¦ªãƒ•ã‚©ãƒ¼ãƒ </param>
		public GpsMessageProcess( ManualResetEvent eventStop, ManualResetEvent eventStopped, ConfigurationForm form )
		{
			// The events belong to the caller; this class only polls m_EventStop and sets
			// m_EventStopped.
			m_EventStop		= eventStop;
			m_EventStopped	= eventStopped;
			m_Form			= form;
		}

		/// <summary>
		/// ãƒ¡ã‚¤ãƒ³å‡¦ç†
		/// </summary>
		public void Run( )
		{
			try
			{
				// Both flags start cleared and are passed by ref, so the routines below leave
				// their results here for the closing entries.
				bool		bError		= false;
				string		szError		= string.Empty;
				string		szSuccess	= string.Empty;

				switch(m_Form.mGpsMessage)
				{
				// A reset is two calls, On then Reset, on the same bError and szError, so the
				// closing entries show what Reset leaves in them.
				case CatManager.GpsMessage.GpsMessage.GpsMessageType.GPS_RESET:
					{
						// The completion text is logged before the GPS routines run, so it appears
						// ahead of their result.
						szSuccess = LanguageData.Instance.GetTagFromName( "GPS_RESET.STR_INF_02", "GPSè¨­å®š(åˆæœŸåŒ–) å‡¦ç†ã‚’å®Œäº†ã—ã¾ã—ãŸã€‚" );
						SytemMessageData.Instance.Text( szSuccess, SytemMessageData.Message.Information );

						// GPSåˆæœŸåŒ–é–‹å§‹
						int iRet = CatManager.GpsMessage.GpsMessage.On( ref bError, ref szError );
						// GPSåˆæœŸåŒ–å®Œäº†
						CatManager.GpsMessage.GpsMessage.Reset( ref bError, ref szError );
						break;
					}
				case CatManager.GpsMessage.GpsMessage.GpsMessageType.GPS_SBAS_ON:
					{
						szSuccess = LanguageData.Instance.GetTagFromName( "GPS_SBAS_ON.STR_INF_02", "GPSè¨­å®š(SBAS/QZSS-ON) å‡¦ç†ã‚’å®Œäº†ã—ã¾ã—ãŸã€‚" );
						SytemMessageData.Instance.Text( szSuccess, SytemMessageData.Message.Information );
						int iRet = CatManager.GpsMessage.GpsMessage.SbasOn( ref bError, ref szError );
						break;
					}
				case CatManager.GpsMessage.GpsMessage.GpsMessageType.GPS_SBAS_OFF:
					{
						szSuccess = LanguageData.Instance.GetTagFromName( "GPS_SBAS_OFF.STR_INF_02", "GPSè¨­å®š(SBAS/QZSS-OFF) å‡¦ç†ã‚’å®Œäº†ã—ã¾ã—ãŸã€‚" );
						SytemMessageData.Instance.Text( szSuccess, SytemMessageData.Message.Information );
						CatManager.GpsMessage.GpsMessage.SbasOff( ref bError, ref szError );
						break;
					}
				// An unsupported type logs a warning and calls nothing, so bError stays false and
				// the closing entries are Error.
				default:
					{
						szSuccess = LanguageData.Instance.GetTagFromName( "ERR_ERR_ERR.STR_WRN_01", "ã‚µãƒãƒ¼ãƒˆã—ã¦ã„ãªã„GPSæ‰‹é †ã§ã™ã€‚" );
						SytemMessageData.Instance.Text( szSuccess, SytemMessageData.Message.Warning );
						break;
					}
				}
				// The collected result text and the divider share one level: Information when the
				// unit reported completion (bError true), otherwise Error.
				SytemMessageData.Instance.Text( szError, bError ? SytemMessageData.Message.Information : SytemMessageData.Message.Error );
				SytemMessageData.Instance.Divider( bError ? SytemMessageData.Message.Information : SytemMessageData.Message.Error );
			}
			catch (Exception ee)
			{
				// An exception skips the closing entries, leaving only the completion text in the
				// log; the finally block still notifies the form.
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write( "GpsMessageProcess.Run( )", ee );
			}
			finally
			{
				// Invoke needs a window handle, so the notification is skipped when the form is
				// null or its handle does not exist.
				if( m_Form != null )
				{
					if( m_Form.IsHandleCreated == true )
					{
						// Invoke waits until the form has run the delegate, which gets no
						// arguments.
						m_Form.Invoke( m_Form.mGpsMessageThreadFinished, new object[ ]{ } );
					}
				}
			}
		}

		/// <summary>
		/// ã‚¹ãƒ¬ãƒƒãƒ‰åœæ­¢ç¢ºèªã‚¤ãƒ™ãƒ³ãƒˆçŠ¶æ…‹
		/// </summary>
		/// <returns>true:åœæ­¢ã€ãã‚Œä»¥å¤–ï¼šæœªã‚»ãƒƒãƒˆ</returns>
		private bool CheckStopEvent( )
		{
			bool bRet = false;
			
			// A zero timeout polls the event without blocking; true asks to leave the
			// synchronization context before waiting.
			if( m_EventStop.WaitOne( 0, true ) )
			{
				// Acknowledges the stop request; as a manual-reset event it stays set for every
				// later wait.
				m_EventStopped.Set( );
				bRet = true;
			}

			return bRet;
		}
	}
}
