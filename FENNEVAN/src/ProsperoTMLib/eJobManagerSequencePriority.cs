/*
 * Sequence priority with LOW as zero, so an unset value defaults to low rather than high priority.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("376339EC-68B0-4245-93D2-419A46DC0BE2")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eJobManagerSequencePriority")]
public enum eJobManagerSequencePriority
{
    JOB_MANAGER_SEQUENCE_PRIORITY_LOW = 0,
    JOB_MANAGER_SEQUENCE_PRIORITY_HIGH = 1
}
