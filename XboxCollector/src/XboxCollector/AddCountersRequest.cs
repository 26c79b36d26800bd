/*
 * A PIX engine request carrying the dynamic add-counter opcode and no request blob. It copies the
 * collector's counter-collection flag when it is constructed, and hands itself back to the
 * collector when the response arrives.
 */
using Microsoft.PIX;

namespace XboxCollector
{
  public class AddCountersRequest : EngineRequest<DeviceConnection>
  {
    private readonly Collector _collector;
    public readonly bool IsCounterCollectionEnabled;
    public AddCountersRequest(Collector collector)
      : base(null, false)
    {
      this.RequestOpcode = Microsoft.PIX.Engine.TypeDefs.PixOpcode.DEVICE_DYNAMIC_ADD_COUNTER_OPCODE;
      this._collector = collector;
      this.IsCounterCollectionEnabled = collector.Performance.IsCounterCollectionEnabled;
    }

    protected override void OnResponse()
    {
      this._collector.OnCounterDataFetched(this);
    }
  }
}
