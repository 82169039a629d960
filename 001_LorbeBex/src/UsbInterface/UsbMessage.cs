using System;

namespace LorbeBex.UsbInterface
{
    #region Documentation Tags
    /// <summary>
    /// Conversions between the unit's 32-bit words and bytes or floats.
    /// </summary>
    #endregion
    public static class UsbMessage
    {
        /// <summary>
        /// Marks a frequency value in validation messages.
        /// </summary>
        public const string FREQ_INDICATOR = " Hz";

        /// <summary>
        /// The four bytes at byteOffset, little-endian (the unit's packing).
        /// </summary>
        public static uint ConvertToUint32(byte[] buffer, uint byteOffset)
        {
            return (uint)buffer[byteOffset]
                | ((uint)buffer[byteOffset + 1] << 8)
                | ((uint)buffer[byteOffset + 2] << 16)
                | ((uint)buffer[byteOffset + 3] << 24);
        }

        /// <summary>
        /// The IEEE-754 bits of value.
        /// </summary>
        public static uint ConvertToU32(float value)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// The float whose IEEE-754 bits are raw.
        /// </summary>
        public static float ConvertToSingle(uint raw)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);
        }
    }
}
