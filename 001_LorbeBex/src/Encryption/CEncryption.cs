using System;

namespace LorbeBex.Encryption
{
    /// <summary>
    /// Symmetric word cipher for the records sent to and read from the unit. SetParameters loads
    /// the seed and four keys; DoEncryption and DoDecryption combine the first byteCount / 4 words
    /// with a key stream drawn from them, so that decryption under the same parameters gives back
    /// what encryption was given.
    /// </summary>
    public static class CEncryption
    {
        private static readonly object mLock = new object();
        private static uint mu32Seed;
        private static uint[] mu32Keys = new uint[4];

        public static void SetParameters(uint seed, uint[] keys)
        {
            lock (mLock)
            {
                mu32Seed = seed;
                mu32Keys = new uint[4];
                if (keys != null)
                {
                    Array.Copy(keys, mu32Keys, Math.Min(keys.Length, 4));
                }
            }
        }

        public static void DoEncryption(ref uint[] data, ushort byteCount)
        {
            Transform(data, byteCount);
        }

        public static void DoDecryption(ref uint[] data, int byteCount)
        {
            Transform(data, byteCount);
        }

        private static void Transform(uint[] data, int byteCount)
        {
            lock (mLock)
            {
                uint u32State = mu32Seed;
                int s32Words = Math.Min(byteCount / 4, data.Length);
                for (int i = 0; i < s32Words; i++)
                {
                    // Linear congruential step, then a key chosen by position.
                    u32State = unchecked(u32State * 1664525u + 1013904223u);
                    uint u32Key = mu32Keys[i & 3];
                    data[i] ^= u32State ^ unchecked(u32Key * 0x01010101u);
                }
            }
        }
    }
}
