// Stand-in for the blob reader and writer of Microsoft's PIX library (Microsoft.PIX.Requests),
// which is not to be had here. Blobs are the engine's wire format: plain values in order, and
// strings as a character count followed by UTF-16 characters; every item is padded to whole
// dwords, so a length in dwords can skip any item.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.PIX.Requests
{
    public class BlobBuilder
    {
        private readonly MemoryStream _stream;

        public BlobBuilder(int capacity)
        {
            _stream = new MemoryStream(capacity);
        }

        public void Append<T>(T value) where T : unmanaged
        {
            _stream.Write(MemoryMarshal.AsBytes(MemoryMarshal.CreateReadOnlySpan(ref value, 1)));
            Pad();
        }

        public void AppendUnicodeString(string value)
        {
            value ??= string.Empty;
            Append(value.Length);
            _stream.Write(Encoding.Unicode.GetBytes(value));
            Pad();
        }

        public byte[] ToBlob()
        {
            return _stream.ToArray();
        }

        private void Pad()
        {
            while (_stream.Length % 4 != 0)
            {
                _stream.WriteByte(0);
            }
        }
    }

    public class BlobParser
    {
        private readonly byte[] _blob;
        private int _offset;

        public BlobParser(byte[] blob)
        {
            _blob = blob;
        }

        public T ParseStruct<T>() where T : unmanaged
        {
            T value = MemoryMarshal.Read<T>(_blob.AsSpan(_offset));
            Skip(Unsafe.SizeOf<T>());
            return value;
        }

        public string ParseUnicodeString()
        {
            int length = ParseStruct<int>();
            string value = Encoding.Unicode.GetString(_blob, _offset, length * 2);
            Skip(length * 2);
            return value;
        }

        /// <summary>Skips the given number of dwords.</summary>
        public void Advance(int dwordCount)
        {
            Skip(dwordCount * 4);
        }

        private void Skip(int byteCount)
        {
            _offset += (byteCount + 3) / 4 * 4;
        }
    }
}
