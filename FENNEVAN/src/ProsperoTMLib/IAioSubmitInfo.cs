/*
 * Read-only COM view of one Aio submission: its id, plus its state, priority and command as enums.
 * Its requests come back as a separate collection object, so reading them takes further COM calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("AF1E0A48-F91A-4470-A5FB-A9BBAFEC51C8")]
	[TypeIdentifier]
	public interface IAioSubmitInfo
	{
		[DispId(1)]
		uint Id
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(2)]
		eAioState Status
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(3)]
		eAioPriority Priority
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(4)]
		eAioCommand Command
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Marshaled as a COM interface pointer, so each read hands back a collection object rather
		/// than a copied list.
		/// </summary>
		[DispId(5)]
		IAioRequestInfoCollection Requests
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
