/*
 * Read-only COM view of one Aio request: a signed file descriptor plus a size and an offset. The
 * size and offset are 64-bit ulong values, so values past 4 GiB come back whole.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("10FFAB0C-C091-410B-ACEB-F4B5AC58F7CE")]
	[TypeIdentifier]
	public interface IAioRequestInfo
	{
		[DispId(1)]
		int FileDescriptor
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(2)]
		ulong Size
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(3)]
		ulong Offset
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
