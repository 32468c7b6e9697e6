/*
 * Maps 64-bit category IDs to arrays of 64-bit attribute IDs, building on the generic dictionary
 * and adding XML serialization, content-based equality and a COM-facing interface. COM callers
 * pass 32-bit keys, and each key-taking interface member widens them through uint, so negative
 * ints land in the upper half of the unsigned 32-bit range. XML reading and writing exchange one
 * serialized key/array entry per child element. Reading appends to the existing content rather
 * than replacing it. Equality compares contents with a pair comparer, and the == and != operators
 * route through Equals so that all three agree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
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
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents;

/// <summary>Dictionary with category/attribute IDs as [<c>long</c>].</summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_AEAttributeSetDictionary))]
[Guid("8522EB62-93D2-41DA-A906-5C4A7CF39C4D")]
[CLSCompliant(true)]
[Instances(typeof(AEAttributeSetDictionary))]
[Instances(
	"BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeSetDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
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
[DisplayName("OPC-A&E Attribute Set Dictionary")]
[Description("This is a dictionary where the key is category ID, and the value an array of event attribute IDs for that category.")]
[Designable]
public sealed class AEAttributeSetDictionary :
	Dictionary<long, long[]>, _AEAttributeSetDictionary, IXmlSerializable
{
	/// <summary>An empty instance of this type.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] [ElementsNotNull]
	public static AEAttributeSetDictionary Empty
	{
		// Returns a newly constructed dictionary on each read, so a caller that adds entries to it
		// never changes what later readers of Empty receive.
		[ItemNotNull] [ThrowsNothing] get { return new AEAttributeSetDictionary(); }
	}

	/// <summary>Creates an empty instance.</summary>
	[ThrowsNothing]
	public AEAttributeSetDictionary()
	{
	}

	// Copies every entry of the given dictionary after a helper has checked the argument and
	// thrown ArgumentNullException if it fails. The long[] arrays themselves are shared with the
	// source, not cloned, so changing an array's elements is visible through both dictionaries.
	[Throws(typeof(ArgumentNullException))]
	/// <summary>Creates an instance and initializes it from the argument.</summary>
	/// <param name="dictionary">The argument to initialize this instance from.</param>
	public AEAttributeSetDictionary([NotNull] [ElementsNotNull] IDictionary<long, long[]> dictionary)
		: base(Always.PassThroughAllNonNull(dictionary, nameof(dictionary)))
	{
	}

	/// <summary>Creates an instance with the specified <paramref name="capacity"/>.</summary>
	/// <param name="capacity">The initial number of elements that this instance can contain.</param>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public AEAttributeSetDictionary([ValueLimits(0, Int32.MaxValue)] int capacity)
		: base(capacity)
	{
	}

	/// <summary>Creates an instance from a serialization info.</summary>
	/// <param name="info">The info to create this instance from.</param>
	/// <param name="context">The context.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	AEAttributeSetDictionary([NotNull] SerializationInfo info, StreamingContext context) : base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
	}

	// The reference test covers both the both-null case and the same-instance case. A single null
	// yields false, and otherwise the comparison goes to Equals, so the operator and Equals give
	// the same answer.
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] AEAttributeSetDictionary attributeSetDictionary1, [CanBeNull] AEAttributeSetDictionary attributeSetDictionary2)
	{
		// Same reference?
		if (ReferenceEquals(attributeSetDictionary1, attributeSetDictionary2))
			return true;

		// Any is null? (we know they are not both null)
		if (attributeSetDictionary1 is null || attributeSetDictionary2 is null)
			return false;

		// Checked versions test for identical item count.
		return attributeSetDictionary1.Equals(attributeSetDictionary2);
	}

	[ThrowsNothing]
	public static bool operator !=([CanBeNull] AEAttributeSetDictionary attributeSetDictionary1, [CanBeNull] AEAttributeSetDictionary attributeSetDictionary2)
	{
		// Negates == so both operators share the same null and content rules.
		return !(attributeSetDictionary1 == attributeSetDictionary2);
	}

	#region IXmlSerializable

	// Returns null, as the IXmlSerializable contract expects; no schema is described for this
	// type.
	[ComVisible(false)]
	[ThrowsNothing]
	public XmlSchema? GetSchema()
	{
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
		// IsEmptyElement must be captured before ReadStartElement moves past the element. A
		// self-closing element such as <x/> has no end tag, and calling ReadEndElement on it would
		// throw XmlException.
		var isEmptyElement = reader.IsEmptyElement;
		reader.ReadStartElement();
		if (!isEmptyElement)
		{
			// This would be recursive, could execute hundreds of times...
			while (reader.IsStartElement())
			{
				// Each child element is deserialized as one key/array entry. Nothing is cleared
				// first, so Add throws ArgumentException when a key repeats, either within the XML
				// or against entries already held.
				var item = reader.DeserializeNotNull<DictionaryEntry<long, long[]>>();
				Add(item.Key, item.Value);
			}
			// Consumes the wrapper's end tag so that the reader is left just after this element
			// for the caller.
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
		Always.RequiresNotNull(writer, nameof(writer));

		// Only the entries are written. Under the IXmlSerializable contract the caller writes the
		// enclosing element, which is why ReadXml consumes a wrapper element that this method
		// never opens.
		foreach (DictionaryEntry<long, long[]> item in this)
			writer.Serialize(item);
	}

	#endregion

	#region _AEAttributeSetDictionary

	[ThrowsNothing]
	bool _AEAttributeSetDictionary.ContainsKey(int key)
	{
		// Widens through uint first, so key -1 becomes 4294967295 rather than -1L. COM callers can
		// therefore reach IDs up to 4294967295 but never negative IDs.
		return ContainsKey((long) (uint) key);
	}

	[ThrowsNothing]
	System.Collections.IEnumerator _AEAttributeSetDictionary.GetEnumerator()
	{
		// Enumerates through the non-generic IDictionary enumerator, wrapped for COM clients.
		return new DictionaryEnumerator2(((System.Collections.IDictionary) this).GetEnumerator());
	}

	[ThrowsNothing]
	bool _AEAttributeSetDictionary.Remove(int key)
	{
		return Remove((long) (uint) key);
	}

	[ThrowsNothing]
	bool _AEAttributeSetDictionary.TryGetValue(int key, out object? value)
	{
		// The long[] that is found, or null when the key is missing, is handed back to the COM
		// caller as object.
		var success = TryGetValue((long) (uint) key, out long[]? valueT);
		value = valueT;
		return success;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	Int32Collection _AEAttributeSetDictionary.this[int key]
	{
		// Builds a new Int32Collection on every read, so changes made to it never reach the stored
		// array. Each long is narrowed by a cast that is unchecked in the default context:
		// 4294967295 becomes -1, the reverse of the key widening. A missing key throws
		// KeyNotFoundException.
		[Throws(typeof(KeyNotFoundException))]
		get { return new Int32Collection(this[(long) (uint) key].Select(l => (int) l).ToArray()); }
	}

	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidCastException))]
	void _AEAttributeSetDictionary.Add(int key, object item)
	{
		// The item must be non-null and actually a long[]; any other type fails the cast with
		// InvalidCastException. A key that already exists makes Add throw ArgumentException.
		Always.RequiresNotNull(item, nameof(item));
		Add((long) (uint) key, (long[]) item);
	}

	System.Type _AEAttributeSetDictionary.GetType()
	{
		return GetType();
	}

	bool _AEAttributeSetDictionary.ContainsValue(long[] value)
	{
		// Uses the dictionary's default value comparer, which compares arrays by reference. An
		// array with equal content but a different instance is therefore not found.
		return ContainsValue(value);
	}

	#endregion

	#region Equals and its friends

	[MustUseReturnValue]
	[ThrowsNothing]
	public override bool Equals([CanBeNull] object obj)
	{
		if (ReferenceEquals(obj, null))
			return false;
		// The exact runtime type must match, so a dictionary of any other type is rejected even
		// when it holds identical entries.
		if (GetType() != obj.GetType())
			return false;

		var other = (AEAttributeSetDictionary) obj;
		// Entries are compared through a dedicated pair comparer, because the default equality of
		// long[] is by reference.
		return this.ContentEquals(other, new AEAttributeSetKeyValuePairEqualityComparer());
	}

	[MustUseReturnValue]
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// Combines the hashes of the key sequence and of the value sequence with XOR. If the
		// content comparison in Equals changes, this must stay consistent with it.
		return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
	}

	#endregion

	#region ToString

	[MustUseReturnValue]
	[ThrowsNothing]
	public override string ToString()
	{
		// Reports only the entry count, e.g. "3 OPC A&E attribute set(s)".
		return $"{Count} OPC A&E attribute set(s)";
	}

	#endregion
}
