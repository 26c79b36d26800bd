/*
 * Memory flags, each a single bit combined with |, with NONE as zero.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("731F023A-0496-4B53-9A6A-FEA9AB629A45")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eMemoryFlags")]
public enum eMemoryFlags
{
    MEMORY_FLAG_NONE = 0,
    MEMORY_FLAG_DIRECT = 1,
    MEMORY_FLAG_FLEXIBLE = 2,
    MEMORY_FLAG_STACK = 4,
    MEMORY_FLAG_SYSTEM = 8,
    MEMORY_FLAG_POOLED = 16,
    MEMORY_FLAG_TWO_MIB_PAGE_ENABLED = 32,
    MEMORY_FLAG_AMM_DIRECT = 64,
    MEMORY_FLAG_AMM_AUTO = 128,
    MEMORY_FLAG_AMM_GPU_PRT = 256,
    MEMORY_FLAG_ALLOCATE_ON_DEMAND = 512,
    /// <summary>
    /// Bit 31 (0x80000000), shown negative because the underlying type is int, so any flags value
    /// with it set compares below zero.
    /// </summary>
    MEMORY_FLAG_NOT_COMMITTED = -2147483648
}
