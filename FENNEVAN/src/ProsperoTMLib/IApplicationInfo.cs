/*
 * Read-only COM view of one application: its id, state, title id, name, title flags, category
 * flags, operation mode and process ids. The strings come back as BSTRs converted to .NET strings.
 * Each property read is its own COM call, so two reads can see different states.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
	[ComImport]
	[Guid("1DCDC3AA-2019-47DE-8F1A-46D8B4073BC7")]
	[TypeIdentifier]
	public interface IApplicationInfo
	{
		[DispId(1)]
		int Id
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(2)]
		eApplicationState State
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(3)]
		string TitleId
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(4)]
		string Name
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(5)]
		eTitleInfoFlags TitleInfoFlags
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The SAFEARRAY of VT_UINT arrives as a System.Array whose elements are uint values.
		/// </summary>
		[DispId(6)]
		Array ProcessIds
		{
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UINT)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(7)]
		eApplicationCategoryFlags Category
		{
			[DispId(7)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// DispId goes from 7 to 9 here. These ids must match the server's dispatch ids, so
		/// renumbering would make late-bound calls reach the wrong member.
		/// </summary>
		[DispId(9)]
		eApplicationOperationMode OperationMode
		{
			[DispId(9)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
