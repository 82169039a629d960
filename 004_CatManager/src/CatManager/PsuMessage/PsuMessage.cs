/*
 * Reads power-supply measurements from a device over the USB interface and checks one of them
 * against a fixed voltage window. Test calls Send, which fills the command buffer, sends it, and
 * converts raw response words into volts through its ref parameters. Send's return code goes back
 * through nRetCode, and any nonzero code makes Test return false before any range check.
 */
using System;
using LorbeBex.UsbInterface;

namespace CatManager.PsuMessage
{
	public class PsuMessage
	{
		public enum PowerSupplyTest
		{
			BatteryLevelTest,    // 0
			ThreeVoltTest,       // 1
			FourVoltTest         // 2
		}

		public PsuMessage()
		{
		}

		/// <summary>
		/// Returns true only when Send succeeds and the chosen reading lies in its window; the
		/// bounds are inclusive, so 3.1 V and 3.45 V both pass ThreeVoltTest.
		/// </summary>
		public Boolean Test(PowerSupplyTest test, ref int nRetCode)
		{
			double d3V3 = 0.0;
			double d2V0 = 0.0;
			double d3V0Rtc = 0.0;
			double d5VUsb = 0.0;
			double dBattSwMon = 0.0;
			double d4VSupply = 0.0;
			double dAdcPkdt = 0.0;
			uint uiPWM = 0;

			int rc = Send(ref d3V3, ref d2V0, ref d3V0Rtc, ref d5VUsb, ref dBattSwMon, ref d4VSupply, ref dAdcPkdt, ref uiPWM); 
			nRetCode = rc;
			if (rc != 0)
			{
				return false;
			}

			switch ( test )
			{
				case PowerSupplyTest.BatteryLevelTest:
					return (dBattSwMon >= 2.0);

				case PowerSupplyTest.ThreeVoltTest:
					return ( ( d3V3 <= 3.45 ) && ( d3V3 >= 3.1 ) );
					
				case PowerSupplyTest.FourVoltTest:
					return ( ( d4VSupply <= 4.150 ) && ( d4VSupply >= 3.60 ) );
					
				default:
					// An enum value outside the three handled members reaches here and throws
					// instead of returning a result.
					throw new LorbeBex.Exceptions.EnumValueNotSupportedException( test, null, null, App.ExceptionHolder.Value );
			}
		}

		public int Send(ref double d3V3, ref double d2V0, ref double d3V0Rtc, ref double d5VUsb, ref double dBattSwMon, ref double d4VSupply, ref double dAdcPkdt, ref uint uiPWM)
		{
			int rc=0;
			
			try
			{
				UsbInterface.ResetMessageBuffers();
				// Build command message
				UsbInterface.InitCommandMessage();
				UsbInterface.InitResponseMessage();
				UsbInterface.SetCommandMessage(0, 3);
				UsbInterface.SetCommandMessage(1, 12);
				UsbInterface.SetCommandMessage(2, 701);
				 
				rc = UsbInterface.SendCommand();
				if (rc!= 0) { return rc; }

				UInt32 uiOpCode = UsbInterface.GetResponseMessage(0);

				UInt32 uiReserved;
				UInt32 uiBattSwMon;
				UInt32 ui3V3Vsupplyadc;
				UInt32 ui2V0VsupplyAdc;
				UInt32 ui3V0RtcAdc;
				UInt32 ui5VUsbAdc;
				UInt32 ui4VsupplyAdc;
				UInt32 uiAdcPkdt;
				UInt32 uiPWMStatus;

				// Measurements come from response words 4 to 11, and word 8 holds the battery
				// monitor count, so the word order does not follow the parameter order.
				uiReserved = UsbInterface.GetResponseMessage(3);
				ui3V3Vsupplyadc = UsbInterface.GetResponseMessage(4);
				ui2V0VsupplyAdc = UsbInterface.GetResponseMessage(5);
				ui3V0RtcAdc = UsbInterface.GetResponseMessage(6);
				ui5VUsbAdc = UsbInterface.GetResponseMessage(7);
				uiBattSwMon = UsbInterface.GetResponseMessage(8);
				ui4VsupplyAdc = UsbInterface.GetResponseMessage(9);
				uiAdcPkdt = UsbInterface.GetResponseMessage(10);
				uiPWMStatus = UsbInterface.GetResponseMessage(11);
				 
				// Each count is scaled by a fixed factor: 1/256 here, 3/1024 or 6/1024 below. For
				// example, a count of 832 gives 832/256 = 3.25 V, inside ThreeVoltTest's window.
				d3V3 = (double)Convert.ToDouble(ui3V3Vsupplyadc) * 0.00390625;
				d2V0 = (double)Convert.ToDouble(ui2V0VsupplyAdc) * 0.0029296875;
				d3V0Rtc = (double)Convert.ToDouble(ui3V0RtcAdc) * 0.0029296875;
				d5VUsb = (double)Convert.ToDouble(ui5VUsbAdc) * 0.005859375;
				dBattSwMon = (double)Convert.ToDouble(uiBattSwMon) * 0.00390625;
				d4VSupply = (double)Convert.ToDouble(ui4VsupplyAdc) * 0.005859375;
				dAdcPkdt = (double)Convert.ToDouble(uiAdcPkdt) * 0.0029296875;
				uiPWM = uiPWMStatus;				
			}
			catch (Exception ex)
			{
				// Exceptions are logged and not rethrown, so the method returns whatever rc holds
				// at that point.
				LorbeBex.ExceptionLog.ExceptionLog.Instance.Write( "PSU_message/Send exception error.", ex );
			}

			return rc;

		}
	}
}
