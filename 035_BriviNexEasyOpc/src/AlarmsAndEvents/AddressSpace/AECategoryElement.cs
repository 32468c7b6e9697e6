using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Xml;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
#region Automation interface

/// <summary>
/// Interface to the <see cref="AECategoryElement"/> object, suitable for use from VBScript and JScript (including browsers).
/// </summary>
internal interface _AECategoryElement
{
	/// <summary>
	/// System.Type of this object. This property is necessary because the <see cref="GetType()"/> method
	/// is not visible for client languages.
	/// </summary>
	Type GetType();

	#region Property access (a PE region starts here)

	/// <summary>
	/// CategoryId.
	/// </summary>
	int CategoryId { get; set; }

	/// <summary>
	/// Description.
	/// </summary>
	string Description { get; set; }

	/// <summary>
	/// String representation of this object.
	/// </summary>
	string DisplayString { get; }
	#endregion
}
#endregion

/// <summary>
/// Information gathered about an event category. Instances of this class are immutable.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
#region Agent information
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_AECategoryElement))]
[ComVisible(true)]
[Guid("98A139C6-0F0F-428B-A40D-8C3F503B4651")]
[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
#endregion
#region Agent information (Testing attributes)
[Description("Contains information gathered about an OPC event category.")]
[Designable]
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AECategoryElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[KnownType(typeof(AEAttributeElementCollection))]
[KnownType(typeof(AEConditionElementCollection))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#endregion
public sealed class AECategoryElement : Info, _AECategoryElement, ICloneable
{
	#region Public constants

	/// <summary>
	/// Initial value of the <see cref="CategoryId"/> property.
	/// </summary>
	/// <seealso cref="CategoryId"/>
	public const long DefaultCategoryId = 0;

	/// <summary>
	/// Initial value of the <see cref="Description"/> property.
	/// </summary>
	/// <seealso cref="Description"/>
	public const string DefaultDescription = "";

	#endregion

	#region Private fields

	#region PE region name="Property access fields" (var -> _var, "(.+)" -> _$1)

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long _categoryId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _description;

	[CanBeNull]
	private AEAttributeElementCollection _deserializingAttributeElements;

	[CanBeNull]
	private AEConditionElementCollection _deserializingConditionElements;

	#endregion
	#endregion

	#region Construction and destruction

	/// <summary>
	/// Default constructor. Initializes properties to default values.
	/// </summary>
	/// <seealso cref="AECategoryElement(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AECategoryElement)"/>
	public AECategoryElement()
		: this(DefaultCategoryId, DefaultDescription, DefaultConditionElements, DefaultAttributeElements)
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="categoryElement"> The instance to copy from. </param>
	/// <seealso cref="AECategoryElement()"/>
	[ContractVerification(false)]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public AECategoryElement([NotNull] AECategoryElement categoryElement)
		: this(
			categoryElement.CategoryId,
			categoryElement.Description,
			new AEConditionElementCollection(categoryElement.ConditionElements),
			new AEAttributeElementCollection(categoryElement.AttributeElements))
	{
		// These checks run only after the chained constructor has already read categoryElement, so
		// a null argument fails there before reaching this line.
		ContractUtils.RequiresNotNull(categoryElement, "categoryElement");
		Contract.Requires(categoryElement.AttributeElements != null);
		Contract.Requires(categoryElement.ConditionElements != null);
		Contract.Requires(categoryElement.Description != null);
	}


	/// <summary>
	/// Constructor that uses explicit values for the properties.
	/// </summary>
	/// <param name="categoryId"> The initial value for the <see cref="CategoryId"/> property. </param>
	/// <param name="description"> The initial value for the <see cref="Description"/> property. </param>
	/// <param name="conditionElements">The initial value for the <see cref="ConditionElements"/> property.</param>
	/// <param name="attributeElements">The initial value for the <see cref="AttributeElements"/> property.</param>
	[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
	public AECategoryElement(long categoryId, [NotNull] string description, [NotNull] AEConditionElementCollection conditionElements, [NotNull] AEAttributeElementCollection attributeElements)
	{
		ContractUtils.RequiresNotNull(description, "description");
		ContractUtils.RequiresNotNull(conditionElements, "conditionElements");
		ContractUtils.RequiresNotNull(attributeElements, "attributeElements");
		_categoryId = categoryId;
		_description = description;
		ConditionElements = conditionElements;
		AttributeElements = attributeElements;
	}

	/// <summary>
	/// Constructor used by serialization code.
	/// </summary>
	/// <param name="info">Serialization information.</param>
	/// <param name="context">Streaming context.</param>
	private AECategoryElement([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		ContractUtils.RequiresNotNull(info, "info");
		// Binary deserialization reads the same four names that GetObjectData writes; renaming a
		// key on one side breaks round-tripping of previously serialized data.
		_categoryId = info.GetInt64("CategoryId");
		_description = info.GetString("Description");
		// The collections are parked in holding fields rather than assigned to the properties, and
		// OnDeserializedMethod moves them over once the whole object graph has been deserialized.
		_deserializingConditionElements = (AEConditionElementCollection)info.GetValue("ConditionElements", typeof(AEConditionElementCollection));
		_deserializingAttributeElements = (AEAttributeElementCollection)info.GetValue("AttributeElements", typeof(AEAttributeElementCollection));
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Return a default instance of the <see cref="AttributeElements"/> collection.
	/// </summary>
	/// <seealso cref="DefaultCategoryId"/>
	[NotNull]
	public static AEAttributeElementCollection DefaultAttributeElements
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<AEAttributeElementCollection>();
			return new AEAttributeElementCollection();
		}
	}

	/// <summary>
	/// Return a default instance of the <see cref="ConditionElements"/> collection.
	/// </summary>
	/// <seealso cref="DefaultConditionElements"/>
	[NotNull]
	public static AEConditionElementCollection DefaultConditionElements
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<AEConditionElementCollection>();
			return new AEConditionElementCollection();
		}
	}

	/// <summary>
	/// Implements operator ==.
	/// </summary>
	/// <param name="attributeElement1">First instance to compare.</param>
	/// <param name="attributeElement2">Second instance to compare.</param>
	/// <returns>
	/// True if equal.
	/// </returns>
	public static bool operator ==([CanBeNull] AECategoryElement attributeElement1, [CanBeNull] AECategoryElement attributeElement2)
	{
		// If both are null, or both are same instance, return true.
		if(ReferenceEquals(attributeElement1, attributeElement2))
		{
			return true;
		}
		// If one is null, but not both, return false.
		if(ReferenceEquals(attributeElement1, null) || ReferenceEquals(attributeElement2, null))
		{
			return false;
		}
		// Compare the data.
		return attributeElement1.Equals(attributeElement2);
	}

	/// <summary>
	/// Implements operator !=.
	/// </summary>
	/// <param name="attributeElement1">First instance to compare.</param>
	/// <param name="attributeElement2">Second instance to compare.</param>
	/// <returns>
	/// True if not equal.
	/// </returns>
	public static bool operator !=([CanBeNull] AECategoryElement attributeElement1, [CanBeNull] AECategoryElement attributeElement2)
	{
		return !(attributeElement1 == attributeElement2);
	}

	/// <summary>
	/// Implicitly converts an instance of this class to a string.
	/// </summary>
	/// <param name="categoryElement">The instance to convert.</param>
	/// <returns>
	///String representation of the parameter object.
	/// </returns>
	[CanBeNull]
	public static implicit operator String([CanBeNull] AECategoryElement categoryElement)
	{
		if (categoryElement == null)
			return null;
		return categoryElement.ToString();
	}

	#endregion

	#region Public properties

	#region PE region name="Property access" (prop -> Prop, \s_(.+)\s* -> $1)

	/// <summary>
	/// Event attributes that the server can provide as part of an event notification within this event category.
	/// </summary>
	[Description("Event attributes that the server can provide as part of an event notification within this event category.")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
	[ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public AEAttributeElementCollection AttributeElements { get; set; }

	/// <summary>
	/// Category ID.
	/// </summary>
	[DefaultValue(DefaultCategoryId)]
	[Description("Category ID.")]
	// This annotation forces instantiating from a valid, specially crafted, XML-based instance.
	[InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
	[InvalidValue((long)uint.MaxValue + 1, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
	[ValidValue((long)0)]
	[ValidValue((long)1)]
	[ValidValue((long)1000)]
	[ValidValue((long)99999999)]
	[ValidValue((long)uint.MaxValue - 1)]
	[ValidValue((long)uint.MaxValue)]
	public long CategoryId
	{
		get
		{
			return _categoryId;
		}
		// ## CategoryId(Property) trivialSetter
		set
		{
			// Validation happens only here; the explicit-value and serialization constructors
			// write _categoryId directly and bypass this check.
			AEUtilities.ValidateCategoryId(value, "value");
			_categoryId = value;
		}
	}		

	/// <summary>
	/// Event conditions supported by this event category.
	/// </summary>
	[Description("Event conditions supported by this event category.")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
	[ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public AEConditionElementCollection ConditionElements { get; set; }

	/// <summary>
	/// Text name or description for the event category.
	/// </summary>
	[DefaultValue(DefaultDescription)]
	[Description("Text name or description for the event category.")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[ValidValues(typeof(String))]
	[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public string Description
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<String>();
			return _description;
		}
		set
		{
			ContractUtils.RequiresNotNull(value, "value");
			_description = value;
		}
	}

	#endregion
	#endregion
	#region Object overrides

	/// <summary>
	/// Determines whether the specified <see cref="System.Object">System.Object</see>
	/// is equal to the current <see cref="System.Object">System.Object</see>.
	/// </summary>
	/// <param name="obj">The <see cref="System.Object">System.Object</see> to compare to the
	/// current <see cref="System.Object">System.Object</see>.</param>
	/// <returns>
	/// true if the specified <see cref="System.Object">System.Object</see> is equal to the
	/// current <see cref="System.Object">System.Object</see>; otherwise, false.
	/// </returns>
	public override bool Equals([CanBeNull] object obj)
	{
		// If parameter is null, or obj types are different, return false.
		if (obj == null || GetType() != obj.GetType())
			return false;
		// Cast to the actual type.
		AECategoryElement other = (AECategoryElement)obj;
		// Return the long-hand comparison.
		return Equals(other);
	}

	/// <summary>
	/// Returns a hash code for this <see cref="AECategoryElement"/>.
	/// </summary>
	/// <returns>
	/// A hash code for this <see cref="AECategoryElement"/>.
	/// </returns>
	public override int GetHashCode()
	{
		// Hash combines the same four parts that Equals compares, so equal elements hash alike;
		// the collections contribute through their element hashes, not their references.
		return this.CategoryId.GetHashCode() ^ this.Description.GetHashCode() ^ this.ConditionElements.HashCodeOfElements()
			^ this.AttributeElements.HashCodeOfElements()
			^ 0;
	}

	/// <summary>
	/// Returns a <see cref="System.String">System.String</see> that represents the current
	/// <see cref="System.Object">System.Object</see>.
	/// </summary>
	/// <returns>
	/// A <see cref="System.String">System.String</see> that represents the current
	/// <see cref="System.Object">System.Object</see>.
	/// </returns>
	[NotNull]
	public override string ToString()
	{
		ContractUtils.EnsuresNotNullResult<String>();
		return XmlTextFormat();
	}
#endregion

	#region Private methods

	#region ICloneable members

	object ICloneable.Clone()
	{
		return Clone();
	}

	#endregion

	/// <summary>
	/// Get object data.
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	[SecurityCritical]
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		NoContract.RequiresNotNull(info, "info");
		base.GetObjectData(info, context);
		// ## CategoryId(Serialization) serializeUint32
		info.AddValue("CategoryId", this.CategoryId);
		// ## Description(Serialization) serializeString
		info.AddValue("Description", this.Description);
		// ## ConditionElements(Serialization) serializeSerializable
		info.AddValue("ConditionElements", this.ConditionElements);
		// ## AttributeElements(Serialization) serializeSerializable
		info.AddValue("AttributeElements", this.AttributeElements);
	}

	string _AECategoryElement.DisplayString
	{
		get
		{
			return ToString();
		}
	}

	[Description("Category ID.")]
	int _AECategoryElement.CategoryId
	{
		get
		{
			// The long is narrowed to int for scripting clients; an ID above int.MaxValue (up to
			// uint.MaxValue is valid) comes back negative, e.g. 4294967295 reads as -1.
			return (int)CategoryId;
		}
		set
		{
			// Casting through uint maps a negative int from a script back into the unsigned range,
			// e.g. -1 becomes 4294967295, so the setter's range check still passes.
			CategoryId = (uint)value;
		}
	}

	string _AECategoryElement.Description
	{
		get
		{
			return Description;
		}
		set
		{
			// Scripting clients can pass null, but Description must never be null, so null is
			// stored as an empty string instead of throwing.
			Description = value ?? "";
		}
	}
	#endregion
	#region XML-serialization region

	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	protected override void ReadXmlElement(XmlReader reader)
	{
		NoContract.RequiresNotNull(reader, "reader");
		base.ReadXmlElement(reader);
		// ## CategoryId(xml) "readWithDefault '{%dsp%}'; uint32"
		this.CategoryId = reader.ReadElementContentAsLongWithDefault("CategoryId", XmlNs, DefaultCategoryId);
		// ## Description(xml) "readWithDefault '{%dsp%}'; string"
		this.Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
		// ## ConditionElements(xml) "readWithDefault '{%dsp%}'; deserializable"
		this.ConditionElements = reader.DeserializeWithDefault<AEConditionElementCollection>("ConditionElements", XmlNs, DefaultConditionElements);
		// ## AttributeElements(xml) "readWithDefault '{%dsp%}'; deserializable"
		this.AttributeElements = reader.DeserializeWithDefault<AEAttributeElementCollection>("AttributeElements", XmlNs, DefaultAttributeElements);
	}

	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		NoContract.RequiresNotNull(writer, "writer");
		base.WriteXmlElement(writer);
		// ## CategoryId(xml) "writeWithDefault '{%dsp%}'; uint32"
		writer.WriteElementStringAsLongWithDefault("CategoryId", XmlNs, this.CategoryId, DefaultCategoryId);
		// ## Description(xml) "writeWithDefault '{%dsp%}'; string"
		writer.WriteElementStringWithDefault("Description", XmlNs, this.Description, DefaultDescription);
		// ## ConditionElements(xml) "writeConditional '{%dsp%}'; conditionCountElements"
		if (this.ShouldSerializeConditionElements())
		{
			writer.Serialize<AEConditionElementCollection>("ConditionElements", XmlNs, this.ConditionElements);
		}
		// ## AttributeElements(xml) "writeConditional '{%dsp%}'; conditionCountElements"
		if (this.ShouldSerializeAttributeElements())
		{
			writer.Serialize<AEAttributeElementCollection>("AttributeElements", XmlNs, this.AttributeElements);
		}
	}
	#endregion
	#region Private methods

	/// <summary>
	/// Returns a copy of this object.
	/// </summary>
	/// <returns>
	/// Copy of this object.
	/// </returns>
	[NotNull]
	private AECategoryElement Clone()
	{
		ContractUtils.EnsuresNotNullResult<AECategoryElement>();
		return new AECategoryElement(this);
	}

	/// <summary>
	/// Equality test.
	/// </summary>
	/// <param name="other">The instance to compare against.</param>
	/// <returns>true if equal.</returns>
	private bool Equals([NotNull] AECategoryElement other)
	{
		ContractUtils.RequiresNotNull(other, "other");

		// Collections are compared by equivalence of their elements rather than by reference, so a
		// copy made by the copy constructor compares equal to its source.
		return	this.CategoryId == other.CategoryId &&
			this.Description == other.Description &&
			this.ConditionElements.IsEquivalentTo(other.ConditionElements) &&
			this.AttributeElements.IsEquivalentTo(other.AttributeElements) &&
			true;
	}

	/// <summary>
	/// Object invariant.
	/// </summary>
	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// PE region_start Name="Code Contracts" var="*"

		Contract.Invariant(AEUtilities.IsValidCategoryId(this._categoryId));
		Contract.Invariant(this._description != null);

		// PE region_end
	}

	[OnDeserialized]
	private void OnDeserializedMethod(StreamingContext context)
	{
		// Both holding fields are filled by the serialization constructor, so this runs only after
		// that constructor has stored a value for each collection.
		Contract.Requires(this._deserializingConditionElements != null);
		Contract.Requires(this._deserializingAttributeElements != null);
		// Moving the collections here keeps ConditionElements and AttributeElements non-null after
		// binary deserialization, which Equals, GetHashCode and ShouldSerialize* dereference
		// without checks.
		this.ConditionElements = this._deserializingConditionElements;
		this.AttributeElements = this._deserializingAttributeElements;
	}

	private void ResetAttributeElements()
	{
		// ## AttributeElements(xml) "reset '{%dsp%}'; conditionCountElements"
		AttributeElements = DefaultAttributeElements;
	}

	private bool ShouldSerializeAttributeElements()
	{
		// ## AttributeElements(xml) "shouldSerialize '{%dsp%}'; conditionCountElements"
		return AttributeElements.Count != 0;
	}

	private void ResetConditionElements()
	{
		// ## ConditionElements(xml) "reset '{%dsp%}'; conditionCountElements"
		ConditionElements = DefaultConditionElements;
	}

	private bool ShouldSerializeConditionElements()
	{
		// ## ConditionElements(xml) "shouldSerialize '{%dsp%}'; conditionCountElements"
		return ConditionElements.Count != 0;
	}

	[NotNull]
	private string XmlNs
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<String>();
			// The namespace includes the assembly version part, so XML written by one version may
			// not match elements expected by another.
			return String.Format("{0}{1}/Ae", Namespace.XmlNsBase, AssemblyVersionSpec.XmlNsVersionPart);
		}
	}
	#endregion

	Type _AECategoryElement.GetType()
	{
		return base.GetType();
	}
}

}
