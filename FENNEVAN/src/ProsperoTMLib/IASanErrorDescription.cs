/*
 * Gives a top-level COM view of a reported error: an error enum, a VARIANT payload and two raw
 * shadow parameters as unsigned 64-bit values.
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
    [Guid("708DC4ED-2CA4-424B-B924-F8B539CEC161")]
    [TypeIdentifier()]
    public interface IASanErrorDescription
    {
        [DispId(1)]
        eASanError Error { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Returned as a VARIANT, so the managed object may be null or any wrapped type; check it
        /// with is or as before use.
        /// </summary>
        [DispId(2)]
        object Description { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(3)]
        ulong ShadowOffset { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(4)]
        ulong ShadowGranularity { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
