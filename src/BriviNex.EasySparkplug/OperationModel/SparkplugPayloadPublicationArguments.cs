using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasySparkplug.OperationModel
{

#region Supporting Declarations

/// <summary>
/// Represents a parameter of a Sparkplug payload publication operation.
/// </summary>
#endregion
[Serializable]
[DisplayName("Sparkplug Payload Publication Arguments")]
[ExceptionContractAnnotation(isPureMethod: true)]
public class SparkplugPayloadPublicationArguments : SparkplugPublicationArguments
{
	#region Constructors / destructor / finalizer

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class.
	/// </summary>
	/// <threadsafety static="true" instance="false" />
	[ThrowsNothing]
	public SparkplugPayloadPublicationArguments()
	{
		// A fresh empty payload keeps Payload non-null from the start. The same empty value is
		// what ResetPayload restores and what ShouldSerializePayload treats as the default.
		_payload = new SparkplugPayload();
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class Device component type
	/// with specified parameter values.
	/// </summary>
	/// <param name="deviceDescriptor">The descriptor to use to determine component type, host, group id, and edge node id, device id.</param>
	/// <param name="payload">The payload to publish.</param>
	/// <exception cref="ArgumentNullException"><c>deviceDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException"><c>payload</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugPayloadPublicationArguments([NotNull] SparkplugDeviceDescriptor deviceDescriptor, [NotNull] SparkplugPayload payload)
		: this(
		    SparkplugComponentTypes.Device,
		    SparkplugHostDescriptor.Null,
		    Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).GroupId,
		    Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).EdgeNodeId,
		    Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).DeviceId,
		    Always.PassThroughNonNull(payload, nameof(payload))
		    )
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class EdgeNode component type
	/// with specified parameter values.
	/// </summary>
	/// <param name="edgeNodeDescriptor">The descriptor to use to determine component type, host, group id, and edge node id.</param>
	/// <param name="payload">The payload to publish.</param>
	/// <exception cref="ArgumentNullException"><c>edgeNodeDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException"><c>payload</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugPayloadPublicationArguments([NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor, [NotNull] SparkplugPayload payload)
		: this(
		    SparkplugComponentTypes.EdgeNode,
		    SparkplugHostDescriptor.Null,
		    Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).GroupId,
		    Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).EdgeNodeId,
		    string.Empty,
		    Always.PassThroughNonNull(payload, nameof(payload))
		    )
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class Device component type
	/// using the specified descriptors and publication arguments.
	/// </summary>
	/// <param name="hostDescriptor">The descriptor to use to determine the host.</param>
	/// <param name="deviceDescriptor">The descriptor to use to determine component type, group id, edge node id, device id.</param>
	/// <param name="payload">The payload to publish.</param>
	/// <exception cref="ArgumentNullException"><c>hostDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException"><c>deviceDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException"><c>payload</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugPayloadPublicationArguments([NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugDeviceDescriptor deviceDescriptor, [NotNull] SparkplugPayload payload)
		: this(
		    SparkplugComponentTypes.Device,
		    Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
		    Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).GroupId,
		    Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).EdgeNodeId,
		    Always.PassThroughNonNull(deviceDescriptor, nameof(deviceDescriptor)).DeviceId,
		    Always.PassThroughNonNull(payload, nameof(payload))
		    )
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class EdgeNode component type
	/// using the specified descriptors and publication arguments.
	/// </summary>
	/// <param name="hostDescriptor">The descriptor to use to determine the host.</param>
	/// <param name="edgeNodeDescriptor">The descriptor to use to determine component type, group id, and edge node id.</param>
	/// <param name="payload">The payload to publish.</param>
	/// <exception cref="ArgumentNullException"><c>hostDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException"><c>edgeNodeDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException"><c>payload</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugPayloadPublicationArguments([NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor, [NotNull] SparkplugPayload payload)
		: this(
		    SparkplugComponentTypes.EdgeNode,
		    Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
		    Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).GroupId,
		    Always.PassThroughNonNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor)).EdgeNodeId,
		    string.Empty,
		    Always.PassThroughNonNull(payload, nameof(payload))
		    )
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class
	/// with specified parameter values.
	/// </summary>
	/// <param name="componentType">The parameter value to set.</param>
	/// <param name="hostDescriptor">The parameter value to set.</param>
	/// <param name="groupId">The parameter value to set.</param>
	/// <param name="edgeNodeId">The parameter value to set.</param>
	/// <param name="deviceId">The parameter value to set.</param>
	/// <param name="payload">The payload to publish.</param>
	/// <exception cref="ArgumentNullException">The <c>hostDescriptor</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>groupId</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>edgeNodeId</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>deviceId</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException">The <c>payload</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugPayloadPublicationArguments(SparkplugComponentTypes componentType,
	                                            [NotNull] SparkplugHostDescriptor hostDescriptor,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))] string groupId,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))] string edgeNodeId,
	                                            [NotNull, ValueDomain(typeof(ValueDomains.SparkplugDeviceIdValueDomain))] string deviceId,
	                                            [NotNull] SparkplugPayload payload)
		: base(componentType,
		       Always.PassThroughNonNull(hostDescriptor, nameof(hostDescriptor)),
		       Always.PassThroughNonNull(groupId, nameof(groupId)),
		       Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
		       Always.PassThroughNonNull(deviceId, nameof(deviceId)),
		       "#")
	{
		// The base constructor runs before this body, so a null payload is detected only after
		// base state has been set. The payload is not passed to the base, which is why it is
		// checked here.
		Always.RequiresNotNull(payload, nameof(payload));

		// The caller's payload object is stored as is, not copied. Later changes the caller makes
		// to that object also show up in these arguments.
		_payload = payload;
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class with specified metric publication arguments.
	/// </summary>
	/// <param name="metricPublicationArguments">The metric publication arguments.</param>
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugPayloadPublicationArguments([NotNull] SparkplugMetricPublicationArguments metricPublicationArguments)
		: this(Always.PassThroughNonNull(metricPublicationArguments, nameof(metricPublicationArguments)),
		new SparkplugPayload(metricPublicationArguments.MetricName, metricPublicationArguments.MetricData))
	{
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class
	/// with specified arguments object. This constructor may be used to convert a more general
	/// arguments object into this specific one.
	/// </summary>
	/// <param name="arguments">An object to copy the arguments values from.</param>
	/// <exception cref="ArgumentNullException"><c>arguments</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugPayloadPublicationArguments([NotNull] SparkplugPayloadPublicationArguments arguments)
		: base(Always.PassThroughNonNull(arguments, nameof(arguments)))
	{
		// A new SparkplugPayload is built from the source's payload, so the copy and the source
		// hold different payload objects. The base copies only base state.
		_payload = new SparkplugPayload(arguments.Payload);
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class
	/// with specified publication arguments and payload.
	/// </summary>
	/// <param name="publicationArguments">The publication arguments.</param>
	/// <param name="payload">The payload to publish.</param>
	/// <exception cref="ArgumentNullException"><c>publicationArguments</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="ArgumentNullException"><c>payload</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	public SparkplugPayloadPublicationArguments([NotNull] SparkplugPublicationArguments publicationArguments, [NotNull] SparkplugPayload payload)
		: base(Always.PassThroughNonNull(publicationArguments, nameof(publicationArguments)))
	{
		// The base copy runs first. The payload is checked separately because it is not part of
		// SparkplugPublicationArguments.
		Always.RequiresNotNull(payload, nameof(payload));

		// As in the full constructor, the given payload object itself is kept, not a copy of it.
		_payload = payload;
	}

	/// <summary>
	/// Initializes a new instance of the SparkplugPayloadPublicationArguments class
	/// with serialized data.
	/// </summary>
	/// <param name="info">The information about what to serialize.</param>
	/// <param name="context">The streaming context.</param>
	/// <exception cref="ArgumentNullException">The <c>info</c> is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
	/// <exception cref="System.Runtime.Serialization.SerializationException">An error occurred when deserializing an instance. The source information is invalid.</exception>
	/// <threadsafety static="true" instance="false" />
	[ThrowsAttribute(typeof(ArgumentNullException))]
	[ThrowsAttribute(typeof(global::System.Runtime.Serialization.SerializationException))]
	protected SparkplugPayloadPublicationArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// The key must match the nameof(Payload) key written in GetObjectData. Renaming the
		// property breaks reading data serialized under the old name.
		_payload = info.GetObjectNotNull<SparkplugPayload>(nameof(Payload));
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
	public static bool operator == ([CanBeNull] SparkplugPayloadPublicationArguments left, [CanBeNull] SparkplugPayloadPublicationArguments right)
	{
		// The static object.Equals handles null on either side and then calls the virtual
		// Equals(object).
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
	public static bool operator != ([CanBeNull] SparkplugPayloadPublicationArguments left, [CanBeNull] SparkplugPayloadPublicationArguments right)
	{
		// This is the exact negation of ==, so the two operators always agree.
		return !Equals(left, right);
	}

	#endregion Equality Operators

	#region Public Instance Properties

	/// <summary>
	/// The payload to be published.
	/// </summary>
	[Description("The payload to be published.")]
	[DisplayName("Payload")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehaviorAttribute(true)]
	public SparkplugPayload Payload
	{
		[ThrowsNothing]
		get { return _payload; }
		// Rejecting null here, as every constructor does, keeps _payload non-null. Equals relies
		// on this when it calls _payload.Equals without a null check.
		[ThrowsAttribute(typeof(ArgumentNullException))]
		set { _payload = Always.PassThroughNonNull(value, nameof(value)); }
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
		if (obj == null)
			return false;

		if (ReferenceEquals(this, obj))
			return true;

		// The exact type comparison keeps equality symmetric between this class and any subclass.
		// It also makes the cast below valid.
		if (obj.GetType() != GetType())
			return false;

		return Equals((SparkplugPayloadPublicationArguments)obj);
	}

	/// <summary>
	/// Returns the hash code of the current object.
	/// </summary>
	/// <returns>The hash code of the current object.</returns>
	/// <threadsafety static="true" instance="false" />
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// Only base state feeds the hash, and the payload is left out. This stays consistent
		// because Equals also requires base.Equals, so equal objects get equal hashes. Objects
		// that differ only in their payload collide.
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
		// The result always has the runtime type SparkplugPayloadPublicationArguments. A subclass
		// needs its own override to keep its type and its extra fields.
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
		// The null check comes before base.GetObjectData so a null info is reported under this
		// method's parameter name.
		Always.RequiresNotNull(info, nameof(info));

		// Put data to the bag
		base.GetObjectData(info, context);

		// Custom serialization by hand
		info.AddValue(nameof(Payload), Payload);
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
	protected bool Equals([NotNull] SparkplugPayloadPublicationArguments other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// The base state is compared first. The payload comparison runs only when the base
		// matches, and it depends on _payload never being null.
		return
		    // Base class method
		    base.Equals(other)

		    // Equality of all declared properties (not derived from other properties)
		    && (_payload.Equals(other._payload))
		    ;
	}
	/// <summary>
	/// System.ComponentModel finds ResetPayload and ShouldSerializePayload by name for the Payload
	/// property, so renaming either one silently detaches it. This goes through the setter and
	/// restores the same empty payload the parameterless constructor creates.
	/// </summary>
	[ThrowsNothing]
	private void ResetPayload()
	{
		Payload = new SparkplugPayload();
	}
	[ThrowsNothing]
	private bool ShouldSerializePayload()
	{
		// The comparison is against a newly built empty payload, the same default that
		// ResetPayload and the parameterless constructor produce.
		return Payload != new SparkplugPayload();
	}
	#endregion Private Instance Methods

	#region Private Instance Methods

	/// <summary>
	/// Performs a deep copy of the publication arguments.
	/// </summary>
	/// <returns>A copy of the publication arguments</returns>
	[NotNull]
	[ThrowsNothing]
	private SparkplugPayloadPublicationArguments DeepClone()
	{
		// The copy constructor builds a new payload object, so the clone and the original do not
		// share one.
		return new SparkplugPayloadPublicationArguments(this);
	}

	#endregion Private Instance Methods

	#region Invariant Checking

	/// <summary>
	///  Checks the invariant.
	/// </summary>
	[UsedImplicitly]
	[ThrowsNothing]
	private void ObjectInvariant()
	{
	}
	#endregion Invariant Checking

	/// <summary>
	/// This field is hidden from the debugger so only the Payload property shows the value. Every
	/// constructor and the setter keep it non-null.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private SparkplugPayload _payload;
}
}
