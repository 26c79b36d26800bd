/*
 * COM collection of application views. It can be looped with foreach through IEnumerable or
 * indexed with a uint.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("240A2678-F18A-4DC1-88F4-9373C33B17BF")]
	[TypeIdentifier]
	public interface IApplicationInfoCollection : IEnumerable
	{
		/// <summary>
		/// DispId 0 marks the default member, so late-bound callers can index without naming the
		/// property.
		/// </summary>
		[DispId(0)]
		IApplicationInfo this[[In] uint Index]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
