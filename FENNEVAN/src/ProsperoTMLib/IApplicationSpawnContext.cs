/*
 * COM handle for a spawn, with one call, WaitComplete, that takes a uint timeout and returns a
 * bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("DF01C271-24F3-4587-9C23-6C1A4C41C07E")]
	[TypeIdentifier]
	public interface IApplicationSpawnContext
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool WaitComplete([In] uint uTimeout);
	}
}
