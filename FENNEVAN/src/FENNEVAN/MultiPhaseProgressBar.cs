using System;
using System.IO;
using System.Threading;

#nullable enable

namespace FENNEVAN
{
    //
    // Class that manages display of progress of asynchronous operations to the console
    // The progress of the operation can be set via SetProgress, from a Conveyor ProgressEvent
    // Or the WaitComplete method can wait on a context to complete while updating the progress
    //
    internal class MultiPhaseProgressBarOptions
    {
        public string  HeaderPrefix   { get; set; } = string.Empty;
        public bool DisplayToConsole { get; set; } = true;
    }

    internal class MultiPhaseProgressBar : AbstractMultiPhaseProgressBar
    {
        private object _guard = new object(); // mutex guard against parallel access to progress bar and other state

        private ProgressBar? _progressBar = null;
        ProsperoTMLib.IProgressEvent? _firstProgressEventOfCurrentPhase = null;

        private readonly string _prefix = null;
        private bool _switchToConsoleOutput = false;
        /// <summary>
        /// Tracks whether the current bar has already been told to go to the console, so new bars
        /// for later phases are created writing straight there.
        /// </summary>
        private bool _usingConsoleOutput    = false;  // if true then the StringWriter output has gone to _console_stderr

        public MultiPhaseProgressBar() : this(new MultiPhaseProgressBarOptions()) { }
        public MultiPhaseProgressBar (MultiPhaseProgressBarOptions options)
        {
            _progressBar = new ProgressBar(new ProgressBarOptions() { DisplayToConsole = options.DisplayToConsole } );
            _prefix = options.HeaderPrefix;
            _switchToConsoleOutput = options.DisplayToConsole;
        }

        public void DisplayProgressToConsole()
        {
            lock (_guard)
            {
                _switchToConsoleOutput = true;
            }
        }

        // Update the state of the progress bar from a generic status event
        public override void SetProgress(ProsperoTMLib.IProgressEvent progressEvent)
        {
            if (progressEvent == null) return;

            lock (_guard)
            {
                // The switch is applied only on the next event, so output stays buffered until
                // progress actually arrives.
                if (_switchToConsoleOutput && !_usingConsoleOutput)
                {
                    _progressBar.DisplayProgressToConsole();  // change over from stringwriter to the console (until end, we then discard startup warnings about missing SCERT) 
                    _usingConsoleOutput = true;
                }

                //
                // First progress event - we know the number of progress bars to create now
                //
                if (_firstProgressEventOfCurrentPhase == null)
                {
                    // The bar made in the constructor is replaced by the first event's bar, which
                    // carries the phase header.
                    StartNewProgressBar(progressEvent);
                    _firstProgressEventOfCurrentPhase = progressEvent;
                }
                //
                // An error - we finalise this progress bar immediately after abandoning it
                //
                else if (progressEvent.ErrorCode != ProsperoTMLib.ResultCode.SCE_OK )
                {
                    // Filling the bar on error ends its line so that a following error message
                    // starts on a fresh line.
                    _progressBar.SetProgress(100.0f);
                }
                //
                // If this is the start of a new phase then successfully complete the current progress bar
                //
                else if (_firstProgressEventOfCurrentPhase.Phase != progressEvent.Phase)
                {
                    _progressBar.SetProgress(100.0f);
                    StartNewProgressBar(progressEvent);
                    _firstProgressEventOfCurrentPhase = progressEvent;
                }
                //
                // Standard progress case - just update the progress bar
                //
                else 
                {
                    _progressBar.SetProgress(progressEvent.Percentage);
                }
            }
        }
        //
        // Non-displayed way to announce we are abandoning the progress bar without it appearing to fail
        public void Abandon(bool addLine = false)
        {
            lock (_guard)
            {
                _progressBar.Abandon(addLine);
                // Resetting both flags stops later bars from switching to the console after an
                // abandon.
                _usingConsoleOutput    = false; 
                _switchToConsoleOutput = false;
            } 
        }

        //
        // Create the next progress bar starting at the right character position - the last character always should be '='
        //
        private void StartNewProgressBar(ProsperoTMLib.IProgressEvent progressEvent)
        {
            // On an error no new bar is made, and the previous bar is left to be finished by the
            // caller.
            if (progressEvent.ErrorCode != ProsperoTMLib.ResultCode.SCE_OK) return; // make sure we announce an error state immediately even without having reached a \n
            // Every bar after the first starts with an extra newline to separate it from the
            // completed bar above.
            string innerNL = _firstProgressEventOfCurrentPhase == null ? string.Empty : "\n";
            // Phase is zero-based, so phase 0 of 3 shows "1/3".
            _progressBar = new ProgressBar(new ProgressBarOptions() { Header = $@"{innerNL+ _prefix}{progressEvent.Phase + 1}/{progressEvent.NumPhases} {progressEvent.Description}"
                                                                    , DisplayToConsole = _usingConsoleOutput }) ;
            _progressBar.SetProgress(progressEvent.Percentage);
        }

        public bool IsCompleted()
        {
            return _progressBar.IsCompleted();
        }

        public static void WaitComplete(ProsperoTMLib.IWaitableContext context, CancellationToken token, MultiPhaseProgressBarOptions options = null)
        {
            if (options == null)
            {
                options = new MultiPhaseProgressBarOptions();
            }
            using (MultiPhaseProgressBar progress = new MultiPhaseProgressBar(options))
            {
                progress.DoWaitComplete(context, token);
            }
        }  // progress bar finalisation (if necessary)

        #region IDisposable Support
        private bool _disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _disposedValue = true;
                    // A completed bar has already written its newline; an unfinished one needs a
                    // newline added so the next output starts on its own line.
                    if (_progressBar.IsCompleted())
                    {
                        _progressBar.Abandon(); // abandon - the completed bar has already ended its line
                    }
                    else // early exit e.g. user hitting ctrl-C
                        _progressBar.Abandon(true); // force extra newline
                }
            }
        }

        ~MultiPhaseProgressBar()
        {
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public override void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
