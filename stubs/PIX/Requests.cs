// Stand-in for the request machinery of Microsoft's PIX library (Microsoft.PIX), which is not to
// be had here: a processor serves its queue of requests on a background thread, sends each to the
// engine under a cookie, and hands the engine's response back through the processor's dispatcher.
using System.Collections.Concurrent;
using Microsoft.PIX.Engine.TypeDefs;

namespace Microsoft.PIX
{
    public enum RequestDispatcherPriority
    {
        Highest = 4
    }

    public interface IRequestDispatcher
    {
        object BeginInvoke(Delegate method);

        object BeginInvoke(Delegate method, RequestDispatcherPriority priority);
    }

    public interface IRequestDispatcherTimer
    {
    }

    public interface IHandleEngineResponse
    {
        PixOpcode Opcode { get; }

        string Description { get; }

        HResult EngineResponse(HResult result, ResponseType responseType, uint reserved, byte[] blob);
    }

    public interface IEngineRequestProcessor
    {
        IRequestDispatcher Dispatcher { get; }

        RequestDispatcherPriority DispatchPriority { get; }

        string EngineDescription { get; }

        event EventHandler<bool> ShutdownCompleted;

        IPixEngineRequest PixEngine { get; }

        void AddPendingRequest(uint cookie, IHandleEngineResponse responseHandler);

        void RemoveFailedRequest(uint cookie);

        bool PopulateRequestFromCache(EngineRequestBase request);

        void BeforeCachedRequestResponse();

        void CacheRequest(EngineRequestBase request);

        int SyncContextAwareWait(WaitHandle[] handles, int timeout);
    }

    public abstract class BackgroundRequest
    {
        private readonly TaskCompletionSource<BackgroundRequest> _completion =
            new TaskCompletionSource<BackgroundRequest>(TaskCreationOptions.RunContinuationsAsynchronously);

        /// <summary>Completes once the request has been answered and its response dispatched.</summary>
        public Task<BackgroundRequest> Task => _completion.Task;

        internal abstract void Execute(BackgroundRequestProcessor processor);

        internal void Complete()
        {
            _completion.TrySetResult(this);
        }
    }

    public abstract class BackgroundRequestProcessor
    {
        private readonly ConcurrentQueue<BackgroundRequest> _queue = new ConcurrentQueue<BackgroundRequest>();
        private readonly AutoResetEvent _workReady = new AutoResetEvent(false);
        private readonly ManualResetEvent _shutdown = new ManualResetEvent(false);
        private Thread _thread;
        private bool _executing;

        public IRequestDispatcher Dispatcher { get; private set; }

        public abstract RequestDispatcherPriority DispatchPriority { get; }

        protected abstract int StartupTimeout { get; }

        protected abstract int ShutdownTimeout { get; }

        public virtual bool IsIdle => _queue.IsEmpty && !_executing;

        public string EngineDescription => GetType().Name;

        protected bool ShutdownRequested { get; private set; }

        protected bool UnexpectedShutdown { get; set; }

        /// <summary>Raised when the background thread has ended; the argument tells whether unexpectedly.</summary>
        public event EventHandler<bool> ShutdownCompleted;

        /// <summary>
        /// Starts the background thread, which initialises and then serves the queue; gives the
        /// initialisation's result, or E_FAIL when it takes longer than StartupTimeout.
        /// </summary>
        public HResult Initialize(IRequestDispatcher dispatcher)
        {
            Dispatcher = dispatcher;
            HResult result = HResult.E_FAIL;
            var started = new ManualResetEventSlim();
            _thread = new Thread(() =>
            {
                result = InitializeBackgroundThread();
                started.Set();
                if (result.Succeeded)
                {
                    ProcessRequests();
                }
                CleanupBackgroundThread();
                ShutdownCompleted?.Invoke(this, UnexpectedShutdown);
            }) { IsBackground = true, Name = EngineDescription };
            _thread.Start();
            return started.Wait(StartupTimeout) ? result : HResult.E_FAIL;
        }

        public T Enqueue<T>(T request) where T : BackgroundRequest
        {
            _queue.Enqueue(request);
            SignalWorkReady();
            return request;
        }

        protected void SignalWorkReady()
        {
            _workReady.Set();
        }

        protected int SyncContextAwareWait(WaitHandle[] handles, int timeout)
        {
            return WaitHandle.WaitAny(handles, timeout);
        }

        /// <summary>Ends the background thread, forcing it when it is not done within ShutdownTimeout.</summary>
        protected void InitiateShutdown()
        {
            ShutdownRequested = true;
            _shutdown.Set();
            System.Threading.Tasks.Task.Run(() =>
            {
                if (!_thread.Join(ShutdownTimeout))
                {
                    InitiateForcedShutdown();
                }
            });
        }

        private void ProcessRequests()
        {
            WaitHandle[] handles = { _shutdown, _workReady };
            while (SyncContextAwareWait(handles, Timeout.Infinite) != 0)
            {
                OnBeforeRequestExecution();
                while (!ShutdownRequested && _queue.TryDequeue(out BackgroundRequest request))
                {
                    _executing = true;
                    request.Execute(this);
                    _executing = false;
                }
            }
        }

        protected abstract HResult InitializeBackgroundThread();

        protected abstract void InitiateForcedShutdown();

        protected virtual void OnBeforeRequestExecution()
        {
        }

        protected abstract void CleanupBackgroundThread();
    }

    /// <summary>A request that can stand for another with the same opcode and request blob.</summary>
    public sealed record EngineRequestCacheKey(PixOpcode Opcode, string RequestBlob);

    public sealed class EngineRequestCacheValue
    {
        private static readonly TimeSpan MaximumAge = TimeSpan.FromMinutes(5);

        internal EngineRequestCacheValue(HResult result, byte[] blob)
        {
            Result = result;
            Blob = blob;
            Touch();
        }

        internal HResult Result { get; }

        internal byte[] Blob { get; }

        public DateTime Timestamp { get; private set; }

        public bool ShouldBeEvicted => DateTime.UtcNow - Timestamp > MaximumAge;

        public void Touch()
        {
            Timestamp = DateTime.UtcNow;
        }

        public long GetSize()
        {
            return Blob.LongLength;
        }
    }

    public abstract class EngineRequestBase : BackgroundRequest, IHandleEngineResponse
    {
        private static int s_lastCookie;
        private readonly bool _cacheable;
        private IEngineRequestProcessor _processor;

        protected EngineRequestBase(bool cacheable)
        {
            _cacheable = cacheable;
        }

        public uint Cookie { get; } = (uint)Interlocked.Increment(ref s_lastCookie);

        public PixOpcode RequestOpcode { get; protected set; }

        public byte[] RequestBlob { get; protected set; } = Array.Empty<byte>();

        public HResult ResponseResult { get; private set; }

        public byte[] ResponseBlob { get; private set; } = Array.Empty<byte>();

        public virtual string Description => null;

        PixOpcode IHandleEngineResponse.Opcode => RequestOpcode;

        public EngineRequestCacheKey GetCacheKey()
        {
            return _cacheable ? new EngineRequestCacheKey(RequestOpcode, Convert.ToBase64String(RequestBlob)) : null;
        }

        public EngineRequestCacheValue GetCacheValue()
        {
            return ResponseResult.Succeeded ? new EngineRequestCacheValue(ResponseResult, ResponseBlob) : null;
        }

        public void PopulateFromCache(EngineRequestCacheValue value)
        {
            ResponseResult = value.Result;
            ResponseBlob = value.Blob;
        }

        public void SendCancelRequestToEngine()
        {
            _processor.PixEngine.CancelRequest(Cookie);
        }

        internal override void Execute(BackgroundRequestProcessor processor)
        {
            _processor = (IEngineRequestProcessor)processor;
            if (_processor.PopulateRequestFromCache(this))
            {
                _processor.BeforeCachedRequestResponse();
                OnResponse();
                Dispatch();
                return;
            }

            _processor.AddPendingRequest(Cookie, this);
            var sent = (HResult)_processor.PixEngine.SendRequest(Cookie, RequestOpcode, RequestBlob.Length, RequestBlob);
            if (sent.Failed)
            {
                _processor.RemoveFailedRequest(Cookie);
                ResponseResult = sent;
                Dispatch();
            }
        }

        /// <summary>
        /// Takes each response the engine gives for this request; an informational one may be
        /// followed by more, and only the final one is cached and dispatched.
        /// </summary>
        HResult IHandleEngineResponse.EngineResponse(HResult result, ResponseType responseType, uint reserved, byte[] blob)
        {
            ResponseResult = result;
            ResponseBlob = blob ?? Array.Empty<byte>();
            OnResponse();
            if (responseType == ResponseType.Final)
            {
                _processor.CacheRequest(this);
                Dispatch();
            }
            return HResult.S_OK;
        }

        /// <summary>Runs on the thread that delivers the response.</summary>
        protected virtual void OnResponse()
        {
        }

        /// <summary>Runs on the processor's dispatcher, before the request's task completes.</summary>
        protected virtual void OnResponseDispatched(HResult result)
        {
        }

        private void Dispatch()
        {
            _processor.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    OnResponseDispatched(ResponseResult);
                }
                finally
                {
                    Complete();
                }
            }), _processor.DispatchPriority);
        }
    }

    /// <summary>
    /// The connection argument is not kept in this stub, so nothing here ties a request to the
    /// document it was made for.
    /// </summary>
    public abstract class EngineRequest<T> : EngineRequestBase where T : IDocument
    {
        /// <summary>The connection is the document the request acts on; the engine keeps only one.</summary>
        protected EngineRequest(T connection, bool cacheable = false)
            : base(cacheable)
        {
        }
    }
}
