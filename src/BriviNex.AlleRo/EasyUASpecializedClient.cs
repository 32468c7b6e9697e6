#nullable enable

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.InformationModel.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Base class for specialized OPC UA clients.
    /// </summary>
    [ComVisible(true)]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [DisplayName("AlleRo Specialized Client")]
    [Description("Base class for specialized OPC UA clients.")]
    [Guid("576AF9AD-AB01-45C4-89AF-102A1458CCF0")]
    [ComDefaultInterface(typeof(_EasyUASpecializedClient))]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(inherit: false)]
    [ToolboxItem(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyUASpecializedClient : Widget, _EasyUASpecializedClient, IEasyUASpecializedClient, IQueryTraits
    {
        #region Construction

        /// <summary>
        /// Constructor from another OPC UA client.
        /// </summary>
        /// <remarks>
        /// This constructor allows to "upgrade" an OPC UA client object to a specialized OPC UA client object with no performance impact,
        /// by calling a constructor of a derived class that takes the client object as parameter.
        /// The client is then referenced (not copied) in the specialized client object,
        /// and all method calls on the specialized client are passed unmodified to the client object,
        /// with possible specialization done afterwards (for data conversion, for example).
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUASpecializedClient([NotNull] EasyUASpecializedClient specializedClient)
            : base(specializedClient.PassThroughNonNull(nameof(specializedClient)))
        {
            // The selector is cloned so that changing the copy's selector cannot affect the
            // source. The original client, however, is shared by reference.
            _clientSelector = specializedClient._clientSelector?.TypedClone();
            _licensedType = specializedClient._licensedType;
            _licenseOptionName = specializedClient._licenseOptionName;
            _originalClient = specializedClient._originalClient;

            // Lazies are rebuilt rather than copied, so the copy creates its own inner client on
            // first use unless an original client exists.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="originalClient">Original client, if specified - gets referenced by the specialized client instead of
        /// creating a new one.</param>
        /// <param name="licensedType">Type used for license validation.</param>
        /// <param name="licenseOptionName">Name of license option to use.</param>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUASpecializedClient([CanBeNull] IEasyUAClient? originalClient, [CanBeNull] Type? licensedType, [NotNull] string licenseOptionName)
            : this(originalClient, licensedType, licenseOptionName.PassThroughNonNull(nameof(licenseOptionName)), originalClient is null ? new EasyUAClientSelector() : null)
        {
        }

        /// <summary>
        /// Constructor - used in deserialization.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        [Throws(typeof(SerializationException))]
        protected EasyUASpecializedClient([NotNull] SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // The field names must match the keys written in GetObjectData. Renaming either side
            // breaks existing serialized data.
            _clientSelector = info.GetObject<EasyUAClientSelector>(nameof(ClientSelector));
            _licensedType = info.GetObject<Type>("LicensedType");
            _licenseOptionName = info.GetStringNotNull("LicenseOptionName");
            _originalClient = info.GetObject<IEasyUAClient>("OriginalClient");

            // Lazy fields are not serialized, so they must be recreated after deserialization.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUASpecializedClient([CanBeNull] Type? licensedType, [NotNull] string licenseOptionName)
            : this(null, licensedType, licenseOptionName.PassThroughNonNull(nameof(licenseOptionName)))
        {
        }

        /// <summary>
        /// Private constructor.
        /// </summary>
        [ThrowsNothing]
        private EasyUASpecializedClient([CanBeNull] IEasyUAClient? originalClient, [CanBeNull] Type? licensedType, [NotNull] string licenseOptionName, [CanBeNull] EasyUAClientSelector? clientSelector)
        {
            // Exactly one of originalClient and clientSelector is set by the public path: a
            // selector is created only when no original client is given.
            _clientSelector = clientSelector;
            _licensedType = licensedType;
            _licenseOptionName = licenseOptionName;
            _originalClient = originalClient;

            // Must run after the fields are assigned, because the lazy factories read
            // _originalClient and ClientSelector when first evaluated.
            Construct();
        }

        #endregion

        #region Client Parameters

        /// <summary>
        /// The selector of the client object that is used for the specialized client operations.
        /// </summary>
        [PropertyBehavior(true)]
        [DisplayName("Client Selector")]
        [Description("The selector of the client object that is used for the specialized client operations.")]
        public EasyUAClientSelector? ClientSelector
        {
            [ThrowsNothing]
            get
            {
                return _clientSelector;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is allowed only when derived from an original client. Otherwise
                // CreateClient would dereference a null selector.
                Always.Requires<ArgumentNullException>(IsDerived || value is not null, nameof(value));
                // Setting this after Client has been evaluated has no effect on the already
                // created client.
                _clientSelector = value;
            }
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <remarks>
        /// <para>This member overrides <see cref="Widget.GetService"/>. </para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public override object? GetService(Type? serviceType)
        {
            serviceType.RequiresNotNull(nameof(serviceType));

            // Base services take precedence. The license and trait lookups below are only
            // fallbacks.
            var service = base.GetService(serviceType);
            if (service is not null)
            {
                return service;
            }

            if (serviceType == typeof(ILicenseInfoProvider))
            {
                // Evaluates LicensedClient, which creates the inner client if it has not been
                // created yet.
                return LicensedClient.GetService(serviceType);
            }
            if (serviceType == typeof(IQueryTraits))
            {
                return this;
            }

            return null;
        }

        #endregion

        #region Properties

        [DefaultValue(false)]
        [DisplayName("Is Derived")]
        [Description("Determines whether this specialized client has been derived from an OPC UA client object.")]
        [ThrowsNothing]
        public bool IsDerived
        {
            get
            {
                // True only when an existing client was supplied. ClientSelector may then be null.
                return !(_originalClient == null);
            }
        }

        #endregion

        /// <summary>
        /// Returns the client object (<see cref="IEasyUAClient"/>) out of the specialized client.
        /// </summary>
        /// <remarks>
        /// This method allows to "downgrade" an OPC UA specialized client object to a client object with no performance impact.
        /// Calling this method does NOT produce a new client object, but rather a reference to the client stored
        /// within the specialized client. If the specialized client has not been created by "upgrade" from an OPC UA client,
        /// this method throws an exception.
        /// </remarks>
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(ObjectDisposedException))]
        public IEasyUAClient AsClient()
        {
            // Returns the shared inner client itself. Disposing or reconfiguring it affects this
            // specialized client too.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return Client;
        }

        /// <summary>
        /// Determines whether this object has the specified trait.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public virtual bool HasTrait([NotNull] object? trait)
        {
            trait.RequiresNotNull(nameof(trait));

            // The trait can be given as the LicenseException type or as its name string. It is
            // present only when the license check returns a failure. TryCheckLicense asserts a
            // licensed type, so this assumes _licensedType is set.
            return (trait == typeof(LicenseException) || (trait as string) == nameof(LicenseException)) &&
                   TryCheckLicense() is not null;
        }

        #region Explicit implementation of _EasyUASpecializedClient

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _EasyUASpecializedClient.DisplayString { get { return ToString(); } }

        [ThrowsNothing]
        object _EasyUASpecializedClient.GetServiceByName(string? serviceTypeName)
        {
            // COM callers may pass null. It is mapped to an empty name before the lookup.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUASpecializedClient.CustomReference
        {
            [ThrowsNothing]
            get { return base.CustomReference; }
            // Null from COM is stored as an empty string.
            [ThrowsNothing]
            set { base.CustomReference = value ?? ""; }
        }

        [Throws(typeof(NotSupportedException))]
        _EasyUAClient _EasyUASpecializedClient.AsClient()
        {
            // The cast assumes the inner client also implements _EasyUAClient.
            return (_EasyUAClient)AsClient();
        }

        Type _EasyUASpecializedClient.GetType()
        {
            return GetType();
        }

        #endregion
        /// <summary>
        /// Gets the inner client.
        /// </summary>
        [NotNull]
        protected IEasyUAClient Client
        {
            [ThrowsNothing]
            get
            {
                return _lazyClient.Value;
            }
        }

        /// <summary>
        /// Gets the licensed client.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected IEasyUAClient LicensedClient
        {
            get
            {
                return _lazyLicensedClient.Value;
            }
        }

        /// <summary>
        /// Gets the read-only model provider.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected IUAReadOnlyModelProvider ReadOnlyModelProvider
        {
            get
            {
                return _lazyReadOnlyModelProvider.Value;
            }
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <remarks>
        /// This member overrides <see cref="Widget.GetObjectData"/>. <br/>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));

            base.GetObjectData(info, context);
            // Runs Construct again only while no inner client has been created, so an existing
            // client is kept.
            if (!_lazyClient.IsValueCreated)
            {
                Construct();
            }
            info.AddValue(nameof(ClientSelector), ClientSelector);
            info.AddValue("LicensedType", _licensedType);
            info.AddValue("LicenseOptionName", _licenseOptionName);
            info.AddValue("OriginalClient", _originalClient);
        }

        #endregion // ISerializable Members

        #region Implementation

        /// <summary>
        /// Component construction.
        /// </summary>
        [ThrowsNothing]
        protected virtual void Construct()
        {
            // The selector is read only at first access. Later changes to ClientSelector do not
            // reach a client already created.
            _lazyClient = new Lazy<IEasyUAClient>(() => _originalClient ?? CreateClient());
            _lazyLicensedClient = new Lazy<IEasyUAClient>(CreateLicensedClient);
            _lazyReadOnlyModelProvider = new Lazy<IUAReadOnlyModelProvider>(CreateReadOnlyModelProvider);
        }

        /// <summary>
        /// Creates (or obtains a reference to) the client object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private IEasyUAClient CreateClient()
        {
            var clientSelector = ClientSelector;
            var client = new EasyUAClientCore
            {
                InstanceParameters = clientSelector.InstanceParameters,
                Isolated = clientSelector.Isolated,
                IsolatedParameters = clientSelector.IsolatedParameters,
            };
            return client;
        }

        /// <summary>
        /// Creates the licensed client object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private IEasyUAClient CreateLicensedClient()
        {
            if (_licensedType is not null)
            {
                // Wraps the plain client with a license check. Without a licensed type, Client is
                // returned directly and no licensing applies.
                IEasyUAClient licensedClient = new FunctionDefinedLicensingEasyUAClient(Client, TryCheckLicense);
                return licensedClient;
            }

            return Client;
        }

        /// <summary>
        /// Creates the read-only model provider object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private IUAReadOnlyModelProvider CreateReadOnlyModelProvider()
        {
            // If the client offers no model provider, a failing one is used so that callers never
            // receive null. Errors then surface when it is used.
            return ServiceProviderServiceExtensions.GetService<IUAReadOnlyModelProvider>(Client) ?? new UAFailingReadOnlyModelProvider();
        }

        #endregion

        #region Cloning

        /// <summary>
        /// Returns a deep copy of the current object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasyUASpecializedClient DeepClone()
        {
            // A shallow copy: a derived clone still refers to the same original client.
            return new EasyUASpecializedClient(this);
        }

        #endregion

        #region Fields

        /// <summary>
        /// The selector of the client object.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAClientSelector? _clientSelector;

        /// <summary>
        /// The original client.
        /// If not null, then the specialized client allows to "upgrade" an OPC UA client object
        /// to a specialized OPC UA client object with no performance impact.
        /// Such client is then referenced (by this field), and all method calls on the specialized client
        /// are passed unmodified to the client object, with possible specialization done afterwards
        /// (for data conversion, for example).
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEasyUAClient? _originalClient;

        /// <summary>
        /// Lazily evaluated <see cref="Client"/>.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<IEasyUAClient> _lazyClient;

        /// <summary>
        /// Lazily evaluated <see cref="LicensedClient"/>.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<IEasyUAClient> _lazyLicensedClient;

        /// <summary>
        /// Lazily evaluated <see cref="ReadOnlyModelProvider"/>.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<IUAReadOnlyModelProvider> _lazyReadOnlyModelProvider;

        /// <summary>
        /// Type used for license requirement. If null, no license is required.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Type? _licensedType;

        /// <summary>
        /// The name of the license option that is valid for this specialized client, in case the
        /// client functionality is to be licensed.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _licenseOptionName;

        #endregion

        #region Invariants

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Licensing

        /// <summary>
        /// Tries to check license.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        private LicensingException? TryCheckLicense()
        {
            var licensedType = _licensedType;
            // Callers must only invoke this when a licensed type exists. CreateLicensedClient
            // guarantees it, but HasTrait does not check.
            Debug.Assert(licensedType != null);

            // Returns null when the license option is granted, and an exception object, rather
            // than throwing, when it is not.
            var result = EasyOpcCapabilities.Current.TryValidateLicenseOption(licensedType,
                this,
                _licenseOptionName,
                $"License for specialized client '{licensedType.Name}' is not granted. Obtain and install proper license to resolve this error.", "{7479D92B}");
            return result;
        }

        #endregion

        #region ClientSelector

        [ThrowsNothing]
        private void ResetClientSelector()
        {
            // Goes through the setter, so the reset works regardless of IsDerived, because Default
            // is never null.
            ClientSelector = EasyUAClientSelector.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeClientSelector()
        {
            // Only a non-default selector is written out by the designer.
            return ClientSelector != EasyUAClientSelector.Default;
        }

        #endregion
    }
}
