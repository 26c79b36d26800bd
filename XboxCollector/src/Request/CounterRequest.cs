/*
 * Two engine requests for counters. One sends the start-counter-collection opcode with a small
 * fixed blob and reports its result to an optional callback. The other asks for dynamic counter
 * data and hands itself back to the processor when the response arrives.
 */
using Microsoft.PIX;
using Microsoft.PIX.Requests;

namespace Xbox.Collector.Request;

public class RequestIsCountersReady : EngineRequest<DeviceConnection>
{
    private readonly Action<HResult>? _completionCallback;

    public RequestIsCountersReady(Action<HResult>? completionCallback)
        : base(null)
    {
        RequestOpcode = Microsoft.PIX.Engine.TypeDefs.PixOpcode.SysMon_StartCounterCollection;
        // The blob holds a single appended integer 0 and nothing else.
        var builder = new BlobBuilder(1024);
        builder.Append(0);
        RequestBlob = builder.ToBlob();
        _completionCallback = completionCallback;
    }

    protected override void OnResponseDispatched(HResult result)
    {
        Program.Log("start counter request with result {0}", result);
        // The callback runs before the base dispatch handling, so it sees the result first; a null
        // callback is skipped.
        _completionCallback?.Invoke(result);
        base.OnResponseDispatched(result);
    }
}

public class RequestData : EngineRequest<DeviceConnection>
{
    private readonly PixEngineProcessor _requestProcessor;
    public readonly bool IsCounterCollectionEnabled;

    public RequestData(PixEngineProcessor requestProcessor)
        : base(null)
    {
        RequestOpcode = Microsoft.PIX.Engine.TypeDefs.PixOpcode.DEVICE_DYNAMIC_ADD_COUNTER_OPCODE;
        _requestProcessor = requestProcessor;
        // Captured at construction, so later toggles on the counter definitions do not affect this
        // request.
        IsCounterCollectionEnabled = requestProcessor.CounterStore.IsCounterCollectionEnabled;
    }

    protected override void OnResponse()
    {
        // Unlike the other requests, this overrides OnResponse rather than OnResponseDispatched
        // and invokes no callback. It passes itself, with the flag captured at construction, to
        // the processor.
        _requestProcessor.OnCounterDataFetched(this);
    }
}
