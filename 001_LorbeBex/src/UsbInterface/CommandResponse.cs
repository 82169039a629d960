namespace LorbeBex.UsbInterface
{
    /// <summary>
    /// Result of an exchange with the unit; other values are unit status codes or negative
    /// link errors (see UsbInterface.USBError).
    /// </summary>
    public enum CommandResponse
    {
        Success = 0
    }
}
