using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Networking.ComTypes;
using BriviNex.BaseLib.Networking.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Networking;

/// <summary>
/// Represents network address information.
/// </summary>
[Serializable]
[ComDefaultInterface(typeof(_NetworkAddress))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("0AF46A4F-3795-4095-AEFF-815617F0359F")]
[Description("Represents network address information.")]
[ValueControl("BriviNex.BaseLib.Forms.Networking.Internal.NetworkAddressControl, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true)]
[Designable]
[ComVisible(false)]
[CLSCompliant(true)]
public abstract class NetworkAddress : Info, _NetworkAddress
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _NetworkAddress.DisplayString => ToString();

	/// <summary>
	/// Name of the network interface (NIC) used. Setting a null reference
	/// stores an empty string.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _NetworkAddress.InterfaceName
	{
		get => InterfaceName;
		// On the COM interface a null assignment becomes an empty string; the public setter throws
		// on null instead.
		set => InterfaceName = value ?? string.Empty;
	}

	ResourceAddress _NetworkAddress.AsResourceAddress()
	{
		return this.AsResourceAddress();
	}

	Type _NetworkAddress.GetType()
	{
		return GetType();
	}

	/// <summary>
	/// Initializes a new instance of this class, with default property values.
	/// </summary>

	protected NetworkAddress()
		: this(string.Empty)
	{
	}

	/// <summary>
	/// Initializes a new instance of this class with the specified property values.
	/// </summary>
	/// <param name="interfaceName">Value to initialize the <see cref="InterfaceName" /> property with.</param>

	protected NetworkAddress([NotNull] string interfaceName)
	{
		Always.RequiresNotNull(interfaceName, nameof(interfaceName));

		_interfaceName = interfaceName;
	}

	/// <summary>
	/// Initializes a new instance of this class with the values from the specified object.
	/// </summary>
	/// <param name="networkAddress">Object to copy the property values from.</param>

	protected NetworkAddress([NotNull] NetworkAddress networkAddress)
		: this(Always.PassThroughNonNull(networkAddress, nameof(networkAddress)).InterfaceName)
	{
	}

	/// <summary>
	/// Initializes a new instance of this class using the values from the specified
	/// System.Runtime.Serialization.SerializationInfo.
	/// </summary>
	/// <param name="info">Serialization information object containing the property values.</param>
	/// <param name="context">Streaming context object containing additional serialization context.</param>

	protected NetworkAddress([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// Binary deserialization requires a non-null "InterfaceName" entry, which GetObjectData
		// always writes.
		InterfaceName = info.GetStringNotNull("InterfaceName");
	}

	/// <summary>
	/// Determines whether this network address is null.
	/// </summary>

	[Category("Classification")]
	[DisplayName("Is Null")]
	[Description("Determines whether this network address is null.")]
	[DefaultValue(true)]
	public abstract bool IsNull {get;}

	/// <summary>
	/// Indicates whether the values of two network address objects are equal.
	/// </summary>

	public static bool operator ==([CanBeNull] NetworkAddress left, [CanBeNull] NetworkAddress right)
	{
		// The static Equals(object, object) handles null on either side before calling the virtual
		// Equals.
		return Equals(left, right);
	}

	/// <summary>
	/// Indicates whether the values of two network address objects are not equal.
	/// </summary>

	public static bool operator !=([CanBeNull] NetworkAddress left, [CanBeNull] NetworkAddress right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Returns a sorted list of the names of all network interfaces, including an empty name.
	/// </summary>

	[NotNull]
	[ItemNotNull]
	[UsedImplicitly]
	protected static TypeConverter.StandardValuesCollection GetInterfaceNameValues()
	{
		// The empty entry lets a property grid offer "no interface" next to the real adapter
		// names, and sorting puts it first. Lookup errors are absorbed by the Safe call.
		var collection = NetworkInterfaceUtilities.SafeGetAllNetworkInterfaceNames().AppendOne("").OrderBy(s => s);
		return new TypeConverter.StandardValuesCollection(collection.ToArray());
	}


	/// <summary>
	/// See the property description.
	/// </summary>

	[Category("General")]
	[DisplayName("Interface Name")]
	[Description("The name of the network interface used for the communication.")]
	[DefaultValue("")]
	[TypeConverter(typeof(ValuesStandardPropertyConverter))]
	[PropertyBehavior(true), InvalidValue(null, typeof(ArgumentNullException)), RefreshProperties(RefreshProperties.All), NotNull]
	public string InterfaceName
	{
		get => _interfaceName;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			_interfaceName = value;
		}
	}

	/// <summary>
	/// Determines whether the specified System.Object is equal to the current System.Object.
	/// </summary>

	public override bool Equals(object? obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		// Types must match exactly, so a ResourceAddress never equals an instance of a subclass
		// that holds the same values.
		if (obj.GetType() != this.GetType())
		{
			return false;
		}
		return Equals((NetworkAddress)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>

	public override int GetHashCode()
	{
		unchecked
		{
			// The interface name is compared case-sensitively in Equals and hashed with the
			// default string hash, so the two stay consistent. The base hash is included because
			// Equals also checks base equality.
			return (base.GetHashCode() * 397) ^ _interfaceName.GetHashCode();
		}
	}

	/// <summary>
	/// Returns a System.String that represents the current System.Object.
	/// </summary>

	public override string ToString()
	{
		// An empty name gives an empty string, and ResourceAddress relies on that to decide
		// whether to insert a separating space.
		if (!string.IsNullOrEmpty(_interfaceName))
			return "(" + _interfaceName + ")";
		else
			return string.Empty;
	}

	/// <summary>
	/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
	/// <param name="context">The destination for this serialization.</param>

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("InterfaceName", InterfaceName);
	}

	/// <summary>
	/// Indicates whether the current object is equal to another object of the same type.
	/// </summary>
	/// <param name="other">An object to compare with this object.</param>

	protected bool Equals([NotNull] NetworkAddress other)
	{
		Always.RequiresNotNull(other, nameof(other));

		return base.Equals(other) && string.Equals(_interfaceName, other._interfaceName);
	}

	/// <summary>
	/// Reads the element contents from the XmlReader.
	/// </summary>

	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		base.ReadXmlElement(reader);
		// A missing element reads as "", which is also the value WriteXmlElement skips when
		// writing, so an empty name survives a round trip.
		InterfaceName = reader
			.ReadElementContentAsStringWithDefault("InterfaceName", XmlNs, "");
	}

	/// <summary>
	/// Writes the element contents to the XmlWriter.
	/// </summary>

	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		base.WriteXmlElement(writer);
		writer.WriteElementStringWithDefault("InterfaceName", XmlNs, InterfaceName, "");
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		// The namespace is taken from the runtime type of the object, so a subclass reads and
		// writes these elements under its own data-contract namespace.
		get { return this.DataContractStaticNamespace(); }
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _interfaceName;
}
