using ProsperoTMLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace FENNEVAN
{
    // Receives the Console output events
    internal class ProcessOutputHandler : IEventConsole, IEventTarget, IDisposable
    {
        private readonly ITarget _target;
        private readonly IConsole _console;
        private readonly XmlLogger _logger;
        private readonly ObservableProcessState _processState;
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private readonly ManualResetEvent _flush = new ManualResetEvent(false);
        /// <summary>
        /// For each channel, holds only the tail of recent output, no longer than the longest exit
        /// text, so that a match split across events is still found.
        /// </summary>
        private readonly Dictionary<eConsoleOutputChannel, string> _cache = new Dictionary<eConsoleOutputChannel, string>();
        private Exception _exception = null;
        private readonly Options _options = null;
        private System.Threading.Timer _flushTimer = null;
        private System.Threading.Timer _evictTimer = null;
        private readonly object _timerLock = new object();

        private readonly List<IConsoleEvent> _eventBuffer = new List<IConsoleEvent>();
        /// <summary>
        /// True until the process state is initialized. While true, console events are buffered,
        /// because Display needs the known process ids.
        /// </summary>
        private bool _pushToEventBuffer = true;
        // IDisposable fields
        private bool _disposedValue = false;

        public ProcessOutputHandler(ITarget target, IConsole console, XmlLogger logger, ObservableProcessState processState, Options options)
        {
            _target = target;
            _console = console;
            _logger = logger;
            _processState = processState;
            _options = options;
            _target.AdviseTargetEvents(this);
            try
            {
                _console.AdviseConsoleEvents(this);
            }
            catch
            {
                _target.UnadviseTargetEvents(this);
                throw;
            }
            _processState.OnProcessStateInitialized += HandleProcessStateInitialize;
        }
        private void HandleProcessStateInitialize(object b, ProcessStateInitializedArgs args)
        {
            // Replaying the buffer and clearing the flag under one lock stops a new event from
            // being processed ahead of the buffered ones, or being lost.
            lock (_eventBuffer)
            {
                foreach (var evt in _eventBuffer)
                {
                    ProcessConsoleEvent(evt);
                }
                _pushToEventBuffer = false;
            }
        }
        private bool Display(IConsoleOutputEvent outputEvent)
        {
            switch (_options.ConsoleOutputMode)
            {
                case ConsoleOutputMode.Process:
                    // When this mode is used, output from 0xffffffff is shown as well as output
                    // from tracked processes.
                    return _processState.CurrentProcessState.ProcessIds.Contains(outputEvent.ProcessId) || outputEvent.ProcessId == 0xffffffff; // Output seen very early before processes are known
                case ConsoleOutputMode.All:
                    return true;
                case ConsoleOutputMode.MainProcess:
                    return _processState.CurrentProcessState.MainProcessId == outputEvent.ProcessId;
                default:
                    return false;
            }
        }
        private void ProcessConsoleEvent(IConsoleEvent pargEvent)
        {

            switch (pargEvent.Type)
            {
                case eConsoleEvent.CONSOLE_EVENT_CONSOLE_OUTPUT:
                    {
                        var e = (IConsoleOutputEvent)pargEvent;
                        _logger?.LogConsoleOutput(e);
                        if (Display(e))
                        {
                            if (e.Channel == eConsoleOutputChannel.CONSOLE_OUTPUT_CHANNEL_STDERR)
                            {
                                Console.Error.Write(e.Text);
                            }
                            else
                            {
                                Console.Out.Write(e.Text);
                            }
                            UpdateCacheAndCheckForExitText(e);
                            lock (_timerLock)
                            {
                                // Each displayed output pushes a pending flush timeout another
                                // 4000 ms into the future, so the flush waits while output is
                                // still arriving. This does nothing until WaitFlush has created
                                // the timer.
                                _flushTimer?.Change(4000, Timeout.Infinite);
                            }
                        }
                    }
                    return;
                case eConsoleEvent.CONSOLE_EVENT_CONSOLE_STREAM_DISCONNECT:
                    // Once Done is set, a console disconnect is expected, so no message or
                    // eviction timer is started.
                    if (!_done.WaitOne(0))
                    {
                        Console.Error.WriteLine("[PROSPERO-RUN]: Console output connection lost!");
                        lock (_timerLock)
                        {
                            // Signals Done 4000 ms later instead of right away, which gives the
                            // target or debug events a chance to report the real reason first.
                            _evictTimer = new System.Threading.Timer((state) =>
                            {
                                _done.Set();
                            }, null, 4000, Timeout.Infinite);
                        }
                    }
                    return;
                // Wait until we have received this for all known processes to know that that
                // process has ended, if we exit early we could skip the final output, which we don't want.
                case eConsoleEvent.CONSOLE_EVENT_PROCESS_OUTPUT_END:
                    {
                        var evt = (IProcessOutputEndEvent)pargEvent;
                        // Output end from a process replaced by a load-exec is ignored, so the
                        // flush does not fire early.
                        if (_processState.CurrentProcessState.ProcessIds.Contains(evt.ProcessId)
                            && !_processState.CurrentProcessState.LoadExecInProgress)
                        {
                            _flush.Set();
                        }
                    }
                    return;
                default:
                    break;
            }
        }
        void IEventTarget.OnTargetEvent(ITargetEvent pargTargetEvent)
        {
            switch (pargTargetEvent.Type)
            {
                case eTargetEvent.TARGET_EVENT_LRU_EVICT_DISCONNECT:
                    {
                        var evt = (ILruEvictDisconnectEvent)pargTargetEvent;
                        var evt2 = (ILruEvictDisconnectEvent2)evt;
                        if (!_done.WaitOne(0))
                        {
                            var reason = evt2.Flags.Reason();
                            Console.Error.WriteLine("[PROSPERO-RUN]: Console output connection closed, reason: " + reason + ".");
                            _done.Set();
                        }
                    }
                    break;
                case eTargetEvent.TARGET_EVENT_CONNECTION_STATE_CHANGED:
                    // Because observers can't get debug events for the observed target,
                    // but this client can receive a console output event for the target process any
                    // time, we have to also check here for connection state change disconnects.
                    {
                        var evt = (IConnectionStateChangedEvent)pargTargetEvent;
                        // When the connection drops to observer or none, this client stops
                        // receiving debug events, so losing the connection is reported here.
                        if (evt.ConnectionInfo.ConnectionState == eConnectionState.CONNECTION_STATE_OBSERVER ||
                            evt.ConnectionInfo.ConnectionState == eConnectionState.CONNECTION_STATE_NONE)
                        {
                            if (!_done.WaitOne(0))
                            {
                                _exception = new ConnectionLostException($"Connection lost, reason: {evt.Reason}.");
                                _done.Set();
                            }
                        }
                    }
                    break;
                case eTargetEvent.TARGET_EVENT_FORCE_DISCONNECT:
                    // Connection lost due to force disconnect by another connection.
                    {
                        var evt = (IForceDisconnectEvent)pargTargetEvent;
                        if (!_done.WaitOne(0))
                        {
                            _exception = new ConnectionLostException("Connection lost due to force disconnect by: " + evt.NewOwner + ".");
                            _done.Set();
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        void IEventConsole.OnConsoleEvent(IConsoleEvent pargEvent)
        {
            // Need to handle the scenario where we might receive events before the process state is hydrated
            lock (_eventBuffer)
            {
                // Checked under the same lock that HandleProcessStateInitialize uses. Once the
                // flag is cleared, events are processed directly, outside the lock.
                if (_pushToEventBuffer)
                {
                    _eventBuffer.Add(pargEvent);
                    return;
                }
            }
            ProcessConsoleEvent(pargEvent);
        }
        // Wait for all output to finish, e.g. when we are ready to exit, otherwise we might
        // never fully flush console output from the main process.
        public WaitHandle Done
        {
            get
            {
                return _done;
            }
        }
        public bool WaitFlush()
        {
            // Start the flush timeout timer, so that waiting for the flush
            // cannot block forever if the output end event never arrives.
            lock (_timerLock)
            {
                // If no output end event arrives, the flush is released after 4000 ms with no
                // further output. Later output pushes this deadline back.
                _flushTimer = new System.Threading.Timer((state) =>
                {
                    _flush.Set();
                }, null, 4000, Timeout.Infinite);
            }
            // Wait for flush or consistency timeout
            var b = _flush.WaitOne();
            return b;
        }
        public void ThrowIfError()
        {
            if (_exception != null)
            {
                throw _exception;
            }
        }
        private void UpdateCacheAndCheckForExitText(IConsoleOutputEvent e)
        {
            // With no exit texts configured, nothing is cached, and Max below would throw on an
            // empty list.
            if (_options.ExitOnText.Count == 0)
            {
                return;
            }
            if (_cache.ContainsKey(e.Channel))
            {
                _cache[e.Channel] += e.Text;
            }
            else
            {
                _cache[e.Channel] = e.Text;
            }
            // The check runs before trimming, so the new text together with the retained tail can
            // match. For example, if the longest text is 5 and the cache is "abcdefg", it keeps
            // "cdefg".
            CheckForExitText(e.Channel);
            // Reduce the size of the cache to the length of the longest text
            var max = _options.ExitOnText.Max(text => text.Length);
            if (_cache[e.Channel].Length > max)
            {
                _cache[e.Channel] = _cache[e.Channel].Substring(_cache[e.Channel].Length - max);
            }
        }
        private void CheckForExitText(eConsoleOutputChannel channel)
        {
            // Only the first reason is kept. A connection error or an earlier match is never
            // overwritten.
            if (_exception == null)
            {
                // If we have not already found a reason to exit, check
                // for a match
                foreach (var text in _options.ExitOnText)
                {
                    if (_cache[channel].Contains(text))
                    {
                        _exception = new ExitOnTextException(text);
                        _done.Set();
                        break;
                    }
                }
            }
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                // Always attempt to remove our advise no matter what, and before the wait handles
                // that the event callbacks use are disposed
                try
                {
                    // Both unadvise calls run even during finalization, and each one swallows its
                    // own failure so that the other still runs.
                    _console.UnadviseConsoleEvents(this);
                }
                catch { }
                try
                {
                    _target.UnadviseTargetEvents(this);
                }
                catch { }
                if (disposing)
                {
                    _processState.OnProcessStateInitialized -= HandleProcessStateInitialize;
                    _flushTimer?.Dispose();
                    _evictTimer?.Dispose();
                    _done.Dispose();
                    _flush.Dispose();
                }
                _disposedValue = true;
            }
        }

        ~ProcessOutputHandler()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: false);
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
