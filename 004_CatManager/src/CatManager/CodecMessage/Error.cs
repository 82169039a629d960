namespace CatManager.CodecMessage
{
    /// <summary>
    /// The result code of a CodecMessage command; 0 is success.
    /// </summary>
    public enum Error
    {
        NoError = 0
    }
}
