using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about a loaded process module.
  /// </summary>
  [TypeIdentifier, Guid("79EE65BC-D495-41F7-9091-C5C62096F1C5")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IModuleInfo
    {
    /// <summary>
    /// Get the ID of a module.
    /// </summary>
    [DispId (1)]
     ulong Id { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)]get; }
 
    /// <summary>
    /// Get the SDK version used to build the module.
    /// </summary>
    [DispId (3)]
     string SdkVersionString { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the module version.
    /// </summary>
    [DispId (4)]
     ushort Version { [MethodImpl (MethodImplOptions.InternalCall)][DispId (4)]get; }
 
    /// <summary>
    /// Get the module type.
    /// </summary>
    [DispId (5)]
     eModuleType Type { [MethodImpl (MethodImplOptions.InternalCall)][DispId (5)]get; }
 
    /// <summary>
    /// Get the module initialization function address.
    /// </summary>
    [DispId (6)]
     ulong InitFnAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (6)]get; }
 
    /// <summary>
    /// Get the module termination function address.
    /// </summary>
    [DispId (7)]
     ulong FiniFnAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (7)]get; }
 
    /// <summary>
    /// Get the number of processes using this module.
    /// </summary>
    [DispId (8)]
     uint ReferenceCount { [MethodImpl (MethodImplOptions.InternalCall)][DispId (8)]get; }
 
    /// <summary>
    /// Get the module status.
    /// </summary>
    [DispId (9)]
     eModuleStatus Status { [MethodImpl (MethodImplOptions.InternalCall)][DispId (9)]get; }
 
    /// <summary>
    /// Get the module flags.
    /// </summary>
    [DispId (10)]
     eModuleFlags Flags { [MethodImpl (MethodImplOptions.InternalCall)][DispId (10)]get; }
 
    /// <summary>
    /// Get the TLS index created when the module was loaded.
    /// </summary>
    [DispId (11)]
     uint TlsIndex { [MethodImpl (MethodImplOptions.InternalCall)][DispId (11)]get; }
 
    /// <summary>
    /// Get the human-readable name of the module.
    /// </summary>
    [DispId (13)]
     string Name { [MethodImpl (MethodImplOptions.InternalCall)][DispId (13)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the filename this module was loaded from, inclusive of the full path.
    /// </summary>
    [DispId (14)]
     string LoadPath { [MethodImpl (MethodImplOptions.InternalCall)][DispId (14)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the filename of the module when it was used to build the application.
    /// </summary>
    [DispId (15)]
     string OriginalFilename { [MethodImpl (MethodImplOptions.InternalCall)][DispId (15)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the information about each of the modules segments.
    /// </summary>
    [DispId (17)]
     Array SegmentInfoList { [MethodImpl (MethodImplOptions.InternalCall)][DispId (17)]get; }
 
    /// <summary>
    /// Get the native platform ID of the module.
    /// </summary>
    [DispId (22)]
     eNativePlatform NativePlatform { [MethodImpl (MethodImplOptions.InternalCall)][DispId (22)]get; }
 
    }
  }
