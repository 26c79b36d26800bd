/*
 * Reports a FreeNotMalloced error over COM with a score, a thread id, the free stack and an
 * address description. DispIds run from 1 to 4 in declaration order.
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
    [Guid("F018414A-E149-4B96-B3A9-4BB12283547F")]
    [TypeIdentifier()]
    public interface IASanFreeNotMallocedError
    {
        [DispId(1)]
        IASanScarinessScore ScarinessScore { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        uint ThreadId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        IASanStackTrace FreeStack { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Unlike the double-free and mismatch errors, this uses the general
        /// IASanAddressDescription, whose Description is a VARIANT, so callers must inspect its
        /// runtime type.
        /// </summary>
        [DispId(4)]
        IASanAddressDescription AddressDescription { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
