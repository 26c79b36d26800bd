using ProsperoTMLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace FENNEVAN
{
    // Get the exit code. This is tricky, because the exit code might become known
    // through a process exit event or a process stop event depending on the exit path.
    // For example, if the target is STW, a clean exit will trigger a process exit event,
    // but an exit due to an exception will trigger a process stop event.
    internal class ProcessTracker : IDisposable, IEventDebugging
    {
        private readonly IDebugging _debug;
        private readonly XmlLogger _logger;
        private readonly ObservableProcessState _processState;
        /// <summary>
        /// Process exit events that arrive before the main process id is known are queued here,
        /// then matched once the process state is initialized.
        /// </summary>
        private readonly List<IProcessExitEvent> _terminatedProcessIds = new List<IProcessExitEvent>();
        /// <summary>
        /// Null until a process exit event for a tracked process arrives, which lets the terminate
        /// handler tell "no result yet" apart from an exit code of zero.
        /// </summary>
        private uint? _exitCode = null;
        /// <summary>
        /// Set once application termination completes. Exit and kill events only signal Done after
        /// this, so late kill events cannot cut the wait short.
        /// </summary>
        private bool _appTerminate = false;
        private Exception _lastError = null;
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private readonly object _lock = new object();

        // IDisposable fields
        private bool _disposedValue = false;

        /// <summary>
        /// Subscribes to debug events before hooking process state initialization, so exit events
        /// that come early are queued instead of lost.
        /// </summary>
        public ProcessTracker(IDebugging debug, XmlLogger logger, ObservableProcessState processState)
        {
            _debug = debug;
            _logger = logger;
            _debug.AdviseDebugEvents(this);
            _processState = processState;
            _processState.OnProcessStateInitialized += HandleProcessStateInitialize;
        }
        private void HandleProcessStateInitialize(object b, ProcessStateInitializedArgs args)
        {
            lock (_lock)
            {
                // Check if we have already received the process exit event for the main process
                var processId = args.ProcessState.MainProcessId.Value;
                var applicationId = args.ProcessState.ApplicationId;
                // An early exit counts only if both the process id and the application id match,
                // so exits from other applications queued at the same time are ignored.
                var terminatedId = _terminatedProcessIds.FirstOrDefault(ntf => ntf.ProcessId == processId && ntf.ApplicationId == applicationId);
                if (terminatedId != null)
                {
                    _exitCode = terminatedId.ExitCode;
                    _done.Set();
                }
                else
                {
                    // Nothing queued belongs to the main process, so the queue is dropped. Later
                    // exits are handled directly because the main process id is now set.
                    _terminatedProcessIds.Clear(); // Garbage collection
                }
            }
        }
        public WaitHandle Done
        {
            get
            {
                return _done;
            }
        }

        public uint ExitCode
        {
            get
            {
                lock (_lock)
                {
                    // A recorded error takes priority over any exit code, so a crash, kill or
                    // disconnect is never reported as a normal exit.
                    if (_lastError != null)
                    {
                        throw _lastError;
                    }
                    // Returns 0 when Done was signalled without an exit code being recorded.
                    return _exitCode ?? 0u;
                }
            }
        }
        void IEventDebugging.OnDebuggingEvent(IDebuggingEvent pargEvent)
        {
            lock (_lock)
            {
                switch (pargEvent.Type)
                {
                    case eDebuggingEvent.DEBUGGING_EVENT_DEBUGGING_STREAM_DISCONNECT:
                        {
                            _lastError = new ApplicationException("Debug connection lost");
                            _done.Set();
                            break;
                        }
                    case eDebuggingEvent.DEBUGGING_EVENT_PROCESS_SPAWN_PROGRESS:
                        {
                            var evt = (IProcessSpawnProgressEvent)pargEvent;
                            var progressEvt = (IProgressEvent)pargEvent;
                            if (progressEvt.IsComplete)
                            {
                                // Make sure this hasn't already been handled (for example,
                                // by another instance of prospero-run)
                                if (_processState.CurrentProcessState.ApplicationId == evt.ApplicationId)
                                {
                                    // During a load-exec the new process replaces the main process
                                    // instead of being added as an extra child.
                                    if (_processState.CurrentProcessState.LoadExecInProgress)
                                    {
                                        _logger?.LogExitSpawn(_processState.CurrentProcessState.MainProcessId.Value, evt.ProcessId);
                                        _processState.ContinueLoadExec(evt.ProcessId);
                                    }
                                    else
                                    {
                                        _logger?.LogSpawn(evt.ProcessId, evt.ApplicationId);
                                        _processState.AddProcessId(evt.ProcessId);
                                    }
                                }
                            }
                            break;
                        }
                    case eDebuggingEvent.DEBUGGING_EVENT_PROCESS_KILL_PROGRESS:
                        {
                            var evt = (IProcessKillProgressEvent)pargEvent;
                            if (_processState.CurrentProcessState.ApplicationId == evt.ApplicationId)
                            {
                                var progressEvt = (IProgressEvent)pargEvent;
                                if (progressEvt.IsComplete)
                                {
                                    // Discard kill events for processes we are not tracking.
                                    if (!_processState.CurrentProcessState.ProcessIds.Contains(evt.ProcessId))
                                    {
                                        break;
                                    }
                                    _processState.RemoveProcessId(evt.ProcessId);
                                    // A kill that belongs to a load-exec is the old image being
                                    // replaced, so it is not treated as an error.
                                    if (_processState.CurrentProcessState.LoadExecInProgress)
                                    {
                                        // We will only set exitEvent OR continue here with another process.
                                        // Do NOT do both or there will be a race, which might not matter in this
                                        // case since continueLoadExec clears itself, but better to be safe.
                                    }
                                    else
                                    {
                                        // The process was killed without either being able to read an exit code
                                        // or being able to read an exit reason (as in, via process stop or exit).
                                        _lastError = new ProcessKilledException();
                                        // If termination has not completed yet, the error is only
                                        // recorded. Done is signalled later by the
                                        // terminate-complete handler.
                                        if (_appTerminate) _done.Set();
                                    }
                                }
                            }
                            break;
                        }
                    case eDebuggingEvent.DEBUGGING_EVENT_PROCESS_STOP:
                        {
                            // The process stop event is important because if a process crashes when no debugger
                            // appears to be attached, the process will crash and no more events
                            // will be generated.
                            var evt = (IProcessStopEvent)pargEvent;
                            // Only stops of tracked processes in this application count. The stop
                            // becomes the error, and Done is set at once because no further events
                            // may follow.
                            if (_processState.CurrentProcessState.ApplicationId == evt.ProcessInfo.ApplicationId
                                && _processState.CurrentProcessState.ProcessIds.Contains(evt.ProcessInfo.ProcessId))
                            {
                                _lastError = new ProcessStopException(evt, _debug);
                                _done.Set(); // Guaranteed to wake us!
                            }
                        }
                        break;
                    case eDebuggingEvent.DEBUGGING_EVENT_PROCESS_EXIT:
                        {
                            var evt = (IProcessExitEvent)pargEvent;
                            // Until the main process id is known, the tracked process list cannot
                            // be trusted, so the event is queued for HandleProcessStateInitialize.
                            if (_processState.CurrentProcessState.MainProcessId == null)
                            {
                                // We haven't finished main process id detection yet. Add this to the internal queue.
                                _terminatedProcessIds.Add(evt);
                                break;
                            }
                            if (_processState.CurrentProcessState.ApplicationId == evt.ApplicationId
                                && _processState.CurrentProcessState.ProcessIds.Contains(evt.ProcessId))
                            {
                                _processState.RemoveProcessId(evt.ProcessId);
                                // A later exit of another tracked process overwrites this, so the
                                // last tracked exit wins.
                                _exitCode = evt.ExitCode;
                                if (_appTerminate) _done.Set();
                            }
                        }
                        break;
                    case eDebuggingEvent.DEBUGGING_EVENT_PROCESS_LOAD_EXEC_PROGRESS:
                        {
                            var evt = (IProcessLoadExecProgressEvent)pargEvent;
                            // Load-exec progress toggles the flag that spawn and kill handling
                            // read. An incomplete event starts it and a complete event ends it.
                            if (_processState.CurrentProcessState.ApplicationId == evt.ApplicationId)
                            {
                                var progressEvt = (IProgressEvent)pargEvent;
                                if (progressEvt.IsComplete)
                                {
                                    _processState.EndLoadExec();
                                }
                                else
                                {
                                    _processState.BeginLoadExec();
                                }
                            }
                        }
                        break;
                    case eDebuggingEvent.DEBUGGING_EVENT_APPLICATION_TERMINATE_PROGRESS:
                        {
                            var evt = (IApplicationTerminateProgressEvent)pargEvent;
                            if (_processState.CurrentProcessState.ApplicationId == evt.ApplicationId)
                            {
                                // This event is mainly used to determine when the target is done processing
                                // all process kills so we can discard any late kill events.
                                var progressEvt = (IProgressEvent)pargEvent;
                                if (progressEvt.IsComplete)
                                {
                                    _appTerminate = true;
                                    // Done is signalled only if an outcome is already known.
                                    // Otherwise a later exit, kill or stop event sets it.
                                    if (_lastError != null || _exitCode != null) _done.Set();
                                }
                            }
                        }
                        break;
                    case eDebuggingEvent.DEBUGGING_EVENT_THREAD_CREATE:
                        {
                            break;
                        }
                    case eDebuggingEvent.DEBUGGING_EVENT_THREAD_EXIT:
                        {
                            break;
                        }
                    case eDebuggingEvent.DEBUGGING_EVENT_DYNAMIC_LIBRARY_LOAD:
                        {
                            break;
                        }
                    case eDebuggingEvent.DEBUGGING_EVENT_DYNAMIC_LIBRARY_UNLOAD:
                        {
                            break;
                        }
                    default:
                        break;
                }
            }
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _done.Dispose();
                }
                // Always attempt to remove our advise no matter what
                try
                {
                    // Runs even during finalization, so the debug interface is not left holding a
                    // callback to a collected object.
                    _debug.UnadviseDebugEvents(this);
                }
                catch { }
                _disposedValue = true;
            }
        }

        ~ProcessTracker()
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
