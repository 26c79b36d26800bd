// Stand-in for the host-facing parts of Microsoft's PIX library (Microsoft.PIX), which is not to
// be had here: the services the host application supplies, options, documents and connection
// states, and the counter model that a counter-definition blob is loaded into.
using System.Runtime.InteropServices;

namespace Microsoft.PIX
{
    public interface IXboxServices
    {
        string GdkBasePath { get; }
    }

    /// <summary>What the host application supplies to the library.</summary>
    public static class HostServices
    {
        public static IXboxServices XboxServices { get; set; }
    }

    /// <summary>The library's options, each read from the environment variable PIX_name (1 for on).</summary>
    public sealed class PixOptions
    {
        public const string EnableEngineRequestOutputProperty = "EnableEngineRequestOutput";

        public static PixOptions Instance { get; } = new PixOptions();

        public bool EnableInternalFeatures => ThreadSafeRead(nameof(EnableInternalFeatures));

        public bool ThreadSafeRead(string property)
        {
            return Environment.GetEnvironmentVariable("PIX_" + property) == "1";
        }
    }

    public static class CoreHelpers
    {
        /// <summary>Leaves every interface query to the runtime's own handling.</summary>
        public static CustomQueryInterfaceResult CustomGetInterface(ref Guid iid, out IntPtr ppv)
        {
            ppv = IntPtr.Zero;
            return CustomQueryInterfaceResult.NotHandled;
        }
    }

    public interface ITextLoggingService
    {
    }

    public interface IDocument
    {
    }

    public class DeviceConnection : IDocument
    {
    }

    public class XboxConnection : DeviceConnection
    {
    }

    public enum DeviceConnectionStatus
    {
        Connected = 1,
        Connecting = 2,
        NotConnected = 4
    }

    public interface ISysMonCounterGroupOwner
    {
    }

    public class SysMonCounterGroup
    {
        /// <summary>The owner is the collection the group belongs to; nothing here asks it back.</summary>
        public SysMonCounterGroup(ISysMonCounterGroupOwner owner)
        {
        }

        public uint Id { get; set; }

        public SysMonCounterGroup Parent { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsDesignationGroup { get; set; }

        public bool IsInternalOnly { get; set; }
    }

    public class SysMonCounter
    {
        public uint Id { get; set; }

        public SysMonCounterGroup Group { get; set; }

        public bool IsDefault { get; set; }

        public bool IsDynamic { get; set; }

        public bool IsUserVisible { get; set; }

        public bool IsInternalOnly { get; set; }

        public float DefinedMinimum { get; set; }

        public float DefinedMaximum { get; set; }

        public string InternalName { get; set; }

        public string Name { get; set; }

        public string Designation { get; set; }

        public string Description { get; set; }

        public string DisplayFormat { get; set; }

        public string Units { get; set; }

        public bool HasDesignation => !string.IsNullOrEmpty(Designation);
    }
}

namespace Microsoft.PIX.Requests
{
    public enum ConnectRequestType
    {
        AddTargetIpAndConnect = 0,
        ReconnectTarget = 1,
        ForceReconnect = 2,
        Developer = 3,
        LaunchApp = Developer
    }
}

namespace Microsoft.PIX.UI
{
    /// <summary>The collector imports this namespace but uses nothing of it.</summary>
    internal static class Namespace
    {
    }
}
