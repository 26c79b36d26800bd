/*
 * Declares int-backed enumerations for a COM type library. The Guid and TypeIdentifier attributes
 * mark each one as a type-equivalent local copy, so the runtime treats it as the library's own
 * type. Its member values must therefore keep matching the library's values.
 */
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [GuidAttribute("65A518B5-43C3-4E7B-BEAF-AD24E2218238")]
    [TypeIdentifierAttribute("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eWorkspaceMountStatus")]
    public enum eWorkspaceMountStatus : int
    {
        WORKSPACE_MOUNT_STATUS_NOT_MOUNTED = 0,
        WORKSPACE_MOUNT_STATUS_MOUNTED = 1,
        WORKSPACE_MOUNT_STATUS_WRITABLE = 2
    }

    [GuidAttribute("65A95092-1C1C-4111-83B4-6C68C808CCA5")]
    [TypeIdentifierAttribute("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eTitleInfoFlags")]
    public enum eTitleInfoFlags : int
    {
        /// <summary>
        /// Each mask equals its only nonzero value, so test a field with (flags &amp; MASK) ==
        /// VALUE. Enum.HasFlag on a zero member such as PLATFORM_PROSPERO always returns true.
        /// </summary>
        TITLE_INFO_FLAG_EXTERNAL_DATA_MISSING_MASK = 1,
        TITLE_INFO_FLAG_EXTERNAL_DATA_MISSING = 1,
        TITLE_INFO_FLAG_PLATFORM_MASK = 2,
        TITLE_INFO_FLAG_PLATFORM_PS4 = 2,
        TITLE_INFO_FLAG_PLATFORM_PROSPERO = 0,
        /// <summary>
        /// Storage uses the bits 4 and 8. Flags of 10 masked with 12 give 8, meaning external M2
        /// storage, while bit 2 of the same value marks a PS4 title.
        /// </summary>
        TITLE_INFO_FLAG_STORAGE_MASK = 12,
        TITLE_INFO_FLAG_STORAGE_EXTERNAL_M2 = 8,
        TITLE_INFO_FLAG_STORAGE_EXTERNAL_HDD = 4,
        TITLE_INFO_FLAG_STORAGE_INTERNAL = 0
    }

    [GuidAttribute("0630F9C8-8860-4071-B449-69EFA42B6CEF")]
    [TypeIdentifierAttribute("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eUltMutexAttributes")]
    public enum eUltMutexAttributes : int
    {
        ULT_MUTEX_ATTRIBUTE_NONE = 0,
        ULT_MUTEX_ATTRIBUTE_RECURSIVE = 1
    }

    [GuidAttribute("2403F3BC-0FBF-4ADA-B527-DCB9A40F385A")]
    [TypeIdentifierAttribute("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eUltReadWriteLockStatus")]
    public enum eUltReadWriteLockStatus : int
    {
        ULT_READ_WRITE_LOCK_STATUS_UNLOCKED = 0,
        ULT_READ_WRITE_LOCK_STATUS_READER_LOCKED = 1,
        ULT_READ_WRITE_LOCK_STATUS_WRITER_LOCKED = 2
    }

    [GuidAttribute("07B8C116-6315-4EDE-9D25-9A8250BA6030")]
    [TypeIdentifierAttribute("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eUltState")]
    public enum eUltState : int
    {
        ULT_STATE_INITIALIZE = 0,
        ULT_STATE_RUNNING = 1,
        ULT_STATE_EXIT = 2,
        ULT_STATE_JOINED = 3,
        ULT_STATE_WAITING = 4,
        ULT_STATE_READY = 5
    }

    [GuidAttribute("41679009-8EBE-4A25-B504-4B5824A1C68F")]
    [TypeIdentifierAttribute("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eUserInfoFlags")]
    public enum eUserInfoFlags : int
    {
        /// <summary>
        /// Only LOGGED_IN is a set bit, and NONE, being zero, is the value when no flag applies.
        /// </summary>
        USER_INFO_FLAG_NONE = 0,
        USER_INFO_FLAG_LOGGED_IN = 1
    }

    [GuidAttribute("E702C4BA-17A4-4DA7-B1C4-0C7BF4F11587")]
    [TypeIdentifierAttribute("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eUserLevelThreadAttributes")]
    public enum eUserLevelThreadAttributes : int
    {
        USER_LEVEL_THREAD_ATTRRIBUTE_FORCE_WAIT = 1
    }

    [GuidAttribute("BEE9D5E9-CFA8-4675-AE78-656368C77DED")]
    [TypeIdentifierAttribute("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eWorkspaceType")]
    public enum eWorkspaceType : int
    {
        /// <summary>
        /// These are numbered in sequence rather than as bits, so they are compared as whole values
        /// and not combined.
        /// </summary>
        WORKSPACE_TYPE_NO_WORKSPACE = 0,
        WORKSPACE_TYPE_DEDICATED = 1,
        WORKSPACE_TYPE_SYSTEM_MANAGED = 2,
        WORKSPACE_TYPE_V2_STANDALONE = 3
    }
}
