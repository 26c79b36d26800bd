/*
 * COM context with one call, Cancel, which returns nothing. A failing HRESULT surfaces as an
 * exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("D9234AB4-9BDF-4965-AAA3-066A56647377")]
	[TypeIdentifier]
	public interface ICancellableContext
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Cancel();
	}
}
