/*
 * Declares the managed views of a set of COM interfaces for process information, progress,
 * read/write lock state, process spawn settings and process lifecycle events. Each interface
 * carries the interface ID the COM object answers to, and each accessor is marked as
 * runtime-implemented, so the CLR forwards every get, set or call straight to the COM object
 * instead of running a managed body. Without an InterfaceType attribute these imports are treated
 * as dual interfaces, so member order and DispIds must both match the COM definition. Strings
 * cross as BSTRs and interface-typed results as COM interface pointers. Warning 1591, which
 * reports missing XML documentation, is turned off for the file and restored at its end.
 */
#pragma warning disable 1591

namespace ProsperoTMLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #region ProsperoTM.idl imports

    // interface IProcessInfo
    [Guid("25B8F549-4A7E-4957-B745-40636F632F94")]
    [ComImport()]
    public interface IProcessInfo
    {

        /// <summary>
        /// Each property's DispId appears twice, on the property and on its getter, and both copies
        /// must equal the dispatch ID the COM object uses, or late-bound access reaches the wrong
        /// member.
        /// </summary>
        [DispId(1)]
        UInt32 ProcessId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        get; }

        /// <summary>
        /// The application ID is signed while the process ID is unsigned; each width and sign has
        /// to stay as declared because the marshaller copies the raw integer without conversion.
        /// </summary>
        [DispId(2)]
        Int32 ApplicationId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        get; }

        [DispId(3)]
        UInt32 ParentProcessId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        get; }

        /// <summary>
        /// Enum-typed properties such as this one cross COM as their underlying integer, so a flag
        /// value the enum does not name still arrives intact and can be tested bitwise.
        /// </summary>
        [DispId(4)]
        eProcessAttributes Attributes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        get; }

        [DispId(5)]
        UInt32 MainThreadId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        get; }

        [DispId(6)]
        UInt64 EntryPoint { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)]
        get; }

        /// <summary>
        /// DispIds here run 6 then 8 and need not be consecutive; members are matched by their
        /// numbers, so renumbering one to close the sequence breaks the binding.
        /// </summary>
        [DispId(8)]
        UInt32 AffinityMask { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
        get; }

        /// <summary>
        /// Available and used hardware breakpoint counts are separate reads, each a separate COM
        /// call.
        /// </summary>
        [DispId(9)]
        UInt16 AvailableHardwareBreakpoints { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)]
        get; }

        [DispId(10)]
        UInt16 UsedHardwareBreakpoints { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(10)]
        get; }

        /// <summary>
        /// A property may share the name of its enum type in C#; inside the interface the name
        /// refers to the property, and outside it to the type.
        /// </summary>
        [DispId(11)]
        StopReason StopReason { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(11)]
        get; }

        [DispId(13)]
        eAbiCompatibility AbiCompatibility { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)]
        get; }

        /// <summary>
        /// Seconds and nanoseconds come from two separate COM calls, and nothing in this interface
        /// reads them as a single pair.
        /// </summary>
        [DispId(14)]
        UInt64 CurrentRealTimeClockSeconds { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)]
        get; }

        [DispId(15)]
        UInt64 CurrentRealTimeClockNanosecs { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)]
        get; }

        [DispId(16)]
        UInt64 CurrentPTC { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(16)]
        get; }

        [DispId(17)]
        UInt64 RunTicksKernelMode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)]
        get; }

        [DispId(18)]
        UInt64 RunTicksUserMode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(18)]
        get; }

        /// <summary>
        /// The BSTR returned by the COM object is copied into a managed string by the marshaller,
        /// which then frees the native string, so the caller owns only the managed copy.
        /// </summary>
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(19)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; }

        [DispId(20)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string LoadPath { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(20)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; }
    }

    // interface IProcessInfo2
    [Guid("0EFC560C-98AD-4614-A177-21ED103DC946")]
    [ComImport()]
    public interface IProcessInfo2
    {

        /// <summary>
        /// Extra members appear in separately numbered interfaces rather than in IProcessInfo;
        /// casting the same runtime callable wrapper to IProcessInfo2 makes the runtime call
        /// QueryInterface with this interface ID, and the cast throws InvalidCastException if the
        /// object does not implement it.
        /// </summary>
        [DispId(1)]
        IAmprErrorInfo AmprErrorInfo { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get; }
    }

    // interface IProcessInfo3
    [Guid("3BE8A394-7BCB-48AA-954E-BF27DA1519C1")]
    [ComImport()]
    public interface IProcessInfo3
    {

        /// <summary>
        /// Like IProcessInfo2, this interface is reached by casting an object that already
        /// implements IProcessInfo, and its DispIds start again at 1 because each interface numbers
        /// its own members.
        /// </summary>
        [DispId(1)]
        UInt64 LastRunPTC { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        get; }
    }

    // interface IProgressEvent
    [Guid("9D011304-EB06-4EB6-99C4-B920E0788C30")]
    [ComImport()]
    public interface IProgressEvent
    {

        /// <summary>
        /// Phase and NumPhases are separate unsigned values; this interface does not enforce any
        /// relationship between them, such as one never exceeding the other.
        /// </summary>
        [DispId(1)]
        UInt32 Phase { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        get; }

        [DispId(2)]
        UInt32 NumPhases { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        get; }

        [DispId(3)]
        float Percentage { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        get; }

        /// <summary>
        /// Description is the only member of this interface with a setter; [In] on the value means
        /// the new string is marshalled only toward the COM object.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Description { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        [param: MarshalAs(UnmanagedType.BStr)]
        [param: In]
        set; }

        [DispId(5)]
        eErrorCode ErrorCode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        get; }

        /// <summary>
        /// A bool in a COM interop signature marshals by default as a two-byte VARIANT_BOOL, where
        /// any nonzero value reads as true.
        /// </summary>
        [DispId(8)]
        bool IsComplete { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
        get; }
    }

    // interface IReadWriteLockInfo
    [Guid("61F39F64-B34E-4925-8699-70F2C6066372")]
    [ComImport()]
    public interface IReadWriteLockInfo
    {

        /// <summary>
        /// KernelId is 32-bit while Id and Owner are 64-bit, so the two identifiers cannot be
        /// stored in the same field without widening.
        /// </summary>
        [DispId(1)]
        UInt32 KernelId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        get; }

        [DispId(2)]
        UInt64 Id { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        get; }

        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; }

        [DispId(4)]
        eSyncObjectType Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        get; }

        [DispId(5)]
        eReadWriteLockAttributes Attributes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        get; }

        [DispId(6)]
        UInt64 Owner { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)]
        get; }

        /// <summary>
        /// The waiter list arrives as a COM SAFEARRAY of VT_UI8, marshalled into a System.Array
        /// whose elements are ulong values; callers cast or enumerate it rather than index it as a
        /// typed array.
        /// </summary>
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI8)]
        Array ReadWaiters { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI8)]
        get; }

        /// <summary>
        /// Read waiters and write waiters are fetched by separate calls, so each array is a
        /// separate copy of its own list.
        /// </summary>
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI8)]
        Array WriteWaiters { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI8)]
        get; }

        /// <summary>
        /// ReadLocks is a plain unsigned count, separate from the waiter arrays above.
        /// </summary>
        [DispId(9)]
        UInt32 ReadLocks { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)]
        get; }
    }

    // interface IProcessInfoCollection
    [Guid("7E898888-479B-4215-BCAF-5B9763FDFE22")]
    [ComImport()]
    public interface IProcessInfoCollection : System.Collections.IEnumerable
    {

        /// <summary>
        /// Count uses an explicit large DispId instead of a small one, and the value has to stay
        /// exactly as written to match the COM definition.
        /// </summary>
        [DispId(1610743808)]
        UInt32 Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1610743808)]
        get; }

        /// <summary>
        /// DispId 0 is the COM default-member ID, which makes this indexer the collection's default
        /// property; the index is unsigned, so a negative int index does not compile without an
        /// explicit cast.
        /// </summary>
        [DispId(0)]
        IProcessInfo this[[In()]UInt32 Index] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get; }
    }

    // interface IProcessSpawnParameters
    [Guid("A2F023F3-4F0C-4630-8B33-91A40733C2D6")]
    [ComImport()]
    public interface IProcessSpawnParameters
    {

        /// <summary>
        /// Spawn parameters are read-write; each setter sends its value to the COM object
        /// immediately, with [In] marking the value as flowing in one direction only.
        /// </summary>
        [DispId(1)]
        eProcessSpawnFlags Flags { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        [param: In()]
        set; }

        /// <summary>
        /// Setting a string property passes a BSTR built from the managed string for the duration
        /// of the call.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string WorkingDirectory { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        [param: In(), MarshalAs(UnmanagedType.BStr)]
        set; }

        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MappingFile { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        [param: In(), MarshalAs(UnmanagedType.BStr)]
        set; }

        [DispId(4)]
        eFileSystemDevice FileSystemDevice { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        [param: In()]
        set; }

        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string WorkspaceName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        [param: In(), MarshalAs(UnmanagedType.BStr)]
        set; }

        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GP5FilePath { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)]
        [param: In(), MarshalAs(UnmanagedType.BStr)]
        set; }

        [DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SaveDataRootDirectory { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
        [param: In(), MarshalAs(UnmanagedType.BStr)]
        set; }
    }

    // interface IProcessSpawnParameters2
    [Guid("38F2E080-963E-469F-ACBB-A8877AA71B3A")]
    [ComImport()]
    public interface IProcessSpawnParameters2
    {

        /// <summary>
        /// Storage type, flexible memory size, content config label and extended direct memory size
        /// each sit in their own numbered interface, so each needs its own cast and can fail
        /// independently on an object that lacks it.
        /// </summary>
        [DispId(1)]
        eStorageType StorageType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        [param: In()]
        set; }
    }

    // interface IProcessSpawnParameters3
    [Guid("E843231C-A861-4E20-A545-474B31B0BA80")]
    [ComImport()]
    public interface IProcessSpawnParameters3
    {

        /// <summary>
        /// The size is an unsigned 64-bit value passed as given, with no range check on the managed
        /// side.
        /// </summary>
        [DispId(1)]
        UInt64 FlexibleMemorySize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        [param: In()]
        set; }
    }

    // interface IProcessSpawnParameters4
    [Guid("517AA656-7617-4E0E-9AAB-6C80C0646F76")]
    [ComImport()]
    public interface IProcessSpawnParameters4
    {

        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ContentConfigLabel { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        [param: In(), MarshalAs(UnmanagedType.BStr)]
        set; }
    }

    // interface IProcessSpawnParameters5
    [Guid("FE59A189-A7AD-4077-A8B3-AAE79E0B8F8B")]
    [ComImport()]
    public interface IProcessSpawnParameters5
    {

        /// <summary>
        /// The value is set through this interface's setter with no check on the managed side.
        /// </summary>
        [DispId(1)]
        UInt64 ExtendedDirectMemorySize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        [param: In()]
        set; }
    }

    // interface IProcessExitEvent
    [Guid("9DE2FA4C-676E-4B45-8663-50EC46EE7280")]
    [ComImport()]
    public interface IProcessExitEvent : IDebuggingEvent
    {

        /// <summary>
        /// Event DispIds here start at 3 because they continue the numbering of IDebuggingEvent,
        /// which this interface extends.
        /// </summary>
        [DispId(3)]
        UInt32 ProcessId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        get; }

        [DispId(4)]
        Int32 ApplicationId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        get; }

        /// <summary>
        /// ExitCode is unsigned, so a negative process exit status arrives as its two's-complement
        /// value.
        /// </summary>
        [DispId(5)]
        UInt32 ExitCode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        get; }
    }

    // interface IProcessKillContext
    [Guid("17A5604E-EDAF-4D3E-B19C-45C65222B758")]
    [ComImport()]
    public interface IProcessKillContext
    {

        /// <summary>
        /// WaitComplete blocks the calling thread inside the COM call for up to uTimeout, and its
        /// bool result is the only outcome it reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        bool WaitComplete([In()]UInt32 uTimeout);
    }

    // interface IProcessKillProgressEvent
    [Guid("AC7855A6-3FAF-4742-875E-FD69923A4DE1")]
    [ComImport()]
    public interface IProcessKillProgressEvent : IDebuggingEvent
    {

        [DispId(3)]
        UInt32 ProcessId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        get; }

        /// <summary>
        /// ApplicationId uses DispId 5 right after ProcessId's 3; the numbers are fixed by the COM
        /// definition and are not sequential.
        /// </summary>
        [DispId(5)]
        Int32 ApplicationId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        get; }
    }

    // interface IProcessLoadExecProgressEvent
    [Guid("A8571B5A-2FCF-445D-ADA5-06B0999DE10F")]
    [ComImport()]
    public interface IProcessLoadExecProgressEvent : IDebuggingEvent
    {

        [DispId(5)]
        Int32 ApplicationId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        get; }
    }

    // interface IProcessOutputEndEvent
    [Guid("47101EF8-78CF-488E-AFD5-774A7BD88BAA")]
    [ComImport()]
    public interface IProcessOutputEndEvent : IConsoleEvent
    {

        /// <summary>
        /// This event extends IConsoleEvent instead of IDebuggingEvent, and its own members start
        /// at DispId 2.
        /// </summary>
        [DispId(2)]
        UInt32 ProcessId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        get; }
    }

    // interface IProcessSpawnContext
    [Guid("5A7E3D1B-EE3E-4D0D-9721-832BDD532C85")]
    [ComImport()]
    public interface IProcessSpawnContext
    {

        /// <summary>
        /// This has the same signature as the kill context's WaitComplete, but the two are
        /// different COM interfaces with different interface IDs and cannot be used in place of
        /// each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        bool WaitComplete([In()]UInt32 uTimeout);
    }

    // interface IProcessSpawnProgressEvent
    [Guid("81CDB72F-577F-42FA-BBE7-B1900EEE3917")]
    [ComImport()]
    public interface IProcessSpawnProgressEvent : IDebuggingEvent
    {

        [DispId(3)]
        UInt32 ProcessId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        get; }

        /// <summary>
        /// ProcessId and ApplicationId use the same DispIds, 3 and 5, as in the kill progress
        /// event.
        /// </summary>
        [DispId(5)]
        Int32 ApplicationId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        get; }
    }

    // interface IProcessStopEvent
    [Guid("DAA234D4-B614-47A1-9C47-EEE56DE6FFA6")]
    [ComImport()]
    public interface IProcessStopEvent : IDebuggingEvent
    {

        /// <summary>
        /// The stop event returns a full process information object; it is marshalled as a COM
        /// interface pointer and wrapped in a runtime callable wrapper, so its properties are read
        /// through further COM calls.
        /// </summary>
        [DispId(4)]
        IProcessInfo ProcessInfo { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get; }
    }

    #endregion // ProsperoTM.idl
}

#pragma warning restore 1591
