/*
 * Read-only COM view of a thread: its numeric id, name, stack trace and parent thread. Each getter
 * is a separate call into the COM object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("3110BFA7-46E2-4B0D-BA75-EAE2C0793591")]
	[TypeIdentifier]
	public interface IASanThreadInfo
	{
		[DispId(1)]
		uint Id
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(2)]
		string Name
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(3)]
		IASanStackTrace Stack
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Returns another IASanThreadInfo, so callers can walk from thread to parent one COM call
		/// at a time.
		/// </summary>
		[DispId(4)]
		IASanThreadInfo Parent
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
