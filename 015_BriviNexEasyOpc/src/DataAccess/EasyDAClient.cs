/*
 * Builds and fronts an OPC Data Access client made of layered inner objects, and serves .NET, COM
 * and designer callers through one component. Every constructor calls Construct, which sets up
 * lazy holders. The first use of InnerClient creates a native and/or NetApi backend according to
 * InstanceParameters, combines them, wraps the result with the registered pipeline segments, and
 * adds a notifying layer on the outside. Parameter properties are kept in local fields and pushed
 * to the inner client's settings only after that client exists. The type initializer binds static
 * parameters from configuration and routes log events, and the first read of SharedServiceProvider
 * activates the shared plugins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.ServiceModel;
using System.Threading;
using System.Xml;

using JetBrains.Annotations;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Diagnostics;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Extensions;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_EasyDAClient))]
    [ComSourceInterfaces(typeof(DEasyDAClientEvents))]
    [CLSCompliant(true)]
    [Description("The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.")]
    [Designable]
    [DisplayName("Easy OPC-DA Client")]
    [Guid("6B0B5307-BCB6-4953-A832-BFCF952F7561")]
    [InheritTesters(false)]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.EasyDAClientInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [MembersFrom(typeof(BriviNex.BaseLib.Widgets.ComTypes._NotifyingWidget))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorInstanceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxBitmap(typeof(EasyDAClient))]
    public sealed class EasyDAClient : NotifyingWidget, _EasyDAClient, IEasyDAClientProvider,
        IEasyDAClient, IEasyDAClientSettings, ILicenseInfoProvider
    {
        // Only the private constructor used by the warm-up sets this. CreateInnerClient2 passes it
        // to CreateNativeClient and CreateNetApiClient, where true stops the static
        // AdaptableParameters and SharedParameters from being copied onto the backend types.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _noStaticInitialization;

        // Starts from the same repository as DefaultAliasProvider, so ShouldSerializeAliasProvider
        // returns false on a fresh instance.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;

        // Makes sure the inner client is disposed at most once. The base Dispose still runs on
        // every call.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _disposed;
        // Holds the instance parameters read by the serialization constructor.
        // OnDeserializedMethod assigns them through the InstanceParameters setter and then clears
        // this field.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull] private EasyDAInstanceParameters _deserializingInstanceParameters;

        // Created in Construct. Its factory reads InstanceParameters on first evaluation, so the
        // persistence settings in effect at that moment decide whether a storage provider exists.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IStorageProvider> _lazyUserCacheStorageProvider;

        // Not null once Construct has run. Each constructor starts from a new object built from
        // InitialInstanceParameters.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAInstanceParameters _instanceParameters;

        // Backing field for Isolated. The setter passes it to the inner client's settings only
        // when that client has already been created.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isolated;

        // Backing field for IsolatedParameters. Construct fills it from InitialIsolatedParameters,
        // and the copy constructor replaces it with a new object built from the source's value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAAdaptableParameters _isolatedParameters;

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref='T:EasyDAClient'/> class.
        /// </summary>
        [PublicAPI]
        public EasyDAClient()
        {
            // On a COM activation, the licensing context is replaced by one that names the COM
            // interface type. This happens before Construct, so it is in place before any lazy
            // member can be evaluated.
            if (Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty
                    .AddContextType(typeof(_EasyDAClient));
            }

            // Runs after the licensing context is set. From here on, the lazy holders and
            // parameter fields exist.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref='T:EasyDAClient'/> class.
        /// </summary>
        [PublicAPI]
        public EasyDAClient([NotNull] EasyDAClient client)
            : base(Always.PassThroughNonNull(client, nameof(client)))
        {
            // Construct runs first, so this clone gets its own lazy holders and its own empty
            // pipeline. The source's inner client is not reused; the clone builds a fresh one on
            // first use.
            Construct();
            // New parameter objects are built from the source's objects, so the two clients do not
            // hold the same parameter instances.
            _instanceParameters = new EasyDAInstanceParameters(client._instanceParameters);
            _isolatedParameters = new EasyDAAdaptableParameters(client._isolatedParameters);
            // The field is assigned directly, skipping the setter. No push is needed, because this
            // clone's inner client does not exist yet.
            _isolated = client._isolated;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref='T:EasyDAClient'/> class.
        /// </summary>
        [PublicAPI, CLSCompliant(false)]
        public EasyDAClient([NotNull] IConfiguration configuration)
        {
            // A null configuration is rejected before any state is built.
            Always.RequiresNotNull(configuration, nameof(configuration));

            Construct();
            // The section name is the full type name, so settings come from keys such as
            // BriviNex.EasyOpc.DataAccess.EasyDAClient:InstanceParameters:EnableNativeClient. Bind
            // fills the objects that Construct just created in place, so the property setters do
            // not run.
            var settings = configuration.GetSectionNonNull(typeof(EasyDAClient).FullName ?? "");
            settings.Bind("InstanceParameters", InstanceParameters);
            // Binds the isolated parameters from the sibling key in the same section, in place,
            // just like InstanceParameters above.
            settings.Bind("IsolatedParameters", IsolatedParameters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref='T:EasyDAClient'/> class.
        /// </summary>
        [PublicAPI]
        public EasyDAClient([NotNull] IContainer container)
        {
            // The container is checked before Construct, so a null argument leaves nothing half
            // built.
            Always.RequiresNotNull(container, nameof(container));

            Construct();
            // Registration with the container happens after Construct, so the container receives a
            // fully initialized component.
            container.Add(this);
        }

        // Private, for static intialization purposes
        private EasyDAClient(bool noStaticInitialization)
        {
            // Construct does not read this flag. It is read later, in CreateInnerClient2, when the
            // inner client is first built.
            _noStaticInitialization = noStaticInitialization;

            Construct();
        }

        // Binary serialization constructor. It reads the same three keys that GetObjectData
        // writes.
        private EasyDAClient([NotNull] SerializationInfo info, StreamingContext context) : base(
            Check.PassThroughNonNull(info, nameof(info)), context)
        {
            Construct();

            // InstanceParameters is not assigned here. The value is set aside until
            // OnDeserializedMethod runs after the whole object graph has been deserialized.
            _deserializingInstanceParameters = info.GetObjectNotNull<EasyDAInstanceParameters>("InstanceParameters");
            // These two go through their setters right away. The inner client is not created yet,
            // so the setters only store the fields.
            Isolated = info.GetBoolean("Isolated");
            IsolatedParameters = info.GetObjectNotNull<EasyDAAdaptableParameters>("IsolatedParameters");
        }

        // Runs after deserialization completes. It moves the stashed value into
        // InstanceParameters; the setter would push it on if the inner client had already been
        // created.
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // The setter rejects null, and GetObjectNotNull in the serialization constructor
            // supplies a non-null value, so this assignment passes the check.
            InstanceParameters = _deserializingInstanceParameters;
            _deserializingInstanceParameters = null;
        }

        #endregion

        // Adds the COM security layer only on Windows. On other platforms the given client is
        // returned unchanged.
        [NotNull]
        private static IEasyDAClient OptionalCreateComSecurityInitializingClient([NotNull] IEasyDAClient client)
        {
            // With no Windows platform, both optional layers drop out, so CreateInnerClient2 wraps
            // the backend directly with its error-harmonizing layer.
            if (!RuntimeInformationUtilities.OSPlatformIsWindows)
                return client;

            return new ComSecurityInitializingEasyDAClient(client, ComManagement.Instance);
        }

        // Adds the PSBoxing layer only on Windows. It sits innermost around the backend, inside
        // the COM security layer.
        [NotNull]
        private static IEasyDAClient OptionalCreatePSBoxingClient([NotNull] IEasyDAClient client)
        {
            if (!RuntimeInformationUtilities.OSPlatformIsWindows)
                return client;

            return new PSBoxingEasyDAClient(client);
        }

        #region Properties related to the alias handling

        /// <summary>
        /// Gets or sets the alias provider to be used for resolving aliases by this component.
        /// </summary>
        [PublicAPI]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        [Description("The alias provider to be used for resolving aliases by this component.")]
        [DisplayName("Alias Provider")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAliasProvider AliasProvider
        {
            get { return _aliasProvider; }
            // Null is rejected with ArgumentNullException, which matches the InvalidValue
            // attribute declared on the property.
            set { _aliasProvider = Always.PassThroughNonNull(value, nameof(value)); }
        }

        // Found by the component model through the Reset and ShouldSerialize naming convention;
        // this pair drives designer reset and code generation for AliasProvider.
        private void ResetAliasProvider()
        {
            AliasProvider = DefaultAliasProvider;
        }

        private bool ShouldSerializeAliasProvider()
        {
            // The comparison is by reference. A distinct provider object counts as changed and is
            // serialized, even if it behaves like the default.
            return !ReferenceEquals(AliasProvider, DefaultAliasProvider);
        }

        // Read once during type initialization, from the same repository as the instance field's
        // initializer.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly IAliasProvider DefaultAliasProvider = AliasingManagement.Instance.AliasRepository;

        #endregion

        /// <summary>
        /// Resets all currently user-settable properties to their respective initial values.
        /// </summary>
        [PublicAPI]
        public void Reset()
        {
            // Each reset goes through its setter, so settings reach the inner client if it already
            // exists. AliasProvider is not part of this reset.
            ResetInstanceParameters();
            ResetIsolated();
            ResetIsolatedParameters();
        }

        /// <summary>
        /// Returns a string representing this instance.
        /// </summary>
        [PublicAPI, PureAttribute, NotNull]
        public override String ToString()
        {
            // Only Isolated is shown. For a default instance this gives "{Isolated=False}"; the
            // doubled braces are string.Format escapes for literal braces.
            return string.Format(CultureInfo.CurrentCulture,
                "{{Isolated={0}}}", Isolated);
        }

        /// <summary>
        /// Determines whether this EasyDAClient object is identical with another. "Identical" means that
        /// calling any method or property will return the same values, but some of them may not <see cref="SameAs"/> each other.
        /// </summary>
        [PublicAPI, PureAttribute]
        public bool ValueEquals([CanBeNull] EasyDAClient other)
        {
            // Null is never equal. The same reference is always equal without comparing fields.
            if (other == null) return false;
            if (ReferenceEquals(other, this)) return true;

            // Compares the base state plus the three serialized fields, using the parameter types'
            // == operator. AliasProvider and the inner client are not compared.
            return
                base.ValueEquals(other) &&
                other._instanceParameters == _instanceParameters &&
                other._isolated == _isolated &&
                other._isolatedParameters == _isolatedParameters;
        }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        [PublicAPI, PureAttribute, NotNull]
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the clone gets its own parameter objects
            // and builds its own inner client on first use.
            return DeepClone();
        }

        /// <summary>
        /// Gets the serialization data of the object.
        /// </summary>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before the base writes anything.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key names must match those read by the serialization constructor; renaming one
            // breaks round-tripping of saved data.
            info.AddValue("InstanceParameters", _instanceParameters);
            info.AddValue("Isolated", _isolated);
            info.AddValue("IsolatedParameters", _isolatedParameters);
        }

        /// <summary>
        /// Determines whether this EasyDAClient object is identical with another. "Identical" means that
        /// calling any method or property will return the same values, but some of them may not <see cref="SameAs"/> each other.
        /// </summary>
        [PublicAPI, PureAttribute]
        public bool ValueEquals(object other)
        {
            // The object overload checks null, reference identity and exact runtime type, then
            // defers to the typed overload.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The class is sealed, so equal runtime types mean the other object is an EasyDAClient
            // and the cast below cannot fail.
            if (other.GetType() != this.GetType()) return false;
            return ValueEquals((EasyDAClient)other);
        }

        /// <summary>
        /// Acts on a callback error.
        /// </summary>
        protected override void CallbackError(string name, Exception exception)
        {
            // The base handling runs first, then the event source records the exception type, its
            // Source (or "??" when Source is null) and the lines from GetDescendLines.
            base.CallbackError(name, exception);
            EasyDAClientEventSource.Log.CallbackError(name,
                exception.GetType().ToString(),
                exception.Source ?? "??",
                exception.GetDescendLines());
        }

        /// <summary>
        /// Releases the unmanaged resources used by EasyDAClient object and, optionally, releases the managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls skip disposing the inner client but still reach the base Dispose.
            if (!_disposed)
            {
                if (disposing)
                {
                    // ValueOrDefault is used, so disposing a client whose inner client was never
                    // used does not build one just to dispose it.
                    _lazyInnerClient.ValueOrDefault()?.GetService<IDisposable>()?.Dispose();
                }

                _disposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Acts on a callback enqueuer overflow.
        /// </summary>
        protected override void OnCallbackEnqueuerOverflow(int boundedQueueCapacity)
        {
            // The base is notified first, then the bounded queue capacity is written to the event
            // source log.
            base.OnCallbackEnqueuerOverflow(boundedQueueCapacity);
            EasyDAClientEventSource.Log.CallbackEnqueuerOverflow(boundedQueueCapacity);
        }

        /// <summary>
        /// Acts on a callback enqueuer overflow clearing.
        /// </summary>
        protected override void OnCallbackEnqueuerOverflowClearing(long overflowCount)
        {
            // The base is notified first, then the count of overflows being cleared is logged.
            base.OnCallbackEnqueuerOverflowClearing(overflowCount);
            EasyDAClientEventSource.Log.CallbackEnqueuerOverflowClearing(overflowCount);
        }

        /// <summary>
        /// Deserializes this instance from an XML element.
        /// </summary>
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            // Elements are read in the same order WriteXmlElement writes them. A missing element
            // falls back to the given default, for example Isolated becomes false.
            base.ReadXmlElement(reader);
            // Assigned through the setter, so a client whose inner client already exists gets the
            // read parameters pushed to its settings.
            InstanceParameters = reader.DeserializeWithDefault<EasyDAInstanceParameters>("InstanceParameters",
                XmlNs, EasyDAInstanceParameters.Default);
            Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", XmlNs, false);
            // Same pattern as above. The Default instance is used when the element is absent.
            IsolatedParameters = reader.DeserializeWithDefault<EasyDAAdaptableParameters>("IsolatedParameters",
                XmlNs, EasyDAAdaptableParameters.Default);
        }

        /// <summary>
        /// Acts on an error while sending a callback to the client.
        /// </summary>
        protected override void SendCallbackError(string name, Exception exception)
        {
            base.SendCallbackError(name, exception);
            EasyDAClientEventSource.Log.SendCallbackError(name,
                exception.GetType().ToString(),
                exception.Source ?? "??",
                exception.GetDescendLines());
        }

        /// <summary>
        /// Serializes this instance to an XML element.
        /// </summary>
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            // Base content is written first so that the element order matches ReadXmlElement. Each
            // value is written together with its default.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("InstanceParameters", XmlNs, _instanceParameters,
                EasyDAInstanceParameters.Default);
            // The write side passes false, the same default that ReadXmlElement uses for a missing
            // Isolated element.
            writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs, _isolated, false);
            writer.SerializeWithDefault("IsolatedParameters", XmlNs, _isolatedParameters,
                EasyDAAdaptableParameters.Default);
        }

        // Reading this evaluates the lazy factory, which may yield null when cache persistence is
        // disabled.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IStorageProvider CacheStorageProvider => _lazyUserCacheStorageProvider.Value;

        // The namespace used for every element written and read by the XML methods above.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EasyDAClient>(this);

        // The result depends on the parameters at first evaluation. Enabling persistence later
        // does not create a provider after the lazy holder has produced null.
        [CanBeNull]
        private IStorageProvider CreateUserCacheStorageProvider()
        {
            // Returning null here makes CreateInnerClient pass a null sub-storage to the resolving
            // segment.
            if (!InstanceParameters.EnableCachePersistence)
                return null;
            // The storage is keyed by two path segments, the literal "EasyDAClient" and the
            // configured PersistenceKey, so clients with different keys use separate caches.
            return ApplicationInstance.Running.GetUserCacheStorageProvider(new[]
                {"EasyDAClient", InstanceParameters.PersistenceKey});
        }

        [NotNull]
        private EasyDAClient DeepClone()
        {
            // A private helper; Clone returns its result.
            return new EasyDAClient(this);
        }

        // Shared setup that every constructor runs. None of the lazy factories run here; each runs
        // on first access and captures this instance.
        private void Construct()
        {
            _lazyUserCacheStorageProvider =
                new Lazy<IStorageProvider>(CreateUserCacheStorageProvider);
            // Resolved through the inner client, so the first read of LicenseInfo builds the whole
            // inner client.
            _lazyClientLicenseInfoProvider = new Lazy<ILicenseInfoProvider>(() => InnerClient.GetService<ILicenseInfoProvider>());
	            // The parameter setters read ClientSettings only after checking IsValueCreated, so
	            // setting properties before first use never forces the inner client into
	            // existence.
	            _lazyClientSettings = new Lazy<IEasyDAClientSettings>(() => InnerClient.GetService<IEasyDAClientSettings>());
            // The inner client is built once, on the first read of InnerClient.
            _lazyInnerClient = new Lazy<IEasyDAClient>(CreateInnerClient);
            // The per-instance plugin manager is created on first use, from the instance
            // parameters in effect at that time.
            _lazyPluginManager = new Lazy<PluginManager>(CreatePluginManager);

            // Internal parameters for safe copying

            _instanceParameters = new EasyDAInstanceParameters(InitialInstanceParameters);
            // Both parameter fields start from new objects, so later edits to one client's
            // parameters do not touch the static initial values held by others.
            _isolatedParameters = new EasyDAAdaptableParameters(InitialIsolatedParameters);

            // To warm up once

            ComWarmUpOnce.Kick(ThreadPriority.Lowest);
        }

        // Creates the inner client. Backends come first; the registered pipeline functions are
        // applied in order, and the notifying layer wraps everything. The first-added segment ends
        // up innermost, so plugin segments sit between error enhancing and the resolving layer,
        // and enqueuing sits just inside notifying.
        [NotNull]
        private IEasyDAClient CreateInnerClient()
        {
            try
            {
                // While set, GetService does not forward to InnerClient. A plugin asking for an
                // unknown service during activation would otherwise read the Lazy value from its
                // own factory, which Lazy reports with InvalidOperationException.
                _inCreatingInnerClient = true;

                {
                    // The first element of the pipeline
                    _arrangePipeline.AddSegment(client => new Implementation.ErrorEnhancingEasyDAClient(client));

                    // Allow plugins impose their own changes.
                    PluginManager.ActivatePlugins(this, ServiceContainer);

                    // All future elements of the pipeline

                    _arrangePipeline.AddSegment(client =>
                        new BrowsePathOrItemIdResolvingEasyDAClient(
                            client, CacheStorageProvider?.SubStorage("BrowsePathOrItemIdResolvingEasyDAClient")));
                    // The licensing layers wrap the resolving layer and receive this component as
                    // their second argument.
                    _arrangePipeline.AddSegment(client =>
                        new Internal.LicensingEasyDAClient(client, this));
                    _arrangePipeline.AddSegment(client =>
                        new Internal.TechnologyLicensingEasyDAClient(client, this));
                    // The enqueuing layer is the last segment added, so it becomes the outermost
                    // layer produced by CreatePipeline.
                    _arrangePipeline.AddSegment(client => new EnqueuingEasyDAClient(client));
                }

                // False means the static parameter copying in the backend factories is not
                // suppressed for this call.
                var client2 = CreateInnerClient2(false);
                var client3 = CreatePipeline(client2);
                // The notifying layer is added outside the pipeline, so it always encloses every
                // segment, including any added by plugins.
                return new NotifyingEasyDAClient(client3, this);
            }
            finally
            {
                // The flag is cleared even when creation throws, so GetService can forward
                // normally again.
                _inCreatingInnerClient = false;
            }
        }

        // Builds the backend layer. When both technologies are enabled, the composite holds the
        // native entry first and the NetApi entry second. When neither is enabled, an
        // unsupported-technology client is returned. The true argument is used only by
        // SupportedTechnologies, for a query that must not copy static parameters.
        [NotNull]
        private IEasyDAClient CreateInnerClient2(bool onlyForInformation)
        {
            var serviceProviders = new List<IEasyDAClient>();

            if (InstanceParameters.EnableNativeClient)
            {
                // Static parameter copying is suppressed when either this client was built for the
                // warm-up or the call is only for information.
                var nativeClient = CreateNativeClient(_noStaticInitialization || onlyForInformation);
                // Inherit instance parameters
                nativeClient.InstanceParameters = InstanceParameters;
                // The backend receives the same parameter objects this component holds, not new
                // ones.
                nativeClient.Isolated = Isolated;
                nativeClient.IsolatedParameters = IsolatedParameters;
                // Order of wrapping, from inside out: native backend, PSBoxing, COM security, then
                // error harmonizing. On non-Windows systems only the harmonizing layer remains
                // around the backend.
                serviceProviders.Add(new Implementation.Native.DataAccess.ErrorHarmonizingNativeEasyDAClient(
                    OptionalCreateComSecurityInitializingClient(OptionalCreatePSBoxingClient(nativeClient))));
            }

            if (InstanceParameters.EnableNetApiClient)
            {
                // The flags are combined the same way as in the native branch; for two bools the
                // result equals that of the short-circuit form.
                var netApiClient = CreateNetApiClient(_noStaticInitialization | onlyForInformation);
                // Inherit instance parameters
                netApiClient.InstanceParameters = InstanceParameters;
                netApiClient.Isolated = Isolated;
                netApiClient.IsolatedParameters = IsolatedParameters;

                // The timeouts are read once, here. Replacing InstanceParameters later does not
                // reassign this layer's Timeouts through this code.
                var timeoutImposingClient = new TimeoutImposingEasyDAClient(netApiClient)
                {Timeouts = InstanceParameters.Timeouts};

                // The NetApi chain matches the native one, with the timeout layer sitting between
                // the backend and the optional Windows layers.
                serviceProviders.Add(new Implementation.NetApi.DataAccess.ErrorHarmonizingNetApiEasyDAClient(
                    OptionalCreateComSecurityInitializingClient(OptionalCreatePSBoxingClient(timeoutImposingClient))));
            }

            // Reached when both EnableNativeClient and EnableNetApiClient are false.
            if (serviceProviders.Count == 0)
                return new TechnologyUnsupportedEasyDAClient();

            var compositeClient = new CompositeEasyDAClient();
            // Providers are added in the order they were collected, native before NetApi.
            compositeClient.AddRange(serviceProviders);
            return compositeClient;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // Assigned in the type initializer. Construct triggers it through Kick, and the component
        // health check runs it through Execute.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private static readonly BriviNex.BaseLib.Internal.Once ComWarmUpOnce;

        private static void OnEnableServiceClientChanged()
        {
        }


	        // Field initializers have already run before this body, so the Initial parameter
	        // fields and DefaultAliasProvider exist here. _staticData is assigned before the
	        // static parameters are copied into it. The log handlers are hooked last, after
	        // FifoExecution exists, since LogOnLogEntry queues onto it.
	        [SecuritySafeCritical]
        static EasyDAClient()
        {
            // The warm-up builds an isolated client with static initialization suppressed, so it
            // neither changes the shared backend parameters nor sets the "any client created"
            // flags.
            ComWarmUpOnce = new BriviNex.BaseLib.Internal.Once(() =>
            {
                // The isolated client is disposed when the warm-up read finishes, so its inner
                // client is released as well.
                using (var client = new EasyDAClient(noStaticInitialization: true) { Isolated = true })
                {
                    // A single read with the null item descriptor on a server descriptor converted
                    // from the string "dcom:". The result is discarded.
                    client.ReadMultipleItems((ServerDescriptor)"dcom:", new[] { DAItemDescriptor.Null });
                }
            });

            // Checking component health runs the warm-up action through the same Once instance.
            ComponentHealth = new ActionDefinedComponentHealth(() =>
            {
                ComWarmUpOnce.Execute();
            });

            FifoExecution = new FifoExecution();
            Serialize = new object();
            SerializeStaticActivation = new object();

            // One resolve service serves both the shared plugin manager and each per-instance
            // plugin manager.
            SharedPluginResolveService = new StaticPluginResolveService();

            // Load settings (in case hosting has not been used to initialize configuration)

            _staticData = StaticStorage.Value<EasyDAClientStaticData>();

            // Uses the same section name as the IConfiguration constructor, but binds four keys
            // into the static Initial objects.
            var settings = StaticHost.GetConfiguration().GetSectionNonNull(typeof(EasyDAClient).FullName ?? "");
            // SafeBind is used here, unlike the instance constructor's Bind, so binding problems
            // are handled inside the helper while the type initializes.
            settings.SafeBind("AdaptableParameters", InitialAdaptableParameters);
            settings.SafeBind("SharedParameters", InitialSharedParameters);
            settings.SafeBind("InstanceParameters", InitialInstanceParameters);
            settings.SafeBind("IsolatedParameters", InitialIsolatedParameters);

            // Static data receives new objects built from the bound initial values, so the static
            // setters replace these objects rather than the Initial ones.
            _staticData.AdaptableParameters = new EasyDAAdaptableParameters(InitialAdaptableParameters);
            _staticData.SharedParameters = new EasyDASharedParameters(InitialSharedParameters);

            // The shared plugin manager is built lazily, from SharedParameters as they stand at
            // first use.
            SharedLazyPluginManager = new Lazy<PluginManager>(CreateSharedPluginManager);

            // Subscribes to static storage changes and to both event sources' log entries.
            HookStaticEventHandlers();
        }

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [PublicAPI]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        [Description("Adaptable parameters for non-isolated client objects.")]
        [NotNull]
        public static EasyDAAdaptableParameters AdaptableParameters
        {
            // Reads from the current static data object, which StaticStorageOnChanged may have
            // replaced.
            get { return _staticData.AdaptableParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Only the static data changes here. The backend types take these values in
                // CreateNativeClient or CreateNetApiClient on the first unsuppressed creation, so
                // a later change is not copied by this class.
                _staticData.AdaptableParameters = value;
            }
        }

        /// <summary>
        /// Service provider endpoint descriptor.
        /// </summary>
        /// <remarks>
        /// The client makes a direct COM library activation of the service provider at the endpoint.
        /// </remarks>
        [PublicAPI]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EndpointDescriptor))]
        [NotNull]
        public static EndpointDescriptor ServiceProviderEndpointDescriptor
        {
            // Stored in static data, like the other static settings, and replaced along with it
            // when static storage changes.
            get { return _staticData.ServiceProviderEndpointDescriptor; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _staticData.ServiceProviderEndpointDescriptor = value;
            }
        }

        [PublicAPI, NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static EasyDAClient SharedInstance
        {
            // Created on first read, under the Serialize lock, so concurrent readers get the same
            // instance.
            get
            {
                // ReSharper disable once InconsistentlySynchronizedField
                lock (Serialize)
                {
                    if (_sharedInstance == null)
                    {
                        // The shared instance comes from the public constructor, so it binds
                        // nothing from IConfiguration and belongs to no container.
                        _sharedInstance = new EasyDAClient();
                    }
                    return _sharedInstance;
                }
            }
        }

        private void ResetSharedInstance()
        {
            // Resets the parameters of the shared instance, creating it first if it does not exist
            // yet.
            SharedInstance.Reset();
        }

        private bool ShouldSerializeSharedInstance()
        {
            using (var client = new EasyDAClient())
            {
                return !ReferenceEquals(SharedInstance, client);
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [PublicAPI]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDASharedParameters))]
        [Description("Parameters that are always shared by all instances of the component.")]
        [NotNull]
        public static EasyDASharedParameters SharedParameters
        {
            // Read by CreateNativeClient and CreateNetApiClient during the first unsuppressed
            // backend creation, and by CreateSharedPluginManager.
            get { return _staticData.SharedParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Null is rejected before the static data is touched.
                _staticData.SharedParameters = value;
            }
        }

        // Created once with the type and filled by StaticActivate. Reading it directly does not
        // trigger activation.
        [PublicAPI, NotNull]
        public static IServiceContainer SharedServiceContainer { get; } = new ServiceContainer().AutoAccumulate();

        [PublicAPI, NotNull]
        public static IServiceProvider SharedServiceProvider
        {
            // Activation runs before the container is returned, so callers of this property see
            // the services added by StaticActivate.
            get
            {
                EnsureStaticActivation();
                return SharedServiceContainer;
            }
        }

        /// <summary>
        /// Raised for every log entry.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler LogEntry;

        // Reading this creates the shared plugin manager on first use.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static PluginManager SharedPluginManager
        {
            get { return SharedLazyPluginManager.Value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static BriviNex.EasyOpc.OpcTechnologies ServiceClientEnabledTechnologies
        {
            get
            {
                return
                    BriviNex.EasyOpc.OpcTechnologies.Da |
                    BriviNex.EasyOpc.OpcTechnologies.NetApi |
                    BriviNex.EasyOpc.OpcTechnologies.NetAeTunneler;
            }
        }

        // Same as calling the default constructor.
        [PublicAPI, NotNull]
        public static EasyDAClient Create()
        {
            return new EasyDAClient();
        }

        [UsedImplicitly]
        static void ClassInvariant()
        {
        }

        // Runs under the Serialize lock. Only the first call with noStaticInitialization false
        // copies the static parameters onto the native backend type. For example, the warm-up
        // passes true, which leaves the flag clear, so the first ordinary client still performs
        // the copy.
        [NotNull]
        static Implementation.Native.DataAccess.NativeEasyDAClient CreateNativeClient(bool noStaticInitialization)
        {
            // ReSharper disable once InconsistentlySynchronizedField
            lock (Serialize)
            {
                // Properties have to be set just once, before the first actual instance is created
                if (!noStaticInitialization && !_anyNativeClientCreated)
                {
                    _anyNativeClientCreated = true;
                    // Set the parameters before creating the instance, so that they are effective in its constructor
                    Implementation.Native.DataAccess.NativeEasyDAClient.AdaptableParameters = AdaptableParameters;
                    Implementation.Native.DataAccess.NativeEasyDAClient.SharedParameters = SharedParameters;
                }
                // Create the instance
                return new Implementation.Native.DataAccess.NativeEasyDAClient();
            }
        }

        // Same scheme as CreateNativeClient, with its own flag, so the native and NetApi backends
        // are each set up once, independently.
        [NotNull]
        static Implementation.NetApi.DataAccess.NetApiEasyDAClient CreateNetApiClient(bool noStaticInitialization)
        {
            // ReSharper disable once InconsistentlySynchronizedField
            lock (Serialize)
            {
                // Properties have to be set just once, before the first actual instance is created
                if (!noStaticInitialization && !_anyNetApiClientCreated)
                {
                    _anyNetApiClientCreated = true;
                    // Set the parameters before creating the instance, so that they are effective in its constructor
                    Implementation.NetApi.DataAccess.NetApiEasyDAClient.AdaptableParameters = AdaptableParameters;
                    Implementation.NetApi.DataAccess.NetApiEasyDAClient.SharedParameters = SharedParameters;
                }
                // Create the instance
                return new Implementation.NetApi.DataAccess.NetApiEasyDAClient();
            }
        }

        // Uses its own lock rather than Serialize. The flag is set before StaticActivate, and
        // since lock is reentrant on one thread, the nested call made through
        // SharedServiceProvider sees the flag and returns. If StaticActivate throws, the flag
        // stays set and activation is not retried.
        static void EnsureStaticActivation()
        {
            // ReSharper disable once InconsistentlySynchronizedField
            lock (SerializeStaticActivation)
            {
                if (!_staticActivated)
                {
                    _staticActivated = true;
                    StaticActivate();
                }
            }
        }

        static void HookStaticEventHandlers()
        {
            // The storage handler keeps _staticData current after changes.
            StaticStorage.Changed += StaticStorageOnChanged;
            ComInteropEventSource.Log.LogEntry += LogOnLogEntry;
            EasyDAClientEventSource.Log.LogEntry += LogOnLogEntry;
        }

        // Entries from both event sources are queued on FifoExecution rather than raised inline,
        // so the LogEntry subscribers run on that executor and not on the logging thread.
        static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            WaitCallback method = _ => { RaiseLogEntry(logEntryEventArgs); };
            FifoExecution.Queue(method);
        }

        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        static void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
        {
            // The delegate is copied first, so a concurrent unsubscribe between the null check and
            // the call cannot leave a null handler.
            LogEntryEventHandler handler = LogEntry;
            if (handler != null)
            {
                // The handler runs through SafeCriticalCallback, named by the handler's type
                // string. The sender is the EasyDAClient type itself, because the event is static.
                SafeCriticalCallback(handler.GetType().ToString(), delegate
                {
                    handler(typeof(EasyDAClient), eventArgs);
                });
            }
        }

        static void StaticActivate()
        {
            // Static event handlers are already hooked by the type initializer.
            // Both services are registered before ActivatePlugins, so they are already present in
            // the container when shared plugins are activated.
            SharedServiceContainer.AddService(typeof(IPluginManagement), SharedPluginManager);
            SharedServiceContainer.AddService(typeof(ITiming), SystemTiming.Instance);
            // Passing SharedServiceProvider calls EnsureStaticActivation again on the same thread.
            // That nested call returns at once because the flag is already set.
            SharedPluginManager.ActivatePlugins(SharedServiceProvider, SharedServiceContainer);
        }

        static void StaticStorageOnChanged([CanBeNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Replaces the whole static data object, so the static property getters return values
            // from the new object from then on.
            _staticData = StaticStorage.Value<EasyDAClientStaticData>();
        }

        // Set only while CreateInnerClient runs, and cleared in its finally block.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _inCreatingInnerClient;

        // Each instance has its own pipeline. Segments are only appended, during
        // CreateInnerClient, either by that method or by plugins that get the pipeline from
        // GetService.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly ArrangePipeline _arrangePipeline = new ArrangePipeline();

        // A list of wrapping functions. AddSegment appends, and CreatePipeline applies them in
        // insertion order.
        private class ArrangePipeline : List<Func<IEasyDAClient, IEasyDAClient>>, IArrangePipeline<IEasyDAClient>
        {
            public void AddSegment(Func<IEasyDAClient, IEasyDAClient> createSegmentFunction)
            {
                Add(createSegmentFunction);
            }
        }

        #region _EasyDAClient Members

        // The COM display string is the same text as ToString, for example "{Isolated=False}".
        [PublicAPI, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClient.DisplayString
            => ToString();

        [PublicAPI, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.Aliasing.ComTypes._AliasProvider _EasyDAClient.AliasProvider
        {
            // An explicit cast, so a provider that does not implement the COM interface type
            // raises InvalidCastException here.
            get { return (BriviNex.BaseLib.Aliasing.ComTypes._AliasProvider)AliasProvider; }
            // Null is rejected before the cast, then the value goes through the AliasProvider
            // setter.
            set { AliasProvider = (IAliasProvider)Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets a custom reference. This is a string that you can use as a cookie, to store whatever value is useful to you.
        /// CustomReference is simply an arbitrary string that is supposed to be used by you, the client, as you wish.
        /// The object does not do anything with it, except serialization/deserialization and comparing for inequality.
        /// </summary>
        [PublicAPI, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClient.CustomReference
        {
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get { return base.CustomReference; }
            // Null from COM is stored as an empty string, so reads through this member never
            // return null.
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            set { base.CustomReference = value ?? ""; }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAInstanceParameters))]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        EasyDAInstanceParameters _EasyDAClient.InstanceParameters
        {
            get { return InstanceParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Goes through the public setter, which pushes the value to the inner client if it
                // exists.
                InstanceParameters = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        EasyDAAdaptableParameters _EasyDAClient.IsolatedParameters
        {
            get { return IsolatedParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Also goes through the public setter, with the same push rule.
                IsolatedParameters = value;
            }
        }

        [PublicAPI, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _EasyDAClient.PullItemChangedQueueCapacity
        {
            get { return PullItemChangedQueueCapacity; }
            set
            {
                // Zero is allowed. Negative values raise ArgumentOutOfRangeException before the
                // inner client is touched.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);
                PullItemChangedQueueCapacity = value;
            }
        }

        // The pattern shared by the COM methods: check the arguments, cast from object to the
        // typed descriptors, call the typed method, and convert the result to an object array for
        // COM.
        [PublicAPI]
        object[] _EasyDAClient.BrowseAccessPaths(object serverDescriptor, object nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Called at the start of the COM method bodies, after any argument checks.
            ComMethodProlog();

            try
            {
                return BrowseAccessPaths((ServerDescriptor)serverDescriptor, (DANodeDescriptor)nodeDescriptor)
                    .Cast<object>()
                    .ToArray();
            }
            catch (OperationException exception)
            {
                // GetBaseException returns the innermost exception in the chain, so a COM caller
                // sees the underlying error instead of the OperationException wrapper.
                throw exception.InnerException.GetBaseException();
            }
        }

        _ElasticVector _EasyDAClient.BrowseAccessPathList(object serverDescriptor, object nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            ComMethodProlog();

            // Delegates to the explicit array member, so that member's exception unwrapping
            // applies. The prolog runs a second time inside it.
            return new ElasticVector(((_EasyDAClient)this).BrowseAccessPaths(serverDescriptor, nodeDescriptor));
        }

        DANodeElementCollection _EasyDAClient.BrowseBranches(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, string serverClass,
            string parentItemId)
        {
            ComMethodProlog();

            try
            {
                // Null strings from COM become empty strings before the typed call.
                return this.BrowseBranches(machineName ?? "", serverClass ?? "", parentItemId ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        DANodeElementCollection _EasyDAClient.BrowseLeaves(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, string serverClass,
            string parentItemId)
        {
            ComMethodProlog();

            try
            {
                return this.BrowseLeaves(machineName ?? "", serverClass ?? "", parentItemId ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        DANodeElementCollection _EasyDAClient.BrowseNodes(object serverDescriptor, object parentNodeDescriptor,
            object browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            ComMethodProlog();

            try
            {
                return BrowseNodes((ServerDescriptor)serverDescriptor, (DANodeDescriptor)parentNodeDescriptor,
                    (DABrowseParameters)browseParameters);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        DAPropertyElementCollection _EasyDAClient.BrowseProperties(object serverDescriptor, object nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            ComMethodProlog();

            try
            {
                return BrowseProperties((ServerDescriptor)serverDescriptor, (DANodeDescriptor)nodeDescriptor);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        ServerElementCollection _EasyDAClient.BrowseServers(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location)
        {
            ComMethodProlog();

            try
            {
                return this.BrowseServers(location ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        void _EasyDAClient.ChangeItemSubscription(int handle, int requestedUpdateRate)
        {
            // The update rate is validated before the prolog, so an invalid rate fails without
            // pumping messages.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));

            ComMethodProlog();

            this.ChangeItemSubscription(handle, requestedUpdateRate);
        }

        void _EasyDAClient.ChangeItemSubscriptionList(System.Collections.IList argumentsList)
        {
            Always.RequiresAllNotNull(argumentsList, nameof(argumentsList));

            ComMethodProlog();

            // Copies the list into an array and hands it to the array member, which repeats the
            // null check and the prolog.
            var array = argumentsList.Cast<object>().ToArray();

            ((_EasyDAClient)this).ChangeMultipleItemSubscriptions(array);
        }

        void _EasyDAClient.ChangeMultipleItemSubscriptions(object argumentsArray)
        {
            // The argument is treated as an object array. Each element is then cast to the typed
            // arguments, and an element of another type fails in Cast with InvalidCastException.
            Always.RequiresAllNotNull((object[])argumentsArray, nameof(argumentsArray));

            ComMethodProlog();

            // No OperationException unwrapping here. This member only casts and forwards.
            ChangeMultipleItemSubscriptions(((object[])argumentsArray)
                .Cast<DAHandleGroupArguments>().ToArray());
        }

        object[] _EasyDAClient.GetMultiplePropertyValues(object argumentsArray)
        {
            Always.RequiresAllNotNull((object[])argumentsArray, nameof(argumentsArray));

            ComMethodProlog();

            // Results are boxed one by one into an object array for COM.
            return GetMultiplePropertyValues(((object[])argumentsArray)
                    .Cast<DAPropertyArguments>().ToArray())
                .Cast<object>().ToArray();
        }

        object _EasyDAClient.GetPropertyValue([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass, string itemId, int propertyId)
        {
            ComMethodProlog();

            try
            {
                // The int property id is converted through uint before becoming a DAPropertyId.
                return this.GetPropertyValue(machineName ?? "", serverClass ?? "", itemId ?? "",
                    (DAPropertyId)(uint)propertyId);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        _ElasticVector _EasyDAClient.GetPropertyValueList(System.Collections.IList argumentsList)
        {
            Always.RequiresAllNotNull(argumentsList, nameof(argumentsList));

            ComMethodProlog();

            // List members skip the object-array round trip: items are cast straight to the typed
            // arguments, and results are wrapped in an ElasticVector.
            var values = GetMultiplePropertyValues(argumentsList.Cast<DAPropertyArguments>().ToArray());

            return new ElasticVector(values);
        }

        object _EasyDAClient.GetServiceByName(string serviceTypeName)
        {
            ComMethodProlog();

            // A null type name becomes an empty string before the lookup.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        DAVtq _EasyDAClient.ReadItem(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, string serverClass,
            string itemId)
        {
            ComMethodProlog();

            try
            {
                // The single-item read goes through the string-based helper, with null arguments
                // turned into empty strings.
                return this.ReadItem(machineName ?? "", serverClass ?? "", itemId ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        _ElasticVector _EasyDAClient.ReadItemList(System.Collections.IList argumentsList)
        {
            Always.RequiresAllNotNull(argumentsList, nameof(argumentsList));

            ComMethodProlog();

            // The typed results go into the vector as they are, without boxing into an object
            // array.
            var values = ReadMultipleItems(argumentsList.Cast<DAReadItemArguments>().ToArray());

            return new ElasticVector(values);
        }

        object _EasyDAClient.ReadItemValue(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, string serverClass,
            string itemId)
        {
            ComMethodProlog();

            try
            {
                return this.ReadItemValue(machineName ?? "", serverClass ?? "", itemId ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        _ElasticVector _EasyDAClient.ReadItemValueList(System.Collections.IList argumentsList)
        {
            Always.RequiresAllNotNull(argumentsList, nameof(argumentsList));

            ComMethodProlog();

            // Same as ReadItemList, but only the values are returned.
            var values = this.ReadMultipleItemValues(argumentsList.Cast<DAReadItemArguments>().ToArray());

            return new ElasticVector(values);
        }

        object[] _EasyDAClient.ReadMultipleItems(object argumentsArray)
        {
            Always.RequiresAllNotNull((object[])argumentsArray, nameof(argumentsArray));

            ComMethodProlog();

            var values = ReadMultipleItems(((object[])argumentsArray)
                .Cast<DAReadItemArguments>().ToArray());

            // Element order in the result follows the argument order.
            return values.Cast<object>().ToArray();
        }

        object[] _EasyDAClient.ReadMultipleItemValues(object argumentsArray)
        {
            Always.RequiresAllNotNull((object[])argumentsArray, nameof(argumentsArray));

            ComMethodProlog();

            var values = this.ReadMultipleItemValues(((object[])argumentsArray)
                .Cast<DAReadItemArguments>().ToArray());

            return values.Cast<object>().ToArray();
        }

        int _EasyDAClient.SubscribeItem([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass, string itemId, int requestedUpdateRate)
        {
            // The rate is checked before the prolog, as in ChangeItemSubscription.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));

            ComMethodProlog();

            return this.SubscribeItem(machineName ?? "", serverClass ?? "", itemId ?? "", requestedUpdateRate);
        }

        _ElasticVector _EasyDAClient.SubscribeItemList(System.Collections.IList itemSubscriptionArgumentsList)
        {
            Always.RequiresAllNotNull(itemSubscriptionArgumentsList, nameof(itemSubscriptionArgumentsList));

            ComMethodProlog();

            var values = SubscribeMultipleItems(itemSubscriptionArgumentsList
                .Cast<EasyDAItemSubscriptionArguments>().ToArray());

            // The int handles are boxed into objects before the vector is built.
            return new ElasticVector(values.Cast<object>().ToArray());
        }

        object[] _EasyDAClient.SubscribeMultipleItems(object itemSubscriptionArgumentsArray)
        {
            Always.RequiresNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));
            // The array itself is checked for null first, then its elements.
            Always.RequiresAllNotNull((object[])itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));

            ComMethodProlog();

            var values = SubscribeMultipleItems(((object[])itemSubscriptionArgumentsArray)
                .Cast<EasyDAItemSubscriptionArguments>().ToArray());

            return values.Cast<object>().ToArray();
        }

        void _EasyDAClient.UnsubscribeItemList(System.Collections.IList handlesToUnsubscribe)
        {
            Always.RequiresAllNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));

            ComMethodProlog();


            // Copies the handles into an object array and delegates to the array member.
            var array = handlesToUnsubscribe.Cast<object>().ToArray();

            ((_EasyDAClient)this).UnsubscribeMultipleItems(array);
        }

        void _EasyDAClient.UnsubscribeMultipleItems(object handlesToUnsubscribe)
        {
            Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));

            ComMethodProlog();

            // Each element goes through Convert.ToInt32 with the invariant culture, so boxed
            // numbers of other types or numeric strings are accepted; for example "42" becomes 42.
            // Select is lazy, so conversion happens as the inner client enumerates the handles.
            UnsubscribeMultipleItems(((object[])handlesToUnsubscribe).Select(o => Convert.ToInt32(o,
                CultureInfo.InvariantCulture)));
        }

        void _EasyDAClient.UnsubscribeItem(int handle)
        {
            ComMethodProlog();

            // Forwards the handle as given; there is no argument check on this path.
            this.UnsubscribeItem(handle);
        }

        void _EasyDAClient.WriteItem(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, string serverClass,
            string itemId, object value, DateTime timestamp, DAQualities quality)
        {
            ComMethodProlog();

            try
            {
                // The timestamp passes through OADateRoundtrip.Take with UTC kind, and the COM
                // quality enum is cast to DAQuality.
                this.WriteItem(machineName ?? "", serverClass ?? "", itemId ?? "", value,
                    OADateRoundtrip.Take(timestamp, DateTimeKind.Utc),
                    (DAQuality)quality);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        _ElasticVector _EasyDAClient.WriteItemList(System.Collections.IList argumentsList)
        {
            Always.RequiresAllNotNull(argumentsList, nameof(argumentsList));

            ComMethodProlog();

            // The vector holds the typed per-item results, in argument order.
            var values = WriteMultipleItems(argumentsList.Cast<DAItemVtqArguments>().ToArray());

            return new ElasticVector(values);
        }

        void _EasyDAClient.WriteItemValue(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, string serverClass,
            string itemId, object value)
        {
            ComMethodProlog();

            try
            {
                // Same unwrapping pattern as WriteItem, without timestamp or quality.
                this.WriteItemValue(machineName ?? "", serverClass ?? "", itemId ?? "", value);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        _ElasticVector _EasyDAClient.WriteItemValueList(System.Collections.IList argumentsList)
        {
            Always.RequiresAllNotNull(argumentsList, nameof(argumentsList));

            ComMethodProlog();

            // Value-only writes, collected into a vector like WriteItemList.
            var values = WriteMultipleItemValues(argumentsList.Cast<DAItemValueArguments>().ToArray());

            return new ElasticVector(values);
        }

        object[] _EasyDAClient.WriteMultipleItems(object argumentsArray)
        {
            Always.RequiresAllNotNull((object[])argumentsArray, nameof(argumentsArray));

            ComMethodProlog();

            var values = WriteMultipleItems(((object[])argumentsArray)
                .Cast<DAItemVtqArguments>().ToArray());

            // The typed results are boxed into an object array for COM.
            return values.Cast<object>().ToArray();
        }

        object[] _EasyDAClient.WriteMultipleItemValues(object argumentsArray)
        {
            Always.RequiresAllNotNull((object[])argumentsArray, nameof(argumentsArray));

            ComMethodProlog();

            var values = WriteMultipleItemValues(((object[])argumentsArray)
                .Cast<DAItemValueArguments>().ToArray());

            // Same as WriteMultipleItems, for value-only arguments.
            return values.Cast<object>().ToArray();
        }

        EasyDAItemChangedEventArgs _EasyDAClient.PullItemChanged(int millisecondsTimeout)
        {
            // An invalid timeout raises ArgumentException, before the prolog.
            Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            ComMethodProlog();

            return this.PullItemChanged(millisecondsTimeout);
        }

        _ElasticVector _EasyDAClient.PullItemChangeList(int maximumCount, int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1);
            Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            ComMethodProlog();

            var eventArgsArray = this.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
            // A null result from the pull is returned as null rather than as an empty vector.
            if (eventArgsArray != null)
            {
                var array = eventArgsArray;
                return new ElasticVector(array);
            }
            return null;
        }

        object[] _EasyDAClient.PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
        {
            // At least one change must be requested. A maximum count of zero or less raises
            // ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1);
            Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            ComMethodProlog();

            var eventArgsArray = this.PullMultipleItemChanges(maximumCount, millisecondsTimeout);

            // A null result stays null. Otherwise each event args object is boxed into the array.
            return eventArgsArray?.Cast<object>().ToArray();
        }

        _ElasticVector _EasyDAClient.WaitForMultipleItemValueList(System.Collections.IList itemGroupArgumentsList,
            object minimumQuality, int millisecondsTimeout)
        {
            Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));
            Always.RequiresNotNull(minimumQuality, nameof(minimumQuality));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            ComMethodProlog();

            // The list is converted to a List of typed group arguments, and minimumQuality is cast
            // to DAQuality.
            var groupParameters = itemGroupArgumentsList.Cast<DAItemGroupArguments>().ToList();
            var values = this.WaitForMultipleItemValues(groupParameters, (DAQuality)minimumQuality,
                millisecondsTimeout);

            // Create and return
            return new ElasticVector(values);
        }

        object[] _EasyDAClient.WaitForMultipleItemValues(object itemGroupArgumentsArray, object minimumQuality,
            int millisecondsTimeout)
        {
            Always.RequiresNotNull(itemGroupArgumentsArray, nameof(itemGroupArgumentsArray));
            Always.RequiresAllNotNull((object[])itemGroupArgumentsArray, nameof(itemGroupArgumentsArray));
            Always.RequiresNotNull(minimumQuality, nameof(minimumQuality));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            ComMethodProlog();

            // Same conversion as the list member, from an object array.
            var groupParameters = ((object[])itemGroupArgumentsArray).Cast<DAItemGroupArguments>().ToList();
            var values = this.WaitForMultipleItemValues(groupParameters, (DAQuality)minimumQuality,
                millisecondsTimeout);

            return values.Cast<object>().ToArray();
        }

        object _EasyDAClient.WaitForItemValue([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass, string itemId, int requestedUpdateRate, int millisecondsTimeout)
        {
            // Both the update rate and the timeout are checked before the prolog.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            ComMethodProlog();

            try
            {
                return this.WaitForItemValue(
                    machineName ?? "", serverClass ?? "", itemId ?? "", requestedUpdateRate, millisecondsTimeout);
            }
            catch (OperationException exception)
            {
                // Unwraps OperationException the same way as the other single-item COM calls.
                throw exception.InnerException.GetBaseException();
            }
        }

        Type _EasyDAClient.GetType()
        {
            // Exposes the runtime type through the COM interface by calling the base
            // implementation.
            return base.GetType();
        }

        private void ComMethodProlog()
        {
            // Runs a background message loop only when ComPumpMessages is enabled in the current
            // InstanceParameters.
            if (InstanceParameters.ComPumpMessages)
                Globals.ComBackgroundMessageLoop();
        }

        #region Inner client

        // The first read runs CreateInnerClient; later reads return the same object.
        [Browsable(false)]
        [Description("Inner client to which the functionality is forwarded.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private IEasyDAClient InnerClient => _lazyInnerClient.Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IEasyDAClient> _lazyInnerClient;

        // The first read creates this instance's plugin manager, which CreateInnerClient does when
        // activating plugins.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PluginManager PluginManager => _lazyPluginManager.Value;

        // Applies the segments in list order, each wrapping the result of the previous one. For
        // segments A, B, C and backend X, the result is C(B(A(X))).
        [NotNull]
        private IEasyDAClient CreatePipeline([NotNull] IEasyDAClient client)
        {
            foreach (var pipelineFunction in _arrangePipeline)
            {
                client = pipelineFunction(client);
            }
            return client;
        }

        // Takes PluginSetups and PluginConfigurations from the instance parameters at first use.
        // Later changes to those parameters do not reach this manager.
        [NotNull]
        PluginManager CreatePluginManager()
        {
            return new PluginManager(SharedPluginResolveService)
            {
                PluginSetups = _instanceParameters.PluginSetups,
                ConfigurationService =
                {
                    ConfigurationParts = _instanceParameters.PluginConfigurations
                }
            };
        }
        #endregion

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        [PublicAPI]
        [Description("Gets the OPC technologies supported.")]
        [DisplayName("Supported Technologies")]
        public BriviNex.EasyOpc.OpcTechnologies SupportedTechnologies
        {
            get
            {
                // Once the inner client exists, it answers. Otherwise a backend-only composite is
                // built for information, so the pipeline, plugins and static parameter copying are
                // not triggered.
                return _lazyInnerClient.ValueOrDefault()?.SupportedTechnologies ??
                       CreateInnerClient2(true).SupportedTechnologies;
            }
        }

        /// <summary>
        /// Capacity of the event pull queue for item changes.
        /// </summary>
        [PublicAPI]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        [Description("Capacity of the event pull queue for item changes.")]
        [DisplayName("Pull Item Changed Queue Capacity")]
        public int PullItemChangedQueueCapacity
        {
            // Reading or writing this property builds the inner client if it does not exist yet.
            get { return InnerClient.PullItemChangedQueueCapacity; }
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);
                InnerClient.PullItemChangedQueueCapacity = value;
            }
        }

        [PublicAPI]
        public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            // Forwards directly. Like the other typed members, the first call builds the inner
            // client.
            return InnerClient.GetItemSubscriptionArguments(handle);
        }

        [PublicAPI]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // No argument check; the inner client decides.
            return InnerClient.IsKnownItemSubscriptionHandle(handle);
        }

        [PublicAPI]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // The typed methods reject a null array or null elements before reaching the inner
            // client, then forward without further processing.
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            return InnerClient.ReadMultipleItems(argumentsArray);
        }

        [PublicAPI]
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            return InnerClient.GetMultiplePropertyValues(argumentsArray);
        }

        [PublicAPI]
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            return InnerClient.WriteMultipleItems(argumentsArray);
        }

        [PublicAPI]
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            return InnerClient.WriteMultipleItemValues(argumentsArray);
        }

        [PublicAPI, NotNull]
        public ServerElementCollection BrowseServers(
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location,
            BriviNex.EasyOpc.OpcTechnologies technologies)
        {
            // Only location is checked. The technologies flags go to the inner client as given.
            Always.RequiresNotNull(location, nameof(location));

            return InnerClient.BrowseServers(location, technologies);
        }

        [PublicAPI, NotNull]
        public DANodeElementCollection BrowseNodes(BriviNex.EasyOpc.ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // All three descriptors must be non-null before the call reaches the inner client.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            return InnerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        [PublicAPI, NotNull]
        public string[] BrowseAccessPaths(BriviNex.EasyOpc.ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            return InnerClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        [PublicAPI, NotNull]
        public DAPropertyElementCollection BrowseProperties(BriviNex.EasyOpc.ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            return InnerClient.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        [PublicAPI]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // The handles come back from the inner client, in the order of the argument array.
            Always.RequiresAllNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));

            return InnerClient.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        [PublicAPI]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            InnerClient.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        [PublicAPI]
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Only the sequence itself is checked. Its elements are ints and cannot be null.
            Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));

            InnerClient.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        [PublicAPI]
        public void UnsubscribeAllItems()
        {
            // No arguments; goes straight to the inner client.
            InnerClient.UnsubscribeAllItems();
        }

        [PublicAPI]
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
        {
            // Same checks as the COM pull members, repeated here for typed callers.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1);
            Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            return InnerClient.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DisplayName("Eventing Failure")]
        public event FailureEventHandler EventingFailure
        {
            // Subscribing forwards to the inner client, so the first subscription creates it.
            add { InnerClient.EventingFailure += value; }
            remove { InnerClient.EventingFailure -= value; }
        }

        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
        /// </summary>
        [Description(
            "Raised for every significant change in an OPC item subscribed to by the SubscribeItem method."
        )]
        [DisplayName("Item Changed")]
        public event EasyDAItemChangedEventHandler ItemChanged
        {
            // Handlers are stored on the inner client, not on this component, so cloning or
            // copying this object does not carry subscriptions over.
            add { InnerClient.ItemChanged += value; }
            remove { InnerClient.ItemChanged -= value; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [PublicAPI]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAInstanceParameters))]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [DisplayName("Instance Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyDAInstanceParameters InstanceParameters
        {
            get { return _instanceParameters; }
            set
            {
                // Null is rejected before the field changes.
                Always.RequiresNotNull(value, nameof(value));
                _instanceParameters = value;
                // The push happens only once the inner client exists. Before that the value is
                // just stored, and CreateInnerClient2 passes it to the backends when they are
                // built.
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                {
                    ClientSettings.InstanceParameters = _instanceParameters;
                }
            }
        }

        private void ResetInstanceParameters()
        {
            // Goes through the setter, so an existing inner client receives the Default instance.
            InstanceParameters = EasyDAInstanceParameters.Default;
        }

        private bool ShouldSerializeInstanceParameters()
        {
            // Compared with the Default instance using the parameter type's != operator.
            return InstanceParameters != EasyDAInstanceParameters.Default;
        }

        /// <summary>
        /// Specifies that you wish that the EasyDAClient object instance works
        /// with an "isolated" connection to the OPC server, i.e. one that is not shared with other instances.
        /// </summary>
        [PublicAPI]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("Specifies that you wish that the EasyDAClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
        [DisplayName("Isolated")]
        public bool Isolated
        {
            get { return _isolated; }
            set
            {
                // Stored before the conditional push, so the getter reflects the new value even
                // when no inner client exists.
                _isolated = value;
                // This follows the same rule as InstanceParameters: the value is pushed only once
                // the inner client exists.
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                {
                    ClientSettings.Isolated = _isolated;
                }
            }
        }

        private void ResetIsolated()
        {
            // Matches DefaultIsolated and the default used by the XML reader.
            Isolated = false;
        }

        private bool ShouldSerializeIsolated()
        {
            // Only true is serialized.
            return Isolated != false;
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [PublicAPI]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [DisplayName("Isolated Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get { return _isolatedParameters; }
            set
            {
                // Null is rejected before the field changes.
                Always.RequiresNotNull(value, nameof(value));
                _isolatedParameters = value;
                // This follows the same rule as InstanceParameters: the value is pushed only once
                // the inner client exists.
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                {
                    ClientSettings.IsolatedParameters = _isolatedParameters;
                }
            }
        }

        private void ResetIsolatedParameters()
        {
            // Goes through the setter, so an existing inner client receives the Default instance.
            IsolatedParameters = EasyDAAdaptableParameters.Default;
        }

        private bool ShouldSerializeIsolatedParameters()
        {
            // Serialized only when it differs from the Default instance under the type's !=
            // operator.
            return IsolatedParameters != EasyDAAdaptableParameters.Default;
        }

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        [PublicAPI]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.71.401.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DisplayName("License Info")]
        [Description("Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                // Reading this creates the inner client. An empty dictionary is returned when the
                // inner client offers no license info provider.
                return ClientLicenseInfoProvider?.LicenseInfo ?? new StringObjectDictionary();
            }
        }

        // Null when the inner client offers no settings service. The setters above then just keep
        // their local fields.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IEasyDAClientSettings ClientSettings => _lazyClientSettings.Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IEasyDAClientSettings> _lazyClientSettings;

        // Null when the inner client offers no license info service, which makes LicenseInfo
        // return an empty dictionary.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private ILicenseInfoProvider ClientLicenseInfoProvider => _lazyClientLicenseInfoProvider.Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<ILicenseInfoProvider> _lazyClientLicenseInfoProvider;

        #endregion

        #region Non-public

        // The same value that ResetIsolated assigns and that the XML methods use as their default.
        public const bool DefaultIsolated = false;

        // Static field initializers run before the type initializer's body, so these are set when
        // SafeBind binds into them.
        internal static readonly EasyDAAdaptableParameters InitialAdaptableParameters = EasyDAAdaptableParameters.Default;
        internal static readonly EasyDAInstanceParameters InitialInstanceParameters = EasyDAInstanceParameters.Default;
        internal static readonly EasyDAAdaptableParameters InitialIsolatedParameters = EasyDAAdaptableParameters.Default;
        internal static readonly EasyDASharedParameters InitialSharedParameters = EasyDASharedParameters.Default;

        // Set under Serialize by the first unsuppressed CreateNativeClient call; never cleared.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool _anyNativeClientCreated;
        // The NetApi counterpart of the flag above, guarded by the same lock.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool _anyNetApiClientCreated;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<PluginManager> _lazyPluginManager;


        // Guards the shared instance and the one-time static setup of both backend types.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static readonly object Serialize;

        // Runs queued LogEntry deliveries off the thread that produced the log entry.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly FifoExecution FifoExecution;

        // Null until SharedInstance is first read.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private static EasyDAClient _sharedInstance;

        // Shared by the static plugin manager and every per-instance plugin manager.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly StaticPluginResolveService SharedPluginResolveService;

        // Read and written only under SerializeStaticActivation, in EnsureStaticActivation.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static bool _staticActivated;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static readonly object SerializeStaticActivation;

        // The first read of SharedPluginManager runs CreateSharedPluginManager.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<PluginManager> SharedLazyPluginManager;

        [NotNull]
        private static PluginManager CreateSharedPluginManager()
        {
            // Takes PluginSetups and PluginConfigurations from SharedParameters at first use.
            return new PluginManager(SharedPluginResolveService)
            {
                PluginSetups = SharedParameters.PluginSetups,
                ConfigurationService =
                {
                    ConfigurationParts = SharedParameters.PluginConfigurations
                }
            };
        }

        // Created by the type initializer. Its check runs the warm-up action.
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static readonly IComponentHealth ComponentHealth;

        // Replaced as a whole object, both at type initialization and on storage changes.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static EasyDAClientStaticData _staticData;

        #endregion

        #region Private classes

        // Maps plugin URI strings to plugin instances. One plugin is loaded by assembly-qualified
        // type name at run time; the other two are constructed directly. Any other string returns
        // null rather than a failure result.
        private class StaticPluginResolveService : IPluginResolveService
        {
            public BriviNex.BaseLib.OperationModel.Generic.ValueResult<IPlugin> ResolvePlugin(string uriString)
            {
                switch (uriString)
                {
                    case "http://brivinex.com/Plugins/EasyOpc/OpcWindowsFormsInteraction":
                        Type pluginType;
                        // The lookup returns an exception instead of throwing, so a missing
                        // assembly becomes a failure result.
                        Exception exception = TypeUtilities.EnrichedTryGetType(
                            "BriviNex.EasyOpc.Forms.Plugins.WindowsFormsInteraction.OpcWindowsFormsInteractionPlugin, BriviNex.EasyOpcForms, Version=5.71.401.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
                            true, out pluginType);
                        if (exception != null)
                            return ValueResult.Failure<IPlugin>(exception);
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // loaded type.
                        return ValueResult.Success((IPlugin)Activator.CreateInstance(pluginType));

                    case "http://brivinex.com/Plugins/EasyOpc/DataAccess/DAOptimizer":
                        return ValueResult.Success<IPlugin>(new Plugins.Optimizer.Internal.DAOptimizerPlugin());

                    case "http://brivinex.com/Plugins/EasyOpc/DataAccess/DATelemetry":
                        return ValueResult.Success<IPlugin>(new Plugins.Telemetry.DATelemetryPlugin());

                    default:
                        // Null here means the URI is unknown to this service, which is different
                        // from a failure result.
                        return null;
                }
            }
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Returns an object that implements the requested service, or null if the service is not available.
        /// </summary>
        public override object GetService(Type serviceType)
        {
            // Requests are answered locally, in order, for aliasing, the pipeline, health, this
            // component's own interfaces and plugin management. Anything else goes to the inner
            // client.
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            if (serviceType == typeof(IAliasProvider))
                return this.AliasProvider;
           // Plugins obtain the pipeline through this request during CreateInnerClient so they can
           // add their own segments.
           if (serviceType == typeof(IArrangePipeline<IEasyDAClient>))
			            return _arrangePipeline;
	        if (serviceType == typeof(IComponentHealth))
                return ComponentHealth;
            if (serviceType == typeof(IEasyDAClient))
                return this;
            if (serviceType == typeof(IEasyDAClientSettings))
                return this;
            if (serviceType == typeof(ILicenseInfoProvider))
                return this;
            // Both plugin interfaces resolve to the per-instance plugin manager, creating it if
            // needed.
            if (serviceType == typeof(IPluginHost))
                return this.PluginManager;
            if (serviceType == typeof(IPluginManagement))
                return this.PluginManager;

            // Forward all others from the inner client (!!) by asking it ...
            if (!_inCreatingInnerClient)
            {
                // Forwarding builds the inner client if it does not exist yet.
                var result = this.InnerClient.GetService(serviceType);
                if (result == null)
                    return null;

                // Return a wrapper object that has a COM interface for the specific type
                return result.WeakWithComInterfaceFor(serviceType);
            }

            // Reached only while the inner client is being created, where forwarding would
            // re-enter the Lazy from its own factory.
            return null;
        }
        #endregion
    }
}
