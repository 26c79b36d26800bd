/*
 * Exposes a mismatch between allocation and deallocation kinds over COM: a score, a thread id, a
 * stack trace, a heap-address object and two values of the same allocation enum. The runtime
 * implements every getter through the object's COM interface, so nothing is computed on the
 * managed side.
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
    [Guid("5578F0BA-6BF7-4045-95B2-1C5673F7427C")]
    [TypeIdentifier()]
    public interface IASanAllocationTypeMismatchError
    {
        [DispId(1)]
        IASanScarinessScore ScarinessScore { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        uint ThreadId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        IASanStackTrace FreeStack { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Typed as IASanHeapAddress rather than the VARIANT-based IASanAddressDescription, so
        /// callers need no runtime type check here.
        /// </summary>
        [DispId(4)]
        IASanHeapAddress AddressDescription { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(5)]
        eASanAllocationType AllocationType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(6)]
        eASanAllocationType DeallocationType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
