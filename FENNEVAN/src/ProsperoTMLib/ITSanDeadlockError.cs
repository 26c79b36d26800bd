using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    /// <summary>
    /// Deadlock report; inherits DispIds 1 to 7 from ITSanErrorDescription, so the cycle takes 8.
    /// COM interop lays out only the members an interface declares itself, so the inherited ones
    /// are declared again, in the base's order, to keep the cycle in the slot after them.
    /// </summary>
    [ComImport]
    [Guid("0BEADCD4-C111-4420-A0BA-00772C7245E9")]
    public interface ITSanDeadlockError : ITSanErrorDescription
    {
        [DispId(1)]
        new eTSanError Error { [DispId(1)] get; }

        [DispId(2)]
        new ITSanStackTraceCollection Stacks { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(3)]
        new ITSanMemoryOperationCollection MemoryOperations { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(4)]
        new ITSanMemoryLocationCollection MemoryLocations { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(5)]
        new ITSanMutexCollection Mutexes { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(6)]
        new ITSanThreadInfoCollection Threads { [DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        new ITSanStackTrace SleepStack { [DispId(7)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(8)]
        ITSanDeadlockCycleEntryCollection Cycle { [DispId(8)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
