/*
 * Mutex types numbered 1 to 4; zero is not a member, so an uninitialized value matches no named
 * type.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("E9AD9258-DA1E-4927-A6AB-403CC522ED24")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eMutexAttributeType")]
public enum eMutexAttributeType
{
    MUTEX_ATTRIBUTE_TYPE_ERRORCHECK = 1,
    MUTEX_ATTRIBUTE_TYPE_RECURSIVE = 2,
    MUTEX_ATTRIBUTE_TYPE_NORMAL = 3,
    MUTEX_ATTRIBUTE_TYPE_ADAPTIVE = 4
}
