/*
 * Read-write lock attributes; NORMAL is zero and PREFER_READER is 2, which leaves 1 unnamed.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("D63C9430-12D4-40EA-8011-DF8185EEAFF9")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eReadWriteLockAttributes")]
public enum eReadWriteLockAttributes
{
    READ_WRITE_LOCK_ATTRIBUTE_NORMAL = 0,
    READ_WRITE_LOCK_ATTRIBUTE_PREFER_READER = 2
}
