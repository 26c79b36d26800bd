/*
 * Read-write COM settings for spawning an application: flags, main ELF path, file-system device,
 * executable overlay and flexible memory size. Each property pairs a getter and a setter at one
 * DispId, as a dispatch property get/put pair, and every access is its own COM call. Member order
 * fixes the vtable slots for early-bound calls, so adding or reordering members here breaks those
 * calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("D337806B-F780-402A-BF40-7AD20EC52D72")]
	[TypeIdentifier]
	public interface IApplicationSpawnParameters
	{
		[DispId(1)]
		eProcessSpawnFlags Flags
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(2)]
		string MainElf
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			// The setter is marked [In] only, so the .NET string is marshaled out as a BSTR and
			// nothing flows back into the caller's string.
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		eFileSystemDevice FileSystemDevice
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(4)]
		string ExecutableOverlay
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Held as a ulong, so sizes above 4 GiB fit.
		/// </summary>
		[DispId(5)]
		ulong FlexibleMemorySize
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
	}
}
