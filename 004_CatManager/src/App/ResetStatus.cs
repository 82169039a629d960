namespace App
{
    /// <summary>
    /// The switch state in which the unit clock needs no reset: signed in, when the session time
    /// stamp holds the time-service time.
    /// </summary>
    internal static class ResetStatus
    {
        public const CalibrationSession.OnOff ResetNotRequired = CalibrationSession.OnOff.Off;
    }
}
