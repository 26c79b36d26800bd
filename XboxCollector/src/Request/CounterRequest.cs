using Microsoft.PIX;
using Microsoft.PIX.Requests;
using RequestProcessor = Xbox.Collector.PixEngineProcessor;

namespace Xbox.Collector.Request;

public class RequestIsCountersReady : EngineRequest<DeviceConnection>
{
    private readonly Action<HResult>? _completionCallback;

    /// <summary>
    /// Built without a connection; the request body is a single zero integer.
    /// </summary>
    public RequestIsCountersReady(Action<HResult>? completionCallback)
        : base(null)
    {
        // Opcode has no named constant in the enum, so the raw number is cast.
        RequestOpcode = (Microsoft.PIX.Engine.TypeDefs.PixOpcode)2023;
        var builder = new BlobBuilder(1024);
        const int value = 0;
        builder.Append(value);
        RequestBlob = builder.ToBlob();
        _completionCallback = completionCallback;
    }

    protected override void OnResponseDispatched(HResult result)
    {
        // Callback runs before the base handler so the caller sees the result first.
        Program.Log("start counter request with result {0}", result);
        _completionCallback?.Invoke(result);
        base.OnResponseDispatched(result);
    }
}

public class RequestData : EngineRequest<DeviceConnection>
{
    private readonly RequestProcessor _connection;
    public readonly bool IsCounterCollectionEnabled;

    public RequestData(RequestProcessor connection)
        : base(null)
    {
        RequestOpcode = (Microsoft.PIX.Engine.TypeDefs.PixOpcode)2026;
        _connection = connection;
        // Captured at construction, so later toggles on the manager do not affect this request.
        IsCounterCollectionEnabled = connection.CounterStore.IsCounterCollectionEnabled;
    }

    /// <summary>
    /// Hands the response back to the processor, which reads the data from this request.
    /// </summary>
    protected override void OnResponse()
    {
        _connection.OnCounterDataFetched(this);
    }
}
