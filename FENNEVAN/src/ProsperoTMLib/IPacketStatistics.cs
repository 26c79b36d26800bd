using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
  {
  /// <summary>
  /// Get network packet statistics.
  /// </summary>
  [TypeIdentifier, Guid("9275879C-A314-4189-888C-4446A8671EBB")]
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface IPacketStatistics
    {
    /// <summary>
    /// Get the total number of bytes received by the driver.
    /// </summary>
    [DispId (1)]
     UInt64 AllBytes { [MethodImpl (MethodImplOptions.InternalCall)][DispId (1)]get; }
 
    /// <summary>
    /// Get the total number of packets received by the driver.
    /// </summary>
    [DispId (2)]
     UInt64 AllPackets { [MethodImpl (MethodImplOptions.InternalCall)][DispId (2)]get; }
 
    /// <summary>
    /// Get the number of broadcast bytes received by the driver.
    /// </summary>
    [DispId (3)]
     UInt64 BroadcastBytes { [MethodImpl (MethodImplOptions.InternalCall)][DispId (3)]get; }
 
    /// <summary>
    /// Get the number of broadcast packets received by the driver.
    /// </summary>
    [DispId (4)]
     UInt64 BroadcastPackets { [MethodImpl (MethodImplOptions.InternalCall)][DispId (4)]get; }
 
    /// <summary>
    /// Get the number of multicast bytes received by the driver.
    /// </summary>
    [DispId (5)]
     UInt64 MulticastBytes { [MethodImpl (MethodImplOptions.InternalCall)][DispId (5)]get; }
 
    /// <summary>
    /// Get the number of multicast packets received by the driver.
    /// </summary>
    [DispId (6)]
     UInt64 MulticastPackets { [MethodImpl (MethodImplOptions.InternalCall)][DispId (6)]get; }
 
    /// <summary>
    /// Get the number of packets dropped during reception due to lack of receive buffers.
    /// </summary>
    [DispId (7)]
     UInt64 DroppedPackets { [MethodImpl (MethodImplOptions.InternalCall)][DispId (7)]get; }
 
    /// <summary>
    /// Get the number of packets that failed reception due to hardware or software errors.
    /// </summary>
    [DispId (8)]
     UInt64 ErrorPackets { [MethodImpl (MethodImplOptions.InternalCall)][DispId (8)]get; }
 
    }
  }
