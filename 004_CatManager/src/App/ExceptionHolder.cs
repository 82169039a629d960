using System;

namespace App
{
    /// <summary>
    /// The inner exception handed to exceptions raised for unsupported values (none by default).
    /// </summary>
    static class ExceptionHolder
    {
        public static Exception Value = null;
    }
}
