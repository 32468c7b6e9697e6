using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    /// <summary>
    /// Base class for implementing meta data message generators.
    /// </summary>
    /// <remarks>
    /// A descendant class needs to implement <see cref="ConsumeMetaData"/>.
    /// </remarks>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [InheritTesters(false)]
    public abstract class MetaDataMessageGenerator : ObservableMessageGenerator<byte[]>
    {
        #region Private Fields

        /// <summary>
        /// Never null after construction; the property below returns it directly and
        /// OnFirstSubscribe reads its Observable through that property.
        /// </summary>
        private readonly IMetaDataMessageGeneratorCallbacks _metaDataMessageGeneratorCallbacks;

        /// <summary>
        /// Holds the most recently emitted message so that an observer joining later is brought up
        /// to date at once; stays null until the first Emit.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private byte[]? _lastMessageData;

        /// <summary>
        /// Non-null exactly while at least one observer is subscribed; set in OnFirstSubscribe and
        /// cleared in OnLastUnsubscribe.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IDisposable? _metaDataSubscription;

        #endregion

        #region Protected Methods

        // ReSharper disable once ParameterTypeCanBeEnumerable.Global
        /// <summary>
        /// Called to deliver message data to the final destination (or close to it).
        /// </summary>
        /// <param name="metaData">The code pair with message data.</param>
        protected abstract void ConsumeMetaData((StatusCode StatusCode, DataSetMetaDataType MetaData) metaData);

        #endregion Protected Methods

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        protected MetaDataMessageGenerator([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
            [NotNull] IMetaDataMessageGeneratorCallbacks metaDataMessageGeneratorCallbacks)
        {
            Always.RequiresNotNull(timing, nameof(timing));
            Always.RequiresNotNull(systemClock, nameof(systemClock));
            Always.RequiresNotNull(metaDataMessageGeneratorCallbacks, nameof(metaDataMessageGeneratorCallbacks));
            _metaDataMessageGeneratorCallbacks = metaDataMessageGeneratorCallbacks;
            SystemClock = systemClock;
            Timing = timing;
        }

        #endregion Constructors

        /// <summary>
        /// Reference to the system clock.
        /// </summary>
        [NotNull]
        protected ISystemClock SystemClock { get; }

        /// <summary>
        /// Reference to the <see cref="ITiming"/> implementation.
        /// </summary>
        [NotNull]
        protected ITiming Timing { get; }

        #region Protected methods

        // ReSharper disable once UnusedMember.Global - part of API
        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        /// <summary>
        /// Emits a message.
        /// </summary>
        /// <param name="messageData">The message data to emit.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ParameterOnlyUsedForPreconditionCheck.Local")]
        protected override void Emit(byte[] messageData)
        {
            // Base Emit goes to the observers that are already subscribed; the copy kept here
            // serves only observers added afterwards.
            Always.RequiresNotNull(messageData, nameof(messageData));
            base.Emit(messageData);
            // Stored after delivery, so an observer added while base Emit is running can miss this
            // message: it is not yet in the snapshot list, and the replay still sends the previous
            // one.
            _lastMessageData = messageData;
        }

        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        /// <summary>
        /// Called when subscriber count goes from zero to non-zero.
        /// </summary>
        protected override void OnFirstSubscribe()
        {
            // The subscription to the callbacks' observable is created once for the whole observer
            // set, not once per observer; a leftover subscription here means the first/last
            // pairing broke.
            Always.RequiresStateNull(_metaDataSubscription, nameof(_metaDataSubscription));
            base.OnFirstSubscribe();
            var observable = MetaDataMessageGeneratorCallbacks.Observable;
            // From here on each metadata value from the callbacks reaches ConsumeMetaData, which
            // is expected to produce the bytes passed to Emit.
            _metaDataSubscription =
                observable.Subscribe((Action<(StatusCode StatusCode, DataSetMetaDataType MetaData)>) ConsumeMetaData);
        }

        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        /// <summary>
        /// Called when subscriber count goes from non-zero to zero.
        /// </summary>
        protected override void OnLastUnsubscribe()
        {
            // Runs under the observer lock in Unsubscribe, so the subscription from
            // OnFirstSubscribe must still exist.
            Always.RequiresStateNotNull(_metaDataSubscription, nameof(_metaDataSubscription));
            base.OnLastUnsubscribe();
            // Disposing stops metadata delivery while nobody listens; nulling lets a later first
            // subscriber subscribe again. _lastMessageData is kept, so a new observer is replayed
            // the old message.
            _metaDataSubscription.Dispose();
            _metaDataSubscription = null;
        }

        // ReSharper disable once VirtualMemberNeverOverridden.Global - part of API
        /// <summary>
        /// Called when an observer was added.
        /// </summary>
        /// <param name="observer">The observer that was added.</param>
        protected override void OnObserverAdded(IObserver<byte[]> observer)
        {
            Always.RequiresNotNull(observer, nameof(observer));
            // The base call refreshes the emit snapshot before the replay, so the new observer is
            // already registered for later messages.
            base.OnObserverAdded(observer);
            // Resend the last message data
            if (_lastMessageData != null)
            {
                // Called directly rather than through ObserverOnNext, so an exception from the
                // observer here is not routed to ObserverFailure and propagates into Subscribe.
                observer.OnNext(_lastMessageData);
            }
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Callbacks to implementing code from the library.
        /// </summary>
        [NotNull]
        protected internal IMetaDataMessageGeneratorCallbacks MetaDataMessageGeneratorCallbacks
        {
            [JetBrains.Annotations.Pure]
            get
            {
                Contract.Ensures(Contract.Result<IMetaDataMessageGeneratorCallbacks>() != null);
                return _metaDataMessageGeneratorCallbacks; // non-null
            }
        }

        #endregion Protected properties
    }
}
