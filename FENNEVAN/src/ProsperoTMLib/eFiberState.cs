/*
 * Fiber states; the zero value is FIBER_STATE_INITIALIZED, so a default-initialized field reports
 * that state.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("AD05F604-41C7-426C-B0EF-50E665A31BB2")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eFiberState")]
public enum eFiberState
{
    FIBER_STATE_INITIALIZED = 0,
    FIBER_STATE_RUNNING = 1,
    FIBER_STATE_SUSPENDED = 2
}
