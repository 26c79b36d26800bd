/*
 * Target event, extending ITargetEvent, that carries a connection info object and a disconnect
 * reason. Its own DispIds start at 2.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("918891E0-B258-4956-9C3B-283F2729EF14")]
	[TypeIdentifier]
	public interface IConnectionStateChangedEvent : ITargetEvent
	{
		/// <summary>
		/// Returned as a COM interface pointer, so reading its fields makes further COM calls.
		/// </summary>
		[DispId(2)]
		IConnectionInfo ConnectionInfo
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(3)]
		eDisconnectReason Reason
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
