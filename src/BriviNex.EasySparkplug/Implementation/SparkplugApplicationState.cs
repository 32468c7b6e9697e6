/*
 * Tracks whether an application is online from timestamped state payloads. Stale updates are
 * ignored, and OnlineChanged is raised only when the value really flips.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasySparkplug.Implementation
{
    internal class SparkplugApplicationState
    {
        /// <summary>
        /// An online payload is accepted when its timestamp is MinValue or not older than the last
        /// accepted online. An offline payload is accepted when its timestamp is MinValue or not
        /// older than a recorded online. For example, after online at 10:00, an offline stamped
        /// 09:59 is ignored.
        /// </summary>
        public void OnPayload(bool online, DateTime timestamp)
        {
            lock (this._serialize)
            {
                if (online)
                {
                    // An online with a MinValue timestamp stores MinValue as the last online time,
                    // so after it any timestamped offline is ignored until a timestamped online
                    // arrives.
                    if (timestamp == DateTime.MinValue || timestamp >= this._lastOnlineTimestamp)
                    {
                        this.Online = true;
                        this._lastOnlineTimestamp = timestamp;
                    }
                }
                else
                {
                    if (timestamp == DateTime.MinValue || (this._lastOnlineTimestamp != DateTime.MinValue && timestamp >= this._lastOnlineTimestamp))
                    {
                        this.Online = false;
                    }
                }
            }
        }

        public bool Online
        {
            get { return this._online; }
            private set
            {
                if (value == this._online)
                    return;
                this._online = value;
                // The event fires while OnPayload still holds the lock, so handlers run inside the
                // lock.
                this.OnOnlineChanged();
            }
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return $"{nameof(SparkplugApplicationState)}({this.Online})";
        }

        [field: NonSerialized]
        public event EventHandler OnlineChanged;

        protected virtual void OnOnlineChanged()
        {
            this.OnlineChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool _online;

        private DateTime _lastOnlineTimestamp = DateTime.MinValue;

        [NotNull]
        private readonly object _serialize = new object();
    }
}
