/*
 * Top-level COM entry point that hands out targets, singly or as collections found by host or name
 * pattern. It also reports API and server versions and registers an IEventServer handler for
 * server events. DispIds jump from 6 to 11 and later to 45, but vtable slots follow declaration
 * order, so new members belong at the end.
 */
using System;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [ComImport]
    [Guid("1F4274CD-2730-4360-AE4A-846F7AF27C14")]
    public interface ITMAPI
    {
        [DispId(1)]
        void CheckCompatibility([In] eCompileTimeVersion eExpectedVersion);

        [DispId(2)]
        ITarget DefaultTarget { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(3)]
        void CancelMyCommands();

        [DispId(4)]
        void AdviseServerEvents([In, MarshalAs(UnmanagedType.Interface)] IEventServer pargHandler);

        [DispId(5)]
        void UnadviseServerEvents([In, MarshalAs(UnmanagedType.Interface)] IEventServer pargHandler);

        [DispId(6)]
        ITargetCollection Targets { [DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Versions come back through four out parameters rather than a return value.
        /// </summary>
        [DispId(11)]
        void APIVersion(out uint pargMajor, out uint pargMinor, out uint pargPatch, out uint pargBuild);

        [DispId(12)]
        void ServerVersion(out uint pargMajor, out uint pargMinor, out uint pargPatch, out uint pargBuild);

        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITargetCollection GetTargetsByHost([In, MarshalAs(UnmanagedType.BStr)] string bstrPattern);

        [DispId(29)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITargetCollection AllocateTargetCollection();

        [DispId(30)]
        void SetDebugAPILoggingLevel([In] eLoggingLevel uLoggingLevel);

        [DispId(45)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITargetCollection GetTargetsByName([In, MarshalAs(UnmanagedType.BStr)] string bstrPattern);
    }
}
