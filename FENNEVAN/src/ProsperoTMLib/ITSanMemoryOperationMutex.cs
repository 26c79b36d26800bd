/*
 * Pairs one ITSanMutex with an IsWrite flag, describing a mutex as seen from a memory operation.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("6BE0F1BC-7B2A-4C83-8258-4C5A1D7B5580")]
    public interface ITSanMemoryOperationMutex
    {
        [DispId(1)]
        bool IsWrite { [DispId(1)] get; }

        [DispId(2)]
        ITSanMutex Mutex { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
