/*
 * Base COM interface that IAmmErrorInfo and IAprErrorInfo both extend. Its only member is Type at
 * DispId 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("476425B0-F613-4317-B9EC-262949B5F1BA")]
	[TypeIdentifier]
	public interface IAmprErrorInfo
	{
		[DispId(1)]
		eAmprErrorInfoType Type
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
