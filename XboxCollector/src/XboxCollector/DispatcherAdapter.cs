/*
 * Adapts a WPF Dispatcher to the PIX engine's IRequestDispatcher, so engine work and callbacks are
 * queued onto the single thread that runs that dispatcher. Each member forwards straight to the
 * dispatcher. PIX priorities are cast directly to DispatcherPriority, which relies on the two
 * enums sharing numeric values.
 */
using System;
using System.Windows.Threading;
using Microsoft.PIX;

namespace XboxCollector
{
    public class DispatcherAdapter : IRequestDispatcher
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherAdapter(Dispatcher dispatcher)
        {
            this._dispatcher = dispatcher;
        }
        
        public object BeginInvoke(Delegate method)
        {
            return this._dispatcher.BeginInvoke(method);
        }

        public object BeginInvoke(Delegate method, Microsoft.PIX.RequestDispatcherPriority priority)
        {
            return this._dispatcher.BeginInvoke(method, (DispatcherPriority) priority);
        }

        public bool CheckAccess()
        {
            return this._dispatcher.CheckAccess();
        }

        /// <summary>
        /// Each timer is a new DispatcherTimer built from the priority alone, so it is tied to the
        /// dispatcher of the thread that calls CreateTimer, not necessarily the wrapped one.
        /// </summary>
        public IRequestDispatcherTimer CreateTimer(Microsoft.PIX.RequestDispatcherPriority priority)
        {
            return new DispatcherAdapter.TimerAdapter(priority);
        }
        public void Invoke(Action callback)
        {
            this._dispatcher.Invoke(callback);
        }

        public object InvokeAsync(Action callback)
        {
            return this._dispatcher.InvokeAsync(callback);
        }
        /// <summary>
        /// Wraps a DispatcherTimer and passes the interval, Tick subscriptions, start and stop
        /// straight through, so the engine can drive it through its own timer interface.
        /// </summary>
        private class TimerAdapter : IRequestDispatcherTimer
        {
            private readonly DispatcherTimer _timer;

            public TimeSpan Interval
            {
                get
                {
                    return this._timer.Interval;
                }
                set
                {
                    this._timer.Interval = value;
                }
            }

            public event EventHandler Tick
            {
                add
                {
                    this._timer.Tick += value;
                }
                remove
                {
                    this._timer.Tick -= value;
                }
            }

            public TimerAdapter(Microsoft.PIX.RequestDispatcherPriority priority)
            {
                this._timer = new DispatcherTimer((DispatcherPriority) priority);
            }

            public void Start()
            {
                this._timer.Start();
            }
            public void Stop()
            {
                this._timer.Stop();
            }
        }
    }
}
