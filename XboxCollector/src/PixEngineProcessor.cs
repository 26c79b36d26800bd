/*
 * Connects to a device through an engine instance, runs its requests on a background request
 * thread, and streams performance counter data and counter descriptions as protobuf results to a
 * gRPC response stream. Callers enqueue request objects and the engine answers through the
 * IPixEngineResponse and IPixEngineNotification callbacks, which route each answer by its cookie
 * to a handler held in _pendingRequests. Notifications drive counter collection: a device
 * activation starts a one-second dispatcher timer that polls counter data, a suspension tears it
 * down and reconnects, and new dynamic info triggers a refetch of the descriptions. Cacheable
 * responses are kept in a size-capped cache with least-recently-used eviction. The pending-request
 * table, the cancel list, the cache and the write chain are shared across threads and guarded by
 * one lock.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using Microsoft.PIX;
using Microsoft.PIX.Engine.TypeDefs;
using Microsoft.PIX.Requests;
using Proto.Xbox.Collector;
using Google.Protobuf;
using Grpc.Core;
using ProtoErrorCode = Proto.Xbox.Collector.ErrorCode;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Interop;
using Microsoft.Win32.SafeHandles;
using System.Diagnostics.CodeAnalysis;
using Xbox.Collector.Request;
using ProtoResult = Proto.Xbox.Collector.Result;
using ProtoError = Proto.Xbox.Collector.Error;
using XboxCollector;

namespace Xbox.Collector
{
    /// <summary>
    /// The processor is also the callback object handed to the engine at launch, which is why it
    /// implements the response, notification, window-service and COM query interfaces alongside the
    /// request-processor ones.
    /// </summary>
    public class PixEngineProcessor : BackgroundRequestProcessor, IEngineRequestProcessor, IPixEngineResponse, INotifyPropertyChanged, IPixEngineNotification, ICustomQueryInterface, IPixEngineWindowService, IPixEngineResponse2, IFastRundown
    {
        /// <summary>
        /// Cap on the sum of GetSize over all cached values: 512 * 1024 * 1024 = 536,870,912.
        /// </summary>
        private const long MaxCacheSize = 512L * 1024 * 1024;

        /// <summary>
        /// Counter polling waits on this, so no data fetch is issued until a description request
        /// has filled CountersByName.
        /// </summary>
        private bool AreCounterDescriptionsAvailable
        {
            get
            {
                return CounterStore.CountersByName != null;
            }
        }

        /// <summary>
        /// An in-flight start or stop request takes priority over the store flag. A pending stop
        /// therefore reads as not running even while the flag may still be set, and only when no
        /// request is in flight does the flag decide.
        /// </summary>
        private bool IsCounterCollectionRunningOrStarting()
        {
            if (_counterCollectionRequest != null)
            {
                return _counterCollectionRequest.RequestOpcode == PixOpcode.SysMon_StartCounterCollection;
            }

            return CounterStore.IsCounterCollectionEnabled;
        }

        /// <summary>
        /// At most one data fetch is in flight, because _counterDataRequest is cleared only by
        /// OnCounterDataFetched. If a fetch takes 2.5 seconds, for example, the ticks at 1 s and 2
        /// s do nothing and the tick at 3 s issues the next fetch.
        /// </summary>
        private void OnCounterTimerTick(object sender, EventArgs e)
        {
            if (_counterDataRequest == null && AreCounterDescriptionsAvailable && IsCounterCollectionRunningOrStarting())
            {
                _counterDataRequest = new RequestData(this);
                Enqueue(_counterDataRequest);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly EngineInstance _engineInstance;
        /// <summary>
        /// Cancellations are collected here from any thread and sent to the engine on the request
        /// thread by OnBeforeRequestExecution.
        /// </summary>
        private readonly List<EngineRequestBase> _pendingCancelRequests = new List<EngineRequestBase>();
        /// <summary>
        /// Manual-reset, so once set by OnEngineTerminated it stays signalled for every later
        /// waiter.
        /// </summary>
        private readonly ManualResetEvent _engineTerminatedEvent = new ManualResetEvent(false);
        /// <summary>
        /// Guards _pendingRequests, _pendingCancelRequests, the cache and its size, and the
        /// _pendingWrite chain.
        /// </summary>
        private readonly object _lockObject = new object();
        /// <summary>
        /// Maps an engine cookie to the handler for its responses. Dictionary.Add throws if the
        /// same cookie is registered twice.
        /// </summary>
        private readonly Dictionary<uint, IHandleEngineResponse> _pendingRequests = new Dictionary<uint, IHandleEngineResponse>();
        private readonly Dictionary<EngineRequestCacheKey, EngineRequestCacheValue> _requestCache = new Dictionary<EngineRequestCacheKey, EngineRequestCacheValue>();
        /// <summary>
        /// Running total of GetSize for the values in _requestCache, kept in step by CacheRequest
        /// and zeroed by ClearCache.
        /// </summary>
        private long _cacheSize;
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// The most recently issued start or stop request. Each request's callback clears this
        /// field only if it still holds that same request.
        /// </summary>
        private EngineRequest<DeviceConnection> _counterCollectionRequest;
        private DispatcherTimer _counterTimer;
        private RequestData _counterDataRequest;
        public readonly CounterDefinitions CounterStore;
        /// <summary>
        /// Milliseconds used for both startup and shutdown waits; OnEngineTerminated lowers it to
        /// 250 after an unexpected termination.
        /// </summary>
        private int _timeout = 30000;
        private GeneralRequest _screenshotRequest;
        private bool _isProcessAttached;
        public bool hasCounterUpdated = false;
        /// <summary>
        /// Holds at most one blob: the first counter sample, which is held back until the next
        /// fetch.
        /// </summary>
        private List<byte[]> cacheData = new();
        private bool _isCacheDataFlushed;
        /// <summary>
        /// Tail of the chain of response-stream writes; starts completed so the first write runs at
        /// once.
        /// </summary>
        private Task _pendingWrite = Task.CompletedTask;

        public DeviceConnectionStatus ConnectionStatus;

        /// <summary>
        /// While this is null, WriteResponse drops results.
        /// </summary>
        public IServerStreamWriter<ProtoResult> ResponseStream;

        /// <summary>
        /// Recorded by InitConnection and reused by ReconnectDevice.
        /// </summary>
        public string IpAddress = "";

        /// <summary>
        /// The engine instance and its termination handler are set up before either public
        /// constructor body runs.
        /// </summary>
        private PixEngineProcessor(EngineFactory engineFactory)
        {
            _engineInstance = engineFactory.CreateInstance();
            _engineInstance.EngineTerminated += OnEngineTerminated;
            ConnectionStatus = DeviceConnectionStatus.NotConnected;
        }

        public PixEngineProcessor(EngineFactory engineFactory, CounterDefinitions counterStore, Dispatcher dispatcher)
            : this(engineFactory)
        {
            _dispatcher = dispatcher;
            this.CounterStore = counterStore;
        }

        public override RequestDispatcherPriority DispatchPriority
        {
            get { return RequestDispatcherPriority.Highest; }
        }

        /// <summary>
        /// Read through _timeout, so the lowered value after a termination also applies to these
        /// timeouts.
        /// </summary>
        protected override int StartupTimeout
        {
            get { return _timeout; }
        }


        protected override int ShutdownTimeout
        {
            get { return _timeout; }
        }

        public bool HasEngineTerminated { get; private set; }

        // Whether the processor is idle. This includes not currently servicing
        // any requests within the message queue as well as having no open
        // requests with the engine.
        public override bool IsIdle
        {
            get
            {
                lock (_lockObject)
                {
                    // The lock makes the pending count consistent with concurrent adds and removes
                    // from engine callbacks.
                    return base.IsIdle && _pendingRequests.Count == 0;
                }
            }
        }

        #region ICustomQueryInterface

        /// <summary>
        /// COM interface queries on this object are resolved by CoreHelpers.CustomGetInterface.
        /// </summary>
        CustomQueryInterfaceResult ICustomQueryInterface.GetInterface(ref Guid iid, out IntPtr ppv)
        {
            return CoreHelpers.CustomGetInterface(ref iid, out ppv);
        }

        #endregion

        /// <summary>
        /// Null until InitializeBackgroundThread has launched the engine.
        /// </summary>
        public IPixEngineRequest PixEngine { get; private set; }

        public WaitHandle EngineTerminatedEvent
        {
            get
            {
                return _engineTerminatedEvent;
            }
        }

        /// <summary>
        /// The request is only queued here; SignalWorkReady wakes the request thread, whose
        /// OnBeforeRequestExecution sends the cancellation to the engine.
        /// </summary>
        public void AddEngineCancelRequest(EngineRequestBase requestToCancel)
        {
            lock (_lockObject)
            {
                _pendingCancelRequests.Add(requestToCancel);
                SignalWorkReady();
            }
        }

        /// <summary>
        /// Registers the request under its own cookie so that EngineResponse can route the engine's
        /// answers back to it.
        /// </summary>
        public void AddPendingRequest<T>(EngineRequest<T> request)
            where T : IDocument
        {
            lock (_lockObject)
            {
                _pendingRequests.Add(request.Cookie, request);
            }
        }

        public void AddPendingRequest(uint cookie, IHandleEngineResponse responseHandler)
        {
            lock (_lockObject)
            {
                _pendingRequests.Add(cookie, responseHandler);
            }
        }

        /// <summary>
        /// Removing a cookie that is not registered has no effect.
        /// </summary>
        public void RemoveFailedRequest(uint cookie)
        {
            lock (_lockObject)
            {
                _pendingRequests.Remove(cookie);
            }
        }

        /// <summary>
        /// Returns false when the request has no cache key or there is no entry for it. On a hit it
        /// fills the request and calls Touch, which refreshes the timestamp that CacheRequest uses
        /// to pick the oldest entries to evict.
        /// </summary>
        public bool PopulateRequestFromCache(EngineRequestBase request)
        {
            EngineRequestCacheKey key = request.GetCacheKey();
            if (key == null)
            {
                return false;
            }

            lock (_lockObject)
            {
                EngineRequestCacheValue value;
                if (!_requestCache.TryGetValue(key, out value))
                {
                    return false;
                }
                request.PopulateFromCache(value);
                value.Touch();
                return true;
            }
        }

        public void BeforeCachedRequestResponse()
        {
            // While any of the four navigation keys is held, the calling thread pauses 30 ms
            // before a cached response is delivered.
            if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down) ||
                Keyboard.IsKeyDown(Key.PageUp) || Keyboard.IsKeyDown(Key.PageDown))
            {
                Thread.Sleep(30);
            }
        }

        public ITextLoggingService LoggingService { get; }

        /// <summary>
        /// Requests with no key or no cache value are not stored. Otherwise space is made first and
        /// then the value is stored, with _cacheSize adjusted for both evictions and replacements.
        /// </summary>
        public void CacheRequest(EngineRequestBase request)
        {
            EngineRequestCacheKey key = request.GetCacheKey();
            if (key == null)
            {
                return;
            }

            lock (_lockObject)
            {
                EngineRequestCacheValue value = request.GetCacheValue();
                if (value == null)
                {
                    return;
                }

                long requestSize = value.GetSize();
                // Compares free space with the new value's size. For example, with 500 MiB used,
                // 12 MiB is free, so a 20 MiB value forces eviction.
                if (MaxCacheSize - _cacheSize < requestSize)
                {
                    // Remove anything that's marked for eviction
                    foreach (var pair in _requestCache.Where(pair => pair.Value.ShouldBeEvicted).ToArray())
                    {
                        _cacheSize -= pair.Value.GetSize();
                        _requestCache.Remove(pair.Key);
                    }

                    // If removing the evictable stuff is still insufficient, sort the remaining
                    // requests by their last access, and evict from oldest to most recent
                    // until we're in a safe range
                    IOrderedEnumerable<KeyValuePair<EngineRequestCacheKey, EngineRequestCacheValue>> timedSortedCache =
                        _requestCache.OrderBy(pair => pair.Value.Timestamp);
                    // Keys are collected and removed after the loop, because the ordered query
                    // enumerates the live dictionary.
                    var keysToEvict = new List<EngineRequestCacheKey>();
                    foreach (var pair in timedSortedCache)
                    {
                        keysToEvict.Add(pair.Key);
                        _cacheSize -= pair.Value.GetSize();
                        if (MaxCacheSize - _cacheSize >= requestSize)
                        {
                            break;
                        }
                    }

                    foreach (EngineRequestCacheKey cacheKey in keysToEvict)
                    {
                        _requestCache.Remove(cacheKey);
                    }
                }

                // Place request in cache; an entry it replaces leaves the total
                if (_requestCache.TryGetValue(key, out EngineRequestCacheValue replaced))
                {
                    _cacheSize -= replaced.GetSize();
                }
                _requestCache[key] = value;
                _cacheSize += requestSize;
            }
        }

        public void Log(string format, params object[] args)
        {
            Program.Log(format, args);
        }

        /// <summary>
        /// The lookup is done under the lock, but the handler is called outside it. Unknown cookies
        /// are logged and answered with a dedicated error code.
        /// </summary>
        int IPixEngineResponse.EngineResponse(uint requestCookie, int result, ResponseType responseType, uint reserved, int blobSize, Byte[] blob)
        {
            IHandleEngineResponse pendingRequest;
            bool found;
            lock (_lockObject)
            {
                found = _pendingRequests.TryGetValue(requestCookie, out pendingRequest);
            }

            if (!found)
            {
                Log("EngineResponse cookie not found: Cookie = {0}, type = {1}, hr = {2}", requestCookie, responseType, result);
                return (int)HResult.E_PIX_ENGINE_RESPONSE_COOKIE_NOT_FOUND;
            }

            // Per-response logging happens only when both the request-output option and internal
            // features are enabled.
            if (PixOptions.Instance.ThreadSafeRead(PixOptions.EnableEngineRequestOutputProperty) && PixOptions.Instance.EnableInternalFeatures)
            {
                string description = pendingRequest.Description;
                if (!string.IsNullOrEmpty(description))
                {
                    Log("EngineResponse: {0}({1}), type = {2}, hr = {3}", pendingRequest.Opcode, description, responseType, result);
                }
                else
                {
                    Log("EngineResponse: {0}, type = {1}, hr = {2}", pendingRequest.Opcode, responseType, result);
                }
            }

            if (responseType == ResponseType.Informational)
            {
                // The request returned an informational response. In some cases this 
                // means that the request has succeeded (for example, a successful process attach). 
                // In otheres (like getting live data), there may be multiple informational 
                // responses for each request.
                return (int)pendingRequest.EngineResponse((HResult)result, responseType, reserved, blob);
            }

            // The request has come to a terminal state, and should be removed.
            lock (_lockObject)
            {
                // The cookie is removed before the handler runs, so it is already out of the
                // table, and out of the IsIdle count, while the final response is handled.
                _pendingRequests.Remove(requestCookie);
            }
            return (int)pendingRequest.EngineResponse((HResult)result, responseType, reserved, blob);
        }

        /// <summary>
        /// The notification and window-service interfaces are served by this object as COM
        /// pointers; any other service id is forwarded to the engine instance.
        /// </summary>
        int IPixEngineResponse.QueryService(ref Guid riidService, out IntPtr serviceObject)
        {
            if (riidService == typeof(IPixEngineNotification).GUID)
            {
                serviceObject = Marshal.GetComInterfaceForObject(this, typeof(IPixEngineNotification));
                return (int)HResult.S_OK;
            }
            else if (riidService == typeof(IPixEngineWindowService).GUID)
            {
                serviceObject = Marshal.GetComInterfaceForObject(this, typeof(IPixEngineWindowService));
                return (int)HResult.S_OK;
            }

            return _engineInstance.QueryService(riidService, out serviceObject);
        }

        /// <summary>
        /// Gives the engine-side interface access to the base class's wait.
        /// </summary>
        int IEngineRequestProcessor.SyncContextAwareWait(WaitHandle[] handles, int timeout)
        {
            return SyncContextAwareWait(handles, timeout);
        }

        public void OnCounterDataFetched(RequestData request)
        {
            byte[] responseBlob = request.ResponseBlob;
            // Every path through this method clears _counterDataRequest, so the timer can issue
            // the next fetch. When collection is off, the blob is dropped.
            if (!request.IsCounterCollectionEnabled)
            {
                _counterDataRequest = null;
                return;
            }

            Log("OnCounterDataFetched size {0} {1}", responseBlob.Length, cacheData.Count);

            // The first blob is held back, so the first sample is sent one fetch late: the next
            // fetch flushes it before the new one, and after that every blob is written directly.
            if (cacheData.Count == 1)
            {
                foreach (var dataBytes in cacheData)
                {
                    WriteResponse(new ProtoResult
                    {
                        Data = new ResultData
                        {
                            PerfData = ByteString.CopyFrom(dataBytes),
                        },
                    });
                }

                cacheData.Clear();
                _isCacheDataFlushed = true;
            }

            // Nothing in this class resets _isCacheDataFlushed or cacheData, so only the first
            // sample in the processor's lifetime is held back. On the second fetch the block above
            // writes the held blob and this test fails, so the new blob is written below.
            if (cacheData.Count < 1 && !_isCacheDataFlushed)
            {
                cacheData.Add(responseBlob);
                _counterDataRequest = null;
                return;
            }



            WriteResponse(new ProtoResult
            {
                Data = new ResultData
                {
                    PerfData = ByteString.CopyFrom(responseBlob),
                },
            });
            _counterDataRequest = null;
        }

        /// <summary>
        /// The response stream takes one write at a time, so each result is written once the
        /// writes queued before it have ended; counter data and descriptions come from different
        /// threads.
        /// </summary>
        private void WriteResponse(ProtoResult result)
        {
            // The stream is read once, so the queued write targets the stream that was set when
            // the result was produced.
            var stream = ResponseStream;
            if (stream == null)
            {
                return;
            }
            lock (_lockObject)
            {
                // ContinueWith runs after the previous write ends, whether it succeeded or
                // faulted. Unwrap makes the chain wait for WriteAsync itself, not just for it to
                // be started. The lock stops two threads from chaining onto the same tail.
                _pendingWrite = _pendingWrite.ContinueWith(_ => stream.WriteAsync(result)).Unwrap();
            }
        }
        /// <summary>
        /// Blocks the caller until the connect request completes. IpAddress is stored even when the
        /// connection fails, and any non-failed result is reported as S_OK.
        /// </summary>
        public HResult InitConnection(string ip, bool forced)
        {
            var connectionRequest = new XboxConnectRequest(this, forced ? ConnectRequestType.ForceReconnect : ConnectRequestType.AddTargetIpAndConnect, ip, null);

            Enqueue(connectionRequest);

            // The wait assumes the caller is not the request thread, which is the thread that
            // executes the queued request.
            connectionRequest.Task.Wait();

            IpAddress = ip;

            if (!connectionRequest.ResponseResult.Failed)
            {
                return HResult.S_OK;
            }

            return connectionRequest.ResponseResult;
        }

        public HResult GetSupportDataDesc()
        {
            Log("Get Counter Desc");

            // The description request fills CounterStore. The caller blocks until it finishes, and
            // any non-failed result becomes S_OK.
            var perfCounterDescListRequest = new RequestCounterDesc(null, null, CounterStore, this);

            Enqueue(perfCounterDescListRequest);

            perfCounterDescListRequest.Task.Wait();

            Log("Counter Desc with result {0}", perfCounterDescListRequest.ResponseResult.DetailedMessage);

            if (!perfCounterDescListRequest.ResponseResult.Failed)
            {
                return HResult.S_OK;
            }

            return perfCounterDescListRequest.ResponseResult;
        }
        public DynamicPerfDataDescList ProcessDynamicPerfDataDesc()
        {
            // Throws if the descriptions were never fetched, because CountersByName is null then; an
            // empty table yields null, not an empty list.
            if (CounterStore.CountersByName.Count == 0)
            {
                return null;
            }
            // Group id to name and key lookup. Its entries are copied into each tableName below
            // rather than shared, so per-counter renames never alter them.
            Dictionary<uint, GroupData> groups = new();
            foreach (var counterGroup in CounterStore.Groups)
            {
                groups[counterGroup.Id] = new GroupData { Value = counterGroup.Name, Key = (int)counterGroup.Id };
            }
            List<DynamicPerfDataKeyInfo> PerfDataDesc = new List<DynamicPerfDataKeyInfo>();
            foreach (SysMonCounter counter in CounterStore.Counters)
            {
                // Internal-only counters and the counters with ids 87 and 83 are left out of the
                // list.
                if (counter.IsInternalOnly)
                {
                    continue;
                }
                if (counter.Id == 87)
                {
                    continue;
                }
                if (counter.Id == 83)
                {
                    continue;
                }
                // A counter in a child group is named by its Designation and is listed under the
                // parent group's GroupName, while its table still comes from its own group.
                var isChild = counter.Group.Parent != null;
                GroupData dataName = new GroupData
                {
                    Key = (int)counter.Id, Value = isChild ? counter.Designation : counter.Name
                };
                GroupData tableName = new GroupData
                {
                    Key = groups[counter.Group.Id].Key, Value = groups[counter.Group.Id].Value
                };
                // Counters in group 42003 get the table name "CPU"; the id switch below can still
                // override it.
                if (counter.Group.Id == 42003u)
                {
                    tableName.Value = "CPU";
                }
                // Matching is by counter id and runs after the group-based naming, so these names
                // win. For example, a counter 600 named "Number of X" becomes "X", and counter 93
                // goes to table "GPU Frame". Counter 87 falls in the 86 to 88 range but was
                // already skipped above.
                switch (counter.Id)
                {
                    case 81:
                        //CPU Timestamp Frame Flipped - lower 32 - bits
                        dataName.Value = "CPU Timestamp Frame Flipped - lower 32-bits";
                        tableName.Value = "CPU Flipped";
                        break;
                    case 82:
                        //CPU Timestamp Frame Flipped - upper 32 - bits
                        dataName.Value = "CPU Timestamp Frame Flipped - upper 32-bits";
                        tableName.Value = "CPU Flipped";
                        break;
                    case 94:
                        //GPU Frame Flipped to Next Frame Flipped
                        dataName.Value = "GPU Frame Flipped to Next Frame Flipped";
                        tableName.Value = "GPU Frame";
                        break;
                    case >= 598 and <= 603:
                        dataName.Value = dataName.Value.Replace("Number of ", "");
                        break;
                    case >= 120 and <= 125:
                        tableName.Value = "GPU Plane";
                        break;
                    case >= 86 and <= 88:
                        tableName.Value = "GPU Busy";
                        break;
                    case >= 89 and <= 92:
                        tableName.Value = "GPU Memory";
                        break;
                    case 93 or (>= 116 and <= 119):
                        tableName.Value = "GPU Frame";
                        break;
                    case >= 146 and <= 152:
                        tableName.Value = "Title Free List";
                        break;
                    case >= 71 and <= 72:
                        tableName.Value = "D3D Stalled";
                        break;
                    case 80:
                        tableName.Value = "CPU Flipped";
                        break;
                    case >= 128 and <= 129:
                        tableName.Value = "Signal Wait";
                        break;
                    case >= 130 and <= 131:
                        tableName.Value = "Query";
                        break;
                    case >= 132 and <= 134:
                        tableName.Value = "Signal To Flip";
                        break;
                }

                PerfDataDesc.Add(new DynamicPerfDataKeyInfo
                {
                    DataName = dataName,
                    Description = counter.Description,
                    Unit = counter.Units,
                    DisplayFormat = counter.DisplayFormat,
                    TableName = tableName,
                    GroupName = isChild ? groups[counter.Group.Parent.Id] : groups[counter.Group.Id],
                });
            }

            // The collection initializer adds every built entry to the repeated List field.
            return new DynamicPerfDataDescList { List = { PerfDataDesc } };
        }

        /// <summary>
        /// Does nothing if a start is in flight or collection is already enabled. The variable is
        /// declared before it is assigned so the callback can compare the field against its own
        /// request, and a newer start or stop stored there is left in place.
        /// </summary>
        public void StartCounterCollection()
        {
            if (IsCounterCollectionRunningOrStarting())
            {
                return;
            }
            RequestIsCountersReady request = null;
            request = new RequestIsCountersReady(delegate (HResult hr)
            {
                Log("SysMonStartCounterCollectionRequest with result: {0}", hr);
                if (_counterCollectionRequest == request)
                {
                    _counterCollectionRequest = null;
                }
            });

            // The field is set before Enqueue, so the callback's comparison sees this request even
            // if it completes at once.
            _counterCollectionRequest = request;
            Enqueue(request);
        }

        /// <summary>
        /// Does nothing unless the polling timer exists, and it removes the timer first. A stop
        /// request is sent only if collection is running or starting, with the store flag cleared
        /// beforehand so polling reads it as off.
        /// </summary>
        public void StopCounterCollection()
        {
            if (_counterTimer == null)
            {
                return;
            }
            _counterTimer.Stop();
            _counterTimer.Tick -= OnCounterTimerTick;
            _counterTimer = null;
            if (!IsCounterCollectionRunningOrStarting())
            {
                return;
            }
            CounterStore.IsCounterCollectionEnabled = false;
            GeneralRequest request = null;
            request = new GeneralRequest(null, PixOpcode.SysMon_StopCounterCollection,
                hr =>
                {
                    Log("stop counter collection {0}", hr);
                    if (_counterCollectionRequest == request)
                    {
                        _counterCollectionRequest = null;
                    }
                });
            _counterCollectionRequest = request;
            Enqueue(request);
        }

        public void OpenOverlay()
        {
            // Overlay requests are sent only while a process is attached, and their results are
            // not awaited.
            if (!_isProcessAttached)
            {
                return;
            }

            var request = new GeneralRequest(null, PixOpcode.OpenPIXOverlay, null);

            Enqueue(request);
        }
        public void CloseOverlay()
        {
            if (!_isProcessAttached)
            {
                return;
            }

            var request = new GeneralRequest(null, PixOpcode.ClosePIXOverlay, null);

            Enqueue(request);
        }
        public ProtoResult GetScreenShot()
        {
            // Only one screenshot runs at a time: the field is taken in one step, a second caller
            // gets an error result, and it is cleared by a continuation when the task ends, whether
            // it succeeds or fails, before this call returns.
            var request = new GeneralRequest(null, PixOpcode.TakeScreenShot, null);
            if (Interlocked.CompareExchange(ref _screenshotRequest, request, null) != null)
            {
                return new ProtoResult()
                {
                    Error = new ProtoError()
                    {
                        Code = (int)ProtoErrorCode.ScreenshotAlreadyProcessing, Message = "Screenshot is still processing"
                    }
                };
            }

            // The continuation is attached before the request is queued, and the call waits on it
            // rather than on request.Task. This guarantees _screenshotRequest is null again before
            // this method returns.
            var cleared = request.Task.ContinueWith(delegate { _screenshotRequest = null; });
            Enqueue(request);
            cleared.Wait();
            // Failure codes and their names are passed through unchanged. A success carries Ok
            // together with a copy of the response blob.
            if (!request.ResponseResult.Succeeded)
            {
                return new ProtoResult
                {
                    Error = new ProtoError()
                    {
                        Code = request.ResponseResult.ErrorCode,
                        Message = request.ResponseResult.ErrorCodeName
                    }
                };
            }

            return new ProtoResult
            {
                Error = new ProtoError()
                {
                    Code = (int)ProtoErrorCode.Ok,
                    Message = "OK"
                },
                Data = new ResultData
                {
                    PerfData = ByteString.CopyFrom(request.ResponseBlob)
                }
            };
        }

        private GeneralRequest DisconnectDevice()
        {
            // Returns the queued request so the caller can chain work after the disconnect.
            var request = new GeneralRequest(null, PixOpcode.DisconnectFromDevice, delegate (HResult hr) { Log("disconnected request hresult {0}", hr); });
            return Enqueue(request);
        }

        private void ReconnectDevice()
        {
            var connectionRequest = new XboxConnectRequest(this, ConnectRequestType.ReconnectTarget, IpAddress,
                delegate (HResult hr)
                {
                    // Any failure other than a user cancel or an existing client connection
                    // schedules another attempt 500 ms later on a pool thread, through
                    // Dispatcher.BeginInvoke. Attempts therefore repeat until one succeeds or ends
                    // with one of those two codes.
                    if (!hr.Succeeded && hr != HResult.E_PIX_USER_CANCELED && hr != HResult.E_EXISTING_CLIENT_CONNECTION)
                    {
                        Log("ReconnectDevice");
                        ThreadPool.QueueUserWorkItem(delegate (object _)
                        {
                            Thread.Sleep(TimeSpan.FromMilliseconds(500));
                            Dispatcher.BeginInvoke(new Action(ReconnectDevice));
                        });
                    }
                });
            Enqueue(connectionRequest);
            // Blocks until the connect completes; after a success the counter descriptions are
            // fetched again.
            connectionRequest.Task.Wait();
            Log("Connection request {0} hresult {1}", IpAddress, connectionRequest.ResponseResult);
            if (connectionRequest.ResponseResult.Succeeded)
            {
                GetSupportDataDesc();
            }
        }

        /// <summary>
        /// Only the first termination event has any effect. It signals the waiters on
        /// _engineTerminatedEvent and raises a property change, then clears the cache, whose
        /// entries came from the terminated engine.
        /// </summary>
        private void OnEngineTerminated(object sender, EventArgs e)
        {
            if (HasEngineTerminated)
            {
                return;
            }

            HasEngineTerminated = true;
            Notify("HasEngineTerminated");

            _engineTerminatedEvent.Set();

            // A termination that no shutdown asked for starts one with a 250 ms timeout and is
            // marked unexpected.
            if (!ShutdownRequested)
            {
                _timeout = 250;
                InitiateShutdown();
                UnexpectedShutdown = true;
            }

            ClearCache();
        }

        protected override HResult InitializeBackgroundThread()
        {
            // Passes this object as the engine's callback sink. PixEngine is assigned even when
            // the launch fails.
            HResult hr = _engineInstance.Launch(this);
            PixEngine = _engineInstance.Engine;
            return hr;
        }

        private void ClearCache()
        {
            lock (_lockObject)
            {
                _cacheSize = 0;
                _requestCache.Clear();
            }
        }

        protected override void InitiateForcedShutdown()
        {
            if (_engineInstance == null)
            {
                return;
            }

            // Marked unexpected before forcing, whatever caused the forced shutdown.
            UnexpectedShutdown = true;
            _engineInstance.ForceTermination();
        }

        protected override void OnBeforeRequestExecution()
        {
            // If there are any cancellation requests, launch them now. 
            EngineRequestBase[] requestsToCancel = null;
            // The list is swapped out under the lock and the cancellations are sent outside it, so
            // the engine calls never run while the lock is held.
            lock (_lockObject)
            {
                if (_pendingCancelRequests.Count > 0)
                {
                    requestsToCancel = _pendingCancelRequests.ToArray();
                    _pendingCancelRequests.Clear();
                }
            }
            if (requestsToCancel == null) return;
            foreach (EngineRequestBase requestToCancel in requestsToCancel)
            {
                requestToCancel.SendCancelRequestToEngine();
            }
        }

        protected override void CleanupBackgroundThread()
        {
            if (_engineInstance != null)
            {
                // Uses _timeout, so the wait is 30000 ms normally and 250 ms after an unexpected
                // termination.
                _engineInstance.NormalShutdown(_timeout);
            }
        }

        private void Notify(string property)
        {
            // Copying the delegate first keeps a concurrent unsubscribe from making it null
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }

        #region IPixEngineNotification
        /// <summary>
        /// Always returns 0. Each code's name is logged, except for exceptions, which log their
        /// parsed category and message instead.
        /// </summary>
        int IPixEngineNotification.SendNotification(PixNotificationCode code, int blobSize, byte[] blob)
        {
            int hr = 0;
            if (code is not PixNotificationCode.Exception)
            {
                Log(code.ToString());
            }

            switch (code)
            {
                // Log Message.
                case PixNotificationCode.Exception:
                    string message;
                    PixLogCategory category;
                    ParseNotifyLogMessage(blob, out message, out category);
                    Log(category + ": " + message);
                    break;
                case PixNotificationCode.ProcessAttach:
                    // Attaching a process marks it attached and starts counter collection.
                    _isProcessAttached = true;
                    StartCounterCollection();
                    break;
                case PixNotificationCode.DeviceConnectionActivated:
                    // The timer is created only once per activation cycle. It runs on _dispatcher
                    // at background priority and ticks every second.
                    if (_counterTimer == null)
                    {
                        _counterTimer = new DispatcherTimer(DispatcherPriority.Background, _dispatcher)
                        {
                            Interval = TimeSpan.FromSeconds(1)
                        };
                        _counterTimer.Tick += OnCounterTimerTick;
                        _counterTimer.Start();
                    }
                    CounterStore.IsCounterCollectionEnabled = true;
                    break;
                case PixNotificationCode.DeviceConnectionSuspended:
                    // Polling stops first; the reconnect runs as a continuation once the
                    // disconnect request's task ends, whatever its result.
                    StopCounterCollection();
                    var request = DisconnectDevice();
                    request.Task.ContinueWith(_ =>
                    {
                        // Try to re-connect after disconnecting
                        ReconnectDevice();
                    });
                    _isProcessAttached = false;
                    break;
                case PixNotificationCode.SysMonDynamicInfoAvailable:
                    hasCounterUpdated = false;
                    // Refetches the descriptions into CounterStore, and the callback then streams
                    // the rebuilt description list.
                    Enqueue(new RequestCounterDesc(null, delegate {
                        WriteResponse(new ProtoResult
                        {
                            Data = new ResultData
                            {
                                DynamicPerfDataDesc = ProcessDynamicPerfDataDesc(),
                            },
                        });
                    }, CounterStore, this));
                    break;
                case PixNotificationCode.SysMonCounterCollectionStopped:
                    // Same teardown as StopCounterCollection, except that no stop request is sent
                    // because the engine has already stopped.
                    CounterStore.IsCounterCollectionEnabled = false;
                    if (_counterTimer == null)
                    {
                        break;
                    }
                    _counterTimer.Stop();
                    _counterTimer.Tick -= OnCounterTimerTick;
                    _counterTimer = null;
                    break;
                case PixNotificationCode.ProcessSuspended:
                    _isProcessAttached = false;
                    break;
                case PixNotificationCode.ProcessTerminated:
                    _isProcessAttached = false;
                    break;
            }
            return hr;
        }

        /// <summary>
        /// The blob begins with an int count of parts. Each part is a part tag, an int length and a
        /// payload, and unknown parts are skipped by that length. The message defaults to null and
        /// the category to General; if a part repeats, the last one wins.
        /// </summary>
        private static void ParseNotifyLogMessage(byte[] blob, out string message, out PixLogCategory category)
        {
            var parser = new BlobParser(blob);
            int messageCount = parser.ParseStruct<int>();

            message = null;
            category = PixLogCategory.General;
            for (int i = 0; i < messageCount; ++i)
            {
                var part = parser.ParseStruct<PixLogMessagePart>();
                int dwordLength = parser.ParseStruct<int>();
                switch (part)
                {
                    case PixLogMessagePart.Category:
                        category = parser.ParseStruct<PixLogCategory>();
                        break;
                    case PixLogMessagePart.Message:
                        message = parser.ParseUnicodeString();
                        break;
                    default:
                        parser.Advance(dwordLength);
                        break;
                }
            }
        }
        #endregion

        #region IPixEngineResponse2
        int IPixEngineResponse2.QueryServiceForUse(int useType, [In] ref Guid riidService, [Out] out IntPtr serviceObject)
        {
            serviceObject = IntPtr.Zero;
            // If the engine instance does not implement the interface, the result is E_NOINTERFACE
            // with a zero pointer.
            if (_engineInstance is not IPixEngineResponse2 responseObject)
            {
                return (int)HResult.E_NOINTERFACE;
            }

            return responseObject.QueryServiceForUse(useType, ref riidService, out serviceObject);
        }
        #endregion

        #region IPixEngineWindowService
        int IPixEngineWindowService.SetForegroundWindow(nint hWnd)
        {
            // Maps the native call's boolean result to S_OK or E_FAIL.
            var success = NativeMethods.SetForegroundWindow(hWnd);
            return (int)(success ? HResult.S_OK : HResult.E_FAIL);
        }

        int IPixEngineWindowService.SuspendUiGpuWork(int enable)
        {
            // This setting is process-wide: a nonzero value moves all of the process's WPF
            // rendering to software only, and zero restores the default.
            RenderOptions.ProcessRenderMode = enable != 0 ? RenderMode.SoftwareOnly : RenderMode.Default;
            return (int)HResult.S_OK;
        }
        #endregion
    }
}
