/*
 * Sends the start-counter-collection request with a payload holding a single zero. Once the
 * response is dispatched, it logs the result and passes it to the optional callback.
 */
using Microsoft.PIX;
using Microsoft.PIX.Requests;
using System;

namespace XboxCollector
{
  public class RequestUpdatesRequest : EngineRequest<DeviceConnection>
  {
    private readonly Action<HResult> _callback;

    public RequestUpdatesRequest(Action<HResult> callback)
      : base(null, false)
    {
      this.RequestOpcode = Microsoft.PIX.Engine.TypeDefs.PixOpcode.SysMon_StartCounterCollection;
      BlobBuilder builder = new BlobBuilder(1024);
      builder.Append(0);
      this.RequestBlob = builder.ToBlob();
      this._callback = callback;
    }
    protected override void OnResponseDispatched(HResult result)
    {
      CollectorHost.Log("start counter request with result {0}", result);
      this._callback?.Invoke(result);
    }
  }
}
