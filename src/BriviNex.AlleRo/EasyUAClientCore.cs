using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Provides services to automation clients for connecting to OPC servers, browsing the address space and
    /// reading and writing variables and their attributes.
    /// </summary>
    /// <remarks>
    /// This is the multi-targeted non-visual component class to be instantiated by client applications.
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("The core part of the EasyUAClient object.")]
    [DisplayName("AlleRo Client Core")]
    public partial class EasyUAClientCore : NotifyingWidget, IEasyUAClient, IEasyUAClientSettings, ILicenseInfoProvider, IValueEquatable

    {
        /// <summary>
        /// Shared default alias provider. ResetAliasProvider and ShouldSerializeAliasProvider
        /// compare against this exact reference, so a different provider object with equal content
        /// still counts as non-default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly IAliasProvider DefaultAliasProvider
            = AliasingManagement.Instance.AliasRepository;

        /// <summary>
        /// True if this component has already been disposed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        /// <summary>
        /// Holds the deserialized isolated parameters from the deserializing constructor until
        /// OnDeserializedMethod assigns them through the IsolatedParameters setter. It is null at
        /// all other times.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private EasyUAClientAdaptableParameters _deserializingIsolatedParameters;

        /// <summary>
        /// True only while CreateInnerClient runs. GetService checks it and then returns null
        /// instead of forwarding to InnerClient. Forwarding would read the Lazy value from inside
        /// its own value factory, and the default Lazy mode throws InvalidOperationException on
        /// that recursion.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inCreatingInnerClient;

        /// <summary>
        /// Inner client where the actual functionality resides.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IEasyUAClient> _lazyInnerClient;

        /// <summary>
        /// The model provider and its change notifier are created together in one Lazy, so both
        /// come from the same underlying provider. The caching choice is made on first access.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<(IUAReadOnlyModelProvider readOnlyModelProvider, IUANotifyModelChange notifyModelChange)>
            _lazyReadOnlyModelProviderAndNotifyModelChange;

        /// <summary>
        /// Set by Construct and replaced through the InstanceParameters setter, which rejects null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAClientInstanceParameters _instanceParameters;

        /// <summary>
        /// Plain backing field. Copied into the inner client's settings only once, when the inner
        /// client is created.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isolated;

        /// <summary>
        /// Set by Construct; after deserialization it is set again in OnDeserializedMethod.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAClientAdaptableParameters _isolatedParameters;

        /// <summary>
        /// License info provider of the inner client.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<ILicenseInfoProvider> _lazyClientLicenseInfoProvider;

        /// <summary>
        /// Plugin manager for plugins for individual client instances.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<PluginManager> _lazyPluginManager;

        /// <summary>
        /// The default (initial value) of the <see cref="Isolated"/> property.
        /// </summary>
        public const bool DefaultIsolated = false;

        /// <summary>
        /// Gets or sets the <see cref="IAliasProvider"/> to be used for resolving aliases by this component.
        /// </summary>                
        [Description("The alias provider to be used for resolving aliases by this component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Alias Provider")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public IAliasProvider AliasProvider
        {
            [ThrowsNothing]
            get { return _aliasProvider; }
            // A null value throws ArgumentNullException, so the provider is never null.
            [Throws(typeof(ArgumentNullException))]
            set { _aliasProvider = Always.PassThroughNonNull(value); }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the component will deliver all notifications in a queued manner.
        /// </summary>
        /// <seealso cref="NotifyingWidget.QueueNotifications"/>
        [DefaultValue(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Determines whether the component will deliver all notifications in a queued manner.")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public new bool QueueNotifications
        {
            get { return base.QueueNotifications; }
            set { base.QueueNotifications = value; }
        }

        // -- Operations --

        /// <summary>
        /// Resets the settings, i.e. all properties, of this component to the default values.
        /// </summary>
        [ThrowsNothing]
        public void Reset()
        {
            // Resets only the instance parameters, isolation and the isolated parameters.
            // AliasProvider and QueueNotifications keep their current values.
            ResetInstanceParameters();
            Isolated = false;
            ResetIsolatedParameters();
        }

        /// <summary>
        /// Returns string representation of the object instance.
        /// </summary>
        /// <returns>String representation of the object instance.</returns>
        [ThrowsNothing]
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{{Isolated={0}}}", Isolated);
        }

        /// <summary>
        /// Returns whether this object has equal value to the specified object.
        /// </summary>
        /// <param name="other">Other object to compare to.</param>
        /// <returns>True if this object has equal value to the specified object, false otherwise.</returns>
        /// <seealso cref="System.IEquatable{T}"/>
        [ThrowsNothing]
        public bool ValueEquals([CanBeNull] EasyUAClientCore other)
        {
            // Value equality covers the base state, the instance parameters, the Isolated flag and
            // the isolated parameters. AliasProvider is not compared.
            if (other == null)
                return false;
            if (other == this)
                return true;
            // The nested ifs act as a chain of ANDs: every comparison must hold to reach "return
            // true".
            if (base.ValueEquals(other))
            if (InstanceParameters.Equals(other.InstanceParameters))
            if (Isolated.Equals(other.Isolated))
            if (IsolatedParameters.Equals(other.IsolatedParameters))
                return true;
            return false;
        }

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone gets new parameter objects and a
            // fresh, not-yet-created inner client.
            return DeepClone();
        }

        /// <summary>
        /// Implements <see cref="ISerializable.GetObjectData"/>.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // These keys must match the names read by the deserializing constructor.
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("Isolated", Isolated);
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }

        /// <summary>
        /// Returns whether this object has equal value to the specified object.
        /// </summary>
        /// <param name="other">Other object to compare to.</param>
        /// <returns>True if this object has equal value to the specified object, false otherwise.</returns>
        /// <seealso cref="System.IEquatable{T}"/>
        [ThrowsNothing]
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Requires the exact runtime type, so an instance of a derived class never equals a
            // base instance, and the other way round.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((EasyUAClientCore)other);
        }

        // -- Widget overrides --

        /// <summary>
        /// Method that is called when a callback error occurs.
        /// </summary>
        /// <remarks>
        /// Callback errors can be handled by processing them in this method in a widget-specific
        /// way. The default implementation processes the error by delivering it as a
        /// <see cref="CallbackErrorEventHandler"/> to subscribed subscribers.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        protected override void CallbackError(string name, Exception exception)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(exception, nameof(exception));

            base.CallbackError(name, exception);

            // Logged after the base delivers the error to subscribers. A null exception Source is
            // logged as "??".
            EasyUAClientEventSource.Log.CallbackError(name, exception.GetType() + "", exception.Source ?? "??", exception.GetDescendLines());
        }

        /// <summary>
        /// Disposes the component and all its owned resources.
        /// </summary>
        /// <remarks>
        /// When overriding this method, always call the base method.
        /// In the override, release only unmanaged resources. (In a
        /// non-managed language, usually the body of the destructor.)
        /// </remarks>
        /// <param name="disposing">True if deterministic disposing is requested, false otherwise.</param>
        [ThrowsNothing]
        protected override void Dispose(bool disposing)
        {
            // The guard keeps the inner client from being disposed twice. The base Dispose still
            // runs on every call.
            if (! _disposed)
            {
                if (disposing)
                {
                    // ValueOrDefault disposes the inner client only if it was already created.
                    // This avoids building the whole pipeline just to tear it down.
                    _lazyInnerClient.ValueOrDefault()?.Dispose();
                }
                _disposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method that is called when the notification enqueuing overflows because memory at disposal required
        /// exceeds the preset limit.
        /// </summary>
        /// <param name="boundedQueueCapacity">Capacity of the bounded queue.</param>
        /// <remarks>
        /// Override this method to allow event aggregation during the overflow condition. The notification is
        /// still queued when this method is called.
        /// </remarks>
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNotificationEnqueuerOverflow([ValueLimits(1, Int32.MaxValue)] int boundedQueueCapacity)
        {
            // The base handles the overflow first; the overflow is logged afterwards.
            base.OnNotificationEnqueuerOverflow(boundedQueueCapacity);
            EasyUAClientEventSource.Log.CallbackEnqueuerOverflow(boundedQueueCapacity);
        }

        /// <summary>
        /// Method that is called as soon as normal operation of the notification enqueuing can resume, i.e.
        /// as soon as at disposal required memory falls below the preset limit
        /// </summary>
        /// <param name="overflowCount">
        /// Count of notifications that were dismissed during the last occurrence of overflow condition.
        /// Expected only if overflow actually did occur, of course.
        /// </param>
        /// <remarks>
        /// Override this method to allow notification of event aggregation during the overflow condition.
        /// Unless dismissed because of other reasons, the notification is already enqueued when this method is called.
        /// </remarks>
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNotificationEnqueuerOverflowClearing(
            [ValueLimits(1, Int64.MaxValue)] long overflowCount)
        {
            // The base handles the clearing first; the dismissed count is logged afterwards.
            base.OnNotificationEnqueuerOverflowClearing(overflowCount);
            EasyUAClientEventSource.Log.CallbackEnqueuerOverflowClearing(overflowCount);
        }

        /// <summary>
        /// When overridden in a specific widget, reads the element contents from the specified
        /// <see cref="System.Xml.XmlReader"/>.
        /// </summary>
        /// <param name="reader">The XML reader to read element contents from.</param>
        /// <remarks>
        /// Always call the base method to deserialize at least some of the base details.
        /// The version information in the instance data was already read before this method is called.
        /// </remarks>
        [Throws(typeof(XmlException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // XmlReader is forward-only, so the elements must be read in the same order
            // WriteXmlElement writes them. A missing element falls back to the given default.
            InstanceParameters = reader.DeserializeWithDefault<EasyUAClientInstanceParameters>(
                "InstanceParameters", XmlNs, EasyUAClientInstanceParameters.Default);
            // An absent Isolated element reads as false, which matches the default WriteXmlElement
            // omits.
            Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", XmlNs, false);
            // Assigned through the setter, so a null result would throw ArgumentNullException.
            IsolatedParameters = reader.DeserializeWithDefault<EasyUAClientAdaptableParameters>(
                "IsolatedParameters", XmlNs, EasyUAClientAdaptableParameters.Default);
        }

        /// <summary>
        /// Method that is called when a send callback error occurs.
        /// </summary>
        /// <remarks>
        /// Send callback errors can be handled by processing them in this method in a widget-specific
        /// way. The default implementation processes the error by delivering it as a
        /// <see cref="SendCallbackErrorEventHandler"/> to subscribed subscribers.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        protected override void SendCallbackError(string name, Exception exception)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(exception, nameof(exception));

            base.SendCallbackError(name, exception);

            // Same logging pattern as CallbackError, for errors raised while sending.
            EasyUAClientEventSource.Log.SendCallbackError(name, exception.GetType() + "", exception.Source ?? "??", exception.GetDescendLines());
        }

        /// <summary>
        /// When overridden in a specific widget, writes the element contents to the specified
        /// <see cref="System.Xml.XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The XML writer to write element contents to.</param>
        /// <remarks>
        /// Always call the base method to serialize at least some of the base details.
        /// </remarks>
        [Throws(typeof(XmlException))]
        [Throws(typeof(EncoderFallbackException))]
        [Throws(typeof(ArgumentNullException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Elements equal to the default are left out; ReadXmlElement supplies the same
            // defaults when reading back.
            writer.SerializeWithDefault(
                "InstanceParameters", XmlNs, InstanceParameters, EasyUAClientInstanceParameters.Default);
            writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs, Isolated, false);
            writer.SerializeWithDefault(
                "IsolatedParameters", XmlNs, IsolatedParameters, EasyUAClientAdaptableParameters.Default);
        }

        // -- Properties --

        /// <summary>
        /// XML namespace of the data contract of this type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return this.DataContractStaticNamespace(); }
        }

        // -- Construction and destruction --

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyUAClientCore()
        {
            // All construction paths call Construct before anything else that touches the lazies
            // or the parameters.
            Construct();
        }

        /// <summary>
        /// Constructor with <see cref="EasyUAClientCore"/> instance to be cloned.
        /// </summary>
        /// <param name="client"><see cref="EasyUAClientCore"/> instance to be cloned.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAClientCore([NotNull] EasyUAClientCore client) : base(Always.PassThroughNonNull(client))
        {
            // Construct must run first because it resets the parameters. The copied values are
            // assigned afterwards. New parameter objects are created, so the clone does not share
            // mutable parameters with the source.
            Construct();
            InstanceParameters = new EasyUAClientInstanceParameters(client.InstanceParameters);
            IsolatedParameters = new EasyUAClientAdaptableParameters(client.IsolatedParameters);
            Isolated = client.Isolated;
        }

        /// <summary>
        /// Constructor used when the widget is live-bound to a container (e.g. in a Windows Forms designer).
        /// </summary>
        /// <param name="container">The containing <see cref="IContainer"/>.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAClientCore([NotNull] IContainer container)
        {
            // Checked before Construct, so a null container fails without building any state.
            Always.RequiresNotNull(container, nameof(container));
            Construct();
            // Adding to the container ties this component's disposal to the container.
            container.Add(this);
        }

        /// <summary>
        /// Constructor used in deserialization.
        /// </summary>
        /// <param name="info">SerializationInfo object.</param>
        /// <param name="context">StreamingContext object.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyUAClientCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info), context)
        {
            // Isolated parameters are not assigned here. They are parked in
            // _deserializingIsolatedParameters and applied in OnDeserializedMethod, after the
            // whole object graph has been deserialized.
            Construct();
            InstanceParameters = info.GetObjectNotNull<EasyUAClientInstanceParameters>("InstanceParameters");
            Isolated = info.GetObject<bool>("Isolated");
            _deserializingIsolatedParameters
                = info.GetObjectNotNull<EasyUAClientAdaptableParameters>("IsolatedParameters");
        }

        // -- Initialization and finalization --

        /// <summary>
        /// Actual construction - subroutine of the constructor.
        /// </summary>
        [ThrowsNothing]
        private void Construct()
        {
            // The inner client is built on first use, not during construction. Plugin activation
            // and the pipeline therefore see the settings as they stand at that first use.
            _lazyInnerClient = new Lazy<IEasyUAClient>(CreateInnerClient);
            // Reading the license provider forces creation of the inner client.
            _lazyClientLicenseInfoProvider = new Lazy<ILicenseInfoProvider>(
                () => InnerClient.GetService<ILicenseInfoProvider>());
            _lazyPluginManager = new Lazy<PluginManager>(CreatePluginManager);
            _lazyReadOnlyModelProviderAndNotifyModelChange =
                new Lazy<(IUAReadOnlyModelProvider readOnlyModelProvider, IUANotifyModelChange notifyModelChange)>(CreateReadOnlyModelProviderAndNotifyModelChange);

            // Static activation must happen before any instance is usable. It hooks logging and
            // pushes the shared parameters into the engine.
            EnsureStaticActivation();

            // Initialize the settings.
            QueueNotifications = true;
            // Reset assigns the Default parameter objects. The next two lines then replace them
            // with copies of the Initial values, which the static constructor bound from
            // configuration.
            Reset();

            // Establish the design-time values of the design-time properties.
            _instanceParameters = new EasyUAClientInstanceParameters(InitialInstanceParameters);
            // These are copies, so changing this instance's parameters never alters the static
            // Initial objects.
            _isolatedParameters = new EasyUAClientAdaptableParameters(InitialIsolatedParameters);
        }

        /// <summary>
        /// Creates the inner client.
        /// </summary>
        /// <returns>The inner client.</returns>
        [NotNull]
        [ThrowsNothing]
        private IEasyUAClient CreateInnerClient()
        {
            // While this flag is set, GetService answers only for its own services. It does not
            // forward to the client that is being built.
            _inCreatingInnerClient = true;
            try
            {
                // CreatePipeline wraps segments in list order, so the first segment added wraps
                // the engine directly and the last one becomes the outermost. Resulting chain from
                // the inside out: engine, error enhancing, plugin segments, instance licensing,
                // operation licensing, alias resolving, enqueuing. Notifying is added last,
                // outside the pipeline.
                _arrangePipeline.AddSegment(CreateErrorEnhancingClient);

                // Activate all plugins associated with the object.
                PluginManager.ActivatePlugins(this, ServiceContainer);

                _arrangePipeline.AddSegment(client => new InstanceLicensingEasyUAClient(client, this));
                _arrangePipeline.AddSegment(client => new OperationLicensingEasyUAClient(client, this));
                _arrangePipeline.AddSegment(client => new AliasResolvingEasyUAClient(client, AliasProvider));
                _arrangePipeline.AddSegment(CreateEnqueuingClient);

                // The engine is created only after all segments are registered. Registration only
                // records factories, and nothing is wrapped until CreatePipeline runs.
                IEasyUAClient innerClient = CreateInnerClient2();

                // Create the pipeline, if defined.
                innerClient = CreatePipeline(innerClient);

                // Apply settings that need to be applied after the client is created.
                IEasyUAClientSettings innerClientSettings = innerClient.GetService<IEasyUAClientSettings>();
                // Settings are pushed to whichever member of the pipeline exposes
                // IEasyUAClientSettings. If none does, they are not applied. Later changes to this
                // component's properties are not forwarded here.
                if (innerClientSettings != null)
                {
                    innerClientSettings.InstanceParameters = _instanceParameters;
                    innerClientSettings.Isolated = _isolated;
                    innerClientSettings.IsolatedParameters = _isolatedParameters;
                }

                // The notifying wrapper is outermost, so every call and event passes through it
                // last.
                innerClient = new NotifyingEasyUAClient(innerClient, this);

                return innerClient;
            }
            finally
            {
                // Runs in finally so the flag is cleared even when creation throws. Otherwise
                // GetService would keep returning null for forwarded services.
                _inCreatingInnerClient = false;
            }
        }

        /// <summary>
        /// Creates the inner client.
        /// </summary>
        /// <returns>The inner client.</returns>
        [NotNull]
        [ThrowsNothing]
        private IEasyUAClient CreateInnerClient2()
        {
            // Only one engine is registered. The empty-list branch returns an
            // UnsupportedEasyUAClient instead of throwing.
            var engineOptions = new List<IEasyUAClient>();
            engineOptions.Add(new NetSdkEasyUAClient(this, AliasProvider));

            int engineOptionsCount = engineOptions.Count;
            if (engineOptionsCount == 0)
                return new UnsupportedEasyUAClient();
            else
                return engineOptions[0];
        }

        /// <summary>
        /// Pipeline segment that wraps the client it receives in an ErrorEnhancingEasyUAClient.
        /// </summary>
        private IEasyUAClient CreateErrorEnhancingClient(IEasyUAClient client)
=> new ErrorEnhancingEasyUAClient(client);

        /// <summary>
        /// Pipeline segment that wraps the client it receives in an EnqueuingEasyUAClient. It is
        /// added last, so it is the outermost pipeline segment.
        /// </summary>
        private IEasyUAClient CreateEnqueuingClient(IEasyUAClient client)
=> new EnqueuingEasyUAClient(client);

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        [NotNull]
        [ThrowsNothing]
        private EasyUAClientCore DeepClone()
        {
            // A deep copy via the copy constructor, as opposed to MemberwiseClone.
            return new EasyUAClientCore(this);
        }

        // -- Internals --

        /// <summary>
        /// Method invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // -- Handling of events --

        /// <summary>
        /// Deserialization callback method.
        /// </summary>
        /// <param name="context">Context.</param>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // The setter throws if the field is null. The field is then cleared so the
            // deserialized object is no longer held.
            IsolatedParameters = _deserializingIsolatedParameters;
            _deserializingIsolatedParameters = null;
        }

        // -- Visual designer support --

        /// <summary>
        /// Resets the <see cref="AliasProvider"/> property.
        /// </summary>
        [ThrowsNothing]
        private void ResetAliasProvider()
        {
            // Restores the exact shared repository instance, which makes
            // ShouldSerializeAliasProvider return false again.
            AliasProvider = DefaultAliasProvider;
        }

        /// <summary>
        /// Queries whether the <see cref="AliasProvider"/> property needs to be serialized.
        /// </summary>
        /// <returns>True if the property value needs to be serialized, false otherwise.</returns>
        [ThrowsNothing]
        private bool ShouldSerializeAliasProvider()
        {
            // A reference comparison: any other provider instance is serialized.
            return AliasProvider != DefaultAliasProvider;
        }

        // -- Methods --

        #region Global

        /// <summary>
        /// Discovers OPC-UA servers available on the local host.
        /// </summary>
        /// <returns>
        /// Discovery element collection.
        /// </returns>
        [Throws(typeof(ObjectDisposedException))]
        [NotNull, ItemNotNull]
        public UADiscoveryElementCollection DiscoverLocalServers()
        {
            Always.RequiresState(!IsDisposed);

            // The discovery host is taken from this instance's parameters, not from the shared
            // ones.
            return IEasyUAClientExtension.DiscoverLocalServers(this, InstanceParameters.DiscoveryHost);
        }

        /// <summary>
        /// Discovers OPC-UA servers available on the network.
        /// </summary>
        /// <returns>
        /// Discovery element collection.
        /// </returns>
        /// <remarks>
        /// Discovery occurs using host list in <see cref="InstanceParameters"/> and guided by their settings.
        /// </remarks>
        /// <overloads>
        /// There are several overloads of this method.
        /// </overloads>
        [Throws(typeof(ObjectDisposedException))]
        [NotNull, ItemNotNull]
        public UADiscoveryElementCollection DiscoverNetworkServers()
        {
            Always.RequiresState(!IsDisposed);

            // Delegates with an empty capability filter.
            return DiscoverNetworkServers(Array.Empty<string>());
        }

        /// <summary>
        /// Discovers OPC-UA servers available on the network.
        /// </summary>
        /// <param name="serverCapabilityFilter">Restricts the results returned from the query to servers having specific capabilities.</param>
        /// <returns>
        /// Discovery element collection.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Discovery occurs using host list in <see cref="InstanceParameters"/> and guided by their settings.
        /// </para>
        /// <para>
        /// Refer to OPC Specifications for standard values for <see cref="UADiscoveryElement.ServerCapabilities"/>.
        /// </para>
        /// </remarks>
        [Throws(typeof(ObjectDisposedException))]
        [NotNull, ItemNotNull]
        public UADiscoveryElementCollection DiscoverNetworkServers(
            [NotNull] [ItemNotNull] IEnumerable<string> serverCapabilityFilter)
        {
            // RequiresAllNotNull rejects both a null sequence and any null element. This is
            // checked before the disposed state.
            Always.RequiresAllNotNull(serverCapabilityFilter, nameof(serverCapabilityFilter));
            Always.RequiresState(!IsDisposed);

            return IEasyUAClientExtension.DiscoverNetworkServers(this, serverCapabilityFilter, InstanceParameters.DiscoveryHost);
        }

        /// <summary>
        /// Discovers OPC-UA servers by querying Global Discovery Server (GDS).
        /// </summary>
        /// <returns>
        /// Discovery element collection.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Global Discovery Server (GDS) is defined in OPC Specifications.
        /// The endpoint of the GDS must be specified in <see cref="EasyUAClientSharedParameters.EngineParameters"/>.
        /// </para>
        /// </remarks>
        /// <overloads>
        /// There are several overloads of this method.
        /// </overloads>
        [Throws(typeof(ObjectDisposedException))]
        [NotNull, ItemNotNull]
        public UADiscoveryElementCollection DiscoverGlobalServers()
        {
            Always.RequiresState(!IsDisposed);

            // The GDS endpoint comes from the static SharedParameters, so it is the same for every
            // instance in the process.
            return IEasyUAClientExtension.DiscoverGlobalServers(this, SharedParameters.EngineParameters.GdsEndpointDescriptor);
        }

        /// <summary>
        /// Discovers OPC-UA servers by querying Global Discovery Server (GDS).
        /// Applications can be filtered by specifying a query applications filter.
        /// </summary>
        /// <returns>
        /// Discovery element collection.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Global Discovery Server (GDS) is defined in OPC Specifications.
        /// The endpoint of the GDS must be specified in <see cref="EasyUAClientSharedParameters.EngineParameters"/>.
        /// </para>
        /// <para>
        /// Server capabilities filter specified using <see cref="UAQueryApplicationsFilter.ServerCapabilityFilter"/> member
        /// is not supported by the GDS service as of this writing.
        /// </para>
        /// </remarks>
        [Throws(typeof(ObjectDisposedException))]
        [NotNull, ItemNotNull]
        public UADiscoveryElementCollection DiscoverGlobalServers([NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
        {
            Always.RequiresNotNull(queryApplicationsFilter, nameof(queryApplicationsFilter));
            Always.RequiresState(!IsDisposed);

            return IEasyUAClientExtension.DiscoverGlobalApplications(this,
                SharedParameters.EngineParameters.GdsEndpointDescriptor, queryApplicationsFilter);
        }

        #endregion

        #region Eventing

        /// <summary>
        /// Raised for every significant data change in a subscribed OPC monitored item.
        /// </summary>        
        /// <threadsafety unit="CompleteObject"/>
        [Description("Raised for every significant data change in a subscribed OPC monitored item.")]
        [DisplayName("Data Change Notification")]
        public event EasyUADataChangeNotificationEventHandler DataChangeNotification
        {
            // Subscribing or unsubscribing forces creation of the inner client.
            add { InnerClient.DataChangeNotification += value; }
            remove { InnerClient.DataChangeNotification -= value; }
        }

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        /// <threadsafety unit="CompleteObject"/>
        /// <remarks>
        /// <para>
        /// This event is raised when the component needs to perform some background action, such as when it needs
        /// to invalidate the data after a timeout, write values not written because of an OPC error, etc.
        /// Such an action may fail for some reason, like when an OPC server is unreachable and writing
        /// data cannot be performed. Previously, such errors were ignored or - if the condition was fatal -, then
        /// an exception was thrown.
        /// </para>
        /// <para>
        /// Since v5.19.
        /// </para>
        /// </remarks>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DisplayName("Eventing Failure")]
        public event FailureEventHandler EventingFailure
        {
            // Subscribing or unsubscribing forces creation of the inner client.
            add { InnerClient.EventingFailure += value; }
            remove { InnerClient.EventingFailure -= value; }
        }

        /// <summary>
        /// Raised for every event generated by a subscribed OPC monitored item.
        /// </summary>        
        /// <threadsafety unit="CompleteObject"/>
        [Description("Raised for every event generated by a subscribed OPC monitored item.")]
        [DisplayName("Event Notification")]
        public event EasyUAEventNotificationEventHandler EventNotification
        {
            // Subscribing or unsubscribing forces creation of the inner client.
            add { InnerClient.EventNotification += value; }
            remove { InnerClient.EventNotification -= value; }
        }

        /// <summary>
        /// Capacity of the event pull queue for data change notifications.
        /// </summary>
        [DefaultValue(0)]
        [Description("Capacity of the event pull queue for data change notifications.")]
        [DisplayName("Pull Data Change Notification Queue Capacity")]
        [PropertyBehavior(true)]
        [ValueLimits(0, Int32.MaxValue)]
        public int PullDataChangeNotificationQueueCapacity
        {
            // Reading the capacity forces creation of the inner client.
            [ThrowsNothing]
            get { return InnerClient.PullDataChangeNotificationQueueCapacity; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is allowed; negative values throw ArgumentOutOfRangeException.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                InnerClient.PullDataChangeNotificationQueueCapacity = value;
            }
        }

        /// <summary>
        /// Capacity of the event pull queue for event notifications.
        /// </summary>
        [DefaultValue(0)]
        [Description("Capacity of the event pull queue for event notifications.")]
        [DisplayName("Pull Event Notification Queue Capacity")]
        [PropertyBehavior(true)]
        [ValueLimits(0, Int32.MaxValue)]
        public int PullEventNotificationQueueCapacity
        {
            [ThrowsNothing]
            get { return InnerClient.PullEventNotificationQueueCapacity; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is allowed; negative values throw ArgumentOutOfRangeException.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                InnerClient.PullEventNotificationQueueCapacity = value;
            }
        }

        #endregion

        /// <summary>
        /// Inner client to which the functionality is forwarded.
        /// </summary>
        /// <threadsafety static="true"/>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Inner client to which the functionality is forwarded.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private IEasyUAClient InnerClient
        {
            // The first access runs CreateInnerClient, which activates plugins and builds the
            // whole pipeline.
            [ThrowsNothing]
            get { return _lazyInnerClient.Value; }
        }

        /// <summary>
        /// Model change notifier.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        private IUANotifyModelChange NotifyModelChange
            => _lazyReadOnlyModelProviderAndNotifyModelChange.Value.notifyModelChange;

        /// <summary>
        /// Read-only model provider.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        private IUAReadOnlyModelProvider ReadOnlyModelProvider
            => _lazyReadOnlyModelProviderAndNotifyModelChange.Value.readOnlyModelProvider;

        /// <summary>
        /// Creates the read-only model provider and its change notifier as one pair.
        /// EnableModelCaching is read once, on first access, so changing it later has no effect on
        /// this instance.
        /// </summary>
        [ThrowsNothing]
        private (IUAReadOnlyModelProvider readOnlyModelProvider, IUANotifyModelChange notifyModelChange)
            CreateReadOnlyModelProviderAndNotifyModelChange()
        {
            var client = new UAClientReadOnlyModelProvider(this);
            // With caching, the cached view is returned as the provider, and the uncached
            // notifiable provider serves as the change notifier.
            if (InstanceParameters.EnableModelCaching)
            {
                var notifiableReadOnlyModelProvider = new UANotifiableReadOnlyModelProvider(client);
                return (notifiableReadOnlyModelProvider.Cache(), notifiableReadOnlyModelProvider);
            }
            else
            {
                // Without caching, a UADummyNotifyModelChange is returned as the notifier, so
                // callers can always obtain a non-null IUANotifyModelChange.
                var nonCachingNotifyModelChange = new UADummyNotifyModelChange();
                return (client, nonCachingNotifyModelChange);
            }
        }

        /// <summary>
        /// Gets or sets parameters that influence the behavior of just this
        /// instance of the <see cref="EasyUAClient"/> component.
        /// </summary>
        /// <overloads>
        /// There are several overloads of this property.
        /// </overloads>
        /// <exception cref="ArgumentNullException">
        /// The value is "null".
        /// </exception>
        /// <threadsafety static="true" instance="true"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [DisplayName("Instance Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAClientInstanceParameters))]
        public EasyUAClientInstanceParameters InstanceParameters
        {
            [ThrowsNothing]
            [Pure]
            get { return _instanceParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // The object is stored by reference, not copied, so later changes made through
                // that reference affect this instance.
                _instanceParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the <see cref="EasyUAClient"/> object instance works
        /// with an "isolated" connection to the OPC-UA server.
        /// </summary>
        /// <value>
        /// The default value is <b>false</b> &mdash; not isolated.
        /// </value>
        /// <remarks>
        /// "Isolated" component instance means that this instance works with an independent server
        /// connection &mdash; instead of sharing a connection with other components. Such a server connection means
        /// that every component instance opens its separate connection and all communication within the component
        /// instance flows through it.
        /// </remarks>
        /// <threadsafety static="true" instance="true"/>
        [DefaultValue(false)]
        [Description("Specifies that the EasyUAClient object instance works with an \"isolated\" connection to the OPC-UA server.")]
        [DisplayName("Isolated")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Isolated
        {
            [Pure]
            get { return _isolated; }
            // This only changes the field. An inner client that already exists keeps the value it
            // received at creation.
            set { _isolated = value; }
        }

        /// <summary>
        /// Gets or sets parameters that influence the behavior of an
        /// <see cref="EasyUAClient"/> component instance when this instance of the component is isolated.
        /// </summary>
        /// <value>
        /// The default value is <see cref="EasyUAClientAdaptableParameters.Default"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// The value is "null".
        /// </exception>
        /// <threadsafety static="true" instance="true"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [DisplayName("Isolated Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAClientAdaptableParameters))]
        public EasyUAClientAdaptableParameters IsolatedParameters
        {
            [ThrowsNothing]
            [Pure]
            get { return _isolatedParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _isolatedParameters = value;
            }
        }

        /// <summary>
        /// Resets the <see cref="InstanceParameters"/> property.
        /// </summary>
        [ThrowsNothing]
        private void ResetInstanceParameters()
        {
            InstanceParameters = EasyUAClientInstanceParameters.Default;
        }

        /// <summary>
        /// Queries whether the <see cref="InstanceParameters"/> property needs to be serialized.
        /// </summary>
        /// <returns>True if the property value needs to be serialized, false otherwise.</returns>
        [ThrowsNothing]
        private bool ShouldSerializeInstanceParameters()
        {
            // A reference comparison with the Default instance: an equal but distinct object is
            // still serialized.
            return InstanceParameters != EasyUAClientInstanceParameters.Default;
        }

        /// <summary>
        /// Resets the <see cref="IsolatedParameters"/> property.
        /// </summary>
        [ThrowsNothing]
        private void ResetIsolatedParameters()
        {
            IsolatedParameters = EasyUAClientAdaptableParameters.Default;
        }

        /// <summary>
        /// Queries whether the <see cref="IsolatedParameters"/> property needs to be serialized.
        /// </summary>
        /// <returns>True if the property value needs to be serialized, false otherwise.</returns>
        [ThrowsNothing]
        private bool ShouldSerializeIsolatedParameters()
        {
            // A reference comparison with the Default instance: an equal but distinct object is
            // still serialized.
            return IsolatedParameters != EasyUAClientAdaptableParameters.Default;
        }

        /// <summary>
        /// Dictionary containing client license information.
        /// </summary>
        [Description("Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("License Info")]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public StringObjectDictionary LicenseInfo

        {
            // Returns an empty dictionary when the inner client exposes no license info provider.
            [ThrowsNothing]
            get { return ClientLicenseInfoProvider?.Order().LicenseInfo ?? new StringObjectDictionary(); }
        }

        /// <summary>
        /// License info provider for client licence level.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private ILicenseInfoProvider ClientLicenseInfoProvider
        {
            // This can be null: the inner client's GetService may have no ILicenseInfoProvider.
            // Reading it creates the inner client.
            get { return _lazyClientLicenseInfoProvider.Value; }
        }

        /// <summary>
        /// Gets the plugin manager.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PluginManager PluginManager
        {
            // Created on first use, which normally happens during inner client creation.
            [ThrowsNothing]
            get { return _lazyPluginManager.Value; }
        }

        /// <summary>
        /// Creates the pipeline of clients.
        /// </summary>
        /// <param name="client">The client to be used as the engine in the pipeline.</param>
        /// <returns>The client, which may be a pipeline-enhanced client.</returns>
        [NotNull]
        [ThrowsNothing]
        private IEasyUAClient CreatePipeline([NotNull] IEasyUAClient client)
        {
            // The first factory receives the engine, and each later one wraps the result of the
            // one before.
            foreach (Func<IEasyUAClient, IEasyUAClient> createSegmentFunction in _arrangePipeline)
            {
                client = createSegmentFunction(client);
            }
            return client;
        }

        /// <summary>
        /// Creates the plugin manager.
        /// </summary>
        /// <returns>The plugin manager.</returns>
        [NotNull]
        [ThrowsNothing]
        private PluginManager CreatePluginManager()
        {
            // The plugin setups and configurations are taken from the instance parameters at the
            // moment of first use. Later changes to InstanceParameters do not reach this manager.
            PluginManager pluginManager = new PluginManager(SharedPluginResolveService)
            {
                PluginSetups = _instanceParameters.PluginSetups,
                ConfigurationService = {ConfigurationParts = _instanceParameters.PluginConfigurations},
            };
            return pluginManager;
        }

        // -- Operation --

        /// <summary>
        /// Browses the address space for multiple browse Roots.
        /// </summary>
        /// <param name="browseArgumentsArray">An array of browse argument descriptor.</param>
        /// <returns>An array of browse result descriptors.</returns>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public UANodeElementCollectionResult[] BrowseMultiple(
            [NotNull, ItemNotNull] UABrowseArguments[] browseArgumentsArray)
        {
            // RequiresAllNotNull rejects a null array and any null element. Argument checks run
            // before the disposed check.
            Always.RequiresAllNotNull(browseArgumentsArray, nameof(browseArgumentsArray));
            Always.RequiresState(!IsDisposed);

            return InnerClient.BrowseMultiple(browseArgumentsArray);
        }
        /// <summary>
        /// Invokes multiple methods.
        /// </summary>
        /// <param name="callArgumentsArray">Array of call argument descriptors.</param>
        /// <returns>Array of operation result descriptions.</returns>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueArrayResult[] CallMultipleMethods(
            [NotNull, ItemNotNull] UACallArguments[] callArgumentsArray)
        {
            // RequiresAllNotNull rejects a null array and any null element. Argument checks run
            // before the disposed check.
            Always.RequiresAllNotNull(callArgumentsArray, nameof(callArgumentsArray));
            Always.RequiresState(!IsDisposed);

            return InnerClient.CallMultipleMethods(callArgumentsArray);
        }

        #region Eventing

        /// <summary>
        /// Collectively changes multiple monitored item subscriptions.
        /// </summary>
        /// <param name="subscriptionChangeArgumentsArray">Array of subscription change argument descriptors.</param>
        /// <overloads>
        /// There are several overloads of this method.
        /// </overloads>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void ChangeMultipleMonitoredItemSubscriptions(
            [NotNull, ItemNotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            // RequiresAllNotNull rejects a null array and any null element. Argument checks run
            // before the disposed check.
            Always.RequiresAllNotNull(subscriptionChangeArgumentsArray, nameof(subscriptionChangeArgumentsArray));
            Always.RequiresState(!IsDisposed);

            InnerClient.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
        }

        /// <summary>
        /// Discovers OPC-UA servers as specified by a discovery query.
        /// </summary>
        /// <param name="discoveryQuery">The discovery query.</param>
        /// <returns>
        /// Discovery element collection.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull, ItemNotNull]
        public UADiscoveryElementCollection Discover(
            [NotNull] UADiscoveryQuery discoveryQuery)
        {
            // The null check runs before the disposed check.
            Always.RequiresNotNull(discoveryQuery, nameof(discoveryQuery));
            Always.RequiresState(!IsDisposed);

            return InnerClient.Discover(discoveryQuery);
        }

        /// <summary>
        /// Gets information (monitored item arguments) about a monitored item subscription.
        /// </summary>
        /// <param name="handle">Handle of an existing monitored item subscription.</param>
        /// <returns>Monitored item arguments.</returns>
        /// <remarks>
        /// Note that it is not guaranteed that the returned object is the object that was passed during subscribing
        /// (using a method such as <see cref="SubscribeMonitoredItem(EasyUAMonitoredItemArguments)"/>),
        /// especially if all its properties were specified explicitly.
        /// </remarks>
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(ArgumentException))]
        public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            Always.RequiresState(!IsDisposed);

            // The handle is not validated here; the inner client decides how to treat an unknown
            // handle.
            return InnerClient.GetMonitoredItemArguments(handle);
        }

        /// <summary>
        /// Gets a dictionary of monitored item arguments associated with this object instance.
        /// </summary>
        /// <returns>Dictionary containing the monitored item arguments for all the monitored item subscriptions associated with this object.</returns>
        [Throws(typeof(ObjectDisposedException))]
        public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            Always.RequiresState(!IsDisposed);

            return InnerClient.GetMonitoredItemArgumentsDictionary();
        }

        /// <summary>
        /// Determines whether a supplied handle is a handle of a monitored item in this object instance.
        /// </summary>
        /// <param name="handle">A monitored item handle returned from a method such as <see cref="SubscribeMonitoredItem(EasyUAMonitoredItemArguments)"/>.</param>
        /// <returns>
        /// <b>True</b> if handle <paramref name="handle"/> is a handle of a monitored item in this object,
        /// <b>false</b> otherwise.
        /// </returns>
        [Throws(typeof(ObjectDisposedException))]
        public bool IsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            Always.RequiresState(!IsDisposed);

            return InnerClient.IsKnownMonitoredItemSubscriptionHandle(handle);
        }

        #endregion

        // -- Service location --

        /// <summary>
        /// Gets a service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>A service object of type <paramref name="serviceType"/>, or <b>null</b>  if there is no
        /// service object of type <paramref name="serviceType"/>.</returns>
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            // Own services are answered first, before anything is forwarded to the inner client.
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // If a service of our own is needed, return it.

            if (serviceType == typeof(IAliasProvider))
                return AliasProvider;
            // This is answered directly, so plugins can register pipeline segments while the inner
            // client is still being created.
            if (serviceType == typeof(IArrangePipeline<IEasyUAClient>))
                return _arrangePipeline;
            if (serviceType == typeof(IComponentHealth))
                return ComponentHealth;
            // Returns this component, not the inner client, so callers go through the argument and
            // disposal checks.
            if (serviceType == typeof(IEasyUAClient))
                return this;
            if (serviceType == typeof(IPluginHost))
                return PluginManager;
            if (serviceType == typeof(IPluginManagement))
                return PluginManager;
            if (serviceType == typeof(IUANotifyModelChange))
                return NotifyModelChange;
            if (serviceType == typeof(IUAReadOnlyModelProvider))
                return ReadOnlyModelProvider;

            // Else forward to the inner client, if we can.
            if (! _inCreatingInnerClient)
            {
                // Forwarding creates the inner client if it does not exist yet.
                var result = InnerClient.GetService(serviceType);
                return result?.WeakWithComInterfaceFor(serviceType);
            }
            else
                return null;
        }


        /// <summary>
        /// Pulls multiple notifications from the notification event queue.
        /// </summary>
        /// <param name="maximumCount">Maximum count of items to return.</param>
        /// <param name="millisecondsTimeout">Timeout of the pull operation.</param>
        /// <returns>
        /// An array of notification event argument descriptors.
        /// </returns>
        /// <remarks>
        /// If there have already been some notifications in the queue when this method is called, then those are
        /// returned. If the queue is empty, the call waits at most the specified time. If "timeout" is infinity
        /// (defined by <see cref="Timeout.Infinite"/>), the call waits indefinitely. If a non-infinity "timeout" is
        /// specified, then with the elapsed timeout the call returns regardless of whether any notifications were
        /// pulled or not &mdash; there can be an empty array returned.
        /// If the <see cref="PullDataChangeNotificationQueueCapacity"/> or
        /// <see cref="PullEventNotificationQueueCapacity"/> was set to zero (0), the method immediately returns
        /// a zero-length array, i.e. it does not wait.
        /// If the maximum number of items to return is 1, it is more efficient to use the
        /// <see cref="PullDataChangeNotification(int)"/> or <see cref="PullEventNotification(int)"/>
        /// methods if you pull notifications from one queue only, or the
        /// <see cref="PullNotification(int, int, out BriviNex.BaseLib.Notification.BaseNotificationEventArgs)"/> method
        /// if you pull notifications from both queues.
        /// </remarks>
        /// <overloads>
        /// There are several overloads of this method.
        /// </overloads>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // maximumCount must be at least 1. The timeout must pass IsValidTimeout; the declared
            // range allows -1 for infinite.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            Always.RequiresState(!IsDisposed);

            return InnerClient.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Pulls multiple notifications from the notification event queue.
        /// </summary>
        /// <param name="maximumCount">Maximum count of items to return.</param>
        /// <param name="millisecondsTimeout">Timeout of the pull operation.</param>
        /// <returns>
        /// An array of notification event argument descriptors.
        /// </returns>
        /// <remarks>
        /// If there have already been some notifications in the queue when this method is called, then those are
        /// returned. If the queue is empty, the call waits at most the specified time. If "timeout" is infinity
        /// (defined by <see cref="Timeout.Infinite"/>), the call waits indefinitely. If a non-infinity "timeout" is
        /// specified, then with the elapsed timeout the call returns regardless of whether any notifications were
        /// pulled or not &mdash; there can be an empty array returned.
        /// If the <see cref="PullDataChangeNotificationQueueCapacity"/> or
        /// <see cref="PullEventNotificationQueueCapacity"/> was set to zero (0), the method immediately returns
        /// a zero-length array, i.e. it does not wait.
        /// If the maximum number of items to return is 1, it is more efficient to use the
        /// <see cref="PullDataChangeNotification(int)"/> or <see cref="PullEventNotification(int)"/>
        /// methods if you pull notifications from one queue only, or the
        /// <see cref="PullNotification(int, int, out BriviNex.BaseLib.Notification.BaseNotificationEventArgs)"/> method
        /// if you pull notifications from both queues.
        /// </remarks>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // maximumCount must be at least 1. The timeout must pass IsValidTimeout; the declared
            // range allows -1 for infinite.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            Always.RequiresState(!IsDisposed);

            return InnerClient.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Reads multiple OPC Attributes.
        /// </summary>
        /// <param name="readArgumentsArray">Array of read argument descriptors.</param>
        /// <returns>An array of attribute data result descriptors.</returns>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public UAAttributeDataResult[] ReadMultiple(
            [NotNull, ItemNotNull] UAReadArguments[] readArgumentsArray)
        {
            // RequiresAllNotNull rejects a null array and any null element. Argument checks run
            // before the disposed check.
            Always.RequiresAllNotNull(readArgumentsArray, nameof(readArgumentsArray));
            Always.RequiresState(!IsDisposed);

            return InnerClient.ReadMultiple(readArgumentsArray);
        }

        /// <summary>
        /// Subscribes to multiple monitored items for data change and/or event notifications.
        /// </summary>
        /// <param name="monitoredItemArgumentsArray">Array of monitored item argument descriptors.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public int[] SubscribeMultipleMonitoredItems(
            [NotNull, ItemNotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            // Returns the handles produced by the inner client.
            Always.RequiresAllNotNull(monitoredItemArgumentsArray, nameof(monitoredItemArgumentsArray));
            Always.RequiresState(!IsDisposed);

            return InnerClient.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray);
        }

        /// <summary>
        /// Cancels multiple monitored item subscriptions.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Enumerable collection of monitored item subscription handles.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeMultipleMonitoredItems(
            [NotNull, ItemNotNull] IEnumerable<int> handlesToUnsubscribe)
        {
            // Only the sequence itself is checked for null; its elements are ints.
            Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));
            Always.RequiresState(!IsDisposed);

            InnerClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
        }

        /// <summary>
        /// Removes all monitored item subscriptions that belong to this object.
        /// </summary>
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeAllMonitoredItems()
        {
            Always.RequiresState(!IsDisposed);

            InnerClient.UnsubscribeAllMonitoredItems();
        }

        /// <summary>
        /// Writes multiple Attributes.
        /// </summary>
        /// <param name="writeArgumentsArray">Array of write argument descriptors.</param>
        /// <returns>An array of operation result descriptors.</returns>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public UAWriteResult[] WriteMultiple(
            [NotNull, ItemNotNull] UAWriteArguments[] writeArgumentsArray)
        {
            // RequiresAllNotNull rejects a null array and any null element. Argument checks run
            // before the disposed check.
            Always.RequiresAllNotNull(writeArgumentsArray, nameof(writeArgumentsArray));
            Always.RequiresState(!IsDisposed);

            return InnerClient.WriteMultiple(writeArgumentsArray);
        }
    }
}
