/*
 * Builds the PIX engine request that opens a device connection to an address. When the response is
 * dispatched, it records the outcome and the address on the collector, then calls the caller's
 * optional feedback callback.
 */
using Microsoft.PIX;
using Microsoft.PIX.Requests;
using System;

namespace XboxCollector
{
  internal class ConnectRequest : EngineRequest<XboxConnection>
  {
    private readonly Action<HResult> _feedbackCallback;
    private readonly Collector _collector;
    private readonly string _address;

    public ConnectRequest(Collector collector, ConnectRequestType requestType, string address, Action<HResult> feedbackCallback)
      : base(null, false)
    {
      this._collector = collector;
      this._address = address;
      this._feedbackCallback = feedbackCallback;
      this.RequestOpcode = Microsoft.PIX.Engine.TypeDefs.PixOpcode.CreateDeviceConnection;
      // Fields are appended in a fixed order: the address, an empty string, an empty GUID, a
      // launch flag (1 for LaunchApp, otherwise 0) and a trailing zero.
      BlobBuilder builder = new BlobBuilder(1024);
      builder.AppendUnicodeString(address);
      builder.AppendUnicodeString("");
      builder.Append(Guid.Empty);
      builder.Append((uint) (requestType == ConnectRequestType.LaunchApp ? 1 : 0));
      builder.Append(0U);
      this.RequestBlob = builder.ToBlob();
    }
    protected override void OnResponseDispatched(HResult result)
    {
      // A failed result leaves the status at Connecting rather than a failed state, and the
      // address is recorded whatever the outcome.
      this._collector.Status = result.Succeeded ? DeviceConnectionStatus.Connected : DeviceConnectionStatus.Connecting;
      this._collector.connectedTarget = this._address;
      this._feedbackCallback?.Invoke(result);
    }
  }
}
