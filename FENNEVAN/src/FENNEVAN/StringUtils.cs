/*
 * Static helpers that turn values into display text: a guarded ToString, a normalized
 * edit-distance similarity, MAC and byte-size formatting, a lenient integer parse and a console
 * hex dump. They share no state.
 */
using System;
using System.Linq;
using System.Text;

namespace FENNEVAN
{
    internal class StringUtils
    {

        /// <summary>
        /// Any exception from fn or from ToString, including one raised by a null result, yields
        /// alt.
        /// </summary>
        public static string Try(Func<object> fn, string alt)
        {
            try
            {
                return fn().ToString();
            }
            catch
            { }
            return alt;
        }

        /// <summary>
        /// Returns a similarity rather than a distance: 1 minus the edit distance divided by the
        /// longer length. For "kitten" and "sitting" the distance is 3 and the longer length is 7,
        /// giving about 0.571. Two empty strings give 0.0/0, which is NaN.
        /// </summary>
        public static double LevenshteinDistance(string s, string t)
        {
            int[,] d = new int[s.Length + 1, t.Length + 1];

            for (int i = 0; i <= s.Length; ++i) d[i, 0] = i;
            for (int j = 0; j <= t.Length; ++j) d[0, j] = j;
            for (int j = 1; j <= t.Length; ++j)
            {
                for (int i = 1; i <= s.Length; ++i)
                {
                    if (s[i - 1] == t[j - 1])
                    {
                        d[i, j] = d[i - 1, j - 1];
                    }
                    else
                    {
                        d[i, j] = Math.Min(Math.Min(
                            d[i - 1, j] + 1,
                            d[i, j - 1] + 1),
                            d[i - 1, j - 1] + 1);
                    }
                }
            }
            return 1 - ((double)d[s.Length, t.Length]) / (Math.Max(s.Length, t.Length));
        }

        public static string MacAddressToString(Array mac)
        {
            // Every element must be a byte; {0x00, 0x1A} gives "00-1a".
            return string.Join("-", mac.Cast<byte>().Select(i => i.ToString("x2")));
        }

        public static string FormatByteSize(Int64 size)
        {
            StringBuilder buf = new StringBuilder(128);
            NativeMethods.StrFormatByteSize(size, buf, buf.Capacity);
            return buf.ToString();
        }

        public static string FormatByteSize(UInt64 size)
        {
            return FormatByteSize((Int64)size);
        }

        /// <summary>
        /// A 0x prefix selects base 16, where Convert reads the digits as a 32-bit two's-complement
        /// value, so "0xFFFFFFFF" gives -1; a parse failure or a null argument gives null.
        /// </summary>
        public static int? TryToInt32(string arg)
        {
            try
            {
                if (arg.ToLower().StartsWith("0x"))
                {
                    return Convert.ToInt32(arg, 16);
                }
                else
                    return System.Int32.Parse(arg);
            }
            catch
            { }
            return null;
        }

        private static char SafeChar(byte b)
        {
            // Only printable ASCII from space to tilde is shown as itself; every other byte
            // becomes '.'.
            if (0x20 <= b && b <= 0x7E)
            {
                return (char)b;
            }

            return '.';
        }

        /// <summary>
        /// Each row holds 16 bytes: the prefix, an 8-digit address, two groups of eight hex bytes,
        /// then the text column between bars. addr advances by 16 per row.
        /// </summary>
        public static void HexDump(Array data, UInt64 addr, string prefix = "")
        {
            long count = data.LongLength;
            long i = 0;
            while (i < count)
            {
                string textVersion = " |";
                Console.Write("{0}{1:x8} ", prefix, addr);
                for (long n = 0; n < 2; ++n)
                {
                    for (long m = 0; m < 8 && i < count; ++m)
                    {
                        byte b = (byte)data.GetValue(i++);
                        Console.Write(" {0:x2}", b);
                        textVersion += SafeChar(b);
                    }
                    Console.Write(" ");
                }
                // q counts the byte slots missing from a short last row, and the loop runs q + 1
                // times, so every row gets one extra three-space slot; with 21 bytes the last row
                // holds 5, q is 11 and 12 slots are written.
                var q = (16 - (i % 16)) % 16;
                while (q >= 0)
                {
                    Console.Write("   ");
                    --q;
                }

                Console.WriteLine("{0}|", textVersion);
                addr += 16;
            }
        }
    }
}
