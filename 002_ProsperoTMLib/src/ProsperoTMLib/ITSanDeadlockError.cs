using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    /// <summary>
    /// Deadlock report; inherits DispIds 1 to 7 from ITSanErrorDescription, so the cycle takes 8.
    /// </summary>
    [ComImport]
    [Guid("0BEADCD4-C111-4420-A0BA-00772C7245E9")]
    public interface ITSanDeadlockError : ITSanErrorDescription
    {
        [DispId(8)]
        ITSanDeadlockCycleEntryCollection Cycle { [DispId(8)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
