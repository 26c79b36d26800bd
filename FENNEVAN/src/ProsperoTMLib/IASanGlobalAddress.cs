/*
 * Describes an address inside global data over COM: the address, a collection of global variables,
 * a collection of registration stack traces, an access size and a one-byte size.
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
    [Guid("84205577-1782-464A-98AE-930F610668B4")]
    [TypeIdentifier()]
    public interface IASanGlobalAddress
    {
        [DispId(1)]
        ulong Address { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Both collections come back as interface wrappers, which may be null if the native side
        /// returns no object.
        /// </summary>
        [DispId(2)]
        IASanGlobalVariableCollection Globals { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(3)]
        IASanStackTraceCollection RegistrationSites { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(4)]
        ulong AccessSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Size is a byte (0 to 255) while AccessSize is a ulong, so the two have very different
        /// ranges.
        /// </summary>
        [DispId(5)]
        byte Size { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
