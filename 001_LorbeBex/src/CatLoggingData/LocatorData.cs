/*
 * Holds the locator readings of one logged record in the PC store. CatLoggingData writes and reads
 * each field in a fixed column order, so a field added here needs a place in both its ToLine and
 * FromLine.
 */
using LorbeBex.CommonData;

namespace LorbeBex.CatLoggingData
{
    /// <summary>
    /// The locator part of one logged reading, as kept in the PC log store.
    /// </summary>
    public class LocatorData
    {
        public Schema Version;
        public Date DateRTC;
        public Time TimeRTC;
        public bool RTCUpdated;
        public ushort Depth;
        public float SignalStrength;
        public float PowerSignal;
        public float RadioSignal;
        public float Genny33Signal;
        public float GennyHFSignal;
        public float SensitivityControl;
        public OperatingMode OperatingMode;
        public LineSondeDepth LineSondeDepth;
        public ButtonStatus UserStrikeAlert;
        public SwingWarning SwingWarningRaised;
        public SwingWarning StrikeAlertWarningRaised;
        public BatteryStatus BatteryStatus;
        public DOPStatus DOPStatus;
        public OverloadWarning OverloadWarning;
        public sbyte BladeAngle;
        public sbyte PaddleAngle;
        /// <summary>
        /// There are four audio bytes, one per mode, where the unit record Cat4LoggingData has a
        /// single AudioIndicator.
        /// </summary>
        public byte PowerAudioIndicator;
        public byte RadioAudioIndicator;
        public byte Genny33AudioIndicator;
        public byte GennyHFAudioIndicator;
        public float Register1;
        public float Register2;
        public float Register3;
        public float Register4;

        /// <summary>
        /// Version, date and time start non-null, holding zero or default values until set.
        /// </summary>
        public LocatorData()
        {
            Version = new Schema(0);
            DateRTC = new Date();
            TimeRTC = new Time();
        }
    }
}
