/*
 * Read-only COM view of one socket: its identity, queue lengths, endpoints, state, throughput and
 * dropped-packet counters. Each getter carries a DispId for late-bound calls. Early-bound calls
 * use vtable slots in declaration order, so the order of this list matters as much as the DispIds.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("7E8D28CE-D777-4BC7-922A-8D608553B21A")]
    public interface ISocketInfo
    {
        [DispId(1)]
        string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2)]
        uint ProcessId { [DispId(2)] get; }
        [DispId(3)]
        uint SocketId { [DispId(3)] get; }
        [DispId(4)]
        eSocketType SocketType { [DispId(4)] get; }
        [DispId(5)]
        int Policy { [DispId(5)] get; }
        [DispId(6)]
        int Priority { [DispId(6)] get; }
        [DispId(7)]
        int RecvQueueLength { [DispId(7)] get; }
        [DispId(8)]
        int SendQueueLength { [DispId(8)] get; }
        /// <summary>
        /// Addresses come back as COM interface pointers rather than strings, so callers read them
        /// through IIPAddress members.
        /// </summary>
        [DispId(9)]
        IIPAddress LocalAddress { [DispId(9)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(10)]
        IIPAddress RemoteAddress { [DispId(10)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Port getters return ushort, so values stay in the 0 to 65535 range with no sign to
        /// handle.
        /// </summary>
        [DispId(11)]
        ushort LocalPort { [DispId(11)] get; }
        [DispId(12)]
        ushort RemotePort { [DispId(12)] get; }
        [DispId(13)]
        ushort LocalVirtualPort { [DispId(13)] get; }
        [DispId(14)]
        ushort RemoteVirtualPort { [DispId(14)] get; }
        [DispId(15)]
        eSocketState State { [DispId(15)] get; }
        [DispId(16)]
        eSocketFlags Flags { [DispId(16)] get; }
        /// <summary>
        /// Speed, buffer and dropped-packet values are signed int, unlike the unsigned ProcessId
        /// and SocketId, so negative values can occur.
        /// </summary>
        [DispId(17)]
        int CurrentUploadSpeed { [DispId(17)] get; }
        [DispId(18)]
        int CurrentDownloadSpeed { [DispId(18)] get; }
        [DispId(19)]
        int MaximumUploadSpeed { [DispId(19)] get; }
        [DispId(20)]
        int MaximumDownloadSpeed { [DispId(20)] get; }
        [DispId(21)]
        int BandwidthControlledUploadSpeed { [DispId(21)] get; }
        [DispId(22)]
        int BandwidthControlledDownloadSpeed { [DispId(22)] get; }
        [DispId(23)]
        int RecvBufferSize { [DispId(23)] get; }
        [DispId(24)]
        int SendBufferSize { [DispId(24)] get; }
        [DispId(25)]
        int DroppedSendPackets { [DispId(25)] get; }
        [DispId(26)]
        int DroppedRecvPackets { [DispId(26)] get; }
    }
}
