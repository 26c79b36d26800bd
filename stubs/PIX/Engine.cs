// Stand-in for the engine side of Microsoft's PIX library (Microsoft.PIX and
// Microsoft.PIX.Engine.TypeDefs), which is not to be had here: the opcodes, notifications and COM
// interfaces between the collector and the PIX engine, and the factory through which a plug-in
// library supplies the engine. The engine itself stands in Microsoft.Xbox.PIX (stubs/PIX.Xbox).
using System.Runtime.InteropServices;
using Microsoft.PIX.Engine.TypeDefs;

namespace Microsoft.PIX.Engine.TypeDefs
{
    public enum PixOpcode
    {
        CreateDeviceConnection = 2000,
        DisconnectFromDevice = 2001,
        TakeScreenShot = 2011,
        DEVICE_DYNAMIC_GET_COUNTER_DEFINITIONS_OPCODE = 2017,
        SysMon_StartCounterCollection = 2023,
        SysMon_StopCounterCollection = 2024,
        DEVICE_DYNAMIC_ADD_COUNTER_OPCODE = 2026,
        OpenPIXOverlay = 2039,
        ClosePIXOverlay = 2040
    }

    public enum PixNotificationCode
    {
        Exception = 1,
        ProcessAttach = 3,
        ProcessSuspended = 4,
        ProcessTerminated = 6,
        DeviceConnectionSuspended = 8,
        DeviceConnectionActivated = 12,
        SysMonCounterCollectionStopped = 13,
        SysMonDynamicInfoAvailable = 16
    }

    public enum ResponseType
    {
        Final = 0,
        Informational = 1
    }

    public enum PixLogCategory
    {
        General = 0
    }

    public enum PixLogMessagePart
    {
        Message = 0,
        Category = 1
    }

    /// <summary>The engine: takes requests, each answered later through IPixEngineResponse.</summary>
    [ComVisible(true), Guid("2A98B42F-A9F1-45C1-A5C5-29F49A0E4C7C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPixEngineRequest
    {
        int SendRequest(uint requestCookie, PixOpcode opcode, int blobSize, byte[] blob);

        int CancelRequest(uint requestCookie);
    }

    [ComVisible(true), Guid("F7F2424F-8CF7-4E5D-AF77-F16924344D6C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPixEngineResponse
    {
        int EngineResponse(uint requestCookie, int result, ResponseType responseType, uint reserved, int blobSize, byte[] blob);

        int QueryService(ref Guid riidService, out IntPtr serviceObject);
    }

    [ComVisible(true), Guid("5E0FC950-4D8C-4298-8987-245FB5CA4803"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPixEngineResponse2
    {
        int QueryServiceForUse(int useType, ref Guid riidService, out IntPtr serviceObject);
    }

    [ComVisible(true), Guid("A03F82C9-1BC5-4C12-951B-CC7B9BB9FF0A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPixEngineNotification
    {
        int SendNotification(PixNotificationCode code, int blobSize, byte[] blob);
    }

    [ComVisible(true), Guid("623CE2DC-4A4C-4EA7-97F2-60CAAC4F0B17"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPixEngineWindowService
    {
        int SetForegroundWindow(IntPtr hWnd);

        int SuspendUiGpuWork(int enable);
    }

    public interface IFastRundown
    {
    }
}

namespace Microsoft.PIX
{
    /// <summary>Marks the engine factories of a plug-in library.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EngineFactoryAttribute : Attribute
    {
    }

    public abstract class EngineFactory
    {
        public abstract Guid Guid { get; }

        public abstract EngineInstance CreateInstance();
    }

    /// <summary>The factory of the engine that connects to Xbox consoles.</summary>
    public abstract class XboxConnectionEngineFactory : EngineFactory
    {
        public static readonly Guid FactoryGuid = new Guid("E36538E4-10AD-4B0F-A566-AC7BE8E0CBF1");

        public override Guid Guid => FactoryGuid;
    }

    /// <summary>One running engine, answering the processor that launched it.</summary>
    public abstract class EngineInstance
    {
        public event EventHandler EngineTerminated;

        public IPixEngineRequest Engine { get; protected set; }

        public abstract HResult Launch(IEngineRequestProcessor processor);

        public abstract int QueryService(Guid riidService, out IntPtr serviceObject);

        public abstract void NormalShutdown(int timeout);

        public abstract void ForceTermination();

        protected void OnEngineTerminated()
        {
            EngineTerminated?.Invoke(this, EventArgs.Empty);
        }
    }
}
