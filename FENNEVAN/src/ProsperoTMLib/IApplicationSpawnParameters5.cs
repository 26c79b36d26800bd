/*
 * Further COM interface of read-write spawn settings: an override parameter string, a workspace
 * overlay string and a storage type enum. It stands apart from the other spawn parameter
 * interfaces. Casting an object to it calls QueryInterface, and the cast throws
 * InvalidCastException if the object lacks it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("10AF4EA4-6655-4FA1-89BE-F171E5DB047D")]
	[TypeIdentifier]
	public interface IApplicationSpawnParameters5
	{
		[DispId(1)]
		string OverrideParam
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(2)]
		string WorkspaceOverlay
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// An enum passed by value; the getter and setter share DispId 3 as a put/get pair.
		/// </summary>
		[DispId(3)]
		eStorageType StorageType
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
	}
}
