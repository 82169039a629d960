namespace App
{
    /// <summary>
    /// Builds trim sets of NUL characters.
    /// </summary>
    static class CharArrayFactory
    {
        public static char[] CreateCharArray(int length)
        {
            return new char[length];
        }
    }
}
