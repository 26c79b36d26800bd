/*
 * Module kinds with values 16 and 32; zero is not a member, so a default value names neither.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("68A37909-AFE9-443D-B129-D82B8F6CEFFD")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eModuleType")]
public enum eModuleType
{
    MODULE_TYPE_FIXED_ELF = 16, 
    MODULE_TYPE_DYNAMIC_LIBRARY = 32
}
