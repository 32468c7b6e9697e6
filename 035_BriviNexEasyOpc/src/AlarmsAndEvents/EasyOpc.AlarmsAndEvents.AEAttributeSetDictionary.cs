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
using BriviNex.BaseLib;
using BriviNex.BaseLib.AdviceLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	/// <summary>
	/// Dictionary of category IDs and arrays of event attribute Ids for those categories.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This is a dictionary where the key is category ID, and the value an array of event attribute IDs for that category.
	/// </para>
	/// </remarks>
	[Description(@"This is a dictionary where the key is category ID, and the value an array of event attribute IDs for that category.")]
	[Serializable, ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_AEAttributeSetDictionary))]
	[Guid("8522EB62-93D2-41DA-A906-5C4A7CF39C4D")]
	[Designable]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEAttributeSetDictionaryInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(AEAttributeSetDictionary))]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	public class AEAttributeSetDictionary
		: Dictionary<long, long[]>, _AEAttributeSetDictionary, IXmlSerializable
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <remarks>
		/// Initializes a new instance of the <see cref="AEAttributeSetDictionary" /> class.
		/// </remarks>
		public AEAttributeSetDictionary()
		{
		}

		/// <summary>
		/// Constructor initializing the instance from another dictionary.
		/// </summary>
		/// <param name="dictionary">
		/// The collection whose elements are copied to the new list.
		/// </param>
		public AEAttributeSetDictionary([NotNull] IDictionary<long, long[]> dictionary)
			: base(dictionary)
		{
			// The base constructor has already copied the entries by the time this check runs, so
			// a null argument fails inside the base class first. The copy is shallow: the new
			// dictionary shares the same long[] instances as the source.
			ContractUtils.RequiresNotNull(dictionary, "dictionary");
		}

		/// <summary>
		/// Constructor initializing the instance of specified capacity.
		/// </summary>
		/// <param name="capacity">
		/// The number of elements that the new list can initially store.
		/// </param>
		public AEAttributeSetDictionary(int capacity)
			: base(capacity)
		{
		}


		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		/// <param name="info">Holds the serialized object data.</param>
		/// <param name="context">Contains contextual information about the source or destination.</param>
		protected AEAttributeSetDictionary([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// As above, the base deserialization constructor runs before this check, so it sees a
			// null info first.
			ContractUtils.RequiresNotNull(info, "info");
		}
		#endregion

		/// <summary>
		/// Gets an empty dictionary.
		/// </summary>
		[NotNull]
		public static AEAttributeSetDictionary Empty
		{
			get
			{
				// A new instance is built on every read, so a caller may fill the returned
				// dictionary without changing what later callers of Empty receive.
				ContractUtils.EnsuresNotNullResult<AEAttributeSetDictionary>();
				return new AEAttributeSetDictionary();
			}
		}

		#region Operators

		/// <summary>
		/// Indicates whether two specified instances are equal.
		/// </summary>
		/// <param name="attributeSetDictionary1">The first instance.</param>
		/// <param name="attributeSetDictionary2">The second instance.</param>
		/// <returns>
		/// True if the instances are equal, false otherwise.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static bool operator==([CanBeNull] AEAttributeSetDictionary attributeSetDictionary1,
			[CanBeNull] AEAttributeSetDictionary attributeSetDictionary2)
		{
			// This covers both arguments being null and both being the same instance, so the null
			// test below only sees the mixed case.
			if (ReferenceEquals(attributeSetDictionary1, attributeSetDictionary2))
				return true;

			// The casts to object keep these null tests from calling this overloaded operator
			// again, which would recurse without end.
			if (((object)attributeSetDictionary1 == null) || ((object)attributeSetDictionary2 == null))
				return false;

			return attributeSetDictionary1.Equals(attributeSetDictionary2);
		}

		/// <summary>
		/// Indicates whether two specified instances are not equal.
		/// </summary>
		/// <param name="attributeSetDictionary1">The first instance.</param>
		/// <param name="attributeSetDictionary2">The second instance.</param>
		/// <returns>
		/// True if the instances are not equal, false otherwise.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static bool operator!=([CanBeNull] AEAttributeSetDictionary attributeSetDictionary1,
			[CanBeNull] AEAttributeSetDictionary attributeSetDictionary2)
		{
			// Defined through == so the two operators can never disagree.
			return !(attributeSetDictionary1 == attributeSetDictionary2);
		}
		#endregion

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			// No schema is supplied; the XML shape is fixed by the entries that ReadXml reads.
			return null;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public void ReadXml(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			// Skips the declaration, whitespace and comments so the reader rests on the wrapper
			// element.
			reader.MoveToContent();
			// This must be read before ReadStartElement, which moves the reader past the wrapper.
			// A self-closing wrapper such as <Dict/> has no end tag, and calling ReadEndElement on
			// it would fail.
			bool isEmptyElement = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (!isEmptyElement)
			{
				// Every child element is taken as one key/value entry, and the loop stops at the
				// wrapper's end tag.
				while (reader.IsStartElement())
				{
					DictionaryEntry<long, long[]> keyValue = reader.DeserializeNotNull<DictionaryEntry<long, long[]>>();
					// Add throws if the XML repeats a key, so a document with two entries for one
					// category fails partway and leaves the entries read so far in place.
					Add(keyValue.Key, keyValue.Value);
				}
				reader.ReadEndElement();
			}
		}
		#endregion

		#region _AEAttributeSetDictionary Members

		void _AEAttributeSetDictionary.Add(int key, object item)
		{
#pragma warning disable 618
			// COM callers pass a 32-bit int. It is reinterpreted as unsigned and then widened to
			// the long key, so -1 becomes 4294967295 and the key space seen from COM is
			// 0..4294967295. The cast to long[] throws if the script passes any other array or
			// object type.
			Add((uint)key, (long[])item);
#pragma warning restore 618
		}

		bool _AEAttributeSetDictionary.ContainsKey(int key)
		{
#pragma warning disable 618
			// Uses the same int-to-uint mapping as Add, so a key added from COM is found again
			// with the same int.
			return ContainsKey((uint)key);
#pragma warning restore 618
		}

		IEnumerator _AEAttributeSetDictionary.GetEnumerator()
		{
			ContractUtils.EnsuresNotNullResult<IEnumerator>();
			// Returns the dictionary enumerator as a non-generic one, so COM clients receive
			// KeyValuePair items, not bare keys.
			return GetEnumerator();
		}

		bool _AEAttributeSetDictionary.Remove(int key)
		{
#pragma warning disable 618
			// Uses the same key mapping as Add; it returns false, not throwing, when the key is
			// absent.
			return Remove((uint)key);
#pragma warning restore 618
		}

		bool _AEAttributeSetDictionary.TryGetValue(int key, out object value)
		{
			// A local of the exact value type is needed because an out argument must match the
			// parameter type. The array is then handed out as object.
			long[] localValue;
#pragma warning disable 618
			bool result = TryGetValue((uint)key, out localValue);
#pragma warning restore 618
			value = localValue;
			return result;
		}

		#endregion

		#region Element-wise default object comparison
		//
		// Note that comparing collections or arbitrary structs is very complex.
		// We cannot rely on simple IComparable interface as we do for simple classes/structs (like PropertyID).
		//
		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <returns>
		/// True if <paramref name="obj" /> and this instance are the same type and represent the same value; otherwise, false.
		/// </returns>
		/// <param name="obj">Another object to compare to.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals")]
		public override bool Equals([CanBeNull] object obj)
		{
			// STEP 1: Check for null and compare run-time types.
			if ((obj == null) || (GetType() != obj.GetType()))
				return false;

			AEAttributeSetDictionary attributeSetDictionary = (AEAttributeSetDictionary)obj;

			// Entries are compared pairwise in enumeration order, with the pair comparer judging
			// the long[] values. Two dictionaries holding the same entries but enumerating in a
			// different order can therefore compare unequal.
			return this.SequenceEqual(attributeSetDictionary, new AEAttributeSetKeyValuePairEqualityComparer());
		}
		#endregion

		#region Element-wise default object hash-code computation
		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		[SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Int64[]>.Keys")]
		[SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Int64[]>.Values")]
		public override int GetHashCode()
		{
			// Keys and values are hashed separately and combined with XOR, so equal dictionaries
			// must also yield their elements in the same order for the hashes to agree with
			// Equals.
			return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
		}
		#endregion
	}
}
