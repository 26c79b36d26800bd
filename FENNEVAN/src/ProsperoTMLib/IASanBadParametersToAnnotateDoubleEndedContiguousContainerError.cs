/*
 * Has the same shape as the single-ended container error, but carries six unsigned addresses: the
 * storage bounds plus the old and new container bounds. All nine members are get-only COM
 * properties, and the runtime forwards each read to the native object.
 */
using System;
using System.Xml.XPath;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

namespace ProsperoTMLib
{
    /// <summary>
    /// TypeIdentifier with no arguments makes type equivalence key on the Guid, so another
    /// assembly's embedded copy counts as the same type only if this Guid is kept unchanged.
    /// </summary>
    [ComImport]
    [Guid("D43B7CB7-9676-4332-AD86-24267EC3E00A")]
    [TypeIdentifier()]
    public interface IASanBadParametersToAnnotateDoubleEndedContiguousContainerError
    {
        [DispId(1)]
        IASanScarinessScore ScarinessScore { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        uint ThreadId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        IASanStackTrace Stack { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Casting these ulong values to long turns any address with the top bit set into a
        /// negative number.
        /// </summary>
        [DispId(4)]
        ulong StorageBegin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(5)]
        ulong StorageEnd { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(6)]
        ulong OldContainerBegin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(7)]
        ulong OldContainerEnd { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(8)]
        ulong NewContainerBegin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(9)]
        ulong NewContainerEnd { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
