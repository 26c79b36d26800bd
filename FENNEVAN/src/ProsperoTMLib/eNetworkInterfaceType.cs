/*
 * Interface kinds; UNKNOWN is zero, so an unset value reads as unknown rather than as Ethernet or
 * WLAN.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("0E0BF444-5B3C-407D-BD4A-DAFBD657EFD3")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eNetworkInterfaceType")]
public enum eNetworkInterfaceType
{
    NETWORK_INTERFACE_TYPE_UNKNOWN = 0,
    NETWORK_INTERFACE_TYPE_ETHERNET = 1,
    NETWORK_INTERFACE_TYPE_WLAN = 2
}
