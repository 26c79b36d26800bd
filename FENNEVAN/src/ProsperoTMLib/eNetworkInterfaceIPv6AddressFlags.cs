/*
 * IPv6 address flag masks, each one bit, tested with & against an address's flags.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("0A4FB6B0-4C73-4973-9391-25630DE4F0A5")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eNetworkInterfaceIPv6AddressFlags")]
public enum eNetworkInterfaceIPv6AddressFlags
{
    NETWORK_INTERFACE_IPV6_ADDRESS_TENTATIVE_MASK = 2,
    NETWORK_INTERFACE_IPV6_ADDRESS_DUPLICATE_MASK = 4,
    NETWORK_INTERFACE_IPV6_ADDRESS_ASSIGNED_BY_AUTOCONF_MASK = 268435456,
    NETWORK_INTERFACE_IPV6_ADDRESS_RA_ENABLED_MASK = 536870912,
    NETWORK_INTERFACE_IPV6_ADDRESS_RAM_FLAG_MASK = 1073741824,
    /// <summary>
    /// Bit 31 (0x80000000) is held as a negative int, so a flags value with it set is below zero.
    /// </summary>
    NETWORK_INTERFACE_IPV6_ADDRESS_RAO_FLAG_MASK = -2147483648
}
