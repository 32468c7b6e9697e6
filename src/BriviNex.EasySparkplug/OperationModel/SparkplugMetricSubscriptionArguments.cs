using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasySparkplug.OperationModel
{

#region Supporting Declarations

/// <summary>
/// Represents a parameter of a Sparkplug metric subscription operation.
/// </summary>
#endregion
[Serializable]
[DisplayName("Sparkplug Metric Subscription Arguments")]
[ExceptionContractAnnotation(isPureMethod: true)]
public class SparkplugMetricSubscriptionArguments : SparkplugSubscriptionArguments
{
	#region Constructors / destructor / finalizer

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class.
	/// </summary>
	/// <threadsafety static="true" instance="false" />
	[ThrowsNothing]
	public SparkplugMetricSubscriptionArguments()
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class
	/// with specified parameter values.
	/// </summary>
	/// <param name="componentTypes">The parameter value to set.</param>
	/// <param name="hostDescriptor">The parameter value to set.</param>
	/// <param name="groupId">The parameter value to set.</param>
	/// <param name="edgeNodeId">The parameter value to set.</param>
	/// <param name="deviceId">The parameter value to set.</param>
	/// <param name="metricName">The parameter value to set.</param>
	/// <exception cref="ArgumentNullException">The <c>hostDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>groupId</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>edgeNodeId</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>deviceId</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>metricName</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugMetricSubscriptionArguments(SparkplugComponentTypes componentTypes,
	                                            [NotNull] SparkplugHostDescriptor hostDescriptor,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
		: base(componentTypes,
		       Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
		       Always.PassThroughNonNull(groupId, nameof(groupId)),
		       Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
		       Always.PassThroughNonNull(deviceId, nameof(deviceId)),
		       Always.PassThroughNonNull(metricName, nameof(metricName)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class
	/// with specified parameter values.
	/// </summary>
	/// <param name="deviceDescriptor">The descriptor to use to determine component type, host, group id, edge node id, and device id.</param>
	/// <param name="metricName">The parameter value to set.</param>
	/// <exception cref="ArgumentNullException">The <c>deviceDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>metricName</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugMetricSubscriptionArguments([NotNull] SparkplugDeviceDescriptor deviceDescriptor,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
		: base(Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)),
		       Always.PassThroughNonNull(metricName, nameof(metricName)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class
	/// with specified parameter values.
	/// </summary>
	/// <param name="edgeNodeDescriptor">The descriptor to use to determine component type, host, group id, and edge node id.</param>
	/// <param name="metricName">The parameter value to set.</param>
	/// <exception cref="ArgumentNullException">The <c>edgeNodeDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>metricName</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugMetricSubscriptionArguments([NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
		: base(Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)),
		       Always.PassThroughNonNull(metricName, nameof(metricName)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class
	/// with specified parameter values.
	/// </summary>
	/// <param name="hostDescriptor">The descriptor to use to determine the host.</param>
	/// <param name="deviceDescriptor">The descriptor to use to determine component type, group id, edge node id, and device id.</param>
	/// <param name="metricName">The parameter value to set.</param>
	/// <exception cref="ArgumentNullException">The <c>hostDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>deviceDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>metricName</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugMetricSubscriptionArguments([NotNull] SparkplugHostDescriptor hostDescriptor,
	                                            [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
		: base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
		       Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)),
		       Always.PassThroughNonNull(metricName, nameof(metricName)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class
	/// with specified parameter values.
	/// </summary>
	/// <param name="hostDescriptor">The descriptor to use to determine the host.</param>
	/// <param name="edgeNodeDescriptor">The descriptor to use to determine component type, group id, and edge node id.</param>
	/// <param name="metricName">The parameter value to set.</param>
	/// <exception cref="ArgumentNullException">The <c>hostDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>edgeNodeDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>metricName</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugMetricSubscriptionArguments([NotNull] SparkplugHostDescriptor hostDescriptor,
	                                            [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
		: base(Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
		       Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)),
		       Always.PassThroughNonNull(metricName, nameof(metricName)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class
	/// with specified parameter values.
	/// </summary>
	/// <param name="arguments">The parameter value to set.</param>
	/// <exception cref="ArgumentNullException">The <c>arguments</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugMetricSubscriptionArguments([NotNull] SparkplugMetricSubscriptionArguments arguments)
		: base(Always.PassThroughNonNull(arguments, nameof(arguments)))
	{
		// The base copy constructor copies only base state, so both filters are copied here. The
		// conversion constructor from SparkplugSubscriptionArguments does not do this, so a
		// converted object keeps the default filters.
		HistoricalFilter = arguments.HistoricalFilter;
		TransientFilter = arguments.TransientFilter;
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class
	/// with specified arguments object. This constructor may be used to convert a more general
	/// arguments object into this specific one.
	/// </summary>
	/// <param name="arguments">An object to copy the arguments values from.</param>
	/// <exception cref="ArgumentNullException">The <c>arguments</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugMetricSubscriptionArguments([NotNull] SparkplugSubscriptionArguments arguments)
		: base(Always.PassThroughNonNull(arguments, nameof(arguments)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugMetricSubscriptionArguments class
	/// with serialized data.
	/// </summary>
	/// <param name="info">The information about what to serialize.</param>
	/// <param name="context">The streaming context.</param>
	/// <exception cref="ArgumentNullException">The <c>info</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="System.Runtime.Serialization.SerializationException">An error occurred when deserializing an instance. The source information is invalid.</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	[ThrowsAttribute(typeof(global::System.Runtime.Serialization.SerializationException))]
	protected SparkplugMetricSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// These keys come from nameof, so they must match the keys written in GetObjectData.
		// Renaming either property changes the key, and data serialized under the old name can no
		// longer be read.
		HistoricalFilter = info.GetObject<BooleanFilter>(nameof(HistoricalFilter));
		TransientFilter = info.GetObject<BooleanFilter>(nameof(TransientFilter));
	}

	#endregion Constructors / destructor / finalizer

	#region Equality Operators

	/// <summary>
	/// Tests whether the left argument represents the same C# value as the right argument.
	/// </summary>
	/// <param name="left">The argument set on the left of the == operator.</param>
	/// <param name="right">The argument set on the right of the == operator.</param>
	/// <returns>
	/// <see langword="true" /> if both arguments have the same value;
	/// <see langword="false" /> otherwise.
	/// </returns>
	[ThrowsNothing]
	public static bool operator == ([CanBeNull] SparkplugMetricSubscriptionArguments left, [CanBeNull] SparkplugMetricSubscriptionArguments right)
	{
		// The static object.Equals returns true when both sides are null and false when only one
		// is null. Otherwise it calls the virtual Equals(object), so the operator never
		// dereferences a null operand.
		return Equals(left, right);
	}

	/// <summary>
	/// Tests whether the left argument represents a different C# value than the right argument.
	/// </summary>
	/// <param name="left">The argument set on the left of the != operator.</param>
	/// <param name="right">The argument set on the right of the != operator.</param>
	/// <returns>
	/// <see langword="true" /> if both arguments have different values;
	/// <see langword="false" /> otherwise.
	/// </returns>
	[ThrowsNothing]
	public static bool operator != ([CanBeNull] SparkplugMetricSubscriptionArguments left, [CanBeNull] SparkplugMetricSubscriptionArguments right)
	{
		// This is defined as the exact negation of ==, so the two operators can never disagree.
		return !Equals(left, right);
	}

	#endregion Equality Operators

	#region Public Instance Properties

	/// <summary>
	/// Filter value defining how the subscription handles historical data.
	/// </summary>
	[Description("Determines how the subscription handles historical data.")]
	[DisplayName("Historical Filter")]
	[DefaultValue(DefaultHistoricalFilter)]
	[PropertyBehaviorAttribute(invalidators: true)]
	public BooleanFilter HistoricalFilter
	{
		[ThrowsNothing]
		get { return FHistoricalFilter; }
		[ThrowsAttribute(typeof(InvalidEnumArgumentException))]
		set { FHistoricalFilter = value; }
	}

	/// <summary>
	/// Filter value defining how the subscription handles transient data.
	/// </summary>
	[Description("Determines how the subscription handles transient data.")]
	[DisplayName("Transient Filter")]
	[DefaultValue(DefaultTransientFilter)]
	[PropertyBehaviorAttribute(invalidators: true)]
	public BooleanFilter TransientFilter
	{
		[ThrowsNothing]
		get { return FTransientFilter; }
		[ThrowsAttribute(typeof(InvalidEnumArgumentException))]
		set { FTransientFilter = value; }
	}

	#endregion Public Instance Properties

	#region Equality and Hash Code Support

	#region Public Instance Methods

	/// <summary>
	/// Determines whether the specified object has the same value as the current object.
	/// </summary>
	/// <param name="obj">The object to test for equality with the current object.</param>
	/// <returns>
	/// <see langword="true" /> if the argument's value is equal to the current object's value, and
	/// <see langword="false" /> otherwise.
	/// </returns>
	/// <remarks>
	/// The comparison also returns <see langword="false" /> when the specified object is <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).
	/// </remarks>
	/// <threadsafety static="true" instance="false" />
	[MustUseReturnValue, ThrowsNothing]
	public override bool Equals(object obj)
	{
		// The checks run in order: null, same reference, then exact type. The cast below relies on
		// the type check passing first.
		if (obj == null)
			return false;

		if (ReferenceEquals(this, obj))
			return true;

		// An exact GetType comparison is used instead of an "is" test. A derived instance
		// therefore never equals a base instance, which keeps equality symmetric when subclasses
		// add fields.
		if (obj.GetType() != GetType())
			return false;

		return Equals((SparkplugMetricSubscriptionArguments)obj);
	}

	/// <summary>
	/// Returns the hash code of the current object.
	/// </summary>
	/// <returns>The hash code of the current object.</returns>
	/// <threadsafety static="true" instance="false" />
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// The filters are compared in Equals but left out of the hash. This stays consistent
		// because equal objects must also pass base.Equals, as long as the base hash uses only
		// base-compared state. Objects that differ only in their filters share a hash code.
		return base.GetHashCode();
	}

	#endregion Public Instance Methods

	#endregion Equality and Hash Code Support

	#region ICloneable Members

	/// <summary>
	/// Returns a copy of the object.
	/// </summary>
	/// <returns>A copy of the object.</returns>
	/// <threadsafety static="true" instance="false" />
	[ThrowsNothing]
	public override object Clone()
	{
		// The copy always has the runtime type SparkplugMetricSubscriptionArguments. A subclass
		// with extra state needs its own Clone override to keep its type and fields.
		return DeepClone();
	}

	#endregion ICloneable Members

	#region ISerializable Support

	/// <summary>
	/// Populates a SerializationInfo with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The information to populate.</param>
	/// <param name="context">The destination for this serialization.</param>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The null check runs before the base call, so a null info is reported under this method's
		// parameter name.
		Always.RequiresNotNull(info, nameof(info));

		// Put data to the bag
		base.GetObjectData(info, context);

		// Custom serialization by hand
		info.AddValue(nameof(HistoricalFilter), HistoricalFilter);
		// The keys written here must match the ones read by the deserialization constructor. Add
		// any new declared property in both places.
		info.AddValue(nameof(TransientFilter), TransientFilter);
	}

	#endregion ISerializable Support

	#region Private Instance Methods

	/// <summary>
	/// Determines whether the specified object has the same value as the current object.
	/// </summary>
	/// <param name="other">The object set on the right of the == operator.</param>
	/// <returns>
	/// <see langword="true" /> if both objects have the same value; <see langword="false" /> otherwise.
	/// </returns>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	protected bool Equals([NotNull] SparkplugMetricSubscriptionArguments other)
	{
		// Equals(object) reaches this method only after its null and type checks. A direct call
		// with null throws instead of returning false.
		Always.RequiresNotNull(other, nameof(other));

		// The base comparison runs first, and the && chain stops at the first difference, so the
		// filters are compared only when base state matches.
		return
		    // Base class method
		    base.Equals(other)

		    // Equality of all declared properties (not derived from other properties)
		    && (HistoricalFilter == other.HistoricalFilter)
		    && (TransientFilter == other.TransientFilter)
		    ;
	}

	/// <summary>
	/// Tests whether the match condition is satisfied.
	/// </summary>
	[ThrowsNothing]
	internal bool Match(bool isHistorical, bool isTransient)
	{
	    // Both flags must pass their own filter. A message is rejected as soon as either filter
	    // fails, and the transient filter is then not consulted.
	    if (!HistoricalFilter.Pass(isHistorical))
	        return false;
		if (!TransientFilter.Pass(isTransient))
			return false;
		return true;
	}

	/// <summary>
	/// Tests whether the match condition is satisfied.
	/// </summary>
	/// <returns><see langword="true" /> if there is a match, <see langword="false" /> otherwise.</returns>
	[ThrowsNothing]
	internal bool Match(SparkplugComponentTypes componentType, [NotNull, ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))] string groupId, [NotNull, ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))] string edgeNodeId, [NotNull, ValueDomain(typeof(ValueDomains.SparkplugDeviceIdValueDomain))] string deviceId, [NotNull, ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))] string metricName, bool isHistorical, bool isTransient)
	{
		// The flag filters are checked before the component and name match. A message rejected by
		// its flags never reaches the string comparisons.
		if (!Match(isHistorical, isTransient))
			return false;
		return Match(componentType, groupId, edgeNodeId, deviceId, metricName);
	}
	#endregion Private Instance Methods

	#region Private Instance Methods

	/// <summary>
	/// Performs a deep copy of the operation arguments.
	/// </summary>
	/// <returns>A copy of the operation arguments</returns>
	[NotNull]
	[ThrowsNothing]
	private SparkplugMetricSubscriptionArguments DeepClone()
	{
		// The copy goes through the copy constructor, so base state and both filters are copied
		// together.
		return new SparkplugMetricSubscriptionArguments(this);
	}

	#endregion Private Instance Methods

	#region Private Instance Fields

	/// <summary>
	/// The declared default value of the <see cref="HistoricalFilter" /> parameter.
	/// </summary>
	public const BooleanFilter DefaultHistoricalFilter = default(BooleanFilter);
	/// <summary>
	/// The declared default value of the <see cref="TransientFilter" /> parameter.
	/// </summary>
	public const BooleanFilter DefaultTransientFilter = default(BooleanFilter);

	/// <summary>
	/// Fields start at default(BooleanFilter), which equals DefaultHistoricalFilter and
	/// DefaultTransientFilter. A fresh instance therefore matches the DefaultValue attributes on
	/// the properties.
	/// </summary>
	private BooleanFilter FHistoricalFilter;
	private BooleanFilter FTransientFilter;

	#endregion Private Instance Fields
}
}
