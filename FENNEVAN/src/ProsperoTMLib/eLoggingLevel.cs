/*
 * Logging levels ordered by value from NONE to INTERNAL, so a numeric comparison can filter
 * output; MAX lies one past the last level.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("73710397-E447-44B7-BF18-0A2A07CAC9AA")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eLoggingLevel")]
public enum eLoggingLevel
{
    LOGGING_LEVEL_NONE = 0,
    LOGGING_LEVEL_ERROR = 1,
    LOGGING_LEVEL_WARNING = 2,
    LOGGING_LEVEL_SERVICE = 3,
    LOGGING_LEVEL_INFO = 4,
    LOGGING_LEVEL_INTERNAL = 5,
    LOGGING_LEVEL_MAX = 6
}
