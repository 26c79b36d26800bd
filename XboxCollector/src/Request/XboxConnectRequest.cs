/*
 * Builds a create-device-connection request for one console address. When the response comes back,
 * it records on the processor whether connecting succeeded and which address was tried, then calls
 * the optional callback.
 */
using Microsoft.PIX;
using Microsoft.PIX.Requests;

namespace Xbox.Collector.Request;

internal class XboxConnectRequest : EngineRequest<XboxConnection>
{
    private readonly Action<HResult>? _completionCallback;
    private readonly PixEngineProcessor _requestProcessor;
    private readonly string _consoleAddress;

    public XboxConnectRequest(
        PixEngineProcessor requestProcessor,
        ConnectRequestType requestType,
        string consoleAddress,
        Action<HResult>? completionCallback)
        : base(null)
    {
        _requestProcessor = requestProcessor;
        _consoleAddress = consoleAddress;
        _completionCallback = completionCallback;
        RequestOpcode = Microsoft.PIX.Engine.TypeDefs.PixOpcode.CreateDeviceConnection;
        // Fields are appended in this fixed order: the address, a second string, a GUID, the
        // request-type flag and a trailing zero.
        var requestBuilder = new BlobBuilder(1024);
        requestBuilder.AppendUnicodeString(consoleAddress);
        requestBuilder.AppendUnicodeString(string.Empty);
        requestBuilder.Append(Guid.Empty);
        // Developer is written as 1 and every other request type as 0, both as uint.
        requestBuilder.Append((uint)(requestType == ConnectRequestType.Developer ? 1 : 0));
        requestBuilder.Append((uint)0);
        RequestBlob = requestBuilder.ToBlob();
    }

    protected override void OnResponseDispatched(HResult result)
    {
        // Status is written on failure too, as NotConnected, and IpAddress is overwritten even
        // when the connect failed.
        _requestProcessor.ConnectionStatus = result.Succeeded ? DeviceConnectionStatus.Connected : DeviceConnectionStatus.NotConnected;
        _requestProcessor.IpAddress = _consoleAddress;
        // Processor state is updated before the callback runs, so the callback already sees the
        // new status and address.
        _completionCallback?.Invoke(result);
        base.OnResponseDispatched(result);
    }
}
