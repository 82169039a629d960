namespace LorbeBex.CatLoggingData
{
    // The member names are the tokens of the imported CSV files (ImportWorker parses them with
    // Enum.IsDefined/Enum.Parse); the values are the bytes of the unit's logging records.

    public enum OperatingMode : byte
    {
        Power = 0,
        Radio = 1,
        Genny33 = 2,
        GennyHF = 3,
        Sonde = 4,
        Standby = 5
    }

    public enum LineSondeDepth : byte
    {
        Line = 0,
        Sonde = 1
    }

    public enum ButtonStatus : byte
    {
        Released = 0,
        Pressed = 1
    }

    public enum SwingWarning : byte
    {
        NotRaised = 0,
        Raised = 1
    }

    public enum BatteryStatus : byte
    {
        Good = 0,
        Fair = 1,
        Poor = 2,
        Unknown = 3
    }

    public enum DOPStatus : byte
    {
        Ok = 0,
        Poor = 1,
        NoFix = 2
    }

    public enum OverloadWarning : byte
    {
        NoOverload = 0,
        Overload = 1
    }
}
