/*
 * Carries a general memory-error report over COM: a score, a thread id, an address description,
 * three register values, an access size, a text description, a write flag, a shadow byte and a
 * stack trace. Each getter is a runtime-implemented COM call, and a failing HRESULT becomes a
 * managed exception.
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
    [Guid("6BFC5D01-3B33-41AB-9386-7048C41A6D8B")]
    [TypeIdentifier()]
    public interface IASanGenericError
    {
        [DispId(1)]
        IASanScarinessScore ScarinessScore { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        uint ThreadId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        IASanAddressDescription AddressDescription { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Pc, Bp and Sp come back as raw 64-bit values, with no symbol lookup on this side.
        /// </summary>
        [DispId(4)]
        ulong Pc { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(5)]
        ulong Bp { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(6)]
        ulong Sp { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(7)]
        ulong AccessSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// BStr marshaling copies the native string into a managed string and frees the BSTR; a
        /// null BSTR gives null.
        /// </summary>
        [DispId(8)]
        string BugDescription { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// COM interop marshals this bool as a VARIANT_BOOL by default.
        /// </summary>
        [DispId(9)]
        bool IsWrite { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(10)]
        byte ShadowByteValue { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Stack is declared last with DispId 11, so new members must go after it to keep the
        /// existing vtable slots.
        /// </summary>
        [DispId(11)]
        IASanStackTrace Stack { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
