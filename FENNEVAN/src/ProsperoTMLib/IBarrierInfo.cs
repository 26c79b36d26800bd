/*
 * Read-only COM view of one barrier sync object: its kernel id, 64-bit id, name, sync object type,
 * a count and its waiters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("3E5770AF-028D-4077-9CC6-2F1B5067E764")]
	[TypeIdentifier]
	public interface IBarrierInfo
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

		[DispId(5)]
		uint Count
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The VT_UI8 SAFEARRAY arrives as an Array whose elements are ulong, the same width as Id.
		/// </summary>
		[DispId(6)]
		Array Waiters
		{
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI8)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
