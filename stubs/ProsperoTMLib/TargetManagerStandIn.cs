// Stand-in for the target manager server (the COM class behind CLSID
// 44627EBE-5149-4589-BD54-BC6FC2AF3703) and the devkit behind it. No server or devkit runs here:
// targets, their processes and the processes' memory regions come from a small text file named
// by the PROSPERO_DEVKIT environment variable, read again on every query, so a run uses input one
// makes and a process can be ended by editing the file. See devkit.txt beside this file.
// Members that no job calls throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ProsperoTMLib
{
    [Guid("44627EBE-5149-4589-BD54-BC6FC2AF3703")]
    public class TargetManagerStandIn : TMAPI
    {
        public const string DevkitFileSetting = "PROSPERO_DEVKIT";
        const int TargetInUse = unchecked((int)0x8004027C);

        public void CheckCompatibility(eCompileTimeVersion eExpectedVersion) { }

        public void SetDebugAPILoggingLevel(eLoggingLevel uLoggingLevel) { }

        public void CancelMyCommands() { }

        public void AdviseServerEvents(IEventServer pargHandler) { }

        public void UnadviseServerEvents(IEventServer pargHandler) { }

        public ITarget DefaultTarget => DevkitTarget.Read().Select(Target).FirstOrDefault();

        public ITargetCollection Targets => Collection<ITargetCollection, ITarget>(DevkitTarget.Read().Select(Target).ToList());

        public ITargetCollection GetTargetsByHost(string bstrPattern) =>
            Collection<ITargetCollection, ITarget>(DevkitTarget.Read().Where(t => t.Host.Equals(bstrPattern, StringComparison.OrdinalIgnoreCase)).Select(Target).ToList());

        public void APIVersion(out uint pargMajor, out uint pargMinor, out uint pargPatch, out uint pargBuild) => throw new NotSupportedException();

        public void ServerVersion(out uint pargMajor, out uint pargMinor, out uint pargPatch, out uint pargBuild) => throw new NotSupportedException();

        public ITargetCollection AllocateTargetCollection() => throw new NotSupportedException();

        public ITargetCollection GetTargetsByName(string bstrPattern) => throw new NotSupportedException();

        static ITarget Target(DevkitTarget target)
        {
            // The target as the devkit file holds it now.
            IEnumerable<DevkitTarget> Current() => DevkitTarget.Read().Where(t => t.Host == target.Host);
            return StandIn.Create<ITarget>(new()
            {
                ["get_HostName"] = a => target.Host,
                ["RequestConnection"] = a => Current().Any(t => t.InUse) && (eConnectionLevel)a[0] == eConnectionLevel.CONNECTION_LEVEL_OWNER
                    ? throw new COMException("The target is in use by another host", TargetInUse) : null,
                ["GetConsoleInterface"] = a => StandIn.Create<IConsole>(new()),
                ["GetDebuggingInterface"] = a => StandIn.Create<IDebugging>(new()
                {
                    ["GetProcessList"] = b => Collection<IProcessInfoCollection, IProcessInfo>(Current().SelectMany(t => t.Processes).Select(Process).ToList()),
                    ["GetVirtualMemoryInfo"] = b => Current().SelectMany(t => t.Processes).Where(p => p.Id == (uint)b[0]).SelectMany(p => p.Regions).ToArray(),
                }),
            });
        }

        static IProcessInfo Process(DevkitProcess process) => StandIn.Create<IProcessInfo>(new()
        {
            ["get_ProcessId"] = a => process.Id,
            ["get_Name"] = a => process.Name,
        });

        static TCollection Collection<TCollection, TItem>(List<TItem> items) => StandIn.Create<TCollection>(new()
        {
            ["get_Count"] = a => (uint)items.Count,
            ["get_Item"] = a => items[(int)(uint)a[0]],
            ["GetEnumerator"] = a => items.GetEnumerator(),
        });
    }

    /// <summary>An object of interface T whose members are the given functions, by method name.</summary>
    public class StandIn : DispatchProxy
    {
        Dictionary<string, Func<object[], object>> _members;

        public static T Create<T>(Dictionary<string, Func<object[], object>> members)
        {
            T proxy = Create<T, StandIn>();
            ((StandIn)(object)proxy)._members = members;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            _members.TryGetValue(targetMethod.Name, out var member) ? member(args) : throw new NotSupportedException(targetMethod.Name);
    }

    record DevkitProcess(uint Id, string Name, List<VirtualMemoryInfo> Regions);

    /// <summary>
    /// One target of the devkit file. Its lines: "target HOST [in-use]", then "process ID NAME"
    /// for each process on it, each followed by its "region FLAGS START END RESIDENT" lines.
    /// Numbers are decimal or 0x-prefixed hex; FLAGS are eMemoryFlags names, comma-separated.
    /// </summary>
    record DevkitTarget(string Host, bool InUse, List<DevkitProcess> Processes)
    {
        public static List<DevkitTarget> Read()
        {
            string path = Environment.GetEnvironmentVariable(TargetManagerStandIn.DevkitFileSetting)
                ?? throw new ApplicationException($"{TargetManagerStandIn.DevkitFileSetting} names no devkit file");
            var targets = new List<DevkitTarget>();
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)))
            {
                if (f.Length == 0 || f[0].StartsWith("#")) continue;
                switch (f[0])
                {
                    case "target":
                        targets.Add(new DevkitTarget(f[1], f.Contains("in-use"), new List<DevkitProcess>()));
                        break;
                    case "process":
                        targets.Last().Processes.Add(new DevkitProcess((uint)Number(f[1]), f[2], new List<VirtualMemoryInfo>()));
                        break;
                    case "region":
                        targets.Last().Processes.Last().Regions.Add(new VirtualMemoryInfo
                        {
                            Flags = Enum.Parse<eMemoryFlags>(f[1]),
                            Start = Number(f[2]),
                            End = Number(f[3]),
                            ResidentSize = Number(f[4]),
                        });
                        break;
                    default:
                        throw new InvalidDataException($"{path}: unknown line '{string.Join(" ", f)}'");
                }
            }
            return targets;
        }

        static ulong Number(string text) =>
            text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToUInt64(text, 16) : ulong.Parse(text);
    }
}
