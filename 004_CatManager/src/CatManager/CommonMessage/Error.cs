namespace CatManager.CommonMessage
{
    /// <summary>
    /// The result code of a CommonMessage command; 0 is success.
    /// </summary>
    public enum Error
    {
        NoError = 0
    }
}
