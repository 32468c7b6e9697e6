namespace BriviNex.EasyOpc.UA.LiveMapping
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Licensing;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.LiveMapping;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA.OperationModel;
    using static BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils;
    /// <summary>
    /// A client mapper for OPC Unified Architecture (OPC-UA) specifications. Provides a functionality
    /// to map an object to entities in OPC-UA domain.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
    [System.ComponentModel.Description("A client mapper for OPC Unified Architecture (OPC-UA) specifications. Provides a functionality to map an object to entities in OPC-UA domain.")]
    [ToolboxItem(false)]
    [Designable]
    [ComVisible(false)]
    [InheritTesters(false)]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class UAClientMapper : AbstractMapper, IValueEquatable
    {
        private Func<UAMappingContext, Type, object> _deferredMapNodeFunction;

        private int _fastestSamplingInterval;

        private int _subscribedMonitoredItemCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAClient _client;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMapper"/> class.
        /// </summary>
        /// <!--Template:LicHlp_CO_Normal-->
        public UAClientMapper()
            : this(DefaultClient, DefaultMappingProvider, DefaultMappingContextTemplate)
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMapper"/> class with
        /// an existing instance as source.
        /// </summary>
        /// <param name="clientMapper">
        /// The client mapper.
        /// </param>
        /// <!--Template:LicHlp_CO_Source-->
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAClientMapper([NotNull] UAClientMapper clientMapper)
            : base(clientMapper)
        {
            RequiresNotNull(clientMapper, "clientMapper");
            // The copy shares the same client instance, deferred map function and fastest sampling
            // interval. SubscribedMonitoredItemCount is not copied, so a copy always starts at
            // zero and can have its client replaced at once.
            _client = clientMapper._client;
            _deferredMapNodeFunction = clientMapper._deferredMapNodeFunction;
            _fastestSamplingInterval = clientMapper._fastestSamplingInterval;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMapper"/> class.
        /// </summary>
        /// <param name="mappingContextTemplate">
        /// The mapping context to use when the mapping table is initialized from reflection.
        /// </param>
        public UAClientMapper([CanBeNull] UAMappingContext mappingContextTemplate)
            : this(DefaultClient, DefaultMappingProvider, mappingContextTemplate)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMapper"/> class
        /// with the specified client.
        /// </summary>
        /// <param name="client">
        /// The client object that the new mapper will use to make OPC operations.
        /// </param>
        /// <!--Template:LicHlp_CO_Normal-->
        public UAClientMapper([NotNull] EasyUAClient client)
            : this(client, DefaultMappingProvider, DefaultMappingContextTemplate)
        {
            // The chained constructor makes the same check; repeating it keeps the contract
            // visible on this overload.
            RequiresNotNull(client, "client");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMapper"/> class
        /// with the specified client and mapping context template.
        /// </summary>
        /// <param name="client">
        /// The client object that the new mapper will use to make OPC operations.
        /// </param>
        /// <param name="mappingContextTemplate">
        /// The mapping context to use when the mapping table is initialized from reflection.
        /// </param>
        public UAClientMapper([NotNull] EasyUAClient client, [CanBeNull] UAMappingContext mappingContextTemplate)
            : this(client, DefaultMappingProvider, mappingContextTemplate)
        {
            RequiresNotNull(client, "client");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientMapper"/> class.
        /// </summary>
        /// <param name="client">
        /// The client object that the new mapper will use to make OPC operations.
        /// </param>
        /// <param name="mappingProvider">
        /// The mapping provider to use when the mapping table is initialized from reflection.
        /// </param>
        /// <param name="mappingContextTemplate">
        /// The mapping context to use when the mapping table is initialized from reflection.
        /// </param>
        /// <!--Template:LicHlp_CO_Normal-->
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientMapper([NotNull] EasyUAClient client, [NotNull] UAMappingProvider mappingProvider,
            [CanBeNull] UAMappingContext mappingContextTemplate)
            : base(mappingProvider, mappingContextTemplate)
        {
            // The chained constructors pass these arguments through, so this is where null is
            // finally rejected.
            RequiresNotNull(client, "client");
            RequiresNotNull(mappingProvider, "mappingProvider");
            _client = client;
        }

        #region Client Object Resolution

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static EasyUAClient _defaultClient = BriviNex.EasyOpc.UA.EasyUAClient.SharedInstance;

        /// <summary>
        /// Initially, gets or sets the shared instances of the EasyOPC-UA – Client component
        /// in the .NET environment that the new mapper will use to make OPC operations.
        /// </summary>
        /// <value>
        /// The shared instances of the <see cref="BriviNex.EasyOpc.UA.EasyUAClient"/> object.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public static EasyUAClient DefaultClient
        {
            get
            {
                EnsuresNotNullResult<BriviNex.EasyOpc.UA.EasyUAClient>();

                return _defaultClient;
            }
            set
            {
                // Rejecting null here keeps the class invariant that a default client always
                // exists.
                RequiresNotNull(value, "value");

                _defaultClient = value;
            }
        }
        #endregion

        #region Shared Mapper Instances

        [CanBeNull]
        private static UAClientMapper _sharedInstance;

        /// <summary>
        /// Gets the shared instance of <see cref="UAClientMapper"/>.
        /// </summary>
        /// <value>
        /// The shared instance of this mapper.
        /// </value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static UAClientMapper SharedInstance
        {
            get
            {
                // The shared mapper is created on first access from whatever DefaultClient,
                // DefaultMappingProvider and DefaultMappingContextTemplate hold at that moment.
                // Changing those defaults later does not affect an already created shared
                // instance.
                EnsuresNotNullResult<UAClientMapper>();

                // ReSharper disable HeuristicUnreachableCode
                return _sharedInstance ?? (_sharedInstance = new UAClientMapper());
                // ReSharper restore HeuristicUnreachableCode
            }
        }

        #endregion


        #region Mapping Provider Resolution

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAMappingProvider _defaultMappingProvider = UAMappingProvider.SharedInstance;

        /// <summary>
        /// Initially, gets or sets the mapping provider to be used by the instances of
        /// <see cref="UAClientMapper"/> when the mapping table is initialized from
        /// reflection.
        /// </summary>
        /// <value>
        /// The default mapping provider.
        /// </value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public static UAMappingProvider DefaultMappingProvider
        {
            get
            {
                EnsuresNotNullResult<UAMappingProvider>();

                return _defaultMappingProvider;
            }
            set
            {
                // Rejecting null here keeps the class invariant that a default mapping provider
                // always exists.
                RequiresNotNull(value, "value");

                _defaultMappingProvider = value;
            }
        }

        /// <summary>
        /// Mapping provider of this instance.
        /// </summary>
        /// <value>
        /// The mapping provider.
        /// </value>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Browsable(false)]
        public UAMappingProvider MappingProvider
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                EnsuresNotNullResult<UAMappingProvider>();

                // The cast relies on the base holding the UAMappingProvider that was passed to the
                // constructor.
                return (UAMappingProvider) InternalMappingProvider;
            }
        }
        #endregion

        #region Mapping Context Template Resolution

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private static UAMappingContext _defaultMappingContextTemplate;

        /// <summary>
        /// Initially, gets or sets the mapping context to be used by the instances of
        /// <see cref="UAClientMapper"/> by default, when the mapping table is initialized
        /// from reflection.
        /// </summary>
        /// <value>
        /// The default mapping context of this instance.
        /// </value>
        /// <!--PropertyValue-Null-->
        [CanBeNull]
        [PropertyBehavior(true)]
        public static UAMappingContext DefaultMappingContextTemplate
        {
            get
            {
                // The default template may be null; it is passed as given to the base constructor.
                return _defaultMappingContextTemplate;
            }
            set
            {
                _defaultMappingContextTemplate = value;
            }
        }

        /// <summary>
        /// Mapping context template of this instance.
        /// </summary>
        /// <value>
        /// The mapping context template.
        /// </value>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAMappingContext MappingContextTemplate
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                EnsuresNotNullResult<UAMappingContext>();

                // The cast relies on the template being a UAMappingContext, which the setter's
                // parameter type guarantees.
                return (UAMappingContext) InternalMappingContextTemplate;
            }
            set
            {
                // The instance template may not be set to null, even though the static default
                // template may be null.
                RequiresNotNull(value, "value");

                InternalMappingContextTemplate = value;
            }
        }
        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Both static defaults must stay non-null; their setters reject null to keep this
            // rule.
            Contract.Invariant(_defaultClient != null);
            Contract.Invariant(_defaultMappingProvider != null);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // OptionName must be assigned a non-null value before the invariant is checked.
            Contract.Invariant(OptionName != null);
            Contract.Invariant(_client != null);
            Contract.Invariant(_serialize != null);
        }


        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [Throws(typeof(LicensingException))]
        private void ProcessReads([NotNull] UAClientOperationContext operationContext)
        {
            RequiresNotNull(operationContext, "operationContext");

            // Get across the mappings
            foreach (UAMapping mapping in InternalGetValidMappings<UAMapping>(operationContext))
            {
                try
                {
                    // Each mapping is read on its own, so one failing mapping does not prevent the
                    // others from being read.
                    mapping.Read(operationContext);
                }
                catch (Exception exception)
                {
                    // Only exceptions that the filter accepts are recorded against their mapping.
                    // Any other exception propagates and stops processing of the remaining
                    // mappings.
                    if (!CommonUtilities.ExceptionFilter(exception))
                        throw;

                    // Add an exception record (using state to determine which mapping it was for)
                    operationContext.AddException(mapping, exception);
                    // Skipping the good-mapping record keeps each mapping in exactly one of the
                    // two outcomes, failed or good, never both.
                    continue;
                }

                // Add the mapping to the list of successful mappings
                operationContext.AddGoodMapping(mapping);
            }
        }

        /// <summary>
        /// Performs the read processing.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Read()
        {
            Read(Mappings);
        }


        [Throws(typeof(LicensingException))]
        private void ProcessSubscribes([NotNull] UAClientOperationContext operationContext)
        {
            RequiresNotNull(operationContext, "operationContext");

            // Get across the mappings
            foreach (UAMapping mapping in InternalGetValidMappings<UAMapping>(operationContext))
            {
                try
                {
                    // Passing true subscribes; ProcessUnsubscribes makes the same call with false.
                    // Failures are recorded per mapping in the same way as for reads.
                    mapping.Subscribe(operationContext, true);
                }
                catch (Exception exception)
                {
                    // Same filtering rule as for reads: exceptions the filter rejects abort the
                    // loop.
                    if (!CommonUtilities.ExceptionFilter(exception))
                        throw;

                    // Add an exception record (using state to determine which mapping it was for)
                    operationContext.AddException(mapping, exception);
                    continue;
                }

                // Add the mapping to the list of successful mappings
                operationContext.AddGoodMapping(mapping);
            }
        }

        [Throws(typeof(LicensingException))]
        private void ProcessUnsubscribes([NotNull] UAClientOperationContext operationContext)
        {
            RequiresNotNull(operationContext, "operationContext");

            // Get across the mappings
            foreach (UAMapping mapping in InternalGetValidMappings<UAMapping>(operationContext))
            {
                try
                {
                    // Passing false removes the subscription through the same per-mapping entry
                    // point that subscribing uses.
                    mapping.Subscribe(operationContext, false);
                }
                catch (Exception exception)
                {
                    // Same filtering rule as for reads: exceptions the filter rejects abort the
                    // loop.
                    if (!CommonUtilities.ExceptionFilter(exception))
                        throw;

                    // Add an exception record (using state to determine which mapping it was for)
                    operationContext.AddException(mapping, exception);
                    continue;
                }

                // Add the mapping to the list of successful mappings
                operationContext.AddGoodMapping(mapping);
            }
        }

        /// <summary>
        /// Performs the subscription processing.
        /// </summary>
        /// <param name="active">
        /// Whether to activate or deactivate the subscription.
        /// </param>
        [Throws(typeof(LicensingException))]
        public void Subscribe(bool active)
        {
            Subscribe(active, Mappings);
        }


        /// <summary>
        /// Processes the data mappings to be written to the server.
        /// </summary>
        /// <param name="dataMappingSource">
        /// Source of the data mappings.
        /// </param>
        /// <param name="attributeDataMapping">
        /// Attribute data mapping.
        /// </param>
        /// <param name="valueMapping">
        /// Value mapping.
        /// </param>
        /// <param name="sourceTimestampMapping">
        /// Mapping for the source timestamp. Specify <b>null</b> to not write any source timestamp; specify
        /// the value for <see cref="BriviNex.EasyOpc.UA.LiveMapping.UARawValueMapping.DefaultSourceTimestampMapping"/> to use
        /// the default mapping value.
        /// </param>
        /// <param name="sourceTimestampLocalMapping">
        /// Mapping for the source timestamp in local time. Specify <b>null</b> to not write any source
        /// timestamp in local time; specify the value for <see cref="BriviNex.EasyOpc.UA.LiveMapping.UARawValueMapping.DefaultSourceTimestampLocalMapping"/>
        /// to use the default mapping value.
        /// </param>
        /// <param name="serverTimestampMapping">
        /// Mapping for the server timestamp. Specify <b>null</b> to not write any server timestamp;
        /// specify the value for <see cref="BriviNex.EasyOpc.UA.LiveMapping.UARawValueMapping.DefaultServerTimestampMapping"/> to use
        /// the default mapping value.
        /// </param>
        /// <param name="serverTimestampLocalMapping">
        /// Mapping for the server timestamp in local time. Specify <b>null</b> to not
        /// write any server timestamp in local time; specify the value for
        /// <see cref="BriviNex.EasyOpc.UA.LiveMapping.UARawValueMapping.DefaultServerTimestampLocalMapping"/> to use
        /// the default mapping value.
        /// </param>
        /// <param name="statusCodeMapping">
        /// Mapping for the OPC-UA status code. Specify the value for
        /// <see cref="BriviNex.EasyOpc.UA.LiveMapping.UARawValueMapping.DefaultStatusCodeMapping"/> to use the default mapping value.
        /// </param>
        /// <param name="dataMappings">
        /// All data mappings.
        /// </param>
        /// <param name="writeValueArgumentsList">
        /// List of individual argument sets that should be accumulated by this method.
        /// </param>
        /// <param name="writeArgumentsList">
        /// List of aggregated argument sets that should be accumulated by this method.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void ProcessWriteMappings([NotNull] UAClientDataMappingSource dataMappingSource,
            [CanBeNull] UAClientDataMapping attributeDataMapping, [CanBeNull] UAClientDataMapping valueMapping,
            [CanBeNull] UAClientDataMapping sourceTimestampMapping, [CanBeNull] UAClientDataMapping sourceTimestampLocalMapping,
            [CanBeNull] UAClientDataMapping serverTimestampMapping, [CanBeNull] UAClientDataMapping serverTimestampLocalMapping,
            [CanBeNull] UAClientDataMapping statusCodeMapping,
            [NotNull] List<UAClientDataMapping> dataMappings,
            [NotNull] List<UAWriteValueArguments> writeValueArgumentsList,
            [NotNull] List<UAWriteArguments> writeArgumentsList)
        {
            RequiresNotNull(dataMappingSource, "dataMappingSource");
            RequiresNotNull(dataMappings, "dataMappings");
            RequiresNotNull(writeValueArgumentsList, "writeValueArgumentsList");
            RequiresNotNull(writeArgumentsList, "writeArgumentsList");
            // At most one of the UTC and local source timestamp mappings may be given, because
            // both would set the same timestamp of the data value.
            Contract.Requires((sourceTimestampMapping == null) || (sourceTimestampLocalMapping == null));
            // Likewise, at most one of the UTC and local server timestamp mappings may be given.
            Contract.Requires((serverTimestampMapping == null) || (serverTimestampLocalMapping == null));

            // Attribute / value ----------------------------------------------------
            // When a mapping did not exist, we still want to have a mapping value, because that is how
            // the mapping context can be passed for the computer-targets.

            // When attribute mapping did not exist
            if (attributeDataMapping == null)
            {
                // Was it even possible to create a mapping?
                if ((dataMappings.Count > 0) && (dataMappingSource.NodeDescriptor != null))
                {
                    // Try to obtain a default mapping
                    UAMappingContext attributeMappingContext = EffectiveMappingContext;
                    // A default mapping needs something to attach to. The first data mapping's
                    // target object is used for that, so at least one data mapping must exist.
                    attributeMappingContext.AttachedObject = dataMappings[0].TargetObjectHolder.TargetObject;
                    // The property name is cleared so that the lookup is made for the object as a
                    // whole rather than for one of its properties.
                    attributeMappingContext.AttachedObjectPropertyName = null;
                    try
                    {
                        // This lookup goes through the static DefaultMappingProvider, not this
                        // instance's MappingProvider.
                        attributeDataMapping = DefaultMappingProvider.GetMapping<UAAttributeDataMapping>(
                            attributeMappingContext, dataMappings[0].TargetTypeIdList, dataMappingSource.NodeDescriptor);
                    }
                    catch (Exception exception)
                    {
                        // A failed lookup is only dumped. The attribute mapping then stays null
                        // and processing continues.
                        CommonUtilities.DumpException(exception);
                    }
                }
            }

            // When value mapping did not exist
            if (valueMapping == null)
            {
                // Was it even possible to create a mapping?
                if ((dataMappings.Count > 0) && (dataMappingSource.NodeDescriptor != null))
                {
                    // Try to obtain a default mapping
                    UAMappingContext valueMappingContext = EffectiveMappingContext;
                    // The target object and property name are set in the same way as for the
                    // attribute lookup above.
                    valueMappingContext.AttachedObject = dataMappings[0].TargetObjectHolder.TargetObject;
                    valueMappingContext.AttachedObjectPropertyName = null;
                    try
                    {
                        valueMapping = DefaultMappingProvider.GetMapping<UARawValueMapping>(
                            valueMappingContext, dataMappings[0].TargetTypeIdList, dataMappingSource.NodeDescriptor);
                    }
                    catch (Exception exception)
                    {
                        // A failed lookup is only dumped, and the value mapping stays null.
                        CommonUtilities.DumpException(exception);
                    }
                }
            }
        }

        private static void CollectWriteMappings([NotNull] List<UAClientDataMapping> dataMappings,
            [CanBeNull] out UAClientDataMapping attributeDataMapping,
            [CanBeNull] out UAClientDataMapping valueMapping,
            [CanBeNull] out UAClientDataMapping serverTimestampMapping, [CanBeNull] out UAClientDataMapping serverTimestampLocalMapping,
            [CanBeNull] out UAClientDataMapping sourceTimestampMapping, [CanBeNull] out UAClientDataMapping sourceTimestampLocalMapping,
            [CanBeNull] out UAClientDataMapping statusCodeMapping)
        {
            RequiresNotNull(dataMappings, "dataMappings");

            // Every out parameter must be assigned before the method returns; all start as null,
            // meaning no mapping of that kind.
            attributeDataMapping = null;
            valueMapping = null;
            serverTimestampMapping = null;
            serverTimestampLocalMapping = null;
            sourceTimestampMapping = null;
            sourceTimestampLocalMapping = null;
            statusCodeMapping = null;
        }

        [NotNull]
        private static UAWriteValueArguments ObtainWriteValueArguments(
            [NotNull] UAClientDataMappingSource dataMappingSource, [NotNull] UAClientDataMapping valueMapping,
            [CanBeNull] object state)
        {
            RequiresNotNull(dataMappingSource, "dataMappingSource");
            RequiresNotNull(valueMapping, "valueMapping");
            Contract.Requires<ArgumentException>(valueMapping.LinkingTarget != null,
                "Linking target of the OPC-UA data mapping must not be null when obtaining write value arguments.");
            EnsuresNotNullResult<UAWriteValueArguments>();

            // The raw linked data is written to the Value attribute only. The write carries no
            // timestamps or status code.
            return new UAWriteValueArguments(dataMappingSource.EndpointDescriptor, dataMappingSource.NodeDescriptor,
                UAAttributeId.Value, dataMappingSource.IndexRangeList, dataMappingSource.WriteParameters,
                valueMapping.LinkingTarget.Data){State = state};
        }

        [NotNull]
        private static UAWriteArguments ObtainWriteArguments(
            [NotNull] UAClientDataMappingSource dataMappingSource, [NotNull] UAClientDataMapping attributeDataMapping,
            [CanBeNull] object state)
        {
            RequiresNotNull(dataMappingSource, "dataMappingSource");
            RequiresNotNull(attributeDataMapping, "attributeDataMapping");
            Contract.Requires<ArgumentException>(attributeDataMapping.LinkingTarget != null,
                "Linking target of the OPC-UA data mapping must not be null when obtaining write arguments.");
            EnsuresNotNullResult<UAWriteArguments>();

            return new UAWriteArguments(dataMappingSource.EndpointDescriptor, dataMappingSource.NodeDescriptor,
                UAAttributeId.Value, dataMappingSource.IndexRangeList, dataMappingSource.WriteParameters,
                (UADataValue) attributeDataMapping.LinkingTarget.Data){State = state};
        }

        [NotNull]
        private static UAWriteArguments ObtainWriteArguments(
            [NotNull] UAClientDataMappingSource dataMappingSource, [NotNull] UAClientDataMapping valueMapping,
            [CanBeNull] UAClientDataMapping sourceTimestampMapping, [CanBeNull] UAClientDataMapping sourceTimestampLocalMapping,
            [CanBeNull] UAClientDataMapping serverTimestampMapping, [CanBeNull] UAClientDataMapping serverTimestampLocalMapping,
            [NotNull] UAClientDataMapping statusCodeMapping,
            [CanBeNull] object state)
        {
            RequiresNotNull(dataMappingSource, "dataMappingSource");
            RequiresNotNull(valueMapping, "valueMapping");
            RequiresNotNull(statusCodeMapping, "statusCodeMapping");
            
            // The linking targets of every supplied mapping must be present, because their data is
            // dereferenced below.
            Contract.Requires((valueMapping.LinkingTarget != null));
            Contract.Requires((serverTimestampMapping == null) || serverTimestampMapping.LinkingTarget != null);
            Contract.Requires((serverTimestampLocalMapping == null) || serverTimestampLocalMapping.LinkingTarget != null);
            Contract.Requires((sourceTimestampMapping == null) || sourceTimestampMapping.LinkingTarget != null);
            Contract.Requires((sourceTimestampLocalMapping == null) || sourceTimestampLocalMapping.LinkingTarget != null);
            Contract.Requires(statusCodeMapping.LinkingTarget != null);
            Contract.Requires((sourceTimestampMapping == null) || (sourceTimestampLocalMapping == null));
            Contract.Requires((serverTimestampMapping == null) || (serverTimestampLocalMapping == null));
            EnsuresNotNullResult<UAWriteArguments>();

            // Create data value
            UADataValue dataValue = new UADataValue();
            dataValue.Value = valueMapping.LinkingTarget.Data;
            if (serverTimestampMapping != null)
                dataValue.ServerTimestamp = (DateTime)serverTimestampMapping.LinkingTarget.Data;
            if (serverTimestampLocalMapping != null)
                dataValue.ServerTimestampLocal = (DateTime)serverTimestampLocalMapping.LinkingTarget.Data;
            if (sourceTimestampMapping != null)
                dataValue.SourceTimestamp = (DateTime)sourceTimestampMapping.LinkingTarget.Data;
            if (sourceTimestampLocalMapping != null)
                dataValue.SourceTimestampLocal = (DateTime)sourceTimestampLocalMapping.LinkingTarget.Data;
            // The status code mapping is required and must hold int data.
            dataValue.StatusCode = (int) statusCodeMapping.LinkingTarget.Data;

            // Like the other write argument builders, this one always targets the Value attribute.
            // The state travels with the arguments so that results can be matched back to their
            // mapping.
            return new UAWriteArguments(dataMappingSource.EndpointDescriptor, dataMappingSource.NodeDescriptor,
                UAAttributeId.Value, dataMappingSource.IndexRangeList, dataMappingSource.WriteParameters, dataValue)
                       {State = state};
        }


        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [Throws(typeof(LicensingException))]
        private void ProcessWrites([NotNull] UAClientOperationContext operationContext)
        {
            RequiresNotNull(operationContext, "operationContext");

            // Get across the mappings
            foreach (UAMapping mapping in InternalGetValidMappings<UAMapping>(operationContext))
            {
                try
                {
                    // Writes are attempted per mapping. A failure is recorded in the operation
                    // context instead of ending the batch.
                    mapping.Write(operationContext);
                }
                catch (Exception exception)
                {
                    // Same filtering rule as for reads: exceptions the filter rejects abort the
                    // loop.
                    if (!CommonUtilities.ExceptionFilter(exception))
                        throw;

                    // Add an exception record (using state to determine which mapping it was for)
                    operationContext.AddException(mapping, exception);
                    continue;
                }

                // Add the mapping to the list of successful mappings
                operationContext.AddGoodMapping(mapping);
            }
        }

        /// <summary>
        /// Performs the write processing.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void Write()
        {
            Write(Mappings);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [Throws(typeof(LicensingException))]
        private EasyUAClient GetLicensedClient()
        {
            EnsuresNotNullResult<EasyUAClient>();

            // The license is validated on every call, before the client is handed out. A
            // LicensingException therefore prevents any operation from reaching the client.
            ClientLicenseContext.ValidateLicense();
            return Client;
        }

        #region IValueEquatable, Object override and operators

        /// <summary>
        /// Determines whether the specified <see cref="UAClientMapper"/>
        /// is equal to this instance by comparing the data content.
        /// </summary>
        /// <param name="other">
        /// The <see cref="UAClientMapper"/> to compare with the current
        /// <see cref="UAClientMapper"/>.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="UAClientMapper"/>
        /// is value-equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ValueEquals([CanBeNull] UAClientMapper other)
        {
            if (other == null)
                return false;

            // A reference-equal instance is always value-equal, so the field comparison is
            // skipped.
            if (other == this)
                return true;

            // The client is compared with Equals, and the deferred function with delegate
            // equality, meaning the same method and target. SubscribedMonitoredItemCount is not
            // part of value equality.
            return base.ValueEquals(other)
                && _client.Equals(other._client)
                && object.Equals(DeferredMapNodeFunction, other.DeferredMapNodeFunction)
                && (FastestSamplingInterval == other.FastestSamplingInterval);
        }
        #endregion

        #region IClonable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone always returns a new UAClientMapper produced by DeepClone.
            return DeepClone();
        }
        #endregion

        #region IValueEquatable Members

        /// <summary>
        /// Determines whether the specified System.Object instance is considered equal to
        /// another specified System.Object instance by comparing the data content.
        /// </summary>
        /// <param name="other">
        /// The other object to compare this instance with.
        /// </param>
        /// <returns>
        /// <b>true</b> if obj is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;

            if (this == other)
                return true;

            // The types must match exactly, so an instance is never value-equal to an object of
            // any other type.
            if (other.GetType() != GetType())
                return false;

            return ValueEquals((UAClientMapper) other);
        }
        #endregion

        #region Deferred Mapping Resolution

        [NotNull]
        internal object DeferredMapNode(
            [NotNull] UAMappingContext mappingContext, [NotNull] Type nodeType)
        {
            RequiresNotNull(mappingContext, "mappingContext");
            RequiresNotNull(nodeType, "nodeType");
            EnsuresNotNullResult<object>();

            // Try the highest level first.
            Func<UAMappingContext, Type, object> function = DeferredMapNodeFunction;
            // A user-supplied function takes precedence, and its result is returned unchanged.
            if (function != null)
                return function(mappingContext, nodeType);

            // Without a function, the node type's null instance is returned.
            return nodeType.NullInstance();
        }
        #endregion

        #region Deferred Mapping Resolution

        /// <summary>
        /// Optionally gets or sets the function to be used to deferredly map a node type
        /// from a mapping context.
        /// </summary>
        /// <value>
        /// The function to use.
        /// </value>
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public Func<UAMappingContext, Type, object> DeferredMapNodeFunction
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _deferredMapNodeFunction; }
            set { _deferredMapNodeFunction = value; }
        }

        #endregion

        #region Live Mapping Control

        /// <summary>
        /// Gets or sets the fastest sampling interval allowed by this mapper.
        /// </summary>
        [Description("The fastest sampling interval allowed by this mapper.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        public int FastestSamplingInterval
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                return _fastestSamplingInterval;
            }
            set
            {
                // No range check is made. The default is 0.
                _fastestSamplingInterval = value;
            }
        }

        /// <summary>
        /// Gets the number of the <see cref="UAClientDataMappingSource"/> objects involved in a subscription.
        /// </summary>
        /// <value>
        /// The number of subscribed monitored items.
        /// </value>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Browsable(false)]
        public int SubscribedMonitoredItemCount
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _subscribedMonitoredItemCount; }
            // The count can be changed only from within this class. Client replacement depends on
            // it being zero.
            private set { _subscribedMonitoredItemCount = value; }
        }
        #endregion

        [NotNull]
        private object Serialize
        {
            get
            {
                EnsuresNotNullResult<object>();

                return _serialize;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private UAClientMapper DeepClone()
        {
            EnsuresNotNullResult<UAClientMapper>();

            UAClientMapper result;
            {
                // The clone is built with the copy constructor, so it shares the client and starts
                // with no subscribed items.
                result = new UAClientMapper(this);
            }
            return result;
        }

        [NotNull]
        private EasyUAMonitoredItemArguments CreateMonitoredItemSubscriptionArguments(
            [NotNull] UAClientDataMappingSource dataMappingSource)
        {
            RequiresNotNull(dataMappingSource, "dataMappingSource");
            Contract.Requires<ArgumentException>(dataMappingSource.MonitoringParameters != null,
                "Monitoring parameters of the OPC-UA data mapping source must not be null when creating monitored item subscription arguments.");
            Contract.Requires<ArgumentException>(dataMappingSource.SubscriptionParameters != null,
                "Subscription parameters of the OPC-UA data mapping source must not be null when creating monitored item subscription arguments.");
            EnsuresNotNullResult<EasyUAMonitoredItemArguments>();

            EasyUAMonitoredItemArguments arguments;
            // Creation of the monitored item arguments is serialized on the per-instance lock
            // object.
            lock (_serialize)
            {
                arguments = new EasyUAMonitoredItemArguments(dataMappingSource.EndpointDescriptor,
                    dataMappingSource.NodeDescriptor,
                    UAAttributeId.Value, dataMappingSource.MonitoringParameters, dataMappingSource.SubscriptionParameters);
            }
            return arguments;
        }

        /// <summary>
        /// OptionName must be non-null, as required by the object invariant.
        /// </summary>
        [NotNull]
        internal string OptionName { private get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the OPC-UA client object.
        /// </summary>
        [Description("The client object that this mapper uses to make OPC operations.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [NotNull]
        [PropertyBehavior(false)]
        public EasyUAClient Client
        {
            [ContractRuntimeIgnored, System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                EnsuresNotNullResult<EasyUAClient>();

                return _client;
            }
            set
            {
                RequiresNotNull(value, "value");
                // The client may be replaced only while no monitored items are subscribed, or when
                // the same instance is assigned again. Otherwise the existing subscriptions would
                // stay on the old client while new operations went to the new one. The check
                // throws InvalidOperationException.
                Contract.Requires<InvalidOperationException>((value == Client) || (SubscribedMonitoredItemCount == 0),
                    "Cannot change the client object in the OPC-UA mapper while there are monitored items subscribed to by the mapper.");

                _client = value;
            }
        }
    }
}
