// Stand-in for the PIX engine that connects to an Xbox devkit (Microsoft.Xbox.PIX.dll with its
// engine process and the console behind it), which is not to be had here. It answers every opcode
// the collector sends, through IPixEngineResponse, and raises the notifications the collector
// handles: a log message and the title's attach on connect, collection started and counters
// available on start, collection stopped on stop, the title's end on disconnect. Its console runs a
// title with a small fixed set of counters whose values change with each sample.
using System.Text;
using Microsoft.PIX.Engine.TypeDefs;
using Microsoft.PIX.Requests;

namespace Microsoft.PIX.Xbox
{
    [EngineFactory]
    public class XboxDevkitEngineFactory : XboxConnectionEngineFactory
    {
        public override EngineInstance CreateInstance()
        {
            return new XboxDevkitEngine();
        }
    }

    public class XboxDevkitEngine : EngineInstance, IPixEngineRequest
    {
        // id, group, internal only, internal name, name, designation, description, display format, units
        private static readonly (uint Id, uint Group, bool InternalOnly, string InternalName, string Name, string Designation, string Description, string Format, string Units)[] Counters =
        {
            (80, 1, false, "CpuFrameFlipped", "CPU Timestamp Frame Flipped", "", "CPU time of the last flip", "0.00", "ms"),
            (86, 2, false, "GpuBusy", "GPU Busy", "", "Share of time the GPU is busy", "0.0", "%"),
            (89, 2, false, "GpuMemoryUsed", "GPU Memory Used", "", "Memory the GPU uses", "0", "MiB"),
            (10, 3, false, "CoreUtilization0", "Core Utilization", "Core 0", "Use of core 0", "0.0", "%"),
            (11, 3, false, "CoreUtilization1", "Core Utilization", "Core 1", "Use of core 1", "0.0", "%"),
            (200, 3, true, "SchedulerQueue", "Scheduler Queue", "", "Threads waiting to run", "0", "threads"),
        };

        // id, parent (uint.MaxValue for none), name, description
        private static readonly (uint Id, uint Parent, string Name, string Description)[] Groups =
        {
            (1, uint.MaxValue, "Frame", "Frame timing"),
            (2, uint.MaxValue, "GPU", "Graphics processor"),
            (3, uint.MaxValue, "Processor", "Processor cores"),
        };

        private IPixEngineResponse _response;
        private IPixEngineNotification _notification;
        private string _console;
        private bool _collecting;
        private bool _running;
        private int _sample;

        public override HResult Launch(IEngineRequestProcessor processor)
        {
            _response = (IPixEngineResponse)processor;
            _notification = (IPixEngineNotification)processor;
            _running = true;
            Engine = this;
            return HResult.S_OK;
        }

        public override int QueryService(Guid riidService, out IntPtr serviceObject)
        {
            serviceObject = IntPtr.Zero;
            return (int)HResult.E_NOINTERFACE;
        }

        public override void NormalShutdown(int timeout)
        {
            Terminate();
        }

        public override void ForceTermination()
        {
            Terminate();
        }

        public int SendRequest(uint requestCookie, PixOpcode opcode, int blobSize, byte[] blob)
        {
            if (!_running)
            {
                return (int)HResult.E_FAIL;
            }
            // Unlike the real engine, which passes requests on to a devkit console, this stub
            // answers each one itself on a thread-pool task, so the final response can reach the
            // processor before SendRequest has returned.
            Task.Run(() => Answer(requestCookie, opcode, blob));
            return (int)HResult.S_OK;
        }

        public int CancelRequest(uint requestCookie)
        {
            return Respond(requestCookie, HResult.E_PIX_USER_CANCELED, Array.Empty<byte>());
        }

        private void Answer(uint cookie, PixOpcode opcode, byte[] blob)
        {
            if (opcode == PixOpcode.CreateDeviceConnection)
            {
                string address = new BlobParser(blob).ParseUnicodeString();
                _console = string.IsNullOrWhiteSpace(address) ? null : address;
                Respond(cookie, _console == null ? HResult.E_FAIL : HResult.S_OK, Array.Empty<byte>());
                if (_console != null)
                {
                    Notify(PixNotificationCode.Exception, LogMessage("Connected to " + _console));
                    Notify(PixNotificationCode.ProcessAttach, Array.Empty<byte>());
                }
                return;
            }
            if (_console == null)
            {
                Respond(cookie, HResult.E_FAIL, Array.Empty<byte>());
                return;
            }
            switch (opcode)
            {
                case PixOpcode.DisconnectFromDevice:
                    _console = null;
                    _collecting = false;
                    Respond(cookie, HResult.S_OK, Array.Empty<byte>());
                    Notify(PixNotificationCode.ProcessTerminated, Array.Empty<byte>());
                    break;
                case PixOpcode.DEVICE_DYNAMIC_GET_COUNTER_DEFINITIONS_OPCODE:
                    Respond(cookie, HResult.S_OK, CounterDefinitions());
                    break;
                case PixOpcode.SysMon_StartCounterCollection:
                    _collecting = true;
                    Respond(cookie, HResult.S_OK, Array.Empty<byte>());
                    Notify(PixNotificationCode.DeviceConnectionActivated, Array.Empty<byte>());
                    Notify(PixNotificationCode.SysMonDynamicInfoAvailable, Array.Empty<byte>());
                    break;
                case PixOpcode.SysMon_StopCounterCollection:
                    _collecting = false;
                    Respond(cookie, HResult.S_OK, Array.Empty<byte>());
                    Notify(PixNotificationCode.SysMonCounterCollectionStopped, Array.Empty<byte>());
                    break;
                case PixOpcode.DEVICE_DYNAMIC_ADD_COUNTER_OPCODE:
                    Respond(cookie, _collecting ? HResult.S_OK : HResult.E_FAIL, _collecting ? CounterData() : Array.Empty<byte>());
                    break;
                case PixOpcode.TakeScreenShot:
                    Respond(cookie, HResult.S_OK, Screenshot());
                    break;
                case PixOpcode.OpenPIXOverlay:
                case PixOpcode.ClosePIXOverlay:
                    Respond(cookie, HResult.S_OK, Array.Empty<byte>());
                    break;
                default:
                    Respond(cookie, HResult.E_FAIL, Array.Empty<byte>());
                    break;
            }
        }

        /// <summary>Counters, then groups, as the collector's counter definitions read them.</summary>
        private static byte[] CounterDefinitions()
        {
            var builder = new BlobBuilder(4096);
            builder.Append(Counters.Length);
            foreach (var counter in Counters)
            {
                builder.Append(counter.Id);
                builder.Append(counter.Group);
                builder.Append(1);
                builder.Append(1);
                builder.Append(counter.InternalOnly ? 0 : 1);
                builder.Append(counter.InternalOnly ? 1 : 0);
                builder.Append(0f);
                builder.Append(100f);
                builder.AppendUnicodeString(counter.InternalName);
                builder.AppendUnicodeString(counter.Name);
                builder.AppendUnicodeString(counter.Designation);
                builder.AppendUnicodeString(counter.Description);
                builder.AppendUnicodeString(counter.Format);
                builder.AppendUnicodeString(counter.Units);
            }
            builder.Append(Groups.Length);
            foreach (var group in Groups)
            {
                builder.Append(group.Id);
                builder.Append(group.Parent);
                builder.AppendUnicodeString(group.Name);
                builder.AppendUnicodeString(group.Description);
            }
            return builder.ToBlob();
        }

        /// <summary>One sample: the count of counters, then each counter's id and value.</summary>
        private byte[] CounterData()
        {
            int sample = Interlocked.Increment(ref _sample);
            var builder = new BlobBuilder(1024);
            builder.Append(Counters.Length);
            foreach (var counter in Counters)
            {
                builder.Append(counter.Id);
                // A formula takes the place of the console's readings. On the first sample,
                // counter 80 gives (1 * 7 + 80) % 100 = 87, and each later sample adds 7 modulo
                // 100, counted across all callers through Interlocked.
                builder.Append((float)((sample * 7 + counter.Id) % 100));
            }
            return builder.ToBlob();
        }

        /// <summary>A 2 by 2 picture of the console's screen, as a binary PPM image.</summary>
        private static byte[] Screenshot()
        {
            // The same fixed image comes back on every call, where the real engine returns a
            // capture of the console's screen.
            byte[] header = Encoding.ASCII.GetBytes("P6 2 2 255\n");
            byte[] pixels = { 16, 124, 16, 16, 124, 16, 255, 255, 255, 0, 0, 0 };
            return header.Concat(pixels).ToArray();
        }

        private static byte[] LogMessage(string message)
        {
            var builder = new BlobBuilder(256);
            builder.Append(2);
            builder.Append(PixLogMessagePart.Category);
            builder.Append(1);
            builder.Append(PixLogCategory.General);
            builder.Append(PixLogMessagePart.Message);
            builder.Append((message.Length * 2 + 3) / 4 + 1);
            builder.AppendUnicodeString(message);
            return builder.ToBlob();
        }

        // Calls into the processor cross a COM boundary, where an exception becomes an HRESULT.
        private int Respond(uint cookie, HResult result, byte[] blob)
        {
            return CallProcessor(() => _response.EngineResponse(cookie, (int)result, ResponseType.Final, 0, blob.Length, blob));
        }

        private void Notify(PixNotificationCode code, byte[] blob)
        {
            CallProcessor(() => _notification.SendNotification(code, blob.Length, blob));
        }

        private static int CallProcessor(Func<int> call)
        {
            try
            {
                return call();
            }
            catch (Exception exception)
            {
                return exception.HResult;
            }
        }

        private void Terminate()
        {
            if (_running)
            {
                _running = false;
                OnEngineTerminated();
            }
        }
    }
}
