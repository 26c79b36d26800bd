/*
 * Read-only COM view of an Amm error that extends IAmprErrorInfo. The base interface uses DispId 1
 * for Type, so the members here start at 2 and the dispatch ids don't collide. It declares the
 * same members at the same DispIds as IAprErrorInfo, but under a different Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("0BB96F42-957F-47F8-98A1-42698AD32C89")]
	[TypeIdentifier]
	public interface IAmmErrorInfo : IAmprErrorInfo
	{
		/// <summary>
		/// Location is a ushort and Priority a byte, and the getters write exactly that width.
		/// Widening them here would change the marshaled signature.
		/// </summary>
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
