/*
 * Sequence kinds for the job manager; zero selects the plain sequence and one the unified
 * sequence.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("1B473B3C-3F28-4B28-9B3F-C57FE72DDBF9")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eJobManagerSequenceType")]
public enum eJobManagerSequenceType
{
    JOB_MANAGER_SEQUENCE_TYPE_SEQUENCE = 0,
    JOB_MANAGER_SEQUENCE_TYPE_UNIFIED_SEQUENCE = 1
}
