using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    ///   An object holding an AE Events Ccallback.
    /// </summary>
    [InheritTesters(false)]
    [Designable(false)]
    internal class NetApiAeEventsSubscriptionArguments :
        INetApiObjectSubscriptionArguments<EasyAEEventsSubscriptionArguments>,
        INetApiObjectSubscriptionArgumentsWithSubscription<NetApiOpcAeSubscription>
    {
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="NetApiAeEventsSubscriptionArguments"/>
        ///   class.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">
        ///   The eventsSubscriptionArguments.
        /// </param>
        public NetApiAeEventsSubscriptionArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments,
            int handle)
        {
            // Arguments is a new object built from the passed one, and the methods below assign
            // its SubscriptionParameters rather than the caller's.
            Arguments = new EasyAEEventsSubscriptionArguments(eventsSubscriptionArguments);
            // A handle of 0 means invalid (see IsHandleValid), so passing 0 creates an entry that
            // is already invalid.
            _handle = handle;
        }

        #endregion

        #region INetApiObjectSubscriptionArguments<EasyAEEventsSubscriptionArguments> Members

        /// <summary>
        ///   Gets the arguments.
        /// </summary>
        /// <value>
        ///   The arguments.
        /// </value>
        public EasyAEEventsSubscriptionArguments Arguments { get; }

        /// <summary>
        ///   Gets the handle.
        /// </summary>
        /// <value>
        ///   The handle.
        /// </value>
        public int Handle
            => _handle;

        #endregion

        #region Public Properties

        /// <summary>
        ///   The individual item state.
        /// </summary>
        [PropertyBehavior(true)]
        public NetApiItemSubscriptionState SubscriptionState
        {
            get => _subscriptionState;
            set => _subscriptionState = value;
        }
        /// <summary>
        /// Volatile so a state written on one thread is seen by the state checks on another without
        /// taking the lock.
        /// </summary>
        private volatile NetApiItemSubscriptionState _subscriptionState;

        /// <summary>
        ///   Subscription.
        /// </summary>
        [PropertyBehavior(true)]
        public NetApiOpcAeSubscription Subscription { get; set; }

        /// <summary>
        ///   The exception.
        /// </summary>
        [PropertyBehavior(true)]
        public Exception Exception { get; set; }

        /// <summary>
        ///   Changed item parameters where subscription is still active and we are delaying change.
        /// </summary>
        [PropertyBehavior(true)]
        [CanBeNull]
        public AESubscriptionParameters ParametersToModified
        {
            get
            {
                lock (_parametersToModifiedLock)
                {
                    return _parametersToModified;
                }
            }
            set
            {
                lock (_parametersToModifiedLock)
                {
                    // Null clears any pending change.
                    if (value is null)
                    {
                        _parametersToModified = null;
                        return;
                    }

                    // The pending parameters get their own filter instance, and
                    // ReturnedAttributesByCategory always comes from the current arguments, never
                    // from value. A pending change therefore cannot alter the returned attributes.
                    _parametersToModified = new AESubscriptionParameters(value.Active, value.NotificationRate, new AESubscriptionFilter(value.Filter),
                        Arguments.SubscriptionParameters.ReturnedAttributesByCategory);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///   Determines whether [the ctions can raise event].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [the ctions can raise event]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanRaiseEvent()
        {
            // The state is read once so that every comparison in one decision sees the same value,
            // even if another thread changes it meanwhile. The other checks below do the same.
            var state = SubscriptionState;
            // Events are raised in None, Active and WaitForRemove, and in no error state,
            // AddingError included.
            return state == NetApiItemSubscriptionState.Active || state == NetApiItemSubscriptionState.None ||
                   state == NetApiItemSubscriptionState.WaitForRemove;
        }

        /// <summary>
        ///   Determines whether [the ctions contain permanent exception].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [the ctions contain permanent exception]; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsPermanentException()
        {
            var state = SubscriptionState;
            return state == NetApiItemSubscriptionState.PermanentError ||
                   state == NetApiItemSubscriptionState.PermanentErrorToEvent;
        }

        /// <summary>
        ///   Determines whether this instance is subscribed.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is subscribed; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSubscribed()
        {
            var state = SubscriptionState;
            // RemoveError still counts as subscribed, unlike AddingError.
            return state == NetApiItemSubscriptionState.Active ||
                   state == NetApiItemSubscriptionState.WaitForRemove ||
                   state == NetApiItemSubscriptionState.RemoveError;
        }

        /// <summary>
        ///   Determines whether this instance can be modified.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can be modified; otherwise, <c>false</c>.
        /// </returns>
        public bool CanBeModified()
        {
            // Only an Active subscription can be modified.
            return SubscriptionState == NetApiItemSubscriptionState.Active;
        }

        /// <summary>
        ///   Determines whether this instance can be refreshed.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can be refreshed; otherwise, <c>false</c>.
        /// </returns>
        public bool CanBeRefreshed()
        {
            return SubscriptionState == NetApiItemSubscriptionState.Active;
        }

        /// <summary>
        ///   Determines whether [is waiting to add].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is waiting to add]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsWaitingToAdd()
        {
            var state = SubscriptionState;
            // AddingError is grouped with None as waiting to add.
            return state == NetApiItemSubscriptionState.None || state == NetApiItemSubscriptionState.AddingError;
        }

        /// <summary>
        ///   Determines whether [is waiting to add or active].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is waiting to add or active]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsWaitingToAddOrActive()
        {
            var state = SubscriptionState;
            return (state == NetApiItemSubscriptionState.None) || state == NetApiItemSubscriptionState.AddingError ||
                   (state == NetApiItemSubscriptionState.Active);
        }

        /// <summary>
        ///   Determines whether [is invalid or permanent error].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is invalid or permanent error]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsInvalidOrPermanentError()
        {
            var state = SubscriptionState;
            // A zero handle alone is enough to return true, whatever the state.
            return !IsHandleValid()
                   || state == NetApiItemSubscriptionState.PermanentErrorToEvent
                   || state == NetApiItemSubscriptionState.PermanentError;
        }

        public bool IsHandleValid()
        {
            return Handle != 0;
        }

        /// <summary>
        ///   Invalidates the handle.
        /// </summary>
        /// <returns>
        ///   Invalidated handle.
        /// </returns>
        public int InvalidateHandle()
        {
            // The old handle is returned so the caller can still use it. Afterwards IsHandleValid
            // is false and GetHashCode returns 0.
            var result = _handle;
            _handle = 0;
            return result;
        }

        /// <summary>
        ///   Prepare item to be changed.
        /// </summary>
        public bool PrepareToModifyItem()
        {
            // Moves the pending parameters into Arguments and keeps the replaced ones in
            // _originalParameters so RevertModifyItem can restore them. With nothing pending,
            // nothing changes.
            lock (_parametersToModifiedLock)
            {
                if (_parametersToModified is null)
                {
                    return false;
                }

                _originalParameters = Arguments.SubscriptionParameters;
                Arguments.SubscriptionParameters = _parametersToModified;
                _parametersToModified = null;
            }
            return true;
        }

        public void PreparedToAdd()
        {
            lock (_parametersToModifiedLock)
            {
                // The state is reset to None under the same lock that guards the pending
                // parameters. No original is kept here, because an add has nothing to revert to.
                SubscriptionState = NetApiItemSubscriptionState.None;
                if (_parametersToModified is null)
                {
                    return;
                }
                Arguments.SubscriptionParameters = _parametersToModified;
                _parametersToModified = null;
            }
        }

        /// <summary>
        ///   Revert item modification
        /// </summary>
        public void RevertModifyItem()
        {
            lock (_parametersToModifiedLock)
            {
                // If no newer change arrived meanwhile, the parameters that were being applied
                // become pending again. A newer pending change is kept in their place.
                if (_parametersToModified is null)
                {
                    _parametersToModified = Arguments.SubscriptionParameters;
                }
                // The original is restored once and then cleared, so a second revert leaves
                // Arguments as it is.
                if (_originalParameters != null)
                {
                    Arguments.SubscriptionParameters = _originalParameters;
                    _originalParameters = null;
                }
            }
        }
        #endregion

        #region Equals / GetHashCode

        /// <summary>
        ///   Determines whether the specified object is this very instance.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the specified object is this instance; otherwise, <c>false</c>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            // Identity only: two instances with the same handle are never equal.
            return ReferenceEquals(this, obj);
        }

        /// <summary>
        ///   Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///   A hash code for the current Object.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // The hash follows Handle, which InvalidateHandle sets to 0, so an instance used as a
            // hash key hashes differently after it is invalidated.
            return Handle;
        }

        #endregion

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [CanBeNull]
        private AESubscriptionParameters _originalParameters;

        [CanBeNull]
        private AESubscriptionParameters _parametersToModified;

        [NotNull]
        private readonly object _parametersToModifiedLock = new object();

        /// <summary>
        /// Volatile so that InvalidateHandle on one thread is seen by Handle readers on others. 0
        /// means invalid.
        /// </summary>
        private volatile int _handle;
    }
}
