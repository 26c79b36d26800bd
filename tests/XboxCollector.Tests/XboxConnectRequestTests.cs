using Microsoft.PIX.Requests;
using Xbox.Collector.Request;
using Xunit;

namespace XboxCollector.Tests;

public class XboxConnectRequestTests
{
    // The status and address that the request sets on its processor are not tested here: the
    // processor's one constructor takes a WPF Dispatcher, which does not load on this machine.
    [Theory]
    [InlineData(ConnectRequestType.Developer, 1u)]
    [InlineData(ConnectRequestType.ForceReconnect, 0u)]
    public void TheBlobCarriesTheAddressAndTheDeveloperFlag(ConnectRequestType type, uint flag)
    {
        var request = new XboxConnectRequest(null, type, "192.168.1.20", null);

        var parser = new BlobParser(request.RequestBlob);
        Assert.Equal("192.168.1.20", parser.ParseUnicodeString());
        Assert.Equal(string.Empty, parser.ParseUnicodeString());
        Assert.Equal(Guid.Empty, parser.ParseStruct<Guid>());
        Assert.Equal(flag, parser.ParseStruct<uint>());
        Assert.Equal(0u, parser.ParseStruct<uint>());
        Assert.Equal(Microsoft.PIX.Engine.TypeDefs.PixOpcode.CreateDeviceConnection, request.RequestOpcode);
    }
}
