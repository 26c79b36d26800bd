/*
 * Semaphore waiter-ordering attributes that use 1 and 2, the same values as the event flag TH_FIFO
 * and TH_PRIORITY members.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("67A1EFB3-1C98-48C0-B04D-A4F6915DF10E")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eSemaphoreAttributes")]
public enum eSemaphoreAttributes
{
    SEMAPHORE_ATTRIBUTE_TH_FIFO = 1,
    SEMAPHORE_ATTRIBUTE_TH_PRIORITY = 2
}
