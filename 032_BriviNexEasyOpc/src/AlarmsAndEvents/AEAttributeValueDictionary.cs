using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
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
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
#pragma warning disable 1587
/// <summary>
/// Dictionary with attribute ID as the key and event attribute value as value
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
[ComDefaultInterface(typeof(_AEAttributeValueDictionary))]
[ComVisible(true)]
[Description("This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.")]
[Designable]
[Guid("B9B6AFEE-D98D-4D71-9FB6-F46AC668A070")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(AEAttributeValueDictionary))]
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
public partial class AEAttributeValueDictionary : Dictionary<long, object>, _AEAttributeValueDictionary, IXmlSerializable
{
	#region Constructors

	/// <summary>
	/// Default constructor.
	/// </summary>
	public AEAttributeValueDictionary()
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="dictionary">The dictionary to copy.</param>
	public AEAttributeValueDictionary([NotNull] IDictionary<long, object> dictionary)
		: base(dictionary)
	{
		// Runs after the base constructor has already copied the entries, so a null argument
		// reaches the base first.
		ContractUtils.RequiresNotNull(dictionary, "dictionary");
	}

	/// <summary>
	/// Constructor that allows to set capacity to accommodate a certain number of entries.
	/// </summary>
	/// <param name="capacity">The initial number of items the dictionary can contain.</param>
	public AEAttributeValueDictionary(int capacity)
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
		AEAttributeValueDictionary([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// Runs after the base constructor has already read from the info.
		ContractUtils.RequiresNotNull(info, "info");
	}

	#endregion

	#region Equality members

	public static bool operator ==([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1, [CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
	{
		// Also covers both operands being null.
		if (ReferenceEquals(attributeValueDictionary1, attributeValueDictionary2))
			return true;
		// Casting to object avoids calling this operator recursively.
		if (((object)attributeValueDictionary1 == null) || ((object)attributeValueDictionary2 == null))
			return false;
		return attributeValueDictionary1.Equals(attributeValueDictionary2);
	}

	public static bool operator !=([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1, [CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
	{
		return !(attributeValueDictionary1 == attributeValueDictionary2);
	}

	[NotNull]
	public static AEAttributeValueDictionary Empty
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<AEAttributeValueDictionary>();
			// A new instance each time, so callers may fill it without affecting other users of
			// Empty.
			return new AEAttributeValueDictionary();
		}
	}

	public override bool Equals([CanBeNull] object obj)
	{
		if ((obj == null) || (GetType() != obj.GetType()))
			return false;
		AEAttributeValueDictionary other = (AEAttributeValueDictionary)obj;
		// Compares pairs by key regardless of enumeration order, so values are compared with
		// their own Equals; arrays stored as values compare by reference.
		return (Count == other.Count) && this.All(pair =>
		{
			object otherValue;
			return other.TryGetValue(pair.Key, out otherValue) && object.Equals(pair.Value, otherValue);
		});
	}

	[SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Object>.Keys")]
	[SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Object>.Values")]
	public override int GetHashCode()
	{
		// XOR of the key and value hashes; it must stay consistent with Equals, so equal
		// dictionaries have to produce equal element hashes.
		return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
	}

	#endregion
	#region IXmlSerializable members

	public XmlSchema GetSchema()
	{
		// No schema is published for this XML form.
		return null;
	}

	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public void ReadXml(XmlReader reader)
	{
		NoContract.RequiresNotNull(reader, "reader");

		// Skips whitespace and declarations so the check below looks at the wrapper element
		// itself.
		reader.MoveToContent();
		// Read before ReadStartElement, because afterwards the reader has moved on; an empty
		// wrapper has no end tag to consume.
		bool isEmptyElement = reader.IsEmptyElement;
		reader.ReadStartElement();
		if (!isEmptyElement)
		{
			while (reader.IsStartElement())
			{
				// Each child element is one key/value pair; Add throws on a duplicate key, so a
				// document repeating an ID fails to load.
				DictionaryEntry<long, object> entry = reader.DeserializeNotNull<DictionaryEntry<long, object>>();
				Add(entry.Key, entry.Value);
			}
			// Consumes the wrapper's end tag so the caller's reader sits after this element.
			reader.ReadEndElement();
		}
	}

	#endregion
	#region _AEAttributeValueDictionary members

	object _AEAttributeValueDictionary.this[int key]
	{
		// COM IDs arrive as 32-bit ints; casting through uint maps negative values to the upper
		// unsigned range, so -1 reads key 4294967295. A missing key throws rather than returning
		// null.
		get { return this[(long)(uint)key]; }
	}

	void _AEAttributeValueDictionary.Add(int key, object item)
	{
		// The same uint widening as the other COM members, so an ID added here matches one looked
		// up through ContainsKey, Remove or TryGetValue.
		Add((long)(uint)key, item);
	}

	bool _AEAttributeValueDictionary.ContainsKey(int key)
	{
		return ContainsKey((long)(uint)key);
	}

	IEnumerator _AEAttributeValueDictionary.GetEnumerator()
	{
		ContractUtils.EnsuresNotNullResult<IEnumerator>();
		// Returns the non-generic enumerator so COM clients receive KeyValuePair items boxed as
		// objects.
		return ((IEnumerable)this).GetEnumerator();
	}

	bool _AEAttributeValueDictionary.Remove(int key)
	{
		return Remove((long)(uint)key);
	}

	bool _AEAttributeValueDictionary.TryGetValue(int key, out object value)
	{
		return TryGetValue((long)(uint)key, out value);
	}

	#endregion
}
}
