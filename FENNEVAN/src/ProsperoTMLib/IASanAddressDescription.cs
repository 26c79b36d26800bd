/*
 * Declares a COM interface, matched by its Guid for type equivalence, that exposes a read-only
 * address kind and a VARIANT payload which the runtime marshals into a managed object.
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
    [Guid("B0154BB1-5AE7-43C8-BCD3-44C0C4230D85")]
    [TypeIdentifier()]
    public interface IASanAddressDescription
    {
        [DispId(1)]
        eASanAddressType AddressType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Struct marshaling hands back whatever the VARIANT held, so test the object's type before
        /// casting.
        /// </summary>
        [DispId(2)]
        object Description { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
