/*
 * Stores, for each event category ID, the array of event attribute IDs that belong to it, on top
 * of a standard generic dictionary. It exposes the same data to COM through an explicitly
 * implemented interface whose int keys are widened to the long keys used internally. Equality is
 * value-based, and the static operators route through Equals. ReadXml rebuilds entries from child
 * elements of the current XML element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
#pragma warning disable 1587
/// <summary>
/// Dictionary with category ID as the key and arrays of attribute IDs as values
/// </summary>
/// <remarks>
/// <para>
/// Note that in this code, &quot;<b>Class</b>&quot; devotes strictly a <i>.NET type</i>, an entity with which lessons such as Object-Oriented
/// Programming are conveniently exercised (see the official
/// <a href="http://msdn2.microsoft.com/en-us/library/b5zw5zc6.aspx">.NET Glossary</a>).
/// To avoid ambiguities with the OPC and COM terminology, outside of this code, BriviNex preferably uses the terms &quot;<b>type</b>&quot;
/// or &quot;<b>.NET type</b>&quot; in these cases.
/// </para>
/// </remarks>
#pragma warning restore 1587
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_AEAttributeSetDictionary))]
[ComVisible(true)]
[Description("This is a dictionary where the key is category ID, and the value an array of event attribute IDs for that category.")]
[Designable]
[Guid("8522EB62-93D2-41DA-A906-5C4A7CF39C4D")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeSetDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(AEAttributeSetDictionary))]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class AEAttributeSetDictionary : Dictionary<long, long[]>,  _AEAttributeSetDictionary, IXmlSerializable
{
	#region Constructors

	/// <summary>
	/// Default constructor.
	/// </summary>
	public AEAttributeSetDictionary()
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="dictionary">The dictionary to copy.</param>
	public AEAttributeSetDictionary([NotNull] IDictionary<long, long[]> dictionary)
		: base(dictionary)
	{
		ContractUtils.RequiresNotNull(dictionary, "dictionary");
	}

	/// <summary>
	/// Constructor that allows to set capacity to accommodate a certain number of entries.
	/// </summary>
	/// <param name="capacity">The initial number of items the dictionary can contain.</param>
	public AEAttributeSetDictionary(int capacity)
		: base(capacity)
	{
	}

	#endregion
	#region Serialization

	/// <summary>
	/// Constructor specifically for deserialization.
	/// </summary>
	/// <param name="info">The serialization info.</param>
	/// <param name="context">The streaming context.</param>
	protected
		AEAttributeSetDictionary([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		ContractUtils.RequiresNotNull(info, "info");
	}

	#endregion

	// Returns a fresh instance on every read, so a caller that adds entries to it never changes
	// what the next caller gets.
	[NotNull]
	public static AEAttributeSetDictionary Empty
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<AEAttributeSetDictionary>();
			return new AEAttributeSetDictionary();
		}
	}

	public static bool operator ==([CanBeNull] AEAttributeSetDictionary attributeSetDictionary1, [CanBeNull] AEAttributeSetDictionary attributeSetDictionary2)
	{
		// Covers both arguments being null, as well as the same instance passed twice.
		if (ReferenceEquals(attributeSetDictionary1, attributeSetDictionary2))
			return true;
		// The casts to object keep these null tests from calling this operator again, which would
		// recurse without end.
		if (((object)attributeSetDictionary1 == null) || ((object)attributeSetDictionary2 == null))
			return false;
		return attributeSetDictionary1.Equals(attributeSetDictionary2);
	}

	public static bool operator !=([CanBeNull] AEAttributeSetDictionary attributeSetDictionary1, [CanBeNull] AEAttributeSetDictionary attributeSetDictionary2)
	{
		return !(attributeSetDictionary1 == attributeSetDictionary2);
	}

	#region IXmlSerializable members

	// Returning null is the usual IXmlSerializable convention when no schema is supplied.
	public XmlSchema GetSchema()
	{
		return null;
	}

	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public void ReadXml(XmlReader reader)
	{
		NoContract.RequiresNotNull(reader, "reader");

		// Skips whitespace, comments and the XML declaration so the reader rests on the element
		// that wraps the entries.
		reader.MoveToContent();
		// Read before ReadStartElement moves the reader. A self-closing element such as <X/> has
		// no end tag, so ReadEndElement must not run for it.
		bool isEmptyElement = reader.IsEmptyElement;
		reader.ReadStartElement();
		if (!isEmptyElement)
		{
			// Each child element is one key/value entry. The loop stops at the wrapper's end tag.
			while (reader.IsStartElement())
			{
				DictionaryEntry<long, long[]> entry = reader.DeserializeNotNull<DictionaryEntry<long, long[]>>();
				// Entries are appended to whatever the dictionary already holds. A key repeated in
				// the XML, or one already present, makes Dictionary.Add throw ArgumentException.
				Add(entry.Key, entry.Value);
			}
			reader.ReadEndElement();
		}
	}

	#endregion
	#region _AEAttributeSetDictionary members

	// COM callers pass IDs as int. Casting through uint keeps the bit pattern, so int -1 becomes
	// uint 4294967295 and then long 4294967295, not long -1. The same mapping is used by every
	// key-taking member below, so the keys stay consistent.
	void _AEAttributeSetDictionary.Add(int key, object item)
	{
		// The cast to long[] throws InvalidCastException when item is any other non-null type.
		Add((long)(uint)key, (long[])item);
	}

	bool _AEAttributeSetDictionary.ContainsKey(int key)
	{
		return ContainsKey((long)(uint)key);
	}

	IEnumerator _AEAttributeSetDictionary.GetEnumerator()
	{
		ContractUtils.EnsuresNotNullResult<IEnumerator>();
		// Goes through the non-generic IEnumerable, so COM sees boxed KeyValuePair<long, long[]>
		// items.
		return ((IEnumerable)this).GetEnumerator();
	}

	bool _AEAttributeSetDictionary.Remove(int key)
	{
		return Remove((long)(uint)key);
	}

	bool _AEAttributeSetDictionary.TryGetValue(int key, out object value)
	{
		// An out object argument cannot bind directly to the long[] out parameter, so the value
		// passes through this local. On a miss it stays null, and value is set to null.
		long[] tempValue;
		bool result = TryGetValue((long)(uint)key, out tempValue);
		value = tempValue;
		return result;
	}

	#endregion
	#region Equality members

	public override bool Equals([CanBeNull] object obj)
	{
		// The exact type check means an instance of a derived type never equals a base instance,
		// even with identical contents.
		if ((obj == null) || (GetType() != obj.GetType()))
			return false;
		AEAttributeSetDictionary other = (AEAttributeSetDictionary)obj;
		// SequenceEqual walks both dictionaries in enumeration order and compares the pairs at
		// matching positions with the given comparer. It also returns false when the counts
		// differ.
		return this.SequenceEqual(other, new AEAttributeSetKeyValuePairEqualityComparer());
	}

	[SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Int64[]>.Keys")]
	[SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Int64[]>.Values")]
	public override int GetHashCode()
	{
		// Combines one hash over all keys and one over all values with XOR.
		return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
	}

	#endregion
}
}
