// Stand-in for the missing decryptor of CatLanguage's hidden string table. It decodes
// nothing: it returns a zeroed table, long enough for every offset
// StringDecoder reads, so every StringDecoder.DecodeString(n) gives the empty string.
namespace EmbeddedResources {
    internal static class ResourceDecoder {
        // Past the highest offset in use (7605) and its length prefix.
        private const int TABLE_LENGTH = 8192;

        internal static byte[] cd24cb3e23e65270b928273a7f75fc9ef(long key, System.IO.Stream data) {
            return new byte[TABLE_LENGTH];
        }
    }
}
