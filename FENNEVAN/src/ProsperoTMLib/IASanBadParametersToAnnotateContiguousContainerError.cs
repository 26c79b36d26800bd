/*
 * Reports the arguments of a rejected container-annotation call through a COM interface: score,
 * thread, stack, and the Begin, End, OldMid and NewMid addresses as unsigned 64-bit values.
 * DispIds 1 to 7 must match the type library entries for late-bound callers.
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
    [Guid("9D4C4207-AFBD-46BC-96CF-92790B820D85")]
    [TypeIdentifier()]
    public interface IASanBadParametersToAnnotateContiguousContainerError
    {
        [DispId(1)]
        IASanScarinessScore ScarinessScore { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        uint ThreadId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        IASanStackTrace Stack { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// The four addresses are ulong, so differences wrap instead of going negative: with Begin
        /// 0x20 and End 0x10, End minus Begin gives 0xFFFFFFFFFFFFFFF0.
        /// </summary>
        [DispId(4)]
        ulong Begin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(5)]
        ulong End { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(6)]
        ulong OldMid { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(7)]
        ulong NewMid { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
