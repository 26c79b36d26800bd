/*
 * Waits for a long-running TMAPI operation while feeding its progress to a display that a subclass
 * supplies. DoWaitComplete polls the context once a second and hands each progress event to
 * SetProgress. When the token is cancelled, it either asks a cancellable context to cancel and
 * keeps polling, or throws OperationCanceledException.
 */
using ProsperoTMLib;
using System;
using System.Threading;

namespace FENNEVAN
{
    abstract class AbstractMultiPhaseProgressBar : IDisposable
    {
        public void DoWaitComplete(IWaitableContext context, CancellationToken token)
        {
            while (!context.WaitComplete(1000))
            {
                if (token.IsCancellationRequested)
                {
                    if (context is ICancellableContext cancellableContext)
                    {
                        cancellableContext.Cancel();
                    }
                    else
                    {
                        token.ThrowIfCancellationRequested();
                    }
                }
                SetProgress(context.CurrentProgress);
            }
            // One last update after the loop reports the final state.
            SetProgress(context.CurrentProgress);
        }
        public abstract void Dispose();
        public abstract void SetProgress(IProgressEvent progressEvent);
    }
}
