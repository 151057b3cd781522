/*
 * Formats bytes as uppercase hex and writes C preprocessor text to a StreamWriter. WriteKeyPair
 * uses ToHexString32Rep to turn a zero-padded nonce into 32-bit little-endian words, and prints a
 * key schedule as a braced macro body. WriteHeader, WriteIf and WriteEndif emit the comment and
 * conditional lines around that output.
 */
using System;
using System.IO;
using System.Text;

namespace FlashUpdateCortex
{
    public static class Extensions
    {
        /// <summary>
        /// Two uppercase hex digits per byte, in array order, so bytes 0x0A and 0xFF give "0AFF".
        /// </summary>
        public static string ToHexString(this byte[] array)
        {
            var hex = new StringBuilder();
            foreach (byte b in array)
                hex.AppendFormat("{0:X2}", b);
            return hex.ToString();
        }

        /// <summary>
        /// Reads each group of four bytes from last to first to form one little-endian word, so
        /// bytes 01 02 03 04 give "04030201".
        /// </summary>
        public static string[] ToHexString32Rep(this byte[] array)
        {
            // Lengths that are not a multiple of four give an empty array instead of a partial
            // word.
            if (array.Length % 4 != 0)
                return new string[] { };

            int len = array.Length / 4;
            string[] strArray = new string[len];
            var buffer = new StringBuilder();

            for (int i = 0; i < len; i++)
            {
                for (int j = 3; j >= 0; j--)
                    buffer.AppendFormat("{0:X2}", array[i * 4 + j]);
                strArray[i] = buffer.ToString();
                // Clears the builder so the next word does not carry over the previous digits.
                buffer.Length = 0;
            }
            return strArray;
        }

        public static void WriteHeader(this StreamWriter sw)
        {
            sw.WriteLine("/*");
            sw.WriteLine(" * Key and nonce macro definitions for 32-bit little-endian registers.");
            sw.WriteLine(" */");
        }

        public static void WriteIf(this StreamWriter sw, string statement, int i, string comment)
        {
            // With statement "if", i 1 and comment "x", this writes "#if 1 // x".
            sw.WriteLine(string.Format("#{0} {1:D} // {2}", statement, i, comment));
        }

        public static void WriteEndif(this StreamWriter sw)
        {
            sw.WriteLine("#endif");
        }

        public static void WriteKeyPair(this StreamWriter sw, KeyPair kp)
        {
            // Needs at least 44 schedule words, indices 0 to 43, printed as four rows of 11 with a
            // line-continuation backslash after every row except the last.
            uint[] KS = kp.GetKeySchedule();
            sw.WriteLine("#   define __KS_DATA {\\");
            for (int i = 0; i < 4; i++)
            {
                sw.Write(string.Format("        0x{0:X8}", KS[i * 11]));
                for (int j = 1; j < 11; j++)
                    sw.Write(string.Format(", 0x{0:X8}", KS[(i * 11) + j]));
                if (i < 3)
                    sw.WriteLine(",\\");
                else
                    sw.WriteLine(" }");
            }

            var nonce = new byte[16];
            // Needs at least 12 nonce bytes; the last four of the 16 are zero, so __NONCE_3 is
            // always 0x00000000.
            Array.Copy(kp.Nonce, nonce, 12);
            for (int i = 0; i < 4; i++)
                nonce[12 + i] = 0;
            string[] words = nonce.ToHexString32Rep();
            for (int i = 0; i < words.Length; i++)
                sw.WriteLine(string.Format("#   define __NONCE_{0:D} 0x{1}", i, words[i]));
        }

    }//extensions
}
