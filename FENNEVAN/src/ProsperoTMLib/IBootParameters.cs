/*
 * Read-only COM view of boot settings, exposing only the release check mode as an enum.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("EB2BEFB9-261B-4472-901E-CBAAB74013AD")]
	[TypeIdentifier]
	public interface IBootParameters
	{
		[DispId(1)]
		eReleaseCheckMode ReleaseCheckMode
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
