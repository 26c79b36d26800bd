/*
 * Release check modes numbered 0 to 2, with RELEASE_MODE as zero and therefore the default value.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("449DD807-642B-4340-888E-378707D8FD07")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eReleaseCheckMode")]
public enum eReleaseCheckMode
{
    RELEASE_CHECK_MODE_RELEASE_MODE = 0,
    RELEASE_CHECK_MODE_ASSIST_MODE = 1,
    RELEASE_CHECK_MODE_DEVELOPMENT_MODE = 2
}
