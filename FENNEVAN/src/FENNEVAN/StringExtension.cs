using System;
using System.Globalization;

namespace FENNEVAN
{
    static class StringExtension
    {
        public static string ConvertPathToForwardSlashes(this string src)
        {
            return src.Replace('\\', '/');
        }

        /// <summary>
        /// Repeats until nothing changes, so any run of slashes becomes one, for example "a////b"
        /// gives "a/b".
        /// </summary>
        public static string TrimDuplicateForwardSlashes(this string src)
        {
            string prev = src;
            string result = src;
            do
            {
                prev = result;
                result = result.Replace("//", "/");
            } while (prev != result);
            return result;
        }

        /// <summary>
        /// Compares with the invariant culture so results do not depend on the machine's locale;
        /// two nulls compare equal.
        /// </summary>
        public static bool EqualsIgnoreCase(this string l, string r)
        {
            return string.Compare(l, r, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        public static bool StartsWithIgnoreCase(this string l, string r)
        {
            return l.StartsWith(r, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Converts a string into UInt32 value taking hexadecimal representation into account.
        /// </summary>
        /// <param name="arg">string to parse/convert</param>
        /// <returns>Parsed value or an exception of the string could not be parsed</returns>
        public static UInt32 ToUInt32(this string arg)
        {
            if (arg.ToLower().StartsWith("0x"))
            {
                return Convert.ToUInt32(arg, 16);
            }
            else
                return UInt32.Parse(arg);
        }

        /// <summary>
        /// Converts a string into UInt64 value taking hexadecimal representation into account.
        /// </summary>
        /// <param name="arg">string to parse/convert</param>
        /// <returns>Parsed value or an exception of the string could not be parsed</returns>

        public static UInt64 ToUInt64(this string arg)
        {
            if (arg.ToLower().StartsWith("0x"))
            {
                return Convert.ToUInt64(arg, 16);
            }
            else
                return UInt64.Parse(arg);
        }

        /// <summary>
        /// Converts a string into Int32 value taking hexadecimal representation into account.
        /// </summary>
        /// <param name="arg">string to parse/convert</param>
        /// <returns>Parsed value or an exception of the string could not be parsed</returns>

        public static Int32 ToInt32(this string arg)
        {
            // A hex value above 0x7FFFFFFF is read as a two's complement bit pattern, so
            // "0xFFFFFFFF" gives -1 rather than failing.
            if (arg.ToLower().StartsWith("0x"))
            {
                return Convert.ToInt32(arg, 16);
            }
            else
                return Int32.Parse(arg);
        }

        /// <summary>
        /// Converts a string into Int64 value taking hexadecimal representation into account.
        /// </summary>
        /// <param name="arg">string to parse/convert</param>
        /// <returns>Parsed value or an exception of the string could not be parsed</returns>
        public static Int64 ToInt64(this string arg)
        {
            // As with ToInt32, hex input fills the full 64 bits, so "0xFFFFFFFFFFFFFFFF" gives -1.
            if (arg.ToLower().StartsWith("0x"))
            {
                return Convert.ToInt64(arg, 16);
            }
            else
                return Int64.Parse(arg);
        }

        /// <summary>
        /// Converts a dot notated IPAddress into an unsigned integer (Big-endian)
        /// </summary>
        /// <param name="s">IPAddress string in a dot notation form</param>
        /// <returns>UInt32 representation value</returns>
        public static object ToIPAddress(this string s)
        {
            var addr = System.Net.IPAddress.Parse(s);
            if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return BitConverter.ToUInt32(addr.GetAddressBytes(), 0);
            }
            else if (addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                throw new ApplicationException("IPv6 Addresses are not currently supported");
            }

            throw new ApplicationException("Unrecognized address format");
        }

        /// <summary>
        /// Reads two hex digits per byte, "0aFF" giving {0x0A, 0xFF}; an odd length throws when the
        /// last single-character slice is taken.
        /// </summary>
        public static byte[] StringToByteArray(this string s)
        {
            int len = s.Length;
            byte[] data = new byte[len / 2];
            for (int i = 0; i < len; i += 2)
            {
                data[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            }
            return data;
        }

        public static string StripPrefix(this string s, string prefix, bool ignoreCase)
        {
            // Removes the prefix once, comparing in the invariant culture; a null or empty prefix
            // leaves the string as it is.
            if (!string.IsNullOrEmpty(prefix) && s.StartsWith(prefix, ignoreCase, CultureInfo.InvariantCulture))
            {
                s = s.Remove(0, prefix.Length);
            }
            return s;
        }

        public static string StripPrefix(this string s, string prefix)
        {
            // Culture-sensitive, case-sensitive match against the current culture.
            if (!string.IsNullOrEmpty(prefix) && s.StartsWith(prefix))
            {
                s = s.Remove(0, prefix.Length);
            }
            return s;
        }
    }
}
