using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using Microsoft.PIX;
using Microsoft.PIX.UI;
using Proto.Xbox.Collector;
using Thread = System.Threading.Thread;
using Timer = System.Timers.Timer;

namespace Xbox.Collector;

public class XboxCollectorService : Proto.Xbox.Collector.XboxCollector.XboxCollectorBase
{
    // Common Result Code
    private static readonly Error SuccessCode = new Error() { Code = 0, Message = "OK" };

    /// <summary>
    ///  Xbox Engine
    /// </summary>
    private static PixEngineProcessor _engine;

    public override Task<Empty> test(Empty request, ServerCallContext context)
    {
        return Task.FromResult(new Empty());
    }

    /// <summary>
    ///  Hearbeat timer when grpc call 
    /// </summary>
    private static Timer _timer;
    private static readonly object _timerLock = new object();

    public override Task<Error> ping(Empty request, ServerCallContext context)
    {
        // The first ping creates the heartbeat timer; every later ping stops and restarts it, so
        // the two-minute countdown begins again from that ping. No timer exists, and so no idle
        // shutdown happens, until the first ping arrives.
        // Pings that arrive together take turns, so only one timer is ever created.
        lock (_timerLock)
        {
            if (_timer == null)
            {
                _timer = new Timer();

                // Exit process if no grpc call arrives
                _timer.Interval = 120000;
                _timer.Elapsed += ShutdownGrpcServer;

                // AutoReset only matters if the exit is slow, since the handler ends the process on
                // the first tick.
                _timer.AutoReset = true;
                _timer.Enabled = true;
            }
            else
            {
                _timer.Stop();
                _timer.Start();
            }
        }

        // While an engine exists but is not connected, the connection status is returned as the
        // error code; before initDevice has ever run, ping reports success.
        if (_engine != null && _engine.ConnectionStatus != DeviceConnectionStatus.Connected)
            return Task.FromResult<Error>(new Error() { Code = (int)_engine.ConnectionStatus });

        return Task.FromResult<Error>(SuccessCode);
    }
    
    private static void ShutdownGrpcServer(Object source, System.Timers.ElapsedEventArgs e)
    {
        Console.WriteLine("Shutdown Grpc server event was raised at {0:HH:mm:ss.fff}", e.SignalTime);
        // Exits with code 1, so an idle shutdown is reported as a failure rather than a normal
        // stop.
        Environment.Exit(1);
    }

    public override Task<Error> initDevice(IpAddress ipAddress, ServerCallContext context)
    {
        HResult hResult;

        // Loading the library and building the engine happen once per process; later calls only
        // reconnect.
        if (_engine == null)
        {
            HostServices.XboxServices = new XboxService();

            var basePath = HostServices.XboxServices.GdkBasePath;
            if (basePath == null)
            {
                return Task.FromResult(
                    new Error()
                    {
                        Code = 10001,
                        Message = "Can not find Root GDK path"
                    }
                );
            }

            // The PIX library is expected in the bin folder under the GDK root.
            var dllFile = Path.Combine(Path.GetDirectoryName(basePath + @"\bin\") ?? string.Empty, "Microsoft.Xbox.PIX.dll");
            if (!File.Exists(dllFile))
            {
                return Task.FromResult(
                    new Error()
                    {
                        Code = 10002,
                        Message = "Can not find dll in root path"
                    }
                );
            }

            EngineFactory factory = null;
            // Every type with an EngineFactoryAttribute is instantiated; if several match the Xbox
            // connection factory GUID, the last one wins.
            foreach (var t in Assembly.LoadFrom(dllFile).GetTypes())
            {
                if (t.GetCustomAttribute<EngineFactoryAttribute>() == null) continue;
                    
                if (Activator.CreateInstance(t) is EngineFactory instance && instance.Guid == XboxConnectionEngineFactory.FactoryGuid)
                {
                    factory = instance;
                }
            }

            if (factory == null)
            {
                return Task.FromResult(
                    new Error()
                    {
                        Code = 10003,
                        Message = "Can not load from dll"
                    }
                );    
            }
            
            // A WPF dispatcher needs its own thread running a message loop; the engine and the
            // DispatcherAdapter are handed this dispatcher, so work they post runs on that thread
            // rather than on a gRPC worker thread.
            var dispatcherReadyEvent = new ManualResetEvent(false);
            System.Windows.Threading.Dispatcher myDispatcher = null;
            new Thread(() =>
            {
                myDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                dispatcherReadyEvent.Set();

                // Run blocks for the life of the thread, so this thread is never joined and keeps
                // running after initDevice returns; as a background thread it does not keep the
                // process alive once the service has stopped.
                System.Windows.Threading.Dispatcher.Run();
            }) { IsBackground = true }.Start();

            // Blocks until the new thread has captured its dispatcher; without this wait
            // myDispatcher could still be null when the engine is built.
            dispatcherReadyEvent.WaitOne();

            if (_engine == null)
            {
                _engine = new PixEngineProcessor(factory, new XboxCollector.CounterDefinitions(), myDispatcher);
            }

            if (_engine.Initialize(new XboxCollector.DispatcherAdapter(myDispatcher)) != HResult.S_OK)
            {
                // The engine is dropped, so a retry builds and initialises a new one.
                _engine = null;
                return Task.FromResult(
                    new Error()
                    {
                        Code = 10004,
                        Message = "init failed"
                    }
                );
            }
        }

        // Runs on every call, so a second initDevice reconnects the existing engine, possibly to a
        // different address.
        hResult = _engine.InitConnection(ipAddress.IpAddress_, ipAddress.Forced);
        if (hResult != HResult.S_OK)
        {
            return Task.FromResult(
                new Error()
                {
                    Code = hResult.ErrorCode,
                    Message = hResult.DetailedMessage
                }
            );
        }


        hResult = _engine.GetSupportDataDesc();
        if (hResult != HResult.S_OK)
        {
            return Task.FromResult(
                new Error()
                {
                    Code = hResult.ErrorCode,
                    Message = hResult.DetailedMessage
                }
            );
        }

        return Task.FromResult(SuccessCode);
    }

    public override Task<Result> getSupportDataDesc(Empty request, ServerCallContext context)
    {
        // Until initDevice has built an engine, this and the other calls answer as not connected.
        if (_engine?.ConnectionStatus != DeviceConnectionStatus.Connected)
        {
            return Task.FromResult(new Result() { Error = new Error() { Code = 10006, Message = "not connected" } });
        }

        if (_engine.GetSupportDataDesc() != HResult.S_OK)
        {
            return Task.FromResult(new Result() { Error = new Error() { Code = 10006, Message = "not connected" } });
        }

        var data = new ResultData();
        data.DynamicPerfDataDesc = _engine.ProcessDynamicPerfDataDesc();
        return Task.FromResult(new Result() { Error = SuccessCode, Data = data });
    }

    public override Task<Error> openOverlay(Empty request, ServerCallContext context)
    {
        _engine?.OpenOverlay();
        return Task.FromResult(SuccessCode);
    }

    public override Task<Error> closeOverlay(Empty request, ServerCallContext context)
    {
        _engine?.CloseOverlay();
        return Task.FromResult(SuccessCode);
    }

    public override Task<Result> startScreenshot(Empty request, ServerCallContext context)
    {
        return Task.FromResult(_engine.GetScreenShot());
    }

    public override async Task startTest(Empty request, IServerStreamWriter<Result> responseStream, ServerCallContext context)
    {
        if (_engine?.ConnectionStatus == DeviceConnectionStatus.Connected)
        {
            _engine.StartCounterCollection();
            // The engine writes live results through this stream; endTest sets it back to null.
            _engine.ResponseStream = responseStream;
            // Keeps the server-streaming call open so the engine can keep writing to
            // responseStream, until the client cancels or leaves, or endTest (or a later startTest)
            // takes the stream away.
            while (!context.CancellationToken.IsCancellationRequested && _engine.ResponseStream == responseStream)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(500));
            }
            // A call that ends while its stream is still set clears it, so nothing more is written
            // to the finished call.
            Interlocked.CompareExchange(ref _engine.ResponseStream, null, responseStream);
        }
        else
        {
            await responseStream.WriteAsync(new Result() { Error = new Error() { Code = 10006, Message = "not connected" } });
        }
    }

    public override Task<Error> endTest(Empty request, ServerCallContext context)
    {
        if (_engine?.ConnectionStatus != DeviceConnectionStatus.Connected)
        {
            return Task.FromResult(new Error() { Code = 10006, Message = "not connected" });
        }

        _engine.StopCounterCollection();
        _engine.ResponseStream = null;

        return Task.FromResult(SuccessCode);
    }
}
