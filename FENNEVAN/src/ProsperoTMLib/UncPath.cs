/*
 * Declares the COM-interop value types and enumerations that managed code uses to exchange data
 * with a type library identified by the scope GUID repeated on every type. Each struct fixes its
 * field order with sequential layout and tells the marshaller how to convert strings, booleans and
 * arrays. Each enum pins member values that must match the native side exactly. TypeIdentifier
 * gives every type an equivalence identity, so a copy of the same type embedded in another
 * assembly, with the same scope and name, is treated by the runtime as the same type. Nothing here
 * runs logic: correctness rests on layouts and values agreeing with their native definitions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ProsperoTMLib
{
    #region Marshalling Structures

    /// <summary>
    /// Sequential layout with Pack = 8 keeps fields in declaration order and aligns each to at most
    /// 8 bytes. Reordering, inserting or removing a field here, or in any struct in this region,
    /// changes the offsets the native side reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Guid("32537FE8-E63C-42BC-B3C7-0F94935622ED")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.StopReason")]
    public struct StopReason
    {
        public eStopReasonCategory Category;
        public uint Code;

        /// <summary>
        /// AuxData crosses the boundary as a SAFEARRAY whose subtype is VT_UI8. Its elements are
        /// therefore 64-bit unsigned values, and the array must hold ulong elements to match the
        /// declared subtype.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI8)]
        public Array AuxData;
    }

    /// <summary>
    /// Pack = 2 with four ushort fields gives offsets 0, 2, 4 and 6 and a total size of 8 bytes
    /// with no padding. Widening any field would shift every later offset and break agreement with
    /// the native layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    [Guid("2B71D36D-15C3-49A4-8967-4EABCE5D1D74")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.ThreadPriority")]
    public struct ThreadPriority
    {
        public ushort PriorityClass;
        public ushort PriorityLevel;
        public ushort PriorityNative;
        public ushort PriorityUser;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Guid("E55396B9-E3F6-4D2F-96E9-374F7E495F63")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.TitleIdSaveDataDir")]
    public struct TitleIdSaveDataDir
    {
        /// <summary>
        /// BStr marshalling converts each string to and from a COM BSTR, a length-prefixed native
        /// string, so managed code works with ordinary .NET strings on both sides of the call.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string TitleId;

        [MarshalAs(UnmanagedType.BStr)]
        public string SaveDataDirectory;
        public uint Flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Guid("2DF172E2-98CE-41B8-B766-540104D0F688")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.TitleInfo")]
    public struct TitleInfo
    {
        public ePackageType PackageType;

        /// <summary>
        /// All three strings use BStr marshalling, so each is converted independently between a
        /// .NET string and a native BSTR on every crossing.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string PackageName;

        [MarshalAs(UnmanagedType.BStr)]
        public string ContentId;

        [MarshalAs(UnmanagedType.BStr)]
        public string Version;
        public eTitleInfoFlags Flags;
    }


    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Guid("33E1E795-A72C-4F3A-BF7B-D1AEA8C10515")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.TitlePasscode")]
    public struct TitlePasscode
    {
        /// <summary>
        /// Both fields are BSTR-marshalled strings, so the struct holds two native pointers when
        /// passed across COM.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string TitleId;

        [MarshalAs(UnmanagedType.BStr)]
        public string Fingerprint;
    }

    /// <summary>
    /// Start, End and Offset are raw 64-bit values. The struct itself enforces no relation between
    /// them, such as End not being below Start.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Guid("484B8DF3-1B26-4077-8F3E-F7801F3D0AAE")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.VirtualMemoryInfo")]
    public struct VirtualMemoryInfo
    {
        public ulong Start;
        public ulong End;
        public ulong Offset;
        public eProtectionFlags Protection;
        public eMemoryType Type;
        public eMemoryFlags Flags;
        public ulong ResidentSize;

        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        public uint TwoMiBPageCount;
    }

    /// <summary>
    /// Repeats every field of VirtualMemoryInfo in the same order, then appends two VARIANT_BOOL
    /// flags, each followed by a byte. Because the sizes differ, the two structs cannot stand in
    /// for each other in an interop signature, although values can be copied field by field by
    /// name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Guid("784156D2-7997-4894-8AA3-5E8C19CC5308")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.VirtualMemoryInfo2")]
    public struct VirtualMemoryInfo2
    {
        public ulong Start;
        public ulong End;
        public ulong Offset;
        public eProtectionFlags Protection;
        public eMemoryType Type;
        public eMemoryFlags Flags;
        public ulong ResidentSize;

        [MarshalAs(UnmanagedType.BStr)]
        public string Name;
        public uint TwoMiBPageCount;
        /// <summary>
        /// VariantBool marshals the flag as a 2-byte VARIANT_BOOL, where true is -1 and false is 0.
        /// The flag therefore takes two bytes ahead of AmmGpuMaskId rather than one, which affects
        /// every later offset.
        /// </summary>
        [MarshalAs(UnmanagedType.VariantBool)]
        public bool AmmGpuMaskIdAvailable;
        public byte AmmGpuMaskId;
        /// <summary>
        /// Same 2-byte VARIANT_BOOL encoding as the flag above. Switching either flag to default
        /// bool marshalling would change it to a 4-byte value and move DmemSpaceId.
        /// </summary>
        [MarshalAs(UnmanagedType.VariantBool)]
        public bool DmemSpaceIdAvailable;
        public byte DmemSpaceId;
    }

    /// <summary>
    /// Two 64-bit fields give 16 bytes with Pack = 8 and no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Guid("58D1D8F3-1E2D-488E-A778-2FE61354BE6E")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.WriteThrottlingInfo")]
    public struct WriteThrottlingInfo
    {
        public ulong BandwidthLimit;
        public ulong Timestamp;
    }

    #endregion


    #region Marshalling Enumerations

    /// <summary>
    /// Enum members carry explicit values, so the numbers sent across COM stay fixed even if
    /// members are reordered. A value received from native code that matches no member is still
    /// stored, and Enum.IsDefined reports false for it.
    /// </summary>
    [Guid("879A411C-445E-42F4-AE5B-5542CA2A1C61")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eASanAccessType")]
    public enum eASanAccessType
    {
        ASAN_ACCESS_TYPE_LEFT = 0,
        ASAN_ACCESS_TYPE_RIGHT = 1,
        ASAN_ACCESS_TYPE_INSIDE = 2,
        ASAN_ACCESS_TYPE_UNKNOWN = 3,
    }

    [Guid("5CCA70F8-404D-48F7-9225-8B837525416A")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eASanAddressType")]
    public enum eASanAddressType
    {
        ASAN_ADDRESS_TYPE_WILD = 0,
        ASAN_ADDRESS_TYPE_SHADOW = 1,
        ASAN_ADDRESS_TYPE_HEAP = 2,
        ASAN_ADDRESS_TYPE_STACK = 3,
        ASAN_ADDRESS_TYPE_GLOBAL = 4,
    }

    [Guid("58F59B16-6C5D-46B5-8E4C-40AA18419820")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eASanAllocationType")]
    public enum eASanAllocationType
    {
        ASAN_ALLOCATION_TYPE_MALLOC = 0,
        ASAN_ALLOCATION_TYPE_NEW = 1,
        ASAN_ALLOCATION_TYPE_NEW_BRACKETS = 2,
    }

    /// <summary>
    /// RESERVED0 and RESERVED1 occupy 1 and 2, so every later member keeps its number. INVALID is
    /// 0, which is also what a default-initialized eASanError field holds.
    /// </summary>
    [Guid("140B80E8-992C-4213-98CE-A3F319BA61F0")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eASanError")]
    public enum eASanError
    {
        ASAN_ERROR_INVALID = 0,
        ASAN_ERROR_RESERVED0 = 1,
        ASAN_ERROR_RESERVED1 = 2,
        ASAN_ERROR_DOUBLE_FREE = 3,
        ASAN_ERROR_NEW_DELETE_SIZE_MISMATCH = 4,
        ASAN_ERROR_FREE_NOT_MALLOCED = 5,
        ASAN_ERROR_ALLOC_TYPE_MISMATCH = 6,
        ASAN_ERROR_MALLOC_USABLE_SIZE_NOT_OWNED = 7,
        ASAN_ERROR_SANITIZER_GET_ALLOCATED_SIZE_NOT_OWNED = 8,
        ASAN_ERROR_PARAM_OVERLAP = 9,
        ASAN_ERROR_NEGATIVE_SIZE_PARAM = 10,
        ASAN_ERROR_BAD_PARAMS_TO_ANNONTATE_CONTIGUOUS_CONTAINER = 11,
        ASAN_ERROR_INVALID_POINTER_PAIR = 12,
        ASAN_ERROR_GENERIC = 13,
        ASAN_ERROR_CALLOC_OVERFLOW = 14,
        ASAN_ERROR_INVALID_ALLOCATION_ALIGNMENT = 15,
        ASAN_ERROR_INVALID_POSIX_MEMALIGN_ALIGNMENT = 16,
        ASAN_ERROR_ALLOCATION_SIZE_TOO_BIG = 17,
        ASAN_ERROR_OUT_OF_MEMORY = 18,
        ASAN_ERROR_INVALID_ALIGNED_ALLOC_ALIGNMENT = 19,
        ASAN_ERROR_BAD_PARAMS_TO_ANNOTATE_DOUBLE_ENDED_CONTIGUOUS_CONTAINER = 20,
    }

    [Guid("4F894A51-7366-46A4-8CD5-C1DA5B781F86")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eASanShadowKind")]
    public enum eASanShadowKind
    {
        ASAN_SHADOW_KIND_LOW = 0,
        ASAN_SHADOW_KIND_GAP = 1,
        ASAN_SHADOW_KIND_HIGH = 2,
    }

    [Guid("5A28E5CE-8B67-47F1-97D8-457FD7F70805")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eAbiCompatibility")]
    public enum eAbiCompatibility
    {
        ABI_COMPATIBILITY_PS4 = 0,
        ABI_COMPATIBILITY_PROSPERO = 1,
    }

    /// <summary>
    /// Members start at 1, so default(eAioCommand), which is 0, names no command. Code switching on
    /// this value needs a branch for that case.
    /// </summary>
    [Guid("FCBF8AB5-76D9-4F03-9832-D4652BC1459B")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eAioCommand")]
    public enum eAioCommand
    {
        AIO_COMMAND_READ = 1,
        AIO_COMMAND_WRITE = 2,
    }

    [Guid("6CC67F60-99BE-419A-91D6-DEC0A96A72CF")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eAioPriority")]
    public enum eAioPriority
    {
        /// <summary>
        /// Numbering starts at 1, so an unset priority field reads as 0 and matches none of LOW,
        /// MID or HIGH.
        /// </summary>
        AIO_PRIORITY_LOW = 1,
        AIO_PRIORITY_MID = 2,
        AIO_PRIORITY_HIGH = 3,
    }

    [Guid("85C497B6-9478-461A-BF1B-BEFBB31703AA")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eAioState")]
    public enum eAioState
    {
        AIO_STATE_INITIALIZED = 0,
        AIO_STATE_SUBMITTED = 1,
        AIO_STATE_PROCESSING = 2,
        AIO_STATE_COMPLETED = 3,
        AIO_STATE_ABORTED = 4,
    }

    /// <summary>
    /// NONE sits at 255, apart from AMM at 0 and APR at 1. Validity checks should compare against
    /// the named values rather than assume the members are contiguous.
    /// </summary>
    [Guid("89F8A9A5-E4ED-4365-8C57-9DE365A8E450")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eAmprErrorInfoType")]
    public enum eAmprErrorInfoType
    {
        AMPR_ERROR_INFO_TYPE_AMM = 0,
        AMPR_ERROR_INFO_TYPE_APR = 1,
        AMPR_ERROR_INFO_TYPE_NONE = 255,
    }

    /// <summary>
    /// The value packs three byte-wide fields, each read by AND-ing with its mask and comparing to
    /// a member. For example, 0x03010000 &amp; MAJOR mask gives 0x03000000 (COMMON_DIALOG), and
    /// 0x03010000 &amp; MINOR mask gives 0x00010000 (MEDIA_APP). BIG_APP, GAME and PROSPERO are 0,
    /// so Enum.HasFlag with them is true for every value and cannot test them.
    /// </summary>
    [Guid("CCC0E49C-198E-4D27-8B51-F1EDD50FE83F")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eApplicationCategoryFlags")]
    public enum eApplicationCategoryFlags
    {
        /// <summary>
        /// -16777216 is 0xFF000000 written as a signed number, because the enum's underlying type
        /// is int and cannot hold that bit pattern as a positive literal.
        /// </summary>
        APPLICATION_CATEGORY_FLAG_MAJOR_CATEGORY_MASK = -16777216,
        APPLICATION_CATEGORY_FLAG_MAJOR_BIG_APP = 0x00000000,
        APPLICATION_CATEGORY_FLAG_MAJOR_COMMON_DIALOG = 0x03000000,
        APPLICATION_CATEGORY_FLAG_MINOR_CATEGORY_MASK = 0x00ff0000,
        APPLICATION_CATEGORY_FLAG_MINOR_GAME = 0x00000000,
        APPLICATION_CATEGORY_FLAG_MINOR_MEDIA_APP = 0x00010000,
        APPLICATION_CATEGORY_FLAG_MINOR_UNSPECIFIED = 0x00020000,
        APPLICATION_CATEGORY_FLAG_DETAILED_CATEGORY_MASK = 0x0000ff00,
        /// <summary>
        /// DETAILED_PS4 is 0x0000F000, which lies inside DETAILED_CATEGORY_MASK, so value &amp;
        /// 0x0000FF00 equals 0x0000F000 for it.
        /// </summary>
        APPLICATION_CATEGORY_FLAG_DETAILED_PS4 = 0x0000F000,
        APPLICATION_CATEGORY_FLAG_DETAILED_PROSPERO = 0x00000000,
    }

    [Guid("C868BF76-AE61-48C6-BA07-6423A6586BF5")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eApplicationFlags")]
    public enum eApplicationFlags
    {
        /// <summary>
        /// The swap condition occupies bits 2 and 3: mask first, then compare. For example,
        /// 0x0000000D &amp; 0x0000000C gives 0x0000000C, which is FULL. NOT_SWAPPED is 0, so
        /// testing it with HasFlag is true for every value.
        /// </summary>
        APPLICATION_FLAGS_SWAP_CONDITION_MASK = 0x0000000C,
        APPLICATION_FLAGS_SWAP_CONDITION_NOT_SWAPPED = 0x00000000,
        APPLICATION_FLAGS_SWAP_CONDITION_ON_MEMORY = 0x00000004,
        APPLICATION_FLAGS_SWAP_CONDITION_PARTIAL = 0x00000008,
        APPLICATION_FLAGS_SWAP_CONDITION_FULL = 0x0000000C,
    }

    [Guid("9B70F0B1-A3BF-497D-BEE9-C4C4261A8255")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eApplicationOperationMode")]
    public enum eApplicationOperationMode
    {
        APPLICATION_OPERATION_MODE_PS5_BASE = 0,
        APPLICATION_OPERATION_MODE_PS4_BASE = 1,
        APPLICATION_OPERATION_MODE_PS4_NEO = 2,
        APPLICATION_OPERATION_MODE_PS5_TRINITY = 3,
        APPLICATION_OPERATION_MODE_PS5_BOOST = 4,
        APPLICATION_OPERATION_MODE_PS5_LOW_ENERGY = 5,
        /// <summary>
        /// UNKNOWN is -1, outside the 0 to 5 run. A default-initialized field therefore reads as
        /// PS5_BASE, not UNKNOWN.
        /// </summary>
        APPLICATION_OPERATION_MODE_UNKNOWN = -1,
    }

    [Guid("5166F882-6C5B-436E-8D2F-02B19A997BA6")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eApplicationState")]
    public enum eApplicationState
    {
        /// <summary>
        /// UNKNOWN takes 0, so an unset field of this type reads as UNKNOWN.
        /// </summary>
        APPLICATION_STATE_UNKNOWN = 0,
        APPLICATION_STATE_RUNNING = 1,
        APPLICATION_STATE_SUSPENDED = 2,
        APPLICATION_STATE_UNLOADING = 3,
    }

    [Guid("0E21FCDA-15E8-4C31-9299-0D3E49619733")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eAvailability")]
    public enum eAvailability
    {
        AVAILABILITY_UNKNOWN = 0,
        AVAILABILITY_AVAILABLE = 1,
        AVAILABILITY_INUSE = 2,
    }

    [Guid("52043C6E-F41C-420E-9124-9ADC984A96A1")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eCompileTimeVersion")]
    public enum eCompileTimeVersion
    {
        /// <summary>
        /// The only member. Using it as a number requires a cast to int, for example
        /// (int)COMPILE_TIME_VERSION gives 27.
        /// </summary>
        COMPILE_TIME_VERSION = 27,
    }

    [Guid("3987D57D-EAEC-465C-A2D1-1A24823F8618")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eConnectionLevel")]
    public enum eConnectionLevel
    {
        CONNECTION_LEVEL_NONE = 0,
        CONNECTION_LEVEL_OBSERVER = 1,
        CONNECTION_LEVEL_OWNER = 2,
    }

    /// <summary>
    /// Values 3 to 5 are unused, and OWNER_HOST_TOOL is 6. Although NONE, OBSERVER and OWNER_USER
    /// line up with eConnectionLevel's 0 to 2, casting 6 to eConnectionLevel yields a value with no
    /// member.
    /// </summary>
    [Guid("343CA5B1-C831-43B1-A605-557F126D7906")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eConnectionState")]
    public enum eConnectionState
    {
        CONNECTION_STATE_NONE = 0,
        CONNECTION_STATE_OBSERVER = 1,
        CONNECTION_STATE_OWNER_USER = 2,
        CONNECTION_STATE_OWNER_HOST_TOOL = 6,
    }

    /// <summary>
    /// The values are neither sequential nor ordered, so code must match them exactly. Testing them
    /// by range or using them as array indexes does not work.
    /// </summary>
    [Guid("D50C0125-1791-5261-B574-BFC031D41A8C")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eConsoleEvent")]
    public enum eConsoleEvent
    {
        CONSOLE_EVENT_CONSOLE_OUTPUT = 1480093129,
        CONSOLE_EVENT_INPUT_BUFFER_READY = 2007576516,
        CONSOLE_EVENT_PROCESS_OUTPUT_BEGIN = 118928410,
        CONSOLE_EVENT_PROCESS_OUTPUT_END = 199282508,
        CONSOLE_EVENT_CONSOLE_STREAM_CONNECT = 1724941678,
        CONSOLE_EVENT_CONSOLE_STREAM_DISCONNECT = 767312462,
        CONSOLE_EVENT_HISTORICAL_OUTPUT_BEGIN = 1522856461,
        CONSOLE_EVENT_HISTORICAL_OUTPUT_END = 1525740671,
    }

    /// <summary>
    /// USER_n equals n + 1 for n from 2 to 14, so USER_2 is 3 and USER_14 is 15. KERNEL_n equals
    /// 144 + n, giving 144 to 151. Values 16 to 143, and the gaps between KERNEL_7, DEBUG_AGENT,
    /// DECI and UART, name no channel.
    /// </summary>
    [Guid("DB93454C-654B-4345-8D90-FA133AAE1A6A")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eConsoleOutputChannel")]
    public enum eConsoleOutputChannel
    {
        CONSOLE_OUTPUT_CHANNEL_STDIN = 0,
        CONSOLE_OUTPUT_CHANNEL_STDOUT = 1,
        CONSOLE_OUTPUT_CHANNEL_STDERR = 2,
        CONSOLE_OUTPUT_CHANNEL_USER_2 = 3,
        CONSOLE_OUTPUT_CHANNEL_USER_3 = 4,
        CONSOLE_OUTPUT_CHANNEL_USER_4 = 5,
        CONSOLE_OUTPUT_CHANNEL_USER_5 = 6,
        CONSOLE_OUTPUT_CHANNEL_USER_6 = 7,
        CONSOLE_OUTPUT_CHANNEL_USER_7 = 8,
        CONSOLE_OUTPUT_CHANNEL_USER_8 = 9,
        CONSOLE_OUTPUT_CHANNEL_USER_9 = 10,
        CONSOLE_OUTPUT_CHANNEL_USER_10 = 11,
        CONSOLE_OUTPUT_CHANNEL_USER_11 = 12,
        CONSOLE_OUTPUT_CHANNEL_USER_12 = 13,
        CONSOLE_OUTPUT_CHANNEL_USER_13 = 14,
        CONSOLE_OUTPUT_CHANNEL_USER_14 = 15,
        CONSOLE_OUTPUT_CHANNEL_KERNEL_0 = 144,
        CONSOLE_OUTPUT_CHANNEL_KERNEL_1 = 145,
        CONSOLE_OUTPUT_CHANNEL_KERNEL_2 = 146,
        CONSOLE_OUTPUT_CHANNEL_KERNEL_3 = 147,
        CONSOLE_OUTPUT_CHANNEL_KERNEL_4 = 148,
        CONSOLE_OUTPUT_CHANNEL_KERNEL_5 = 149,
        CONSOLE_OUTPUT_CHANNEL_KERNEL_6 = 150,
        CONSOLE_OUTPUT_CHANNEL_KERNEL_7 = 151,
        CONSOLE_OUTPUT_CHANNEL_DEBUG_AGENT = 160,
        CONSOLE_OUTPUT_CHANNEL_DECI = 176,
        CONSOLE_OUTPUT_CHANNEL_UART = 192,
    }

    [Guid("9A21731C-2E5A-4DFC-96FE-183D3F474C7E")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eDebugStopCode")]
    public enum eDebugStopCode
    {
        /// <summary>
        /// NONE is 0 and is what an unset field of this type holds. The other codes run
        /// contiguously from 1 to 7.
        /// </summary>
        DEBUG_STOP_CODE_NONE = 0,
        DEBUG_STOP_CODE_SOFTWARE_BREAKPOINT = 1,
        DEBUG_STOP_CODE_HARDWARE_BREAKPOINT = 2,
        DEBUG_STOP_CODE_DL_STOP_INIT = 3,
        DEBUG_STOP_CODE_DL_STARTUP_FAILED = 4,
        DEBUG_STOP_CODE_PROCESS_SUSPEND = 5,
        DEBUG_STOP_CODE_THREAD_SUSPEND = 6,
        DEBUG_STOP_CODE_ATTACH_SUSPEND = 7,
    }

    /// <summary>
    /// As with eConsoleEvent, these values are scattered rather than sequential, so dispatch must
    /// compare each one exactly.
    /// </summary>
    [Guid("7A2B4FBA-FD48-5796-84A6-ECB70F9C0442")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eDebuggingEvent")]
    public enum eDebuggingEvent
    {
        DEBUGGING_EVENT_DEBUGGING_STREAM_CONNECT = 1825802791,
        DEBUGGING_EVENT_DEBUGGING_STREAM_DISCONNECT = 460732519,
        DEBUGGING_EVENT_PROCESS_DUMP_PROGRESS = 1557679055,
        DEBUGGING_EVENT_SYSTEM_DUMP_PROGRESS = 1715924341,
        DEBUGGING_EVENT_PROCESS_SPAWN_PROGRESS = 1146275330,
        DEBUGGING_EVENT_PROCESS_LOAD_EXEC_PROGRESS = 2089952958,
        DEBUGGING_EVENT_PROCESS_KILL_PROGRESS = 489358661,
        DEBUGGING_EVENT_PROCESS_STOP = 936188266,
        DEBUGGING_EVENT_PROCESS_EXIT = 935689310,
        DEBUGGING_EVENT_THREAD_CREATE = 322387793,
        DEBUGGING_EVENT_THREAD_EXIT = 1497105623,
        DEBUGGING_EVENT_DYNAMIC_LIBRARY_LOAD = 589383775,
        DEBUGGING_EVENT_DYNAMIC_LIBRARY_UNLOAD = 92763426,
        DEBUGGING_EVENT_APPLICATION_SWAP_PROGRESS = 1462579209,
        DEBUGGING_EVENT_APPLICATION_RESUME_PROGRESS = 1241715679,
        DEBUGGING_EVENT_APPLICATION_SUSPEND_PROGRESS = 406558352,
        DEBUGGING_EVENT_APPLICATION_SPAWN_PROGRESS = 1092904759,
        DEBUGGING_EVENT_APPLICATION_TERMINATE_PROGRESS = 276261175,
        DEBUGGING_EVENT_PROCESS_LAYOUT_COMPLETE = 550871163,
        DEBUGGING_EVENT_LOCK_RELEASE = 717493199,
        DEBUGGING_EVENT_LOCK_STATUS_CHANGED = 135286364,
        DEBUGGING_EVENT_OWNERSHIP_REQUEST = 1201954157,
        DEBUGGING_EVENT_APPLICATION_SYSTEM_EVENT_PROGRESS = 1449802197,
    }

    /// <summary>
    /// Values 1 and 5 have no member. A received 1 or 5 is still stored, and ToString returns the
    /// bare digits rather than a name.
    /// </summary>
    [Guid("C71A5E18-AF18-47C3-BCD3-48B0EF5F1F13")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eDisconnectReason")]
    public enum eDisconnectReason
    {
        DISCONNECT_REASON_UNSPECIFIED = 0,
        DISCONNECT_REASON_CONNECTION_COUNT_ZERO = 2,
        DISCONNECT_REASON_EXPLICIT_DISCONNECT = 3,
        DISCONNECT_REASON_DONE = 4,
        DISCONNECT_REASON_PRIMARY_STREAM_LOST = 6,
        DISCONNECT_REASON_PC_HIBERNATE = 7,
        DISCONNECT_REASON_LRU_EVICTION = 8,
    }

    /// <summary>
    /// Numbering starts at 1, so a zero value, such as a default-initialized field, matches no
    /// member and needs separate handling.
    /// </summary>
    [Guid("2C3977D4-E161-4B79-8020-81DE946ADEC3")]
    [TypeIdentifier("D589D544-CEB5-4B6B-94B4-C1829F1D43FF", "ProsperoTMLib.eDisplayPowerState")]
    public enum eDisplayPowerState
    {
        DISPLAY_POWER_STATE_ON = 1,
        DISPLAY_POWER_STATE_OFF = 2,
        DISPLAY_POWER_STATE_REST_MODE_MAIN_ON_STANDBY = 3,
        DISPLAY_POWER_STATE_REST_MODE_STANDBY = 4,
        DISPLAY_POWER_STATE_REST_MODE_SUSPEND_TO_RAM = 5,
        DISPLAY_POWER_STATE_POWERING_ON = 6,
        DISPLAY_POWER_STATE_POWERING_OFF = 7,
        DISPLAY_POWER_STATE_GOING_TO_REST_MODE = 8,
        DISPLAY_POWER_STATE_CP_POWERING_OFF = 9,
        DISPLAY_POWER_STATE_CP_POWERING_ON = 10,
        DISPLAY_POWER_STATE_REST_MODE_SUSPEND_TO_STORAGE = 11,
        DISPLAY_POWER_STATE_ON_SAFE_MODE = 12,
        DISPLAY_POWER_STATE_POWERING_OFF_FLUSHING_WORKSPACE_WRITE_CACHE = 13,
        DISPLAY_POWER_STATE_POWERING_ON_SYNCING_WORKSPACE = 14,
    }

    #endregion
}
