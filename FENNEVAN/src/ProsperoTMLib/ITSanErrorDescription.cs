/*
 * Common shape of a TSan error report: its eTSanError kind, collections of stacks, memory
 * operations, memory locations, mutexes and threads, and a SleepStack. ITSanDeadlockError
 * redeclares these seven getters with new, in this same order and with the same DispIds. Any
 * change here must be mirrored there to keep its Cycle slot aligned.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("D87AC7E7-979D-47F6-864D-F16A83F17B38")]
    public interface ITSanErrorDescription
    {
        [DispId(1)]
        eTSanError Error { [DispId(1)] get; }

        [DispId(2)]
        ITSanStackTraceCollection Stacks { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(3)]
        ITSanMemoryOperationCollection MemoryOperations { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(4)]
        ITSanMemoryLocationCollection MemoryLocations { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(5)]
        ITSanMutexCollection Mutexes { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(6)]
        ITSanThreadInfoCollection Threads { [DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        ITSanStackTrace SleepStack { [DispId(7)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
