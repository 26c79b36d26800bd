/*
 * Separate COM interface with one more read-write spawn setting, a 64-bit extended direct memory
 * size. Casting an object to it triggers QueryInterface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("8A24D2BB-993A-4250-B0B1-DB7C1FA2C1A9")]
	[TypeIdentifier]
	public interface IApplicationSpawnParameters2
	{
		[DispId(1)]
		ulong ExtendedDirectMemorySize
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
	}
}
