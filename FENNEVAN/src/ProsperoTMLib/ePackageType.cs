/*
 * Package kinds numbered 0 to 6; ALL is zero, so a default value is PACKAGE_TYPE_ALL rather than a
 * single kind.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("AD215611-159F-4664-831A-BF5760BB2C90")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.ePackageType")]
public enum ePackageType
{
    PACKAGE_TYPE_ALL = 0,
    PACKAGE_TYPE_MAIN = 1,
    PACKAGE_TYPE_PATCH = 2,
    PACKAGE_TYPE_ADDCONT_WITH_DATA = 3,
    PACKAGE_TYPE_ADDCONT_WITHOUT_DATA = 4,
    PACKAGE_TYPE_ADDCONT_PATCH = 5,
    PACKAGE_TYPE_FGC = 6
}
