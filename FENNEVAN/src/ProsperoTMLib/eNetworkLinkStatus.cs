/*
 * Link status codes built from bits: 1 is ON, 2 full duplex, 4 auto, and bits 16 to 512 each name
 * a speed.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("D906F901-562C-4983-AD6F-B9173B74495D")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eNetworkLinkStatus")]
public enum eNetworkLinkStatus
{
    NETWORK_LINK_STATUS_OFF = 0,
    NETWORK_LINK_STATUS_ON = 1,
    NETWORK_LINK_STATUS_FULL_DUPLEX = 2,
    NETWORK_LINK_STATUS_AUTO = 4,
    NETWORK_LINK_STATUS_10M = 16,
    /// <summary>
    /// Speed members add the ON and duplex bits: 17 is 16 | 1 for half duplex, and 19 is 16 | 2 | 1
    /// for full duplex.
    /// </summary>
    NETWORK_LINK_STATUS_10M_HALF_DUPLEX = 17,
    NETWORK_LINK_STATUS_10M_FULL_DUPLEX = 19,
    NETWORK_LINK_STATUS_100M = 32,
    NETWORK_LINK_STATUS_100M_HALF_DUPLEX = 33,
    NETWORK_LINK_STATUS_100M_FULL_DUPLEX = 35,
    NETWORK_LINK_STATUS_1G = 64,
    /// <summary>
    /// From 1G upward only full-duplex forms exist, each being the speed bit plus 3.
    /// </summary>
    NETWORK_LINK_STATUS_1G_FULL_DUPLEX = 67,
    NETWORK_LINK_STATUS_2G5 = 128,
    NETWORK_LINK_STATUS_2G5_FULL_DUPLEX = 131,
    NETWORK_LINK_STATUS_5G = 256,
    NETWORK_LINK_STATUS_5G_FULL_DUPLEX = 259,
    NETWORK_LINK_STATUS_10G = 512,
    NETWORK_LINK_STATUS_10G_FULL_DUPLEX = 515
}
