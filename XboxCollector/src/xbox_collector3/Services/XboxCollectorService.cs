/*
 * Implements the gRPC collector service that a client uses to connect to a console, read counter
 * descriptions, stream counter data, and control an overlay and screenshots. A single static
 * Collector is shared by all calls. initDevice creates it lazily: it loads the PIX engine factory
 * from a dll under the GameDK root, starts a dedicated dispatcher thread, then connects.
 * getSupportDataDesc, startTest and endTest check that the collector is connected first. ping
 * doubles as a keep-alive, and the process exits if no ping arrives for two minutes.
 */
using Grpc.Core;
using Proto.Xbox.Collector;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Microsoft.PIX;
using System.Timers;    

namespace xbox_collector3.Services
{
    public class XboxCollectorService : Proto.Xbox.Collector.XboxCollector.XboxCollectorBase
    {
        private readonly Microsoft.Extensions.Logging.ILogger<XboxCollectorService> _logger;
        /// <summary>
        /// Static so that it outlives each service instance, since ASP.NET Core gRPC creates a new
        /// service per call by default.
        /// </summary>
        private static XboxCollector.Collector _collector = null;

        public XboxCollectorService(Microsoft.Extensions.Logging.ILogger<XboxCollectorService> logger)
        {
            _logger = logger;
        }

        public override Task<Proto.Xbox.Collector.Empty> test(Empty request, ServerCallContext context)
        {
            return Task.FromResult(new Proto.Xbox.Collector.Empty());
        }

        /// <summary>
        /// Watchdog timer shared by all calls; the first ping creates it and each later ping
        /// restarts it.
        /// </summary>
        private static System.Timers.Timer aTimer;
        private static readonly object aTimerLock = new object();

        public override Task<Error> ping(Empty request, ServerCallContext context)
        {
            // Pings that arrive together take turns, so only one watchdog is ever created.
            lock (aTimerLock)
            {
                if (aTimer == null)
                {
                    // 2 * 60 * 1000 = 120000 ms, two minutes; AutoReset has no practical effect
                    // because the handler ends the process.
                    aTimer = new System.Timers.Timer(2 * 60 * 1000);

                    // Hook up the Elapsed event for the timer. 
                    aTimer.Elapsed += OnTimedEvent;
                    aTimer.AutoReset = true;
                    aTimer.Enabled = true;
                }
                else
                {
                    // Stopping and then starting restarts the countdown from the full two minutes.
                    aTimer.Stop();
                    aTimer.Start();
                }
            }

            // Before initDevice has run there is no collector and ping reports success. After
            // that, any status other than Connected is returned as the error code.
            if (_collector != null)
            {
                if (_collector.Status != DeviceConnectionStatus.Connected)
                {
                    return Task.FromResult(new Error { Code = (int)_collector.Status});
                }
            }
            return Task.FromResult(_successError);
        }

        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            Console.WriteLine("Shutdown Grpc server event was raised at {0:HH:mm:ss.fff}",
                              e.SignalTime);
            // Exits with code 1 from the timer's thread-pool thread, without stopping the host
            // first.
            Environment.Exit(1);
        }

        public override Task<Error> initDevice(IpAddress request, ServerCallContext context)
        {
            // Only the first successful initDevice builds the collector; later calls go straight
            // to Connect with the existing one.
            if (_collector == null)
            {
                Dispatcher dispatcher = null;
                ManualResetEvent dispatcherReadyEvent = new ManualResetEvent(false);

                HostServices.XboxServices = new XboxCollector.XboxServiceProvider();

                var gdkPath = HostServices.XboxServices.GdkBasePath;
                if (gdkPath == null)
                {
                    return Task.FromResult<Error>(new Error { Code = 10001, Message = "Can not find Root GDK path" });
                }
                // Appending \bin\ and then taking the directory name gives <root>\bin, so the dll
                // is looked for at <root>\bin\Microsoft.Xbox.PIX.dll.
                var pixDllPath = Path.Combine(Path.GetDirectoryName(gdkPath + "\\bin\\") ?? string.Empty, "Microsoft.Xbox.PIX.dll");
                if (File.Exists(pixDllPath) == false)
                {
                    return Task.FromResult<Error>(new Error { Code = 10002, Message = "Can not find dll in root path" });
                }
  
                EngineFactory engineFactory = null;

                // Every type in the dll is scanned for the engine-factory attribute, and the first
                // instance that reports the Xbox connection factory guid is used.
                var types = Assembly.LoadFrom(pixDllPath).GetTypes();
                foreach (Type type in types)
                {
                    EngineFactoryAttribute attribute = type.GetCustomAttribute<EngineFactoryAttribute>();
                    if (attribute != null)
                    {
                        EngineFactory factory = Activator.CreateInstance(type) as EngineFactory;
                        if (factory != null && factory.Guid == XboxConnectionEngineFactory.FactoryGuid)
                        {
                            engineFactory = factory;
                            break;
                        }
                    }
                }
                if (engineFactory == null)
                {
                    return Task.FromResult<Error>(new Error { Code = 10003, Message = "Can not load from dll" });
                }

                // The dispatcher must be created on its own thread and run its loop there. The
                // wait below ensures it is set before it is used. A background thread does not keep
                // the process alive once the host has stopped.
                new Thread(() =>
                {
                    dispatcher = Dispatcher.CurrentDispatcher;
                    dispatcherReadyEvent.Set();
                    Dispatcher.Run();
                }) { IsBackground = true }.Start();

                dispatcherReadyEvent.WaitOne();

                if (_collector == null)
                {
                    _collector = new XboxCollector.Collector(engineFactory, new XboxCollector.CounterDefinitions(), dispatcher);
                }

                // Initialize receives that same dispatcher, wrapped so the engine can use it as
                // its request dispatcher.
                var initResult = _collector.Initialize(new XboxCollector.DispatcherAdapter(dispatcher));

                if (initResult != HResult.S_OK)
                {
                    // The collector is dropped, so a retry creates and initializes a new one.
                    _collector = null;
                    return Task.FromResult<Error>(new Error { Code = 10004, Message = "init failed" });
                }
            }

            // Connect and GetCounterDefinitions run on every initDevice call, so a repeat call
            // passes the new address and Forced flag to Connect again. A failure returns the
            // engine's error code and detailed message.
            var result = _collector.Connect(request.IpAddress_, request.Forced);
            if (result != HResult.S_OK)
            {
                return Task.FromResult(new Error { Code = result.ErrorCode, Message =  result.DetailedMessage});
            }

            result = _collector.GetCounterDefinitions();
            if (result != HResult.S_OK)
            {
                return Task.FromResult(new Error { Code = result.ErrorCode, Message = result.DetailedMessage });
            }
            return Task.FromResult(_successError);
        }

        public override Task<Result>
                getSupportDataDesc(Empty request, ServerCallContext context)
        {
            // Until initDevice has created the collector, this and the other calls answer as not
            // connected.
            if (_collector?.Status != DeviceConnectionStatus.Connected)
            {
                return Task.FromResult(new Result
                {
                    Error = new Error { Code = 10006, Message = "not connected" }
                });
            }
            
            // Definitions are fetched again on every call before GetPerfDataDesc builds the reply,
            // and a failed fetch is reported with the same not-connected error.
            var result = _collector.GetCounterDefinitions();
            if (result != HResult.S_OK)
            {
                return Task.FromResult(new Result
                {
                    Error = new Error { Code = 10006, Message = "not connected" }
                });
            }
            return Task.FromResult(new Result
            {
                Error = _successError,
                Data = new ResultData
                {
                    DynamicPerfDataDesc = _collector.GetPerfDataDesc()
                }
            });
        }

        public override Task<Error>
            openOverlay(Empty request, ServerCallContext context)
        {
            // Both overlay calls do nothing when there is no collector, and they report success
            // either way.
            _collector?.OpenOverlay();
            return Task.FromResult(_successError);
        }

        public override Task<Error>
            closeOverlay(Empty request, ServerCallContext context)
        {
            _collector?.CloseOverlay();
            return Task.FromResult(_successError);
        }

        public override Task<Result>
            startScreenshot(Empty request, ServerCallContext context)
        {
            // This call does not check for a collector, so it requires initDevice to have
            // succeeded first.
            var result = _collector.GetScreenshot();
            return Task.FromResult(result);
        }

        public override async Task startTest(Empty request, IServerStreamWriter<Result> responseStream, ServerCallContext context)
        {
            if (_collector?.Status != DeviceConnectionStatus.Connected)
            {
                await responseStream.WriteAsync(new Result
                {
                    Error = new Error { Code = 10006, Message = "not connected" }
                });
                return;
            }

            // Collection is started before the stream is attached.
            _collector.StartCounter();

            // Handing the stream to the collector lets pushed counter data go to this client. The
            // loop keeps the call open, since the stream is valid only while the method runs, until
            // the client cancels or leaves, or endTest (or a later startTest) takes the stream away.
            _collector.Stream = responseStream;
            while (!context.CancellationToken.IsCancellationRequested && _collector.Stream == responseStream)
            {
                // Polls every 500 ms, so cancellation or a swapped stream is noticed within about
                // half a second.
                await Task.Delay(500);
            }
            // A call that ends while its stream is still set clears it, so nothing more is written
            // to the finished call.
            Interlocked.CompareExchange(ref _collector.Stream, null, responseStream);
        }

        public override Task<Error>
            endTest(Empty request, ServerCallContext context)
        {
            if (_collector?.Status != DeviceConnectionStatus.Connected)
            {
                return Task.FromResult(new Error { Code = 10006, Message = "not connected" });
            }
            // Counters are stopped before the stream is cleared.
            _collector.StopCounter();
            _collector.Stream = null;

            return Task.FromResult(_successError);
        }

        /// <summary>
        /// Shared success reply, code 0 with "OK", reused by every call that succeeds.
        /// </summary>
        private static readonly Error _successError = new Error { Code = 0, Message = "OK" };
    }
}
