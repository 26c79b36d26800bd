using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about a network interface's address.
  /// </summary>
  [TypeIdentifier, Guid("D039D1D5-3E17-471D-AEFC-19B12204384D")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface INetworkInterfaceAddresses
    {
    /// <summary>
    /// Get the local address of the interface.
    /// </summary>
    [DispId (1)]
     IIPAddress LocalAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the destination address of the interface.
    /// </summary>
    [DispId (2)]
     IIPAddress DestinationAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the broadcast address of the interface.
    /// </summary>
    [DispId (3)]
     IIPAddress BroadcastAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the netmask of this network address.
    /// </summary>
    [DispId (4)]
     IIPAddress NetmaskAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (4)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    }
  }
