using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get information about a network interface.
  /// </summary>
  [TypeIdentifier, Guid("0D0AAA72-AFC6-41FC-89FB-33D93F4141F1")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface INetworkInterface
    {
    /// <summary>
    /// Get the name of the interface.
    /// </summary>
    [DispId (1)]
     string InterfaceName { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the name of the interface.
    /// </summary>
    [DispId (2)]
     string DestinationInterfaceName { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)][return: MarshalAs (UnmanagedType.BStr)]get; }
 
    /// <summary>
    /// Get the index of the interface.
    /// </summary>
    [DispId (3)]
     Int32 InterfaceIndex { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)]get; }
 
    /// <summary>
    /// Get the index of the interface.
    /// </summary>
    [DispId (4)]
     Int32 DestinationInterfaceIndex { [MethodImpl (MethodImplOptions.InternalCall)][DispId (4)]get; }
 
    /// <summary>
    /// Get the IP address of the interface.
    /// </summary>
    [DispId (5)]
     INetworkInterfaceAddresses InterfaceAddresses { [MethodImpl (MethodImplOptions.InternalCall)][DispId (5)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the auto-configured IP address of the interface.
    /// </summary>
    [DispId (6)]
     INetworkInterfaceAddresses AutoIPAddresses { [MethodImpl (MethodImplOptions.InternalCall)][DispId (6)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the flags for the network interface.
    /// </summary>
    [DispId (7)]
     eNetworkInterfaceFlags Flags { [MethodImpl (MethodImplOptions.InternalCall)][DispId (7)]get; }
 
    /// <summary>
    /// Get the interface type.
    /// </summary>
    [DispId (8)]
     eNetworkInterfaceType Type { [MethodImpl (MethodImplOptions.InternalCall)][DispId (8)]get; }
 
    /// <summary>
    /// Get the MAC address of the ethernet adapter.
    /// </summary>
    [DispId (9)]
     Object MacAddress { [MethodImpl (MethodImplOptions.InternalCall)][DispId (9)][return: MarshalAs (UnmanagedType.Struct)]get; }
 
    /// <summary>
    /// Get the MTU value for the ethernet driver.
    /// </summary>
    [DispId (10)]
     Int32 MTU { [MethodImpl (MethodImplOptions.InternalCall)][DispId (10)]get; }
 
    /// <summary>
    /// Get the max MTU value for the ethernet driver.
    /// </summary>
    [DispId (11)]
     Int32 MaxMTU { [MethodImpl (MethodImplOptions.InternalCall)][DispId (11)]get; }
 
    /// <summary>
    /// Get packet statistics for the interface's driver.
    /// </summary>
    [DispId (12)]
     IListPacketStatistics DriverStatistics { [MethodImpl (MethodImplOptions.InternalCall)][DispId (12)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get packet statistics for the network emulator.
    /// </summary>
    [DispId (14)]
     IListPacketStatistics EmulatorStatistics { [MethodImpl (MethodImplOptions.InternalCall)][DispId (14)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the status of the network cable.
    /// </summary>
    [DispId (16)]
     eNetworkLinkStatus LinkStatus { [MethodImpl (MethodImplOptions.InternalCall)][DispId (16)]get; }
 
    /// <summary>
    /// Get the total time in seconds spent transmitting and receiving packets on this interface.
    /// </summary>
    [DispId (18)]
     Int32 TotalUseTimer { [MethodImpl (MethodImplOptions.InternalCall)][DispId (18)]get; }
 
    /// <summary>
    /// Get the max monitored upload speed in bits per second since the last value reset.
    /// </summary>
    [DispId (19)]
     Int32 CurrentUploadSpeed { [MethodImpl (MethodImplOptions.InternalCall)][DispId (19)]get; }
 
    /// <summary>
    /// Get the max monitored download speed in bits per second since the last value reset.
    /// </summary>
    [DispId (20)]
     Int32 CurrentDownloadSpeed { [MethodImpl (MethodImplOptions.InternalCall)][DispId (20)]get; }
 
    /// <summary>
    /// Get the max monitored upload speed in bits per second.
    /// </summary>
    [DispId (21)]
     Int32 MaximumUploadSpeed { [MethodImpl (MethodImplOptions.InternalCall)][DispId (21)]get; }
 
    /// <summary>
    /// Get the max monitored download speed in bits per second.
    /// </summary>
    [DispId (22)]
     Int32 MaximumDownloadSpeed { [MethodImpl (MethodImplOptions.InternalCall)][DispId (22)]get; }
 
    /// <summary>
    /// Get the normal IPv6 interface address.
    /// </summary>
    [DispId (23)]
     INetworkInterfaceIPv6Addresses NormalIPv6Addresses { [MethodImpl (MethodImplOptions.InternalCall)][DispId (23)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    /// <summary>
    /// Get the link-local IPv6 interface address.
    /// </summary>
    [DispId (24)]
     INetworkInterfaceIPv6Addresses LinkLocalIPv6Addresses { [MethodImpl (MethodImplOptions.InternalCall)][DispId (24)][return: MarshalAs (UnmanagedType.Interface)]get; }
 
    }
  }
