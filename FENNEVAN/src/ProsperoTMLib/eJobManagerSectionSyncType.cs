/*
 * Two ways to synchronize a job manager section, with BARRIER as zero and therefore the default
 * value.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("1142A96B-C8DA-4BAC-B3FB-E69599EBDFF5")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eJobManagerSectionSyncType")]
public enum eJobManagerSectionSyncType
{
    JOB_MANAGER_SECTION_SYNC_TYPE_BARRIER = 0,
    JOB_MANAGER_SECTION_SYNC_TYPE_WAIT = 1
}
