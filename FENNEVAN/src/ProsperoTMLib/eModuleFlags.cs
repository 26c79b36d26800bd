/*
 * Module flags, each one bit from 1 to 16 so several can be combined, with NONE as zero.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("C90F6A3F-6DA7-4225-825F-179B8155DF7B")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eModuleFlags")]
public enum eModuleFlags
{
    MODULE_FLAG_NONE = 0,
    MODULE_FLAG_ORIGIN = 1,
    MODULE_FLAG_SYMBOLIC = 2,
    MODULE_FLAG_TEXTREL = 4,
    MODULE_FLAG_BIND_NOW = 8,
    MODULE_FLAG_STATIC_TLS = 16
}
