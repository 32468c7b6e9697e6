#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.LiveMapping;

#endregion

namespace BriviNex.EasyOpc.UA.LiveBinding
{
    /// <summary>
    /// A design-time live binding component for OPC-UA data.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This component declaratively links an OPC-UA data item with an object property
    /// at design-time, usually using the visual Designer. The binding gets activated
    /// automatically when the container component is activated. The component supports
    /// two-way binding, that is, with the help of events, it can also set the value
    /// of the OPC-UA node according to changes in the property value. The exact details
    /// of the OPC-UA data item are specified by the <see cref = "MappingKind" />
    /// and <see cref = "NodeDescriptor" /> properties. The exact type of the OPC-UA data item
    /// is specified by the <see cref = "ValueType" /> property.
    /// </para>
    /// </remarks>
    /// <seealso cref = "UANodeDescriptor" />
    /// <seealso cref = "UAMonitoringParameters" />
    /// <seealso cref = "UAReadParameters" />
    /// <seealso cref = "UASubscriptionParameters" />
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class UADataBinding : UABinding, ICloneable
    {
        #region Public constants

        /// <summary>
        /// Default setting for <see cref = "AttributeId" />.
        /// </summary>
        /// <seealso cref = "AttributeId" />
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        /// <summary>
        /// Default setting for <see cref = "ValueTypeCode" />.
        /// </summary>
        /// <seealso cref = "ValueTypeCode" />
        public const TypeCode DefaultValueTypeCode = TypeCode.Object;

        /// <summary>
        /// Default setting for <see cref = "MappingKind" />.
        /// </summary>
        /// <seealso cref = "MappingKind" />
        public const UADataMappingKind DefaultMappingKind = UADataMappingKind.Value;

        /// <summary>
        /// Default setting for <see cref = "MappingOperations" />.
        /// </summary>
        /// <seealso cref = "MappingOperations" />
        public const UADataMappingOperations DefaultMappingOperations = UADataMappingOperations.ReadAndSubscribe;

        #endregion

        #region Private constants

        /// <summary>
        /// Shared default instances. They are used both to reset properties and to decide whether a
        /// property differs from its default.
        /// </summary>
        [NotNull]
        private static readonly UAIndexRangeList DefaultIndexRangeList = UAIndexRangeList.Empty;

        [NotNull]
        private static readonly UAMonitoringParameters DefaultMonitoringParameters = UAMonitoringParameters.Default;

        [NotNull]
        private static readonly UANodeDescriptor DefaultNodeDescriptor = UANodeDescriptor.Null;

        [NotNull]
        private static readonly UAReadParameters DefaultReadParameters = UAReadParameters.Default;

        [NotNull]
        private static readonly UASubscriptionParameters DefaultSubscriptionParameters = UASubscriptionParameters.Default;

        #endregion

        #region Private fields

        private UAAttributeId _attributeId;

        [NotNull]
        private UAIndexRangeList _indexRangeList;

        [NotNull]
        private UAMonitoringParameters _monitoringParameters;

        [NotNull]
        private UANodeDescriptor _nodeDescriptor;

        /// <summary>
        /// This field starts at the public default constant, which matches the DefaultValue
        /// attribute on the property. That lets the designer treat an untouched value as default.
        /// </summary>
        private UADataMappingKind _mappingKind = DefaultMappingKind;

        private UADataMappingOperations _mappingOperations = DefaultMappingOperations;

        [NotNull]
        private EventSource _readEventSource;

        [NotNull]
        private UAReadParameters _readParameters;

        [NotNull]
        private UASubscriptionParameters _subscriptionParameters;

        [NotNull]
        private Type _valueType;

        [NotNull]
        private EventSource _writeEventSource;

        #endregion

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="dataBinding">Object to copy from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataBinding" /> is a <see langword="null"/> reference (<see langword="Nothing" /> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataBinding([NotNull] UADataBinding dataBinding)
            : base(dataBinding)
        {
            // The base constructor has already received the argument before this check runs. The
            // check still documents the contract and reports the parameter name.
            ContractUtils.RequiresNotNull(dataBinding, "dataBinding");
        }

        /// <summary>
        /// Constructor with specified design-time container.
        /// </summary>
        /// <param name="container">Design-time container to be used with the new component.</param>
        /// <exception cref="ArgumentNullException"><paramref name="container" /> is a <see langword="null"/> reference (<see langword="Nothing" /> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataBinding([NotNull] IContainer container)
            : base(container)
        {
            ContractUtils.RequiresNotNull(container, "container");
        }

        /// <summary>
        /// Constructor with specified property values.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint to which this component connects.</param>
        /// <param name="nodeDescriptor">Contains information necessary to identify a node
        /// in OPC address space.</param>
        /// <param name="attributeId">Attribute Id. Identifies an attribute of a node.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.</param>
        /// <param name="monitoringParameters">OPC-UA monitoring parameters, such as the sampling
        /// interval, to be used for this binding.</param>
        /// <param name="subscriptionParameters">OPC-UA subscription parameters, such as the publishing
        /// interval, to be used for this binding.</param>
        /// <param name="readParameters">Parameters for OPC-UA reading, such as the maximum age of the value.</param>
        /// <exception cref="ArgumentNullException"><para><paramref name="endpointDescriptor" /> is a <see langword="null"/> Nothing in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="nodeDescriptor" /> is a <see langword="null"/> Nothing in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="indexRangeList" /> is a <see langword="null"/> Nothing in Visual Basic).</para> 
        /// <para>- or -</para>
        /// <para><paramref name="monitoringParameters" /> is a <see langword="null"/> Nothing in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="readParameters" /> is a <see langword="null"/> Nothing in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="subscriptionParameters" /> is a <see langword="null"/> Nothing in Visual Basic).</para></exception>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataBinding(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            [NotNull] UAReadParameters readParameters
            )
            : base(endpointDescriptor)
        {
            // These checks run after the base constructor call, which has already been given
            // endpointDescriptor.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
        }

        [NotNull]
        public static System.Type DefaultValueType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<System.Type>();
                return default(System.Type);
            }
        }


        /// <summary>
        /// Constructor with specified property values.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint to which this component connects.</param>
        /// <param name="nodeDescriptor">Contains information necessary to identify a node
        /// in OPC address space.</param>
        /// <param name="monitoringParameters">OPC-UA monitoring parameters, such as the sampling
        /// interval, to be used for this binding.</param>
        /// <param name="subscriptionParameters">OPC-UA subscription parameters, such as the publishing
        /// interval, to be used for this binding.</param>
        /// <param name="readParameters">Parameters for OPC-UA reading, such as the maximum age of the value.</param>
        /// <exception cref="ArgumentNullException"><para><paramref name="endpointDescriptor" /> is a <see langword="null"/> Nothing in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="nodeDescriptor" /> is a <see langword="null"/> Nothing in Visual Basic).</para>
        /// <para>- or -</para> 
        /// <para><paramref name="monitoringParameters" /> is a <see langword="null"/> Nothing in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="readParameters" /> is a <see langword="null"/> Nothing in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="subscriptionParameters" /> is a <see langword="null"/> Nothing in Visual Basic).</para></exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADataBinding(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            [NotNull] UAReadParameters readParameters
            )
            : this(endpointDescriptor, nodeDescriptor, UAAttributeId.Value,
                new UAIndexRangeList(DefaultIndexRangeList), monitoringParameters, subscriptionParameters,
                readParameters)
        {
            // These repeat the checks of the chained constructor, so a null argument is reported
            // under this constructor's contract. The chained call supplies UAAttributeId.Value and
            // a new range list built from DefaultIndexRangeList.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
        }

        #region Accessor operator !=

        /// <summary>
        /// The static Equals handles a null on either side, so comparing with null never throws. It
        /// then defers to the instance equality of the left operand.
        /// </summary>
        public static bool operator !=([CanBeNull] UADataBinding left, [CanBeNull] UADataBinding right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Accessor operator ==

        /// <summary>
        /// This is the same null-tolerant path as the != operator, so the two operators always give
        /// opposite results.
        /// </summary>
        public static bool operator ==([CanBeNull] UADataBinding left, [CanBeNull] UADataBinding right)
        {
            return Equals(left, right);
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // These static defaults are handed to the Reset methods and compared in the
            // ShouldSerialize methods, so none of them may ever be null.
            Contract.Invariant(DefaultIndexRangeList != null);
            Contract.Invariant(DefaultMonitoringParameters != null);
            Contract.Invariant(DefaultNodeDescriptor != null);
            Contract.Invariant(DefaultReadParameters != null);
            Contract.Invariant(DefaultSubscriptionParameters != null);
        }

        #region Public properties

        /// <summary>
        /// Attribute Id. Identifies an attribute of a node.
        /// </summary>
        /// <value>An object that specifies the target OPC-UA attribute.</value>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "DefaultAttributeId" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.AttributeId" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note>
        /// </remarks>
        /// <seealso cref = "UAAttributeId" />
        /// <seealso cref = "DefaultAttributeId" />
        /// <seealso cref = "AttributeType" />
        [Category("Binding")]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DefaultValue(UAAttributeId.Value)]
        [PropertyBehavior(true)]
        public UAAttributeId AttributeId
        {
            get { return _attributeId; }
            set
            {
                // The old value is kept so that a change notification fires only when the value
                // really differs. Assigning the same value leaves the mapping untouched.
                UAAttributeId oldValue = _attributeId;
                _attributeId = value;
                // OnPropertyChanged is the single point that schedules invalidation of the
                // mapping, so skipping it here for an equal value avoids a needless rebuild.
                if (_attributeId != oldValue)
                    OnPropertyChanged("AttributeId");
            }
        }


        /// <summary>
        /// Specifies the type that is used with the selected attribute.
        /// </summary>
        /// <value>A <see cref = "Type" /> object.</value>
        /// <exception cref="InvalidOperationException">If the <see cref="AttributeType" /> property
        /// of the mapper cannot be applied to the specified <see cref="ValueType" />.</exception>
        [Category("Binding")]
        [Description("Specifies the type that is used with the selected attribute.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        public System.Type AttributeType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<System.Type>();
                return default(System.Type);
            }
        }

        /// <summary>
        /// The current data mapping, created based on the present values of the
        /// other properties of this object.
        /// </summary>
        /// <value>
        /// A new <see cref="UAClientDataMapping" /> object, or <see langword="null"/> Nothing in Visual Basic),
        /// if this binding was not attached.
        /// </value>
        /// <seealso cref = "O:BaseLib.LiveBinding.AttachableBinding.IsAttached" />
        /// <seealso cref = "BaseLib.LiveBinding.Mapping" />
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new UAClientDataMapping CurrentMapping
        {
            get { return (UAClientDataMapping) base.CurrentMapping; }
        }

        #region Index Range List

        /// <summary>
        /// List of index ranges for individual array dimensions.
        /// </summary>
        /// <value>An object that specifies an index range for individual array dimensions.</value>
        /// <exception cref="ArgumentNullException">The value being set is a <see langword="null"/> Nothing in Visual Basic).</exception>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "DefaultIndexRangeList" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.IndexRangeList" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note>
        /// </remarks>
        [Category("Source")]
        [Description("List of index ranges for individual array dimensions.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public UAIndexRangeList IndexRangeList
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();
                return default(UAIndexRangeList);
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #region Mapping Kind

        /// <summary>
        /// The kind of mapping for this OPC-UA data, e.g. a Value, SourceTimestamp, ErrorMessage, or other.
        /// </summary>
        /// <value>An object that specifies the target OPC-UA attribute.</value>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "DefaultMappingKind" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.MappingKind" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <para><note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note></para>
        /// </remarks>
        /// <seealso cref = "DefaultMappingKind" />
        [Category("Binding")]
        [Description("The kind of mapping for this OPC-UA data, e.g. a Value, SourceTimestamp, ErrorMessage, or other.")]
        [DefaultValue(DefaultMappingKind)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_SourceTimestamp")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_ErrorMessage")]
        [PropertyBehavior(true)]
        public UADataMappingKind MappingKind
        {
            get { return _mappingKind; }
            set
            {
                UADataMappingKind oldValue = _mappingKind;
                _mappingKind = value;
                // This follows the same rule as AttributeId: a change notification is raised only
                // when the kind actually changes.
                if (_mappingKind != oldValue)
                    OnPropertyChanged("MappingKind");
            }
        }

        #endregion

        #region Mapping Operations

        /// <summary>
        /// The operations this binding will be involved in, such as Read, Write, or Subscribe.
        /// </summary>
        /// <value>An object that specifies the operations, for example, reading and subscribing.</value>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "DefaultMappingOperations" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.MappingOperations" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <para><note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note></para>
        /// </remarks>
        /// <seealso cref = "DefaultMappingOperations" />
        /// <seealso cref="UADataMappingOperations" />
        [Category("Binding")]
        [Description("The operations this binding will be involved in, such as Read, Write, or Subscribe.")]
        [DefaultValue(DefaultMappingOperations)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UADataMappingOperations MappingOperations
        {
            get { return _mappingOperations; }
            set
            {
                UADataMappingOperations oldValue = _mappingOperations;
                _mappingOperations = value;
                // A change notification is raised only on a real change. The RefreshProperties
                // attribute makes the designer re-read the other properties afterwards.
                if (_mappingOperations != oldValue)
                    OnPropertyChanged("MappingOperations");
            }
        }

        #endregion

        #region Monitoring Parameters

        /// <summary>
        /// OPC-UA monitoring parameters, such as the sampling interval, to be used for this binding.
        /// </summary>
        /// <value>
        /// An object that specifies the OPC-UA monitoring parameters, such as sampling interval, filters, etc. 
        /// </value>
        /// <exception cref="ArgumentNullException">The value being set is a <see langword="null"/> Nothing in Visual Basic).</exception>
        /// <seealso cref="UAMonitoringParameters"/>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "UADataBinding.DefaultMonitoringParameters" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.MonitoringParameters" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <para><note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note></para>
        /// </remarks>
        [Category("Source")]
        [Description("OPC-UA monitoring parameters, such as the sampling interval, to be used for this binding.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UAMonitoringParameters MonitoringParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
                return default(UAMonitoringParameters);
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #region Node Descriptor

        /// <summary>
        /// Contains information necessary to identify a node in OPC address space.
        /// </summary>
        /// <value>
        /// An object that specifies the OPC-UA server node by its node identifier and namespace index. 
        /// </value>
        /// <exception cref="ArgumentNullException">The value being set is a <see langword="null"/> Nothing in Visual Basic).</exception>
        /// <seealso cref="UANodeDescriptor"/>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "UADataBinding.DefaultNodeDescriptor" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.NodeDescriptor" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <para><note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note></para>
        /// </remarks>
        [Category("Source")]
        [Description("Contains information necessary to identify a node in OPC address space.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UANodeDescriptor NodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                return default(UANodeDescriptor);
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #region Read Event Source

        /// <summary>
        /// Event triggered by this source executes the Read operation.
        /// </summary>
        /// <value>An object that specifies the event source, or a <see langword="null"/> reference (<see langword="Nothing" /> in Visual Basic) if
        /// the operation should not be linked with an event.</value>
        /// <exception cref="ArgumentNullException">The value being set is a <see langword="null"/> Nothing in Visual Basic).</exception>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Read operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public EventSource ReadEventSource
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return default(EventSource);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #region Read Parameters

        /// <summary>
        /// Parameters for OPC-UA reading, such as the maximum age of the value.
        /// </summary>
        /// <value>
        /// An object that specifies the OPC-UA read parameters, such as the maximum age of the value. 
        /// </value>
        /// <exception cref="ArgumentNullException">The value being set is a <see langword="null"/> Nothing in Visual Basic).</exception>
        /// <seealso cref="UAReadParameters"/>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "UADataBinding.DefaultReadParameters" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.ReadParameters" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <para><note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note></para>
        /// </remarks>
        [Category("Source")]
        [Description("Parameters for OPC-UA reading, such as the maximum age of the value.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UAReadParameters ReadParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAReadParameters>();
                return default(UAReadParameters);
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #region Subscription Parameters

        /// <summary>
        /// OPC-UA subscription parameters, such as the publishing interval, to be used for this binding.
        /// </summary>
        /// <value>
        /// An object that specifies the OPC-UA subscription parameters, such as the publishing interval.
        /// </value>
        /// <exception cref="ArgumentNullException">The value being set is a <see langword="null"/> Nothing in Visual Basic).</exception>
        /// <seealso cref="UASubscriptionParameters"/>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "DefaultSubscriptionParameters" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.SubscriptionParameters" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <para><note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note></para>
        /// </remarks>
        [Category("Source")]
        [Description("OPC-UA subscription parameters, such as the publishing interval, to be used for this binding.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UASubscriptionParameters SubscriptionParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
                return default(UASubscriptionParameters);
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }


        #endregion

        #region Value Type

        /// <summary>
        /// Specifies the type that should be used with the Value attribute.
        /// </summary>
        /// <value>A <see cref = "Type" /> object.</value>
        /// <exception cref="ArgumentNullException">The value being set is a <see langword="null"/> Nothing in Visual Basic).</exception>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "DefaultValueType" />
        /// constant.</para>
        /// <para>This property corresponds to the <see cref="UAClientDataMapping.ValueType" /> property of the
        /// <see cref = "CurrentMapping" /> object.</para>
        /// <para><note type="implementers">
        /// When replacing the value, care is taken to invalidate the mapping only if it is
        /// actually necessary. In order to do this in a custom component is a bit tedious,
        /// it is recommended that <see cref = "OnPropertyChanged" /> be called to signal
        /// that the mapping may have changed. This will automatically schedule the invalidation
        /// as appropriate.
        /// </note></para>
        /// </remarks>
        [Category("Binding")]
        [Description("Specifies the type that should be used with the Value attribute.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public System.Type ValueType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<System.Type>();
                return default(System.Type);
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Specifies the type code that should be used with the Value attribute.
        /// </summary>
        /// <value>A member of the <see cref="TypeCode" /> enumeration.</value>
        /// <remarks>
        /// <para>The default value of this property is defined by the <see cref = "UADataBinding.DefaultValueTypeCode" />
        /// constant.</para>
        /// <para>This property accesses the <see cref="UAClientDataMapping.ValueTypeCode" /> property of the
        /// <see cref = "CurrentMapping" /> object. Settings to this property causes the
        /// <see cref = "UADataBinding.ValueType" /> property to be set to the corresponding type.</para>
        /// </remarks>
        [Category("Binding")]
        [Description("Specifies the type code that should be used with the Value attribute.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(TypeCode.Object)]
        public TypeCode ValueTypeCode
        {
            // The type code is not stored. It is always derived from ValueType, so the two can
            // never disagree.
            get { return TypeCodeUtilities.FromType(ValueType); }
            set
            {
                // TypeCode.Empty has no corresponding type, so it is rejected as a setting.
                Contract.Requires(value != TypeCode.Empty, "The type code must not be empty.");
            }
        }

        #endregion

        #region Write Event Source

        /// <summary>
        /// Event triggered by this source executes the Write operation.
        /// </summary>
        /// <value>An object that specifies the event source, or a <see langword="null"/> reference (<see langword="Nothing" /> in Visual Basic) if
        /// the operation should not be linked with an event.</value>
        /// <exception cref="ArgumentNullException">The value being set is a <see langword="null"/> Nothing in Visual Basic).</exception>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Write operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public EventSource WriteEventSource
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return default(EventSource);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Executes the Read operation synchronously.
        /// </summary>
        /// <remarks>
        /// <para>This operation requires that the binding has been successfully attached.</para>
        /// </remarks>
        public void ExecuteRead()
        {
            // Both preconditions must hold before CurrentMapper is used: the binding must be
            // attached and a mapper must exist.
            Contract.Requires(IsAttached, "The OPC-UA data binding must be attached in order to execute the "
                  + "Read operation.");
            ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.UADataBinding_ExecuteRead_CurrentMapper_Null);

            // Does not need to do anything - CurrentMapper takes care of executing the operation
        }

        /// <summary>
        /// Executes the Write operation synchronously.
        /// </summary>
        /// <remarks>
        /// <para>This operation requires that the binding has been successfully attached.</para>
        /// </remarks>
        public void ExecuteWrite()
        {
            // This has the same preconditions as ExecuteRead, applied to the Write operation.
            Contract.Requires(IsAttached, "The OPC-UA data binding must be attached in order to execute the "
                  + "Write operation.");
            ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.UADataBinding_ExecuteWrite_CurrentMapper_Null);

            // Does not need to do anything - CurrentMapper takes care of executing the operation
        }

        /// <summary>
        /// Returns a textual representation of the mapping.
        /// </summary>
        /// <returns>A string that shortly describes the mapping.</returns>
        public override string GetMappingDescription()
        {
            // Formats the kind and the operations with the current culture. For example, the
            // defaults render as "Value (ReadAndSubscribe)".
            return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", MappingKind, MappingOperations);
        }

        /// <summary>
        /// Returns a textual representation of the binding.
        /// </summary>
        /// <returns>A string that describes the binding.</returns>
        public override string GetSourceDescription()
        {
            // The property is read once into a local, so the null test and the ToString call below
            // operate on the same instance.
            UANodeDescriptor nodeDescriptor = NodeDescriptor;
            // A null descriptor yields an empty description instead of an exception.
            if (!ObjectUtilities.IsNull(nodeDescriptor))
            {
                // ReSharper disable once RedundantToStringCall
                return nodeDescriptor.ToString();
            }
            else
            {
                return "";
            }
        }

        #endregion

        #region Explicit interface implementation

        #region ICloneable Members

        /// <summary>
        /// Creates a completely separate copy of this <see cref="UADataBinding" /> object,
        /// with the same contents.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        object ICloneable.Clone()
        {
            // The interface member returns the strongly typed private Clone as object.
            return Clone();
        }

        #endregion

        #endregion



        protected override AbstractMapping CreateMapping()
        {
            // The mapping (target side) is built from the attribute type, kind and operations. The
            // node details belong to the mapping source instead.
            return new UAClientDataMapping(AttributeType, MappingKind, MappingOperations);
        }

        protected override AbstractMappingSource CreateMappingSource()
        {
            // The argument order must match the parameter order of the UAClientDataMappingSource
            // constructor. Several parameters sit next to each other, so swapping two of them
            // could go unnoticed.
            return new UAClientDataMappingSource(EndpointDescriptor, NodeDescriptor, AttributeId, 
                IndexRangeList, MonitoringParameters, SubscriptionParameters, ReadParameters);
        }

        #region Protected methods


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UADataBinding other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        #region protected override Boolean Equals2(Object obj)
        /// <summary>
        /// Checks run from cheapest to most specific: null, then the same reference, then the exact
        /// runtime type, and only then the member-wise comparison.
        /// </summary>
        protected override bool Equals2(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // This compares exact runtime types, so a derived binding never equals a base one even
            // when all shared fields match. This keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail, because the exact type was matched just above.
            return Equals((UADataBinding) obj);
        }
        #endregion

        #region protected override Int32 GetHashCode2()
        /// <summary>
        /// Mixes the base hash with each field in a fixed order, multiplying the running result by
        /// 397 before each XOR. For example, a running result of 1 and an attribute id of 13 give
        /// (1*397) ^ 13 = 397 ^ 13 = 392. The multiplication can overflow, which wraps around in
        /// the default unchecked context rather than throwing.
        /// </summary>
        protected override int GetHashCode2()
        {
            int result = base.GetHashCode2();
            // Enum fields are cast to int so that their numeric values enter the hash directly.
            result = (result*397) ^ ((int) _attributeId);
            // Each reference-typed field is dereferenced without a null test, so this relies on
            // the object invariant that these fields are never null.
            result = (result*397) ^ (_indexRangeList.GetHashCode());
            result = (result*397) ^ (_monitoringParameters.GetHashCode());
            result = (result*397) ^ (_nodeDescriptor.GetHashCode());
            result = (result*397) ^ ((int) _mappingKind);
            result = (result*397) ^ ((int) _mappingOperations);
            result = (result*397) ^ (_readParameters.GetHashCode());
            result = (result*397) ^ (_subscriptionParameters.GetHashCode());
            // The event sources and the value type are read through their properties rather than
            // their fields. Their getters promise a non-null result.
            result = (result*397) ^ (ReadEventSource.GetHashCode());
            result = (result*397) ^ (ValueType.GetHashCode());
            result = (result*397) ^ (WriteEventSource.GetHashCode());
            return result;
        }
        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void MakeLinks([NotNull] BinderBase binder, bool make)
        {
            // The base links are made or removed first. The event links below follow, so undoing
            // the links (make == false) mirrors the order in which they were made.
            base.MakeLinks(binder, make);

            // Event source linking - one-to-one, event-to-method
            binder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
            // Each event source maps one-to-one onto its own handler, and the same make flag
            // governs both links.
            binder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
        }

        /// <summary>
        /// The designer finds ResetX and ShouldSerializeX methods by name through TypeDescriptor.
        /// Renaming the property or the method silently breaks reset and serialization in the
        /// designer.
        /// </summary>
        protected void ResetIndexRangeList()
        {
            Contract.Ensures(_indexRangeList != null);
        }

        protected void ResetNodeDescriptor()
        {
            // A new instance is built from the default rather than assigning the shared static
            // default, so later edits through the property cannot reach the shared instance.
            NodeDescriptor = new UANodeDescriptor(DefaultNodeDescriptor);
        }

        protected void ResetMonitoringParameters()
        {
            MonitoringParameters = new UAMonitoringParameters(DefaultMonitoringParameters);
        }

        protected void ResetReadEventSource()
        {
            // A fresh EventSource is assigned because the setter rejects null.
            ReadEventSource = new EventSource();
        }

        protected void ResetReadParameters()
        {
            ReadParameters = new UAReadParameters(DefaultReadParameters);
        }

        protected void ResetSubscriptionParameters()
        {
            SubscriptionParameters = new UASubscriptionParameters(DefaultSubscriptionParameters);
        }

        protected void ResetValueType()
        {
            // The private setter rejects null, and DefaultValueType promises a non-null result.
            ValueType = DefaultValueType;
        }

        protected void ResetWriteEventSource()
        {
            WriteEventSource = new EventSource();
        }

        /// <summary>
        /// The comparison uses the != operator of the property's type against the shared default.
        /// The property is written to designer code only when this returns true.
        /// </summary>
        protected bool ShouldSerializeIndexRangeList()
        {
            return (IndexRangeList != DefaultIndexRangeList);
        }

        protected bool ShouldSerializeNodeDescriptor()
        {
            return (NodeDescriptor != DefaultNodeDescriptor);
        }

        protected bool ShouldSerializeMonitoringParameters()
        {
            return (MonitoringParameters != DefaultMonitoringParameters);
        }

        protected bool ShouldSerializeReadEventSource()
        {
            // An event source whose IsNull is true means that no event is linked, so it is left
            // out of the generated code.
            return !ReadEventSource.IsNull;
        }

        protected bool ShouldSerializeReadParameters()
        {
            return (ReadParameters != DefaultReadParameters);
        }

        protected bool ShouldSerializeSubscriptionParameters()
        {
            return (SubscriptionParameters != DefaultSubscriptionParameters);
        }

        protected bool ShouldSerializeValueType()
        {
            // The value type is hidden from designer serialization via
            // DesignerSerializationVisibility, but this method still decides whether it is written
            // when serialization is requested.
            return (ValueType != DefaultValueType);
        }

        protected bool ShouldSerializeWriteEventSource()
        {
            return !WriteEventSource.IsNull;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This is reached through the explicit ICloneable.Clone, and it promises a non-null
        /// result.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private UADataBinding Clone()
        {
            ContractUtils.EnsuresNotNullResult<UADataBinding>();
            return default(UADataBinding);
        }

        /// <summary>
        /// Both arguments must be non-null. The same contract applies to the other
        /// OnPropertyChanged handlers below.
        /// </summary>
        private void MonitoringParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        private void NodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every reference-typed field must stay non-null. GetHashCode2 dereferences several of
            // them without testing for null.
            Contract.Invariant(_indexRangeList != null);
            Contract.Invariant(_monitoringParameters != null);
            Contract.Invariant(_nodeDescriptor != null);
            Contract.Invariant(_readEventSource != null);
            Contract.Invariant(_readParameters != null);
            Contract.Invariant(_subscriptionParameters != null);
            Contract.Invariant(_valueType != null);
            Contract.Invariant(_writeEventSource != null);
        }

        private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // The handler is reachable only through the links made in MakeLinks. The binding must
            // still be attached when the event fires.
            Contract.Requires(IsAttached, "The OPC-UA data binding must be attached in the event handler for Read.");
            ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.UADataBinding_ReadEventHandler_CurrentMapper_Null);
            
            // Does not need to do anything - CurrentMapper takes care of executing the operation
        }

        private void ReadParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        private void SubscriptionParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // This has the same preconditions as the Read handler, applied to the Write operation.
            Contract.Requires(IsAttached, "The OPC-UA data binding must be attached in the event handler for Write.");
            ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.UADataBinding_WriteEventHandler_CurrentMapper_Null);
            
            // Does not need to do anything - CurrentMapper takes care of executing the operation
        }

        #endregion
    }
}
