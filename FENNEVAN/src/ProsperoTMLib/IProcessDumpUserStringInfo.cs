using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about a user-defined string.
  /// </summary>
  [TypeIdentifier, Guid("C2C4DFD3-5510-412A-BEFF-6C787E20C011")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IProcessDumpUserStringInfo
    {
    /// <summary>
    /// Get the index of this user-defined string.
    /// </summary>
    [DispId (1)]
     UInt32 Index { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)]get; }
 
    /// <summary>
    /// Get this user-defined string.
    /// </summary>
    [DispId (2)]
     string UserString { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    }
  }
