/*
 * Surfaces a calloc overflow report over COM: a score, a thread id, a stack trace, and the Count
 * and Size values as unsigned 64-bit numbers.
 */
using System;
using System.Xml.XPath;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("7FA966F1-4B50-4AF0-9C39-52CC64A58ADC")]
    [TypeIdentifier()]
    public interface IASanCallocOverflowError
    {
        [DispId(1)]
        IASanScarinessScore ScarinessScore { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(2)]
        uint ThreadId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(3)]
        IASanStackTrace Stack { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Multiplying Count by Size in C# needs checked arithmetic to notice overflow:
        /// checked(Count * Size) with 0x100000000 and 0x100000001 throws OverflowException, while
        /// unchecked it silently wraps to 0x100000000.
        /// </summary>
        [DispId(4)]
        ulong Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(5)]
        ulong Size { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
    }
}
