using ProsperoTMLib;
using System;
using System.Threading;

namespace FENNEVAN
{
    /// <summary>
    /// Bars made by one Factory share a semaphore, so only one of them draws to the console at a
    /// time.
    /// </summary>
    class ConcurrentMultiPhaseProgressBar : AbstractMultiPhaseProgressBar
    {
        private readonly Semaphore _sema;

        private readonly MultiPhaseProgressBar _progressBar;
        private bool _owner = false;

        private bool _disposedValue = false;

        internal class Factory
        {
            /// <summary>
            /// Initial and maximum count of 1 makes it a single display slot.
            /// </summary>
            private readonly Semaphore _event = new Semaphore(1, 1);

            public ConcurrentMultiPhaseProgressBar Create(string header)
            {
                return new ConcurrentMultiPhaseProgressBar(header, _event);
            }
        }

        private ConcurrentMultiPhaseProgressBar(string header, Semaphore sema)
        {
            _sema = sema;
            _progressBar = new MultiPhaseProgressBar(new MultiPhaseProgressBarOptions()
            {
                DisplayToConsole = false,
                HeaderPrefix = header + " "
            });
        }

        public override void SetProgress(IProgressEvent progress)
        {
            if (progress is null) return;
            // A zero-timeout wait never blocks; a bar that does not get the slot keeps tracking
            // progress without displaying it.
            if (!_owner && _sema.WaitOne(0))
            {
                _owner = true;
                _progressBar.DisplayProgressToConsole();
            }
            _progressBar.SetProgress(progress);

            // The slot is released on completion so another bar can take over the console.
            if (progress.IsComplete && _owner)
            {
                _owner = false;
                _sema.Release();
            }
        }

        public void WaitComplete(IWaitableContext context, CancellationToken token)
        {
            DoWaitComplete(context, token);
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (_disposedValue) return;
            if (!disposing) return;
            _disposedValue = true;
            // A bar that still holds the display slot gives it up, so another bar can show.
            if (_owner)
            {
                _owner = false;
                _sema.Release();
            }
            // An unfinished bar is abandoned with true, a completed one with false.
            if (_progressBar.IsCompleted())
            {
                _progressBar.Abandon(false);
            }
            else _progressBar.Abandon(true);
        }

        // This code added to correctly implement the disposable pattern.
        ~ConcurrentMultiPhaseProgressBar()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public override void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
