/*
 * Process attribute bits, listed from high to low.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("AB385A7D-604E-4B70-A5D2-357BCACFEADA")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eProcessAttributes")]
public enum eProcessAttributes
{
    PROCESS_ATTRIBUTE_ATTACHED = 1048576,
    PROCESS_ATTRIBUTE_DEBUGGABLE = 524288,
    PROCESS_ATTRIBUTE_SYSTEM = 262144,
    PROCESS_ATTRIBUTE_SUSPENDED = 131072,
    PROCESS_ATTRIBUTE_LOADED = 65536,
    /// <summary>
    /// 3840 is 0xF00, a four-bit field over bits 8 to 11; mask with it, then shift right by 8 to
    /// read the field.
    /// </summary>
    PROCESS_ATTRIBUTE_AUTHORITY_MASK = 3840,
    PROCESS_ATTRIBUTE_STOP_ON_DLL_LOAD = 64
}
