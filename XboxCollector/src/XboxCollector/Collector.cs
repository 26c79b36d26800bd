/*
 * Connects a PIX engine instance to an Xbox target and streams its counter descriptions, counter
 * samples and screenshots to a gRPC result stream. Callers queue engine requests on the base
 * class's background dispatcher and either block on a request's task or get a callback when it
 * finishes. Engine replies come back through EngineResponse by cookie, and device events come
 * through SendNotification. Once collection starts, a one-second UI-thread timer starts each
 * sample fetch. All writes to the stream are chained one after another. One lock guards the
 * pending-request table, the cancel list, the response cache and the write chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Google.Protobuf;
using Grpc.Core;
using Microsoft.PIX;
using Microsoft.PIX.Engine.TypeDefs;
using Microsoft.PIX.Requests;
using Proto.Xbox.Collector;
using NativeMethods = Xbox.Collector.NativeMethods;

namespace XboxCollector
{
    public class Collector : BackgroundRequestProcessor, IEngineRequestProcessor, IPixEngineResponse, INotifyPropertyChanged, IPixEngineNotification, ICustomQueryInterface, IPixEngineWindowService, IPixEngineResponse2, IFastRundown
    {
        /// <summary>
        /// Local names for engine enum values, used by the switch cases and comparisons below.
        /// Changing one of these mappings changes which engine code reaches which branch, for
        /// example which notification starts the sampling timer.
        /// </summary>
        private const RequestDispatcherPriority CollectorDispatchPriority = RequestDispatcherPriority.Highest;
        private const DeviceConnectionStatus InitialConnectionStatus = DeviceConnectionStatus.NotConnected;
        /// <summary>
        /// A response of type zero is the last one for its cookie, so EngineResponse drops the
        /// cookie from the pending table when it sees this type.
        /// </summary>
        private const ResponseType FinalResponseType = 0;

        private const ConnectRequestType ReadOnlyConnectRequest = ConnectRequestType.AddTargetIpAndConnect;
        private const ConnectRequestType ReconnectRequestType = ConnectRequestType.ReconnectTarget;
        private const ConnectRequestType ExclusiveLockConnectRequest = ConnectRequestType.ForceReconnect;

        private const PixOpcode DisconnectOpcode = PixOpcode.DisconnectFromDevice;
        private const PixOpcode ScreenshotOpcode = PixOpcode.TakeScreenShot;
        private const PixOpcode StartCounterCollectionOpcode = PixOpcode.SysMon_StartCounterCollection;
        private const PixOpcode StopCounterCollectionOpcode = PixOpcode.SysMon_StopCounterCollection;
        private const PixOpcode OpenOverlayOpcode = PixOpcode.OpenPIXOverlay;
        private const PixOpcode CloseOverlayOpcode = PixOpcode.ClosePIXOverlay;

        private const PixNotificationCode MessageLoggedNotification = PixNotificationCode.Exception;
        private const PixNotificationCode TitleStartedNotification = PixNotificationCode.ProcessAttach;
        private const PixNotificationCode TitleSuspendedNotification = PixNotificationCode.ProcessSuspended;
        private const PixNotificationCode TitleTerminatedNotification = PixNotificationCode.ProcessTerminated;
        private const PixNotificationCode ConnectionResetNotification = PixNotificationCode.DeviceConnectionSuspended;
        private const PixNotificationCode CollectionStartedNotification = PixNotificationCode.DeviceConnectionActivated;
        private const PixNotificationCode CollectionStoppedNotification = PixNotificationCode.SysMonCounterCollectionStopped;
        private const PixNotificationCode CountersChangedNotification = PixNotificationCode.SysMonDynamicInfoAvailable;

        private const PixLogMessagePart TextMessagePart = PixLogMessagePart.Message;
        private const PixLogMessagePart CategoryMessagePart = PixLogMessagePart.Category;

        /// <summary>
        /// Returned as the error code when GetScreenshot is called while another screenshot is
        /// still outstanding.
        /// </summary>
        private const int ScreenshotInProgressErrorCode = (int)ErrorCode.ScreenshotAlreadyProcessing;

        /// <summary>
        /// Running byte total of every value in _engineRequestCache. CacheRequest adds and
        /// subtracts value sizes from it, and ClearCacheAfterDisconnect resets it to zero.
        /// </summary>
        private long _engineRequestCacheSizeInBytes;
        static long _engineRequestCacheMaximumSizeInBytes = 536870912;  // 512 MB

        private readonly EngineInstance _engineInstance;

        /// <summary>
        /// The start or stop collection request still in flight, or null. While it is set, its
        /// opcode decides what IsCounterCollectionActive reports.
        /// </summary>
        private EngineRequest<DeviceConnection> _currentRequestObject = null;
        private DispatcherTimer _dispatcherTimer;

        /// <summary>
        /// The single sample fetch in flight. The timer enqueues a fetch only while this is null,
        /// and OnCounterDataFetched clears it, so at most one fetch is outstanding at a time.
        /// </summary>
        AddCountersRequest counterDataFetchedRequestObject;
        public readonly CounterDefinitions Performance;
        /// <summary>
        /// Set by GetScreenshot with a compare-exchange and cleared when that screenshot's task
        /// completes.
        /// </summary>
        private OpcodeRequest _screenshotRequest;

        /// <summary>
        /// Cancel requests collected from any thread. OnBeforeRequestExecution drains this list on
        /// the background thread before the next request runs.
        /// </summary>
        readonly List<EngineRequestBase> _pendingCancelRequests = new List<EngineRequestBase>();

        readonly ManualResetEvent _engineTerminatedEvent = new ManualResetEvent(false);

        /// <summary>
        /// Guards _pendingRequests, _pendingCancelRequests, _engineRequestCache, the byte total and
        /// the pendingWrite chain.
        /// </summary>
        readonly object _dictionaryLock = new object();
        readonly Dictionary<uint, IHandleEngineResponse>
            _pendingRequests = new Dictionary<uint, IHandleEngineResponse>();
        private readonly Dictionary<EngineRequestCacheKey, EngineRequestCacheValue> _engineRequestCache =
            new Dictionary<EngineRequestCacheKey, EngineRequestCacheValue>();
        /// <summary>
        /// Used as both the startup and the shutdown timeout. OnEngineTerminated lowers it to 250
        /// ms when the engine dies without a requested shutdown.
        /// </summary>
        private int _shutdownTimeout = 30 * 1000;    // 30 seconds
        /// <summary>
        /// The last address passed to Connect. ReconnectDevice connects to this address again after
        /// a connection reset.
        /// </summary>
        public string connectedTarget = "";
        /// <summary>
        /// Holds the first counter sample. OnCounterDataFetched writes it out one fetch later, just
        /// ahead of the second sample.
        /// </summary>
        List<byte[]> history = new List<byte[]>();
        bool historyFlushed;
        /// <summary>
        /// Tail of the chain of stream writes. Each Write continues from this task, so results go
        /// out one at a time and in the order they were queued.
        /// </summary>
        System.Threading.Tasks.Task pendingWrite = System.Threading.Tasks.Task.CompletedTask;

        private readonly Dispatcher _uiThreadDispatcher;
        private readonly ITextLoggingService _loggingService;

        public override RequestDispatcherPriority DispatchPriority => CollectorDispatchPriority;

        protected override int StartupTimeout => _shutdownTimeout;
        protected override int ShutdownTimeout => _shutdownTimeout;

        private bool AreCounterDescriptionsAvailable => Performance.CountersByName != null;

        public bool HasEngineTerminated { get; private set; }

        /// <summary>
        /// The processor counts as idle only when the base dispatcher is idle and no engine request
        /// is still waiting for its final response.
        /// </summary>
        public override bool IsIdle
        {
            get
            {
                lock (_dictionaryLock)
                {
                    return base.IsIdle && _pendingRequests.Count == 0;
                }
            }
        }

        public IPixEngineRequest PixEngine { get; private set; }

        public WaitHandle EngineTerminatedEvent => _engineTerminatedEvent;
        public ITextLoggingService LoggingService => _loggingService;

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceConnectionStatus Status;

        public bool hasCounterUpdated = false;

        /// <summary>
        /// Target of every Write. While it is null, results are discarded instead of being queued.
        /// </summary>
        public IServerStreamWriter<Proto.Xbox.Collector.Result> Stream;

        /// <summary>
        /// True from a title-start notification until a suspend, terminate or connection reset.
        /// OpenOverlay and CloseOverlay only send requests while it is true.
        /// </summary>
        private bool _titleActive;


        /// <summary>
        /// The cancel request is sent later on the background thread by OnBeforeRequestExecution.
        /// SignalWorkReady wakes that thread even if no other request is queued.
        /// </summary>
        public void AddEngineCancelRequest(EngineRequestBase request)
        {
            lock (_dictionaryLock)
            {
                _pendingCancelRequests.Add(request);
                SignalWorkReady();
            }
        }

        /// <summary>
        /// Registers a request under its cookie so EngineResponse can route replies to it.
        /// Dictionary.Add throws if the cookie is already registered.
        /// </summary>
        public void AddPendingRequest<T>(EngineRequest<T> request) where T : IDocument
        {
            lock (_dictionaryLock)
            {
                _pendingRequests.Add(request.Cookie, request);
            }
        }

        public void AddPendingRequest(uint cookie, IHandleEngineResponse handler)
        {
            lock (_dictionaryLock)
            {
                _pendingRequests.Add(cookie, handler);
            }
        }

        /// <summary>
        /// Drops a cookie whose request never reached the engine. Removing a cookie that is not
        /// present does nothing.
        /// </summary>
        public void RemoveFailedRequest(uint cookie)
        {
            lock (_dictionaryLock)
            {
                _pendingRequests.Remove(cookie);
            }
        }

        /// <summary>
        /// Requests with no cache key bypass the cache. On a hit, the request is filled from the
        /// cached value and the entry is touched, and CacheRequest uses entry timestamps to choose
        /// what to evict.
        /// </summary>
        public bool PopulateRequestFromCache(EngineRequestBase request)
        {
                // Retrieve the cache key and look in the cache. If there's a value there, populate the request
                // object and return true.
            EngineRequestCacheKey key = request.GetCacheKey();
            if (key == null)
            {
                return false;
            }

            lock (_dictionaryLock)
            {
                EngineRequestCacheValue value;
                if (!_engineRequestCache.TryGetValue(key, out value))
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
            // While Up, Down, PageUp or PageDown is held, each cached response is delayed by 30 ms
            // on the calling thread. It is not delayed otherwise.
            if (Keyboard.IsKeyDown(Key.Up) ||
                Keyboard.IsKeyDown(Key.Down) ||
                Keyboard.IsKeyDown(Key.PageUp) ||
                Keyboard.IsKeyDown(Key.PageDown))
            {
                Thread.Sleep(30);  // tune as necessary
            }
        }

        /// <summary>
        /// Stores a request's cache value under its key while keeping the byte total under
        /// _engineRequestCacheMaximumSizeInBytes. Requests without a key or without a value are not
        /// cached.
        /// </summary>
        public void CacheRequest(EngineRequestBase request)
        {
                // Retrieve the cache key and store the cache data in the cache.
            EngineRequestCacheKey key = request.GetCacheKey();
            if (key == null) return;

            lock (_dictionaryLock)
            {
                EngineRequestCacheValue value = request.GetCacheValue();
                if (value == null)
                {
                    return;
                }

                long valueSize = value.GetSize();
                // Eviction runs only when the free space is smaller than the new value. For
                // example, with 500 MB used of 512 MB and a 20 MB value, 12 MB is free, so first
                // the entries marked for eviction go, then the oldest entries, until at least 20
                // MB is free.
                if (_engineRequestCacheMaximumSizeInBytes - _engineRequestCacheSizeInBytes < valueSize)
                {
                    // Evict entries that are older than the maximum cache age.
                    foreach (var pair in _engineRequestCache.Where(pair => pair.Value.ShouldBeEvicted).ToArray())
                    {
                        _engineRequestCacheSizeInBytes -= pair.Value.GetSize();
                        _engineRequestCache.Remove(pair.Key);
                    }

                    // Evict entries from the cache until we're under the maximum size (measured in bytes).
                    var pairsOldestFirst = _engineRequestCache.OrderBy(pair => pair.Value.Timestamp);
                    // The byte total is lowered as each key is chosen, and the loop stops as soon
                    // as the new value fits. Entries are removed only after the loop, because the
                    // OrderBy enumeration reads the dictionary.
                    List<EngineRequestCacheKey> keysToEvict = new List<EngineRequestCacheKey>();
                    foreach (var pair in pairsOldestFirst)
                    {
                        keysToEvict.Add(pair.Key);

                        _engineRequestCacheSizeInBytes -= pair.Value.GetSize();
                        if (_engineRequestCacheMaximumSizeInBytes - _engineRequestCacheSizeInBytes >= valueSize)
                        {
                            break;
                        }
                    }

                    foreach (var evictedRequest in keysToEvict)
                    {
                        _engineRequestCache.Remove(evictedRequest);
                    }
                }

                // Cache the value; an entry it replaces leaves the byte total
                if (_engineRequestCache.TryGetValue(key, out EngineRequestCacheValue replaced))
                {
                    // Subtracting the old entry's size keeps the total equal to the sum of the
                    // stored values when the same key is cached twice.
                    _engineRequestCacheSizeInBytes -= replaced.GetSize();
                }
                _engineRequestCache[key] = value;
                _engineRequestCacheSizeInBytes += valueSize;
            }
        }

        public void Log(string format, params object[] args)
        {
            Xbox.Collector.Program.Log(format, args);
        }

        /// <summary>
        /// Instantantiates a new <see cref="Collector"/> instance, but not yet connected to the target platform. To establish
        /// that connection, call <see cref="EngineInstance.Launch(IEngineRequestProcessor)"/>
        /// </summary>
        private Collector(EngineFactory engineFactory)
        {
            _engineInstance = engineFactory.CreateInstance();
            // Subscribed during construction, so the handler is already attached when
            // InitializeBackgroundThread launches the engine.
            _engineInstance.EngineTerminated += OnEngineTerminated;
            Status = InitialConnectionStatus;
        }

        /// <summary>
        /// Instantantiates a new <see cref="Collector"/> instance.
        /// </summary>
        public Collector(EngineFactory engineFactory, CounterDefinitions performance, Dispatcher uiThreadDispatcher)
            : this(engineFactory)
        {
            // The timer that starts sample fetches is created on this dispatcher, so its Tick
            // handler runs on the UI thread.
            _uiThreadDispatcher = uiThreadDispatcher;
            Performance = performance;
        }


        public CustomQueryInterfaceResult GetInterface(ref Guid iid, out IntPtr ppv)
        {
            return CoreHelpers.CustomGetInterface(ref iid, out ppv);
        }

        /// <summary>
        /// Called by the engine for each reply. The cookie is looked up under the lock, but the
        /// handler runs outside it, so a handler can register new requests without deadlocking.
        /// Unknown cookies are logged and answered with a cookie-not-found HResult.
        /// </summary>
        int IPixEngineResponse.EngineResponse(uint cookie, int hr, ResponseType responseType, uint reserved, int blobSize, byte[] blob)
        {
            bool hasCookie;
            IHandleEngineResponse origRequest;
            lock (_dictionaryLock)
            {
                hasCookie = _pendingRequests.TryGetValue(cookie, out origRequest);
            }

            if (hasCookie)
            {
                // Per-response logging happens only when both the engine-request-output option and
                // the internal-features option are on.
                if (PixOptions.Instance.ThreadSafeRead(PixOptions.EnableEngineRequestOutputProperty)
                    && PixOptions.Instance.EnableInternalFeatures)
                {
                    string description = origRequest.Description;
                    if (!String.IsNullOrEmpty(description))
                    {
                        Log("EngineResponse: {0}({1}), type = {2}, hr = {3}", origRequest.Opcode, description, responseType, hr);
                    }
                    else
                    {
                        Log("EngineResponse: {0}, type = {1}, hr = {2}", origRequest.Opcode, responseType, hr);
                    }
                }

                // Only the final response removes the cookie. Earlier partial responses leave it
                // registered so that later replies still find their handler.
                if (responseType == FinalResponseType)
                {
                    lock (_dictionaryLock)
                    {
                        _pendingRequests.Remove(cookie);
                    }
                }

                return (int)origRequest.EngineResponse((HResult)hr, responseType, reserved, blob);
            }

            Log("EngineResponse cookie not found: Cookie = {0}, type = {1}, hr = {2}", cookie, responseType, hr);
            return (int)HResult.E_PIX_ENGINE_RESPONSE_COOKIE_NOT_FOUND;
        }
        /// <summary>
        /// This object answers the two service interfaces it implements itself. Every other service
        /// id is passed to the engine instance.
        /// </summary>
        int IPixEngineResponse.QueryService(ref Guid id, out IntPtr ppv)
        {
            if (id == typeof(IPixEngineNotification).GUID)
            {
                ppv = Marshal.GetComInterfaceForObject(this, typeof(IPixEngineNotification));
                return (int)HResult.S_OK;
            }

            if (id == typeof(IPixEngineWindowService).GUID)
            {
                ppv = Marshal.GetComInterfaceForObject(this, typeof(IPixEngineWindowService));
                return (int)HResult.S_OK;
            }

            return _engineInstance.QueryService(id, out ppv);
        }

        int IEngineRequestProcessor.SyncContextAwareWait(WaitHandle[] waitHandles, int waitTimeout)
        {
            return SyncContextAwareWait(waitHandles, waitTimeout);
        }

        /// <summary>
        /// A pending start request reports active and a pending stop request reports inactive. With
        /// no request pending, the answer comes from Performance.IsCounterCollectionEnabled.
        /// </summary>
        private bool IsCounterCollectionActive()
        {
            if (_currentRequestObject != null)
            {
                return _currentRequestObject.RequestOpcode == StartCounterCollectionOpcode;
            }

            return Performance.IsCounterCollectionEnabled;
        }

        private void OnDispatcherTimeTick(object sender, EventArgs e)
        {
            // A fetch is queued only when none is outstanding, counter descriptions have arrived
            // and collection is active.
            if (counterDataFetchedRequestObject == null
                && AreCounterDescriptionsAvailable
                && IsCounterCollectionActive())
            {
                counterDataFetchedRequestObject = new AddCountersRequest(this);
                Enqueue(counterDataFetchedRequestObject);
            }
        }

        /// <summary>
        /// Handles device events from the engine. Every code except logged messages is logged by
        /// name, and the method always returns 0.
        /// </summary>
        int IPixEngineNotification.SendNotification(PixNotificationCode notificationCode, int blobSize, byte[] blob)
        {
            int result = 0;

            if (notificationCode != MessageLoggedNotification)
            {
                Log(notificationCode.ToString());
            }

            switch (notificationCode)
            {
                // The counter set changed, so the definitions are fetched again. The callback
                // writes the rebuilt description list to the stream.
                case CountersChangedNotification:
                    hasCounterUpdated = false;
                    Enqueue(new GetCounterDefinitionsRequest(null, OnCounterDescriptionsReceived, Performance, this));
                    break;

                case TitleStartedNotification:
                    _titleActive = true;
                    StartCounter();
                    break;

                // The timer is created only once. Later start notifications just set the enabled
                // flag again.
                case CollectionStartedNotification:
                    if (this._dispatcherTimer == null)
                    {
                        this._dispatcherTimer = new DispatcherTimer(DispatcherPriority.Background, _uiThreadDispatcher);
                        this._dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
                        this._dispatcherTimer.Tick += OnDispatcherTimeTick;
                        this._dispatcherTimer.Start();
                    }

                    Performance.IsCounterCollectionEnabled = true;
                    break;

                case ConnectionResetNotification:
                    this.StopCounter();
                    // The reconnect continuation runs once the disconnect task finishes, whatever
                    // its result. ReconnectDevice blocks on a thread-pool thread until the connect
                    // completes.
                    Disconnect().Task.ContinueWith(task => { PixEngine_ContinueWith(task); });
                    _titleActive = false;
                    break;

                case CollectionStoppedNotification:
                    Performance.IsCounterCollectionEnabled = false;

                    // The timer can already be null if StopCounter has run, so the stop
                    // notification checks for it first.
                    if (this._dispatcherTimer != null)
                    {
                        this._dispatcherTimer.Stop();
                        this._dispatcherTimer.Tick -= OnDispatcherTimeTick;
                        this._dispatcherTimer = null;
                    }
                    break;

                case TitleSuspendedNotification:
                    _titleActive = false;
                    break;

                case TitleTerminatedNotification:
                    _titleActive = false;
                    break;

                case MessageLoggedNotification:
                    PixLogCategory logcategory;
                    OnLogMessage(blob, out string text, out logcategory);
                    Log(logcategory.ToString() + ": " + text);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The blob holds an int part count, then for each part a key, an int length and the
        /// payload. Category and text are read by type, and any other part is skipped by its
        /// length. If a part is missing, text stays null or the category keeps its default value.
        /// </summary>
        static void OnLogMessage(byte[] blob, out string text, out PixLogCategory category)
        {
            BlobParser parser = new BlobParser(blob);
            var messagePartCount = parser.ParseStruct<int>();
            text = null;
            category = default(PixLogCategory);

            for (int messagePart = 0; messagePart < messagePartCount; messagePart++)
            {
                var messagePartKey = parser.ParseStruct<PixLogMessagePart>();
                var  messagePartLength = parser.ParseStruct<int>();
                switch (messagePartKey)
                {
                    case CategoryMessagePart:
                        category = parser.ParseStruct<PixLogCategory>();
                        break;
                    case TextMessagePart:
                        text = parser.ParseUnicodeString();
                        break;
                    default:
                        parser.Advance(messagePartLength);
                        break;
                }
            }
        }

        public Proto.Xbox.Collector.Result GetScreenshot()
        {
            // Only one screenshot may be outstanding; the field is taken in one step, and a second
            // caller gets an error code immediately instead of queuing another request.
            OpcodeRequest request = new OpcodeRequest(null, ScreenshotOpcode, null);
            // CompareExchange stores the new request only if the field is null and returns the
            // previous value. A non-null result means another screenshot is already in progress.
            if (Interlocked.CompareExchange(ref _screenshotRequest, request, null) != null)
            {
                return new Proto.Xbox.Collector.Result
                {
                    Error = new Proto.Xbox.Collector.Error
                    {
                        Code = ScreenshotInProgressErrorCode,
                        Message = "Screenshot is still processing"
                    }
                };
            }

            // The field is cleared when the task completes, whether it succeeds or fails, so a
            // failed screenshot does not block later ones; this call waits for that before it
            // returns.
            var cleared = request.Task.ContinueWith(task => { _screenshotRequest = null; });
            Enqueue(request);
            // Blocks the caller until the engine finishes and the field has been cleared, so
            // ResponseResult and ResponseBlob can be read safely afterwards.
            cleared.Wait();

            if (!request.ResponseResult.Succeeded)
            {
                return new Proto.Xbox.Collector.Result
                {
                    Error = new Proto.Xbox.Collector.Error
                    {
                        Code = request.ResponseResult.ErrorCode,
                        Message = request.ResponseResult.ErrorCodeName
                    }
                };
            }

            // On success, the screenshot bytes are copied into PerfData with error code 0 and
            // message "OK".
            return new Proto.Xbox.Collector.Result
            {
                Error = new Proto.Xbox.Collector.Error { Code = 0, Message = "OK" },
                Data = new Proto.Xbox.Collector.ResultData
                {
                    PerfData = ByteString.CopyFrom(request.ResponseBlob)
                }
            };
        }

        /// <summary>
        /// Handled only when the engine instance implements the same interface. The id is copied to
        /// a local so the callee cannot change the caller's Guid through the ref.
        /// </summary>
        int IPixEngineResponse2.QueryServiceForUse(int use, ref Guid id, out IntPtr ppv)
        {
            ppv = IntPtr.Zero;
            if (!(_engineInstance is IPixEngineResponse2 engineResponse))
            {
                return (int)HResult.E_NOINTERFACE;
            }

            Guid serviceId = id;
            return engineResponse.QueryServiceForUse(use, ref serviceId, out ppv);
        }

        int IPixEngineWindowService.SetForegroundWindow(IntPtr hwnd)
        {
            return (int)(NativeMethods.SetForegroundWindow(hwnd) ? HResult.S_OK : HResult.E_FAIL);
        }

        /// <summary>
        /// Any nonzero value switches WPF rendering for the whole process to software only. Zero
        /// restores the default mode.
        /// </summary>
        int IPixEngineWindowService.SuspendUiGpuWork(int suspend)
        {
            RenderOptions.ProcessRenderMode = suspend != 0 ? RenderMode.SoftwareOnly : RenderMode.Default;
            return (int)HResult.S_OK;
        }

        /// <summary>
        /// The flag makes this run only once per engine. Termination without a requested shutdown
        /// starts a shutdown with a 250 ms timeout and marks it unexpected. Cached responses from
        /// the dead engine are always dropped.
        /// </summary>
        private void OnEngineTerminated(object sender, EventArgs e)
        {
            if (HasEngineTerminated)
            {
                return;
            }

            HasEngineTerminated = true;
            OnPropertyChanged(nameof(HasEngineTerminated));

            _engineTerminatedEvent.Set();
            if (!ShutdownRequested)
            {
                _shutdownTimeout = 250; // We don't intend to communicate with the engine anymore.
                InitiateShutdown();
                UnexpectedShutdown = true;
            }

            ClearCacheAfterDisconnect();
        }

        protected override HResult InitializeBackgroundThread()
        {
            // The engine is launched with this object as its request processor. PixEngine is read
            // after Launch whether or not the launch succeeded.
            var hr = _engineInstance.Launch(this);
            PixEngine = _engineInstance.Engine;
            return hr;
        }

        private void ClearCacheAfterDisconnect()
        {
            lock (_dictionaryLock)
            {
                _engineRequestCacheSizeInBytes = 0;
                _engineRequestCache.Clear();
            }
        }

        protected override void InitiateForcedShutdown()
        {
            if (_engineInstance != null)
            {
                UnexpectedShutdown = true;
                _engineInstance.ForceTermination();
            }
        }

        protected override void OnBeforeRequestExecution()
        {
            EngineRequestBase[] cancelRequests = null;
            // The list is copied and cleared under the lock, and the cancels are sent outside it,
            // so other threads can add cancels while these are sent.
            lock (_dictionaryLock)
            {
                if (_pendingCancelRequests.Count > 0)
                {
                    cancelRequests = _pendingCancelRequests.ToArray();
                    _pendingCancelRequests.Clear();
                }
            }
            if (cancelRequests != null)
            {
                foreach (var request in cancelRequests)
                {
                    request.SendCancelRequestToEngine();
                }
            }
        }

        protected override void CleanupBackgroundThread()
        {
            if (_engineInstance != null)
            {
                _engineInstance.NormalShutdown(_shutdownTimeout);
            }
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Runs when a sample fetch completes. If collection was disabled in the meantime, the
        /// sample is dropped. Otherwise the fetch slot is freed so the next timer tick can queue
        /// another fetch.
        /// </summary>
        public void OnCounterDataFetched(AddCountersRequest request)
        {
            byte[] responseBlob = request.ResponseBlob;
            if (!request.IsCounterCollectionEnabled)
            {
                counterDataFetchedRequestObject = null;
                return;
            }

            Log("OnCounterDataFetched size {0} {1}", responseBlob.Length, history.Count);

            // Trace: the first sample has an empty history and no flush, so it is stored and
            // nothing is written. At the second sample, the stored one is written, then the
            // second. From then on, historyFlushed makes every sample go straight to the stream.
            if (history.Count == 1)
            {
                foreach (var blob in history)
                {
                  Write(new Proto.Xbox.Collector.Result { Data = new Proto.Xbox.Collector.ResultData { PerfData = ByteString.CopyFrom(blob) } });
                }
                history.Clear();
                historyFlushed = true;
            }

            if (history.Count < 1 && !historyFlushed)
            {
                history.Add(responseBlob);
                counterDataFetchedRequestObject = null;
                return;
            }
                
            Write(new Proto.Xbox.Collector.Result { Data = new Proto.Xbox.Collector.ResultData { PerfData = ByteString.CopyFrom(responseBlob) } });
            counterDataFetchedRequestObject = null;
        }

        /// <summary>
        /// The stream takes one write at a time, so each result waits for the writes queued before
        /// it; counter data and descriptions arrive on different threads. Write failures are not
        /// seen here.
        /// </summary>
        private void Write(Proto.Xbox.Collector.Result result)
        {
            var stream = Stream;
            if (stream == null)
            {
                return;
            }
            lock (_dictionaryLock)
            {
                // The tail is replaced under the lock so that two threads cannot both continue
                // from the same task. Unwrap makes the next write wait for the WriteAsync itself,
                // not just for the lambda that starts it.
                pendingWrite = pendingWrite.ContinueWith(task => stream.WriteAsync(result)).Unwrap();
            }
        }

        public HResult Connect(string target, bool LockExclusive)
        {
            // Connect Request
            ConnectRequest connectRequest = new ConnectRequest(this, LockExclusive?ExclusiveLockConnectRequest:ReadOnlyConnectRequest, target, null);
            // Blocks until the engine answers. LockExclusive chooses the forced-reconnect request
            // type, otherwise the add-and-connect type is used. connectedTarget is stored before
            // the result is checked.
            Enqueue(connectRequest);
            connectRequest.Task.Wait();
            connectedTarget = target;
            // Check the result of the request
            if (connectRequest.ResponseResult.Failed)
            {
                return connectRequest.ResponseResult;
            }
            else
            {
                return HResult.S_OK;
            }

        }

        /// <summary>
        /// Blocks until the definitions have been fetched into Performance. Unlike the notification
        /// path, no callback is passed, so nothing is written to the stream here.
        /// </summary>
        public HResult GetCounterDefinitions()
        {
            Log("Get Counter Desc");
            GetCounterDefinitionsRequest sendCounterDescRequest = new GetCounterDefinitionsRequest(null, null, Performance, this);
            Enqueue(sendCounterDescRequest);
            sendCounterDescRequest.Task.Wait();
            Log("Counter Desc with result {0}", sendCounterDescRequest.ResponseResult.DetailedMessage);
            if (sendCounterDescRequest.ResponseResult.Failed)
            {
                return sendCounterDescRequest.ResponseResult;
            }

            return HResult.S_OK;
        }

        /// <summary>
        /// Builds the stream's description list from Performance. It returns null when no counters
        /// are known. Each counter's group, and its parent group if there is one, must be in
        /// Performance.Groups, or the dictionary indexer throws.
        /// </summary>
        public Proto.Xbox.Collector.DynamicPerfDataDescList GetPerfDataDesc()
        {
            if (Performance.CountersByName.Count == 0)
            {
                return null;
            }
         
            Dictionary<uint, GroupData> counterGroupDict = new();

            foreach (var perfCounterGroup in Performance.Groups)
            {
                counterGroupDict[perfCounterGroup.Id] = new GroupData
                {
                    Value = perfCounterGroup.Name, Key = (int)perfCounterGroup.Id
                };
            }
            
            List<DynamicPerfDataKeyInfo> keyList = new();

            foreach (var perfCounter in Performance.Counters)
            {
                // Counters marked internal, and counters with Ids 83 and 87, are left out of the
                // list.
                if (perfCounter.IsInternalOnly || perfCounter.Id == 87 || perfCounter.Id == 83)
                {
                    continue;
                }
                
                // A counter in a nested group is named by its Designation and listed under its
                // parent group. Otherwise it is named by its Name and listed under its own group.
                bool hasParent = perfCounter.Group.Parent != null;
                GroupData counterKeyDataName = new()
                {
                    Key = (int)perfCounter.Id,
                    Value = hasParent ? perfCounter.Designation : perfCounter.Name
                };


                // A copy of the group entry, so that renaming the table below does not change the
                // shared GroupData in counterGroupDict.
                GroupData tableName = new GroupData
                    { Key = counterGroupDict[perfCounter.Group.Id].Key, Value = counterGroupDict[perfCounter.Group.Id].Value };
             

                if (perfCounter.Group.Id == 42003)
                {
                    tableName.Value = "CPU";
                }

                // Fixed table names for specific counter Ids replace the group name. Some Ids also
                // replace the counter name.
                switch (perfCounter.Id)
                {
                    case 86:
                    case 87:
                    case 88:
                        tableName.Value = "GPU Busy";
                        break;
                    case 89:
                    case 90:
                    case 91:
                    case 92:
                        tableName.Value = "GPU Memory";
                        break;
                    case 93:
                        tableName.Value = "GPU Frame";
                        break;
                    case 94:
                        counterKeyDataName.Value = "GPU Frame Flipped to Next Frame Flipped";
                        tableName.Value = "GPU Frame";
                        break;
                    case 116:
                    case 117:
                    case 118:
                    case 119:
                        tableName.Value = "GPU Frame";
                        break;
                    case 598:
                    case 599:
                    case 600:
                    case 601:
                    case 602:
                    case 603:
                        // For example, a name that begins "Number of " loses that prefix.
                        counterKeyDataName.Value = counterKeyDataName.Value.Replace("Number of ", "");
                        break;
                    case 71:
                    case 72:
                        tableName.Value = "D3D Stalled";
                        break;
                    case 146:
                    case 147:
                    case 148:
                    case 149:
                    case 150:
                    case 151:
                    case 152:
                        tableName.Value = "Title Free List";
                        break;
                    case 120:
                    case 121:
                    case 122:
                    case 123:
                    case 124:
                    case 125:
                        tableName.Value = "GPU Plane";
                        break;
                    case 128:
                    case 129:
                        tableName.Value = "Signal Wait";
                        break;
                    case 130:
                    case 131:
                        tableName.Value = "Query";
                        break;
                    case 132:
                    case 133:
                    case 134:
                        tableName.Value = "Signal To Flip";
 
                        break;
                    case 81:
                        counterKeyDataName.Value = "CPU Timestamp Frame Flipped - lower 32-bits";
                        tableName.Value = "CPU Flipped";
                        break;
                    case 82:
                        counterKeyDataName.Value = "CPU Timestamp Frame Flipped - upper 32-bits";
                        tableName.Value = "CPU Flipped";
                        break;
                    case 80:
                        tableName.Value = "CPU Flipped";
                        break;
                }

                // GroupName points to the shared GroupData from counterGroupDict, while TableName
                // is this counter's own copy.
                keyList.Add(new DynamicPerfDataKeyInfo
                {
                    DataName = counterKeyDataName,
                    Description = perfCounter.Description,
                    Unit = perfCounter.Units,
                    DisplayFormat = perfCounter.DisplayFormat,
                    TableName = tableName,
                    GroupName = hasParent ? counterGroupDict[perfCounter.Group.Parent.Id] : counterGroupDict[perfCounter.Group.Id],
                });
            }

            return new DynamicPerfDataDescList
            {
                List = { keyList }
            };
        }

        /// <summary>
        /// Does nothing while collection is active or a start request is pending. Otherwise it
        /// sends a start request.
        /// </summary>
        public void StartCounter()
        {
            if (IsCounterCollectionActive())
            {
                return;
            }

            RequestUpdatesRequest request = null;
            request = new RequestUpdatesRequest((requestResult) =>
            {
                Log("SysMonStartCounterCollectionRequest with result: {0}", requestResult);

                // The callback clears the field only if it still holds this request, so a stop
                // request queued in the meantime is not forgotten.
                if (_currentRequestObject == request)
                {
                    this._currentRequestObject = null;
                }
            });
            // Stored before Enqueue so that IsCounterCollectionActive already reports active while
            // the start request is pending.
            _currentRequestObject = request;
            Enqueue(request);
        }

        public void StopCounter()
        {
            // Without a running timer this returns at once, so no stop request is sent.
            if (_dispatcherTimer is null)
            {
                return;
            }

            _dispatcherTimer.Stop();
            _dispatcherTimer.Tick -= OnDispatcherTimeTick;
            _dispatcherTimer = null;

            if (!IsCounterCollectionActive())
            {
                return;
            }

            // The flag is cleared first, so an in-flight sample fetch that completes afterwards is
            // dropped by OnCounterDataFetched.
            Performance.IsCounterCollectionEnabled = false;

            OpcodeRequest request = null;
            request = new OpcodeRequest(
                null,
                StopCounterCollectionOpcode,
                (endResult) =>
                {
                    Log("stop counter collection {0}", endResult);
                    if (_currentRequestObject == request)
                    {
                        this._currentRequestObject = null;
                    }
                });
            // Holding the stop request makes IsCounterCollectionActive report inactive until the
            // stop request completes.
            _currentRequestObject = request;
            Enqueue(request);
        }

        public void OpenOverlay()
        {
            if (_titleActive)
            {
                OpcodeRequest request = new OpcodeRequest(null, OpenOverlayOpcode, null);
                Enqueue(request);
            }
        }

        public void CloseOverlay()
        {
            if (_titleActive)
            {
                OpcodeRequest request = new OpcodeRequest(null, CloseOverlayOpcode, null);
                Enqueue(request);
            }
        }

        /// <summary>
        /// Returns the queued request so the caller can continue on its task.
        /// </summary>
        private OpcodeRequest Disconnect()
        {
            OpcodeRequest request = new OpcodeRequest(null, DisconnectOpcode, OnDisconnectCompleted);
            return Enqueue(request);
        }

        /// <summary>
        /// Blocks until the reconnect completes. On success, the counter definitions are fetched
        /// again. On failure, OnReconnectCompleted may schedule another attempt.
        /// </summary>
        private void ReconnectDevice()
        {
            ConnectRequest connectRequest = new ConnectRequest(this, ReconnectRequestType, connectedTarget, OnReconnectCompleted);
            Enqueue(connectRequest);
            connectRequest.Task.Wait();
            Log("Connection request {0} hresult {1}", connectedTarget, connectRequest.ResponseResult);
            if (connectRequest.ResponseResult.Succeeded)
            {
                GetCounterDefinitions();
            }
        }

        event EventHandler<bool> IEngineRequestProcessor.ShutdownCompleted
        {
            add { base.ShutdownCompleted += value; }
            remove { base.ShutdownCompleted -= value; }
        }

        IRequestDispatcher IEngineRequestProcessor.Dispatcher => base.Dispatcher;

        string IEngineRequestProcessor.EngineDescription => base.EngineDescription;

        private void OnCounterDescriptionsReceived(HResult result)
        {
            Write(new Proto.Xbox.Collector.Result { Data = new Proto.Xbox.Collector.ResultData { DynamicPerfDataDesc = GetPerfDataDesc() } });
        }

        private void PixEngine_ContinueWith(System.Threading.Tasks.Task<BackgroundRequest> task)
        {
            ReconnectDevice();
        }

        private void OnDisconnectCompleted(HResult result)
        {
            Log("disconnected request hresult {0}", result);
        }

        private void OnReconnectCompleted(HResult result)
        {
            // Failures other than a user cancel or an existing client connection schedule another
            // attempt, so attempts repeat about every 500 ms until one of these results occurs.
            if (!result.Succeeded
                && result != HResult.E_PIX_USER_CANCELED
                && result != HResult.E_EXISTING_CLIENT_CONNECTION)
            {
                Log("ReconnectDevice");
                ThreadPool.QueueUserWorkItem(RetryReconnectAfterDelay);
            }
        }

        private void RetryReconnectAfterDelay(object state)
        {
            // Waits on a thread-pool thread, then posts the next attempt to the base dispatcher
            // instead of running it here.
            Thread.Sleep(500);
            base.Dispatcher.BeginInvoke(new Action(ReconnectDevice));
        }
    }
}
