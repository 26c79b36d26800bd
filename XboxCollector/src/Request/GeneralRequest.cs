/*
 * Sends any given opcode over a supplied connection with no request blob. It logs the outcome only
 * on success and forwards the result to an optional callback.
 */
using Microsoft.PIX;
using Microsoft.PIX.Requests;

namespace Xbox.Collector.Request;

public class GeneralRequest : EngineRequest<DeviceConnection>
{
    private readonly Action<HResult>? _completionCallback;

    public GeneralRequest(DeviceConnection connection, Microsoft.PIX.Engine.TypeDefs.PixOpcode opcode, Action<HResult>? completionCallback)
        : base(connection)
    {
        RequestOpcode = opcode;
        _completionCallback = completionCallback;
    }

    protected override void OnResponseDispatched(HResult result)
    {
        // Failures are not logged here; they reach the caller only through the callback.
        if (result.Succeeded)
        {
            Program.Log("Request {0} hresult {1}", RequestOpcode, result.DetailedMessage);
        }

        _completionCallback?.Invoke(result);
        base.OnResponseDispatched(result);
    }
}
