/*
 * One memory access in a TSan report: its address, whether it wrote, whether it was atomic, the
 * mutexes involved, and its thread and stack.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("5A2BF23B-85E4-4440-BC7F-F2EC8CA34B03")]
    public interface ITSanMemoryOperation
    {
        [DispId(1)]
        ulong Address { [DispId(1)] get; }

        /// <summary>
        /// DispId 2 is unused, but the vtable still places this getter directly after Address.
        /// </summary>
        [DispId(3)]
        bool IsWrite { [DispId(3)] get; }

        [DispId(4)]
        bool IsAtomic { [DispId(4)] get; }

        [DispId(5)]
        ITSanMemoryOperationMutexCollection Mutexes { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(6)]
        ITSanThreadInfo Thread { [DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(7)]
        ITSanStackTrace Stack { [DispId(7)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
