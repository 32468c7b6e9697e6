using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

using JetBrains.Annotations;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.Implementations.Native.AlarmsAndEvents;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// The core part of the EasyAEClient object.
    /// </summary>
    [ComVisible(false), Description("The core part of the EasyAEClient object."), DisplayName("Easy OPC-A&E Client Core"),
     Serializable]
    public partial class EasyAEClientCore : NotifyingWidget, IEasyAEClient, IEasyAEClientSettings, ILicenseInfoProvider, IValueEquatable
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyAEClientCore()
        {
            // Construct sets up the lazy holders and the per-instance parameter objects. Every
            // constructor calls it before touching any of them.
            Construct();
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="client">EasyAEClient object to create a copy of.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        protected EasyAEClientCore([NotNull] EasyAEClientCore client)
            : base(Always.PassThroughNonNull(client, nameof(client)))
        {
            // Construct runs first, so the copied parameters below replace the initial ones it set
            // up rather than being overwritten by them.
            Construct();
            // New parameter objects are built from the source's, so the two instances do not hold
            // the same parameter references.
            InstanceParameters = new EasyAEInstanceParameters(client.InstanceParameters);
            IsolatedParameters = new EasyAEAdaptableParameters(client.IsolatedParameters);
            Isolated = client.Isolated;
        }

        /// <summary>
        /// Constructor with the configuration specified.
        /// </summary>
        /// <param name="configuration">Configuration used to initialize the object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="configuration"/> is <see langword="null"/>.</exception>
        [CLSCompliant(false)]
        [Throws(typeof(ArgumentNullException))]
        protected EasyAEClientCore([NotNull] IConfiguration configuration)
        {
            // The argument is checked before Construct, so a null configuration fails before any
            // state is built.
            Always.RequiresNotNull(configuration, nameof(configuration));

            Construct();

            // This is the same section key that the static constructor reads, so one configuration
            // section drives both the initial and the per-instance values.
            IConfigurationSection section = configuration.GetSectionNonNull("BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient");
            // Bind fills the objects that Construct already created. Keys missing from the section
            // leave the initial values in place.
            ConfigurationBinder.Bind(section, nameof(InstanceParameters), InstanceParameters);
            ConfigurationBinder.Bind(section, nameof(IsolatedParameters), IsolatedParameters);
        }

        /// <summary>
        /// Constructor with the container specified.
        /// </summary>
        /// <param name="container">Container to which to add the new component.</param>
        /// <exception cref="ArgumentNullException"><paramref name="container"/> is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        protected EasyAEClientCore([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));

            Construct();
            // The component is added to the container only after Construct, so the container never
            // sees a half-built object.
            container.Add(this);
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">SerializationInfo object from which to construct the instance.</param>
        /// <param name="context">Streaming context specifying the serialization source.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <see langword="null"/>.</exception>
        /// <exception cref="SerializationException">Error in the serialization or deserialization.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyAEClientCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // InstanceParameters goes into a holding field here and is applied in
            // OnDeserializedMethod. During a deserialization constructor, objects obtained from
            // SerializationInfo may not yet be fully populated.
            Construct();
            _deserializingInstanceParameters = info.GetObjectNotNull<EasyAEInstanceParameters>(nameof(InstanceParameters));
            // These key names must match the ones written in GetObjectData.
            Isolated = info.GetBoolean(nameof(Isolated));
            IsolatedParameters = info.GetObjectNotNull<EasyAEAdaptableParameters>(nameof(IsolatedParameters));
        }

        /// <summary>
        /// Constructor that controls whether to do any static initialization.
        /// </summary>
        /// <param name="noStaticInitialization">Pass <see langword="true" /> to prevent any static initialization.</param>
        [ThrowsNothing]
        private EasyAEClientCore(bool noStaticInitialization)
        {
            // This readonly field can only be set in a constructor. It must be set before
            // Construct so that later client creation sees it.
            _noStaticInitialization = noStaticInitialization;
            Construct();
        }

        [NotNull]
        [ThrowsNothing]
        private static IEasyAEClient OptionalCreateComSecurityInitializingClient([NotNull] IEasyAEClient client)
        {
            // Off Windows, the client is returned unwrapped.
            if (!RuntimeInformationUtilities.OSPlatformIsWindows)
                return client;
            return new ComSecurityInitializingEasyAEClient(client, ComManagement.Instance);
        }

        [NotNull]
        [ThrowsNothing]
        private static IEasyAEClient OptionalCreatePSBoxingClient([NotNull] IEasyAEClient client)
        {
            // The proxy/stub boxing (Windows BoxedApp) is left out of this build: the client is returned unwrapped.
            return client;
        }

        /// <summary>
        /// The alias provider to be used for resolving aliases by this component.
        /// </summary>
        /// <exception cref="ArgumentNullException">property value is set to <see langword="null"/>.</exception>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The alias provider to be used for resolving aliases by this component.")]
        [DisplayName("Alias Provider")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(hasDeclarativeDefault: true)]
        public IAliasProvider AliasProvider
        {
            [ThrowsNothing]
            get { return _aliasProvider; }
            // Null is rejected here, so the getter never returns null.
            [Throws(typeof(ArgumentNullException))]
            set { _aliasProvider = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Acknowledges a condition, using the acknowledger ID given by the mode of the instance parameters.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of the OPC-A&amp;E server. See <see cref="ServerDescriptor"/> for details.</param>
        /// <param name="sourceDescriptor">Descriptor of the source where the condition of interest is occurring.</param>
        /// <param name="conditionName">The name of the condition to acknowledge.</param>
        /// <param name="activeTime">The active time of the instance of the condition to acknowledge in UTC time.</param>
        /// <param name="cookie">The server provided value to identify a particular event subscription.</param>
        /// <exception cref="ArgumentNullException">One of <paramref name="serverDescriptor"/>, <paramref name="sourceDescriptor"/> or <paramref name="conditionName" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="activeTime" /> or <paramref name="cookie" /> is not valid.</exception>
        /// <exception cref="ObjectDisposedException">Operation invoked on a component that has already been disposed.</exception>
        /// <exception cref="OpcException">OPC-related error ocurred.</exception>

        [ComVisible(false)]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public void AcknowledgeCondition([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName, DateTime activeTime, [ValueLimits(0L, 4294967295L)] long cookie)
        {
            // Contract
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            // Arguments are validated before the disposed check, so argument errors are reported
            // even on a disposed object.
            AEUtilities.ValidateTime(activeTime, nameof(activeTime));
            AEUtilities.ValidateCookie(cookie, nameof(cookie));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The acknowledger ID is read from the current Mode on every call, so a change to
            // InstanceParameters affects the next acknowledgement.
            string acknowledgerId = InstanceParameters.Mode.AcknowledgerId;
            this.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId);
        }

        /// <summary>
        /// Acknowledges a condition, using the acknowledger ID given by the mode of the instance parameters.
        /// </summary>
        /// <param name="machineName">Name of the machine where the specified server executes.
        /// The special value "" can be used to denote the local computer.
        /// (For backward compatibility, it is possible to supply names with the \\ prefix, such as \\MYMACHINE,
        /// but these should not be used for new projects.)
        /// </param>
        /// <param name="serverClass">Class-level portion of identification of the OPC-A&amp;E server.</param>
        /// <param name="qualifiedSourceName">The qualified name of the source where the condition of interest is occurring.</param>
        /// <param name="conditionName">The name of the condition to acknowledge.</param>
        /// <param name="activeTime">The active time of the instance of the condition to acknowledge in UTC time.</param>
        /// <param name="cookie">The server provided value to identify a particular event subscription.</param>
        /// <exception cref="ArgumentNullException">One of <paramref name="machineName"/>, <paramref name="serverClass"/>, <paramref name="qualifiedSourceName"/> or <paramref name="conditionName" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="activeTime" /> or <paramref name="cookie" /> is not valid.</exception>
        /// <exception cref="ObjectDisposedException">Operation invoked on a component that has already been disposed.</exception>
        /// <exception cref="OpcException">OPC-related error ocurred.</exception>

        [ComVisible(false)]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public void AcknowledgeCondition([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string qualifiedSourceName, [NotNull] string conditionName,
            DateTime activeTime, [ValueLimits(0L, 4294967295L)] long cookie)
        {
            // Contract
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(qualifiedSourceName, nameof(qualifiedSourceName));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            // Arguments are validated before the disposed check, as in the descriptor overload.
            AEUtilities.ValidateTime(activeTime, nameof(activeTime));
            AEUtilities.ValidateCookie(cookie, nameof(cookie));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The acknowledger ID is read from the current Mode on every call.
            string acknowledgerId = InstanceParameters.Mode.AcknowledgerId;
            this.AcknowledgeCondition(machineName, serverClass, qualifiedSourceName, conditionName, activeTime, cookie, acknowledgerId);
        }

        /// <summary>
        /// Resets this instance of the object to default.
        /// </summary>
        [ThrowsNothing]
        public void Reset()
        {
            // Each reset goes through the property setter. If the inner settings object already
            // exists, it receives the defaults too.
            this.ResetInstanceParameters();
            this.ResetIsolated();
            this.ResetIsolatedParameters();
        }

        /// <summary>
        /// Returns a <see cref="String" /> that represents the current <see cref="Object" />.
        /// </summary>
        /// <returns>
        /// A <see cref="String" /> that represents the current <see cref="Object" />.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // Doubled braces are literal braces, so the result looks like "{Isolated=True}". The
            // Boolean is formatted with the current culture.
            return string.Format(CultureInfo.CurrentCulture,
                "{{{0}={1}}}",
                nameof(Isolated), Isolated
                );
        }

        /// <summary>
        /// Determines whether <see cref="EasyAEClientCore" /> object is equal to another one. Overload
        /// with strongly typed object.
        /// </summary>
        /// <param name="other">Another <see cref="EasyAEClientCore" /> object to compare.</param>
        /// <returns><see langword="true" /> if both objects contain the same value; otherwise, <see langword="false" />.</returns>
        [ThrowsNothing]
        public bool ValueEquals([CanBeNull] EasyAEClientCore other)
        {
            // The cast to object makes this a reference null test, whatever equality operators the
            // type may declare.
            if ((object)other == null)
                return false;
            if (ReferenceEquals(other, this))
                return true;

            // Equal only when the base state and all three settings compare equal.
            return base.ValueEquals(other) && (other.InstanceParameters == this.InstanceParameters) && (other.Isolated == this.Isolated) && (other.IsolatedParameters == this.IsolatedParameters);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which builds a fresh lazy inner client
            // instead of sharing this one.
            return this.DeepClone();
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see StreamingContext) for this serialization.</param>
        /// <exception cref="SerializationException">Error in the serialization or deserialization.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // These keys must match the names read in the deserialization constructor.
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("Isolated", Isolated);
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }

        /// <summary>
        /// Determines whether <see cref="EasyAEClientCore" /> object is equal to another object. Overload
        /// with a generic object.
        /// </summary>
        /// <param name="other">An <see cref="Object" /> to compare.</param>
        /// <returns><see langword="true" /> if both objects contain the same value; otherwise,
        /// <see langword="false" />.</returns>
        [ThrowsNothing]
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // An exact type match is required, so a derived instance never equals a base instance.
            if (other.GetType() != this.GetType())
                return false;
            else
                return ValueEquals((EasyAEClientCore) other);
        }


        [ThrowsNothing]
        protected override void CallbackError([NotNull] string name, [NotNull] Exception exception)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(exception, nameof(exception));
            base.CallbackError(name, exception);
            // Exceptions without a Source are logged as "??".
            EasyAEClientEventSource.Log.CallbackError(name, exception.GetType() ?.ToString() ?? "??", exception.Source ?? "??", exception.GetDescendLines());
        }

        /// <summary>
        /// Releases the resources used by the <see cref="EasyAEClientCore"/>.
        /// </summary>
        /// <param name="disposing">
        /// <para>Pass <see langword="true" /> if called from Dispose, otherwise pass <see langword="false" />.</para>
        /// </param>
        [ThrowsNothing]
        protected override void Dispose(bool disposing)
        {
            // The _disposed flag makes repeated Dispose calls release the inner client only once.
            // The base class is still called every time.
            if (!_disposed)
            {
                if (disposing)
                {
                    // ValueOrDefault avoids creating an inner client only to dispose it. A client
                    // that was never used is left alone.
                    (this._lazyInnerClient.ValueOrDefault() as IDisposable)?.Dispose();
                }
                _disposed = true;
            }
            // Propagate to base class
            base.Dispose(disposing);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNotificationEnqueuerOverflow([ValueLimits(1, int.MaxValue)] int boundedQueueCapacity)
        {
            // The capacity must be at least 1.
            Always.Requires<ArgumentOutOfRangeException>(boundedQueueCapacity > 0, nameof(boundedQueueCapacity));
            // Propagate to base class
            base.OnNotificationEnqueuerOverflow(boundedQueueCapacity);
            // Generate a custom event
            EasyAEClientEventSource.Log.CallbackEnqueuerOverflow(boundedQueueCapacity);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNotificationEnqueuerOverflowClearing([ValueLimits(1L, long.MaxValue)] long overflowCount)
        {
            // The overflow count must be at least 1.
            Always.Requires<ArgumentOutOfRangeException>(overflowCount > 0, nameof(overflowCount));
            // Propagate to base class
            base.OnNotificationEnqueuerOverflowClearing(overflowCount);
            // Generate a custom event
            EasyAEClientEventSource.Log.CallbackEnqueuerOverflowClearing(overflowCount);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // Propagate to base
            base.ReadXmlElement(reader);

            // Elements are read in the same order WriteXmlElement writes them. A missing element
            // falls back to the given default.
            InstanceParameters = reader.DeserializeWithDefault<EasyAEInstanceParameters>("InstanceParameters", XmlNs, EasyAEInstanceParameters.Default);
            Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", XmlNs, false);
            IsolatedParameters = reader.DeserializeWithDefault<EasyAEAdaptableParameters>("IsolatedParameters", XmlNs, EasyAEAdaptableParameters.Default);
        }

        [ThrowsNothing]
        protected override void SendCallbackError([NotNull] string name, [NotNull] Exception exception)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(exception, nameof(exception));
            // Propagate to base
            base.SendCallbackError(name, exception);
            // Generate custom event
            EasyAEClientEventSource.Log.SendCallbackError(name, exception.GetType() ?.ToString() ?? "??", exception.Source ?? "??", exception.GetDescendLines());
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(EncoderFallbackException))]
        [Throws(typeof(XmlException))]
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Propagate to base
            base.WriteXmlElement(writer);

            // The write order here must match the read order in ReadXmlElement.
            writer.SerializeWithDefault("InstanceParameters", XmlNs, InstanceParameters, EasyAEInstanceParameters.Default);
            writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs, Isolated, false);
            writer.SerializeWithDefault("IsolatedParameters", XmlNs, IsolatedParameters, EasyAEAdaptableParameters.Default);
        }


        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private IStorageProvider UserCacheStorageProvider => _lazyUserCacheStorageProvider.Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get => ObjectUtilities.DataContractStaticNamespace<EasyAEClientCore>(this);
        }

        [NotNull]
        [ThrowsNothing]
        private EasyAEClientCore DeepClone()
        {
            return new EasyAEClientCore(this);
        }

        [ThrowsNothing]
        private void Construct()
        {
            // All of these are deferred, so parameters set after construction are in effect when
            // the inner client is first built.
            _lazyUserCacheStorageProvider = new Lazy<IStorageProvider>(this.CreateUserCacheStorageProvider);
            _lazyClientLicenseInfoProvider = new Lazy<ILicenseInfoProvider>(() => InnerClient.GetService<ILicenseInfoProvider>());
            // Reaching client settings or license info creates the inner client, since both are
            // obtained from it.
            _lazyClientSettings = new Lazy<IEasyAEClientSettings>(() => InnerClient.GetService<IEasyAEClientSettings>());
            _lazyInnerClient = new Lazy<IEasyAEClient>(this.CreateInnerClient);
            _lazyPluginManager = new Lazy<PluginManager>(this.CreatePluginManager);

            // Each instance starts from its own objects built from the initial statics, which the
            // static constructor filled from configuration.
            _instanceParameters = new EasyAEInstanceParameters(InitialInstanceParameters);
            _isolatedParameters = new EasyAEAdaptableParameters(InitialIsolatedParameters);
        }

        [CanBeNull]
        [ThrowsNothing]
        private IStorageProvider CreateUserCacheStorageProvider()
        {
            // This is evaluated once, on first use. Changing EnableCachePersistence afterwards
            // does not create or remove the provider.
            if (InstanceParameters.EnableCachePersistence)
                return ApplicationInstance.Running.GetUserCacheStorageProvider(nameof(EasyAEClientCore), InstanceParameters.PersistenceKey);
            else
                return null;
        }

        [NotNull]
        [ThrowsNothing]
        private IEasyAEClient CreateInnerClient()
        {
            IEasyAEClient CreateErrorEnhancingClient(IEasyAEClient client) => new ErrorEnhancingEasyAEClient(client);

            IEasyAEClient CreateEnqueuingClient(IEasyAEClient client) => new EnqueuingEasyAEClient(client);

            // While this flag is set, GetService returns null for anything the inner client would
            // answer. Plug-ins activated below can then query services without re-entering the
            // lazy inner client while it is still being created.
            _inCreatingInnerClient = true;
            try
            {
                // Set up client pipeline configuration.
                _arrangePipeline.AddSegment(CreateErrorEnhancingClient);
                // Activate plug-ins.
                PluginManager.ActivatePlugins(this, this.ServiceContainer);
                // The sub-storage is null when cache persistence is off.
                _arrangePipeline.AddSegment(client => new BrowsePathResolvingEasyAEClient(client, UserCacheStorageProvider?.SubStorage("BrowsePathResolvingEasyAEClient")));
                _arrangePipeline.AddSegment(client => new LicensingEasyAEClient(client, this));

                // Segments wrap in the order they are added, so the enqueuing segment ends up
                // outermost. Plug-in segments added during activation sit between error enhancing
                // and browse-path resolving.
                _arrangePipeline.AddSegment(CreateEnqueuingClient);

                // Create the inner client. This is not a pipeline.
                IEasyAEClient innerClient = this.CreateInnerClient2(onlyForInformation: false);

                // The endpoint of the pipeline.
                innerClient = this.CreatePipeline(innerClient);

                // The notifying wrapper sits outside the whole pipeline, around the enqueuing
                // segment.
                innerClient = new NotifyingEasyAEClient(innerClient, this);
                return innerClient;
            }
            finally
            {
                // The flag is cleared even if creation throws, so GetService works normally
                // afterwards.
                _inCreatingInnerClient = false;
            }
        }

        [NotNull]
        [ThrowsNothing]
        private IEasyAEClient CreateInnerClient2(bool onlyForInformation)
        {
            var clientList = new List<IEasyAEClient>();

            if (InstanceParameters.EnableNativeClient)
            {
                // An information-only client, or one with static initialization suppressed, does
                // not push the static parameters to the native engine.
                var effectiveClient = CreateNativeClient(_noStaticInitialization || onlyForInformation);

                // The engine client receives this instance's current parameter objects.
                effectiveClient.InstanceParameters = InstanceParameters;
                effectiveClient.Isolated = Isolated;
                effectiveClient.IsolatedParameters = IsolatedParameters;

                // The wrapping order from the inside out is PS boxing, then COM security, then
                // error harmonizing.
                ErrorHarmonizingNativeEasyAEClient errorHarmonizingClient = new ErrorHarmonizingNativeEasyAEClient(OptionalCreateComSecurityInitializingClient(OptionalCreatePSBoxingClient(effectiveClient)));

                clientList.Add(errorHarmonizingClient);
            }

            if (InstanceParameters.EnableNetApiClient)
            {
                var effectiveClient = CreateNetApiClient(_noStaticInitialization || onlyForInformation);

                effectiveClient.InstanceParameters = InstanceParameters;
                effectiveClient.Isolated = Isolated;
                effectiveClient.IsolatedParameters = IsolatedParameters;

                // Only the NetApi path gets the timeout-imposing layer, placed directly around the
                // engine client.
                TimeoutImposingEasyAEClient timeoutImposingClient = new TimeoutImposingEasyAEClient(effectiveClient);
                ErrorHarmonizingNetApiEasyAEClient errorHarmonizingClient = new ErrorHarmonizingNetApiEasyAEClient(OptionalCreateComSecurityInitializingClient(OptionalCreatePSBoxingClient(timeoutImposingClient)));

                clientList.Add(errorHarmonizingClient);
            }

            // With neither technology enabled, a client that reports the technology as unsupported
            // is returned instead of an empty composite.
            if (clientList.Count == 0)
            {
                return new TechnologyUnsupportedEasyAEClient();
            }
            else
            {
                CompositeEasyAEClient compositeClient = new CompositeEasyAEClient();
                compositeClient.AddRange(clientList);
                return compositeClient;
            }
        }


        /// <summary>
        /// Object invariant method.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Nothing here right now.
        }

        [OnDeserialized]
        [ThrowsNothing]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // The parameters held over from deserialization are applied once the whole graph is
            // complete. The holding field is then cleared.
            InstanceParameters = _deserializingInstanceParameters;
            _deserializingInstanceParameters = null;
        }

        [ThrowsNothing]
        private void ResetAliasProvider()
        {
            AliasProvider = DefaultAliasProvider;
        }

        [ThrowsNothing]
        private bool ShouldSerializeAliasProvider()
        {
            // This is a reference comparison: only the default provider instance itself counts as
            // the default.
            return (AliasProvider != DefaultAliasProvider);
        }
    }
}
