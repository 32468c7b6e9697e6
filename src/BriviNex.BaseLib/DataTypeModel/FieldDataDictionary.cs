using JetBrains.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

#pragma warning disable 659 // ticket: 11003

namespace BriviNex.BaseLib.DataTypeModel
{

/// <summary>
/// This is a dictionary where the key is a field name, and the value is a generic data of that field.
/// </summary>
/// <remarks>
/// <para><i>This class is fully functional, and may be used.</i></para>
/// <para>Element keys cannot be <c>null</c>.</para>
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_FieldDataDictionary))]
[ComVisible(true)]
[DisplayName("Field Data Dictionary")]
[Description("This is a dictionary where the key is a field name, and the value is a generic data of that field.")]
[Designable]
[ElementsCanBeNull]
[Guid("47d9e47b-96c5-4116-aad8-f547d7470126")]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.FieldDataDictionaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Instances(typeof(FieldDataDictionary))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(CollectionConverter))]
public sealed class FieldDataDictionary :
	Dictionary<string, GenericData>, _FieldDataDictionary, IXmlSerializable
{

	/// <summary>
	/// Default constructor.
	/// </summary>
	public FieldDataDictionary()
	{
	}



	/// <summary>
	/// Constructor with a supplied dictionary.
	/// </summary>
	/// <param name="dictionary">
	/// Supplied dictionary..
	/// </param>
	public FieldDataDictionary([NotNull] [ElementsNotNull] IDictionary<string, GenericData> dictionary)
		: base(dictionary.PassThroughAllNonNull(nameof(dictionary)))
	{
	}



	/// <summary>
	/// Constructor with an initial capacity.
	/// </summary>
	/// <param name="capacity">An initial capacity.</param>
	public FieldDataDictionary(int capacity)
		: base(capacity)
	{
	}



	/// <summary>
	/// Deserialization constructor; added to enable binary serialization of the type.
	/// </summary>
	/// <param name="info">
	/// The serialization info instance.
	/// </param>
	/// <param name="context">
	/// The streaming context.
	/// </param>
	private FieldDataDictionary([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
	}



	/// <summary>
	/// Determines whether the specified <see cref="FieldDataDictionary"/> instances are considered equal.
	/// </summary>
	/// <param name="first">
	/// The first <see cref="FieldDataDictionary"/> instance to compare.</param>
	/// <param name="second">
	/// The second <see cref="FieldDataDictionary"/> instance to compare.</param>
	/// <returns>
	/// True if <paramref name="first"/> and <paramref name="second"/> are the same instance or if both are null
	/// references; otherwise, false.
	/// </returns>
	/// <remarks>
	/// <para>
	/// If you override this method, ALWAYS provide GetHashCode override, which ensures hash codes are equal for equal
	/// objects.
	/// </para>
	/// </remarks>
	public static bool operator ==([CanBeNull] FieldDataDictionary first, [CanBeNull] FieldDataDictionary second)
	{
		// Reference equality first covers the case where both operands are null.
		if (ReferenceEquals(first, second))
			return true;
		// The casts to object force reference comparison, so this operator is not called again
		// recursively.
		if (((object) first == null) || ((object) second == null))
			return false;
		return first.Equals(second);
	}



	/// <summary>
	/// Determines whether the specified <see cref="FieldDataDictionary"/> instances are considered different.
	/// </summary>
	/// <param name="first">
	/// The first <see cref="FieldDataDictionary"/> instance to compare.</param>
	/// <param name="second">
	/// The second <see cref="FieldDataDictionary"/> instance to compare.</param>
	/// <returns>
	/// True if <paramref name="first"/> and <paramref name="second"/> are different instances or if one is a null
	/// reference and the other is not; otherwise, false.
	/// </returns>
	/// <remarks>
	/// <para>
	/// If you override this method, ALWAYS provide GetHashCode override, which ensures hash codes are equal for equal
	/// objects.
	/// </para>
	/// </remarks>
	public static bool operator !=([CanBeNull] FieldDataDictionary first, [CanBeNull] FieldDataDictionary second)
	{
		return !(first == second);
	}



	/// <summary>
	/// Gets an empty dictionary instance; similar to <c>string.Empty</c>.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ElementsNotNull]
	public static FieldDataDictionary Empty => new FieldDataDictionary();



	/// <summary>
	/// Determines whether the specified object instance is considered equal to the current dictionary instance.
	/// </summary>
	/// <returns>
	/// True if the specified object equals the current one; false if the objects are not equal or the type of the object
	/// is not assignment-compatible with the current object.
	/// </returns>
	[MustUseReturnValue]
	public override bool Equals([CanBeNull] object obj)
	{
		if ((obj == null) || (GetType() != obj.GetType()))
			return false;

		// The exact-type check above makes this cast always succeed.
		var other = (FieldDataDictionary) obj;
		// Both sides are sorted by key because Dictionary enumeration order depends on insertion
		// and removal history. Two dictionaries with the same pairs added in a different order
		// would otherwise compare unequal.
		var thisList = this.OrderBy(pair => pair.Key).ToList();
		var otherList = other.OrderBy(pair => pair.Key).ToList();

		return thisList.AnnotatedSequenceEqual(otherList);
	}



	/// <summary>
	/// Serves as a hash function for the dictionary keys and data.
	/// </summary>
	/// <returns>
	/// A hash code for the current dictionary instance, suitable for use in hashing algorithms and data structures like
	/// a hash table.
	/// </returns>
	[MustUseReturnValue]
	public override int GetHashCode()
	{
		// Keys and Values are hashed in enumeration order. Equal dictionaries with different
		// insertion histories can therefore give different hash codes unless HashCodeOfElements is
		// order-independent.
		return Keys.HashCodeOfElements(orderSensitive: false) ^ Values.HashCodeOfElements(orderSensitive: false);
	}



	/// <summary>
	/// This method is reserved and should not be used.
	/// </summary>
	/// <returns>
	/// for the <c>IXmlSerializable</c> interface implementation;
	/// always returns null.
	/// </returns>
	[ComVisible(false)]
	public XmlSchema GetSchema()
	{
		return null;
	}



	/// <summary>
	/// Generates an instance from its cloned XML representation. (I.E. deserializes it.)
	/// </summary>
	/// <param name="reader">
	/// XmlReader instance.
	/// </param>
	/// <remarks>
	/// <para>
	/// This method is implemented to support the <c>IXmlSerializable</c> interface.
	/// </para>
	/// </remarks>
	[ComVisible(false)]
	public void ReadXml([NotNull] XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		// Helper method;
		KeyValuePair<string, GenericData> ReadEntry(XmlReader xmlReader)
		{
			xmlReader.ReadStartElement("Entry", XmlNs);
			// This reads from the outer reader, not from xmlReader. This only works while
			// DeserializeList passes that same reader to ReadEntry.
			var key = reader.ReadElementStringNonNull("Key", XmlNs);
			var value = reader.PolymorphicDeserializeNotNull<GenericData>("Value", XmlNs);
			xmlReader.ReadEndElement();
			return new KeyValuePair<string, GenericData>(key, value);
		}

		// Entries are collected first and added afterwards, so the dictionary is not changed if
		// reading fails partway. Any existing entries are kept, and AddRange is then applied on
		// top of them.
		var list = reader.DeserializeList(ReadEntry);
		// If the key is a duplicate, whether in the XML or already present, Add-style insertion is
		// expected to throw.
		this.AddRange(list);
	}



	/// <summary>
	/// <para>
	/// Converts the value into its XML representation. (I.E. serializes it.)
	/// </para>
	/// </summary>
	/// <param name="writer">
	/// Instance of an object that receives the serialized data.
	/// </param>
	/// <remarks>
	/// <para>
	/// This method is implemented to support the <c>IXmlSerializable</c> interface.
	/// </para>
	/// </remarks>
	[ComVisible(false)]
	public void WriteXml([NotNull] XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		// Each pair is written as an Entry with Key then Value, which is the order that ReadEntry
		// expects.
		foreach (var pair in this)
		{
			writer.WriteStartElement("Entry", XmlNs);
			writer.WriteElementString("Key", XmlNs, pair.Key);
			writer.PolymorphicSerializeNotNull("Value", XmlNs, pair.Value);
			writer.WriteEndElement();
		}
	}

	/// <exception cref="ArgumentNullException"><paramref name="key"/> is <c>null</c></exception>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	GenericData _FieldDataDictionary.this[object key]
	{
		get
		{
			Always.RequiresNotNull(key, nameof(key));
			// The explicit cast throws InvalidCastException for a key that is not a string. The
			// getter also throws KeyNotFoundException for an absent key.
			return this[(string) key];
		}

		set
		{
			Always.RequiresNotNull(key, nameof(key));
			Always.RequiresNotNull(value, nameof(value));

			// The indexer replaces an existing entry, unlike Add, which throws on a duplicate key.
			this[(string) key] = value;
		}
	}

	/// <exception cref="ArgumentNullException"><paramref name="key"/> is <c>null</c></exception>

	void _FieldDataDictionary.Add(object key, object item)
	{
		Always.RequiresNotNull(key, nameof(key));
		Always.RequiresNotNull(item, nameof(item));

		// Both casts throw InvalidCastException on a wrong type. Add throws ArgumentException if
		// the key is already present.
		Add((string) key, (GenericData) item);
	}

	/// <exception cref="ArgumentNullException"><paramref name="key"/> is <c>null</c></exception>

	bool _FieldDataDictionary.ContainsKey(object key)
	{
		Always.RequiresNotNull(key, nameof(key));
		return ContainsKey((string) key);
	}



	bool _FieldDataDictionary.ContainsValue(object value)
	{
		// A null value is not rejected here, and a value that is not GenericData throws
		// InvalidCastException.
		return ContainsValue((GenericData) value);
	}



	IEnumerator _FieldDataDictionary.GetEnumerator()
	{
		// The non-generic IDictionary enumerator yields DictionaryEntry items, which are wrapped
		// for COM callers.
		return new DictionaryEnumerator2(((IDictionary)this).GetEnumerator());
	}

	/// <exception cref="ArgumentNullException"><paramref name="key"/> is <c>null</c></exception>

	bool _FieldDataDictionary.Remove(object key)
	{
		Always.RequiresNotNull(key, nameof(key));
		return Remove((string) key);
	}

	/// <exception cref="ArgumentNullException"><paramref name="key"/> is <c>null</c></exception>

	bool _FieldDataDictionary.TryGetValue(object key, out object value)
	{
		Always.RequiresNotNull(key, nameof(key));

		// On a miss, value is set to null and false is returned.
		var res = TryGetValue((string) key, out GenericData genericData);
		value = genericData;
		return res;
	}



	/// <summary>
	/// The XML namespace.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<FieldDataDictionary>(this);

	#region _FieldDataDictionary Members

	Type _FieldDataDictionary.GetType()
	{
		return GetType();
	}

	#endregion
}

}
