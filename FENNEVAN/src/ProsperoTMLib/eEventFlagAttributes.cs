/*
 * Bit values for event flag attributes: 1 and 2 set how waiting threads are ordered, and 16 and 32
 * sit in separate bits that can be ORed with either.
 */
namespace ProsperoTMLib;

/// <summary>
/// TypeIdentifier marks an embedded interop type that the runtime matches to other copies by scope
/// GUID and full name, so neither may change.
/// </summary>
[System.Runtime.InteropServices.Guid("667D8644-9727-49F7-8A21-E53FF30A1881")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eEventFlagAttributes")]
public enum eEventFlagAttributes
{
    EVENT_FLAG_ATTRIBUTE_TH_FIFO = 1,
    EVENT_FLAG_ATTRIBUTE_TH_PRIORITY = 2,
    EVENT_FLAG_ATTRIBUTE_SINGLE = 16,
    EVENT_FLAG_ATTRIBUTE_MULTI = 32
}
