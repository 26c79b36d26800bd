/*
 * Mutex protocol choices, with NONE as zero and therefore the default, and INHERIT and PROTECT as
 * 1 and 2.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("CE8A6A30-86A0-4EFB-9852-756D04B79B18")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eMutexAttributeProtocol")]
public enum eMutexAttributeProtocol
{
    MUTEX_ATTRIBUTE_PROTOCOL_NONE = 0,
    MUTEX_ATTRIBUTE_PROTOCOL_INHERIT = 1,
    MUTEX_ATTRIBUTE_PROTOCOL_PROTECT = 2
}
