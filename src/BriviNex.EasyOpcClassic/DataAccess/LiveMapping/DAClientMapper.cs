using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// A client mapper for OPC Data Access specification.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
    [ComVisible(false)]
    [Description("A client mapper for OPC Data Access specification. Provides a functionality to map an object" +
        " to entities in OPC Data Access domain.")]
    [Designable]
    [InheritTesters(false)]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class DAClientMapper : DAMapper
    {
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientMapper"/> class.
        /// </summary>
        public DAClientMapper() :
            this(DefaultClient, DefaultMappingProvider, DefaultMappingContextTemplate)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientMapper"/> class.
        /// </summary>
        /// <param name="clientMapper">Another mapper to copy the basic metadata from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAClientMapper([NotNull] DAClientMapper clientMapper)
            : base(clientMapper)
        {
            // This check runs only after base(clientMapper) has already received the argument. It
            // therefore guards this constructor's contract and does not shield the base
            // constructor from a null mapper.
            ContractUtils.RequiresNotNull(clientMapper, nameof(clientMapper));
        }
        #endregion

        #region Public constructors with suggested parameters

        /// <summary>
        /// A null template is allowed and passed on unchanged to the base constructor. The client
        /// and mapping provider fall back to the static defaults.
        /// </summary>
        public DAClientMapper([CanBeNull] DAMappingContext mappingContextTemplate) :
            this(DefaultClient, DefaultMappingProvider, mappingContextTemplate)
        {
        }

        /// <summary>
        /// The chained constructor has already run by the time this check executes. A null client
        /// is still rejected here with the contract failure.
        /// </summary>
        public DAClientMapper([NotNull] IEasyDAClient client) :
            this(client, DefaultMappingProvider, DefaultMappingContextTemplate)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
        }

        /// <summary>
        /// The client is required, while the template may be null. The mapping provider is always
        /// the default one.
        /// </summary>
        public DAClientMapper([NotNull] IEasyDAClient client, [CanBeNull] DAMappingContext mappingContextTemplate) :
            this(client, DefaultMappingProvider, mappingContextTemplate)
        {
            ContractUtils.RequiresNotNull(client, nameof(client));
        }

        /// <summary>
        /// Every other value-taking constructor ends up here. The provider and template go to the
        /// base constructor before either null check below has run.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAClientMapper([NotNull] IEasyDAClient client, [NotNull] DAMappingProvider mappingProvider,
            [CanBeNull] DAMappingContext mappingContextTemplate) :
            base(mappingProvider, mappingContextTemplate)
        {
            // This check and the one after it both run after base(mappingProvider,
            // mappingContextTemplate) has completed.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(mappingProvider, nameof(mappingProvider));
            _client = client;
            OptionName = "LiveMapping";
        }

        #endregion

        #region ILicensableComponent support methods and properties

        /// <summary>
        /// This field is initialised with a new client core when the type is first used.
        /// ClassInvariant requires that it is never null afterwards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static IEasyDAClient _defaultClient = new EasyDAClientCore();

        /// <summary>
        /// Gets or sets the default client.
        /// </summary>
        /// <value>The default client.</value>
        [PropertyBehavior(true)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static IEasyDAClient DefaultClient
        {
            get
            {
                // Callers may rely on a non-null result. This matches the class invariant on
                // _defaultClient.
                ContractUtils.EnsuresNotNullResult<IEasyDAClient>();
                return _defaultClient;
            }
            set
            {
                // Null is rejected here with ArgumentNullException, as the InvalidValue attribute
                // on this property declares.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _defaultClient = value;
            }
        }

        #endregion

        #region Overridden DAMapper methods used for object creation from mappings

        /// <summary>
        /// <para>Creates a folder mapping from the given source.</para>
        /// <para>Returns null if the source is not intended for creating a folder mapping.</para>
        /// </summary>
        /// <param name="parent">The parent of the new mapping to be created.</param>
        /// <param name="folderAttribute">The source of metadata information.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        protected internal override DAFolderMapping CreateFolderMapping(AbstractMapping parent,
            DAFolderAttribute folderAttribute)
        {
            // Client mapper cannot make folder mappings
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Creates a folder source from the specified member mapping definition.
        /// </summary>
        /// <param name="mappingContext">Mapping context for which the member mapping is defined.</param>
        /// <param name="memberMappingDefinition">The member mapping definition that specifies the folder to create the source from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected internal override DAFolderSource CreateFolderSource(DAMappingContext mappingContext,
            DAMemberMappingDefinition memberMappingDefinition)
        {
            // Client mapper cannot make folder sources
            return null;
        }

        /// <summary>
        /// <para>Creates an item mapping from the given source.</para>
        /// <para>Returns null if the source is not intended for creating an item mapping.</para>
        /// </summary>
        /// <param name="parent">The parent of the new mapping to be created.</param>
        /// <param name="itemAttribute">The source of metadata information.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        protected internal override DAItemMapping CreateItemMapping(AbstractMapping parent,
            DAItemAttribute itemAttribute)
        {
            // The new mapping takes its item type, kind and allowed operations directly from the
            // attribute. The parent is passed through as given.
            return new DAClientItemMapping(parent, itemAttribute.ItemType, itemAttribute.Kind,
                itemAttribute.Operations);
        }

        /// <summary>
        /// <para>Creates a property mapping from the given source.</para>
        /// <para>Returns null if the source is not intended for creating a property mapping.</para>
        /// </summary>
        /// <param name="parent">The parent of the new mapping to be created.</param>
        /// <param name="propertyAttribute">The source of metadata information.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        protected internal override DAPropertyMapping CreatePropertyMapping(AbstractMapping parent,
            DAPropertyAttribute propertyAttribute)
        {
            // Unlike item mappings, a property mapping receives only a type and a kind from its
            // attribute, with no operations.
            return new DAClientPropertyMapping(parent, propertyAttribute.PropertyType, propertyAttribute.Kind);
        }
        #endregion

        #region Other members

        /// <summary>
        /// Serialization synchronization root, for use by the inner framework only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Serialization synchronization root, for use by the inner framework only.
        /// </summary>
        [NotNull]
        private object Serialize
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<object>();
                // The object stays private and readonly, so no outside code can take a lock on it.
                // The invariant requires it to be non-null.
                return _serialize;
            }
        }

        /// <summary>
        /// Gets or sets the name of the component option.
        /// </summary>
        [NotNull]
        internal string OptionName { private get; set; }

        /// <summary>
        /// This field stays null until SharedInstance is first read. After that, the property
        /// returns the stored mapper.
        /// </summary>
        [CanBeNull]
        private static DAClientMapper _sharedInstance;

        /// <summary>
        /// Gets the shared instance to use if nothing specifically is specified.
        /// </summary>
        /// <value>The shared instance.</value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static DAClientMapper SharedInstance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAClientMapper>();
                if (_sharedInstance == null)
                {
                    // In an unlikely case that multiple threads make contesting access at the same time,
                    // one particular shared instance wins, and the other instances will become garbage.
                    _sharedInstance = new DAClientMapper();
                }
                // Once one assignment has been stored, every later call returns that same
                // instance. Threads that raced on the first access may each have received a
                // different mapper.
                return _sharedInstance;
            }
        }

        /// <summary>
        /// ObjectInvariant requires this field to be non-null. DeepClone copies the reference, so a
        /// clone shares the same client object rather than receiving a copy.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyDAClient _client;

        /// <summary>
        /// Gets the client object that this mapper uses to make OPC operations.
        /// </summary>
        /// <value>The client object that this mapper uses to make OPC operations.</value>
        [PropertyBehavior(true)]
        [Description("The client object that this mapper uses to make OPC operations.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEasyDAClient Client
        {
            [ContractRuntimeIgnored]
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<IEasyDAClient>();
                return _client;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // Assigning the same client always passes this check. A different client is
                // accepted only while SubscribedItemCount is zero; otherwise
                // InvalidOperationException is thrown.
                Contract.Requires<InvalidOperationException>((value == Client) || (SubscribedItemCount == 0),
                    "Cannot change the client object in the OPC-DA client mapper while there are items" +
                    " subscribed to by the mapper.");
                _client = value;
            }
        }

        /// <summary>
        /// This value starts at zero. The Client setter uses it to decide whether a client change
        /// is allowed.
        /// </summary>
        private int _subscribedItemCount;
        /// <summary>
        /// Gets the number of items this mapper is subscribed to.
        /// </summary>
        /// <value>
        /// The number of items this mapper is subscribed to.
        /// </value>
        [Browsable(false)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public int SubscribedItemCount
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _subscribedItemCount; }
            // The setter is private, so only this class can change the count.
            private set { _subscribedItemCount = value; }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // This invariant backs the NotNull promise of DefaultClient, which both the
            // parameterless and the template-only constructors rely on.
            Contract.Invariant(_defaultClient != null);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Each of these three fields must be non-null whenever the contract checker verifies
            // the object. DeepClone therefore assigns both _client and OptionName on the copy.
            Contract.Invariant(_client != null);
            Contract.Invariant(_serialize != null);
            // OptionName has no initializer. It must be set, for example by DeepClone, before the
            // invariant is checked.
            Contract.Invariant(OptionName != null);
        }

        /// <summary>
        /// Collects the write-related mappings from the specified item mappings.
        /// </summary>
        /// <param name="clientItemMappings">The client item mappings to collect the mappings from.</param>
        /// <param name="vtqMapping">The item mapping of the VTQ.</param>
        /// <param name="valueMapping">The item mapping of the value.</param>
        /// <param name="timestampMapping">The item mapping of the timestamp.</param>
        /// <param name="timestampLocalMapping">The item mapping of the local timestamp.</param>
        /// <param name="qualityMapping">The item mapping of the quality.</param>
        private static void CollectWriteMappings([NotNull] IEnumerable<DAClientItemMapping> clientItemMappings,
            [CanBeNull] out DAClientItemMapping vtqMapping, [CanBeNull] out DAClientItemMapping valueMapping,
            [CanBeNull] out DAClientItemMapping timestampMapping, [CanBeNull] out DAClientItemMapping timestampLocalMapping,
            [CanBeNull] out DAClientItemMapping qualityMapping)
        {
            ContractUtils.RequiresNotNull(clientItemMappings, nameof(clientItemMappings));

            // Find out which mappings to use
            vtqMapping = clientItemMappings.FirstOrDefault(mapping => mapping.Kind == DAItemMappingKind.Vtq);
            valueMapping = clientItemMappings.FirstOrDefault(mapping => mapping.Kind == DAItemMappingKind.Value);
            timestampMapping = clientItemMappings.FirstOrDefault(mapping => mapping.Kind == DAItemMappingKind.Timestamp);
            timestampLocalMapping = clientItemMappings.FirstOrDefault(mapping => mapping.Kind == DAItemMappingKind.TimestampLocal);
            qualityMapping = clientItemMappings.FirstOrDefault(mapping => mapping.Kind == DAItemMappingKind.Quality);
        }

        /// <summary>
        /// Obtains the argument structure from the mapping for the OPC <c>Value</c> member.
        /// </summary>
        /// <param name="itemSource">The item source.</param>
        /// <param name="valueMapping">The item mapping linked to the <see cref="Value"/> member.</param>
        /// <param name="state">Application-defined state, to be passed to the operation model layer.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        private static DAItemValueArguments ObtainItemValueArguments([NotNull] DAClientItemSource itemSource,
            [NotNull] DAItemMapping valueMapping, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(itemSource, nameof(itemSource));
            ContractUtils.RequiresNotNull(valueMapping, nameof(valueMapping));
            // A missing linking target is reported as ArgumentException, because the value is
            // read from it below.
            Contract.Requires<ArgumentException>(valueMapping.LinkingTarget != null,
                "Linking target of the OPC-DA item mapping must not be null when obtaining item value arguments.");
            ContractUtils.EnsuresNotNullResult<DAItemValueArguments>();
            // The value to write is read from the linked member, as the item type of the mapping.
            return new DAItemValueArguments(itemSource.ServerDescriptor, itemSource.ItemDescriptor,
                valueMapping.GetTargetValue(valueMapping.ItemType), state);
        }

        /// <summary>
        /// Obtains the argument structure from the mapping for the OPC <c>Vtq</c> member.
        /// </summary>
        /// <param name="itemSource">The item source.</param>
        /// <param name="vtqMapping">The item mapping linked to the <see cref="Vtq"/> member.</param>
        /// <param name="state">Application-defined state, to be passed to the operation model layer.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        private static DAItemVtqArguments ObtainItemVtqArguments([NotNull] DAClientItemSource itemSource,
            [NotNull] DAItemMapping vtqMapping, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(itemSource, nameof(itemSource));
            ContractUtils.RequiresNotNull(vtqMapping, nameof(vtqMapping));
            Contract.Requires(vtqMapping.LinkingTarget != null);
            ContractUtils.EnsuresNotNullResult<DAItemVtqArguments>();
            // The whole VTQ is read from the linked member.
            return new DAItemVtqArguments(itemSource.ServerDescriptor, itemSource.ItemDescriptor, ObtainItemVtq(vtqMapping), state);
        }

        /// <summary>
        /// Obtains the argument structure from the mappings for the OPC individual members: <c>Value</c>,
        /// <c>Timestamp</c> or <c>TimestampLocal</c>, and <c>Quality</c>.
        /// </summary>
        /// <param name="itemSource">The item source.</param>
        /// <param name="valueMapping">The item mapping linked to the <see cref="Value"/> member.</param>
        /// <param name="timestampMapping">The item mapping linked to the <see cref="Timestamp"/> member.</param>
        /// <param name="timestampLocalMapping">The item mapping linked to the <see cref="TimestampLocal"/> member.</param>
        /// <param name="qualityMapping">The item mapping linked to the <see cref="Quality"/> member.</param>
        /// <param name="state">Application-defined state, to be passed to the operation model layer.</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        private static DAItemVtqArguments ObtainItemVtqArguments([NotNull] DAClientItemSource itemSource,
            [NotNull] DAItemMapping valueMapping,
            [CanBeNull] DAItemMapping timestampMapping,
            [CanBeNull] DAItemMapping timestampLocalMapping,
            [NotNull] DAItemMapping qualityMapping, [CanBeNull] object state)
        {
            ContractUtils.RequiresNotNull(itemSource, nameof(itemSource));
            ContractUtils.RequiresNotNull(valueMapping, nameof(valueMapping));
            // At least one of the two timestamp mappings must be present. Either one leads to the
            // same FileTimeUtility.ValueType below.
            Contract.Requires((timestampMapping != null) || (timestampLocalMapping != null));
            ContractUtils.RequiresNotNull(qualityMapping, nameof(qualityMapping));
            Contract.Requires(valueMapping.LinkingTarget != null);
            // An optional timestamp mapping that is present must itself have a linking target.
            Contract.Requires((timestampMapping == null) || (timestampMapping.LinkingTarget != null));
            Contract.Requires((timestampLocalMapping == null) || (timestampLocalMapping.LinkingTarget != null));
            Contract.Requires(qualityMapping.LinkingTarget != null);
            ContractUtils.EnsuresNotNullResult<DAItemVtqArguments>();
            // The VTQ is composed from the value, timestamp and quality members.
            return new DAItemVtqArguments(itemSource.ServerDescriptor, itemSource.ItemDescriptor,
                ObtainItemVtq(valueMapping, timestampMapping, timestampLocalMapping, qualityMapping), state);
        }
        #endregion

        #region Inner members of the framework implementation

        /// <summary>
        /// Creates item subscription arguments for the given client item source.
        /// </summary>
        /// <param name="clientItemSource">The client item source.</param>
        [NotNull]
        private EasyDAItemSubscriptionArguments
            CreateItemSubscriptionArguments([NotNull] DAClientItemSource clientItemSource)
        {
            ContractUtils.RequiresNotNull(clientItemSource, nameof(clientItemSource));
            // The group parameters are passed directly into the subscription arguments, so a null
            // value is rejected here with ArgumentException.
            Contract.Requires<ArgumentException>(clientItemSource.GroupParameters != null,
                "Group parameters of the OPC-DA item source must not be null when creating item subscription arguments.");
            ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();

            // The mapper limits (fastest update rate, lowest percent deadband) take priority over those of the item;
            // the group parameters shared with the item source are not changed.
            DAGroupParameters groupParameters = clientItemSource.GroupParameters;
            if ((FastestUpdateRate > 0 && groupParameters.RequestedUpdateRate < FastestUpdateRate) ||
                (LowestPercentDeadband > 0 && groupParameters.PercentDeadband < LowestPercentDeadband))
            {
                groupParameters = new DAGroupParameters(groupParameters);
                groupParameters.RequestedUpdateRate = Math.Max(groupParameters.RequestedUpdateRate, FastestUpdateRate);
                groupParameters.PercentDeadband = Math.Max(groupParameters.PercentDeadband, LowestPercentDeadband);
            }

            // The changes go to the item source, which hands them to its subscribed mappings; the state carries
            // this mapper, to which the source reports update failures.
            var subscriptionArguments = new EasyDAItemSubscriptionArguments(
                clientItemSource.ServerDescriptor, clientItemSource.ItemDescriptor, groupParameters,
                clientItemSource.ItemChanged, this);

            return subscriptionArguments;
        }
        #endregion

        #region Implementation of IDAClientMapper

        /// <summary>
        /// Performs the Get operation on all mappings.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Get()
        {
            // Get, Read, Subscribe and Write all act on the whole ClientMappings collection. Their
            // overloads that take a collection can narrow this down.
            Get(ClientMappings);
        }

        /// <summary>
        /// Performs the Read operation on all mappings.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Read()
        {
            Read(ClientMappings);
        }

        /// <summary>
        /// Performs the Subscribe or Unsubscribe operation on all mappings.
        /// </summary>
        /// <param name="active">If set to <c>true</c>, the new subscribe state is activated.</param>
        [Throws(typeof(LicensingException))]
        public void Subscribe(bool active)
        {
            // The active flag decides between subscribing and unsubscribing. False selects the
            // Unsubscribe operation.
            Subscribe(active, ClientMappings);
        }

        /// <summary>
        /// Performs the Write operation on all mappings.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Write()
        {
            Write(ClientMappings);
        }
        #endregion

        #region Implementation of IClonable

        /// <summary>
        /// Creates a duplicate of this instance.
        /// </summary>
        /// <returns>
        /// A duplicate of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone always returns a DAClientMapper, produced by DeepClone.
            return DeepClone();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Creates a deep clone of this instance.
        /// </summary>
        /// <returns>The deep clone of this instance.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private DAClientMapper DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAClientMapper>();

            // The copy constructor brings over the base metadata. The client reference and
            // OptionName are set separately, which keeps ObjectInvariant satisfied for the copy.
            var result = new DAClientMapper(this)
            {
                _client = Client,
                OptionName = OptionName,
            };
            return result;
        }

        /// <summary>
        /// Gets the licensed client.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [Throws(typeof(LicensingException))]
        [NotNull]
        private IEasyDAClient GetLicensedClient()
        {
            ContractUtils.EnsuresNotNullResult<IEasyDAClient>();

            // The client returned here is the one held by this mapper, so any later change to
            // Client affects the next operation.
            IEasyDAClient client = Client;
            // The license option is that of the component using this mapper (live mapping, or live binding).
            BriviNex.Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, OptionName,
                string.Format(CultureInfo.CurrentCulture, "An OPC-DA Client Mapper license is not granted for option \"{0}\". " +
                    "Obtain and install proper license to resolve this error.", OptionName),
                "BriviNex.{3C9E52A7}");
            return client;
        }

        /// <summary>
        /// Processes the write mappings to produce arguments for writes, and puts it to the proper lists.
        /// </summary>
        /// <param name="itemSource">The item client source.</param>
        /// <param name="vtqMapping">The item mapping linked to the <see cref="Vtq"/> member.</param>
        /// <param name="valueMapping">The item mapping linked to the <see cref="Value"/> member.</param>
        /// <param name="timestampMapping">The item mapping linked to the <see cref="Timestamp"/> member.</param>
        /// <param name="timestampLocalMapping">The item mapping linked to the <see cref="TimestampLocal"/> member.</param>
        /// <param name="qualityMapping">The item mapping linked to the <see cref="Quality"/> member.</param>
        /// <param name="clientItemMappings">The client item mappings.</param>
        /// <param name="itemValueArgumentsList">The item Value arguments.</param>
        /// <param name="itemVtqArgumentsList">The item Vtq arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ProcessWriteMappings([NotNull] DAClientItemSource itemSource,
            [CanBeNull] DAClientItemMapping vtqMapping, [CanBeNull] DAClientItemMapping valueMapping,
            [CanBeNull] DAClientItemMapping timestampMapping, [CanBeNull] DAClientItemMapping timestampLocalMapping,
            [CanBeNull] DAClientItemMapping qualityMapping, [NotNull] List<DAClientItemMapping> clientItemMappings,
            [NotNull] List<DAItemValueArguments> itemValueArgumentsList,
            [NotNull] List<DAItemVtqArguments> itemVtqArgumentsList)
        {
            ContractUtils.RequiresNotNull(itemSource, nameof(itemSource));
            ContractUtils.RequiresNotNull(clientItemMappings, nameof(clientItemMappings));
            ContractUtils.RequiresNotNull(itemValueArgumentsList, nameof(itemValueArgumentsList));
            ContractUtils.RequiresNotNull(itemVtqArgumentsList, nameof(itemVtqArgumentsList));
            // At most one of the Timestamp and TimestampLocal mappings may be supplied for a
            // single item.
            Contract.Requires((timestampMapping == null) || (timestampLocalMapping == null));

            bool hasTimestampMapping = (timestampMapping != null) || (timestampLocalMapping != null);
            try
            {
                // The whole VTQ.
                if ((vtqMapping != null) && (valueMapping == null) && !hasTimestampMapping && (qualityMapping == null))
                {
                    itemVtqArgumentsList.Add(ObtainItemVtqArguments(itemSource, vtqMapping, clientItemMappings));
                    return;
                }

                // The value, timestamp and quality, composed into a VTQ.
                if ((vtqMapping == null) && (valueMapping != null) && hasTimestampMapping && (qualityMapping != null))
                {
                    itemVtqArgumentsList.Add(ObtainItemVtqArguments(itemSource, valueMapping, timestampMapping,
                        timestampLocalMapping, qualityMapping, clientItemMappings));
                    return;
                }

                // The value only.
                if ((vtqMapping == null) && (valueMapping != null) && !hasTimestampMapping && (qualityMapping == null))
                {
                    itemValueArgumentsList.Add(ObtainItemValueArguments(itemSource, valueMapping, clientItemMappings));
                    return;
                }
            }
            catch (Exception exception)
            {
                RaiseUpdateFailure(exception, itemSource);
                return;
            }

            // Mappings of the error parts only take no part in a write; any other combination cannot be written.
            if ((vtqMapping != null) || (valueMapping != null) || hasTimestampMapping || (qualityMapping != null))
                throw new ExecutionException("The combination of the OPC-DA item mappings cannot be written: map either " +
                    "the VTQ, or the value alone, or the value together with a timestamp and the quality.");
        }

        /// <summary>
        /// Processes the mappings for the Get operation.
        /// </summary>
        /// <param name="operationContext">The work operation context.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [Throws(typeof(LicensingException))]
        private void ProcessGets([NotNull] DAClientOperationContext operationContext)
        {
            // The operation context must be non-null. The same rule applies to every Process
            // method below.
            ContractUtils.RequiresNotNull(operationContext, nameof(operationContext));

            DAPropertyArguments[] propertyArgumentsArray = operationContext.GetPropertyDictionary
                .Select(sourceToMappings => new DAPropertyArguments(sourceToMappings.Key.ServerDescriptor,
                    sourceToMappings.Key.NodeDescriptor, sourceToMappings.Key.PropertyDescriptor, sourceToMappings.Value))
                .ToArray();
            if (propertyArgumentsArray.Length == 0)
                return;

            ValueResult[] valueResults = GetLicensedClient().GetMultiplePropertyValues(propertyArgumentsArray);

            // Each mapping of a source gets the result of its source; a mapping that fails to take it does not stop
            // the others.
            for (int index = 0; index < propertyArgumentsArray.Length; index++)
                foreach (DAClientPropertyMapping propertyMapping in (List<DAClientPropertyMapping>)propertyArgumentsArray[index].State)
                    try
                    {
                        propertyMapping.SetResult(valueResults[index]);
                    }
                    catch (Exception exception)
                    {
                        RaiseUpdateFailure(exception, propertyMapping.MappingSource);
                    }
        }

        /// <summary>
        /// Processes the mappings for the Read operation.
        /// </summary>
        /// <param name="operationContext">The work operation context.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [Throws(typeof(LicensingException))]
        private void ProcessReads([NotNull] DAClientOperationContext operationContext)
        {
            ContractUtils.RequiresNotNull(operationContext, nameof(operationContext));

            DAReadItemArguments[] readItemArgumentsArray = operationContext.ReadItemDictionary
                .Select(sourceToMappings => new DAReadItemArguments(sourceToMappings.Key.ServerDescriptor,
                    sourceToMappings.Key.ItemDescriptor, sourceToMappings.Key.ReadParameters ?? DAReadParameters.Default,
                    sourceToMappings.Value))
                .ToArray();
            if (readItemArgumentsArray.Length == 0)
                return;

            DAVtqResult[] vtqResults = GetLicensedClient().ReadMultipleItems(readItemArgumentsArray);

            for (int index = 0; index < readItemArgumentsArray.Length; index++)
                foreach (DAClientItemMapping itemMapping in (List<DAClientItemMapping>)readItemArgumentsArray[index].State)
                    try
                    {
                        itemMapping.SetResult(vtqResults[index]);
                    }
                    catch (Exception exception)
                    {
                        RaiseUpdateFailure(exception, itemMapping.MappingSource);
                    }
        }

        /// <summary>
        /// Processes the mappings for the Subscribe operation.
        /// </summary>
        /// <param name="operationContext">The work operation context.</param>
        [Throws(typeof(LicensingException))]
        private void ProcessSubscribes([NotNull] DAClientOperationContext operationContext)
        {
            ContractUtils.RequiresNotNull(operationContext, nameof(operationContext));

            // Serialized, so that two operations do not subscribe one source twice.
            lock (Serialize)
            {
                // Only the sources none of whose mappings is subscribed yet are subscribed to; the arguments are made
                // before the mappings are marked, which raises the subscription counts of their sources.
                DAClientItemSource[] itemSources = operationContext.SubscribeItemDictionary.Keys
                    .Where(itemSource => itemSource.SubscriptionCount == 0).ToArray();
                EasyDAItemSubscriptionArguments[] subscriptionArgumentsArray =
                    itemSources.Select(CreateItemSubscriptionArguments).ToArray();

                foreach (DAClientItemMapping itemMapping in operationContext.SubscribeItemDictionary.Values.SelectMany(mappings => mappings))
                    itemMapping.Subscribed = true;

                if (itemSources.Length != 0)
                {
                    int[] handles = GetLicensedClient().SubscribeMultipleItems(subscriptionArgumentsArray);
                    for (int index = 0; index < itemSources.Length; index++)
                        itemSources[index].SubscriptionHandle = handles[index];
                }
                SubscribedItemCount += itemSources.Length;
            }
        }

        /// <summary>
        /// Processes the mappings for the Unsubscribe operation.
        /// </summary>
        /// <param name="operationContext">The work operation context.</param>
        [Throws(typeof(LicensingException))]
        private void ProcessUnsubscribes([NotNull] DAClientOperationContext operationContext)
        {
            ContractUtils.RequiresNotNull(operationContext, nameof(operationContext));

            lock (Serialize)
            {
                foreach (DAClientItemMapping itemMapping in operationContext.UnsubscribeItemDictionary.Values.SelectMany(mappings => mappings))
                    itemMapping.Subscribed = false;

                // Only the sources left with no subscribed mapping are unsubscribed from.
                int[] handles = operationContext.UnsubscribeItemDictionary.Keys
                    .Where(itemSource => itemSource.SubscriptionCount == 0)
                    .Select(itemSource => itemSource.SubscriptionHandle).ToArray();
                if (handles.Length != 0)
                    GetLicensedClient().UnsubscribeMultipleItems(handles);
                SubscribedItemCount -= handles.Length;
            }
        }

        /// <summary>
        /// Processes the mappings for the Write operation.
        /// </summary>
        /// <param name="operationContext">The work operation context.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [Throws(typeof(LicensingException))]
        private void ProcessWrites([NotNull] DAClientOperationContext operationContext)
        {
            ContractUtils.RequiresNotNull(operationContext, nameof(operationContext));

            // All sources are checked and their arguments made before anything is written.
            var itemValueArgumentsList = new List<DAItemValueArguments>();
            var itemVtqArgumentsList = new List<DAItemVtqArguments>();
            foreach (KeyValuePair<DAClientItemSource, List<DAClientItemMapping>> sourceToMappings in operationContext.WriteItemDictionary)
            {
                CollectWriteMappings(sourceToMappings.Value, out DAClientItemMapping vtqMapping, out DAClientItemMapping valueMapping,
                    out DAClientItemMapping timestampMapping, out DAClientItemMapping timestampLocalMapping,
                    out DAClientItemMapping qualityMapping);
                ProcessWriteMappings(sourceToMappings.Key, vtqMapping, valueMapping, timestampMapping, timestampLocalMapping,
                    qualityMapping, sourceToMappings.Value, itemValueArgumentsList, itemVtqArgumentsList);
            }

            if (itemValueArgumentsList.Count != 0)
                DistributeWriteResults(itemValueArgumentsList.ToArray(),
                    GetLicensedClient().WriteMultipleItemValues(itemValueArgumentsList.ToArray()));
            if (itemVtqArgumentsList.Count != 0)
                DistributeWriteResults(itemVtqArgumentsList.ToArray(),
                    GetLicensedClient().WriteMultipleItems(itemVtqArgumentsList.ToArray()));
        }

        /// <summary>
        /// Hands the write results to the mappings of the written sources (those mapping the result or its error parts
        /// take it).
        /// </summary>
        private void DistributeWriteResults([NotNull] OperationArguments[] argumentsArray, [NotNull] OperationResult[] results)
        {
            for (int index = 0; index < argumentsArray.Length; index++)
                foreach (DAClientItemMapping itemMapping in (List<DAClientItemMapping>)argumentsArray[index].State)
                    try
                    {
                        itemMapping.SetResult(results[index]);
                    }
                    catch (Exception exception)
                    {
                        RaiseUpdateFailure(exception, itemMapping.MappingSource);
                    }
        }
        #endregion
    }
}
