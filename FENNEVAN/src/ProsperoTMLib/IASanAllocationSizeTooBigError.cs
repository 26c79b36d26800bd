/*
 * Exposes an allocation-size report through a COM interface whose read-only getters return a score
 * object, a thread id, a stack trace object and three unsigned 64-bit sizes. Each getter is a call
 * into the native object, and a failing HRESULT surfaces as a managed exception.
 */
using System;
using System.Xml.XPath;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("B3215BB8-5602-4C57-B187-CDCEBA235CD4")]
    [TypeIdentifier()]
    public interface IASanAllocationSizeTooBigError
    {
        /// <summary>
        /// Member order fixes the vtable slots, so reordering, removing or inserting members breaks
        /// early-bound calls.
        /// </summary>
        [DispId(1)]
        IASanScarinessScore ScarinessScore { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        uint ThreadId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        IASanStackTrace Stack { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(4)]
        ulong UserSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(5)]
        ulong TotalSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(6)]
        ulong MaxSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
