/*
 * Read-only COM view of a synchronization object identified by a 64-bit Address, with its current
 * 64-bit Value, name and type.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("D61F2FB3-B831-46D7-A0DB-1D4735353E6E")]
    public interface ISyncOnAddressInfo
    {
        [DispId(1)]
        string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2)]
        eSyncObjectType Type { [DispId(2)] get; }
        [DispId(3)]
        ulong Address { [DispId(3)] get; }
        [DispId(4)]
        ulong Value { [DispId(4)] get; }
    }
}
