/*
 * Protection bits: CPU rights sit in bits 0 to 2, GPU in bits 4 and 5, and the remaining
 * read/write pairs in bits 6 to 9; CPU read plus write is 1 | 2 = 3.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("C674B2E0-AAC2-4AD2-AFB7-8EF4D5CB59A5")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eProtectionFlags")]
public enum eProtectionFlags
{
    PROTECTION_FLAG_NONE = 0,
    PROTECTION_FLAG_CPU_READ = 1,
    PROTECTION_FLAG_CPU_WRITE = 2,
    PROTECTION_FLAG_CPU_EXECUTE = 4,
    PROTECTION_FLAG_GPU_READ = 16,
    PROTECTION_FLAG_GPU_WRITE = 32,
    PROTECTION_FLAG_AMPR_READ = 64,
    PROTECTION_FLAG_AMPR_WRITE = 128,
    PROTECTION_FLAG_ACP_READ = 256,
    PROTECTION_FLAG_ACP_WRITE = 512
}
