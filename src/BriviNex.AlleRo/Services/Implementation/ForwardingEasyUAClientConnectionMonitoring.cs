using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    /// <summary>
    /// Forwarding implementation of <see cref="IEasyUAClientConnectionMonitoring"/> and <see cref="IDisposable"/> interfaces.
    /// </summary>
    [ComVisible(false)]
    [Guid("DC3B646F-FD26-4AA1-BF45-1A96061B3EB4")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ForwardingEasyUAClientConnectionMonitoring : IDisposable, IEasyUAClientConnectionMonitoring
    {
        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClientConnectionMonitoring">The inner client connection monitoring to use.</param>
        public ForwardingEasyUAClientConnectionMonitoring([NotNull] IEasyUAClientConnectionMonitoring innerClientConnectionMonitoring)
        {
            // Check parameter
            Always.RequiresNotNull(innerClientConnectionMonitoring, nameof(innerClientConnectionMonitoring));
            //
            InnerClientConnectionMonitoring = innerClientConnectionMonitoring;
        }

        #endregion

        #region Finalization and disposal

        /// <summary>
        /// Destructor.
        /// </summary>
        ~ForwardingEasyUAClientConnectionMonitoring()
        {
            // Called with false from the finalizer, so only the disposed flag is set; the inner
            // object may already be finalized and is not touched.
            Dispose(false);
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Inner client connection monitoring to which the functionality is delegated.
        /// </summary>
        [Description("Inner client connection monitoring to which the functionality is delegated.")]
        [DisplayName("Inner Client Connection Monitoring")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        protected IEasyUAClientConnectionMonitoring InnerClientConnectionMonitoring
        {
            // Never null after construction, because the constructor and setter both reject null.
            get { return _innerClientConnectionMonitoring; }
            // Replacing the inner object moves the event subscription, so events from the old
            // instance stop and the new one is forwarded; the old instance is not disposed.
            set
            {
                // Check for invalid values
                Always.RequiresNotNull(value, nameof(value));
                // Check whether we are just being set to the same value again...
                if (value == _innerClientConnectionMonitoring)
                    return;
                // Unhook from events of the old connection monitoring (if any)
                if (HasInnerClientConnectionMonitoring())
                    UnhookInnerClientConnectionMonitoringEvents();
                // Store the reference
                _innerClientConnectionMonitoring = value;
                // Hook into events of the new connection monitoring
                _innerClientConnectionMonitoring.ServerConditionChanged += InnerClientConnectionMonitoringOnServerConditionChanged;
            }
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            // Unhooks from and disposes the inner monitoring only once; repeated calls do nothing.
            Dispose(true);
            // No finalizer run is needed once managed cleanup has been done.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IEasyUAClientConnectionMonitoring Members

        /// <inherit/>
        public int PullServerConditionChangedQueueCapacity
        {
            // Reads and writes go to the inner object; this class keeps no queue of its own.
            get { return _innerClientConnectionMonitoring.PullServerConditionChangedQueueCapacity; }
            set
            {
                // Zero is accepted; negative capacities throw before reaching the inner object.
                Always.Requires(value >= 0, nameof(value));
                _innerClientConnectionMonitoring.PullServerConditionChangedQueueCapacity = value;
            }
        }

        /// <inherit/>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public virtual EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Check parameters
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            // IsValidTimeout accepts -1 as infinite and any non-negative value, matching the
            // ValueLimits annotation.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            //
            EasyUAServerConditionChangedEventArgs[] result =
                InnerClientConnectionMonitoring.PullMultipleServerConditionChanges(maximumCount, millisecondsTimeout);
            // The result may be null when nothing arrived within the timeout; callers such as the
            // single-pull extension rely on that.
            return result;
        }

        /// <inherit/>
        [field: NonSerialized]
        public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases the unmanaged resources and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">If set to <c>true</c>, method is called from <see cref="Dispose()" />; otherwise
        ///   it is called from finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guards against double disposal, which would otherwise unhook and dispose the inner
            // object twice.
            if (!_disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    // Unhook from inner client connection monitoring events
                    UnhookInnerClientConnectionMonitoringEvents();
                    // Dispose of inner client connection monitoring
                    (InnerClientConnectionMonitoring as IDisposable)?.Dispose();
                }

                // Note the fact that this is disposed
                _disposed = true;
            }
        }

        /// <summary>
        /// Gets the implementation of the specified service.
        /// </summary>
        /// <returns>The specified service if available, otherwise <see langword="null"/>.</returns>
        [CanBeNull]
        protected virtual object GetService([NotNull] Type serviceType)
        {
            // Only this object's own interfaces are answered; everything else yields null rather
            // than being asked of the inner object.
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            //
            if (serviceType == typeof(IDisposable))
                return this;
            if (serviceType == typeof(IEasyUAClientConnectionMonitoring))
                return this;
            return null;
        }

        /// <summary>
        /// Handles the <see cref="ForwardingEasyUAClientConnectionMonitoring.ServerConditionChanged" />
        /// event of the inner client connection monitoring.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="serverConditionChangedEventArgs">The <see cref="EasyUAServerConditionChangedEventArgs" />
        /// instance containing the event data.</param>
        protected virtual void InnerClientConnectionMonitoringOnServerConditionChanged([NotNull] object sender,
            [NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            // Check parameters
            Always.RequiresNotNull(sender, nameof(sender));
            // Forwarded arguments are the same instance, so a handler that mutates them affects
            // later handlers too.
            Always.RequiresNotNull(serverConditionChangedEventArgs, nameof(serverConditionChangedEventArgs));

            // Raise our event
            InvokeServerConditionChangedEventHandler(ServerConditionChanged, serverConditionChangedEventArgs);
        }

        /// <summary>
        /// Invokes the <see cref="ServerConditionChanged" />
        /// event handler (if the event handler is not null).
        /// </summary>
        /// <param name="serverConditionChangedEventHandler">The event handler.</param>
        /// <param name="serverConditionChangedEventArgs">The <see cref="EasyUAServerConditionChangedEventArgs" />
        /// instance containing the event data.</param>
        protected virtual void InvokeServerConditionChangedEventHandler(
            [CanBeNull] EasyUAServerConditionChangedEventHandler serverConditionChangedEventHandler,
            [NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            // Check parameters
            Always.RequiresNotNull(serverConditionChangedEventArgs, nameof(serverConditionChangedEventArgs));
            //
            if (serverConditionChangedEventHandler != null)
                serverConditionChangedEventHandler(this, serverConditionChangedEventArgs);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Distinguishes the first assignment in the constructor, when there is no previous
        /// subscription to remove.
        /// </summary>
        private bool HasInnerClientConnectionMonitoring()
        {
            return _innerClientConnectionMonitoring != null;
        }

        /// <summary>
        /// Marked as used so the empty invariant hook is not flagged; it has no checks.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Must be paired with the subscription made in the InnerClientConnectionMonitoring setter,
        /// or events would be forwarded twice after a reassignment.
        /// </summary>
        private void UnhookInnerClientConnectionMonitoringEvents()
        {
            _innerClientConnectionMonitoring.ServerConditionChanged -= InnerClientConnectionMonitoringOnServerConditionChanged;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Set only by Dispose(bool); public members do not check it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        /// <summary>
        /// Written only through the InnerClientConnectionMonitoring setter so subscriptions stay in
        /// step.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyUAClientConnectionMonitoring _innerClientConnectionMonitoring;

        #endregion
    }
}
