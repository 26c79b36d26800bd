/*
 * Declares managed views of COM interfaces served by ProsperoTMLib. They cover thread-sanitizer
 * reports (threads, stack traces, mutexes and leak errors), kernel thread details, user-level
 * mutexes, queues and condition variables, and targets with their events, collections and
 * attributes. No interface holds state or code: each property read or method call is forwarded by
 * the runtime's COM interop to the server object. Strings cross as BSTRs, object results as
 * interface pointers wrapped in runtime-callable wrappers, and arrays as SAFEARRAYs. Objects lead
 * to one another through their results: a target hands out console, power, attribute, boot and
 * debugging objects, and a sanitizer thread hands out its stack and parent. The two warnings
 * disabled here stay off until the restore lines after the namespace, so they cover every
 * interface in between.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace ProsperoTMLib
{
    /// <summary>
    /// Describes one thread inside a sanitizer report through read-only getters; there are no
    /// setters, so nothing in the report can be changed through this view. ComImport with Guid and
    /// TypeIdentifier makes the runtime match this type by GUID with other equivalent copies of the
    /// interface. Because no InterfaceType attribute is given, the runtime treats it as dual, so
    /// early-bound calls use vtable slots in declaration order.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("162D6B6A-6654-43A0-8827-2495E7155DAF")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ITSanThreadInfo
    {
        /// <summary>
        /// The DispId on a property and on its getter must agree. Late-bound IDispatch callers use
        /// this number, while early-bound callers use the slot fixed by declaration order, so
        /// moving a member up or down changes which server method runs.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        uint Id
        {
            // InternalCall together with ComImport means the getter has no managed body; the
            // runtime dispatches every read to the COM object, so each access is a call across the
            // interop boundary, not a cached field.
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        string Name
        {
            // BStr marshaling turns the server's BSTR into a managed string on each read, so two
            // reads yield two separate string objects.
            [System.Runtime.InteropServices.DispId(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(3)]
        ITSanStackTrace Stack
        {
            // Interface marshaling wraps the returned pointer in a runtime-callable wrapper typed
            // as ITSanStackTrace, whose members then become available on the result.
            [System.Runtime.InteropServices.DispId(3)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(4)]
        ITSanThreadInfo Parent
        {
            // Parent is typed as ITSanThreadInfo itself, so every member here also applies to each
            // step of a walk from a thread to the thread reported as its parent.
            [System.Runtime.InteropServices.DispId(4)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(5)]
        eTSanThreadType Type
        {
            // The enum value crosses as its underlying integer without translation, so
            // eTSanThreadType's numbering has to match the server's.
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Exposes a trace only as a count plus indexed lookup. It does not implement IEnumerable, so
    /// reading the whole trace takes a loop of GetItem calls, and each of those is a separate COM
    /// call.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("E378AD64-C31E-48CE-91BE-C2F520B28425")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ITSanStackTrace
    {
        /// <summary>
        /// Count is a 64-bit ulong; a loop counter compared against it should also be ulong, or an
        /// int counter would force explicit conversions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        ulong Count
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The index is marked In, so it travels only to the server. The result is a raw 64-bit
        /// value rather than a frame object, so any further meaning has to come from elsewhere.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        ulong GetItem([System.Runtime.InteropServices.In()] ulong uIndex);
    }

    /// <summary>
    /// Describes a lock named in a sanitizer report: two 64-bit values, two flags and a trace of
    /// its own.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("DF667483-9A7E-40F1-83C9-D94E7B73401D")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ITSanMutex
    {
        /// <summary>
        /// Id and Address are both full 64-bit values; neither is derived from the other in this
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        ulong Id
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        ulong Address
        {
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// IsDestroyed and IsRWLock are read live from the server on each access; holding the
        /// wrapper does not freeze them.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        bool IsDestroyed
        {
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(4)]
        bool IsRWLock
        {
            [System.Runtime.InteropServices.DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Stack uses DispId 5 here but DispId 3 in ITSanThreadInfo. Ids are per interface, so a
        /// member copied between interfaces must take the id from the target interface's own server
        /// definition.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        ITSanStackTrace Stack
        {
            [System.Runtime.InteropServices.DispId(5)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// This interface extends ITSanErrorDescription, and its own member starts at DispId 8. It
    /// needs IDs distinct from the base interface's members so dispatch calls do not collide.
    /// COM interop lays out only the members an interface declares itself, so the inherited ones
    /// are declared again, in the base's order, to keep Count in the slot after them.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("B4B9DEB3-F0F0-485B-A12C-D4868B540D35")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ITSanThreadLeakError : ITSanErrorDescription
    {
        /// <summary>
        /// Error keeps the first position and DispId 1, matching the slot it holds in
        /// ITSanErrorDescription. The new keyword hides the inherited declaration so the compiler
        /// accepts the repeat.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        new eTSanError Error { [System.Runtime.InteropServices.DispId(1)] get; }

        /// <summary>
        /// Stacks returns a collection interface, while SleepStack further down returns a single
        /// ITSanStackTrace.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        new ITSanStackTraceCollection Stacks { [System.Runtime.InteropServices.DispId(2)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }

        [System.Runtime.InteropServices.DispId(3)]
        new ITSanMemoryOperationCollection MemoryOperations { [System.Runtime.InteropServices.DispId(3)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }

        [System.Runtime.InteropServices.DispId(4)]
        new ITSanMemoryLocationCollection MemoryLocations { [System.Runtime.InteropServices.DispId(4)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }

        /// <summary>
        /// Mutexes and Threads also return collection interfaces, so one leak report can list
        /// several of each.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        new ITSanMutexCollection Mutexes { [System.Runtime.InteropServices.DispId(5)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }

        [System.Runtime.InteropServices.DispId(6)]
        new ITSanThreadInfoCollection Threads { [System.Runtime.InteropServices.DispId(6)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }

        /// <summary>
        /// SleepStack is the last redeclared member; any member added before Count would shift
        /// Count's vtable slot away from the one the server expects.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        new ITSanStackTrace SleepStack { [System.Runtime.InteropServices.DispId(7)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }

        /// <summary>
        /// Count here is a 32-bit uint, while ITSanStackTrace.Count is ulong; comparing the two
        /// widens this one implicitly.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        uint Count
        {
            [System.Runtime.InteropServices.DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Serves as an entry point to user-level thread data, returning two further wrapped
    /// interfaces: Runtime for runtime-wide information and UserLevelThreads for the thread list.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("17812193-AB1B-4148-A1F8-3D31DF3FCCDB")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IUltInfo
    {
        [System.Runtime.InteropServices.DispId(1)]
        IUltRuntimeInfo Runtime
        {
            [System.Runtime.InteropServices.DispId(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// UserLevelThreads returns a collection interface; reading it makes one COM call, and any
        /// traversal of the collection makes its own calls.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        IUserLevelThreadInfoCollection UserLevelThreads
        {
            [System.Runtime.InteropServices.DispId(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Inherits IEnumerable, so foreach over a wrapper of this type calls the GetEnumerator
    /// declared below. DefaultMember names Item as the default member for late-bound access, even
    /// though this interface declares only GetEnumerator.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("F2B5296A-C0EF-4B69-A85C-EFD511F99F4D")]
    [System.Reflection.DefaultMember("Item")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IThreadInfoCollection : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM id for an enumerator (DISPID_NEWENUM). The custom
        /// marshaler adapts the IEnumVARIANT the server returns into a managed IEnumerator. Its
        /// assembly-qualified name is split over three literals joined with +, and the result must
        /// stay exactly one valid name. The new keyword is needed because IEnumerable already
        /// declares GetEnumerator.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11" +
            "d50a3a")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Reports one thread's identity, state, stack region, register values, CPU placement, run
    /// counters and wait objects. Every getter is a separate COM call, and the member order fixes
    /// the vtable layout, so members must not be reordered.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("02833300-32B8-4F09-B4D5-B6576A714D1F")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IThreadInfo
    {
        [System.Runtime.InteropServices.DispId(1)]
        uint Id
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        string Name
        {
            [System.Runtime.InteropServices.DispId(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// eThreadState, like the other enum results in this interface, passes through as its
        /// underlying integer and must share the server's numbering.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        eThreadState State
        {
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// StackAddress and StackSize are separate 64-bit reads; nothing here states how the two
        /// relate beyond their types.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        ulong StackAddress
        {
            [System.Runtime.InteropServices.DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(5)]
        ulong StackSize
        {
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Priority and StopReason are typed with enums named ThreadPriority and StopReason. The
        /// property and its type share the name StopReason, which C# allows. Inside this interface,
        /// the bare name StopReason resolves to the type, not the property.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        ThreadPriority Priority
        {
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(7)]
        StopReason StopReason
        {
            [System.Runtime.InteropServices.DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(8)]
        ulong ExitCode
        {
            [System.Runtime.InteropServices.DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// RIP, BranchTo, BranchFrom, RBP and RSP are each a 64-bit ulong read through its own
        /// getter; several values are fetched by several calls, not one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        ulong RIP
        {
            [System.Runtime.InteropServices.DispId(9)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(10)]
        ulong BranchTo
        {
            [System.Runtime.InteropServices.DispId(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(11)]
        ulong BranchFrom
        {
            [System.Runtime.InteropServices.DispId(11)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(12)]
        ulong RBP
        {
            [System.Runtime.InteropServices.DispId(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(13)]
        ulong RSP
        {
            [System.Runtime.InteropServices.DispId(13)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// AffinityMask and LastCPU are 32-bit uint values, unlike the ulong registers and counters
        /// around them. A mask of this width holds at most 32 bit positions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        uint AffinityMask
        {
            [System.Runtime.InteropServices.DispId(14)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(15)]
        uint LastCPU
        {
            [System.Runtime.InteropServices.DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispId 16 is unused here: Flags jumps from 15 to 17. The ids must mirror the server's,
        /// so renumbering to close the gap would send late-bound calls for Flags and everything
        /// after it to the wrong server member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(17)]
        eThreadFlags Flags
        {
            [System.Runtime.InteropServices.DispId(17)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(18)]
        ulong CurrentPTC
        {
            [System.Runtime.InteropServices.DispId(18)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// RunTicksKernelMode and RunTicksUserMode are separate ulong counters. A combined figure
        /// needs both added: 300 plus 700 gives 1000, and in unchecked code a sum past 2^64−1 wraps
        /// instead of throwing.
        /// </summary>
        [System.Runtime.InteropServices.DispId(19)]
        ulong RunTicksKernelMode
        {
            [System.Runtime.InteropServices.DispId(19)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(20)]
        ulong RunTicksUserMode
        {
            [System.Runtime.InteropServices.DispId(20)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// ContextSwitchCount is likewise a 64-bit ulong counter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        ulong ContextSwitchCount
        {
            [System.Runtime.InteropServices.DispId(21)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// WaitObjects comes back as a SAFEARRAY of VARIANTs surfaced as System.Array, so each
        /// element is a boxed object whose type has to be tested before use.
        /// </summary>
        [System.Runtime.InteropServices.DispId(22)]
        System.Array WaitObjects
        {
            [System.Runtime.InteropServices.DispId(22)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_VARIANT)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// A separate interface with its own GUID and one member. It does not inherit IThreadInfo, so
    /// reaching it from an IThreadInfo wrapper takes a cast. The cast runs QueryInterface and
    /// throws InvalidCastException if the server object does not support this interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("C59ADA6E-EB5B-4A51-A1F8-C7F5B74A7233")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IThreadInfo2
    {
        [System.Runtime.InteropServices.DispId(1)]
        System.Array ExtendedLastBranchRecordInfo
        {
            // VT_UI8 makes each element an unsigned 64-bit value, so elements read from the
            // System.Array unbox as ulong.
            [System.Runtime.InteropServices.DispId(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_UI8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Describes a user-level mutex. It pairs a 32-bit KernelId with a 64-bit Id and a Name, and
    /// adds pool, owner, attribute, recursion and waiter data.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("9A08E5A7-B625-43F6-95FC-10893B40666C")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IUltMutexInfo
    {
        [System.Runtime.InteropServices.DispId(1)]
        uint KernelId
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        ulong Id
        {
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(3)]
        string Name
        {
            [System.Runtime.InteropServices.DispId(3)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispId 4 is skipped here, as it is in the queue pool and condition variable interfaces.
        /// The numbering follows the server and must stay as is.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        ulong WaitQueueResourcePoolId
        {
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// OwnerId, WaitQueueResourcePoolId and the Waiters elements are plain 64-bit values rather
        /// than interface references, so no further object can be reached from them directly.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        ulong OwnerId
        {
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Attributes arrives as eUltMutexAttributes with its raw integer value; whether it is
        /// treated as flags depends on that enum's definition.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        eUltMutexAttributes Attributes
        {
            [System.Runtime.InteropServices.DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// RecursiveLockCount is a 32-bit uint.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        uint RecursiveLockCount
        {
            [System.Runtime.InteropServices.DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(9)]
        System.Array Waiters
        {
            // Waiters elements are VT_UI8, so each unboxes as ulong.
            [System.Runtime.InteropServices.DispId(9)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_UI8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Reports a resource pool's sizing as current/maximum pairs: NumData with MaxNumData, and
    /// NumQueueObjects with MaxNumQueueObjects, all uint. A difference such as MaxNumData − NumData
    /// is uint arithmetic: 16 − 5 gives 11, but with the operands swapped, unchecked code wraps to
    /// 4294967285.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("61C4B8EF-5C6A-41F0-8944-569254C9EFCE")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IUltQueueDataResourcePoolInfo
    {
        [System.Runtime.InteropServices.DispId(1)]
        uint KernelId
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        ulong Id
        {
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(3)]
        string Name
        {
            [System.Runtime.InteropServices.DispId(3)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(5)]
        ulong WaitQueueResourcePoolId
        {
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DataSize is ulong while the counts are uint. Multiplying DataSize by NumData converts
        /// the uint implicitly and yields ulong: for example, 64 × 5 gives 320.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        ulong DataSize
        {
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(7)]
        uint NumData
        {
            [System.Runtime.InteropServices.DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(8)]
        uint MaxNumData
        {
            [System.Runtime.InteropServices.DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(9)]
        uint NumQueueObjects
        {
            [System.Runtime.InteropServices.DispId(9)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(10)]
        uint MaxNumQueueObjects
        {
            [System.Runtime.InteropServices.DispId(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Describes a user-level condition variable. It refers to its mutex only by the 64-bit
    /// MutexId, not through an IUltMutexInfo reference.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("6B25D51C-4905-4930-9E10-072599CEFAA3")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IUltConditionVariableInfo
    {
        [System.Runtime.InteropServices.DispId(1)]
        uint KernelId
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        ulong Id
        {
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(3)]
        string Name
        {
            [System.Runtime.InteropServices.DispId(3)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Finding the matching IUltMutexInfo means comparing MutexId with that interface's Id
        /// values obtained some other way.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        ulong MutexId
        {
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(6)]
        System.Array Waiters
        {
            // VT_UI8 again: each Waiters element unboxes as ulong.
            [System.Runtime.InteropServices.DispId(6)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_UI8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Top-level handle for one target. It registers event handlers, requests connections, and
    /// hands out console, power, attribute, boot-parameter and debugging objects. Declaration order
    /// sets the vtable slots, so AdviseTargetEvents and UnadviseTargetEvents stay first even though
    /// their DispIds are low and later ones jump.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("8DF01C2E-FAC7-4350-9943-3A815AE09FAF")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ITarget
    {
        /// <summary>
        /// Registers an IEventTarget handler with the server. UnadviseTargetEvents takes the same
        /// type, so a caller that wants to remove the handler later has to keep its reference.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AdviseTargetEvents([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IEventTarget pargHandler);

        [System.Runtime.InteropServices.DispId(8)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void UnadviseTargetEvents([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IEventTarget pargHandler);

        /// <summary>
        /// Default is a bool read from the server on each access.
        /// </summary>
        [System.Runtime.InteropServices.DispId(12)]
        bool Default
        {
            [System.Runtime.InteropServices.DispId(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Handle is a 32-bit uint returned as a value; this interface gives it no further meaning.
        /// </summary>
        [System.Runtime.InteropServices.DispId(20)]
        uint Handle
        {
            [System.Runtime.InteropServices.DispId(20)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes the level as eConnectionLevel and bForce marked In. The method returns void, so a
        /// failing HRESULT from the server surfaces as a managed exception, not as a return code.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RequestConnection(eConnectionLevel argLevel, [System.Runtime.InteropServices.In()] bool bForce);

        /// <summary>
        /// Returns the console object wrapped as IConsole; each call crosses into the server again.
        /// </summary>
        [System.Runtime.InteropServices.DispId(22)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IConsole GetConsoleInterface();

        [System.Runtime.InteropServices.DispId(23)]
        string HostName
        {
            [System.Runtime.InteropServices.DispId(23)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PowerState and Attributes return further wrapped interfaces; ITargetAttributes is
        /// declared at the end of this file.
        /// </summary>
        [System.Runtime.InteropServices.DispId(25)]
        IPowerState PowerState
        {
            [System.Runtime.InteropServices.DispId(25)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(26)]
        ITargetAttributes Attributes
        {
            [System.Runtime.InteropServices.DispId(26)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Yields two objects: the return value and ppDefault through the out parameter, both
        /// marshaled as interface pointers. A caller receives both even if it uses only one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(27)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IBootParameters GetBootParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out IBootParameters ppDefault);

        /// <summary>
        /// GetDebuggingInterface jumps to DispId 36, following the server's numbering.
        /// </summary>
        [System.Runtime.InteropServices.DispId(36)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IDebugging GetDebuggingInterface();
    }

    /// <summary>
    /// Carries a single getter, Type, which reports the event's kind as eTargetEvent.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("6D1190AB-C478-440A-8F60-554F2D8C2B23")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ITargetEvent
    {
        [System.Runtime.InteropServices.DispId(1)]
        eTargetEvent Type
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// A target collection with a uint Count, a uint-indexed getter and Add. It inherits
    /// IEnumerable but, unlike IThreadInfoCollection, does not redeclare GetEnumerator with a
    /// custom marshaler.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("AB0EAB84-8637-4391-8163-4B0564A7C6CF")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ITargetCollection : System.Collections.IEnumerable
    {
        /// <summary>
        /// Count uses DispId 0x60020000 on both the property and the getter; both must keep that
        /// exact value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0x60020000)]
        uint Count
        {
            [System.Runtime.InteropServices.DispId(0x60020000)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispId 0 is the standard COM default-member id (DISPID_VALUE), so late-bound callers can
        /// index the collection without naming a member. The index is a uint marked In.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        ITarget this[[System.Runtime.InteropServices.In()] uint Index]
        {
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Add passes the ITarget in as an interface pointer and returns a uint produced by the
        /// server.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint Add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.In()] ITarget pItem);
    }

    /// <summary>
    /// Holds two target attributes: a 64-bit HwAttributes value and a Stale flag.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("CCE3006A-3FBC-45F8-ACFF-F62F7505052D")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ITargetAttributes
    {
        /// <summary>
        /// HwAttributes is a full 64-bit ulong; this interface gives its bits no names.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        ulong HwAttributes
        {
            [System.Runtime.InteropServices.DispId(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Stale is fetched from the server on every read, so its value can differ between two
        /// reads through the same wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        bool Stale
        {
            [System.Runtime.InteropServices.DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
#pragma warning restore 108
#pragma warning restore 114
