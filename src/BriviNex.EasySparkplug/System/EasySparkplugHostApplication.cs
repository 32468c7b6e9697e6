/*
 * Presents a Sparkplug host application by wrapping a NetSparkplugApplicationProvider that the
 * constructor builds and forwarding most properties, subscriptions, publishing and start/stop
 * calls to it, so nearly all runtime state lives in that inner provider. Only the host ID, the
 * AutoStartStop flag and a start-lock counter are kept here. LockStart and UnlockStart add
 * reference counting on top of the inner provider: while AutoStartStop is true, the first lock
 * starts the application and the lock that brings the count back to zero stops it. The inner
 * provider's Starting and Stopped events are raised again with this object as sender. Equality and
 * hashing are based on the host ID together with a few settings.
 */
#nullable enable
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasySparkplug.Implementation;
using BriviNex.EasySparkplug.Implementation.NetSparkplug;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug.System
{
    #region Class

    /// <summary>
    /// Provides an end point for communication as a Sparkplug host application.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    [DisplayName("Easy Sparkplug Host Application")]
    public sealed class EasySparkplugHostApplication :
        Object2,
        IServiceProvider,
        ISparkplugApplicationProvider,
        ISparkplugComponentProvider,
        IReadOnlyStartable,
        IStartableEvents
    {
        #region Constants

        /// <summary>
        /// Default value of the <see cref="AutoStartStop" /> property.
        /// </summary>
        public const bool DefaultAutoStartStop = true;

        /// <summary>
        /// Default value of the <see cref="IsAnnounced" /> property.
        /// </summary>
        public const bool DefaultIsAnnounced = true;

        /// <summary>
        /// Default value of the <see cref="RequestRebirthOnDataWithoutBirth" /> property.
        /// </summary>
        public const bool DefaultRequestRebirthOnDataWithoutBirth = true;

        /// <summary>
        /// Default value of the <see cref="RebirthRequestTimeout" /> property.
        /// </summary>
        public const int DefaultRebirthRequestTimeout = 60000;

        #endregion

        #region Private Fields (building blocks - core functionality)

        /// <summary>
        /// Receives every forwarded call; it is created once in the constructor and never replaced,
        /// so its settings and start state are this object's settings and start state.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISparkplugApplicationProvider _innerApplicationProvider;

        /// <summary>
        /// Kept only so CreateInnerApplicationProvider can hand it to the inner provider; it is not
        /// consulted by GetService.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IServiceProvider _serviceProvider;

        #endregion

        #region Private Fields (building blocks - peripherals)

        /// <summary>
        /// Number of LockStart calls not yet matched by UnlockStart, counted only while
        /// AutoStartStop is true; it is read and changed only under _startLockSync.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _startLockCount;

        /// <summary>
        /// Private lock object that makes the increment or decrement together with the start or
        /// stop decision atomic across threads.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _startLockSync = new object();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Internal, so instances are created elsewhere in this assembly; the host ID and Sparkplug
        /// version are fixed for the object's lifetime.
        /// </summary>
        [ThrowsNothing]
        internal EasySparkplugHostApplication(
            [NotNull] string hostId,
            SparkplugVersions sparkplugVersion,
            [NotNull] IServiceProvider serviceProvider)
        {
            HostId = hostId;
            // Must be assigned before CreateInnerApplicationProvider runs, because that method
            // reads the field; swapping these lines would pass null to the inner provider.
            _serviceProvider = serviceProvider;
            
            _innerApplicationProvider = CreateInnerApplicationProvider(hostId, sparkplugVersion);
            // Re-raises the inner provider's events from this object, so subscribers see this
            // object as sender and never see the inner provider.
            _innerApplicationProvider.Starting += (sender, args) => OnStarting();
            _innerApplicationProvider.Stopped += (sender, args) => OnStopped();
        }
        #endregion

        #region Operators and Type Conversions

        /// <summary>
        /// Equality comparison.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasySparkplugHostApplication? left, [CanBeNull] EasySparkplugHostApplication? right)
        {
            // The static object.Equals returns true for two nulls, false when only one side is
            // null, and otherwise calls the overridden Equals below.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality comparison.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasySparkplugHostApplication? left, [CanBeNull] EasySparkplugHostApplication? right)
        {
            return !(Equals(left, right));
        }

        /// <summary>
        /// Converts a host application object into a host descriptor with the same apparent specification.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        public static implicit operator SparkplugHostDescriptor(
            [CanBeNull] EasySparkplugHostApplication? hostApplication) => hostApplication?.ToHostDescriptor();

        #endregion

        #region Local Methods

        /// <summary>
        /// Determines if a given <see cref="EasySparkplugHostApplication" /> object is equal to this object.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object? obj)
        {
            // Reference identity shortcut; an object always equals itself without comparing any
            // properties.
            if (ReferenceEquals(this, obj))
                return true;

            // A non-null object of another type, or null, gives false; a different instance of
            // this type is compared property by property through the private Equals.
            return obj is EasySparkplugHostApplication other && Equals(other);
        }

        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Only the host ID is hashed; the private Equals also requires equal host IDs, so any
            // two equal objects get the same hash.
            return HostId.GetHashCode();
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Converts the current object to a host descriptor with the same apparent specification.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public SparkplugHostDescriptor ToHostDescriptor() => new SparkplugHostDescriptor(SystemDescriptor, HostId);

        [ThrowsNothing]
        public override string ToString()
        {
            // With host ID "h1" and both flags at their defaults this produces "h1,
            // IsAnnounced=True, AutoStartStop=True".
            return $"{HostId}, {nameof(IsAnnounced)}={IsAnnounced}, {nameof(AutoStartStop)}={AutoStartStop}";
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Determines whether the component is currently started.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the component is currently started.")]
        [DisplayName("Is Started")]
        [ThrowsNothing]
        public bool IsStarted => _innerApplicationProvider.IsStarted;

        #endregion

        #region Private Methods

        #region Interface Implementations (building blocks - core functionality)

        /// <summary>
        /// Retrieves the service object of the specified type.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public object? GetService([NotNull] Type serviceType)
        {
            // The argument is checked for null, but no service is ever supplied: the method
            // returns null for every non-null type.
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            return null;
        }

        #endregion

        #region Interface Implementations (building blocks - complementary functionality)

        /// <summary>
        /// Raised when the component server is starting.
        /// </summary>
        [Description("Raised when the component server is starting.")]
        [DisplayName("Starting")]
        [field: NonSerialized]
        public event EventHandler? Starting;

        /// <summary>
        /// Raised when the component has stopped.
        /// </summary>
        [Description("Raised when the component has stopped.")]
        [DisplayName("Stopped")]
        [field: NonSerialized]
        public event EventHandler? Stopped;

        #endregion

        #region IEasySparkplugHostApplication member implementations (core functionality)

        /// <summary>
        /// Automatically starts and stops the Sparkplug host application as necessary.
        /// </summary>
        [DefaultValue(DefaultAutoStartStop)]
        [Description("Determines whether the Sparkplug host application automatically starts and stops as needed for the consumer operations.")]
        [DisplayName("Auto Start-Stop")]
        [ThrowsNothing]
        public bool AutoStartStop {get; set;} = DefaultAutoStartStop;


        /// <summary>
        /// The Sparkplug host ID of this Sparkplug host application.
        /// </summary>
        [DefaultValue("")]
        [Description("Sparkplug host ID of the Sparkplug host application.")]
        [DisplayName("Host ID")]
        [ThrowsNothing]
        [ValueDomain(typeof(SparkplugHostIdValueDomain))]
        public string HostId {get;}

        /// <summary>
        /// Determines whether this Sparkplug host application announces itself in the Sparkplug system or not.
        /// </summary>
        [DefaultValue(DefaultIsAnnounced)]
        [Description("Determines whether this Sparkplug host application announces itself in the Sparkplug system.")]
        [DisplayName("Is Announced")]
        [ThrowsNothing]
        public bool IsAnnounced
        {
            // Stored only in the inner provider; CreateInnerApplicationProvider sets it to true,
            // which matches DefaultIsAnnounced.
            get => _innerApplicationProvider.IsAnnounced;
            set => _innerApplicationProvider.IsAnnounced = value;
        }

        /// <summary>
        /// Defines how long to wait after issuing a rebirth request before a new automatic rebirth request
        /// can be issued.
        /// In milliseconds.
        /// </summary>
        [DefaultValue(DefaultRebirthRequestTimeout)]
        [Description("Determines how long the Sparkplug host application waits after issuing a rebirth request "
                     + "before a new automatic rebirth request can be issued. In milliseconds.")]
        [DisplayName("Rebirth Request Timeout")]
        [ValueLimits(Timeout.Infinite, Int32.MaxValue)]
        public int RebirthRequestTimeout
        {
            // The declared limits run from Timeout.Infinite (-1) to Int32.MaxValue milliseconds;
            // the default of 60000 is one minute.
            [ThrowsNothing]
            get => _innerApplicationProvider.RebirthRequestTimeout;
            [Throws(typeof (ArgumentOutOfRangeException))]
            set
            {
                // Validation runs before the inner provider is touched, so an out-of-range value
                // throws and leaves the current timeout unchanged.
                TimeoutUtilities.ValidateTimeout(value, nameof(value));
                _innerApplicationProvider.RebirthRequestTimeout = value;
            }
        }

        /// <summary>
        /// Determines whether the application requests a rebirth when it receives data without a birth
        /// message first.
        /// </summary>
        [DefaultValue(DefaultRequestRebirthOnDataWithoutBirth)]
        [Description("Determines whether the application requests a rebirth when it receives data without a "
                      + "birth message first.")]
        [DisplayName("Request Rebirth On Data Without Birth")]
        [ThrowsNothing]
        public bool RequestRebirthOnDataWithoutBirth
        {
            get => _innerApplicationProvider.RequestRebirthOnDataWithoutBirth;
            set => _innerApplicationProvider.RequestRebirthOnDataWithoutBirth = value;
        }

        #endregion

        #region ISparkplugComponentProvider implementations (core functionality)


        /// <summary>
        /// Explicit interface implementation, so callers reach it only through
        /// ISparkplugComponentProvider; the condition comes unchanged from the inner provider.
        /// </summary>
        [ThrowsNothing]
        ConnectedCondition ISparkplugComponentProvider.GetSteadyConnectedCondition()
        {
            return _innerApplicationProvider.GetSteadyConnectedCondition();
        }

        #endregion

        #region ISparkplugApplicationProvider implementations

        [ThrowsNothing]
        bool ISparkplugApplicationProvider.LockStart()
        {
            // The inner provider is locked first and outside _startLockSync, and its result is
            // returned whenever this call does not start the application itself.
            var result = _innerApplicationProvider.LockStart();
            lock (_startLockSync)
            if (AutoStartStop)
            {
                // Counting happens only while AutoStartStop is true. Example: two consumers lock
                // in turn; the count goes 0 to 1, which starts the application, then 1 to 2, which
                // does nothing.
                _startLockCount++;
                if ((_startLockCount == 1) && !IsStarted)
                {
                    // Start runs while _startLockSync is still held, so a concurrent UnlockStart
                    // cannot see a count of zero and stop the application halfway through; true
                    // reports that this call started it.
                    Start();
                    return true;
                }
            }
            return result;
        }

        [Throws(typeof(ArgumentNullException))]
        public Exception? PublishPayload(SparkplugPayloadPublicationArguments payloadPublicationArguments)
        {
            // Only the argument is checked here; publishing and its outcome belong to the inner
            // provider, whose returned exception or null is passed back unchanged.
            Always.RequiresNotNull(payloadPublicationArguments, nameof(payloadPublicationArguments));
            return _innerApplicationProvider.PublishPayload(payloadPublicationArguments);
        }

        /// <summary>
        /// Subscribes for metric callbacks.
        /// </summary>
        [ThrowsNothing]
        void ISparkplugApplicationProvider.SubscribeMetric(
            ISparkplugApplicationMetricCallbacks applicationMetricCallbacks,
            SparkplugMetricSubscriptionArguments metricSubscriptionArguments)
        {
            // Explicit implementation that forwards the callbacks and subscription arguments
            // without any checks of its own.
            _innerApplicationProvider.SubscribeMetric(applicationMetricCallbacks, metricSubscriptionArguments);
        }

        /// <summary>
        /// Subscribes for payload callbacks.
        /// </summary>
        [ThrowsNothing]
        void ISparkplugApplicationProvider.SubscribePayload(
            ISparkplugApplicationPayloadCallbacks applicationPayloadCallbacks,
            SparkplugPayloadSubscriptionArguments payloadSubscriptionArguments)
        {
            _innerApplicationProvider.SubscribePayload(applicationPayloadCallbacks, payloadSubscriptionArguments);
        }

        [ThrowsNothing]
        bool ISparkplugApplicationProvider.UnlockStart()
        {
            // Records whether this call stopped the application, so the result can report it even
            // when the inner UnlockStart returns false.
            var stopped = false;
            lock (_startLockSync)
            if (AutoStartStop)
            {
                // Mirrors LockStart. Continuing the example, the count goes 2 to 1 and the
                // application keeps running, then 1 to 0, which stops it if it is still started.
                _startLockCount--;
                if ((_startLockCount == 0) && IsStarted)
                {
                    Stop();
                    stopped = true;
                }
            }
            // The inner UnlockStart is called after the lock is released, whether or not a stop
            // happened, and the result is true if either the inner call or this method reported a
            // change.
            return _innerApplicationProvider.UnlockStart() | stopped;
        }

        /// <summary>
        /// Unsubscribes from metric callbacks.
        /// </summary>
        [ThrowsNothing]
        void ISparkplugApplicationProvider.UnsubscribeMetric(
            ISparkplugApplicationMetricCallbacks applicationMetricCallbacks)
        {
            // Forwards directly; removing a callback here has no effect on the start-lock count.
            _innerApplicationProvider.UnsubscribeMetric(applicationMetricCallbacks);
        }

        /// <summary>
        /// Unsubscribes from payload callbacks.
        /// </summary>
        [ThrowsNothing]
        void ISparkplugApplicationProvider.UnsubscribePayload(
            ISparkplugApplicationPayloadCallbacks applicationPayloadCallbacks)
        {
            // Forwards directly to the inner provider, as UnsubscribeMetric does.
            _innerApplicationProvider.UnsubscribePayload(applicationPayloadCallbacks);
        }
        #endregion

        #region Associated with properties

        /// <summary>
        /// The effective client ID used for the communication with the broker.
        /// </summary>
        [Description("The effective client ID used for the communication with the broker.")]
        [DisplayName("Effective Client ID")]
        [DefaultValue("")]
        public string EffectiveClientId => _innerApplicationProvider.EffectiveClientId;


        /// <summary>
        /// Parameters used by the Sparkplug host application to connect to the Sparkplug system.
        /// </summary>
        [Description("The parameters used by the Sparkplug host application to connect to the Sparkplug system.")]
        [DisplayName("System Connection Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public SparkplugConnectionParameters SystemConnectionParameters
        {
            // Reads straight from the inner provider, so the value reflects any change made to it
            // through another path.
            [ThrowsNothing]
            get => _innerApplicationProvider.SystemConnectionParameters;
            // A null value throws before the inner provider is touched; any other value is stored
            // in the inner provider unchanged.
            [Throws(typeof(ArgumentNullException))]
            set => _innerApplicationProvider.SystemConnectionParameters = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Descriptor of the Sparkplug system that the Sparkplug host application is part of.
        /// </summary>
        [Description("The effective descriptor of the Sparkplug system that this component is part of.")]
        [DisplayName("System Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public SparkplugSystemDescriptor SystemDescriptor
        {
            // Also feeds ToHostDescriptor and the implicit conversion, so the descriptor they
            // produce follows the inner provider's current system descriptor.
            [ThrowsNothing]
            get => _innerApplicationProvider.SystemDescriptor;
            // Null is rejected here; use SparkplugSystemDescriptor.Null, as ResetSystemDescriptor
            // does, to clear the value instead.
            [Throws(typeof(ArgumentNullException))]
            set => _innerApplicationProvider.SystemDescriptor = Always.PassThroughNonNull(value, nameof(value));
        }


        #endregion

        #region Control methods

        #region Start

        /// <summary>
        /// Starts the Sparkplug host applications provider component.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        public void Start()
        {
            // Starting an application that is already started is rejected by this state check
            // instead of being passed to the inner provider.
            Always.RequiresState(!IsStarted, "Cannot start a Sparkplug host application that is already started.");
            _innerApplicationProvider.Start();
        }

        #endregion

        #region Stop

        /// <summary>
        /// Stops the Sparkplug host applications provider component.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        public void Stop()
        {
            // Stopping an application that is not started is rejected, so UnlockStart checks
            // IsStarted before it calls this method.
            Always.RequiresState(IsStarted, "Cannot stop a Sparkplug host application that is not started.");
            _innerApplicationProvider.Stop();
        }

        #endregion

        #endregion

        #region Special methods

        /// <summary>
        /// The inner provider is built with IsAnnounced explicitly set to true; the service
        /// provider field must already be assigned when this runs.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        private ISparkplugApplicationProvider CreateInnerApplicationProvider([NotNull] string hostId, SparkplugVersions sparkplugVersion)
        {
            return new NetSparkplugApplicationProvider(hostId, sparkplugVersion, _serviceProvider)
                   {
                       IsAnnounced = true,
                   };
        }

        [Throws(typeof(ArgumentNullException))]
        private bool Equals([NotNull] EasySparkplugHostApplication other)
        {
            // Compares the base object, AutoStartStop, connection parameters and host ID;
            // IsAnnounced, RebirthRequestTimeout, RequestRebirthOnDataWithoutBirth and
            // SystemDescriptor are not part of equality.
            return base.Equals(other)
                   && AutoStartStop == other.AutoStartStop
                   && SystemConnectionParameters == other.SystemConnectionParameters
                   && HostId == other.HostId;
        }

        [ThrowsNothing]
        private void OnStarting()
        {
            // Reads the event field once through the null-conditional operator, so nothing is
            // raised and no error occurs when there are no subscribers.
            Starting?.Invoke(this, EventArgs.Empty);
        }

        [ThrowsNothing]
        private void OnStopped()
        {
            Stopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Component-model Reset method paired with SystemConnectionParameters; it restores a newly
        /// constructed default parameters object through the property setter.
        /// </summary>
        [ThrowsNothing]
        private void ResetSystemConnectionParameters()
        {
            SystemConnectionParameters = new SparkplugConnectionParameters();
        }

        /// <summary>
        /// Paired ShouldSerialize method: the property counts as changed whenever it differs from a
        /// newly constructed default parameters object.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeSystemConnectionParameters()
        {
            return SystemConnectionParameters != new SparkplugConnectionParameters();
        }

        [ThrowsNothing]
        private void ResetSystemDescriptor()
        {
            // Clears the descriptor by assigning SparkplugSystemDescriptor.Null, because the
            // setter rejects a plain null.
            SystemDescriptor = SparkplugSystemDescriptor.Null;
        }

        [ThrowsNothing]
        private bool ShouldSerializeSystemDescriptor()
        {
            // The descriptor is serialized only when it differs from
            // SparkplugSystemDescriptor.Null, matching the value that ResetSystemDescriptor
            // assigns.
            return SystemDescriptor != SparkplugSystemDescriptor.Null;
        }

        #endregion

        #endregion
    }

    #endregion
}
