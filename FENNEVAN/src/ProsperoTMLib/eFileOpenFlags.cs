/*
 * File open flags whose access mode takes the low two bits (0, 1 or 2), while every other member
 * is one bit combined with |.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("44631C57-2B72-4E2C-BFA5-59610B7BFB1F")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eFileOpenFlags")]
public enum eFileOpenFlags
{
    /// <summary>
    /// RDONLY is zero, so x &amp; FILE_OPEN_FLAG_RDONLY is always zero; test the access mode by
    /// comparing the low two bits instead.
    /// </summary>
    FILE_OPEN_FLAG_RDONLY = 0,
    FILE_OPEN_FLAG_WRONLY = 1,
    FILE_OPEN_FLAG_RDWR = 2,
    FILE_OPEN_FLAG_NONBLOCK = 4,
    FILE_OPEN_FLAG_APPEND = 8,
    FILE_OPEN_FLAG_FSYNC = 128,
    /// <summary>
    /// FSYNC and SYNC share 128, so turning 128 back into a name may give either one.
    /// </summary>
    FILE_OPEN_FLAG_SYNC = 128,
    FILE_OPEN_FLAG_CREATE = 512,
    FILE_OPEN_FLAG_TRUNC = 1024,
    FILE_OPEN_FLAG_EXCL = 2048,
    FILE_OPEN_FLAG_DSYNC = 4096,
    FILE_OPEN_FLAG_DIRECT = 65536,
    FILE_OPEN_FLAG_DIRECTORY = 131072
}
