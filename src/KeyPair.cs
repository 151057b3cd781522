/*
 * Holds one named key entry and derives the AES-128 round keys from it in software. GetKeySchedule
 * expands the 16-byte Key into 44 words, using SubByte, which computes each S-box value on demand,
 * and Multiply, which is multiplication in GF(2^8).
 */
namespace FlashUpdateCortex
{
    /// <summary>
    /// An entry of the key config file: name, AES-128 key and the 12-byte nonce of the counter mode.
    /// </summary>
    public class KeyPair
    {
        public string Name;
        public byte[] Key;
        public byte[] Nonce;

        public KeyPair(string name, byte[] key, byte[] nonce)
        {
            Name = name;
            Key = key;
            Nonce = nonce;
        }

        /// <summary>
        /// The combo box shows each entry by this name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// AES-128 key expansion (FIPS-197, 5.2): 44 words, each packed big-endian.
        /// </summary>
        public uint[] GetKeySchedule()
        {
            uint[] w = new uint[44];
            byte rcon = 1;
            for (int i = 0; i < 4; i++)
                w[i] = (uint)(Key[4 * i] << 24 | Key[4 * i + 1] << 16 | Key[4 * i + 2] << 8 | Key[4 * i + 3]);
            for (int i = 4; i < 44; i++)
            {
                uint temp = w[i - 1];
                // Every fourth word is rotated, passed through the S-box and XORed with the round
                // constant.
                if (i % 4 == 0)
                {
                    temp = (temp << 8) | (temp >> 24);
                    temp = (uint)(SubByte((byte)(temp >> 24)) << 24 | SubByte((byte)(temp >> 16)) << 16 | SubByte((byte)(temp >> 8)) << 8 | SubByte((byte)temp));
                    temp ^= (uint)rcon << 24;
                    // Gives 01, 02, 04 up to 80, then 0x80 * 2 = 0x100 ^ 0x11B = 0x1B, then 0x36.
                    rcon = Multiply(rcon, 2);
                }
                w[i] = w[i - 4] ^ temp;
            }
            return w;
        }

        // S-box: the multiplicative inverse in GF(2^8) followed by the affine transformation.
        private static byte SubByte(byte b)
        {
            int inv = 0;
            // Finds the inverse by search; for b = 0 the loop is skipped, inv stays 0 and the
            // result is 0x63.
            for (int c = 1; c < 256 && b != 0; c++)
            {
                if (Multiply(b, (byte)c) == 1)
                {
                    inv = c;
                    break;
                }
            }
            int s = inv;
            // XORs inv with its left rotations by 1 to 4 bits before adding 0x63.
            for (int r = 1; r < 5; r++)
                s ^= ((inv << r) | (inv >> (8 - r))) & 0xFF;
            return (byte)(s ^ 0x63);
        }

        private static byte Multiply(byte a, byte b)
        {
            int p = 0;
            int x = a;
            for (; b != 0; b >>= 1)
            {
                if ((b & 1) != 0)
                    p ^= x;
                x <<= 1;
                // Reduces by x^8 + x^4 + x^3 + x + 1 whenever the shift overflows into bit 8.
                if ((x & 0x100) != 0)
                    x ^= 0x11B;
            }
            return (byte)p;
        }
    }
}
