/*
 * Read-only COM view of an Apr error that extends IAmprErrorInfo. Its eight members match
 * IAmmErrorInfo at the same DispIds but under another Guid. Code handling both kinds must
 * therefore test for each interface on its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("DDA286A1-2B1C-4034-89BB-69FD5500B913")]
	[TypeIdentifier]
	public interface IAprErrorInfo : IAmprErrorInfo
	{
		[DispId(2)]
		ushort Location
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(3)]
		byte Priority
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(4)]
		uint SubmitId
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(5)]
		uint Offset
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(6)]
		int ErrorCode
		{
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// ErrorInfo is 64 bits wide while ErrorCode is a signed 32-bit int. Keep both types as
		/// declared, since each getter writes a value of exactly that size.
		/// </summary>
		[DispId(7)]
		ulong ErrorInfo
		{
			[DispId(7)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(8)]
		ulong Start
		{
			[DispId(8)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(9)]
		byte Opcode
		{
			[DispId(9)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
