/*
 * Dispatch kinds where bit 0 separates CPU from COMPUTE and bit 1 marks the indirect forms, so 3
 * is COMPUTE_INDIRECT.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("342F218A-3E4F-46D1-863A-D749632A4EDC")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eJobManagerDispatchType")]
public enum eJobManagerDispatchType
{
    JOB_MANAGER_DISPATCH_TYPE_CPU = 0,
    JOB_MANAGER_DISPATCH_TYPE_COMPUTE = 1,
    JOB_MANAGER_DISPATCH_TYPE_CPU_INDIRECT = 2,
    JOB_MANAGER_DISPATCH_TYPE_COMPUTE_INDIRECT = 3
}
