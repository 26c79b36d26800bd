/*
 * Wraps a PIX opcode in an engine request on a device connection and reports the dispatched
 * response's result to an optional callback.
 */
using System;
using Microsoft.PIX;
using Microsoft.PIX.Engine.TypeDefs;

namespace XboxCollector;

public class OpcodeRequest : EngineRequest<DeviceConnection>
{
    private readonly Action<HResult> _callback;

    public OpcodeRequest(DeviceConnection connection, PixOpcode opcode, Action<HResult> callback) : base(connection, false)
    {
        this.RequestOpcode = opcode;
        this._callback = callback;
    }

    protected override void OnResponseDispatched(HResult result)
    {
        // Only successes are logged; failures still reach the callback below.
        if (result.Succeeded)
            Xbox.Collector.Program.Log("Request {0} hresult {1}", this.RequestOpcode, result.DetailedMessage);
        this._callback?.Invoke(result);
    }
}
