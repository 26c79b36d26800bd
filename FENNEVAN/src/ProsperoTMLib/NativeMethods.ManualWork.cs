/*
 * Managed copies of record types from the target manager COM library. TypeIdentifier marks each
 * struct as equivalent to the library type with the given identifier and name. Sequential layout
 * with 8-byte packing keeps the field order and alignment of the native record, so fields must not
 * be reordered or resized.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    /// <summary>
    /// With Pack = 8 this record is 16 bytes: Start at offset 0 and BufferSize at offset 8.
    /// </summary>
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.AmmCommandBuffer")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("81336167-A51C-4EC3-8B3D-0680A058BFB2")]
    public struct AmmCommandBuffer
    {
        public ulong Start;
        public ulong BufferSize;
    }

    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.AmmCommandBufferInfo")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("6763A7FD-A532-4314-B103-A448C6884A03")]
    public struct AmmCommandBufferInfo
    {
        /// <summary>
        /// Priority takes 4 bytes, so 4 bytes of padding come before Offset, which sits at offset
        /// 8.
        /// </summary>
        public uint Priority;
        public ulong Offset;
        public Array AmmCommandBuffer;
    }

    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.ApplicationInfo")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("8AB0154F-1A2B-4CBA-BE44-F5C1A616C321")]
    public struct ApplicationInfo
    {
        public Int32 Id;
        public eApplicationState State;
        /// <summary>
        /// BStr fields are marshaled as COM BSTR strings, here and in the structs below.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string TitleId;
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        public eTitleInfoFlags TitleInfoFlags;
        /// <summary>
        /// Marshaled as a COM SAFEARRAY of unsigned 32-bit integers, so the managed Array holds
        /// UInt32 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UINT)]
        public Array /* of UInt32*/ ProcessIds;
        public eApplicationCategoryFlags Category;
        public eApplicationFlags ApplicationFlags;
    }

    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.AprCommandBuffer")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("9AFDC3B8-FBFF-49B0-B30E-E8815168FAF5")]
    public struct AprCommandBuffer
    {
        public ulong Start;
        public ulong BufferSize;
        /// <summary>
        /// Id follows two ulongs at offset 16, and the struct is padded from 20 to 24 bytes to keep
        /// 8-byte alignment.
        /// </summary>
        public uint Id;
    }

    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.AprCommandBufferInfo")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("68AD0E3D-E9F0-4C1D-9B08-14FF3F24C1CD")]
    public struct AprCommandBufferInfo
    {
        public uint Priority;
        public ulong Offset;
        public Array AprCommandBuffer;
    }

    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.CommandLineArgsResponse")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("2F0EFB53-09A1-4998-B6B2-0EB2E99E720F")]
    public struct CommandLineArgsResponse
    {
        /// <summary>
        /// UnmanagedType.Error marshals this Int32 as an HRESULT, so Result carries a COM status
        /// code rather than a count.
        /// </summary>
        [MarshalAs(UnmanagedType.Error)]
        public Int32 Result;
        /// <summary>
        /// A SAFEARRAY of BSTR, so each element arrives as a managed string.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        public Array /* of string*/ Argv;
    }

    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.ExternalVirtualMemoryInfo")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("75906AC9-FE44-4E70-ABD3-E420AE1B0360")]
    public struct ExternalVirtualMemoryInfo
    {
        public uint ProcessId;
        public VirtualMemoryInfo Info;
    }

    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.ExternalVirtualMemoryInfo2")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("297E2988-C26D-40F5-B336-D31C1490E126")]
    public struct ExternalVirtualMemoryInfo2
    {
        public uint ProcessId;
        public VirtualMemoryInfo2 Info;
    }

    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.FileDescriptorInfo")]
    [StructLayout(LayoutKind.Sequential, Pack = 8), Guid("33F99493-99F0-48C6-9DEF-8D1E5B759739")]
    public struct FileDescriptorInfo
    {
        /// <summary>
        /// FileDescriptor and Attributes are followed by further fields that keep the native order,
        /// with Path as a BSTR at the end.
        /// </summary>
        public int FileDescriptor;
        public eFileInfoAttributes Attributes;
        public eFileOpenFlags Flag;
        public uint Mode;
        public ulong FilePosition;
        public ulong FileSize;
        [MarshalAs(UnmanagedType.BStr)]
        public string Path;
    }
}
