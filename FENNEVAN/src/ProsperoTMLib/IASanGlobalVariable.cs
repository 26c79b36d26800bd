/*
 * Describes one global variable over COM: its address, size and size with redzone, the variable
 * and module names, a dynamic-init value, and the source file, line and column. Strings arrive as
 * BSTRs and are converted to managed strings by the marshaler.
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
    [Guid("95B5B7D0-28D1-4ACE-881C-30361F3CE492")]
    [TypeIdentifier()]
    public interface IASanGlobalVariable
    {
        [DispId(1)]
        ulong Address { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(2)]
        ulong Size { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        ulong SizeWithRedzone { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(4)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(5)]
        string ModuleName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// HasDynamicInit is a ulong rather than a bool, so test it against zero instead of casting
        /// it.
        /// </summary>
        [DispId(6)]
        ulong HasDynamicInit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(7)]
        string SourceFileName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// SourceLine and SourceColumn are signed int, unlike the unsigned address and size fields.
        /// </summary>
        [DispId(8)]
        int SourceLine { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(9)]
        int SourceColumn { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// HasSourceLocation is a separate flag; the interface enforces no link to the three source
        /// members, so read it before relying on them.
        /// </summary>
        [DispId(10)]
        bool HasSourceLocation { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
