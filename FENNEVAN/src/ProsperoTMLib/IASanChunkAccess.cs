/*
 * Describes an access relative to a heap chunk through a COM interface: the faulting address, a
 * signed offset, the chunk start and size, the access and allocation kinds, and a requested
 * alignment.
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
    [Guid("B3F12D3F-311F-4B2C-882A-72B3EDEC5E78")]
    [TypeIdentifier()]
    public interface IASanChunkAccess
    {
        [DispId(1)]
        ulong BadAddress { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Offset is the only signed field here. The other values are ulong, so subtracting 0x1010
        /// from 0x1000 in ulong yields 0xFFFFFFFFFFFFFFF0, whereas a long can hold -16 directly.
        /// </summary>
        [DispId(2)]
        long Offset { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        ulong ChunkBegin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(4)]
        ulong ChunkSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(5)]
        eASanAccessType AccessType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(6)]
        eASanAllocationType AllocationType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(7)]
        ulong UserRequestedAlignment { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
