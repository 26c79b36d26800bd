/*
 * Interface flags, each a single bit so they combine with |; for example UP | RUNNING | MULTICAST
 * is 1 + 64 + 512 = 577.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("B0AAF750-4771-47FF-8945-7A647722A643")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eNetworkInterfaceFlags")]
public enum eNetworkInterfaceFlags
{
    NETWORK_INTERFACE_FLAG_UP = 1,
    NETWORK_INTERFACE_FLAG_BROADCAST = 2,
    NETWORK_INTERFACE_FLAG_LOOPBACK = 8,
    NETWORK_INTERFACE_FLAG_POINT_TO_POINT = 16,
    NETWORK_INTERFACE_FLAG_RUNNING = 64,
    NETWORK_INTERFACE_FLAG_MULTICAST = 512,
    /// <summary>
    /// STATIC and INTERNET are bits 23 and 24, far above the low flags.
    /// </summary>
    NETWORK_INTERFACE_FLAG_STATIC = 8388608,
    NETWORK_INTERFACE_FLAG_INTERNET = 16777216
}
