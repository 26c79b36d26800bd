/*
 * Separate COM interface giving the loaded applications as a SAFEARRAY of VT_INT. Its elements are
 * int, the same type as IApplicationInfo.Id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("F0FB1ED1-0C5F-4253-9DC7-17295ACEAAF6")]
	[TypeIdentifier]
	public interface IConnectionInfo2
	{
		[DispId(1)]
		Array LoadedApplications
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_INT)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
