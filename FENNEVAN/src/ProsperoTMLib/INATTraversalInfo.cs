using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get NAT traversal information.
  /// </summary>
  [TypeIdentifier, Guid("CC669FE4-70E8-42B7-9611-3478A35AB703")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface INATTraversalInfo
    {
    /// <summary>
    /// Get the NAT traversal flags.
    /// </summary>
    [DispId (1)]
     eNATTraversalFlags Flags { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)]get; }
 
    /// <summary>
    /// Get the NAT mapped IP address.
    /// </summary>
    [DispId (2)]
     IIPAddress MappedAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the delta between the local port and the external port number (external - local).
    /// </summary>
    [DispId (3)]
     Int32 Delta { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)]get; }
 
    }
  }
