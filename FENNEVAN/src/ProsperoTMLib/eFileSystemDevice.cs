/*
 * File system device selectors; QUALIFIED_PATH is bit 31 (0x80000000), stored as a negative int,
 * and PACKAGE is bit 30.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("04F8083D-39A7-4F2B-98CA-816C0E427A08")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eFileSystemDevice")]
public enum eFileSystemDevice
{
    FILE_SYSTEM_DEVICE_HOST = 0,
    FILE_SYSTEM_DEVICE_QUALIFIED_PATH = -2147483648,
    FILE_SYSTEM_DEVICE_PACKAGE = 1073741824
}
