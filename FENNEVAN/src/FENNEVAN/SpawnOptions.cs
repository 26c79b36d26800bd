/*
 * Holds the settings for launching a program on a target and turns them into a spawn call. Each
 * nullable option is paired with a read-only ...Specified property, so XML serialization writes
 * the option only when it has a value. SpawnProcess takes one of two paths. When a launch file is
 * named, it refuses the other listed options and hands the file's text to the launch-file spawn
 * call. Otherwise it checks a host ELF path, fills a spawn-parameter object field by field, and
 * spawns with it. SpawnProcess overwrites ElfPath with its full path, so the call changes this
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ProsperoTMLib;

namespace FENNEVAN
{
    public class SpawnOptions
    {
        public string ElfPath { get; set; } = string.Empty;
        public string LaunchOptions { get; set; } = string.Empty;
        /// <summary>
        /// Null means no arguments; SpawnProcess then passes an empty array instead.
        /// </summary>
        public List<string> CommandLine { get; set; } = null;
        public string WorkingDirectory { get; set; } = null;
        /// <summary>
        /// XmlSerializer reads a public bool named after a member plus "Specified" to decide
        /// whether to write that member, and XmlIgnore keeps the flag itself out of the output; the
        /// same pairing repeats for each nullable option below.
        /// </summary>
        [XmlIgnore]
        public bool ElfPathFormatSpecified { get => ElfPathFormat.HasValue; }
        public eFileSystemDevice? ElfPathFormat { get => ElfPathFormat_; set => ElfPathFormat_ = value; }
        private eFileSystemDevice? ElfPathFormat_ = null;

        public string Workspace { get; set; } = null;
        public string MappingFile { get; set; } = null;
        public string GP5File { get; set; } = null;

        public string ContentConfigLabel { get; set; } = string.Empty;

        public string SaveDataRootDirectory { get; set; } = null;
        public string OverrideParam { get; set; } = string.Empty;

        [XmlIgnore]
        public bool StorageTypeSpecified { get => StorageType.HasValue; }
        public eStorageType? StorageType { get => StorageType_; set => StorageType_ = value; }
        private eStorageType? StorageType_ = null;

        [XmlIgnore]
        public bool MirrorModeSpecified { get => MirrorMode.HasValue; }
        public MirrorModes? MirrorMode { get => MirrorMode_; set => MirrorMode_ = value; }
        private MirrorModes? MirrorMode_ = null;

        [XmlIgnore]
        public bool FlexibleMemorySizeMiBSpecified { get => FlexibleMemorySizeMiB.HasValue; }
        public ulong? FlexibleMemorySizeMiB { get => FlexibleMemorySizeMiB_; set => FlexibleMemorySizeMiB_ = value; }
        private ulong? FlexibleMemorySizeMiB_ = null;

        [XmlIgnore]
        public bool ExtendedDirectMemorySizeSpecified { get => ExtendedDirectMemorySize.HasValue; }
        public ulong? ExtendedDirectMemorySize { get => ExtendedDirectMemorySize_; set => ExtendedDirectMemorySize_ = value; }
        private ulong? ExtendedDirectMemorySize_ = null;

        [XmlIgnore]
        public bool SystemLibraryVerificationSpecified { get => SystemLibraryVerification.HasValue; }
        public SystemLibraryVerification? SystemLibraryVerification { get => SystemLibraryVerification_; set => SystemLibraryVerification_ = value; }
        private SystemLibraryVerification? SystemLibraryVerification_ = null;

        [XmlIgnore]
        public bool NoDebugSpecified { get => NoDebug.HasValue; }
        public bool? NoDebug { get => NoDebug_; set => NoDebug_ = value; }
        private bool? NoDebug_ = null;

        /// <summary>
        /// The debug object must also implement IDebugging20 for the launch-file path or
        /// IDebugging5 for the normal path, because the casts throw InvalidCastException otherwise.
        /// </summary>
        public IProcessSpawnContext SpawnProcess(IDebugging debug, eProcessSpawnFlags loadOptions)
        {
            var argv = CommandLine ?? new List<string>();

            if (!string.IsNullOrEmpty(LaunchOptions))
            {
                // These tests check only null or HasValue, so an empty WorkingDirectory or a
                // NoDebug of false still counts as set and makes the call throw; ElfPath counts
                // only when non-empty.
                if (WorkingDirectory != null ||
                    ElfPathFormat.HasValue ||
                    Workspace != null ||
                    MappingFile != null ||
                    GP5File != null ||
                    SaveDataRootDirectory != null ||
                    StorageType.HasValue ||
                    MirrorMode.HasValue ||
                    FlexibleMemorySizeMiB.HasValue ||
                    ExtendedDirectMemorySize.HasValue ||
                    SystemLibraryVerification.HasValue ||
                    NoDebug.HasValue ||
                    !string.IsNullOrEmpty(ElfPath) && !string.IsNullOrEmpty(LaunchOptions))
                {
                    throw new Exception("A .ps5launch file cannot be used with any other options");
                }
                // The launch file's whole text and its containing directory are passed together;
                // ReadAllText throws if the file cannot be read.
                return ((IDebugging20)debug).ProcessSpawnWithLaunchJsonArgv3(
                    File.ReadAllText(LaunchOptions), argv.ToArray(), Path.GetDirectoryName(LaunchOptions), loadOptions, null);
            }

            // The ELF path is checked on the local disk only when no device is given or the host
            // device is chosen; paths for other devices go through unchanged.
            if ((!ElfPathFormat.HasValue || ElfPathFormat == eFileSystemDevice.FILE_SYSTEM_DEVICE_HOST) &&
                !string.IsNullOrEmpty(ElfPath))
            {
                ElfPath = Path.GetFullPath(ElfPath);
                if (!File.Exists(ElfPath))
                {
                    // The message is the default FileNotFoundException text followed by the full
                    // path that was tried.
                    throw new FileNotFoundException(new FileNotFoundException().Message + ": " + ElfPath, ElfPath);
                }
            }
            var spawnParamsHolder = (IDebugging5)debug;
            var spawnParams = spawnParamsHolder.AllocateProcessSpawnParameters();
            if (ElfPathFormat.HasValue)
            {
                spawnParams.FileSystemDevice = ElfPathFormat.Value;
            }
            // Flags must be assigned before the optional flags below are OR-ed in, since assigning
            // it later would discard them.
            spawnParams.Flags = loadOptions;
            // Relative paths here and below resolve against the current directory of this process.
            if (!string.IsNullOrEmpty(WorkingDirectory)) spawnParams.WorkingDirectory = Path.GetFullPath(WorkingDirectory);
            if (!string.IsNullOrEmpty(Workspace))
            {
                spawnParams.WorkspaceName = Workspace;
                // StorageType is applied only together with a workspace; without one it is
                // ignored.
                if (StorageType.HasValue)
                {
                    ((IProcessSpawnParameters2)spawnParams).StorageType = StorageType.Value;
                }
            }
            if (!string.IsNullOrEmpty(GP5File)) spawnParams.GP5FilePath = Path.GetFullPath(GP5File);
            if (!string.IsNullOrEmpty(MappingFile)) spawnParams.MappingFile = Path.GetFullPath(MappingFile);
            if (!string.IsNullOrEmpty(SaveDataRootDirectory))
            {
                spawnParams.SaveDataRootDirectory = Path.GetFullPath(SaveDataRootDirectory);
            }
            if (FlexibleMemorySizeMiB.HasValue)
            {
                // The option is given in MiB but the parameter takes bytes: 512 becomes 512 ×
                // 1048576 = 536870912.
                const ulong mib = 1024UL * 1024UL;
                ((IProcessSpawnParameters3)spawnParams).FlexibleMemorySize = FlexibleMemorySizeMiB.Value * mib;
            }
            if (!string.IsNullOrEmpty(ContentConfigLabel))
            {
                ((IProcessSpawnParameters4)spawnParams).ContentConfigLabel = ContentConfigLabel;
            }

            // Unlike the flexible memory size, this value is passed through with no unit
            // conversion.
            if (ExtendedDirectMemorySize.HasValue)
            {
                ((IProcessSpawnParameters5)spawnParams).ExtendedDirectMemorySize = ExtendedDirectMemorySize.Value;
            }

            // Any other mirror mode, or none, leaves the flag unset.
            if (MirrorMode == MirrorModes.OnDemand)
            {
                spawnParams.Flags |= eProcessSpawnFlags.PROCESS_SPAWN_FLAG_MIRROR_MODE_ON_DEMAND;
            }

            // The comparison is false for both null and false, so only an explicit true adds the
            // flag.
            if (NoDebug == true)
            {
                spawnParams.Flags |= eProcessSpawnFlags.PROCESS_SPAWN_FLAG_DONT_WAIT_PROC_CREATE;
            }

            if (SystemLibraryVerification.HasValue)
            {
                // Warn sets both the verification flag and the warn-mode flag, Abort sets the
                // verification flag alone, and any other value adds nothing.
                switch (SystemLibraryVerification.Value)
                {
                    case FENNEVAN.SystemLibraryVerification.Warn:
                        spawnParams.Flags |= eProcessSpawnFlags.PROCESS_SPAWN_FLAG_USE_SYSTEM_LIBRARY_VERIFICATION |
                                             eProcessSpawnFlags.PROCESS_SPAWN_FLAG_USE_SYSTEM_LIBRARY_MODE_WARN;
                        break;

                    case FENNEVAN.SystemLibraryVerification.Abort:
                        spawnParams.Flags |= eProcessSpawnFlags.PROCESS_SPAWN_FLAG_USE_SYSTEM_LIBRARY_VERIFICATION;
                        break;
                }
            }

            // ElfPath is the full path here when it was checked above; otherwise it is the value
            // as given.
            return spawnParamsHolder.ProcessSpawnArgv2(ElfPath, argv.ToArray(), spawnParams);
        }
    }
}
