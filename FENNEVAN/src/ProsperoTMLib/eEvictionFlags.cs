/*
 * Reason codes for an eviction; zero is a real member, so an unset value reads as
 * REASON_NO_RESOURCE, and the last member is bit 30.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("BDCFB09C-0691-4486-8B5A-AE096A645AB7")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eEvictionFlags")]
public enum eEvictionFlags
{
    REASON_NO_RESOURCE = 0,
    REASON_HOST_TOO_SLOW = 1,
    REASON_API_OUT_OF_BUFFER_SPACE = 1073741824
}
