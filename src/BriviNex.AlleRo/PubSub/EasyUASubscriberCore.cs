using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;

using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Plugins.CertificateSecurity;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Plugins.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.Internal;
using BriviNex.EasyOpc.UA.Plugins.OpcBinaryDts.Implementation;
using BriviNex.EasyOpc.UA.Plugins.XmlSchemaDts.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.Implementation;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

#pragma warning disable 649
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// The core part of the <b>EasyUASubscriber</b> object, for subscribing to OPC UA PubSub dataset messages.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
#pragma warning disable 1574
    [Description("The core part of the EasyUASubscriber object.")]
    [DisplayName("AlleRo Subscriber Core")]
#pragma warning restore 1574
    public class EasyUASubscriberCore : BaseLib.Widgets.NotifyingWidget, IEasyUASubscriber, IDisposable, IServiceProvider,
        IEasyUASubscriberSettings, ILicenseInfoProvider, IValueEquatable
    {
        #region Fields

        /// <summary>Alias provider used by default.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly IAliasProvider DefaultAliasProvider = AliasingManagement.Instance.AliasRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        /// <summary>Parameters that influence the behavior of the component when it is <see cref="Isolated"/>.</summary>
        /// <remarks>Non-null only when deserialization is in progress.</remarks>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUASubscriberAdaptableParameters? _deserializingIsolatedParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inCreatingInnerSubscriber;

        /// <summary>The inner subscriber.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IEasyUASubscriber> _lazyInnerSubscriber;

        /// <summary>Internal variable that backs up the <see cref="InstanceParameters"/> property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUASubscriberInstanceParameters _instanceParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isolated;

        /// <summary>Internal variable that backs up the <see cref="IsolatedParameters"/> property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUASubscriberAdaptableParameters _isolatedParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<ILicenseInfoProvider> _lazySubscriberLicenseInfoProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<PluginManager> _lazyPluginManager;

        /// <summary>
        /// Default value for the <see cref="Isolated"/> property.
        /// </summary>
        public const bool DefaultIsolated = false;

        /// <summary>
        /// Initial value for the <see cref="AdaptableParameters"/> static property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUASubscriberAdaptableParameters InitialAdaptableParameters = EasyUASubscriberAdaptableParameters.Default;

        /// <summary>
        /// Initial value for the <see cref="InstanceParameters"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUASubscriberInstanceParameters InitialInstanceParameters = EasyUASubscriberInstanceParameters.Default;

        /// <summary>
        /// Initial value for the <see cref="IsolatedParameters"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUASubscriberAdaptableParameters InitialIsolatedParameters = EasyUASubscriberAdaptableParameters.Default;

        /// <summary>
        /// Initial values for the <see cref="SharedParameters"/> static property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUASubscriberSharedParameters InitialSharedParameters = EasyUASubscriberSharedParameters.Default;

        /// <summary>FIFO execution for the <see cref="LogEntry"/> static event.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly FifoExecution FifoExecution = new FifoExecution();

        /// <summary>Object to synchronize the access to the static fields.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly object Serialize = new object();

        /// <summary>Object to synchronize the static activation.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly object SerializeStaticActivation = new object();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<PluginManager> SharedLazyPluginManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly StaticPluginResolveService SharedPluginResolveService = new StaticPluginResolveService();

        /// <summary>Internal variable to control the activation of static resources of the component.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _staticActivated;

        /// <summary>Storage for the shared sub-objects.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static EasyUASubscriberStaticData _staticData;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private readonly ArrangePipeline _arrangePipeline = new ArrangePipeline();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The static constructor runs once per AppDomain, before any instance or static member is
        /// used.
        /// </summary>
        static EasyUASubscriberCore()
        {
            _staticData = StaticStorage.Value<EasyUASubscriberStaticData>();

            // The section is looked up by a fixed key. SafeBind fills the Initial objects in
            // place, so configuration changes the values those public static fields expose.
            IConfigurationSection configurationSection = StaticHost.GetConfiguration().GetSectionNonNull("BriviNex.EasyOpc.UA.PubSub.EasyUASubscriber");
            configurationSection.SafeBind("AdaptableParameters", InitialAdaptableParameters);
            configurationSection.SafeBind("SharedParameters", InitialSharedParameters);
            configurationSection.SafeBind("InstanceParameters", InitialInstanceParameters);
            configurationSection.SafeBind("IsolatedParameters", InitialIsolatedParameters);

            // Copies are stored, so assigning through the static AdaptableParameters or
            // SharedParameters later leaves the Initial objects as configured.
            _staticData.AdaptableParameters = new EasyUASubscriberAdaptableParameters(InitialAdaptableParameters);
            _staticData.SharedParameters = new EasyUASubscriberSharedParameters(InitialSharedParameters);

            // Created last and lazily, so the shared plugin manager reads SharedParameters only
            // after configuration has been bound and copied.
            SharedLazyPluginManager = new Lazy<PluginManager>(CreateSharedPluginManager);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <completionlist cref="EasyUASubscriberCore"/>
        public EasyUASubscriberCore()
        {
            Construct();
        }

        /// <summary>
        /// Constructor given an instance of <see cref="EasyUASubscriberCore"/> to copy.
        /// </summary>
        /// <param name="subscriber">Component instance to copy.</param>
        /// <completionlist cref="EasyUASubscriberCore"/>
        public EasyUASubscriberCore([NotNull] EasyUASubscriberCore subscriber)
            : base(subscriber.PassThroughNonNull(nameof(subscriber)))
        {
            // Construct runs first to set up fresh fields. The copied values then overwrite them.
            // The parameter objects are copied rather than shared.
            Construct();
            InstanceParameters = new EasyUASubscriberInstanceParameters(subscriber.InstanceParameters);
            IsolatedParameters = new EasyUASubscriberAdaptableParameters(subscriber.IsolatedParameters);
            Isolated = subscriber.Isolated;
        }

        /// <summary>
        /// Constructor given a container holding the object instance.
        /// </summary>
        /// <param name="container">Container holding this object instance.</param>
        /// <completionlist cref="EasyUASubscriberCore"/>
        public EasyUASubscriberCore([NotNull] IContainer container)
        {
            container.RequiresNotNull(nameof(container));
            Construct();
            // The component is added to the container only after it is fully constructed.
            container.Add(this);
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">The serialized data.</param>
        /// <param name="context">The serialization context.</param>
        protected EasyUASubscriberCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            Construct();
            // Keys are the property names, so renaming a property breaks data serialized earlier.
            // GetObjectData writes the same keys.
            InstanceParameters = info.GetObjectNotNull<EasyUASubscriberInstanceParameters>(nameof(InstanceParameters));
            Isolated = info.GetObject<bool>(nameof(Isolated));
            // Isolated parameters are kept aside until OnDeserialized, and the property is
            // assigned only at that point.
            _deserializingIsolatedParameters = info.GetObjectNotNull<EasyUASubscriberAdaptableParameters>(nameof(IsolatedParameters));
        }

        #endregion Constructors

        #region Implementation of IEasyUASubscriber

        /// <summary>
        /// The alias provider to be used for resolving aliases by this component.
        /// </summary>
        [Description("The alias provider to be used for resolving aliases by this component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Alias Provider")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public IAliasProvider AliasProvider
        {
            get => _aliasProvider;
            set => _aliasProvider = value.PassThroughNonNull(nameof(value));
        }

        [System.ComponentModel.DefaultValue(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Determines whether the component will deliver all callbacks in a queued manner.")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool QueueNotifications
        {
            get => base.QueueNotifications;
            set => base.QueueNotifications = value;
        }

        /// <summary>
        /// Capacity of the event pull queue for dataset message notifications.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        [Description("Capacity of the event pull queue for dataset message notifications.")]
        [DisplayName("Pull Data Set Message Queue Capacity")]
        [PropertyBehavior(true)]
        [ValueLimits(0, int.MaxValue)]
        public int PullDataSetMessageQueueCapacity
        {
            get => InnerSubscriber.PullDataSetMessageQueueCapacity;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Negative capacities are rejected here, before the inner subscriber is built.
                // Both reading and writing these properties forces the pipeline to be built.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                InnerSubscriber.PullDataSetMessageQueueCapacity = value;
            }
        }

        /// <summary>
        /// Capacity of the event pull queue for resolver access notifications.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        [Description("Capacity of the event pull queue for resolver access notifications.")]
        [DisplayName("Pull Resolver Access Queue Capacity")]
        [PropertyBehavior(true)]
        [ValueLimits(0, int.MaxValue)]
        public int PullResolverAccessQueueCapacity
        {
            get => InnerSubscriber.PullResolverAccessQueueCapacity;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                InnerSubscriber.PullResolverAccessQueueCapacity = value;
            }
        }

        /// <summary>
        /// Capacity of the event pull queue for subscription resolved notifications.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        [Description("Capacity of the event pull queue for subscription resolved notifications.")]
        [DisplayName("Pull Subscription Resolved Queue Capacity")]
        [PropertyBehavior(true)]
        [ValueLimits(0, int.MaxValue)]
        public int PullSubscriptionResolvedQueueCapacity
        {
            get => InnerSubscriber.PullSubscriptionResolvedQueueCapacity;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                InnerSubscriber.PullSubscriptionResolvedQueueCapacity = value;
            }
        }

        /// <summary>
        /// Changes parameters of an existing dataset subscription.
        /// </summary>
        /// <param name="dataSetSubscriptionChangeArguments">Specifies the subscription and its new parameters.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void ChangeDataSetSubscription(EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
        {
            dataSetSubscriptionChangeArguments.RequiresNotNull(nameof(dataSetSubscriptionChangeArguments));
            // Checked on this outer object. An inner subscriber that was never built is not
            // created just to fail.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerSubscriber.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
        }

        /// <summary>
        /// Obtains the arguments of a dataset subscription given its handle.
        /// </summary>
        /// <param name="dataSetHandle">The dataset subscription handle.</param>
        /// <returns>The arguments of the dataset subscription.</returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUASubscribeDataSetArguments GetSubscribeDataSetArguments(int dataSetHandle)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            return InnerSubscriber.GetSubscribeDataSetArguments(dataSetHandle);
        }

        /// <summary>
        /// Obtains a dictionary of arguments of all dataset subscriptions.
        /// </summary>
        /// <returns>The dictionary of dataset subscription arguments.</returns>
        [Throws(typeof(ObjectDisposedException))]
        public EasyUASubscribeDataSetArgumentsDictionary GetSubscribeDataSetArgumentsDictionary()
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            return InnerSubscriber.GetSubscribeDataSetArgumentsDictionary();
        }

        /// <summary>
        /// Determines whether the given dataset subscription handle is known.
        /// </summary>
        /// <param name="dataSetHandle">The dataset subscription handle.</param>
        /// <returns><c>true</c> when the handle is known; <c>false</c> otherwise.</returns>
        [Throws(typeof(ObjectDisposedException))]
        public bool IsKnownDataSetSubscriptionHandle(int dataSetHandle)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            return InnerSubscriber.IsKnownDataSetSubscriptionHandle(dataSetHandle);
        }

        /// <summary>
        /// Pulls multiple dataset message notifications from the pull queue.
        /// </summary>
        /// <param name="maximumCount">Maximum number of notifications to return.</param>
        /// <param name="millisecondsTimeout">Timeout in milliseconds, or -1 for infinite.</param>
        /// <returns>The notifications obtained.</returns>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUADataSetMessageEventArgs[] PullMultipleDataSetMessages(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            // Timeout -1 means infinite. maximumCount must be at least 1. Arguments are checked
            // before the disposed state.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            return InnerSubscriber.PullMultipleDataSetMessages(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Pulls multiple resolver access notifications from the pull queue.
        /// </summary>
        /// <param name="maximumCount">Maximum number of notifications to return.</param>
        /// <param name="millisecondsTimeout">Timeout in milliseconds, or -1 for infinite.</param>
        /// <returns>The notifications obtained.</returns>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUAResolverAccessEventArgs[] PullMultipleResolverAccesses(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            return InnerSubscriber.PullMultipleResolverAccesses(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Pulls multiple subscription resolved notifications from the pull queue.
        /// </summary>
        /// <param name="maximumCount">Maximum number of notifications to return.</param>
        /// <param name="millisecondsTimeout">Timeout in milliseconds, or -1 for infinite.</param>
        /// <returns>The notifications obtained.</returns>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUASubscriptionResolvedEventArgs[] PullMultipleSubscriptionResolvedNotifications(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            return InnerSubscriber.PullMultipleSubscriptionResolvedNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Subscribes to a dataset.
        /// </summary>
        /// <param name="subscribeDataSetArguments">Specifies the dataset subscription.</param>
        /// <returns>The handle of the new dataset subscription.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public int SubscribeDataSet(EasyUASubscribeDataSetArguments subscribeDataSetArguments)
        {
            subscribeDataSetArguments.RequiresNotNull(nameof(subscribeDataSetArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            return InnerSubscriber.SubscribeDataSet(subscribeDataSetArguments);
        }

        /// <summary>
        /// Unsubscribes from all datasets.
        /// </summary>
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeAllDataSets()
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerSubscriber.UnsubscribeAllDataSets();
        }

        /// <summary>
        /// Unsubscribes from a dataset given its subscription handle.
        /// </summary>
        /// <param name="dataSetHandle">The dataset subscription handle.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeDataSet(int dataSetHandle)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerSubscriber.UnsubscribeDataSet(dataSetHandle);
        }

        /// <summary>
        /// Raised for every OPC UA PubSub dataset message received.
        /// </summary>
        [Description("Raised for every OPC UA PubSub dataset message received.")]
        [DisplayName("Dataset Message")]
        public event EasyUADataSetMessageEventHandler DataSetMessage
        {
            // Subscribing or unsubscribing a handler builds the inner subscriber. Handlers attach
            // to the outermost pipeline layer.
            add => InnerSubscriber.DataSetMessage += value;
            remove => InnerSubscriber.DataSetMessage -= value;
        }

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DisplayName("Eventing Failure")]
        public event FailureEventHandler EventingFailure
        {
            add => InnerSubscriber.EventingFailure += value;
            remove => InnerSubscriber.EventingFailure -= value;
        }

        /// <summary>
        /// Raised when the OPC UA PubSub resolver accesses its target.
        /// </summary>
        [Description("Raised when the OPC UA PubSub resolver accesses its target.")]
        [DisplayName("Resolver Access")]
        public event EasyUAResolverAccessEventHandler ResolverAccess
        {
            add => InnerSubscriber.ResolverAccess += value;
            remove => InnerSubscriber.ResolverAccess -= value;
        }

        /// <summary>
        /// Raised when the OPC UA PubSub has resolved the dataset subscription.
        /// </summary>
        [Description("Raised when the OPC UA PubSub has resolved the dataset subscription.")]
        [DisplayName("Subscription Resolved")]
        public event EasyUASubscriptionResolvedEventHandler SubscriptionResolved
        {
            add => InnerSubscriber.SubscriptionResolved += value;
            remove => InnerSubscriber.SubscriptionResolved -= value;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets all public object properties (except Container, Events and Site) to their default values.
        /// </summary>
        public void Reset()
        {
            // Isolated is reset directly to false, which is the same as DefaultIsolated.
            ResetInstanceParameters();

            Isolated = false;

            ResetIsolatedParameters();
        }

        /// <summary>
        /// Returns a friendly, human-readable <see cref="System.String"/> representation of this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Only Isolated is shown. Example: "{Isolated=False}".
            return $"{{{nameof(Isolated)}={Isolated}}}";
        }

        /// <summary>
        /// Returns whether given <see cref="EasyUASubscriberCore"/> object has value-equal content with this object.
        /// </summary>
        /// <param name="other">The other <see cref="EasyUASubscriberCore"/> object.</param>
        /// <returns><c>true</c> when objects have equal content; <c>false</c> otherwise.</returns>
        public bool ValueEquals([CanBeNull] EasyUASubscriberCore other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Base content is compared first, then the three serialized settings. AliasProvider is
            // not compared.
            if (!base.ValueEquals(other))
                return false;
            if (!InstanceParameters.Equals(other.InstanceParameters))
                return false;
            if (!Isolated.Equals(other.Isolated))
                return false;
            if (!IsolatedParameters.Equals(other.IsolatedParameters))
                return false;

            return true;
        }

        /// <summary>
        /// Creates a copy of the instance that is equal in value.
        /// </summary>
        /// <returns>A copy of the object.</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor. The clone builds its own inner subscriber
            // and plugin manager when first used.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));

            base.GetObjectData(info, context);
            // The keys must match the names read in the serialization constructor.
            info.AddValue(nameof(InstanceParameters), InstanceParameters);
            info.AddValue(nameof(Isolated), Isolated);
            info.AddValue(nameof(IsolatedParameters), IsolatedParameters);
        }

        #endregion

        #region Public Property Methods for Serialization

        private void ResetAliasProvider()
        {
            AliasProvider = DefaultAliasProvider;
        }

        private bool ShouldSerializeAliasProvider()
        {
            // Compared by reference. An equivalent but different provider is still serialized.
            return !ReferenceEquals(AliasProvider, DefaultAliasProvider);
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Returns whether this object is semantically equal to another object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns><c>true</c> when objects have equal content; <c>false</c> otherwise.</returns>
        public bool ValueEquals([CanBeNull] object other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // ReSharper disable once UseMethodIsInstanceOfType
            if (other.GetType() != GetType())
                return false;

            return ValueEquals((EasyUASubscriberCore) other);
        }

        #endregion

        #region BaseLib.Widgets.NotifyingWidget Override Methods

        /// <summary>
        /// The method that is called by the default implementation of the
        /// <see cref="NotifyingWidget.NotificationEnqueuerOverflow"/> event.
        /// </summary>
        /// <param name="boundedQueueCapacity">Specifies the queue capacity for this event.</param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNotificationEnqueuerOverflow([ValueLimits(1, int.MaxValue)] int boundedQueueCapacity)
        {
            base.OnNotificationEnqueuerOverflow(boundedQueueCapacity);
            EasyUASubscriberEventSource.Log.CallbackEnqueuerOverflow(boundedQueueCapacity);
        }

        /// <summary>
        /// The method that is called by the default implementation of the
        /// <see cref="NotifyingWidget.NotificationEnqueuerOverflowClearing"/> event.
        /// </summary>
        /// <param name="overflowCount">Specifies the overflow count for this event.</param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNotificationEnqueuerOverflowClearing([ValueLimits(1L, long.MaxValue)] long overflowCount)
        {
            base.OnNotificationEnqueuerOverflowClearing(overflowCount);
            EasyUASubscriberEventSource.Log.CallbackEnqueuerOverflowClearing(overflowCount);
        }

        #endregion

        #region BaseLib.Widgets.NotifyingWidget Overrides

        /// <summary>
        /// Called by the enqueuing mechanism to execute a <see cref="NotifyingWidget"/> callback in a safe manner.
        /// </summary>
        /// <param name="name">The name of the callback.</param>
        /// <param name="exception">The exception originating from the callback.</param>
        protected override void CallbackError(string name, Exception exception)
        {
            name.RequiresNotNull(nameof(name));
            exception.RequiresNotNull(nameof(exception));

            base.CallbackError(name, exception);

            // "??" stands in when the exception has no source.
            EasyUASubscriberEventSource.Log.CallbackError(name, exception.GetType()?.ToString() ?? "??", exception.Source ?? "??",
                exception.GetDescendLines());
        }

        /// <summary>
        /// Wrapper method for sending callback error to an event sink.
        /// </summary>
        /// <param name="name">The name of the callback.</param>
        /// <param name="exception">The exception originating from the callback.</param>
        protected override void SendCallbackError(string name, Exception exception)
        {
            name.RequiresNotNull(nameof(name));
            exception.RequiresNotNull(nameof(exception));

            base.SendCallbackError(name, exception);

            EasyUASubscriberEventSource.Log.SendCallbackError(name, exception.GetType()?.ToString() ?? "??", exception.Source ?? "??",
                exception.GetDescendLines());
        }

        /// <summary>
        /// Releases the unmanaged resources used by the component and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Inner resources are released only on an explicit dispose, and only the first time.
            // The base class is still called on every call.
            if (!_disposed)
            {
                if (disposing)
                {
                    // The inner subscriber is disposed only through the Lazy, without going
                    // through InnerSubscriber.
                    _lazyInnerSubscriber.ValueOrDefault()?.Dispose();
                }
            }
            _disposed = true;

            base.Dispose(disposing);
        }

        #endregion

        #region XML Serialization

        protected override void ReadXmlElement(XmlReader reader)
        {
            reader.RequiresNotNull(nameof(reader));

            base.ReadXmlElement(reader);

            // Elements are read in the same order WriteXmlElement writes them. A missing element
            // falls back to the default value.
            InstanceParameters = reader.DeserializeWithDefault(nameof(InstanceParameters), XmlNs, EasyUASubscriberInstanceParameters.Default);

            Isolated = reader.ReadElementContentAsBooleanWithDefault(nameof(Isolated), XmlNs, DefaultIsolated);

            IsolatedParameters = reader.DeserializeWithDefault(nameof(IsolatedParameters), XmlNs, EasyUASubscriberAdaptableParameters.Default);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            writer.RequiresNotNull(nameof(writer));

            base.WriteXmlElement(writer);

            // A value equal to its default can be omitted, and reading restores it from the same
            // default.
            writer.SerializeWithDefault(nameof(InstanceParameters), XmlNs, InstanceParameters, EasyUASubscriberInstanceParameters.Default);
            writer.WriteElementStringAsBooleanWithDefault(nameof(Isolated), XmlNs, Isolated, DefaultIsolated);
            writer.SerializeWithDefault(nameof(IsolatedParameters), XmlNs, IsolatedParameters, EasyUASubscriberAdaptableParameters.Default);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EasyUASubscriberCore>(this);

        #endregion

        #region Advanced instance properties

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Instance Parameters")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUASubscriberInstanceParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUASubscriberInstanceParameters InstanceParameters
        {
            [Pure]
            get => _instanceParameters;
            set
            {
                value.RequiresNotNull(nameof(value));
                _instanceParameters = value;
            }
        }

        /// <summary>
        /// Specifies that the EasyUASubscriber object instance works with "isolated" connections, those that are not shared with other instances.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultIsolated)]
        [Description("Specifies that the EasyUASubscriber object instance works with \"isolated\" connections, those that are not shared with other instances.")]
        [DisplayName("Isolated")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Isolated
        {
            [Pure]
            get => _isolated;
            // Only the field changes here. An inner subscriber that is already built keeps the
            // value it was given.
            set => _isolated = value;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Isolated Parameters")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUASubscriberAdaptableParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUASubscriberAdaptableParameters IsolatedParameters
        {
            [Pure]
            get => _isolatedParameters;
            set
            {
                value.RequiresNotNull(nameof(value));
                _isolatedParameters = value;
            }
        }

        #endregion

        #region Advanced instance public methods

        private void ResetInstanceParameters()
        {
            InstanceParameters = EasyUASubscriberInstanceParameters.Default;
        }

        private bool ShouldSerializeInstanceParameters()
        {
            // Compared against the Default instance for designer serialization decisions.
            return (InstanceParameters != EasyUASubscriberInstanceParameters.Default);
        }

        private void ResetIsolatedParameters()
        {
            IsolatedParameters = EasyUASubscriberAdaptableParameters.Default;
        }

        private bool ShouldSerializeIsolatedParameters()
        {
            return (IsolatedParameters != EasyUASubscriberAdaptableParameters.Default);
        }

        #endregion

        #region ILicenseInfoProvider Members

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        // This property must be public i.e. CLS-compliant, because it is part of the ILicenseInfoProvider interface.
        [Description("Provides dictionary of license data fields and their values.")]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("License Info")]
        public StringObjectDictionary LicenseInfo => SubscriberLicenseInfoProvider?.Order().LicenseInfo ?? new StringObjectDictionary();

        /// <summary>
        /// The license info provider from the inner subscriber.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ILicenseInfoProvider SubscriberLicenseInfoProvider => _lazySubscriberLicenseInfoProvider.Value;

        #endregion

        #region Private Properties

        /// <summary>
        /// Inner subscriber to which the functionality is forwarded.
        /// </summary>
        [Browsable(false)]
        [Description("Inner subscriber to which the functionality is forwarded.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        private IEasyUASubscriber InnerSubscriber => _lazyInnerSubscriber.Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PluginManager PluginManager => _lazyPluginManager.Value;

        #endregion

        #region Private Methods

        private class ArrangePipeline : List<Func<IEasyUASubscriber, IEasyUASubscriber>>,
            IArrangePipeline<IEasyUASubscriber>
        {
            /// <seealso cref="IArrangePipeline{TComponent}.AddSegment"/>
            public void AddSegment(Func<IEasyUASubscriber, IEasyUASubscriber> createSegmentFunction)
            {
                this.Add(createSegmentFunction);
            }
        }

        /// <summary>
        /// Every constructor calls this first, before copying or deserialized values are applied.
        /// It does not read InnerSubscriber, so the pipeline is still unbuilt when it returns.
        /// </summary>
        private void Construct()
        {
            // The Lazy fields are created before anything else runs, so members that read them
            // never see null.
            _lazyInnerSubscriber = new Lazy<IEasyUASubscriber>(CreateInnerSubscriber);
            // Reading licence info forces the whole inner subscriber to be built.
            _lazySubscriberLicenseInfoProvider = new Lazy<ILicenseInfoProvider>(() => InnerSubscriber.GetService<ILicenseInfoProvider>());
            // Lazy, so the plugin manager reads _instanceParameters at first use, not at
            // construction. Plugin settings changed after that point are not picked up.
            _lazyPluginManager = new Lazy<PluginManager>(CreatePluginManager);
            // Static activation runs at the latest with the first instance, so shared services
            // exist before any inner subscriber is built.
            EnsureStaticActivation();
            QueueNotifications = true;
            // Reset assigns the built-in defaults. The next two lines then overwrite the parameter
            // fields with copies of the configured initial values. The result is that an instance
            // starts with the configured values, and editing its parameters never changes the
            // static Initial objects.
            Reset();
            _instanceParameters = new EasyUASubscriberInstanceParameters(InitialInstanceParameters);
            _isolatedParameters = new EasyUASubscriberAdaptableParameters(InitialIsolatedParameters);
        }

        [NotNull]
        private IEasyUASubscriber CreateInnerSubscriber()
        {
            // Set for the whole construction. The finally block clears it even when a segment or
            // plugin throws, so later GetService calls forward again.
            _inCreatingInnerSubscriber = true;
            try
            {
                IEasyUASubscriber CreateErrorEnhancingSubscriber(IEasyUASubscriber subscriber)
                {
                    return new Implementation.ErrorEnhancingEasyUASubscriber(subscriber);
                }

                // Segments are applied in list order, and each one wraps the result of the
                // previous one. The first one added therefore sits innermost. The resulting order
                // from inside out is: the error-enhancing layer around the NetSdk subscriber, then
                // any segments that plugins add during ActivatePlugins, then instance licensing,
                // then enqueuing.
                _arrangePipeline.AddSegment(CreateErrorEnhancingSubscriber);
                // Plugins must be activated at this point so that their segments fall between the
                // error-enhancing and licensing layers. This is also the first use of
                // PluginManager, which is when it captures the plugin setups from the instance
                // parameters.
                PluginManager.ActivatePlugins(this, ServiceContainer);

                _arrangePipeline.AddSegment(subscriber => new Implementation.InstanceLicensingEasyUASubscriber(subscriber, this));

                Implementation.EnqueuingEasyUASubscriber CreateEnqueuingSubscriber(IEasyUASubscriber subscriber)
                {
                    return new Implementation.EnqueuingEasyUASubscriber(subscriber);
                }

                // Enqueuing is added last among the segments, so it is the outermost segment,
                // directly under the notifying wrapper.
                _arrangePipeline.AddSegment(CreateEnqueuingSubscriber);

                // The NetSdk subscriber is created only after all segments are registered, because
                // CreatePipeline reads the list once.
                IEasyUASubscriber subscriber = CreateInnerSubscriber2();
                subscriber = CreatePipeline(subscriber);
                // Instance settings are copied down only after the pipeline exists. The object
                // found is whichever layer answers IEasyUASubscriberSettings. If no layer does,
                // these values are never passed on.
                if (subscriber.GetService<IEasyUASubscriberSettings>() is { } settings)
                {
                    // The current field values are handed over. Setting these properties on this
                    // class afterwards does not reach the inner subscriber.
                    settings.InstanceParameters = _instanceParameters;
                    settings.Isolated = _isolated;
                    settings.IsolatedParameters = _isolatedParameters;
                }
                // The notifying wrapper goes outside the pipeline and takes this component, so it
                // wraps even the enqueuing layer.
                subscriber = new Implementation.NotifyingEasyUASubscriber(subscriber, this);
                return subscriber;
            }
            finally
            {
                _inCreatingInnerSubscriber = false;
            }
        }

        [NotNull]
        private IEasyUASubscriber CreateInnerSubscriber2()
        {
            return new UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber(AliasProvider);
        }

        [NotNull]
        private IEasyUASubscriber CreatePipeline([NotNull] IEasyUASubscriber subscriber)
        {
            // A segment may return any subscriber, including the one it received.
            foreach (var segment in _arrangePipeline)
            {
                subscriber = segment.Invoke(subscriber);
            }
            return subscriber;
        }

        /// <summary>
        /// Makes a deep clone of this object.
        /// </summary>
        /// <returns>Copy of this object.</returns>
        [NotNull]
        private EasyUASubscriberCore DeepClone()
        {
            return new EasyUASubscriberCore(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // (nothing for now)
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Occurs after deserialization has finished.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Relies on the serialization constructor having stored a non-null value. The field is
            // cleared afterwards, so it is non-null only while deserialization is in progress.
            IsolatedParameters = _deserializingIsolatedParameters!;
            _deserializingIsolatedParameters = null;
        }

        #endregion

        #region Implementation of IServiceProvider

        public override object? GetService(Type serviceType)
        {
            serviceType.RequiresNotNull(nameof(serviceType));

            if (serviceType == typeof(IAliasProvider))
            {
                return AliasProvider;
            }
            if (serviceType == typeof(IArrangePipeline<IEasyUASubscriber>))
            {
                // Plugins reach the pipeline through this service and add their own segments while
                // ActivatePlugins runs.
                return _arrangePipeline;
            }

            // Returns this outer component, not the inner pipeline, so callers and plugins always
            // go through the checks and events of this class.
            if (serviceType == typeof(IEasyUASubscriber))
            {
                return this;
            }
            // IPluginHost and IPluginManagement both resolve to the same per-instance
            // PluginManager.
            if (serviceType == typeof(IPluginHost))
            {
                return PluginManager;
            }
            if (serviceType == typeof(IPluginManagement))
            {
                return PluginManager;
            }

            // Guard against re-entry. While CreateInnerSubscriber runs, plugins or pipeline
            // segments may call back into GetService. Touching InnerSubscriber here would read the
            // same Lazy from inside its own value factory, and Lazy throws
            // InvalidOperationException in that case. Such calls get null instead.
            if (!_inCreatingInnerSubscriber)
            {
                // Reading InnerSubscriber builds the whole pipeline on first use, so a service
                // query can have that side effect.
                object? service = InnerSubscriber.GetService(serviceType);
                if (service == null)
                    return null;

                // A found service is passed through WeakWithComInterfaceFor for the requested type
                // rather than returned as is.
                return service.WeakWithComInterfaceFor(serviceType);
            }

            // This is in case the inner subscriber attempts to obtain a service while it is still being created.
            return null;
        }

        #endregion

        [NotNull]
        private PluginManager CreatePluginManager()
        {
            // Each instance has its own manager, with setups and configuration taken from its
            // instance parameters. The resolve service is shared with every other instance.
            var pluginManager = new PluginManager(SharedPluginResolveService)
            {
                PluginSetups = _instanceParameters.PluginSetups,
                ConfigurationService =
                {
                    ConfigurationParts = _instanceParameters.PluginConfigurations
                }
            };
            return pluginManager;
        }

        #region Static properties

        /// <summary>
        /// Adaptable parameters for non-isolated subscriber objects.
        /// </summary>
        [Description("Adaptable parameters for non-isolated subscriber objects.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUASubscriberAdaptableParameters))]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static EasyUASubscriberAdaptableParameters AdaptableParameters
        {
            get => _staticData.AdaptableParameters;
            set
            {
                value.RequiresNotNull(nameof(value));
                var oldValue = _staticData.AdaptableParameters;
                _staticData.AdaptableParameters = value;
                // Changes are pushed down only when a different object is assigned. Changing the
                // members of the current object, or assigning the same reference again, does not
                // propagate.
                if (!ReferenceEquals(value, oldValue))
                {
                    OnAdaptableParametersChanged();
                }
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [Description("Parameters that are always shared by all instances of the component.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUASubscriberSharedParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static EasyUASubscriberSharedParameters SharedParameters
        {
            get => _staticData.SharedParameters;
            set
            {
                value.RequiresNotNull(nameof(value));
                var oldValue = _staticData.SharedParameters;
                _staticData.SharedParameters = value;
                if (!ReferenceEquals(value, oldValue))
                {
                    OnSharedParametersChanged();
                }
            }
        }

        [NotNull]
        public static IServiceContainer SharedServiceContainer { get; } = new ServiceContainer().AsAutoAccumulating();

        [NotNull]
        public static IServiceProvider SharedServiceProvider
        {
            get
            {
                // Activation comes first, so callers never see the container before plugins and
                // shared services are added.
                EnsureStaticActivation();
                return SharedServiceContainer;
            }
        }

        /// <summary>
        /// Raised to put a log entry.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler? LogEntry;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static PluginManager SharedPluginManager => SharedLazyPluginManager.Value;

        #endregion

        #region Static methods

        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // (nothing for now)
        }

        [NotNull]
        private static PluginManager CreateSharedPluginManager()
        {
            // Reads the static SharedParameters at first use, so the values current at activation
            // time are the ones that count.
            var pluginManager = new PluginManager(SharedPluginResolveService)
            {
                PluginSetups = SharedParameters.PluginSetups,
                ConfigurationService =
                {
                    ConfigurationParts = SharedParameters.PluginConfigurations
                }
            };
            return pluginManager;
        }

        /// <summary>
        /// Ensures activation of static resources of the component.
        /// </summary>
        private static void EnsureStaticActivation()
        {
            // Locks to allow one activation per process. The flag is set before StaticActivate
            // runs. A call that re-enters on the same thread therefore returns at once, and the
            // lock allows that re-entry. StaticActivate itself re-enters through
            // SharedServiceProvider. Because the flag is set first, an exception in StaticActivate
            // is not retried on a later call.
            lock (SerializeStaticActivation)
            {
                if (_staticActivated)
                    return;

                _staticActivated = true;
                StaticActivate();
            }
        }

        private static void HookStaticEventHandlers()
        {
            // Handlers are attached once, because only StaticActivate calls this and it runs once.
            StaticStorage.Changed += StaticStorageOnChanged;

            BriviNexEventSource.Log.LogEntry += LogOnLogEntry;

            UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber.LogEntry += LogOnLogEntry;

            EasyUASubscriberEventSource.Log.LogEntry += LogOnLogEntry;
        }

        /// <summary>
        /// Entries from several event sources are handed to one FIFO queue. Handlers of the static
        /// LogEntry event then run in arrival order, off the thread that logged the entry.
        /// </summary>
        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            WaitCallback executeCallback = _ => RaiseLogEntry(logEntryEventArgs);
            FifoExecution.Queue(executeCallback);
        }

        private static void OnAdaptableParametersChanged()
        {
            // The NetSdk subscriber is activated before the value is set, in case this static
            // setter runs before any instance exists.
            UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber.EnsureStaticActivation();
            UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber.AdaptableParameters = AdaptableParameters;
        }

        private static void OnSharedParametersChanged()
        {
            UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber.EnsureStaticActivation();
            UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber.SharedParameters = SharedParameters;
        }

        [ThrowsNothing]
        private static void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
        {
            // The delegate is copied first, so a handler detaching at the same moment cannot cause
            // a null call.
            LogEntryEventHandler? handler = LogEntry;
            if (handler == null)
                return;

            // Handler failures are contained by SafeCriticalCallback, which keeps this method from
            // throwing. The sender passed to handlers is always null.
            NotifyingWidget.SafeCriticalCallback(handler.GetType().ToString() ?? "", () => handler(null, eventArgs));
        }

        private static void StaticActivate()
        {
            HookStaticEventHandlers();

            // Set up the static service container that will be the base for subscriber instances.

            // First assign services that are unaffected by the plugins...
            SharedServiceContainer.AddService(typeof(BriviNex.BaseLib.Timing.ITiming), BriviNex.BaseLib.Timing.SystemTiming.Instance);

            // Plugins are activated after the timing service is registered, so they can obtain it.
            // They are activated before the logging invoker exists. Reading SharedServiceProvider
            // here re-enters EnsureStaticActivation, which returns early because the flag is
            // already set.
            SharedPluginManager.ActivatePlugins(SharedServiceProvider, SharedServiceContainer);

            // Log entries given to this invoker go to BriviNexEventSource as external entries.
            SharedServiceContainer.AddService(typeof(BriviNex.BaseLib.Instrumentation.Internal.ILoggingInvoker), new BriviNex.BaseLib.Instrumentation.Internal.ActionDefinedLoggingInvoker(
                args => BriviNexEventSource.Log.ExternalLogEntry(args)));

            // Also set up the static settings in the concrete subscriber implementation.
            UA.Implementation.NetSdk.PubSub.UAEasyPubSubEngine.StaticServiceProvider = SharedServiceContainer;
            // The engine must receive the service provider before the NetSdk subscriber activates.
            // The parameters are then pushed down, as they are on later changes.
            UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber.EnsureStaticActivation();
            UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber.AdaptableParameters = AdaptableParameters;
            UA.Implementation.NetSdk.PubSub.NetSdkEasyUASubscriber.SharedParameters = SharedParameters;
        }

        /// <summary>
        /// Another static storage may replace the data object. The field is re-read on each change
        /// so that static properties use the current storage.
        /// </summary>
        private static void StaticStorageOnChanged([CanBeNull] object? sender, [NotNull] EventArgs eventArgs)
        {
            _staticData = StaticStorage.Value<EasyUASubscriberStaticData>();
        }

        #endregion

        private class StaticPluginResolveService : IPluginResolveService
        {
            /// <summary>
            /// Unknown URIs return null rather than a failure. Each call creates a new plugin
            /// instance.
            /// </summary>
            public ValueResult<IPlugin>? ResolvePlugin(string uriString)
            {
                switch (uriString)
                {
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAComplexDataSubscriber":
                        return ValueResult.Success<IPlugin>(new UAComplexDataSubscriberPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAXmlSchemaDts":
                        return ValueResult.Success<IPlugin>(new UAXmlSchemaDtsPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAOpcBinaryDts":
                        return ValueResult.Success<IPlugin>(new UAOpcBinaryDtsPlugin());
                    case "http://brivinex.com/Plugins/CertificateSecurity":
                        return ValueResult.Success<IPlugin>(new CertificateSecurityPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction":
                        return ValueResult.Success<IPlugin>(new UAConsoleInteractionPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction":
                        // This plugin lives in a separate assembly and is loaded by name at run
                        // time. A load failure comes back as a failure result instead of an
                        // exception.
                        Exception? exception = TypeUtilities.EnrichedTryGetType(
                            "BriviNex.EasyOpc.UA.Forms.Plugins.WindowsFormsInteraction.UAWindowsFormsInteractionPlugin, BriviNex.EasyOpcForms",
                            true, out Type type);
                        if (exception != null)
                        {
                            return ValueResult.Failure<IPlugin>(exception);
                        }
                        return ValueResult.Success<IPlugin>((IPlugin) Activator.CreateInstance(type)!);
                }
                return null;
            }
        }
    }
}
