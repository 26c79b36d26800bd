/*
 * Account sign-in states; 0 means not signed up, so a default value reads that way.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("09B1B0B9-D5E5-495B-84CB-9529218E34C1")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.ePSNStatus")]
public enum ePSNStatus
{
    PSN_STATUS_NOT_SIGNED_UP = 0,
    PSN_STATUS_SIGNED_OUT = 1,
    PSN_STATUS_SIGNED_IN = 2
}
