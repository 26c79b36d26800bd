// Stand-in for the HRESULT type of Microsoft's PIX library (Microsoft.PIX), which is not to be
// had here: a COM result code, failed when negative, with the names of the codes the collector
// uses.
using System.Reflection;

namespace Microsoft.PIX
{
    public readonly struct HResult : IEquatable<HResult>
    {
        private readonly int _value;

        private HResult(int value)
        {
            _value = value;
        }

        public static readonly HResult S_OK = new HResult(0);
        public static readonly HResult E_FAIL = new HResult(unchecked((int)0x80004005));
        public static readonly HResult E_NOINTERFACE = new HResult(unchecked((int)0x80004002));
        public static readonly HResult E_PIX_ENGINE_RESPONSE_COOKIE_NOT_FOUND = new HResult(unchecked((int)0x80670001));
        public static readonly HResult E_PIX_USER_CANCELED = new HResult(unchecked((int)0x80670002));
        public static readonly HResult E_EXISTING_CLIENT_CONNECTION = new HResult(unchecked((int)0x80670003));

        // Declared after the codes, so that it is built from them.
        private static readonly Dictionary<int, string> Names = typeof(HResult).GetFields(BindingFlags.Public | BindingFlags.Static)
            .ToDictionary(field => ((HResult)field.GetValue(null))._value, field => field.Name);

        public int ErrorCode => _value;

        public bool Succeeded => _value >= 0;

        public bool Failed => _value < 0;

        public string ErrorCodeName => Names.TryGetValue(_value, out string name) ? name : $"0x{_value:X8}";

        public string DetailedMessage => $"{ErrorCodeName} (0x{_value:X8})";

        public static explicit operator HResult(int value) => new HResult(value);

        public static explicit operator int(HResult result) => result._value;

        public static bool operator ==(HResult left, HResult right) => left._value == right._value;

        public static bool operator !=(HResult left, HResult right) => left._value != right._value;

        public bool Equals(HResult other) => _value == other._value;

        public override bool Equals(object obj) => obj is HResult other && Equals(other);

        public override int GetHashCode() => _value;

        public override string ToString() => DetailedMessage;
    }
}
