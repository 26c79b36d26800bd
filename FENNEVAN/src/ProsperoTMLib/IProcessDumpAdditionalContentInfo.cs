using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about additional content.
  /// </summary>
  [TypeIdentifier, Guid("67218475-31DF-4E53-8AB8-E1DD7EA13F4D")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IProcessDumpAdditionalContentInfo
    {
    /// <summary>
    /// Get the flags value for this additional content.
    /// </summary>
    [DispId (1)]
     eProcessDumpAdditionalContentInfoFlags Flags { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)]get; }
 
    /// <summary>
    /// Get the contents ID.
    /// </summary>
    [DispId (2)]
     string ContentId { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the contents version.
    /// </summary>
    [DispId (3)]
     string ContentVersion { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the pubtool version.
    /// </summary>
    [DispId (4)]
     string PubtoolVersion { [MethodImpl (MethodImplOptions.InternalCall)][DispId (4)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the installed software GUI version.
    /// </summary>
    [DispId (5)]
     string InstalledSoftwareGuiVersion { [MethodImpl (MethodImplOptions.InternalCall)][DispId (5)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the mountpoint information.
    /// </summary>
    [DispId (6)]
     string MountpointInfo { [MethodImpl (MethodImplOptions.InternalCall)][DispId (6)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    }
  }
