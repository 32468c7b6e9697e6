using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel;

/// <summary>
/// Holds an OPC server and item descriptor, and OPC group parameters,
/// as arguments to some operation.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(_DAItemValueArguments))]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.Guid("1DAA6BDB-354E-413D-9BBB-1B7CCA230BD9")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Designable]
[Description("Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
[DisplayName("OPC-DA Item Value Arguments")]
[MembersFrom(typeof(_DAItemArguments))]
[Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAItemValueArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DAItemValueArguments : DAItemArguments, _DAItemValueArguments
{
	#region Public Constructors

	/// <summary>
	/// Initializes a new instance of <see cref="DAItemValueArguments"/>.
	/// </summary>
	[ThrowsNothing]
	public DAItemValueArguments()
		: this(ServerDescriptor.Null, DAItemDescriptor.Null, null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of <see cref="DAItemValueArguments"/>.
	/// </summary>
	/// <param name="serverDescriptor">
	/// OPC server descriptor.
	/// </param>
	/// <param name="itemDescriptor">
	/// OPC item descriptor.
	/// </param>
	/// <param name="value">
	/// OPC item value.
	/// </param>
	/// <param name="state">
	/// An object associated with the item.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor,
		[NotNull] DAItemDescriptor itemDescriptor,
		[CanBeNull] object value, [CanBeNull] object state)
		: base(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
			Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), state)
	{
		// ValidateValue is virtual and runs here before a derived constructor body, so an override
		// sees derived fields still at their defaults. The base constructor has already set the
		// descriptors and state by this point.
		ValidateValue(value);
		Value = value;
	}

	/// <summary>
	/// Initializes a new instance of <see cref="DAItemValueArguments"/>.
	/// </summary>
	/// <param name="serverDescriptor">
	/// OPC server descriptor.
	/// </param>
	/// <param name="itemDescriptor">
	/// OPC item descriptor.
	/// </param>
	/// <param name="value">
	/// OPC item value.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor,
		[NotNull] DAItemDescriptor itemDescriptor, [CanBeNull] object value)
		: this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
			Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), value, null)
	{ }

	/// <summary>
	/// Initializes a new instance of <see cref="DAItemValueArguments"/>.
	/// </summary>
	/// <param name="machineName">
	/// The name of the machine where the server resides.
	/// </param>
	/// <param name="serverClass">
	/// The string that holds either ProgID or class id of the OPC server.
	/// </param>
	/// <param name="itemId">
	/// The identifier of the item, following the standard OPC item id syntax. Case insensitive.
	/// </param>
	/// <param name="dataType">
	/// Requested data type of the item data.
	/// </param>
	/// <param name="value">
	/// OPC item value.
	/// </param>
	/// <param name="state">
	/// An object associated with the item.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	public DAItemValueArguments([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] [NotNull] string machineName,
		[NotNull] string serverClass, [NotNull] string itemId,
		[NotNull] VarType dataType, [CanBeNull] object value, [CanBeNull] object state)
		: this(new ServerDescriptor(Always.PassThroughNonNull(machineName, nameof(machineName)),
			Always.PassThroughNonNull(serverClass, nameof(serverClass))),
			new DAItemDescriptor(Always.PassThroughNonNull(itemId, nameof(itemId)),
			Always.PassThroughNonNull(dataType, nameof(dataType))), value, state)
	{
		// This runs only after the chained constructor has already built both descriptors. An
		// invalid data type is therefore rejected after construction work has been done, but
		// before the instance reaches the caller.
		DAUtilities.ValidateDataType(dataType, nameof(dataType));
	}

	/// <summary>
	/// Initializes a new instance of <see cref="DAItemValueArguments"/>.
	/// </summary>
	/// <param name="serverClass">
	/// The string that holds either ProgID or class id of the OPC server.
	/// </param>
	/// <param name="itemId">
	/// The identifier of the item, following the standard OPC item id syntax. Case insensitive.
	/// </param>
	/// <param name="machineName">
	/// The name of the machine where the server resides.
	/// </param>
	/// <param name="value">
	/// OPC item value.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	public DAItemValueArguments([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] [NotNull] string machineName,
		[NotNull] string serverClass, [NotNull] string itemId, [CanBeNull] object value)
		: this(Always.PassThroughNonNull(machineName, nameof(machineName)),
			Always.PassThroughNonNull(serverClass, nameof(serverClass)),
			Always.PassThroughNonNull(itemId, nameof(itemId)), VarTypes.Empty, value, null)
	{ }

	/// <summary>
	/// Initializes a new instance of <see cref="DAItemValueArguments" /> object,
	/// based on an existing instance of a base type.
	/// </summary>
	/// <param name="args">
	/// Base arguments.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public DAItemValueArguments([NotNull] DAItemArguments args)
		: this(new ServerDescriptor(Always.PassThroughNonNull(args, nameof(args)).ServerDescriptor),
		new DAItemDescriptor(Always.PassThroughNonNull(args, nameof(args)).ItemDescriptor),
		null, Always.PassThroughNonNull(args, nameof(args)).State)
	{ }

	/// <summary>
	/// Initializes a new instance of <see cref="DAItemValueArguments" /> object,
	/// as a copy of another instance.
	/// </summary>
	/// <param name="args">
	/// Arguments to copy from.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public DAItemValueArguments([NotNull] DAItemValueArguments args)
		: base(Always.PassThroughNonNull(args, nameof(args)))
	{
		// This copies the field without calling ValidateValue again, because the source instance
		// already passed validation. The value object itself is shared by reference, so a Clone of
		// a mutable value still points at the same object.
		Value = args.Value;
	}

	#endregion

	#region Serialization Support for the Class

	/// <summary>
	/// Initializes a new instance of the <see cref="DAItemValueArguments" /> object
	/// with serialized data.
	/// </summary>
	/// <param name="info">
	/// The object that holds the serialized object data.
	/// </param>
	/// <param name="context">
	/// The contextual information about the source or destination.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	protected DAItemValueArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// Deserialize own values
		Value = info.GetObject(nameof(Value));
	}

	#endregion

	#region Standard Equality Support for the Class

	/// <summary>
	/// Compares equality of two instances of <see cref="DAItemValueArguments" />.
	/// </summary>
	/// <param name="args1">
	/// First instance to use.
	/// </param>
	/// <param name="args2">
	/// Second instance to use.
	/// </param>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] DAItemValueArguments args1, [CanBeNull] DAItemValueArguments args2)
	{
		// This shortcut covers both the same instance and both-null. Without it, the null check
		// below would return false when both arguments are null.
		if (ReferenceEquals(args1, args2))
			return true; // the same object or both null
		if (args1 is null || args2 is null)
			return false;
		return args1.Equals(args2);
	}

	/// <summary>
	/// Compares inequality of two instances of <see cref="DAItemValueArguments" />.
	/// </summary>
	/// <param name="args1">
	/// First instance to use.
	/// </param>
	/// <param name="args2">
	/// Second instance to use.
	/// </param>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] DAItemValueArguments args1, [CanBeNull] DAItemValueArguments args2)
	{
		// Defined in terms of == so that the two operators can never disagree.
		return !(args1 == args2);
	}

	#endregion

	#region Public Properties

	/// <summary>
	/// OPC item value. Can be <c>null</c>.
	/// </summary>
	[DataMember]
	[ValidValue((string)null)]
	[PropertyBehavior(true)]
	[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Description("Gets or sets the data value that is an argument to the operation.")]
	[DisplayName("Value")]
	[TypeConverter(typeof(ExpandableObjectConverterWpf))]
	[DefaultValue(null)]
	public object Value
	{
		[ThrowsNothing]
		get => _value;
		[Throws(typeof(ArgumentException))]
		set
		{
			// All assignments that go through the setter are validated, including those from the
			// constructor, SetValue and XML reading. The copy constructor and the serialization
			// constructor write Value through this setter as well.
			ValidateValue(value);
			_value = value;
		}
	}

	#endregion

	#region Additional Members

	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private object _value;

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">
	/// The object to compare with the current object.
	/// </param>
	[ThrowsNothing]
	public override bool Equals(object obj)
	{
		// An exact type check, not "is", keeps Equals symmetric between this class and any
		// subclass. A derived instance is never equal to a base instance, even when all fields
		// match.
		if (obj is null || GetType() != obj.GetType())
			return false;

		var args = (DAItemValueArguments) obj;
		return Equals(args);
	}

	/// <summary>
	/// Gets the hash code computed for the object.
	/// </summary>
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// This XOR must agree with Equals, which compares the base part and then Value by
		// ValueEquals. Two instances that differ only in Value can still share a hash code.
		return base.GetHashCode() ^ ObjectUtilities.ValueHashCode(_value);
	}

	/// <summary>
	/// Changes the value of the specified parameters.
	/// </summary>
	/// <param name="value">
	/// OPC item value.
	/// </param>
	[ThrowsNothing]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public void SetValue(object value)
	{
		// The ThrowsNothing annotation holds only while ValidateValue accepts every value. An
		// override of ValidateValue can make this method throw ArgumentException.
		Value = value;
	}

	/// <summary>
	/// Creates a new instance as a clone of the current instance.
	/// </summary>
	[ThrowsNothing]
	public override object Clone()
	{
		return DeepClone();
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to
	/// serialize the target object.
	///</summary>
	/// <param name="info">
	/// The <see cref="SerializationInfo"/> object to populate with data.
	/// </param>
	/// <param name="context">
	/// The destination for this serialization.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The null check comes before base.GetObjectData so that a null info fails with a clear
		// argument name.
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		// Serialize own values
		info.AddValue(nameof(Value), Value);
	}

	#region _DAItemValueArguments Implementation

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	string _DAItemValueArguments.DisplayString => ToString();

	/// <summary>
	/// COM clients reach the runtime type through this member, because the interface redeclares
	/// GetType.
	/// </summary>
	Type _DAItemValueArguments.GetType() => GetType();

	#endregion

	/// <summary>
	/// Indicates whether some other <see cref="DAItemValueArguments" /> is equal to this one.
	/// </summary>
	/// <param name="other">
	/// <see cref="DAItemValueArguments" /> object to compare for equality with this instance.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	protected bool Equals([NotNull] DAItemValueArguments other)
	{
		Always.RequiresNotNull(other, nameof(other));
		// Value is compared by ValueEquals and not by reference, so two separate boxed values that
		// are equal compare as equal.
		return base.Equals(other) && ObjectUtilities.ValueEquals(other.Value, Value);
	}


	/// <summary>
	/// Translates data from an XML element.
	/// </summary>
	/// <param name="reader">
	/// XML element reader to use.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		base.ReadXmlElement(reader);
		// Assigning through the Value setter means XML input goes through ValidateValue, and an
		// override can reject a deserialized value with ArgumentException. The base elements are
		// read first, so the element order here must match WriteXmlElement.
		Value = reader.PolymorphicDeserialize<object>(nameof(Value), XmlNs);
	}

	/// <summary>
	/// Validates specified value.
	/// </summary>
	/// <param name="value">
	/// Value to check.
	/// </param>
	[Throws(typeof(ArgumentException))]
	protected virtual void ValidateValue([CanBeNull] object value)
	{
		// No additional code for this implementation.
	}

	/// <summary>
	/// Translates data to an XML element.
	/// </summary>
	/// <param name="writer">
	/// XML element writer to use.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		base.WriteXmlElement(writer);
		// The Value element is written after the base elements, in the same order that
		// ReadXmlElement expects. A polymorphic form is used because Value is typed as object and
		// may hold any type.
		writer.PolymorphicSerialize(nameof(Value), XmlNs, Value);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		// The namespace is taken from this type's data contract, so Value is always read and
		// written in the same namespace.
		[ThrowsNothing]
		get => ObjectUtilities.DataContractStaticNamespace<DAItemValueArguments>(this);
	}

	[NotNull]
	[ThrowsNothing]
	private DAItemValueArguments DeepClone()
	{
		// This uses the copy constructor, so the result is always a DAItemValueArguments, even
		// when this instance is of a derived type.
		return new DAItemValueArguments(this);
	}

	[ThrowsNothing]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion
}
