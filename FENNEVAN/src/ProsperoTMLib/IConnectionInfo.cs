/*
 * Read-only COM view of a connection: its state, its availability and its current owner as a
 * string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("5600DCB3-6965-4CD7-8C07-F9E607E7A750")]
	[TypeIdentifier]
	public interface IConnectionInfo
	{
		[DispId(1)]
		eConnectionState ConnectionState
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(2)]
		eAvailability Availability
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The marshaler converts the returned BSTR to a .NET string and frees the BSTR, so callers
		/// only handle a string.
		/// </summary>
		[DispId(3)]
		string CurrentOwner
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
