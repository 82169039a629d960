/*
 * Loads a manifest resource from the executing assembly once, in the static constructor, and turns
 * it into a byte array through ResourceDecoder. DecodeString then serves strings from that array
 * by byte offset, each stored as a length prefix followed by UTF-16 text.
 */
namespace EmbeddedResources {
    internal class StringDecoder {
        internal static readonly
        byte[]
        encodedData;
        static
        StringDecoder() {
            if (encodedData == null) {
                string resourceName =
                
                "Q2F0TGFuZ3VhZ2Uk"
                ;
                byte[] nameBytes =
                
                System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                System.IO.Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().
                GetManifestResourceStream(resourceName);
                encodedData =
                ResourceDecoder.cd24cb3e23e65270b928273a7f75fc9ef(97L, resourceStream);
            }
        }
        public StringDecoder() { }
        /// <summary>
        /// The top bits of the first byte select the prefix size. A clear top bit means one byte
        /// (0x05 gives 5). Bits 10 mean two bytes holding 14 length bits (0x81 0x02 gives 258).
        /// Bits 11 mean four bytes holding 30 bits. The length counts bytes, so 258 bytes decode to
        /// 129 characters.
        /// </summary>
        internal static string DecodeString(int offset) {
            int length = 0;
            if ((encodedData[offset] & 128) == 0) {
                length = encodedData[offset];
                offset += 1;
            } else if ((encodedData[offset] & 64) == 0) {
                length = (encodedData[offset] & -129) << 8;
                length |= encodedData[offset + 1];
                offset += 2;
            } else {
                length = (encodedData[offset] & -193) << 24;
                length |= (encodedData[offset + 1] << 16);
                length |= (encodedData[offset + 2] << 8);
                length |= encodedData[offset + 3];
                offset += 4;
            }
            if (length < 1) return string.Empty;
            string text =
            System.Text.Encoding.Unicode.GetString(encodedData, offset, length);
            // Interning makes repeated lookups at one offset return one shared instance.
            return string.Intern(text);
        }
    }
}
