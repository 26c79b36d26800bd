using ProsperoTMLib;
using System;
using System.Threading;

namespace FENNEVAN
{
    class CtrlCHandler : IDisposable
    {
        readonly ConsoleCancelEventHandler _handler;
        private bool _disposedValue = false;

        public CtrlCHandler(ConsoleCancelEventHandler handler)
        {
            _handler = handler;
            Console.CancelKeyPress += _handler;
        }

        public static CtrlCHandler StandardCtrlCHandler(ITMAPI tm, CancellationTokenSource tokenSource)
        {
            ConsoleCancelEventHandler handler = (sender, ea) => {
                if (ea.SpecialKey == ConsoleSpecialKey.ControlC)
                {
                    // take control of the cancel
                    ea.Cancel = true; 
                }
                // Cancel can throw once the token source has been disposed; that is ignored here.
                try
                {
                    tokenSource.Cancel();
                }
                catch { /* the process has already exited, ignore this error*/ }
            };

            return new CtrlCHandler(handler);
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                // Also reached from the finalizer, so the handler is removed even if Dispose is
                // never called.
                Console.CancelKeyPress -= _handler;

                _disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        ~CtrlCHandler()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
