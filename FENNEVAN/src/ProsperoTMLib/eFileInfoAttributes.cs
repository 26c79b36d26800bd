/*
 * File info attribute bits, where value 1 marks a directory and 0 means no attribute is set.
 */
namespace ProsperoTMLib;

[System.Runtime.InteropServices.Guid("B8982D9B-E47D-4B3F-A9C4-08ADF9BDB546")]
[System.Runtime.InteropServices.TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eFileInfoAttributes")]
public enum eFileInfoAttributes
{
    FILE_INFO_ATTRIBUTE_NONE = 0,
    FILE_INFO_ATTRIBUTE_DIRECTORY = 1
}
