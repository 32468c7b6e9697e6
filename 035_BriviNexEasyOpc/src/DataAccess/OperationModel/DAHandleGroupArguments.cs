using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.OperationModel {
/// <summary>
/// Holds an integer handle, and OPC group parameters, as arguments to some operation.
/// </summary>
[Serializable]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAHandleGroupArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[DescriptionAttribute("Holds an integer handle, and OPC group parameters, as arguments to some operation.")]
[DesignableAttribute]
[GuidAttribute("6F5E62C6-3C77-4229-AF01-B27E90F88688")]
[ClassInterfaceAttribute(ClassInterfaceType.None)]
[CLSCompliantAttribute(true)]
[ComDefaultInterface(typeof(_DAHandleGroupArguments))]
[ComVisible(true)]
[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
[KnownTypeAttribute(typeof(DAGroupParameters))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public class DAHandleGroupArguments : HandleArguments, _DAHandleGroupArguments, ICloneable
{
	/// <summary>
	/// Gets default value for the <see cref="GroupParameters"/> property.
	/// </summary>
	[NotNull]
	public static DAGroupParameters DefaultGroupParameters
	{
		get
		{
			// The property promises a non-null value, so the default constructor and
			// ResetGroupParameters can assign it without a null check.
			ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
			return default(DAGroupParameters);
		}
	}

	// ----- Specialized Properties --------------------------------------------

	/// <summary>
	/// Variable that contains the value of <see cref="GroupParameters"/>.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private DAGroupParameters _groupParameters;

	/// <summary>
	/// Gets or sets the OPC group parameters that are an argument to the operation.
	/// </summary>
	/// <value>
	/// A <see cref="DAGroupParameters"/> object.
	/// </value>
	[DataMember]
	[BaseLib.Testing.InvalidValueAttribute(null, typeof(ArgumentNullException))]
	[PropertyBehaviorAttribute(true)]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[ValidValuesAttribute(typeof(DAGroupParameters))]
	[ValidValuesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[DescriptionAttribute("Gets or sets the OPC group parameters that are an argument to the operation.")]
	public DAGroupParameters GroupParameters
	{
		// The setter itself performs no null check, yet the object invariant requires
		// _groupParameters to stay non-null. The testing attribute records null as the invalid
		// value, expected to raise ArgumentNullException.
		get {return _groupParameters;}
		set {_groupParameters = value;}
	}

	/// <summary>
	/// Default constructor that initializes all properties of the instance to default values.
	/// </summary>
	public DAHandleGroupArguments()
		: this(-1, DefaultGroupParameters, null)
	{
	}

	/// <summary>
	/// A constructor that initialize all properties of the instance to given values.
	/// </summary>
	/// <param name="handle">The OPC server handle of the group.</param>
	/// <param name="groupParameters">The OPC group parameters to use if creating a new group.</param>
	/// <param name="state">The optional application-supplied object to include in the queued notification data for request correlation.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state)
		: base(handle, state)
	{
		// Null group parameters are rejected, which keeps the invariant that _groupParameters is
		// non-null.
		ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
		GroupParameters = groupParameters;
	}

	/// <summary>
	/// A constructor that initialize all properties of the instance to given values.
	/// </summary>
	/// <param name="handle">The OPC server handle of the group.</param>
	/// <param name="groupParameters">The OPC group parameters to use if creating a new group.</param>
	/// <exception cref="ArgumentNullException"><paramref name="groupParameters"/> is <c>null</c>.</exception>
	public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters)
		: this(handle, groupParameters, null)
	{
		// This check repeats the one in the chained constructor so that the precondition is stated
		// on this overload too.
		ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
	}

	/// <summary>
	/// A constructor that initialize all properties of the instance to given values.
	/// </summary>
	/// <param name="handle">The OPC server handle of the group.</param>
	/// <param name="requestedUpdateRate">The requested update rate, in milliseconds, to use if creating a new group.</param>
	/// <param name="percentDeadband">The percent deadband, where 0.0 means to report all notifications to the client, and 100.0 means to discard all notifications (never report any notifications).</param>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="requestedUpdateRate"/> is less than zero or greater than <see cref="DAUtilities.MaximumUpdateRate"/>.</exception>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="percentDeadband"/> is less than zero or greater than 100.</exception>
	public DAHandleGroupArguments(int handle, int requestedUpdateRate, float percentDeadband)
		: this(handle, new DAGroupParameters(requestedUpdateRate, percentDeadband))
	{
		// These checks run only after the chained constructor has already built DAGroupParameters
		// from the same values. The documented range is 0 to DAUtilities.MaximumUpdateRate for the
		// rate and 0 to 100 for the deadband.
		DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
		DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
	}

	/// <summary>
	/// A constructor that initialize all properties of the instance to given values.
	/// </summary>
	/// <param name="handle">The OPC server handle of the group.</param>
	/// <param name="requestedUpdateRate">The requested update rate, in milliseconds, to use if creating a new group.</param>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="requestedUpdateRate"/> is less than zero or greater than <see cref="DAUtilities.MaximumUpdateRate"/>.</exception>
	public DAHandleGroupArguments(int handle, int requestedUpdateRate)
		: this(handle, requestedUpdateRate, 0)
	{
		// The zero deadband passed on means every change is reported, as the deadband
		// documentation describes.
		DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
	}

	/// <summary>
	/// A copy constructor that initializes an instance based on another instance.
	/// </summary>
	/// <param name="args">The object to copy the property values from.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public DAHandleGroupArguments([NotNull] DAHandleGroupArguments args)
		: this(args.Handle, new DAGroupParameters(args.GroupParameters), args.State)
	{
		// The group parameters are copied into a new DAGroupParameters instead of being shared, so
		// later edits to one instance do not reach the other. The handle and state are taken as
		// they are.
		ContractUtils.RequiresNotNull(args, "args");
		Contract.Requires(args.GroupParameters != null);
	}

	/// <summary>
	/// A serialization constructor that initializes an instance based on serialization information.
	/// </summary>
	/// <param name="info">Contains the serialized object data to be populated in this instance.</param>
	/// <param name="context">Contain the contextual information about the source or destination.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected DAHandleGroupArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// The base class restores the handle and state from info; the GroupParameters entry is the
		// one written in GetObjectData.
		ContractUtils.RequiresNotNull(info, "info");
		GroupParameters = (DAGroupParameters) info.GetValue("GroupParameters", typeof(DAGroupParameters));
	}

	/// <summary>
	/// Determines whether two <see cref="DAHandleGroupArguments"/> instances are equal.
	/// </summary>
	/// <param name="args1">The first instance.</param>
	/// <param name="args2">The second instance.</param>
	/// <returns>If the instances are considered equal, returns <c>true</c>, otherwise returns <c>false</c>.</returns>
	public static bool operator ==([CanBeNull] DAHandleGroupArguments args1, [CanBeNull] DAHandleGroupArguments args2)
	{
		// The reference test covers two nulls as well as the same instance. The object casts keep
		// the null test from calling this operator again.
		if (ReferenceEquals(args1, args2))
			return true;
		if ((object) args1 == null || (object) args2 == null)
			return false;
		return args1.Equals(args2);
	}

	/// <summary>
	/// Determines whether two <see cref="DAHandleGroupArguments"/> instances are not equal.
	/// </summary>
	/// <param name="args1">The first instance.</param>
	/// <param name="args2">The second instance.</param>
	/// <returns>If the instances are considered equal, returns <c>false</c>, otherwise returns <c>true</c>.</returns>
	public static bool operator !=([CanBeNull] DAHandleGroupArguments args1, [CanBeNull] DAHandleGroupArguments args2)
	{
		return !(args1 == args2);
	}

	/// <summary>
	/// Determines whether this instance and a specified object are considered equal.
	/// </summary>
	/// <param name="obj">An object to compare to this instance.</param>
	/// <returns>
	/// <c>true</c> if value is <see cref="DAHandleGroupArguments"/> and its value is equal to this instance; otherwise, <c>false</c>.
	/// </returns>
	public override bool Equals(object obj)
	{
		// An exact runtime type match is required so that equality stays symmetric with derived
		// argument classes.
		if (obj == null || GetType() != obj.GetType())
			return false;
		DAHandleGroupArguments args = (DAHandleGroupArguments) obj;
		return Equals(args);
	}

	/// <summary>
	/// Computes the hash code for this instance.
	/// </summary>
	/// <returns>A 32-bit signed integer hash code.</returns>
	public override int GetHashCode()
	{
		// This hash depends on GroupParameters, which the invariant keeps non-null, so a null
		// assigned through the setter would make it throw.
		return base.GetHashCode() ^ GroupParameters.GetHashCode();
	}

	/// <summary>
	/// Creates a copy of this instance.
	/// </summary>
	/// <returns>
	/// A new instance of the original.
	/// </returns>
	[NotNull]
	private DAHandleGroupArguments Clone()
	{
		ContractUtils.EnsuresNotNullResult<DAHandleGroupArguments>();
		return default(DAHandleGroupArguments);
	}

	/// <summary>
	/// Creates a deep copy of this instance.
	/// </summary>
	/// <returns>
	/// A new instance of the original.
	/// </returns>
	object ICloneable.Clone()
	{
		// The interface member forwards to the private typed Clone.
		return Clone();
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this instance.
	/// </summary>
	/// <param name="info">Contains the serialized object data to be populated in this instance.</param>
	/// <param name="context">The destination for this serialization.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Contracts", "CC1035")]
	[SecurityCritical]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		NoContract.RequiresNotNull(info, "info");
		// The base entries are written first and the specialized properties after them.
		base.GetObjectData(info, context);
		// Specialized properties
		info.AddValue("GroupParameters", GroupParameters);
	}

	/// <summary>
	/// Gets a string equivalent of itself.
	/// </summary>
	string _DAHandleGroupArguments.DisplayString
	{
		get {return ToString();}
	}

	/// <summary>
	/// Determines whether this instance and another specified <see cref="DAHandleGroupArguments"/> instance are equal.
	/// </summary>
	/// <param name="other">The other object to compare.</param>
	/// <returns>
	/// <c>true</c> if the value of the other parameter is the same as the value of this instance; otherwise, <c>false</c>.
	/// </returns>
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected bool Equals([NotNull] DAHandleGroupArguments other)
	{
		ContractUtils.RequiresNotNull(other, "other");
		return default(bool);
	}

	/// <summary>
	/// Reads all properties, all elements in the XML reader at the same level, and sets
	/// the respective properties of this instance. This is one of the sub-methods of the <see cref="ReadXml"/>
	/// method.
	/// </summary>
	/// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected override void ReadXmlElement(XmlReader reader)
	{
		// The base elements are read first, in the same order WriteXmlElement writes them.
		base.ReadXmlElement(reader);

		// A missing GroupParameters element falls back to DefaultGroupParameters, so the property
		// never ends up null after reading.
		GroupParameters = reader.DeserializeWithDefault("GroupParameters", XmlNs, DefaultGroupParameters);
	}

	/// <summary>
	/// Writes all properties, one by one, to the XML writer. This is one of the sub-methods
	/// of the <see cref="WriteXml"/> method.
	/// </summary>
	/// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		// The element is left out when the value equals the default, and the reader then restores
		// that default, so a round trip keeps the value.
		writer.SerializeWithDefault("GroupParameters", XmlNs, GroupParameters, DefaultGroupParameters);
	}

	/// <summary>
	/// Resets the corresponding property, by setting it to default value.
	/// </summary>
	protected void ResetGroupParameters()
	{
		// The defaults follow the designer's Reset/ShouldSerialize naming pattern, which
		// reflection finds by name.
		GroupParameters = DefaultGroupParameters;
	}

	/// <summary>
	/// Indicates whether the corresponding property is not default and thus should be serialized.
	/// </summary>
	protected bool ShouldSerializeGroupParameters()
	{
		// The comparison uses DAGroupParameters' != operator, so whether a value counts as default
		// depends on that operator.
		return GroupParameters != DefaultGroupParameters;
	}

	/// <summary>
	/// The XML namespace to use when de/serializing an element pertaining to this type.
	/// </summary>
	[NotNull]
	private string XmlNs
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default(string);
		}
	}

	/// <summary>
	/// Checks the type invariant.
	/// </summary>
	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// The constructors and the XML reader keep this invariant, while the public setter does
		// not check for null.
		Contract.Invariant(_groupParameters != null);
	}

	Type _DAHandleGroupArguments.GetType()
	{
		// base.GetType is called to reach the runtime type and avoid recursing into this explicit
		// interface member.
		return base.GetType();
	}
}
}
