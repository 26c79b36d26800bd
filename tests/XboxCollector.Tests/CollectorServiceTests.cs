/*
 * Finds the collector's non-public Main by reflection, starts it once on a background thread on a
 * free loopback port, and shares one gRPC call invoker through a Lazy. Call builds each unary
 * method descriptor by hand from the service and method names, with protobuf marshallers, so no
 * generated client is needed. The argument test calls Main directly with Console.Out redirected.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Google.Protobuf;
using Grpc.Core;
using Grpc.Net.Client;
using Proto.Xbox.Collector;
using Xunit;

namespace XboxCollector.Tests;

/// <summary>
/// Starts the collector as Program.Main does and calls it over gRPC. The first ping arms the
/// collector's two-minute idle watchdog, which ends the process: these tests finish well inside it.
/// </summary>
public class CollectorServiceTests
{
    private static readonly MethodInfo Main = typeof(Xbox.Collector.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

    private static readonly Lazy<CallInvoker> Collector = new(() =>
    {
        // Port 0 makes the OS pick a free port. The listener is then stopped so the collector can
        // bind the same number.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // A background thread does not keep the test process alive once the tests end.
        new Thread(() => Main.Invoke(null, new object[] { new[] { "--port", port.ToString() } })) { IsBackground = true }.Start();
        return GrpcChannel.ForAddress($"http://127.0.0.1:{port}").CreateCallInvoker();
    });

    private static TResponse Call<TRequest, TResponse>(string name, TRequest request)
        where TRequest : class, IMessage<TRequest>, new()
        where TResponse : class, IMessage<TResponse>, new()
    {
        var method = new Method<TRequest, TResponse>(MethodType.Unary, "proto.xbox.collector.XboxCollector", name,
            Marshallers.Create(m => m.ToByteArray(), new MessageParser<TRequest>(() => new TRequest()).ParseFrom),
            Marshallers.Create(m => m.ToByteArray(), new MessageParser<TResponse>(() => new TResponse()).ParseFrom));
        // WaitForReady lets the first call wait for the server to start listening instead of
        // failing at once. The wait is still bounded by the 10 second deadline.
        var options = new CallOptions(deadline: DateTime.UtcNow.AddSeconds(10)).WithWaitForReady();
        return Collector.Value.BlockingUnaryCall(method, null, options, request);
    }

    [Fact]
    public void AnythingButPortNIsNotValid()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string[] args in new[] { new string[0], new[] { "--port" }, new[] { "--port", "http" }, new[] { "--port", "5000", "x" }, new[] { "-p", "5000" } })
            {
                Assert.Equal(1, Main.Invoke(null, new object[] { args }));
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        // Each of the five argument lists must print exactly one line.
        Assert.Equal(Enumerable.Repeat("argument not valid", 5), output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void TestAnswersEmptyAndPingBeforeInitDeviceAnswersOk()
    {
        Assert.Equal(new Empty(), Call<Empty, Empty>("test", new Empty()));
        Assert.Equal(new Error { Code = 0, Message = "OK" }, Call<Empty, Error>("ping", new Empty()));
    }
}
