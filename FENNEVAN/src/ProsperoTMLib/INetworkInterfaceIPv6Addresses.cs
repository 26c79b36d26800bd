using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about a network interface's IPv6 address.
  /// </summary>
  [TypeIdentifier, Guid("917064A9-1210-4740-B687-6EA36C2B4C3E")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface INetworkInterfaceIPv6Addresses
    {
    /// <summary>
    /// Get the local address of the interface.
    /// </summary>
    [DispId (1)]
     IIPAddress LocalAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the prefix length of the IPv6 network address.
    /// </summary>
    [DispId (2)]
     UInt32 PrefixLength { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)]get; }
 
    /// <summary>
    /// Get the flags for this interface.
    /// </summary>
    [DispId (3)]
     eNetworkInterfaceIPv6AddressFlags Flags { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)]get; }
 
    }
  }
