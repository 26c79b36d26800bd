/*
 * Formats a byte as unpadded lowercase hex after 0x, so 10 gives 0xa.
 */
namespace FENNEVAN
{
    static class ByteExtension
    {
        public static string ToHex(this byte arg)
        {
            return string.Format("0x{0:x}", arg);
        }
    }
}
