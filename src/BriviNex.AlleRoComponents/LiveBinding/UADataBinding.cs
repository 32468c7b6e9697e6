using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.LiveMapping;

namespace BriviNex.EasyOpc.UA.LiveBinding;

/// <summary>
/// Represents an OPC-UA data-value data binding object.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[ToolboxItem(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[System.Obsolete("This class is only made available to assist in migrating older code.")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public sealed class UADataBinding : UABinding, ICloneable
{
	/// <summary>
	/// Default OPC-UA attribute Id (<see cref="UAAttributeId.Value" />).
	/// </summary>
	public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

	/// <summary>
	/// Default value type code (<see cref="TypeCode.Object" />).
	/// </summary>
	public const TypeCode DefaultValueTypeCode = TypeCode.Object;

	/// <summary>
	/// Default mapping kind (<see cref="UADataMappingKind.Value" />).
	/// </summary>
	public const UADataMappingKind DefaultMappingKind = UADataMappingKind.Value;

	/// <summary>
	/// Default mapping operations specification (<see cref="UADataMappingOperations.ReadAndSubscribe" />).
	/// </summary>
	public const UADataMappingOperations DefaultMappingOperations = UADataMappingOperations.ReadAndSubscribe;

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

	/// <summary>
	/// Default value type (value of <see cref="DefaultValueTypeCode" />).
	/// </summary>
	/// <value>The result value.</value>
	[NotNull]
	public static System.Type DefaultValueType
	{
		get
		{
			Contract.Ensures(Contract.Result<System.Type>() != null);
			// This must stay equal to the type of DefaultValueTypeCode, because
			// ShouldSerializeValueType and the designer default rely on the two matching.
			return typeof(object);
		}
	}

	/// <summary>
	/// Implements the operator ==.
	/// </summary>
	/// <param name="left">The left operand.</param>
	/// <param name="right">The right operand.</param>
	/// <returns>
	/// The result of the operator, i.e. true if both operands are equal as determined by the <see cref="Equals(object)" /> method,
	/// otherwise false.
	/// </returns>
	public static bool operator ==([CanBeNull] UADataBinding left, [CanBeNull] UADataBinding right)
	{
		// This calls the static object.Equals, which treats two null operands as equal and a
		// single null as unequal before delegating to the instance Equals.
		return Equals(left, right);
	}

	/// <summary>
	/// Implements the operator !=.
	/// </summary>
	/// <param name="left">The left operand.</param>
	/// <param name="right">The right operand.</param>
	/// <returns>
	/// The result of the operator, i.e. false if both operands are equal as determined by the <see cref="Equals(object)" /> method,
	/// otherwise true.
	/// </returns>
	public static bool operator !=([CanBeNull] UADataBinding left, [CanBeNull] UADataBinding right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataBinding" /> class, the instance being empty.
	/// </summary>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public UADataBinding()
	{
		_mappingKind = DefaultMappingKind;
		_mappingOperations = DefaultMappingOperations;

		// The constructor body does not set these fields itself. It relies on them already being
		// non-null by the time the body runs, which the assertions record.
		Contract.Assume(_indexRangeList != null);
		Contract.Assert(_monitoringParameters != null);
		Contract.Assert(_nodeDescriptor != null);
		Contract.Assert(_readParameters != null);
		Contract.Assert(_subscriptionParameters != null);
		Contract.Assert(ReadEventSource != null);
		Contract.Assert(ValueType != null);
		Contract.Assert(WriteEventSource != null);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataBinding" /> class as the copy constructor.
	/// </summary>
	/// <param name="dataBinding">The data binding.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public UADataBinding([NotNull] UADataBinding dataBinding)
		: base(dataBinding)
	{
		Contract.Requires<ArgumentNullException>(dataBinding != null, "dataBinding");

		// The mapping defaults are written first, then overwritten from the source binding below.
		// A field the copy misses therefore stays at its default rather than at zero.
		_mappingKind = DefaultMappingKind;
		_mappingOperations = DefaultMappingOperations;

		AttributeId = dataBinding.AttributeId;
		ValueType = dataBinding.ValueType;
		// Each reference-typed setting is copied into a new instance instead of being shared.
		// Editing the clone's nested objects then leaves the source binding untouched, and the
		// setters attach this instance's own change handlers.
		IndexRangeList = new UAIndexRangeList(dataBinding.IndexRangeList);
		MappingKind = dataBinding.MappingKind;
		MappingOperations = dataBinding.MappingOperations;
		NodeDescriptor = new UANodeDescriptor(dataBinding.NodeDescriptor);
		MonitoringParameters = new UAMonitoringParameters(dataBinding.MonitoringParameters);
		ReadEventSource = new EventSource(dataBinding.ReadEventSource);
		ReadParameters = new UAReadParameters(dataBinding.ReadParameters);
		SubscriptionParameters = new UASubscriptionParameters(dataBinding.SubscriptionParameters);
		WriteEventSource = new EventSource(dataBinding.WriteEventSource);

		Contract.Assert(_indexRangeList != null);
		Contract.Assert(_monitoringParameters != null);
		Contract.Assert(_nodeDescriptor != null);
		Contract.Assert(_readParameters != null);
		Contract.Assert(_subscriptionParameters != null);
		Contract.Assert(ReadEventSource != null);
		Contract.Assert(ValueType != null);
		Contract.Assert(WriteEventSource != null);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataBinding" /> class with the specified container.
	/// </summary>
	/// <param name="container">The container.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public UADataBinding([NotNull] IContainer container)
		: base(container)
	{
		Contract.Requires<ArgumentNullException>(container != null, "container");

		// This constructor sets only the mapping defaults. Every other field must already have
		// been filled before the body runs.
		_mappingKind = DefaultMappingKind;
		_mappingOperations = DefaultMappingOperations;

		Contract.Assume(_indexRangeList != null);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UADataBinding" /> class to the specified values.
	/// </summary>
	/// <param name="endpointDescriptor">Endpoint descriptor.</param>
	/// <param name="nodeDescriptor">Node descriptor.</param>
	/// <param name="attributeId">Attribute Id.</param>
	/// <param name="indexRangeList">List of index ranges for array dimensions.</param>
	/// <param name="monitoringParameters">Monitoring parameters.</param>
	/// <param name="subscriptionParameters">Subscription parameters.</param>
	/// <param name="readParameters">Parameters for reading.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
	public UADataBinding([NotNull] UAEndpointDescriptor endpointDescriptor,
		[NotNull] UANodeDescriptor nodeDescriptor,
		UAAttributeId attributeId,
		[NotNull] UAIndexRangeList indexRangeList,
		[NotNull] UAMonitoringParameters monitoringParameters,
		[NotNull] UASubscriptionParameters subscriptionParameters,
		[NotNull] UAReadParameters readParameters)
		: base(endpointDescriptor)
	{
		Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
		Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
		Contract.Requires<ArgumentNullException>(indexRangeList != null, "indexRangeList");
		Contract.Requires<ArgumentNullException>(monitoringParameters != null, "monitoringParameters");
		Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");
		Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");

		// The supplied parameter objects are stored as given, not copied. Changes the caller later
		// makes to them appear on this binding and are forwarded as prefixed property changes.
		_mappingKind = DefaultMappingKind;
		_mappingOperations = DefaultMappingOperations;

		AttributeId = attributeId;
		IndexRangeList = indexRangeList;
		NodeDescriptor = nodeDescriptor;
		MonitoringParameters = monitoringParameters;
		ReadParameters = readParameters;
		SubscriptionParameters = subscriptionParameters;

		Contract.Assert(_indexRangeList != null);
		Contract.Assert(_monitoringParameters != null);
		Contract.Assert(_nodeDescriptor != null);
		Contract.Assert(_readParameters != null);
		Contract.Assert(_subscriptionParameters != null);
		Contract.Assert(ReadEventSource != null);
		Contract.Assert(ValueType != null);
		Contract.Assert(WriteEventSource != null);
	}

	/// <summary>
	/// Attribute Id.
	/// </summary>
	/// <value>The value.</value>
	[Category("Binding")]
	[Description("Attribute Id. Identifies an attribute of a node.")]
	[DefaultValue(UAAttributeId.Value)]
	[PropertyBehavior(true)]
	public UAAttributeId AttributeId
	{
		get
		{
			return _attributeId;
		}
		set
		{
			UAAttributeId oldValue = _attributeId;
			// The field is written unconditionally, but a change notification is raised only when
			// the value actually changes.
			_attributeId = value;
			if (_attributeId != oldValue)
			{
				OnPropertyChanged("AttributeId");
			}
		}
	}

	/// <summary>
	/// Specifies the type that is used with the selected attribute, which depends on the value of <see cref="UADataBinding.AttributeId" />.
	/// With all attributes other than <see cref="UAAttributeId.Value" />, this is specified internally by the server.
	/// With <see cref="UAAttributeId.Value" />, this often specified as <see cref="UADataBinding.ValueType" />, but not always.
	/// </summary>
	/// <value>a <see cref="T:Type" /> value.</value>
	[Category("Binding")]
	[Description("Specifies the type that is used with the selected attribute.")]
	[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
	[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
	[NotNull]
	public System.Type AttributeType
	{
		get
		{
			Contract.Ensures(Contract.Result<System.Type>() != null);
			System.Type result;
			if (AttributeId != UAAttributeId.Value)
			{
				// For any attribute other than Value, the type comes from the attribute itself.
				// ValueType is used only for the Value attribute, so setting ValueTypeCode has no
				// effect on other attributes.
				result = AttributeId.GetAttributeType();
			}
			else
			{
				result = ValueType;
			}
			return result;
		}
	}

	/// <summary>
	/// The current mapping.
	/// </summary>
	/// <value>The value, or a null reference (<b>Nothing</b> in Visual Basic) if the binding not attached.</value>
	[Browsable(browsable: false)]
	[CanBeNull]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public UAClientDataMapping CurrentMapping
	{
		get
		{
			return (UAClientDataMapping)(base.CurrentMapping);
		}
	}

	/// <summary>
	/// List of index ranges for individual array dimensions.
	/// </summary>
	/// <value>The value.</value>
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
			Contract.Ensures(Contract.Result<UAIndexRangeList>() != null);
			return _indexRangeList;
		}
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		set
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");

			UAIndexRangeList oldValue = _indexRangeList;
			_indexRangeList = value;
			// Because the getter returns the field, this compares the new list with the old one
			// using the list type's != operator.
			if (IndexRangeList != oldValue)
			{
				OnPropertyChanged("IndexRangeList");
			}
		}
	}

	/// <summary>
	/// The kind of mapping for this OPC-UA data, e.g. a <see cref="UADataMappingKind.Value" />,
	/// <see cref="UADataMappingKind.SourceTimestamp" />, <see cref="UADataMappingKind.ErrorMessage" />, or other.
	/// </summary>
	/// <value>The value.</value>
	[Category("Binding")]
	[Description("The kind of mapping for this OPC-UA data, e.g. a Value, SourceTimestamp, ErrorMessage, or other.")]
	[DefaultValue(UADataMappingKind.Value)]
	[PropertyBehavior(true)]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SourceTimestamp")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ErrorMessage")]
	public UADataMappingKind MappingKind
	{
		get
		{
			return _mappingKind;
		}
		set
		{
			UADataMappingKind oldValue = _mappingKind;
			_mappingKind = value;
			if (_mappingKind != oldValue)
			{
				OnPropertyChanged("MappingKind");
			}
		}
	}

	/// <summary>
	/// The operations this binding will be involved in, such as <see cref="UADataMappingOperations.Read" />,
	/// <see cref="UADataMappingOperations.Write" />, <see cref="UADataMappingOperations.Subscribe" />.
	/// </summary>
	/// <value>The value.</value>
	[Category("Binding")]
	[Description("The operations this binding will be involved in, such as Read, Write, or Subscribe.")]
	[DefaultValue(UADataMappingOperations.ReadAndSubscribe)]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	public UADataMappingOperations MappingOperations
	{
		get
		{
			return _mappingOperations;
		}
		set
		{
			UADataMappingOperations oldValue = _mappingOperations;
			_mappingOperations = value;
			if (_mappingOperations != oldValue)
			{
				OnPropertyChanged("MappingOperations");
			}
		}
	}

	/// <summary>
	/// OPC-UA monitoring parameters, such as the sampling interval, to be used for this binding.
	/// </summary>
	/// <value>The value.</value>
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
			Contract.Ensures(Contract.Result<UAMonitoringParameters>() != null);
			return _monitoringParameters;
		}
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		set
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");

			// The handler is unhooked from the old object before the field is replaced. Without
			// this step, the old instance would keep raising prefixed change notifications on this
			// binding after it was swapped out. The null check covers the very first assignment,
			// when the field is still unset.
			UAMonitoringParameters oldValue = _monitoringParameters;
			// Unsubscribe from the event on "old" object
			if (ObjectUtilities.IsNotNull(_monitoringParameters))
			{
				_monitoringParameters.PropertyChanged -= MonitoringParametersOnPropertyChanged;
			}
			_monitoringParameters = value;
			// Subscribe to the event on "new" object
			_monitoringParameters.PropertyChanged += MonitoringParametersOnPropertyChanged;
			// The comparison runs after the handler is attached. A change notification fires only
			// when the new object differs from the old one, while the handler is attached whether
			// or not it differs.
			if (MonitoringParameters != oldValue)
			{
				OnPropertyChanged("MonitoringParameters");
			}
		}
	}

	/// <summary>
	/// Contains information necessary to identify a node in OPC address space.
	/// </summary>
	/// <value>The value.</value>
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
			Contract.Ensures(Contract.Result<UANodeDescriptor>() != null);
			return _nodeDescriptor;
		}
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		set
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");

			// The same unhook, replace and rehook order as MonitoringParameters applies here. A
			// nested change then surfaces as "NodeDescriptor.<name>" on this binding, and only for
			// the object currently held.
			UANodeDescriptor oldValue = _nodeDescriptor;
			// Unsubscribe from the event on "old" object
			if (ObjectUtilities.IsNotNull(_nodeDescriptor))
			{
				_nodeDescriptor.PropertyChanged -= NodeDescriptorOnPropertyChanged;
			}
			_nodeDescriptor = value;
			// Subscribe to the event on "new" object
			_nodeDescriptor.PropertyChanged += NodeDescriptorOnPropertyChanged;
			if (NodeDescriptor != oldValue)
			{
				OnPropertyChanged("NodeDescriptor");
			}
		}
	}

	/// <summary>
	/// Event triggered by this source executes the <b>Read</b> operation.
	/// </summary>
	/// <value>The value.</value>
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
			Contract.Ensures(Contract.Result<EventSource>() != null);
			return _readEventSource;
		}
		set
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");

			// Unlike the other parameter properties, this setter raises no PropertyChanged and
			// hooks no events. The event source is consumed only when MakeLinks runs.
			_readEventSource = value;
		}
	}

	/// <summary>
	/// Parameters for OPC-UA reading, such as the maximum age of the value.
	/// </summary>
	/// <value>The value.</value>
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
			Contract.Ensures(Contract.Result<UAReadParameters>() != null);
			return _readParameters;
		}
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		set
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");

			// The same unhook, replace and rehook order applies, so only the current
			// ReadParameters instance forwards its changes.
			UAReadParameters oldValue = _readParameters;
			// Unsubscribe from the event on "old" object
			if (ObjectUtilities.IsNotNull(_readParameters))
			{
				_readParameters.PropertyChanged -= ReadParametersOnPropertyChanged;
			}
			_readParameters = value;
			// Subscribe to the event on "new" object
			_readParameters.PropertyChanged += ReadParametersOnPropertyChanged;
			if (ReadParameters != oldValue)
			{
				OnPropertyChanged("ReadParameters");
			}
		}
	}

	/// <summary>
	/// OPC-UA subscription parameters, such as the publishing interval, to be used for this binding.
	/// </summary>
	/// <value>The value.</value>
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
			Contract.Ensures(Contract.Result<UASubscriptionParameters>() != null);
			return _subscriptionParameters;
		}
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		set
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");

			// The same unhook, replace and rehook order applies, so only the current
			// SubscriptionParameters instance forwards its changes.
			UASubscriptionParameters oldValue = _subscriptionParameters;
			// Unsubscribe from the event on "old" object
			if (ObjectUtilities.IsNotNull(_subscriptionParameters))
			{
				_subscriptionParameters.PropertyChanged -= SubscriptionParametersOnPropertyChanged;
			}
			_subscriptionParameters = value;
			// Subscribe to the event on "new" object
			_subscriptionParameters.PropertyChanged += SubscriptionParametersOnPropertyChanged;
			if (SubscriptionParameters != oldValue)
			{
				OnPropertyChanged("SubscriptionParameters");
			}
		}
	}

	/// <summary>
	/// Specifies the type that should be used with the With <see cref="UAAttributeId.Value" /> attribute.
	/// </summary>
	/// <value>a <see cref="T:Type" /> value.</value>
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
			Contract.Ensures(Contract.Result<System.Type>() != null);
			return _valueType;
		}
		private set
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");

			// The setter is private, so ValueType changes only through ValueTypeCode, the
			// constructors or Construct. It raises no change notification of its own.
			_valueType = value;
		}
	}

	/// <summary>
	/// Specifies the type code that should be used with the <see cref="UAAttributeId.Value" /> attribute.
	/// </summary>
	/// <value>A <see cref="TypeCode" /> value.</value>
	[Category("Binding")]
	[Description("Specifies the type code that should be used with the Value attribute.")]
	[DefaultValue(TypeCode.Object)]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
	public TypeCode ValueTypeCode
	{
		get
		{
			// This is derived from ValueType on every read and is not stored separately. The
			// designer default of TypeCode.Object matches DefaultValueType, which is
			// typeof(object).
			return TypeCodeUtilities.FromType(ValueType);
		}
		set
		{
			// TypeCode.Empty is rejected because it has no corresponding CLR type. For any other
			// code, GetTypeNonNull keeps ValueType non-null. For example, TypeCode.Object maps
			// back to typeof(object), the default.
			Contract.Requires(value != TypeCode.Empty, "The type code must not be empty.");

			ValueType = TypeCodeUtilities.GetTypeNotNull(value);
		}
	}

	/// <summary>
	/// Event triggered by this source executes the <b>Write</b> operation.
	/// </summary>
	/// <value>The value.</value>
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
			Contract.Ensures(Contract.Result<EventSource>() != null);
			return _writeEventSource;
		}
		set
		{
			Contract.Requires<ArgumentNullException>(value != null, "value");

			_writeEventSource = value;
		}
	}

	/// <summary>
	/// Determines whether the specified object is equal to itself.
	/// </summary>
	/// <param name="other">The other.</param>
	/// <returns>
	/// Returns <see langword="true" /> if the specified object is equal to itself, otherwise false.
	/// </returns>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public bool Equals([CanBeNull] UADataBinding other)
	{
		bool result;

		// Equals compares the nested parameter objects by their own Equals, not by reference. Two
		// separately built bindings with the same settings are therefore equal, even though each
		// holds its own copies.
		if (other == null)
		{
			result = false;
		}
		else if (base.Equals(other) &&
			_attributeId == other._attributeId &&
			_indexRangeList.Equals(other._indexRangeList) &&
			_monitoringParameters.Equals(other._monitoringParameters) &&
			_nodeDescriptor.Equals(other._nodeDescriptor) &&
			_mappingKind == other._mappingKind &&
			_mappingOperations == other._mappingOperations &&
			_readParameters.Equals(other._readParameters) &&
			_subscriptionParameters.Equals(other._subscriptionParameters) &&
			ReadEventSource.Equals(other.ReadEventSource) &&
			ValueType == other.ValueType &&
			WriteEventSource.Equals(other.WriteEventSource))
		{
			result = true;
		}
		else
		{
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Executes the <b>Read</b> operation.
	/// </summary>
	public void ExecuteRead()
	{
		// Both the attached state and a current mapper are required. CurrentMapping is cast from
		// the base mapping, so it must be a UAClientDataMapping for the read to receive a valid
		// element.
		Contract.Requires(IsAttached, "The OPC-UA data binding must be attached in order to execute the Read operation.");
		Contract.Requires<InvalidOperationException>(CurrentMapper != null, Resource1.UADataBinding_ExecuteRead_CurrentMapper_Null);

		// The single mapping is wrapped in a one-element array because the mapper's Read works on
		// a collection of mappings.
		CurrentMapper.Read(new UAClientDataMapping[] { CurrentMapping });
	}

	/// <summary>
	/// Executes the <b>Write</b> operation.
	/// </summary>
	public void ExecuteWrite()
	{
		Contract.Requires(IsAttached, "The OPC-UA data binding must be attached in order to execute the Write operation.");
		Contract.Requires<InvalidOperationException>(CurrentMapper != null, Resource1.UADataBinding_ExecuteWrite_CurrentMapper_Null);

		// The single mapping is wrapped in a one-element array because the mapper's Write works on
		// a collection of mappings.
		CurrentMapper.Write(new UAClientDataMapping[] { CurrentMapping });
	}

	/// <summary>
	/// When overridden in the derived class, returns a plug-in specific textual description of the OPC node/item this binding uses.
	/// </summary>
	/// <returns>A string containing the description.</returns>
	public override string GetMappingDescription(string format, IFormatProvider formatProvider)
	{
		Contract.Ensures(Contract.Result<string>() != null);

		// The result has the form "Kind (Operations)", for example "Value (ReadAndSubscribe)" with
		// the defaults.
		return MappingKind + @" (" + MappingOperations + @")";
	}

	/// <summary>
	/// When overridden in the derived class, returns a plug-in specific textual description of the OPC node/item this binding uses.
	/// </summary>
	/// <returns>A string containing the description.</returns>
	public override string GetSourceDescription(string format, IFormatProvider formatProvider)
	{
		Contract.Ensures(Contract.Result<string>() != null);

		string result;
		UANodeDescriptor nodeDescriptor = NodeDescriptor;
		// If there is no node descriptor, an empty string is returned, so the result is never
		// null.
		result = ObjectUtilities.IsNotNull(nodeDescriptor) ? nodeDescriptor.ToString() : "";
		return result;
	}

	object ICloneable.Clone()
	{
		Contract.Ensures(Contract.Result<object>() != null);
		return Clone();
	}

	/// <summary>
	/// Constructs the component.
	/// </summary>
	protected override void Construct()
	{
		// The base is constructed first, then each property is reset through its setter. This way
		// the nested parameter objects get their change handlers attached, and no field is left
		// null before the assertions.
		base.Construct();

		AttributeId = DefaultAttributeId;
		ValueType = DefaultValueType;
		ResetIndexRangeList();
		ResetMonitoringParameters();
		ResetNodeDescriptor();
		ResetReadEventSource();
		ResetReadParameters();
		ResetSubscriptionParameters();
		ResetWriteEventSource();

		Contract.Assert(_indexRangeList != null);
		Contract.Assert(_monitoringParameters != null);
		Contract.Assert(_nodeDescriptor != null);
		Contract.Assert(_readParameters != null);
		Contract.Assert(_subscriptionParameters != null);
		Contract.Assert(ReadEventSource != null);
		Contract.Assert(ValueType != null);
		Contract.Assert(WriteEventSource != null);
	}

	/// <summary>
	/// When overridden in a derived class, creates the mapping object corresponding this this binding object.
	/// </summary>
	/// <returns>The mapping object instance.</returns>
	protected override AbstractMapping CreateMapping()
	{
		Contract.Ensures(Contract.Result<AbstractMapping>() != null);
		// The mapping is built from AttributeType, not ValueType. For a non-Value attribute, the
		// attribute's own type therefore wins over any configured value type.
		return new UAClientDataMapping(AttributeType, MappingKind, MappingOperations);
	}

	/// <summary>
	/// When overridden in a derived class, creates the object with configuration necessary to be able to
	/// create a mapping corresponding to this binding (mapping source object).
	/// </summary>
	/// <returns>The mapping source object instance.</returns>
	protected override AbstractMappingSource CreateMappingSource()
	{
		Contract.Ensures(Contract.Result<AbstractMappingSource>() != null);
		// The source snapshot takes the current property objects. Which settings a mapping sees
		// depends on when this is called relative to later edits.
		AbstractMappingSource result = new UAClientDataMappingSource(EndpointDescriptor, NodeDescriptor, AttributeId, IndexRangeList,
			MonitoringParameters, SubscriptionParameters, ReadParameters);
		return result;
	}

	/// <summary>
	/// When overridden in the derived class, compares this object to another object for equality.
	/// </summary>
	/// <param name="obj">The object to be compared.</param>
	/// <returns>
	/// Returns <see langword="true" /> if the specified object is equal to itself, otherwise false.
	/// </returns>
	protected override bool Equals2(object obj)
	{
		bool result;

		if (obj == null)
		{
			result = false;
		}
		else if (this == obj)
		{
			result = true;
		}
		else if (obj.GetType() != GetType())
		{
			result = false;
		}
		else
		{
			result = Equals((UADataBinding)obj);
		}
		return result;
	}

	/// <summary>
	/// When overridden in the derived class, returns a hash code that is suitable for this object.
	/// </summary>
	/// <returns>
	/// Returns a 32-bit hash code.
	/// </returns>
	protected override int GetHashCode2()
	{
		int result = base.GetHashCode2();
		unchecked
		{
			// The hash combines the base hash with every field that Equals compares, in the same
			// order. The multiply by 397 inside unchecked lets the value wrap around instead of
			// throwing. If you add a field to Equals, add it here too, or equal bindings could
			// hash differently.
			result = (result * 397) ^ (int)_attributeId;
			result = (result * 397) ^ _indexRangeList.GetHashCode();
			result = (result * 397) ^ _monitoringParameters.GetHashCode();
			result = (result * 397) ^ _nodeDescriptor.GetHashCode();
			result = (result * 397) ^ (int)_mappingKind;
			result = (result * 397) ^ (int)_mappingOperations;
			result = (result * 397) ^ _readParameters.GetHashCode();
			result = (result * 397) ^ _subscriptionParameters.GetHashCode();
			result = (result * 397) ^ ReadEventSource.GetHashCode();
			result = (result * 397) ^ ValueType.GetHashCode();
			result = (result * 397) ^ WriteEventSource.GetHashCode();
		}
		return result;
	}

	/// <summary>
	/// When overridden in a derived class, makes links as an <see cref="T:Binder" />'s "provider" or "target".
	/// </summary>
	/// <param name="binder">The binder.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected override void MakeLinks([NotNull] BinderBase binder, bool make)
	{
		Contract.Requires<ArgumentNullException>(binder != null, "binder");

		// The base links run first, then the read and write event sources are linked to their
		// handlers. Passing make as false undoes the same links, so both calls must use the same
		// event sources.
		base.MakeLinks(binder, make);

		// A trigger raised by a linked component runs ExecuteRead. The preconditions in
		// ExecuteRead still apply, so a trigger while the binding is detached fails its contract.
		binder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
		binder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
	}

	/// <summary>
	/// Clones this instance and returns a clone of it.
	/// </summary>
	/// <returns>A new object that is a copy of this instance.</returns>
	[NotNull]
	[SuppressMessage("Microsoft.Reliability", "CA2000")]
	private UADataBinding Clone()
	{
		Contract.Ensures(Contract.Result<UADataBinding>() != null);
		// Clone goes through the copy constructor, so nested parameter objects and event sources
		// are copied deeply rather than shared.
		return new UADataBinding(this);
	}

	// Event handler for when "sub-event" happens on the Actual object.
	// In this case, self-raise the "proper" event (this one has "sub-name")
	private void MonitoringParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		Contract.Requires<ArgumentNullException>(sender != null, "sender");
		Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");
		// A nested change is re-raised with the parent property name as a prefix. For example, a
		// change to a property named SamplingInterval is re-raised as
		// "MonitoringParameters.SamplingInterval".
		OnPropertyChanged("MonitoringParameters." + propertyChangedEventArgs.PropertyName);
	}

	// Event handler for when "sub-event" happens on the Actual object.
	// In this case, self-raise the "proper" event (this one has "sub-name")
	private void NodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		Contract.Requires<ArgumentNullException>(sender != null, "sender");
		Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");
		OnPropertyChanged("NodeDescriptor." + propertyChangedEventArgs.PropertyName);
	}

	/// <summary>
	/// Enhances the EventHandler for Read.
	/// </summary>
	private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
	{
		Contract.Requires<ArgumentNullException>(sender != null, "sender");
		Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");
		// These repeat ExecuteRead's requirements so that a failure is reported at the handler
		// with its own message.
		Contract.Requires(IsAttached, "The OPC-UA data binding must be attached in the event handler for Read.");
		Contract.Requires<InvalidOperationException>(CurrentMapper != null, Resource1.UADataBinding_ReadEventHandler_CurrentMapper_Null);

		ExecuteRead();
	}

	// Event handler for when "sub-event" happens on the Actual object.
	// In this case, self-raise the "proper" event (this one has "sub-name")
	private void ReadParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		Contract.Requires<ArgumentNullException>(sender != null, "sender");
		Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");
		OnPropertyChanged("ReadParameters." + propertyChangedEventArgs.PropertyName);
	}

	// Event handler for when "sub-event" happens on the Actual object.
	// In this case, self-raise the "proper" event (this one has "sub-name")
	private void SubscriptionParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		Contract.Requires<ArgumentNullException>(sender != null, "sender");
		Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");
		OnPropertyChanged("SubscriptionParameters." + propertyChangedEventArgs.PropertyName);
	}

	/// <summary>
	/// Enhances the EventHandler for Write.
	/// </summary>
	private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
	{
		Contract.Requires<ArgumentNullException>(sender != null, "sender");
		Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");
		// These repeat ExecuteWrite's requirements so that a failure is reported at the handler
		// with its own message.
		Contract.Requires(IsAttached, "The OPC-UA data binding must be attached in the event handler for Write.");
		Contract.Requires<InvalidOperationException>(CurrentMapper != null, Resource1.UADataBinding_WriteEventHandler_CurrentMapper_Null);

		ExecuteWrite();
	}

	private void ResetIndexRangeList()
	{
		Contract.Ensures(_indexRangeList != null);
		// A fresh copy of the shared empty default is assigned, so editing this list never alters
		// the static default shared by all bindings.
		IndexRangeList = new UAIndexRangeList(DefaultIndexRangeList);
	}

	// BE CAREFUL HERE: Subscribe and unsubscribe happen through "properties" intentionally,
	// because of Reset() that must act on the Actual objects!
	private void ResetNodeDescriptor()
	{
		// A copy of the shared default is assigned through the property, so the handler is
		// attached to this binding's own instance and the static default is never mutated.
		NodeDescriptor = new UANodeDescriptor(DefaultNodeDescriptor);
	}

	// BE CAREFUL HERE: Subscribe and unsubscribe happen through "properties" intentionally,
	// because of Reset() that must act on the Actual objects!
	private void ResetMonitoringParameters()
	{
		// A copy of the shared default is assigned through the property, so the static default
		// stays unchanged.
		MonitoringParameters = new UAMonitoringParameters(DefaultMonitoringParameters);
	}

	private void ResetReadEventSource()
	{
		// A new empty event source is created each time, so two bindings never share one.
		ReadEventSource = new EventSource();
	}

	// BE CAREFUL HERE: Subscribe and unsubscribe happen through "properties" intentionally,
	// because of Reset() that must act on the Actual objects!
	private void ResetReadParameters()
	{
		ReadParameters = new UAReadParameters(DefaultReadParameters);
	}

	// BE CAREFUL HERE: Subscribe and unsubscribe happen through "properties" intentionally,
	// because of Reset() that must act on the Actual objects!
	private void ResetSubscriptionParameters()
	{
		SubscriptionParameters = new UASubscriptionParameters(DefaultSubscriptionParameters);
	}

	private void ResetValueType()
	{
		ValueType = DefaultValueType;
	}

	private void ResetWriteEventSource()
	{
		WriteEventSource = new EventSource();
	}

	private bool ShouldSerializeIndexRangeList()
	{
		// This compares against the shared default instance through the type's != operator. The
		// reset methods above store copies of that default rather than the default itself.
		return (IndexRangeList != DefaultIndexRangeList);
	}

	private bool ShouldSerializeNodeDescriptor()
	{
		return (NodeDescriptor != DefaultNodeDescriptor);
	}

	private bool ShouldSerializeMonitoringParameters()
	{
		return (MonitoringParameters != DefaultMonitoringParameters);
	}

	private bool ShouldSerializeReadEventSource()
	{
		// An event source is written out only when it is linked to something. An empty one is left
		// out of designer serialization.
		return (!ReadEventSource.IsNull);
	}

	private bool ShouldSerializeReadParameters()
	{
		return (ReadParameters != DefaultReadParameters);
	}

	private bool ShouldSerializeSubscriptionParameters()
	{
		return (SubscriptionParameters != DefaultSubscriptionParameters);
	}

	private bool ShouldSerializeValueType()
	{
		// Only a value type other than typeof(object) is serialized.
		return (ValueType != DefaultValueType);
	}

	private bool ShouldSerializeWriteEventSource()
	{
		return (!WriteEventSource.IsNull);
	}

	/// <summary>
	/// Every reference field of the binding must be non-null at all times. Each setter rejects
	/// null, and Construct fills every field, so the getters can promise a non-null result without
	/// checking.
	/// </summary>
	[ContractInvariantMethod]
	private void ObjectInvariant()
	{
		Contract.Invariant(DefaultIndexRangeList != null);
		Contract.Invariant(DefaultMonitoringParameters != null);
		Contract.Invariant(DefaultNodeDescriptor != null);
		Contract.Invariant(DefaultReadParameters != null);
		Contract.Invariant(DefaultSubscriptionParameters != null);
		Contract.Invariant(_indexRangeList != null);
		Contract.Invariant(_monitoringParameters != null);
		Contract.Invariant(_nodeDescriptor != null);
		Contract.Invariant(_readEventSource != null);
		Contract.Invariant(_readParameters != null);
		Contract.Invariant(_subscriptionParameters != null);
		Contract.Invariant(_valueType != null);
		Contract.Invariant(_writeEventSource != null);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UAAttributeId _attributeId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UAIndexRangeList _indexRangeList;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UAMonitoringParameters _monitoringParameters;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UANodeDescriptor _nodeDescriptor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UADataMappingKind _mappingKind;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UADataMappingOperations _mappingOperations;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private EventSource _readEventSource;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UAReadParameters _readParameters;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UASubscriptionParameters _subscriptionParameters;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private System.Type _valueType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private EventSource _writeEventSource;
}
