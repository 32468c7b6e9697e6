using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Networking.ComTypes;
using BriviNex.BaseLib.Networking.Implementation;
using BriviNex.BaseLib.Networking.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Networking;

/// <summary>
/// Represents network address information in the form of a resource descriptor (URL string).
/// </summary>
[Serializable]
[TypeConverter(typeof(ResourceAddressConverter))]
[ComDefaultInterface(typeof(_ResourceAddress))]
[ClassInterface(ClassInterfaceType.None)]
[DisplayName("Resource Address")]
[Guid("AA93C059-3A49-4A91-8492-4DBD1CA94CBD")]
[Description("Represents network address information in the form of a resource descriptor (URL string).")]
[ValueControl("BriviNex.BaseLib.Forms.Networking.Internal.ResourceAddressControl, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true)]
[Designable]
[ComVisible(true)]
[CLSCompliant(true)]
public class ResourceAddress : NetworkAddress, _ResourceAddress
{
	/// <summary>
	/// Returns a <see cref="ResourceAddress"/> object that is a null reference.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static ResourceAddress Null => new ResourceAddress();

	/// <summary>
	/// Explicit COM members forward to the public members, so COM clients see the same display
	/// string and type.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _ResourceAddress.DisplayString => ToString();

	ResourceAddress _ResourceAddress.AsResourceAddress()
	{
		return this.AsResourceAddress();
	}

	Type _ResourceAddress.GetType()
	{
		return GetType();
	}

	/// <summary>
	/// Initializes a new instance of this class, with default property values.
	/// </summary>

	public ResourceAddress()
		: this(string.Empty, ResourceDescriptor.Null)
	{
	}

	/// <summary>
	/// Initializes a new instance of this class with the values from the specified object.
	/// </summary>
	/// <param name="resourceAddress">Object to copy the property values from.</param>

	public ResourceAddress([NotNull] ResourceAddress resourceAddress)
		: base(Always.PassThroughNonNull(resourceAddress, nameof(resourceAddress)))
	{
		// The descriptor is cloned through TypedClone rather than shared, so a clone and its
		// source hold separate ResourceDescriptor instances.
		_resourceDescriptor = resourceAddress.ResourceDescriptor.TypedClone();
	}

	/// <summary>
	/// Initializes a new instance of this class with the specified property values.
	/// </summary>
	/// <param name="resourceDescriptor">Value to initialize the <see cref="ResourceDescriptor" /> property with.</param>

	public ResourceAddress([NotNull] ResourceDescriptor resourceDescriptor)
		: this(string.Empty, Always.PassThroughNonNull(resourceDescriptor, nameof(resourceDescriptor)))
	{
	}

	/// <summary>
	/// Initializes a new instance of this class with the specified property values.
	/// </summary>
	/// <param name="interfaceName">Value to initialize the <see cref="NetworkAddress.InterfaceName" /> property with.</param>
	/// <param name="resourceDescriptor">Value to initialize the <see cref="ResourceDescriptor" /> property with.</param>

	public ResourceAddress([NotNull] string interfaceName, [NotNull] ResourceDescriptor resourceDescriptor)
		: base(Always.PassThroughNonNull(interfaceName, nameof(interfaceName)))
	{
		Always.RequiresNotNull(resourceDescriptor, nameof(resourceDescriptor));

		_resourceDescriptor = resourceDescriptor;
	}

	/// <summary>
	/// Initializes a new instance of this class using the values from the specified
	/// System.Runtime.Serialization.SerializationInfo.
	/// </summary>
	/// <param name="info">Serialization information object containing the property values.</param>
	/// <param name="context">Streaming context object containing additional serialization context.</param>

	protected ResourceAddress([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// The base constructor reads "InterfaceName" first; the descriptor entry is required and
		// may not be null.
		ResourceDescriptor = info.GetObjectNotNull<ResourceDescriptor>("ResourceDescriptor");
	}

	/// <summary>
	/// Indicates whether the values of two network address objects are equal.
	/// </summary>

	public static bool operator ==([CanBeNull] ResourceAddress left, [CanBeNull] ResourceAddress right)
	{
		// With only the NetworkAddress overload, comparing two ResourceAddress values would be
		// ambiguous; this overload keeps the same null-tolerant semantics.
		return Equals(left, right);
	}

	/// <summary>
	/// Indicates whether the values of two network address objects are not equal.
	/// </summary>

	public static bool operator !=([CanBeNull] ResourceAddress left, [CanBeNull] ResourceAddress right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Converts an object to its network address equivalent.
	/// </summary>
	/// <param name="resourceDescriptor">Object to be converted.</param>

	[ContractAnnotation("null => null; notnull => notnull")]
	[NotNull]
	public static implicit operator ResourceAddress([CanBeNull] ResourceDescriptor resourceDescriptor)
	{
		// Despite the annotation, a null descriptor converts to a null address object, not to a
		// null reference.
		return FromResourceDescriptor(resourceDescriptor);
	}

	/// <summary>
	/// Converts an object to its network address equivalent.
	/// </summary>
	/// <param name="descriptorString">Object to be converted.</param>

	[NotNull]
	public static implicit operator ResourceAddress([CanBeNull] string? descriptorString)
	{
		// A null string gives a null address object; any other string is converted to
		// ResourceDescriptor through that type's explicit conversion.
		return FromString(descriptorString);
	}

	/// <summary>
	/// Converts an object to its network address equivalent.
	/// </summary>
	/// <param name="resourceDescriptor">Object to be converted.</param>

	[NotNull]
	public static ResourceAddress FromResourceDescriptor([CanBeNull] ResourceDescriptor resourceDescriptor)
	{
		if (resourceDescriptor != null)
			return new ResourceAddress(resourceDescriptor);
		else
			return Null;
	}

	/// <summary>
	/// Converts a string to its network address equivalent.
	/// </summary>
	/// <param name="descriptorString">String to be converted.</param>

	[NotNull]
	public static ResourceAddress FromString([CanBeNull] string? descriptorString)
	{
		if (!(descriptorString is null))
			return new ResourceAddress(new ResourceDescriptor(descriptorString));
		else
			return Null;
	}

	/// <summary>
	/// Determines whether this resource address is null.
	/// </summary>

	[Description("Determines whether this resource address is null.")]
	public override bool IsNull => ResourceDescriptor.IsNull;

	/// <summary>
	/// See the property description.
	/// </summary>

	[Category("General")]
	[DisplayName("Resource Descriptor")]
	[Description("The resource associated with this network address.")]
	[RefreshProperties(RefreshProperties.All)]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	public ResourceDescriptor ResourceDescriptor
	{
		get => _resourceDescriptor;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			_resourceDescriptor = value;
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
		if (obj.GetType() != this.GetType())
		{
			return false;
		}
		return Equals((ResourceAddress)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>

	public override int GetHashCode()
	{
		unchecked
		{
			return (base.GetHashCode() * 397) ^ _resourceDescriptor.GetHashCode();
		}
	}

	/// <summary>
	/// Returns a System.String that represents the current System.Object.
	/// </summary>

	public override string? ToString()
	{
		// An interface name comes out as "(eth0) " followed by the descriptor text; without one,
		// only the descriptor text remains.
		string? result = base.ToString();
		if (!string.IsNullOrEmpty(result))
			result += " ";
		result += ResourceDescriptor?.ToString();
		return result;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>

	public override object Clone()
	{
		// Cloning goes through the copy constructor, so the clone gets its own descriptor copy.
		// The interface name string is immutable and can be shared.
		return DeepClone();
	}

	/// <summary>
	/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
	/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("ResourceDescriptor", ResourceDescriptor);
	}

	/// <summary>
	/// Returns a <see cref="ResourceAddress"/> object that is a deep clone of the source object.
	/// </summary>

	[NotNull]
	private ResourceAddress DeepClone()
	{
		return new ResourceAddress(this);
	}

	/// <summary>
	/// Resets <see cref="ResourceDescriptor"/> to its default value.
	/// </summary>

	private void ResetResourceDescriptor()
	{
		// ResetResourceDescriptor and ShouldSerializeResourceDescriptor are found by name through
		// System.ComponentModel to provide reset and default handling in property grids and
		// designers.
		ResourceDescriptor = ResourceDescriptor.Null;
	}

	/// <summary>
	/// Indicates whether the value of <see cref="ResourceDescriptor"/> should be persisted.
	/// </summary>

	private bool ShouldSerializeResourceDescriptor()
	{
		// The comparison uses ResourceDescriptor's own != operator against its Null value.
		return ResourceDescriptor != ResourceDescriptor.Null;
	}

	/// <summary>
	/// Indicates whether the current object is equal to another object of the same type.
	/// </summary>
	/// <param name="other">An object to compare with this object.</param>

	protected bool Equals([NotNull] ResourceAddress other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// Descriptor equality is by value through ResourceDescriptor.Equals, and GetHashCode uses
		// the same descriptor, so equal addresses hash alike.
		return base.Equals(other) && _resourceDescriptor.Equals(other._resourceDescriptor);
	}

	/// <summary>
	/// Reads the element contents from the XmlReader.
	/// </summary>

	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		base.ReadXmlElement(reader);
		// A missing element reads as ResourceDescriptor.Null, which is also the value
		// WriteXmlElement skips, so a null descriptor survives a round trip.
		ResourceDescriptor = reader
			.DeserializeWithDefault<ResourceDescriptor>("ResourceDescriptor", XmlNs, ResourceDescriptor.Null);
	}

	/// <summary>
	/// Writes the element contents to the XmlWriter.
	/// </summary>

	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		base.WriteXmlElement(writer);
		writer.SerializeWithDefault("ResourceDescriptor", XmlNs, ResourceDescriptor, ResourceDescriptor.Null);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		get { return this.DataContractStaticNamespace(); }
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// Resource descriptor associated with this network address.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ResourceDescriptor _resourceDescriptor;
}
