/*
 * Wraps an OPC UA session so that subscriptions with the same parameters and isolator can be
 * shared instead of created again. RequestSmartSubscription builds a UASmartSubscriptionDescriptor
 * and looks it up in a per-session dictionary. On a miss, NewSmartSubscription creates the
 * subscription, gives it clones of this session's monitored-item and subscription templates, runs
 * the SetupClientSubscription hook and stores it. Each request, hit or miss, raises the
 * subscription's UsageCount. The session also keeps a tick-based hold window, which HoldFor sets
 * and IsHeldAt checks. It caches a typed engine reference whenever the engine changes.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Values;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.Compatibility;

using Opc.Ua;
using System.Diagnostics.Tracing;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using System.ServiceModel;
using BriviNex.BaseLib.Testing;

using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

#endregion


namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents a session that could be reused.
    /// </summary>
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UASmartSession : UAEnhancedSession
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance for the given smart session descriptor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartSession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
            : base(smartSessionDescriptor.EndpointDescriptor)
        {
            ContractUtils.RequiresNotNull(smartSessionDescriptor, "smartSessionDescriptor");
            Contract.Requires<ArgumentException>(smartSessionDescriptor.EndpointDescriptor != null);
            // The descriptor stays fixed for the session's lifetime. CreateClientSessionParameters
            // copies its Isolator into the client parameters, and SmartSessionParameters reads its
            // endpoint.
            this.SmartSessionDescriptor = smartSessionDescriptor;
            // The templates start as defaults, so a subscription can be requested before they are assigned.
            this.ClientMonitoredItemParameters = new UAClientMonitoredItemParameters();
            this.ClientSubscriptionParameters = new UAClientSubscriptionParameters();
        }

        #endregion

        #region ClientMonitoredItemParameters Property

        /// <summary>
        /// Acts as a template: NewSmartSubscription gives each new smart subscription a Clone of
        /// it. Assigning a different object later does not change subscriptions already created,
        /// because they hold their own clones.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAClientMonitoredItemParameters ClientMonitoredItemParameters
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._clientMonitoredItemParameters;
            }
            set
            {
                this._clientMonitoredItemParameters = value;
            }
        }

        #endregion

        #region ClientSubscriptionParameters Property

        /// <summary>
        /// Acts as a template in the same way as ClientMonitoredItemParameters. Each new smart
        /// subscription receives a Clone, so replacing this object affects only subscriptions
        /// requested afterwards.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAClientSubscriptionParameters ClientSubscriptionParameters
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._clientSubscriptionParameters;
            }
            set
            {
                this._clientSubscriptionParameters = value;
            }
        }

        #endregion

        #region SmartEngine "Property"

        /// <summary>
        /// Typed view of the inherited Engine. Only OnEngineChange assigns it, so it follows every
        /// engine change.
        /// </summary>
        [CanBeNull]
        public UASmartEngine SmartEngine
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get
            {
                return this._smartEngine;
            }
            private set
            {
                this._smartEngine = value;
            }
        }

        #endregion

        #region SmartSessionDescriptor Property

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UASmartSessionDescriptor SmartSessionDescriptor
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._smartSessionDescriptor;
            }
            private set
            {
                this._smartSessionDescriptor = value;
            }
        }

        #endregion

        #region SmartSessionParameters Property

        /// <summary>
        /// Builds a new parameters object on every read from the endpoint, the inherited
        /// ChannelParameters and ReservedIdleInterval, and the two templates. Two reads therefore
        /// never return the same instance.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UASmartSessionParameters SmartSessionParameters
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<UASmartSessionParameters>();
                return new UASmartSessionParameters(this.SmartSessionDescriptor.EndpointDescriptor,
                    this.ChannelParameters, this.ReservedIdleInterval, this.ClientMonitoredItemParameters,
                    this.ClientSubscriptionParameters);
            }
        }

        #endregion

        #region Instance Tracking Properties

        #region InstantiationNumber Property

        /// <summary>
        /// Instantiation number.
        /// </summary>
        /// <remarks>
        /// Can be used to correlate events to instances.
        /// Single instance does not change its value throughout its lifetime.
        /// </remarks>
        public int InstantiationNumber
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._instantiationNumber;
            }
            private set
            {
                this._instantiationNumber = value;
            }
        }

        #endregion

        #region UsageCount Property

        /// <summary>
        /// Usage count.
        /// </summary>
        public int UsageCount
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._usageCount;
            }
            set
            {
                this._usageCount = value;
            }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Only checks its argument. The subscription must be non-null and must have been requested
        /// at least once, so its UsageCount is 1 or more.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void ReleaseSmartSubscription([NotNull] UASmartSubscription smartSubscription)
        {
            ContractUtils.RequiresNotNull(smartSubscription, "smartSubscription");
            Contract.Requires((smartSubscription == null) || (smartSubscription.UsageCount >= 1));
        }

        [NotNull]
        public UASmartSubscription RequestSmartSubscription([NotNull] UASubscriptionParameters subscriptionParameters,
            [CanBeNull] object subscriptionIsolator)
        {
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            ContractUtils.EnsuresNotNullResult<UASmartSubscription>();
            // Equality of this key covers both the parameters and the isolator. Equal parameters
            // with different isolators give separate subscriptions. All callers passing a null
            // isolator with equal parameters share one subscription.
            var smartSubscriptionDescriptor = new UASmartSubscriptionDescriptor(subscriptionParameters,
                subscriptionIsolator);
            UASmartSubscription smartSubscription;
            // Example: the first call with some parameters misses, creates and stores a
            // subscription, and leaves UsageCount at 1. A second call with equal parameters and
            // isolator hits, returns the same instance and raises UsageCount to 2.
            if (!this._smartSubscriptionDictionary.TryGetValue(smartSubscriptionDescriptor, out smartSubscription))
            {
                smartSubscription = this.NewSmartSubscription(smartSubscriptionDescriptor);
                // The new subscription is stored before its count is raised, so a new entry and a
                // reused entry go through the same increment below.
                this._smartSubscriptionDictionary[smartSubscriptionDescriptor] = smartSubscription;
            }
            smartSubscription.UsageCount++;
            return smartSubscription;
        }

        #endregion

        #region Protected Methods

        [NotNull]
        protected override UAClientSessionParameters CreateClientSessionParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAClientSessionParameters>();
            // Starts from the base parameters and changes only two things: it adds the
            // descriptor's isolator and turns paced batching off.
            var result = base.CreateClientSessionParameters();
            result.Isolator = this.SmartSessionDescriptor.Isolator;
            result.PacedBatchingEnabled = false;
            return result;
        }

        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual UASmartSubscription NewSmartSubscription(
            [NotNull] UASmartSubscriptionDescriptor smartSubscriptionDescriptor)
        {
            ContractUtils.RequiresNotNull(smartSubscriptionDescriptor, "smartSubscriptionDescriptor");
            ContractUtils.EnsuresNotNullResult<UASmartSubscription>();
            // The order matters. Templates are assigned before SetupClientSubscription, so an
            // override of the hook already sees the cloned parameters.
            var result = this.CreateSmartSubscription(smartSubscriptionDescriptor);
            result.ClientMonitoredItemParameters = this.ClientMonitoredItemParameters.Clone();
            result.ClientSubscriptionParameters = this.ClientSubscriptionParameters.Clone();
            this.SetupClientSubscription(result);
            return result;
        }

        [SecuritySafeCritical]
        protected override void OnEngineChange([CanBeNull] UAEngine oldValue)
        {
            base.OnEngineChange(oldValue);
            // A null engine leaves SmartEngine null. A non-null engine that is not a UASmartEngine
            // makes this cast throw InvalidCastException.
            this.SmartEngine = (UASmartEngine)this.Engine;
        }

        /// <summary>
        /// Hook that derived classes can override; this base version only validates the argument.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void SetupClientSubscription([NotNull] UASmartSubscription smartSubscription)
        {
            ContractUtils.RequiresNotNull(smartSubscription, "smartSubscription");
        }

        #endregion

        #region Internal Methods

        internal void HoldFor(int period)
        {
            // Environment.TickCount is in milliseconds, so the hold period passed in is in
            // milliseconds too.
            var tickCount = Environment.TickCount;
            // If already held, take the longest time
            if (this.IsHeldAt(tickCount))
            {
                // Example: a hold is running and TimeoutSince reports 3000 ms left. HoldFor(1000)
                // raises period to 3000, so the hold restarts now with 3000 ms. A new request can
                // lengthen a hold but never shorten it.
                var timeToStayAlive = this._holdTick.TimeoutSince(this._holdPeriod, tickCount);
                if (period < timeToStayAlive)
                    period = timeToStayAlive;
            }
            // The hold always restarts at the current tick, paired with the chosen period.
            this._holdTick = tickCount;
            this._holdPeriod = period;
        }

        internal bool IsHeldAt(int tickCount)
        {
            // The session counts as held until IsIntervalOver reports that _holdPeriod has passed
            // since _holdTick, measured at the given tick.
            return !this._holdTick.IsIntervalOver(this._holdPeriod, tickCount);
        }

        #endregion

        #region Private and Internal Methods

        [NotNull]
        private UASmartSubscription CreateSmartSubscription(
            [NotNull] UASmartSubscriptionDescriptor smartSubscriptionDescriptor)
        {
            ContractUtils.RequiresNotNull(smartSubscriptionDescriptor, "smartSubscriptionDescriptor");
            ContractUtils.EnsuresNotNullResult<UASmartSubscription>();
            return new UASmartSubscription(smartSubscriptionDescriptor);
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// Code Contracts invariant: the dictionary, both templates and the descriptor must never
        /// be null, so assigning null to a template breaks it.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this._smartSubscriptionDictionary != null);
            Contract.Invariant(this.ClientMonitoredItemParameters != null);
            Contract.Invariant(this.ClientSubscriptionParameters != null);
            Contract.Invariant(this.SmartSessionDescriptor != null);
        }

        #endregion

        #region Instance Tracking Fields

        /// <summary>
        /// Static, so one value is shared by every instance of the class.
        /// </summary>
        private static int _instantiationCount;
        private int _instantiationNumber;
        private int _usageCount;

        #endregion

        #region Auxiliary Fields

        private UAClientMonitoredItemParameters _clientMonitoredItemParameters;
        private UAClientSubscriptionParameters _clientSubscriptionParameters;
        private UASmartEngine _smartEngine;
        private UASmartSessionDescriptor _smartSessionDescriptor;

        #endregion

        #region Private Fields

        /// <summary>
        /// Maps each descriptor to its shared subscription, using the descriptor's value equality.
        /// RequestSmartSubscription adds entries, and nothing in this class removes them.
        /// </summary>
        [NotNull]
        private readonly Dictionary<UASmartSubscriptionDescriptor, UASmartSubscription>
            _smartSubscriptionDictionary = new Dictionary<UASmartSubscriptionDescriptor, UASmartSubscription>();

        /// <summary>
        /// Tick (Environment.TickCount) at which the current hold began; _holdPeriod is its length
        /// in milliseconds.
        /// </summary>
        private int _holdTick;
        private int _holdPeriod;

        #endregion
    }
}
