#region Using Directives

using System.ComponentModel;
using JetBrains.Annotations;

#endregion


// ReSharper disable All

#pragma warning disable 1591


namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    #region Class SdkClientServerApplicationBase

    /// <summary>
    /// Base class for SDK client-server applications - has functionality common to both a client and a server.
    /// </summary>
    abstract class SdkClientServerApplicationBase : BaseLib.ComponentModel.IEventLocking
    {
        #region Private Fields

        /// <summary>
        /// Holds the merged changes only while the lock count is above zero; it is null otherwise,
        /// so code that reads it must first check the count.
        /// </summary>
        [CanBeNull]
        private Application.UACertificatesChangedEventArgs _accumulatedCertificateChangedEventArgs;

        #endregion

        #region Private Methods

        /// <summary>
        /// Inheritors override this method to handle a notification sent by <see cref="NotifyCertificatesChanged"/>.
        /// </summary>
        protected abstract void OnCertificatesChanged([NotNull] Application.UACertificatesChangedEventArgs e);

        #endregion

        #region Public Properties

        /// <summary>
        /// Determines whether events are currently locked.
        /// </summary>
        /// <value>
        /// True if events are locked; False if not.
        /// </value>
        [DefaultValue(false)]
        [Description("Determines whether events are currently locked.")]
        [DisplayName("Are Events Locked")]
        [BaseLib.Annotations.ThrowsNothing]
        public bool AreEventsLocked
        {
            // Any nonzero count means locked, so nested LockEvents calls keep notifications held
            // until the outermost UnlockEvents runs.
            get { return this.EventsLockCount != 0; }
        }

        /// <summary>
        /// Causes the notifications made by <see cref="NotifyCertificatesChanged"/> to be temporarily postponed.
        /// </summary>
        public virtual void LockEvents()
        {
            // If we are going to start holding notifications
            if (this.EventsLockCount == 0)
            {
                // Instantiate the event arguments that will accumulate the changes
                _accumulatedCertificateChangedEventArgs = new();
            }

            // The count rises after the accumulator exists, so a notification arriving at count 1
            // always finds an object to merge into.
            this.EventsLockCount++;
        }

        /// <summary>
        /// Resumes the notifications made by <see cref="NotifyCertificatesChanged"/>
        /// after they were postponed due to a previous call to <see cref="LockEvents"/>.
        /// </summary>
        public virtual void UnlockEvents()
        {
            // Calls must pair with LockEvents: an extra call here drives the count to -1, which
            // leaves events reported as locked and sends later notifications to a null
            // accumulator.
            this.EventsLockCount--;

            // If we are going to dispatch a notification
            if (this.EventsLockCount == 0)
            {
                // If there is something to notify
                if (!_accumulatedCertificateChangedEventArgs.IsEmpty)
                {
                    // Dispatch the event
                    OnCertificatesChanged(_accumulatedCertificateChangedEventArgs);
                }

                // Forget the accumulated arguments
                _accumulatedCertificateChangedEventArgs = null;
            }
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets a number that holds how many levels of event locking are currently active.
        /// </summary>
        protected int EventsLockCount { get; private set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Notifies about the specified certificate changes, or accumulates them while events are locked.
        /// </summary>
        protected void NotifyCertificatesChanged([NotNull] Application.UACertificatesChangedEventArgs e)
        {
            // If events are not locked
            if (this.EventsLockCount == 0)
            {
                // Notify immediately
                OnCertificatesChanged(e);
                // Without this return the change would also be merged into an accumulator that is
                // null while unlocked.
                return;
            }

            // Merge it with the arguments we have pending
            _accumulatedCertificateChangedEventArgs.Merge(e);
        }

        #endregion
    }

    #endregion
}
