/*
 * Dispatch states numbered 0 to 4; BLOCKED is zero, so a default value reads as blocked rather
 * than ready.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("32185F20-A7A2-4D7B-A329-34EEBE970017")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eJobManagerDispatchState")]
public enum eJobManagerDispatchState
{
    JOB_MANAGER_DISPATCH_STATE_BLOCKED = 0,
    JOB_MANAGER_DISPATCH_STATE_READY = 1,
    JOB_MANAGER_DISPATCH_STATE_RUNNING = 2,
    JOB_MANAGER_DISPATCH_STATE_COMPLETED = 3,
    JOB_MANAGER_DISPATCH_STATE_ERROR = 4
}
