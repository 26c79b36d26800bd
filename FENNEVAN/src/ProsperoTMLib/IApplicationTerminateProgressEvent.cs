/*
 * COM debugging event that extends IDebuggingEvent with the int id of an application. Its own
 * DispIds start at 5.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("D25FFA31-613E-4DB6-A18F-4D189B76D2B3")]
	[TypeIdentifier]
	public interface IApplicationTerminateProgressEvent : IDebuggingEvent
	{
		[DispId(5)]
		int ApplicationId
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
