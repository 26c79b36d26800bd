using ProsperoTMLib;
using System;
using System.Threading;

namespace FENNEVAN
{
    /// <summary>
    /// Cancels the shared token source when the link to the server drops; registration happens in
    /// the constructor, so callers must dispose to unregister.
    /// </summary>
    internal class ServerShutdownHandler : IEventServer, IDisposable
    {
        private readonly ITMAPI _tm;
        private readonly CancellationTokenSource _tokenSource;

        public ServerShutdownHandler(ITMAPI tm, CancellationTokenSource tokenSource)
        {
            _tm = tm;
            _tokenSource = tokenSource;
            tm.AdviseServerEvents(this);
        }

        #region IDisposable Support
        private bool _disposedValue = false; // To detect redundant calls
        private bool _serverDisconnected = false;

        void IEventServer.OnServerEvent(IServerEvent e)
        {
            if (e is ICommsDisconnectEvent)
            {
                // Only a comms disconnect cancels; every other server event is ignored.
                _serverDisconnected = true;
                _tokenSource.Cancel();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                }
                // After a disconnect the server is gone, so unregistering is skipped; a cancel from
                // another holder of the token source still unregisters. Any failure while
                // unregistering is swallowed because disposal must not throw.
                if (!_serverDisconnected)
                {
                    try
                    {
                        _tm.UnadviseServerEvents(this);
                    }
                    catch
                    {
                    }
                }
                _disposedValue = true;
            }
        }

        ~ServerShutdownHandler()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
