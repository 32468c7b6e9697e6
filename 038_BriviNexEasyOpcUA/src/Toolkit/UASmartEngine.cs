/*
 * Extends the client engine with smart sessions, typed parameter objects and a periodic cleanup of
 * sessions that nothing holds. StartWork starts a periodic worker at
 * SmartEngineParameters.GarbageCollectionPeriod, and StopWork and Dispose stop and release it.
 * GarbageCollector removes and disposes the sessions not held at the current tick, waiting at most
 * one second, while ForceClosure removes every session under the base Serialize lock. Data change
 * and event notifications go first to the base handlers and then, cast to UASmartMonitoredItem, to
 * virtual overloads that subclasses can extend. Parameter fields are kept non-null by their
 * setters and by ObjectInvariant, and the virtual Create methods return new default instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// OPC UA smart client engine.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5113:DirectInvariantsOnBaseMembers", MessageId = "BriviNex.EasyOpc.UA.Toolkit.UAClientEngineBase.TraceSwitch")]
    [Description("OPC UA smart client engine.")]
    [SecuritySafeCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
#pragma warning disable 1591
    internal partial class UASmartEngine: UAClientEngine
    {

        /// <summary>
        /// The static TraceSwitch must exist because GarbageCollector reads
        /// TraceSwitch.TraceWarning without a null check.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // ReSharper disable All
            Contract.Invariant(TraceSwitch != null);
            // ReSharper restore All
        }


        #region ' State '


        /// <summary>
        /// Monitored-item parameters for this engine; the setter and ObjectInvariant keep this
        /// field non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        UAClientMonitoredItemParameters _clientMonitoredItemParameters;

        /// <summary>
        /// Subscription parameters that NewSmartSession hands to each new UASmartSession.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        UAClientSubscriptionParameters _clientSubscriptionParameters;

        /// <summary>
        /// Started in StartWork with the configured garbage collection period, stopped in StopWork
        /// and disposed in Dispose(true).
        /// </summary>
        [NotNull]
        readonly PeriodicWorker _garbageCollectionWorker;

        /// <summary>
        /// Parameters for smart sessions; like the other parameter fields, this is never allowed to
        /// be null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        UASmartSessionParameters _smartSessionParameters;


        #endregion


        #region ' Construction '


        #endregion


        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAClientMonitoredItemParameters ClientMonitoredItemParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientMonitoredItemParameters>();
                return _clientMonitoredItemParameters;
            }
            set
            {
                // Rejecting null here keeps the field non-null, as ObjectInvariant requires.
                ContractUtils.RequiresNotNull(value, "value");
                _clientMonitoredItemParameters = value;
            }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAClientSubscriptionParameters ClientSubscriptionParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientSubscriptionParameters>();
                return _clientSubscriptionParameters;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _clientSubscriptionParameters = value;
            }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UASmartEngineParameters SmartEngineParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UASmartEngineParameters>();
                // This explicit cast throws InvalidCastException if the base engine holds
                // parameters that are not UASmartEngineParameters.
                return (UASmartEngineParameters) base.EngineParameters;
            }
        }

        /// <summary>
        /// ObjectInvariant requires a non-null value; the protected setter lets only this class and
        /// its subclasses replace it.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UASmartClientIsolator ClientIsolator { get; protected set; }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UASmartSessionParameters SmartSessionParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UASmartSessionParameters>();
                return _smartSessionParameters;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _smartSessionParameters = value;
            }
        }


        /// <summary>
        /// Removes and disposes every session, whether or not it is still held.
        /// </summary>
        public void ForceClosure()
        {
            // Holding base.Serialize keeps the removal from interleaving with other code that
            // locks the same object.
            lock (base.Serialize)
            {
                // The predicate accepts every session, and the timeout is -1, where
                // GarbageCollector passes 1000 ms.
                RemoveAndDisposeUnusedSessions(delegate { return true; } , -1);
            }
        }


        #region ' UAClientEngine overrides '


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void ReleaseSmartSession([NotNull] UASmartSession smartSession)
        {
            ContractUtils.RequiresNotNull(smartSession, "smartSession");
            // Null has already been rejected above, so in practice this only checks that the
            // session belongs to this engine.
            Contract.Requires<ArgumentException>((smartSession == null) ||
                              (smartSession.Engine == this));
        }


        [NotNull]
        protected virtual UAClientMonitoredItemParameters CreateClientMonitoredItemParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAClientMonitoredItemParameters>();

            // Each call returns a new instance; an override can return a subclass instead.
            return new UAClientMonitoredItemParameters();
        }

        [NotNull]
        protected virtual UAClientSubscriptionParameters CreateClientSubscriptionParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAClientSubscriptionParameters>();

            return new UAClientSubscriptionParameters();
        }


        [NotNull]
        protected virtual UASmartClientIsolator CreateClientIsolator()
        {
            ContractUtils.EnsuresNotNullResult<UASmartClientIsolator>();

            return new UASmartClientIsolator();
        }

        [NotNull]
        protected virtual UASmartSessionParameters CreateSmartSessionParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAClientSessionParameters>();

            return new UASmartSessionParameters();
        }



        /// <summary>
        /// The worker is disposed only on an explicit dispose; in both cases the base cleanup runs
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _garbageCollectionWorker.Dispose();
            }
            base.Dispose(disposing);
        }


        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected virtual void OnDataChangeNotification(
            [NotNull] UASmartMonitoredItem smartMonitoredItem,
            [CanBeNull] Exception exception,
            [CanBeNull] UAAttributeData attributeData,
            [CanBeNull] List<Exception> warnings
            )
        {
            // Allowed combinations are a failure with exception set, or a success with both
            // attributeData and warnings set; for example, exception and warnings both null fails
            // even when attributeData is given.
            ContractUtils.RequiresNotNull(smartMonitoredItem, "smartMonitoredItem");
            // ReSharper disable once LocalNameCapturedOrOuterVariable
            Contract.Requires<ArgumentException>(
                (exception != null) || ((attributeData != null) && (warnings != null)),
                "Incorrect combination of argument nullness.");
        }


        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected virtual void OnEventNotification(
            [NotNull] UASmartMonitoredItem smartMonitoredItem,
            [CanBeNull] Exception exception,
            bool refresh,
            bool refreshComplete,
            bool refreshInitiated,
            [CanBeNull] UAEventData eventData,
            [CanBeNull] List<Exception> warnings
            )
        {
            // Only the item is checked; unlike data changes, no combination of the other arguments
            // is enforced.
            ContractUtils.RequiresNotNull(smartMonitoredItem, "smartMonitoredItem");
        }


        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual UASmartSession NewSmartSession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
        {
            ContractUtils.RequiresNotNull(smartSessionDescriptor, "smartSessionDescriptor");
            ContractUtils.EnsuresNotNullResult<UASmartSession>();
            // The session receives this engine and whatever ClientSubscriptionParameters holds at
            // the moment of creation.
            return new UASmartSession(this, smartSessionDescriptor, ClientSubscriptionParameters);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void SetupSmartSession([NotNull] UASmartSession smartSession)
        {
            // The default only validates the argument; overrides add their own setup.
            ContractUtils.RequiresNotNull(smartSession, "smartSession");
        }


        protected override void StartWork()
        {
            base.StartWork();
            // The worker starts only after the base work has started, and uses the period read at
            // this moment.
            _garbageCollectionWorker.Start(SmartEngineParameters.GarbageCollectionPeriod);
        }

        protected override void StopWork()
        {
            // This reverses the StartWork order: the worker stops before the base work stops.
            _garbageCollectionWorker.Stop();
            base.StopWork();
        }


        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        internal protected override void OnDataChangeNotification(
            [NotNull] UAClientMonitoredItem clientMonitoredItem,
            [CanBeNull] Exception exception,
            [CanBeNull] UAAttributeData attributeData,
            [CanBeNull] List<Exception> warnings
            )
        {
            // These are the same argument rules as the smart overload, checked here through
            // NoContract.
            NoContract.RequiresNotNull(clientMonitoredItem, "clientMonitoredItem");
            // ReSharper disable once LocalNameCapturedOrOuterVariable
            NoContract.Requires<ArgumentException>((exception != null) || ((attributeData != null) && (warnings != null)),
                "Incorrect combination of argument nullness.");

            // Base handling runs first; the smart overload is called only after it returns.
            base.OnDataChangeNotification(clientMonitoredItem, exception, attributeData, warnings);

            // Throws InvalidCastException for an item that is not a UASmartMonitoredItem, so this
            // engine relies on all of its items being smart items.
            var smartMonitoredItem = (UASmartMonitoredItem) clientMonitoredItem;
            // Overload resolution picks the protected virtual overload taking
            // UASmartMonitoredItem, because that parameter type is more specific; this is not a
            // recursive call to the override.
            OnDataChangeNotification(smartMonitoredItem, exception, attributeData, warnings);
        }


        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        internal protected override void OnEventNotification(
            [NotNull] UAClientMonitoredItem clientMonitoredItem,
            [CanBeNull] Exception exception,
            bool refresh,
            bool refreshComplete,
            bool refreshInitiated,
            [CanBeNull] UAEventData eventData,
            [CanBeNull] List<Exception> warnings
            )
        {
            NoContract.RequiresNotNull(clientMonitoredItem, "clientMonitoredItem");

            base.OnEventNotification(clientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated, eventData,
                warnings);
            // Same cast rule as for data changes; the call below resolves to the
            // UASmartMonitoredItem overload.
            var smartMonitoredItem = (UASmartMonitoredItem) clientMonitoredItem;
            OnEventNotification(smartMonitoredItem, exception, refresh, refreshComplete, refreshInitiated, eventData,
                warnings);
        }


        #endregion


        /// <summary>
        /// The switch is named "UASmartEngine", takes its description from the class's Description
        /// attribute and defaults to level Off, so warnings are written only when configuration
        /// raises the level.
        /// </summary>
        [NotNull]
        internal static readonly TraceSwitch TraceSwitch = new TraceSwitch("UASmartEngine",
            typeof (UASmartEngine).SelectSingleCustomAttribute<DescriptionAttribute>().Description,
            TraceLevel.Off.ToString());



        [NotNull]
        private UASmartSession CreateSmartSession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
        {
            ContractUtils.RequiresNotNull(smartSessionDescriptor, "smartSessionDescriptor");
            ContractUtils.EnsuresNotNullResult<UASmartSession>();

            // NewSmartSession is virtual, so the Assume restates the non-null result for the
            // contract checker.
            var smartSession = NewSmartSession(smartSessionDescriptor);
            Contract.Assume(smartSession != null);
            return smartSession;
        }


        private void GarbageCollector()
        {
            // The tick count is read once, so every session is judged against the same instant.
            var ticks = Environment.TickCount;
            // This wait limit in milliseconds is passed to RemoveAndDisposeUnusedSessions and
            // quoted in the warning.
            var timeout = 1000;
            // A false result is reported as the engine being busy; with TraceWarning on, the line
            // reads "Could not execute the garbage collector for 1000 ms, the smart engine is
            // busy."
            if (!RemoveAndDisposeUnusedSessions(delegate(UASmartSession smartSession) { return !smartSession.IsHeldAt(ticks); },
                timeout))
            {
                if (TraceSwitch.TraceWarning)
                    Trace.WriteLine(
                        string.Format(CultureInfo.InvariantCulture,
                            "Could not execute the garbage collector for {0} ms, the smart engine is busy.", timeout));
            }
        }


        /// <summary>
        /// All parameter fields, the worker, the session dictionary and ClientIsolator must be
        /// non-null wherever invariants are checked.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_clientMonitoredItemParameters != null);
            Contract.Invariant(_clientSubscriptionParameters != null);
            Contract.Invariant(_garbageCollectionWorker != null);
            Contract.Invariant(_smartSessionDictionary != null);
            Contract.Invariant(_smartSessionParameters != null);
            Contract.Invariant(ClientIsolator != null);
        }
    }
#pragma warning restore 1591
}
