/*
 * Queues event arguments with their callbacks and delivers them in arrival order on a thread-pool
 * timer callback, one batch at a time. Add appends under _timerLock and, if no delivery is
 * pending, arms the timer to fire once right away. OnTimer then takes a snapshot of the queue,
 * empties it, and passes each pair to the raise action outside the lock. _running stays true
 * during a delivery, so messages added meanwhile are picked up when OnTimer rearms the timer, not
 * by a second concurrent callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    internal class NetApiFifoEventArgs<TChangedEventArgs, TChangedEventHandler>
        : IDisposable
        where TChangedEventArgs : OperationEventArgs
        where TChangedEventHandler : Delegate
    {
        public NetApiFifoEventArgs(
           [NotNull] Action<TChangedEventArgs, TChangedEventHandler> raiseMessageAction)
        {
            this._raiseMessageAction = raiseMessageAction;
            // Created without a due time, so the timer stays idle until the first Add arms it.
            this._timer = new Timer(this.OnTimer);
        }

        public void Add([NotNull] TChangedEventArgs changedEventArgs, [CanBeNull] TChangedEventHandler callback)
        {
            // Make sure we are not disposing or disposed.
            if (this._disposing || this._disposed)
                return;

            // The flags are checked again inside the lock because Dispose may have run between the
            // first check and taking the lock.
            lock (this._timerLock)
            {
                if (this._disposing || this._disposed)
                    return;

                this._messages.Add(new KeyValuePair<TChangedEventArgs, TChangedEventHandler>(changedEventArgs, callback));
                if (!this._running)
                {
                    // A due time of 0 and a period of -1 (infinite) fire OnTimer once,
                    // immediately; setting _running in the same locked block keeps at most one
                    // callback pending.
                    this._timer.Change(0, -1);
                    this._running = true;
                }
            }
        }

        #region IDisposable implementation

        private volatile bool _disposing;

        private volatile bool _disposed;

        [NotNull] private readonly Timer _timer;

        [NotNull] private readonly Action<TChangedEventArgs, TChangedEventHandler> _raiseMessageAction;

        [NotNull] private readonly List<KeyValuePair<TChangedEventArgs, TChangedEventHandler>> _messages =
            new List<KeyValuePair<TChangedEventArgs, TChangedEventHandler>>();

        [NotNull] private readonly object _timerLock = new object();

        /// <summary>
        /// True from the moment the timer is armed until OnTimer finds the queue empty; read and
        /// written only under _timerLock.
        /// </summary>
        private bool _running;

        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // Set before taking the lock, so a concurrent Add or OnTimer sees it and stops
                // even while this call waits on the lock.
                this._disposing = true;

                if (disposing)
                {
                    lock (this._timerLock)
                    {
                        // Done under the lock so Add or OnTimer cannot rearm the timer after
                        // disposal; queued messages that were not yet delivered are dropped.
                        this._timer.Dispose();
                        this._messages.Clear();
                    }
                }

                this._disposed = true;
            }
        }

        private void OnTimer([CanBeNull] object state)
        {
            if (this._disposing || this._disposed)
                return;

            KeyValuePair<TChangedEventArgs, TChangedEventHandler>[] messages = null;

            lock (this._timerLock)
            {
                if (this._disposing || this._disposed)
                    return;

                if (this._messages.Any())
                {
                    // Copy then clear, so the raise action runs without the lock held; a handler
                    // that calls Add only appends to the emptied list and does not touch the array
                    // being walked.
                    messages = this._messages.ToArray();
                    this._messages.Clear();
                }
            }

            if (messages != null)
            {
// ReSharper disable once ForCanBeConvertedToForeach
                for (int i = 0; i < messages.Length; i++)
                {
                    // Checked for each message, so disposal stops a long batch midway and the rest
                    // of the snapshot is discarded.
                    if (this._disposing || this._disposed)
                        return;

                    KeyValuePair<TChangedEventArgs, TChangedEventHandler> changedEventArgs = messages[i];
                    try
                    {
                        // NB: Do not set _running to false, as this call can raise a new message.
                        this._raiseMessageAction.Invoke(changedEventArgs.Key, changedEventArgs.Value);
                    }
                    catch
                    {
                        // Protect ourselves. An application exception that goes uncaught, even if
                        // exception handling is in effect, can cause this process to terminate.
#pragma warning disable S2486 // Generic exceptions should not be ignored
                    }

#pragma warning restore S2486 // Generic exceptions should not be ignored
                }
            }

            if (this._disposing || this._disposed)
                return;

            lock (this._timerLock)
            {
                if (this._disposing || this._disposed)
                    return;

                // Messages added during delivery are found here: if a handler added two, the timer
                // fires again and delivers both in order; otherwise _running becomes false so the
                // next Add arms the timer.
                if (this._messages.Any())
                {
                    this._timer.Change(0, -1);
                }
                else
                {
                    this._running = false;
                }
            }
        }

        #endregion

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
