using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about a name/value pair.
  /// </summary>
  [TypeIdentifier, Guid("B872EACB-FF93-4FCE-ABA7-651B65B79B61")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface INameValuePair
    {
    /// <summary>
    /// Get the name of this name/value pair.
    /// </summary>
    [DispId (1)]
     string Name { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the value of this name/value pair as a string.
    /// </summary>
    [DispId (3)]
     string ValueString { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    }
  }
