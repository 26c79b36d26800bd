/*
 * Data location codes where 0 and 2 are members and 1 has no name.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("3802C4A9-8447-40ED-8D1E-E5D92AB6203A")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.ePlayGoLocus")]
public enum ePlayGoLocus
{
    PLAYGO_LOCUS_NOT_DOWNLOADED = 0,
    PLAYGO_LOCUS_LOCAL_FAST = 2
}
