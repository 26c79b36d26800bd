/*
 * Read-only COM view of one semaphore's state. Every member is a getter. The Guid identifies the
 * native interface, and the getters take vtable slots in declaration order, so members must not be
 * reordered.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("CCC68FB3-C2F5-40C2-B391-FE55CA85B893")]
    public interface ISemaphoreInfo
    {
        [DispId(1)]
        uint KernelId { [DispId(1)] get; }
        [DispId(2)]
        ulong Id { [DispId(2)] get; }
        [DispId(3)]
        string Name { [DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(4)]
        eSyncObjectType Type { [DispId(4)] get; }
        [DispId(5)]
        uint Count { [DispId(5)] get; }
        [DispId(6)]
        eSemaphoreAttributes Attributes { [DispId(6)] get; }
        [DispId(7)]
        uint InitialValue { [DispId(7)] get; }
        [DispId(8)]
        uint MaximumValue { [DispId(8)] get; }
        /// <summary>
        /// Arrives as an untyped Array built from a SAFEARRAY of VT_UI8, so each element must be
        /// read as ulong.
        /// </summary>
        [DispId(9)]
        Array Waiters { [DispId(9)] [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI8)] get; }
        [DispId(10)]
        uint RefCount { [DispId(10)] get; }
        [DispId(11)]
        uint ProcessId { [DispId(11)] get; }
    }
}
