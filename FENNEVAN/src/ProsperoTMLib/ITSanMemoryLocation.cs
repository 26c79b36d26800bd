/*
 * Describes one memory location in a TSan report by its 64-bit Address, Size and type, together
 * with the thread and stack trace recorded for it.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("E8558336-3A1A-4D41-A376-6452C1E7B1E4")]
    public interface ITSanMemoryLocation
    {
        [DispId(1)]
        uint Size { [DispId(1)] get; }

        [DispId(2)]
        ulong Address { [DispId(2)] get; }

        [DispId(3)]
        eTSanMemoryLocationType Type { [DispId(3)] get; }

        [DispId(4)]
        ITSanThreadInfo Thread { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(5)]
        ITSanStackTrace Stack { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
