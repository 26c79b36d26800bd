using Microsoft.PIX;
using Microsoft.PIX.Requests;
using RequestProcessor = Xbox.Collector.PixEngineProcessor;
using XboxManager = XboxCollector.CounterDefinitions;

namespace Xbox.Collector.Request;

class RequestCounterDesc : EngineRequest<DeviceConnection>
{
    private readonly Action<HResult>? _completionCallback;
    private readonly XboxManager _xboxManager;
    private readonly RequestProcessor _requestProcessor;

    public RequestCounterDesc(DeviceConnection connection, Action<HResult>? completionCallback, XboxManager xboxManager, RequestProcessor requestProcessor)
        : base(connection)
    {
        _completionCallback = completionCallback;
        RequestOpcode = (Microsoft.PIX.Engine.TypeDefs.PixOpcode)2017;
        _xboxManager = xboxManager;
        _requestProcessor = requestProcessor;
    }

    /// <summary>
    /// Descriptions are stored and the update flag raised only on success; the callback runs
    /// whatever the result.
    /// </summary>
    protected override void OnResponseDispatched(HResult result)
    {
        Program.Log("Desc request with result {0}", result);
        if (result.Succeeded)
        {
            _xboxManager.Load(ResponseBlob);
            // Set after the descriptions are stored so a reader never sees the flag ahead of the
            // data.
            _requestProcessor.hasCounterUpdated = true;
        }

        _completionCallback?.Invoke(result);
        base.OnResponseDispatched(result);
    }
}
