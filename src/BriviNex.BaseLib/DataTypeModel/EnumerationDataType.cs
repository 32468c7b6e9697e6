/*
 * Models an enumeration data type as an ordered collection of named members plus a bit width,
 * where -1 means the width is unknown. Every public constructor funnels into the four-argument
 * constructor, which validates its inputs and fills the member collection with copies of the
 * members passed in. Members can then be added, removed and looked up by numeric value. State
 * moves between instances through the copy constructor, through the SerializationInfo constructor
 * paired with GetObjectData, and through ReadXmlElement paired with WriteXmlElement. Equality
 * compares the base data, then the members, then the size, and the explicit interface members
 * forward to the public API.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel
{

/// <summary>
/// A data type consisting of a set of named values.
/// </summary>

[Serializable]
[ComVisible(true)]
[Description("A data type consisting of a set of named values.")]
[DisplayName("Enumeration Data Type")]
[ComDefaultInterface(typeof(_EnumerationDataType))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("72235C2F-432B-477D-AEA5-ECE4A5CE6DD5")]
[CLSCompliant(true)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.EnumerationDataTypeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EnumerationDataType : DataType, _EnumerationDataType,
	INonNullEnumerable<EnumerationMember>
{
	// construction and destruction
	/// <summary>
	/// Default class constructor.
	/// </summary>
	public EnumerationDataType()
		: this(-1)
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationDataType([NotNull] IEnumerable<EnumerationMember> enumerationMembers)
		: this(string.Empty, string.Empty, -1, Always.PassThroughNonNull(enumerationMembers, "enumerationMembers"))
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationDataType(int sizeInBits)
		: this(string.Empty, string.Empty, sizeInBits, Array.Empty<EnumerationMember>())
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationDataType(int sizeInBits, [NotNull] IEnumerable<EnumerationMember> enumerationMembers)
		: this(string.Empty, string.Empty, sizeInBits, Always.PassThroughNonNull(enumerationMembers, "enumerationMembers"))
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationDataType([NotNull] string name)
		: this(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(name, "name"), -1, Array.Empty<EnumerationMember>())
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationDataType([NotNull] string name, [NotNull] string fullName)
		: this(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(fullName, "fullName"), -1, Array.Empty<EnumerationMember>())
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationDataType([NotNull] string name, [NotNull] string fullName, [NotNull] IEnumerable<EnumerationMember> enumerationMembers)
		: this(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(fullName, "fullName"), -1, Always.PassThroughNonNull(enumerationMembers, "enumerationMembers"))
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationDataType([NotNull] string name, [NotNull] string fullName, int sizeInBits)
		: this(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(fullName, "fullName"), sizeInBits, Array.Empty<EnumerationMember>())
	{
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public EnumerationDataType([NotNull] string name, [NotNull] string fullName, [ValueLimitsAttribute(-1, int.MaxValue)] int sizeInBits,
		[NotNull] IEnumerable<EnumerationMember> enumerationMembers)
		: base(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(fullName, "fullName"))
	{
		// Each element must be non-null before any copying starts, so a null anywhere in the
		// sequence throws and nothing is added.
		Always.RequiresAllNotNull(enumerationMembers, "enumerationMembers");

		// -1 is the lowest accepted width and stands for unknown; -2 or lower throws.
		Always.Requires<ArgumentOutOfRangeException>(sizeInBits >= -1, "sizeInBits");

		_sizeInBits = sizeInBits;
		// Members are copied through the EnumerationMember copy constructor rather than shared, so
		// this type holds its own instances, not those the caller passed in.
		EnumerationMembers.AddRange(from member in enumerationMembers select new EnumerationMember(member));
	}

	/// <summary>
	/// Class constructor.
	/// </summary>
	public EnumerationDataType([NotNull] EnumerationDataType enumerationDataType)
		: base(Always.PassThroughNonNull(enumerationDataType, "enumerationDataType"))
	{
		// Copies the backing value; members are copied one by one below, giving the clone a
		// separate collection.
		_sizeInBits = enumerationDataType.SizeInBits;
		EnumerationMembers.AddRange(from member in enumerationDataType.EnumerationMembers select new EnumerationMember(member));
	}

	// Used by binary serialization; the keys read here must stay identical to those written in
	// GetObjectData.
	private EnumerationDataType([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, "info"), context)
	{
		// Assigning the readonly field here replaces the empty collection from the field
		// initializer with the deserialized one.
		_enumerationMembers = info.GetObjectNotNull<EnumerationMemberCollection>("EnumerationMembers");
		_sizeInBits = info.GetObject<int>("SizeInBits");
	}

	// overloaded operators

	/// <summary>
	/// Equality operator.
	/// </summary>
	public static bool operator ==([CanBeNull] EnumerationDataType left, [CanBeNull] EnumerationDataType right)
	{
		// Static object.Equals handles nulls on either side and then calls the Equals override.
		return Equals(left, right);
	}

	/// <summary>
	/// Inequality operator.
	/// </summary>
	public static bool operator !=([CanBeNull] EnumerationDataType left, [CanBeNull] EnumerationDataType right)
	{
		return !Equals(left, right);
	}

	// properties

	/// <summary>
	/// Describes possible enumeration values.
	/// </summary>
	[Description("Describes possible enumeration values.")]
	[DisplayName("Enumeration Members")]
	[ItemNotNull]

	public EnumerationMemberCollection EnumerationMembers
	{
		get { return _enumerationMembers; }
	}

	// Defaults to -1 (unknown) and accepts any value from -1 up to int.MaxValue.
	[Description("How many bits the enumeration value can occupy. Equals to -1 when unknown.")]
	[DefaultValue(-1)]
	[DisplayName("Size In Bits")]
	[ValueLimitsAttribute(-1, int.MaxValue)]
	[PropertyBehaviorAttribute(true)]

	public int SizeInBits
	{
		get { return _sizeInBits; }
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// Rejects values below -1 with ArgumentOutOfRangeException and leaves the old width
			// unchanged.
			Always.Requires<ArgumentOutOfRangeException>(value >= -1, "value");

			_sizeInBits = value;
		}
	}

	// methods

	/// <summary>
	/// Adds an enumeration members to the data type.
	/// </summary>
	[Description("Adds an enumeration members to the data type.")]
	public void Add([NotNull] EnumerationMember enumerationMember)
	{
		Always.RequiresNotNull(enumerationMember, "enumerationMember");
		// Unlike the constructors, Add stores the given instance itself, so later changes to that
		// object show up in this type.
		EnumerationMembers.Add(enumerationMember);
	}

	/// <summary>
	/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;

		var castObj = obj as EnumerationDataType;
		// A different runtime type makes as yield null, so such objects compare unequal.
		return castObj is not null && Equals(castObj);
	}

	/// <summary>
	/// Finds the enumeration member by value.
	/// </summary>
	public EnumerationMember FindByValue(long value)
	{
		// Returns the first member whose Value matches, so with duplicate values the earliest one
		// wins; returns null when nothing matches.
		return EnumerationMembers.FirstOrDefault(member => member.Value == value);
	}

	/// <summary>
	/// Serves as a hash function for this type.
	/// </summary>
	public override int GetHashCode()
	{
		// Only the base hash and the size are mixed in, so two instances that are equal by Equals
		// also share a hash code. For example, a base hash h and a size of 8 give h*397 ^ 8.
		return base.GetHashCode()*397 ^ _sizeInBits;
	}

	/// <summary>
	/// Removes an enumeration member from the data type.
	/// </summary>
	[Description("Removes an enumeration member from the data type.")]
	public void Remove([NotNull] string memberName)
	{
		Always.RequiresNotNull(memberName, "memberName");
		// Which member a name selects, and what happens when no member has that name, is decided
		// by EnumerationMemberCollection.Remove.
		EnumerationMembers.Remove(memberName);
	}

	/// <summary>
	/// Removes an enumeration member from the data type.
	/// </summary>
	public void Remove([NotNull] EnumerationMember enumerationMember)
	{
		Always.RequiresNotNull(enumerationMember, "enumerationMember");
		EnumerationMembers.Remove(enumerationMember);
	}

	/// <summary>
	/// Result of <see cref="DeepClone"/>
	/// </summary>
	public override object Clone()
	{
		// Clone always returns a full copy built by the copy constructor.
		return DeepClone();
	}

	/// <summary>
	/// Returns an enumerator that iterates through a collection.
	/// </summary>
	public IEnumerator<EnumerationMember> GetEnumerator()
	{
		return _enumerationMembers.GetEnumerator();
	}

	/// <summary>
	/// Returns an enumerator that iterates through a collection.
	/// </summary>
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Converts this type to a textual form, using the specified format.
	/// </summary>
	public override string ToString(string format, IFormatProvider formatProvider)
	{
		// The width is shown only when it is known. For example, a base text T with size 8 yields
		// T(8), while size -1 leaves T unchanged.
		string sizeInBitsString = SizeInBits == -1 ? "" : $"({SizeInBits})";

		string result = base.ToString(format, formatProvider) + sizeInBitsString;

		// The verbose V format adds a new line followed by the members' own V text, with every
		// line indented by 2.
		if (format == "V")
		{
			return result + Environment.NewLine +
				EnumerationMembers.ToString("V", formatProvider).IndentLines(2, true);
		}
		return result;
	}

	/// <summary>
	/// Overriden. Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, "info");

		// The base class writes its fields first; the keys added after it must match those the
		// serialization constructor reads.
		base.GetObjectData(info, context);

		info.AddValue("EnumerationMembers", EnumerationMembers);
		info.AddValue("SizeInBits", SizeInBits);
	}

	// explicitly implemented interfaces

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _EnumerationDataType.DisplayString
	{
		get { return ToString(); }
	}

	// Each As… member calls the extension method of the same name. Explicit interface members are
	// not visible through this, so the call resolves to the extension and does not recurse.
	EnumerationDataType _EnumerationDataType.AsEnumerationDataType()
	{
		return this.AsEnumerationDataType();
	}

	OpaqueDataType _EnumerationDataType.AsOpaqueDataType()
	{
		return this.AsOpaqueDataType();
	}

	PrimitiveDataType _EnumerationDataType.AsPrimitiveDataType()
	{
		return this.AsPrimitiveDataType();
	}

	SequenceDataType _EnumerationDataType.AsSequenceDataType()
	{
		return this.AsSequenceDataType();
	}

	StructuredDataType _EnumerationDataType.AsStructuredDataType()
	{
		return this.AsStructuredDataType();
	}

	UnionDataType _EnumerationDataType.AsUnionDataType()
	{
		return this.AsUnionDataType();
	}

	void _EnumerationDataType.Add(object enumerationMember)
	{
		Always.RequiresNotNull(enumerationMember, "enumerationMember");

		// A non-null argument that is not an EnumerationMember makes this cast throw
		// InvalidCastException.
		Add((EnumerationMember) enumerationMember);
	}

	[Description("Finds an enumeration member by its decimal value.")]
	[Throws(typeof(ArgumentOutOfRangeException))]
	public EnumerationMember FindByDecimalValue([ValueLimits(long.MinValue, long.MaxValue)] decimal value)
	{
		// The range check runs before the cast, so an out-of-range value such as 1e19 throws
		// ArgumentOutOfRangeException instead of overflowing. A value inside the range is
		// truncated toward zero: 5.9 looks up member value 5.
		Always.Requires<ArgumentOutOfRangeException>(value >= (decimal) long.MinValue && value <= long.MaxValue, "value");

		return FindByValue((long) value);
	}

	[Description("Finds an enumeration member by its value, given as 32-bit signed integer.")]
	public EnumerationMember FindByInt32Value(int value)
	{
		// The int widens to long without any loss.
		return FindByValue(value);
	}

	[Description("Removes an enumeration member from the data type.")]
	void _EnumerationDataType.Remove(string memberName)
	{
		// A null name from the interface becomes an empty string, which passes the non-null check
		// in Remove.
		Remove(memberName ?? "");
	}

	Type _EnumerationDataType.GetType()
	{
		return GetType();
	}

	// Supplies the namespace for every element this type reads and writes, so reading and writing
	// always agree on it.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		get { return ObjectUtilities.DataContractStaticNamespace<EnumerationDataType>(this); }
	}

	/// <summary>
	/// Overriden. When overridden in a derived class, reads the XML element serialization of this object.
	/// </summary>
	/// <remarks>This method is called by the <see cref="ReadXml"/> method.</remarks>
	protected override void ReadXmlElement(XmlReader reader)
	{
		// The base element content has to be consumed first so the reader is positioned at this
		// type's elements.
		base.ReadXmlElement(reader);
		// Clearing first makes reading into an existing instance replace its members instead of
		// appending to them.
		EnumerationMembers.Clear();
		// A missing EnumerationMembers element yields an empty collection, which matches the
		// writer skipping an empty one.
		EnumerationMembers.AddRange(reader.DeserializeWithDefault<EnumerationMemberCollection>("EnumerationMembers", XmlNs,
			new EnumerationMemberCollection()));
		// A missing SizeInBits element gives -1. The value goes through the setter, so a value
		// below -1 in the XML throws.
		SizeInBits = reader.ReadElementContentAsIntWithDefault("SizeInBits", XmlNs, -1);
	}

	/// <summary>
	/// Overriden. When overridden in a derived class, writes the XML serialization of this object to the element.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);
		// An empty member collection writes no element; on reading, its absence turns back into an
		// empty collection.
		if (EnumerationMembers.Count != 0)
			writer.Serialize<EnumerationMemberCollection>("EnumerationMembers", XmlNs, EnumerationMembers);
		// Uses the same -1 default that ReadXmlElement applies when the element is absent.
		writer.WriteElementStringAsIntWithDefault("SizeInBits", XmlNs, SizeInBits, -1);
	}

	internal override bool AlwaysContainsAny(FunctionalList<DataType> dataTypeList)
	{
		return false;
	}

	internal override bool ContainsAny(FunctionalList<DataType> dataTypeList)
	{
		return false;
	}

	// Returns true without examining the list, unlike the two methods above, which both return
	// false.
	internal override bool IsWholeOrContainsAny(FunctionalList<DataType> dataTypeList)
	{
		return true;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	private EnumerationDataType DeepClone()
	{
		return new EnumerationDataType(this);
	}

	// Checks run in order: base data, then member collections, then size. The first mismatch
	// returns false, and for the last two the differing member's name is attached through
	// AnnotateWithMemberName.
	private bool Equals([NotNull] EnumerationDataType other)
	{
		if (!base.Equals(other))
			return false;
		if (!_enumerationMembers.Equals(other._enumerationMembers))
			return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "EnumerationMembers");
		return _sizeInBits == other._sizeInBits || false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "SizeInBits");
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	// ResetX and ShouldSerializeX follow the ComponentModel naming pattern that designers find by
	// reflection; reset empties the members.
	private void ResetEnumerationMembers()
	{
		EnumerationMembers.Clear();
	}

	// Members count as worth serializing only when at least one is present.
	private bool ShouldSerializeEnumerationMembers()
	{
		return EnumerationMembers.Count != 0;
	}

	// backing fields
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _sizeInBits;

	// Created once per instance and never reassigned outside the serialization constructor, so
	// EnumerationMembers always returns this same collection.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull, ItemNotNull]
	private readonly EnumerationMemberCollection _enumerationMembers = new EnumerationMemberCollection();
}
}
