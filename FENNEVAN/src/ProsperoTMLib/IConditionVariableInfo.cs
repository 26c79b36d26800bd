/*
 * Read-only COM view of one condition variable: its kernel id, 64-bit id, name, sync object type
 * and waiters. It mirrors IBarrierInfo but has no Count, so Waiters sits at DispId 5 instead of 6.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("DD10D9A0-9287-4435-80F5-834CA7B11677")]
	[TypeIdentifier]
	public interface IConditionVariableInfo
	{
		[DispId(1)]
		uint KernelId
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(2)]
		ulong Id
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(3)]
		string Name
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(4)]
		eSyncObjectType Type
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Elements of the returned Array are ulong, read from a VT_UI8 SAFEARRAY.
		/// </summary>
		[DispId(5)]
		Array Waiters
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI8)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
