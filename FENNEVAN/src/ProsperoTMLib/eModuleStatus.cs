/*
 * Module lifecycle states numbered 0 to 4, the value rising from LOADED through STOPPED.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("6AD4085D-98D4-4371-ADBA-07C78660F4E6")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eModuleStatus")]
public enum eModuleStatus
{
    MODULE_STATUS_LOADED = 0,
    MODULE_STATUS_STARTING = 1,
    MODULE_STATUS_LIVE = 2,
    MODULE_STATUS_STOPPING = 3,
    MODULE_STATUS_STOPPED = 4
}
