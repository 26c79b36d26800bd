// Stand-in declarations for the target manager's COM type library (ProsperoTMLib), the vendor's
// outside code that the first commit holds only in part: the types below are the ones the
// project's files use and the first commit lacks, each with only the members those files call,
// written from their callers. A type used only in a signature is left empty.
using System;
using System.Collections;

namespace ProsperoTMLib
{
    public interface TMAPI : ITMAPI
    {
    }

    public static class ResultCode
    {
        public const eErrorCode SCE_OK = eErrorCode.TMAPI_SUCCESS;
    }

    public interface IEventServer
    {
        void OnServerEvent(IServerEvent pargEvent);
    }

    public interface IServerEvent
    {
    }

    public interface ICommsDisconnectEvent : IServerEvent
    {
    }

    public interface IEventTarget
    {
        void OnTargetEvent(ITargetEvent pargTargetEvent);
    }

    public interface ILruEvictDisconnectEvent : ITargetEvent
    {
    }

    public interface ILruEvictDisconnectEvent2 : ILruEvictDisconnectEvent
    {
        eEvictionFlags Flags { get; }
    }

    public interface IForceDisconnectEvent : ITargetEvent
    {
        string NewOwner { get; }
    }

    public interface IEventConsole
    {
        void OnConsoleEvent(IConsoleEvent pargEvent);
    }

    public interface IConsoleEvent
    {
        eConsoleEvent Type { get; }
    }

    public interface IConsoleOutputEvent : IConsoleEvent
    {
        eConsoleOutputChannel Channel { get; }
        uint ProcessId { get; }
        string ProcessName { get; }
        ulong ProcessTime { get; }
        string Text { get; }
        uint ThreadId { get; }
        string ThreadName { get; }
        ulong Timestamp { get; }
    }

    public interface IInputBufferReadyEvent : IConsoleEvent
    {
        uint ProcessId { get; }
    }

    public interface IConsoleStreamDisconnectEvent : IConsoleEvent
    {
    }

    public interface IConsole
    {
        void AdviseConsoleEvents(IEventConsole pargHandler);
        void UnadviseConsoleEvents(IEventConsole pargHandler);
        void SendConsoleInput(eConsoleOutputChannel channel, uint processId, string text);
    }

    public interface IConsole2 : IConsole
    {
        uint GetConsoleInputSendSize(eConsoleOutputChannel channel);
    }

    public interface IEventDebugging
    {
        void OnDebuggingEvent(IDebuggingEvent pargEvent);
    }

    public interface IDebuggingEvent
    {
        eDebuggingEvent Type { get; }
    }

    public interface IWaitableContext
    {
        bool WaitComplete(uint timeout);
        IProgressEvent CurrentProgress { get; }
    }

    public interface IDebugging
    {
        void AdviseDebugEvents(IEventDebugging pargHandler);
        void UnadviseDebugEvents(IEventDebugging pargHandler);
        Array GetApplicationInfo(int[] applicationIds);
        Array GetFileInfo(uint processId, Array fileDescriptors);
        IModuleInfoCollection GetModuleInfo(uint processId, Array moduleIds);
        IProcessInfoCollection GetProcessList(Array processIds);
        IThreadInfoCollection GetThreadInfo(uint processId, Array threadIds);
        Array GetVirtualMemoryInfo(uint processId);
        IProcessKillContext ProcessKill(uint processId);
    }

    public interface IDebugging5 : IDebugging
    {
        IProcessSpawnParameters AllocateProcessSpawnParameters();
        IProcessSpawnContext ProcessSpawnArgv2(string elfPath, string[] argv, IProcessSpawnParameters parameters);
    }

    public interface IDebugging7 : IDebugging
    {
        ProcessMemoryInfo GetProcessMemoryInfo(uint processId);
    }

    public interface IDebugging10 : IDebugging
    {
        Array GetVirtualMemoryInfo2(uint processId);
    }

    public interface IDebugging11 : IDebugging
    {
        IApplicationSpawnParameters AllocateApplicationSpawnParameters();
        IApplicationSpawnContext ApplicationSpawnArgv3(string titleId, string[] argv, IApplicationSpawnParameters parameters);
    }

    public interface IDebugging12 : IDebugging
    {
        IThreadInfoCollection GetUnjoinedThreadInfo(uint processId);
    }

    public interface IDebugging13 : IDebugging
    {
        Array GetProcessCommandLines(uint[] processIds);
    }

    public interface IDebugging20 : IDebugging
    {
        IApplicationInfo[] GetApplicationInfo2(int[] applicationIds);
        IProcessSpawnContext ProcessSpawnWithLaunchJsonArgv3(string launchJson, string[] argv, string baseDirectory, eProcessSpawnFlags flags, object reserved);
    }

    public struct ProcessMemoryInfo
    {
        public ulong DirectMemoryTotal;
        public ulong FlexibleMemoryTotal;
        public ulong FlexibleMemoryAvailable;
        public uint CpuPageTableTotal;
        public uint CpuPageTableAvailable;
        public uint GpuPageTableTotal;
        public uint GpuPageTableAvailable;
        public uint AmmPageTableTotal;
        public uint AmmPageTableAvailable;
        public uint AmmPageTableHighWatermark;
    }

    public struct SegmentInfo
    {
        public eSegmentAttributes Attributes;
        public ulong BaseAddress;
        public ulong SegmentSize;
    }

    public struct ProcessDumpFrequencyInfo
    {
        public ulong Gtsc;
        public uint FreqCoreOs;
        public uint FreqCoreGame;
        public uint FreqGfxEffective;
        public uint FreqGfxTarget;
    }

    public struct PackageSlotInfo
    {
        public uint SlotId;
        public eSlotFlags SlotFlags;
        public string BuildInfo;
        public string UpdateDate;
        public uint SourceLinkSlotId;
    }

    public struct PlayGoChunkStatus
    {
        public ushort ChunkId;
        public ePlayGoLocus CurrentLocus;
    }

    public struct PlayGoToDo
    {
        public ushort ChunkId;
        public ePlayGoLocus RequestedLocus;
    }

    public struct MountReference
    {
        public uint pid;
        public uint NumReferences;
    }

    public interface IModuleInfoCollection : IEnumerable
    {
    }

    public interface IAmprErrorInfoCollection : IEnumerable
    {
    }

    public interface IProcessDumpAdditionalContentInfoCollection : IEnumerable
    {
    }

    public interface IProcessDumpUserStringInfoCollection : IEnumerable
    {
    }

    public interface IASanHeapAddress
    {
        ulong Address { get; }
        IASanThreadInfo AllocationThread { get; }
        IASanThreadInfo FreeThread { get; }
        IASanStackTrace AllocationStack { get; }
        IASanStackTrace FreeStack { get; }
        IASanChunkAccess ChunkAccess { get; }
    }

    public interface IASanStackTrace
    {
        ulong Count { get; }
        ulong GetItem(ulong index);
    }

    public interface IASanStackTraceCollection : IEnumerable
    {
    }

    public interface IASanScarinessScore
    {
        uint Score { get; }
        string Description { get; }
    }

    public interface IASanShadowAddress
    {
        ulong Address { get; }
        eASanShadowKind Kind { get; }
    }

    public interface IASanStackVariable
    {
        ulong Address { get; }
        ulong Size { get; }
        string Name { get; }
    }

    public interface IASanStackVariableCollection : IEnumerable
    {
    }

    public interface IASanStackAddress
    {
        ulong Address { get; }
        IASanThreadInfo Thread { get; }
        ulong Offset { get; }
        ulong FramePc { get; }
        ulong AccessSize { get; }
        IASanStackVariableCollection Variables { get; }
    }

    public interface IASanGlobalVariableCollection : IEnumerable
    {
    }

    public interface IASanNewDeleteSizeMismatchError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace FreeStack { get; }
        IASanHeapAddress AddressDescription { get; }
        ulong DeleteSize { get; }
        ulong DeleteAlignment { get; }
    }

    public interface IASanMallocUsableSizeNotOwnedError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace Stack { get; }
        IASanAddressDescription AddressDescription { get; }
    }

    public interface IASanSanitizerGetAllocatedSizeNotOwnedError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace Stack { get; }
        IASanAddressDescription AddressDescription { get; }
    }

    public interface IASanParameterOverlapError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace Stack { get; }
        ulong Length1 { get; }
        ulong Length2 { get; }
        IASanAddressDescription AddressDescription1 { get; }
        IASanAddressDescription AddressDescription2 { get; }
        string Function { get; }
    }

    public interface IASanNegativeSizeParameterError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace Stack { get; }
        IASanAddressDescription AddressDescription { get; }
        ulong Size { get; }
    }

    public interface IASanInvalidPointerPairError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        ulong Pc { get; }
        ulong Bp { get; }
        ulong Sp { get; }
        IASanAddressDescription AddressDescription1 { get; }
        IASanAddressDescription AddressDescription2 { get; }
        IASanStackTrace Stack { get; }
    }

    public interface IASanInvalidAllocationAlignmentError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace Stack { get; }
        ulong Alignment { get; }
    }

    public interface IASanInvalidAlignedAllocationAlignmentError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace Stack { get; }
        ulong Size { get; }
        ulong Alignment { get; }
    }

    public interface IASanInvalidPosixMemalignAlignmentError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace Stack { get; }
        ulong Alignment { get; }
    }

    public interface IASanOutOfMemoryError
    {
        IASanScarinessScore ScarinessScore { get; }
        uint ThreadId { get; }
        IASanStackTrace Stack { get; }
        ulong RequestedSize { get; }
    }

    public interface ITSanStackTraceCollection : IEnumerable
    {
    }

    public interface ITSanThreadInfoCollection : IEnumerable
    {
    }

    public interface ITSanMemoryLocationCollection : IEnumerable
    {
    }

    public interface ITSanMemoryOperationCollection : IEnumerable
    {
    }

    public interface ITSanMutexCollection : IEnumerable
    {
    }

    public interface ITSanMemoryOperationMutexCollection : IEnumerable
    {
    }

    public interface ITSanDeadlockCycleEntryCollection : IEnumerable
    {
    }

    public interface IEventFlagInfo
    {
        uint KernelId { get; }
        uint Id { get; }
        string Name { get; }
        eSyncObjectType Type { get; }
        ulong Bitmap { get; }
        eEventFlagAttributes Attributes { get; }
        Array Waiters { get; }
        uint RefCount { get; }
        uint ProcessId { get; }
    }

    public interface IEventQueueInfo
    {
        uint KernelId { get; }
        uint Id { get; }
        string Name { get; }
        eSyncObjectType Type { get; }
    }

    public interface IUltQueueInfo
    {
        uint KernelId { get; }
        uint Id { get; }
        string Name { get; }
        uint WaitQueueResourcePoolId { get; }
        uint QueueDataResourcePoolId { get; }
        ulong DataSize { get; }
        uint NumData { get; }
        Array Waiters { get; }
    }

    public interface IUltReadWriteLockInfo
    {
        uint KernelId { get; }
        uint Id { get; }
        string Name { get; }
        uint WaitQueueResourcePoolId { get; }
        eUltReadWriteLockStatus LockStatus { get; }
        uint NumLockingReaders { get; }
        uint WriteOwner { get; }
        Array Waiters { get; }
        Array Operations { get; }
    }

    public interface IUltSemaphoreInfo
    {
        uint KernelId { get; }
        uint Id { get; }
        string Name { get; }
        uint WaitQueueResourcePoolId { get; }
        uint NumCurrentResources { get; }
        Array Waiters { get; }
    }

    public interface IUltWaitQueueResourcePoolInfo
    {
        uint KernelId { get; }
        uint Id { get; }
        string Name { get; }
        uint NumResources { get; }
        uint MaxNumResources { get; }
        uint NumSyncObjects { get; }
        uint MaxNumSyncObjects { get; }
    }

    public interface IFiberInfo
    {
        string Name { get; }
        ulong FiberId { get; }
        uint WorkerThreadId { get; }
        uint UltId { get; }
        ulong Entry { get; }
        ulong EntryArg { get; }
        ulong AddressContext { get; }
        ulong SizeContext { get; }
        ulong RSP { get; }
        ulong RBP { get; }
        ulong RBX { get; }
        ulong R12 { get; }
        ulong R13 { get; }
        ulong R14 { get; }
        ulong R15 { get; }
        ushort FpuControlWord { get; }
        uint MXCSR { get; }
        uint ExecutionOrder { get; }
        eFiberState State { get; }
    }

    public interface IUltRuntimeInfo
    {
        string Name { get; }
        uint Id { get; }
        uint MaxUserLevelThreads { get; }
        ulong OneShotThreadStackSize { get; }
        Array WorkerThreadIds { get; }
    }

    public interface IUserLevelThreadInfo
    {
        string Name { get; }
        uint UltId { get; }
        eUserLevelThreadAttributes Attributes { get; }
        ulong Entry { get; }
        ulong EntryArg { get; }
        ulong ExitStatus { get; }
        IFiberInfo FiberInfo { get; }
        eUltState State { get; }
    }

    public interface IUserLevelThreadInfoCollection : IEnumerable
    {
    }

    public interface IAioRequestInfoCollection : IEnumerable
    {
    }

    public interface IJobManagerInfo
    {
        uint Id { get; }
        ulong MemoryBlockAddress { get; }
        ulong MemoryBlockSize { get; }
        uint PersistentThreadCount { get; }
        uint WorkerThreadCount { get; }
        uint ThreadSuspendTimeout { get; }
        uint MaxSequenceCount { get; }
        uint SequenceCount { get; }
        uint MaxUnifiedSequenceCount { get; }
        uint UnifiedSequenceCount { get; }
        ulong ComputeQueueMask { get; }
        IJobManagerSequenceInfoCollection SequenceInfo { get; }
    }

    public interface IJobManagerSequenceInfoCollection : IEnumerable
    {
    }

    public interface IJobManagerSequenceInfo
    {
        uint Id { get; }
        uint Index { get; }
        string Name { get; }
        eJobManagerSequencePriority Priority { get; }
        eJobManagerSequenceType Type { get; }
        uint State { get; }
        uint SemaphoreId { get; }
        uint ComputePipeId { get; }
        uint ComputeQueueId { get; }
        uint VQueueId { get; }
        uint InFlightJobCount { get; }
        uint InFlightDispatchCount { get; }
        uint InFlightBarrierCount { get; }
        uint InFlightWaitCount { get; }
        uint MaxInFlightJobCount { get; }
        uint MaxInFlightDispatchCount { get; }
        uint MaxInFlightBarrierCount { get; }
        uint MaxInFlightWaitCount { get; }
        IJobManagerSectionInfoCollection SectionInfo { get; }
    }

    public interface IJobManagerSectionInfoCollection : IEnumerable
    {
    }

    public interface IJobManagerSectionInfo
    {
        string Name { get; }
        uint NumDispatches { get; }
        eJobManagerSectionSyncType SyncType { get; }
        Array SectionItems { get; }
    }

    public interface IJobManagerDispatchInfo
    {
        string Name { get; }
        eJobManagerDispatchType Type { get; }
        eJobManagerDispatchState State { get; }
        ulong Entry { get; }
        ulong EntryArg { get; }
        uint NumReadyJobs { get; }
        uint NumRunningJobs { get; }
        uint NumCompletedJobs { get; }
        uint DispatchId { get; }
        ulong IndirectArgs { get; }
        object AuxInfo { get; }
    }

    public interface IJobManagerComputeDispatchInfo
    {
        uint ThreadGroupX { get; }
        uint ThreadGroupY { get; }
        uint ThreadGroupZ { get; }
    }

    public interface IJobManagerCpuDispatchInfo
    {
        uint JobCount { get; }
    }

    public interface IJobManagerBarrierInfo
    {
    }

    public interface IJobManagerWaitInfo
    {
        uint CallerThreadId { get; }
    }

    public interface IUserInfo
    {
        string Name { get; }
        uint Id { get; }
        eUserInfoFlags Status { get; }
    }

    public interface IUserInfo2 : IUserInfo
    {
        ePSNStatus PSNStatus { get; }
        string PSNSignInId { get; }
        string PSNOnlineId { get; }
        ulong PSNAccountId { get; }
        string PSNNPEnvironment { get; }
    }

    public interface IUserInfoCollection : IEnumerable
    {
    }

    public interface IIPAddress
    {
        object Value { get; }
    }

    public interface IListPacketStatistics
    {
        IPacketStatistics TxStatistics { get; }
        IPacketStatistics RxStatistics { get; }
    }

    public interface ISocketInfoCollection : IEnumerable
    {
    }

    public interface IWorkspaceStatus
    {
        string Name { get; }
        eWorkspaceMountStatus MountStatus { get; }
        ulong FileCount { get; }
        ulong PackageSize { get; }
        uint Mode { get; }
        ulong TotalSize { get; }
        ulong UsedSize { get; }
        ulong GarbageSize { get; }
        ulong MinDataSize { get; }
        ulong MaxDataSize { get; }
        ulong TotalMetadataSize { get; }
        ulong UsedMetadataSize { get; }
        eWorkspaceType Type { get; }
        uint Flags { get; }
        string DisplayName { get; }
        Array MountReferences { get; }
    }

    public interface IWorkspaceStatus2 : IWorkspaceStatus
    {
        ulong UncompressedSize { get; }
    }

    public interface IWorkspaceStatusCollection : IEnumerable
    {
    }

    public interface IM2StorageStatus
    {
        ulong TotalCapacity { get; }
        ulong FreeSize { get; }
        ushort PciVendorId { get; }
        ushort PciSubVendorId { get; }
        Array SerialNumber { get; }
        Array ModelNumber { get; }
        Array FirmwareVersion { get; }
    }
}
