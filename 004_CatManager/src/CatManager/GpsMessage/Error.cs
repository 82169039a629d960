namespace CatManager.GpsMessage
{
    /// <summary>
    /// The result code of a GpsMessage command; 0 is success.
    /// </summary>
    public enum Error
    {
        NoError = 0
    }
}
