/*
 * Segment permission bits; a readable and executable segment is 1 | 4 = 5.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("34A4EDAA-253B-4913-9318-10FB5BEE6CAE")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eSegmentAttributes")]
public enum eSegmentAttributes
{
    SEGMENT_ATTRIBUTE_READ = 1,
    SEGMENT_ATTRIBUTE_WRITE = 2,
    SEGMENT_ATTRIBUTE_EXECUTE = 4
}
