namespace CatManager
{
    /// <summary>
    /// What a connection thread is started for: Low = sign in/out, Medium = delete account, High = refresh.
    /// </summary>
    public enum Level
    {
        Low,
        Medium,
        High
    }
}
