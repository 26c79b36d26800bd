using System;
using System.Threading;

#nullable enable

namespace FENNEVAN
{
    //
    // Helper class extends AbstractMultiPhaseProgressBar to change to single phase
    // 
    internal class MultiPhaseSingleProgressBar : AbstractMultiPhaseProgressBar
    {
        private readonly ProgressBar _progressBar = null;

        public MultiPhaseSingleProgressBar (ProgressBarOptions options)
        {
            _progressBar = new ProgressBar(options);
        }

        // Update the state of the progress bar from a generic status event
        public override void SetProgress(ProsperoTMLib.IProgressEvent progressEvent)
        {
            if (progressEvent == null) return;
            // Folds all phases into one bar; for example, phase 1 of 4 at 50% gives 100 * 1.5 / 4
            // = 37.5.
            _progressBar.SetProgress(100.0f * (progressEvent.Phase + progressEvent.Percentage/100.0f) / progressEvent.NumPhases);
        }

        public static void WaitComplete(ProsperoTMLib.IWaitableContext context, CancellationToken token, ProgressBarOptions options = null)
        {
            if (options == null)
            {
                options = new ProgressBarOptions();
            }
            using (MultiPhaseSingleProgressBar progress = new MultiPhaseSingleProgressBar(options))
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
                    if (_progressBar.IsCompleted())
                    {
                        _progressBar.Abandon(); // abandon - the completed bar has already ended its line
                    }
                    else // early exit e.g. user hitting ctrl-C
                        _progressBar.Abandon(true); // force extra newline
                }
            }
        }

        ~MultiPhaseSingleProgressBar()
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
