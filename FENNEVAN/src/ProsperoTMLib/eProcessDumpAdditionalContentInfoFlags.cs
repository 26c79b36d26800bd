/*
 * INSTALL_LOCATION_MASK is 4; masking yields 0 for INTERNAL_STORAGE or 4 for EXTERNAL_M2, which
 * shares the mask's value.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("D9DF55E2-D2E4-40C9-8620-84CFEE2DFE1D")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eProcessDumpAdditionalContentInfoFlags")]
public enum eProcessDumpAdditionalContentInfoFlags
{
    INSTALL_LOCATION_MASK = 4,
    INSTALL_LOCATION_INTERNAL_STORAGE = 0,
    INSTALL_LOCATION_EXTERNAL_M2 = 4
}
