/*
 * Target platform selector whose first member is zero and therefore the default value.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("EDE22F54-6C1A-4CE5-817C-3C0D8881FCB7")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eNativePlatform")]
public enum eNativePlatform
{
    NATIVE_PLATFORM_PROSPERO = 0,
    NATIVE_PLATFORM_PS4 = 1
}
