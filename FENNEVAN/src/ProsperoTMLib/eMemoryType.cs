/*
 * Memory type codes are plain values, not bits: 11 equals 8 | 3 yet names MTYPE_C, not UC_GARLIC
 * with WC_GARLIC, so compare with == rather than masking. Values run 0, 3, 8, then 10 through 20
 * without gaps.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("7781A0FF-E29E-4E59-BAFF-8F0D10A90945")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eMemoryType")]
public enum eMemoryType
{
    MEMORY_TYPE_WB_ONION = 0,
    MEMORY_TYPE_WC_GARLIC = 3,
    MEMORY_TYPE_UC_GARLIC = 8,
    MEMORY_TYPE_WB_GARLIC = 10,
    MEMORY_TYPE_MTYPE_C = 11,
    MEMORY_TYPE_MTYPE_C_SHARED = 12,
    MEMORY_TYPE_MTYPE_UC = 13,
    MEMORY_TYPE_MTYPE_C_RO = 14,
    MEMORY_TYPE_MTYPE_C_RO_SHARED = 15,
    MEMORY_TYPE_WC_MTYPE_C = 16,
    MEMORY_TYPE_WC_MTYPE_C_SHARED = 17,
    MEMORY_TYPE_WC_MTYPE_C_RO = 18,
    MEMORY_TYPE_WC_MTYPE_C_RO_SHARED = 19,
    MEMORY_TYPE_WC_MTYPE_UC = 20
}
