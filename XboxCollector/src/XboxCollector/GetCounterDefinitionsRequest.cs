/*
 * Fetches counter definitions over an existing device connection. On success it loads the response
 * blob into the shared CounterDefinitions and sets the collector's update flag; the callback runs
 * whether or not the request succeeded.
 */
using Microsoft.PIX;
using System;

namespace XboxCollector
{
  public class GetCounterDefinitionsRequest : EngineRequest<DeviceConnection>
  {
    private readonly Action<HResult> _callback;
    private readonly CounterDefinitions _counterDefinitions;
    private readonly Collector _collector;

    public GetCounterDefinitionsRequest(DeviceConnection connection, Action<HResult> callback, CounterDefinitions counterDefinitions, Collector collector)
      : base(connection, false)
    {
      this._callback = callback;
      this.RequestOpcode = Microsoft.PIX.Engine.TypeDefs.PixOpcode.DEVICE_DYNAMIC_GET_COUNTER_DEFINITIONS_OPCODE;
      this._counterDefinitions = counterDefinitions;
      this._collector = collector;
    }
    protected override void OnResponseDispatched(HResult result)
    {
      CollectorHost.Log("Desc request with result {0}", result);
      if (result.Succeeded)
      {
        // Loading happens before the callback runs, so the caller already sees the new definitions
        // when it is notified.
        this._counterDefinitions.Load(this.ResponseBlob);
        this._collector.hasCounterUpdated = true;
      }
      this._callback?.Invoke(result);
    }
  }
}
