/*
 * Wraps a chain of inner Sparkplug consumers, built in CreateInnerConsumer, and passes every
 * subscribe, unsubscribe and publish call on to it. Before forwarding a publish or subscribe call,
 * it fills a missing host descriptor with ImplicitHostDescriptor. Notifications raised by the
 * inner chain are re-raised from this object's own events with this object as the sender. Every
 * constructor first runs Construct to build a fresh chain, then copies or restores only the
 * implicit host descriptor. Disposing disposes the chain, and license data is looked up from the
 * chain the first time it is asked for.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.Serialization;
using Microsoft.Extensions.DependencyInjection;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    [DisplayName(@"Easy Sparkplug Consumer Core")]
    [Serializable]
    [ExceptionContractAnnotation(true)]
    public class EasySparkplugConsumerCore :
        NotifyingWidget, IEasySparkplugConsumer, IEasySparkplugNotificationEvents, ILicenseInfoProvider
    {
        /// <summary>
        /// Lets Dispose pass Dispose on to the inner consumer at most once, however often Dispose
        /// is called.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        /// <summary>
        /// Set only in Construct, through the InnerConsumer setter, which rejects null; every
        /// consumer operation is forwarded here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasySparkplugConsumer _innerConsumer;

        /// <summary>
        /// Created in Construct after the inner consumer exists, because its factory reads
        /// InnerConsumer; the lookup runs only on first use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<ILicenseInfoProvider> _lazyConsumerLicenseInfoProvider;

        /// <summary>
        /// The initializer runs before any constructor body, so each instance starts with its own
        /// default descriptor, which the copy and deserialization constructors then replace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private SparkplugHostDescriptor _implicitHostDescriptor = DefaultImplicitHostDescriptor;


        [ThrowsNothing]
        public EasySparkplugConsumerCore()
        {
            Construct();
        }

        /// <summary>
        /// Copy constructor: the base copies its own state, and Construct builds a new inner chain
        /// rather than sharing the source's. Event subscribers are not carried over, because
        /// Construct wires up only this instance's relays.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugConsumerCore([NotNull] EasySparkplugConsumerCore consumerCore)
            : base(Always.PassThroughNonNull(consumerCore, nameof(consumerCore)))
        {
            Construct();

            // Copies the descriptor through its copy constructor, so the clone and the source hold
            // separate descriptor objects.
            this.ImplicitHostDescriptor = new SparkplugHostDescriptor(consumerCore.ImplicitHostDescriptor);
        }

        /// <summary>
        /// The component is added to the container only after Construct, so the container receives
        /// a fully built instance.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugConsumerCore([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));

            Construct();

            container.Add(this);
        }

        /// <summary>
        /// Deserialization constructor. The inner chain and the NonSerialized events are not
        /// stored, so Construct rebuilds the chain and the events start with no subscribers.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasySparkplugConsumerCore(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Construct();

            // The key must match the name that GetObjectData writes.
            this.ImplicitHostDescriptor = info.GetObjectNotNull<SparkplugHostDescriptor>(nameof(EasySparkplugConsumerCore.ImplicitHostDescriptor));
        }

        /// <summary>
        /// Gets the default value of <see cref="ImplicitHostDescriptor"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static SparkplugHostDescriptor DefaultImplicitHostDescriptor
        {
            get
            {
                // Each read builds a new descriptor pointing at SparkplugBrokerDescriptor.Local,
                // so a caller that changes the returned object cannot alter the default.
                return new SparkplugHostDescriptor
                {
                    ConnectionDescriptor = SparkplugBrokerDescriptor.Local
                };
            }
        }


        /// <summary>
        /// Used by PublishPayload, SubscribeMetric and SubscribePayload whenever their arguments
        /// carry a null host descriptor; the setter rejects null.
        /// </summary>
        [Description(@"An implicit host descriptor, used when the host descriptor is not specified explicitly.")]
        [DisplayName(@"Implicit Host Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public SparkplugHostDescriptor ImplicitHostDescriptor
        {
            [ThrowsNothing]
            get { return _implicitHostDescriptor; }

            [Throws(typeof(ArgumentNullException))]
            set { _implicitHostDescriptor = Always.PassThroughNonNull(value, nameof(value)); }
        }


        [ThrowsNothing]
        public override object Clone()
        {
            // Clone returns a deep copy made through the copy constructor.
            return DeepClone();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // Beyond the base state, only the descriptor is written, under the key the
            // deserialization constructor reads.
            info.AddValue(nameof(ImplicitHostDescriptor), this.ImplicitHostDescriptor);
        }


        /// <summary>
        /// The inner consumer is disposed only on the disposing path; the base Dispose always runs,
        /// including on repeated calls.
        /// </summary>
        [ThrowsNothing]
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                    InnerConsumer.Dispose();

                _disposed = true;
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// The order matters: the inner consumer must exist before handlers are attached to it and
        /// before the lazy factory can refer to it.
        /// </summary>
        [ThrowsNothing]
        private void Construct()
        {
            this.InnerConsumer = CreateInnerConsumer();

            // The relays drop the inner sender, so subscribers see this wrapper as the source of
            // each notification.
            this.InnerConsumer.MetricNotification += (sender, args) => OnMetricNotification(args);
            this.InnerConsumer.PayloadNotification += (sender, args) => OnPayloadNotification(args);

            this._lazyConsumerLicenseInfoProvider =
                new Lazy<ILicenseInfoProvider>(() => InnerConsumer.GetService<ILicenseInfoProvider>());
        }


        /// <summary>
        /// The chain is built innermost first: the basic consumer, then the licensing layer, then
        /// the notifying layer, with this object given to the outer two. Calls from this class
        /// enter the chain at the notifying layer.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private IEasySparkplugConsumer CreateInnerConsumer()
        {
            return
                new Implementation.NotifyingEasySparkplugConsumer(
                    new Implementation.InstanceLicensingEasySparkplugConsumer(
                        new Implementation.BasicEasySparkplugConsumer(), this), this);
        }


        [NotNull]
        [ThrowsNothing]
        private EasySparkplugConsumerCore DeepClone()
        {
            return new EasySparkplugConsumerCore(this);
        }


        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }


        #region Internal member functions (designer)

        [ThrowsNothing]
        private void ResetImplicitHostDescriptor()
        {
            // Designer reset: assigns a newly built default descriptor.
            this.ImplicitHostDescriptor = DefaultImplicitHostDescriptor;
        }


        /// <summary>
        /// Each read of DefaultImplicitHostDescriptor yields a new object, so the result depends on
        /// how SparkplugHostDescriptor defines !=.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeImplicitHostDescriptor()
        {
            return this.ImplicitHostDescriptor != DefaultImplicitHostDescriptor;
        }

        #endregion Internal member functions (designer)


        #region IServiceProvider interface implementation

        /// <summary>
        /// Requests for IEasySparkplugConsumer and ILicenseInfoProvider return this wrapper rather
        /// than an inner layer; any other service type is resolved by the inner chain.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            if (serviceType == typeof(IEasySparkplugConsumer))
                return this;

            if (serviceType == typeof(ILicenseInfoProvider))
                return this;

            return InnerConsumer.GetService(serviceType);
        }

        #endregion IServiceProvider interface implementation


        #region IEasySparkplugConsumer Members

        [Throws(typeof(ObjectDisposedException))]
        public void PublishPayload(SparkplugPayloadPublicationArguments payloadPublicationArguments)
        {
            Always.RequiresNotNull(payloadPublicationArguments, nameof(payloadPublicationArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The caller's arguments are left unchanged; instead a copy carrying
            // ImplicitHostDescriptor is forwarded. By default that copy targets
            // SparkplugBrokerDescriptor.Local.
            if (payloadPublicationArguments.HostDescriptor.IsNull)
            {
                payloadPublicationArguments = new SparkplugPayloadPublicationArguments(payloadPublicationArguments)
                {
                    HostDescriptor = ImplicitHostDescriptor
                };
            }
            InnerConsumer.PublishPayload(payloadPublicationArguments);
        }

        /// <summary>
        /// Returns the handle issued by the inner consumer, which UnsubscribeMetric later accepts.
        /// </summary>
        [Throws(typeof(ObjectDisposedException))]
        public int SubscribeMetric(EasySparkplugMetricSubscriptionArguments metricSubscriptionArguments)
        {
            Always.RequiresNotNull(metricSubscriptionArguments, nameof(metricSubscriptionArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Same substitution as in PublishPayload: a copy is made only when the host descriptor
            // is null.
            if (metricSubscriptionArguments.HostDescriptor.IsNull)
            {
                metricSubscriptionArguments = new EasySparkplugMetricSubscriptionArguments(metricSubscriptionArguments)
                {
                    HostDescriptor = ImplicitHostDescriptor
                };
            }
            return InnerConsumer.SubscribeMetric(metricSubscriptionArguments);
        }

        [Throws(typeof(ObjectDisposedException))]
        public int SubscribePayload(EasySparkplugPayloadSubscriptionArguments payloadSubscriptionArguments)
        {
            Always.RequiresNotNull(payloadSubscriptionArguments, nameof(payloadSubscriptionArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Same substitution as in PublishPayload: a copy is made only when the host descriptor
            // is null.
            if (payloadSubscriptionArguments.HostDescriptor.IsNull)
            {
                payloadSubscriptionArguments = new EasySparkplugPayloadSubscriptionArguments(payloadSubscriptionArguments)
                {
                    HostDescriptor = ImplicitHostDescriptor
                };
            }
            return InnerConsumer.SubscribePayload(payloadSubscriptionArguments);
        }

        /// <summary>
        /// The unsubscribe methods check only for disposal; any checks on handles are left to the
        /// inner consumer.
        /// </summary>
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeAllMetrics()
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerConsumer.UnsubscribeAllMetrics();
        }

        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeAllPayloads()
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerConsumer.UnsubscribeAllPayloads();
        }

        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeMetric(int metricSubscriptionHandle)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerConsumer.UnsubscribeMetric(metricSubscriptionHandle);
        }

        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribePayload(int payloadSubscriptionHandle)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerConsumer.UnsubscribePayload(payloadSubscriptionHandle);
        }

        #endregion

        #region IEasySparkplugNotificationEvents Members

        /// <summary>
        /// Not serialized, so a deserialized or cloned instance starts with no subscribers.
        /// </summary>
        [Description(@"Raised for notifications related to subscribed Sparkplug metric.")]
        [DisplayName(@"Metric Notification")]
        [field: NonSerialized]
        public event EasySparkplugMetricNotificationEventHandler MetricNotification;

        [Description(@"Raised for notifications related to subscribed Sparkplug payload.")]
        [DisplayName(@"Payload Notification")]
        [field: NonSerialized]
        public event EasySparkplugPayloadNotificationEventHandler PayloadNotification;

        #endregion

        #region Event firing methods

        /// <summary>
        /// Called from the relay that Construct attaches to the inner consumer; derived classes can
        /// override it to intercept notifications.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected virtual void OnMetricNotification([NotNull] EasySparkplugMetricNotificationEventArgs e)
        {
            // Preconditions
            Always.RequiresNotNull(e, nameof(e));

            // Body
            MetricNotification?.Invoke(this, e);
        }

        /// <summary>
        /// Called from the payload relay attached in Construct.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected virtual void OnPayloadNotification([NotNull] EasySparkplugPayloadNotificationEventArgs e)
        {
            // Preconditions
            Always.RequiresNotNull(e, nameof(e));

            // Body
            PayloadNotification?.Invoke(this, e);
        }

        #endregion

        #region Private properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        private IEasySparkplugConsumer InnerConsumer
        {
            get { return _innerConsumer; }
            // Rejects null, so InnerConsumer can be dereferenced without checks after Construct
            // has run.
            set { _innerConsumer = Check.PassThroughNonNull(value, nameof(value)); }
        }

        #endregion

        #region ILicenseInfoProvider implementation

        /// <summary>
        /// When no license provider is available, the property returns a new empty dictionary
        /// rather than null.
        /// </summary>
        [Description(@"Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName(@"License Info")]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.83.473.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public StringObjectDictionary LicenseInfo => ConsumerLicenseInfoProvider?.Order().LicenseInfo ?? new StringObjectDictionary();


        /// <summary>
        /// The first read asks the inner chain for the service, and that result, null included, is
        /// cached by the Lazy for later reads.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private ILicenseInfoProvider ConsumerLicenseInfoProvider => _lazyConsumerLicenseInfoProvider.Value;

        #endregion


        /// <summary>
        /// Calls EnsureStaticActivation, which does nothing here, and returns the one static
        /// container.
        /// </summary>
        [NotNull]
        public static IServiceProvider SharedServiceProvider
        {
            [ThrowsNothing]
            get
            {
                EnsureStaticActivation();
                return SharedServiceContainer;
            }
        }

        [ThrowsNothing]
        private static void EnsureStaticActivation()
        {
        }


        /// <summary>
        /// Created once, when the type is initialized, and shared by every instance; it is wrapped
        /// with AsAutoAccumulating.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static IServiceContainer SharedServiceContainer { get; } =
            new ServiceContainer().AsAutoAccumulating();
    }
}
