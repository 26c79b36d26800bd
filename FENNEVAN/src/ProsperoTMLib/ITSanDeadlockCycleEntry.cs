/*
 * One link of a deadlock cycle, as listed by ITSanDeadlockError.Cycle: the mutex a thread is
 * acquiring, the mutex it already holds, the stack trace for each, and the thread itself.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("A7C43E60-42B5-4917-8556-D8BB6670BB2E")]
    public interface ITSanDeadlockCycleEntry
    {
        [DispId(1)]
        ITSanMutex Acquiring { [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        ITSanMutex Held { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(3)]
        ITSanStackTrace AcquiringStack { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(4)]
        ITSanStackTrace HeldStack { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(5)]
        ITSanThreadInfo Thread { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
