/*
 * Formats ushort, uint, int and ulong values as lowercase hexadecimal with a 0x prefix. Each
 * ToPaddedHex zero-fills to the type's full width and each ToHex does not, so ushort 42 gives
 * 0x002a padded and 0x2a unpadded.
 */
using System.Security.Cryptography;

namespace FENNEVAN
{
    //
    // Extension methods to convert integer types to a hexadecimal string format
    internal static class IntegerExtension
    {
        public static string ToPaddedHex(this ushort arg)
        {
            return string.Format("0x{0:x4}", arg);
        }

        public static string ToHex(this ushort arg)
        {
            return string.Format("0x{0:x}", arg);
        }

        public static string ToPaddedHex(this uint arg)
        {
            return string.Format("0x{0:x8}", arg);
        }

        public static string ToHex(this uint arg)
        {
            return string.Format("0x{0:x}", arg);
        }

        /// <summary>
        /// The x format prints an int's two's-complement bits, so -1 gives 0xffffffff from both int
        /// methods.
        /// </summary>
        public static string ToPaddedHex(this int arg)
        {
            return string.Format("0x{0:x8}", arg);
        }

        public static string ToHex(this int arg)
        {
            return string.Format("0x{0:x}", arg);
        }

        public static string ToPaddedHex(this ulong arg)
        {
            return string.Format("0x{0:x16}", arg);
        }

        public static string ToHex(this ulong arg)
        {
            return string.Format("0x{0:x}", arg);
        }
    }
}
