using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about a mutex.
  /// </summary>
  [TypeIdentifier, Guid("8AB24381-1234-4F3F-866E-FE3B5DB0AAAB")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IMutexInfo
    {
    /// <summary>
    /// Get kernel id of the mutex object.
    /// </summary>
    [DispId (1)]
     uint KernelId { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)]get; }
 
    /// <summary>
    /// Get unique application-assigned ID of the mutex object.
    /// </summary>
    [DispId (2)]
     ulong Id { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)]get; }
 
    /// <summary>
    /// Get the application-assigned name of the mutex object.
    /// </summary>
    [DispId (3)]
     string Name { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the type of mutex object.
    /// </summary>
    [DispId (4)]
     eSyncObjectType Type { [MethodImpl (MethodImplOptions.InternalCall)][DispId (4)]get; }
 
    /// <summary>
    /// Get the attribute protocol of the mutex object.
    /// </summary>
    [DispId (5)]
     eMutexAttributeProtocol AttributeProtocol { [MethodImpl (MethodImplOptions.InternalCall)][DispId (5)]get; }
 
    /// <summary>
    /// Get the attribute type of the mutex object.
    /// </summary>
    [DispId (6)]
     eMutexAttributeType AttributeType { [MethodImpl (MethodImplOptions.InternalCall)][DispId (6)]get; }
 
    /// <summary>
    /// Get highest possible priority of the thread that can acquire the mutex object (priority ceiling).
    /// </summary>
    [DispId (7)]
     uint Ceiling { [MethodImpl (MethodImplOptions.InternalCall)][DispId (7)]get; }
 
    /// <summary>
    /// Get the kernel id of the thread that owns the mutex object, or zero if it is not owned.
    /// </summary>
    [DispId (8)]
     ulong Owner { [MethodImpl (MethodImplOptions.InternalCall)][DispId (8)]get; }
 
    /// <summary>
    /// Get the number of times that the mutex object has been acquired.
    /// </summary>
    [DispId (9)]
     uint Count { [MethodImpl (MethodImplOptions.InternalCall)][DispId (9)]get; }
 
    /// <summary>
    /// Get an array of kernel ids of the threads that are waiting to acquire the mutex object.
    /// </summary>
    [DispId (10)]
     Array Waiters { [MethodImpl (MethodImplOptions.InternalCall)][DispId (10)][return: MarshalAs (UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI8)]get; }
 
    }
  }
