/*
 * Maps 64-bit attribute IDs to attribute values of any type, including null, on top of the generic
 * dictionary, with XML serialization, content equality and a COM-facing interface. Each key-taking
 * COM member receives a 32-bit key and widens it through uint, so -1 addresses ID 4294967295.
 * ReadXml appends one serialized key/value entry per child element, and WriteXml emits the same
 * entries without a wrapper. The == and != operators route through Equals so that they agree with
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents;

/// <summary>Dictionary with attribute IDs as [<c>long</c>].</summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_AEAttributeValueDictionary))]
[Guid("B9B6AFEE-D98D-4D71-9FB6-F46AC668A070")]
[CLSCompliant(true)]
[Instances(typeof(AEAttributeValueDictionary))]
[Instances(
	"BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
	"BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
]
[Tester(
	"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
	"BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
]
[Tester(
	"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(CollectionConverter))]
[ElementsCanBeNull]
[DisplayName("OPC-A&E Attribute Value Dictionary")]
[Description("This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.")]
[Designable]
public sealed class AEAttributeValueDictionary : Dictionary<long, object?>, _AEAttributeValueDictionary, IXmlSerializable
{
	/// <summary>An empty instance of this type.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] [ElementsNotNull]
	public static AEAttributeValueDictionary Empty
	{
		// Returns a newly constructed dictionary on each read, so entries a caller adds to it are
		// never seen by later readers of Empty.
		[ThrowsNothing] get { return new AEAttributeValueDictionary(); }
	}

	/// <summary>Creates an empty instance.</summary>
	[ThrowsNothing]
	public AEAttributeValueDictionary()
	{
	}

	// Copies all entries, null values included; only the dictionary reference itself is checked,
	// and ArgumentNullException is thrown if it is null. This differs from the attribute-set
	// dictionary, whose parameter is annotated with non-null elements. Value objects are shared
	// with the source, not cloned.
	[Throws(typeof(ArgumentNullException))]
	/// <summary>Creates an instance and initializes it from the argument.</summary>
	/// <param name="dictionary">The argument to initialize this instance from.</param>
	public AEAttributeValueDictionary([NotNull] [ElementsCanBeNull] IDictionary<long, object?> dictionary)
		: base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
	{
	}

	/// <summary>Creates an instance with the specified <paramref name="capacity"/>.</summary>
	/// <param name="capacity">The initial number of elements that this instance can contain.</param>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public AEAttributeValueDictionary([ValueLimits(0, Int32.MaxValue)] int capacity)
		: base(capacity)
	{
	}

	/// <summary>Creates an instance from a serialization info.</summary>
	/// <param name="info">The info to create this instance from.</param>
	/// <param name="context">The context.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	AEAttributeValueDictionary([NotNull] SerializationInfo info, StreamingContext context) : base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
	}

	#region IXmlSerializable

	[ComVisible(false)]
	[ThrowsNothing]
	public XmlSchema? GetSchema()
	{
		// Returns null, as IXmlSerializable expects; no schema is described for this type.
		return null;
	}

	/// <summary>
	/// Reads into this instance from an XML representation from the specified <paramref name="reader"/>.
	/// </summary>
	/// <param name="reader">The reader to read the XML from.</param>
	[ComVisible(false)]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(XmlException))]
	public void ReadXml(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		// Taken from decompiled XmlSerializer-generated serializers...

		reader.MoveToContent();
		// IsEmptyElement must be read before ReadStartElement advances. A self-closing wrapper has
		// no end tag, so ReadEndElement must be skipped for it or it would throw XmlException.
		var isEmptyElement = reader.IsEmptyElement;
		reader.ReadStartElement();
		if (!isEmptyElement)
		{
			// This would be recursive, could execute hundreds of times...
			while (reader.IsStartElement())
			{
				// Each child element becomes one key/value entry, and the value may be null.
				// Entries are added to the existing content, so a repeated key throws
				// ArgumentException from Add.
				var item = reader.DeserializeNotNull<DictionaryEntry<long, object?>>();
				Add(item.Key, item.Value);
			}
			// Consumes the wrapper's end tag, leaving the reader just after this element.
			reader.ReadEndElement();
		}
	}

	/// <summary>Writes the XML representation of this instance into the specified <paramref name="writer"/>.</summary>
	/// <param name="writer">The writer to write the XML to.</param>
	[ComVisible(false)]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public void WriteXml(XmlWriter writer)
	{
		// Writes only the entries; the caller writes the surrounding element, matching the wrapper
		// that ReadXml consumes.
		Always.RequiresNotNull(writer, nameof(writer));

		// Write the dictionary out as an array.

		foreach (DictionaryEntry<long, object?> item in this)
			writer.Serialize(item);
	}

	#endregion
	
	#region Equals and its friends

	// The reference test handles both-null and same-instance; one null gives false; otherwise the
	// result is that of Equals.
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1, [CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
	{
		// Same reference?
		if (ReferenceEquals(attributeValueDictionary1, attributeValueDictionary2))
			return true;

		// Any is null? (we know they are not both null)
		if (attributeValueDictionary1 is null || attributeValueDictionary2 is null)
			return false;

		// Checked versions test for identical item count.
		return attributeValueDictionary1.Equals(attributeValueDictionary2);
	}

	[ThrowsNothing]
	public static bool operator !=([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1, [CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
	{
		// Negates == so the null and content rules stay identical for both operators.
		return !(attributeValueDictionary1 == attributeValueDictionary2);
	}

	[MustUseReturnValue]
	[ThrowsNothing]
	public override bool Equals([CanBeNull] object obj)
	{
		if (ReferenceEquals(obj, null))
			return false;
		// Requires the exact runtime type, so a dictionary of any other type never compares equal,
		// even when it holds the same entries.
		if (GetType() != obj.GetType())
			return false;

		var other = (AEAttributeValueDictionary) obj;
		// Unlike the attribute-set dictionary, no pair comparer is passed to ContentEquals here.
		return this.ContentEquals(other);
	}

	[MustUseReturnValue]
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// XORs the hashes of the key and value sequences. Any change to how Equals compares
		// contents must keep this consistent with it.
		return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
	}

	#endregion
	
	#region ToString
	
	[MustUseReturnValue]
	[ThrowsNothing]
	public override string ToString()
	{
		// Reports only the count, e.g. "2 OPC A&E attribute value(s)".
		return $"{Count} OPC A&E attribute value(s)";
	}

	#endregion
	
	#region _AEAttributeValueDictionary

	[ThrowsNothing]
	bool _AEAttributeValueDictionary.ContainsKey(int key)
	{
		// Widens through uint, so key -1 looks up ID 4294967295 and negative IDs are unreachable
		// from COM.
		return ContainsKey((long) (uint) key);
	}

	[ThrowsNothing]
	System.Collections.IEnumerator _AEAttributeValueDictionary.GetEnumerator()
	{
		// Wraps the non-generic IDictionary enumerator for COM clients.
		return new DictionaryEnumerator2(((System.Collections.IDictionary) this).GetEnumerator());
	}

	[ThrowsNothing]
	bool _AEAttributeValueDictionary.Remove(int key)
	{
		return Remove((long) (uint) key);
	}

	[ThrowsNothing]
	bool _AEAttributeValueDictionary.TryGetValue(int key, out object? value)
	{
		// The value type is already object?, so the out parameter is passed straight through. It
		// is null both for a missing key and for a stored null value, so only the return value
		// tells the two apart.
		return TryGetValue((long) (uint) key, out value);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	object? _AEAttributeValueDictionary.this[int key]
	{
		// The getter throws KeyNotFoundException for a missing key. The setter adds the key when
		// it is absent and overwrites it otherwise, so unlike Add it never fails on a duplicate.
		[Throws(typeof(KeyNotFoundException))]
		get { return this[(long) (uint) key]; }
		[ThrowsNothing]
		set { this[(long) (uint) key] = value; }
	}

	[Throws(typeof(ArgumentException))]
	void _AEAttributeValueDictionary.Add(int key, object? item)
	{
		// Throws ArgumentException when the widened key already exists; a null item is accepted
		// and stored.
		Add((long) (uint) key, item);
	}

	System.Type _AEAttributeValueDictionary.GetType()
	{
		return GetType();
	}

	bool _AEAttributeValueDictionary.ContainsValue(object value)
	{
		// Compares values with the dictionary's default comparer, which calls object.Equals. Boxed
		// numbers of the same type match by value, while arrays match only by reference.
		return ContainsValue(value);
	}

	#endregion
}
