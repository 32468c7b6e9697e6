using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery;

/// <summary>
/// Specifies an OPC UA application discovery query.
/// </summary>
[Designable, Serializable, ClassInterface(ClassInterfaceType.None), Guid("F72F44FE-A85C-401F-AEE3-8B6A85B3125A")]
[CLSCompliant(true), ComVisible(false), ComDefaultInterface(typeof(_UAApplicationDiscoveryQuery))]
[TypeConverter(typeof(ExpandableObjectConverter)), Description("Specifies an OPC UA application discovery query.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public abstract class UAApplicationDiscoveryQuery
	: UADiscoveryQuery, _UAApplicationDiscoveryQuery
{
	// ReSharper disable UnassignedReadonlyField

	/// <summary>
	/// Default value.
	/// </summary>
	public const bool DefaultFlat = true;

	/// <summary>
	/// Initializes an instance of the class.
	/// </summary>
	protected UAApplicationDiscoveryQuery()
	{
		// ReSharper disable DoNotCallOverridableMethodsInConstructor
		Flat = DefaultFlat;
		// ReSharper restore DoNotCallOverridableMethodsInConstructor
	}

	/// <summary>
	/// Initializes an instance of the class when deserializing.
	/// </summary>
	protected UAApplicationDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info), context)
	{
		Always.RequiresNotNull(info, nameof(info));

		// ReSharper disable VirtualMemberCallInConstructor
		// ReSharper disable DoNotCallOverridableMethodsInConstructor
		Flat = info.GetBoolean("Flat");
		// ReSharper restore DoNotCallOverridableMethodsInConstructor
		// ReSharper restore VirtualMemberCallInConstructor
	}

	/// <summary>
	/// Initializes an instance of the class.
	/// </summary>
	protected UAApplicationDiscoveryQuery([NotNull] UAApplicationDiscoveryQuery applicationDiscoveryQuery)
		: base(Always.PassThroughNonNull(applicationDiscoveryQuery))
	{
		// ReSharper disable VirtualMemberCallInConstructor
		// ReSharper disable DoNotCallOverridableMethodsInConstructor
		Flat = applicationDiscoveryQuery.Flat;
		// ReSharper restore DoNotCallOverridableMethodsInConstructor
		// ReSharper restore VirtualMemberCallInConstructor
	}

	/// <summary>
	/// The equality operator.
	/// </summary>
	public static bool operator ==([CanBeNull] UAApplicationDiscoveryQuery left, [CanBeNull] UAApplicationDiscoveryQuery right)
	{
		return Equals(left, right);
	}

	/// <summary>
	/// The inequality operator.
	/// </summary>
	public static bool operator !=([CanBeNull] UAApplicationDiscoveryQuery left, [CanBeNull] UAApplicationDiscoveryQuery right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Determines whether one element will be returned for each discovery URI.
	/// </summary>
	[DisplayName("Flat")]
	[Description("Determines whether one element will be returned for each discovery URI.")]
	[DefaultValue(DefaultFlat)]
	[PropertyBehavior(true)]
	public bool Flat { get; set; }

	// ReSharper restore UnassignedReadonlyField

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[SuppressMessage("Microsoft.Correctness", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1",
		Justification = "May return 'true'.")]
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(null, obj)) return false;
		if (ReferenceEquals(this, obj)) return true;
		if (obj.GetType() != GetType()) return false;
		return Equals((UAApplicationDiscoveryQuery) obj);
	}

	/// <summary>
	/// Determines whether the specified <see cref="UAApplicationDiscoveryQuery"/> is equal to the current <see cref="UAApplicationDiscoveryQuery"/>.
	/// </summary>
	public bool Equals([CanBeNull] UAApplicationDiscoveryQuery? other)
	{
		if (ReferenceEquals(null, other)) return false;
		// Equality is the base comparison plus Flat. Equals(object) has already made sure both
		// sides have the same runtime type.
		return
			base.Equals(other)
			&& Flat == other.Flat;
	}

	/// <see cref="Object.GetHashCode"/>
	[SuppressMessage("Microsoft.Usage", "CA2219:DoNotExecuteUserCodeInDebugProperty", Justification = "Probably generated code.")]
	public override int GetHashCode()
	{
		// ReSharper disable NonReadonlyMemberInGetHashCode
		// ReSharper disable BaseObjectGetHashCodeCallInGetHashCode
		unchecked
		{
			// The base hash is multiplied by 397 and XORed with Flat's hash. Equal queries share
			// both parts, so their hashes match.
			return
				base.GetHashCode() * 397 ^ Flat.GetHashCode();
		}
		// ReSharper restore BaseObjectGetHashCodeCallInGetHashCode
		// ReSharper restore NonReadonlyMemberInGetHashCode
	}

	/// <see cref="ISerializable.GetObjectData"/>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "'info' is generated by .NET Framework.")]
	// Do not remove the guard, as this is a public method that can be called with a null argument.
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		// The key "Flat" must match the name read back by the deserialization constructor.
		info.AddValue("Flat", Flat);
	}

	/// <summary>
	/// Returns a text representation of the instance.
	/// </summary>
	[SuppressMessage("ReSharper", "ConditionalAccessQualifierIsNonNullableAccordingToAPIContract")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UAApplicationDiscoveryQuery.DisplayString => ToString();

	/// <summary>
	/// Reads element content as an object of type <see cref="Info"/> using the specified <see cref="XmlReader"/>.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		base.ReadXmlElement(reader);
		// If the Flat element is absent, the value falls back to DefaultFlat (true), the same
		// value a newly built query starts with.
		Flat = reader.ReadElementContentAsBooleanWithDefault("Flat", XmlNs, DefaultFlat);
	}

	/// <summary>
	/// Writes the content of the object of type <see cref="Info"/> as XML into the given <see cref="XmlWriter"/>.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		base.WriteXmlElement(writer);
		// This uses the same element name, namespace and default as the read above, so a written
		// value reads back unchanged.
		writer.WriteElementStringAsBooleanWithDefault("Flat", XmlNs, Flat, DefaultFlat);
	}

	/// <summary>
	/// The XML namespace of the data contract of this type.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

	/// <see cref="Common._ClrObject.GetType"/>
	Type _UAApplicationDiscoveryQuery.GetType()
	{
		return base.GetType();
	}
}
