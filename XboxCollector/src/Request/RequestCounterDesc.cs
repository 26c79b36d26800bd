/*
 * Asks the device for its counter definitions. On success it loads the response blob into the
 * shared definitions object and flags the processor that counters changed, then notifies the
 * optional callback.
 */
using Microsoft.PIX;
using Microsoft.PIX.Requests;
using XboxCollector;

namespace Xbox.Collector.Request;

class RequestCounterDesc : EngineRequest<DeviceConnection>
{
    private readonly Action<HResult>? _completionCallback;
    private readonly CounterDefinitions _counterDefinitions;
    private readonly PixEngineProcessor _requestProcessor;

    public RequestCounterDesc(DeviceConnection connection, Action<HResult>? completionCallback, CounterDefinitions counterDefinitions, PixEngineProcessor requestProcessor)
        : base(connection)
    {
        _completionCallback = completionCallback;
        RequestOpcode = Microsoft.PIX.Engine.TypeDefs.PixOpcode.DEVICE_DYNAMIC_GET_COUNTER_DEFINITIONS_OPCODE;
        _counterDefinitions = counterDefinitions;
        _requestProcessor = requestProcessor;
    }

    protected override void OnResponseDispatched(HResult result)
    {
        Program.Log("Desc request with result {0}", result);
        if (result.Succeeded)
        {
            // The definitions are loaded before hasCounterUpdated is set, so a reader that sees
            // the flag finds them already filled. On failure neither is touched.
            _counterDefinitions.Load(ResponseBlob);
            _requestProcessor.hasCounterUpdated = true;
        }

        _completionCallback?.Invoke(result);
        base.OnResponseDispatched(result);
    }
}
