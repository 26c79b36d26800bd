/*
 * Spawn flags, each one bit and listed out of numeric order; for example LOAD_SUSPENDED |
 * FULL_DEBUG_REQUIRED is 1 + 16 = 17.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("C610A3F1-648D-4D47-9DDA-E4F7065118A0")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eProcessSpawnFlags")]
public enum eProcessSpawnFlags
{
    PROCESS_SPAWN_FLAG_NONE = 0,
    /// <summary>
    /// MIRROR_MODE_ON_DEMAND is bit 16, well above the other flags.
    /// </summary>
    PROCESS_SPAWN_FLAG_MIRROR_MODE_ON_DEMAND = 65536,
    PROCESS_SPAWN_FLAG_FULL_DEBUG_REQUIRED = 16,
    PROCESS_SPAWN_FLAG_DONT_WAIT_PROC_CREATE = 32,
    PROCESS_SPAWN_FLAG_USE_SYSTEM_LIBRARY_MODE_WARN = 4,
    PROCESS_SPAWN_FLAG_USE_SYSTEM_LIBRARY_VERIFICATION = 2,
    PROCESS_SPAWN_FLAG_LOAD_SUSPENDED = 1
}
