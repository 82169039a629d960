namespace LorbeBex.UsbInterface
{
    /// <summary>
    /// Command word indices of the enum-indexed builders (the framing: length, reply length,
    /// command id, arguments).
    /// </summary>
    public enum CatCommand
    {
        RequestType = 0,
        Command1 = 1,
        Command2 = 2,
        Command3 = 3,
        Command4 = 4
    }

    /// <summary>
    /// Word 0 of a request: the number of command words it carries.
    /// </summary>
    public enum CatRequest : uint
    {
        Diagnostic = 3,
        Flash = 5
    }

    /// <summary>
    /// Word 1 and word 2 values: CommandID_READ is the reply length of a 64-word flash read;
    /// the stress-diagnostic cancel combines its flags into the command id.
    /// </summary>
    public enum CommandID_e : uint
    {
        CommandID_READ = 67,
        CommandID_ERR_STRESS = 0x80,
        CommandID_ERR_Cancel = 0x1000,
        CommandID_ERR_Write = 0x2000
    }

    /// <summary>
    /// Flash command ids (word 2).
    /// </summary>
    public enum FlashCommand : uint
    {
        ReadFlash = 409
    }

    /// <summary>
    /// Reply codes: FLASH_FAILED is returned for a failed flash read; Diagnostic marks a
    /// diagnostic reply packet (word 1).
    /// </summary>
    public enum CatReply
    {
        FLASH_FAILED = 0x10,
        Diagnostic = 0x20
    }

    /// <summary>
    /// Results of a diagnostic exchange.
    /// </summary>
    public enum ResultCode_e
    {
        Success = 0,
        CheckSum = 2
    }
}
