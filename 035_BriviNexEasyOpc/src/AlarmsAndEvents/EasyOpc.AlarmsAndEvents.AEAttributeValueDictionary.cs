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
	/// Dictionary of Alarms &amp; Events attribute IDs and their values.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.
	/// </para>
	/// </remarks>
	[Description("This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.")]
	[Serializable, ClassInterface(ClassInterfaceType.None), ComVisible(true)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_AEAttributeValueDictionary))]
	[Guid("B9B6AFEE-D98D-4D71-9FB6-F46AC668A070")]
	[Designable]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(AEAttributeValueDictionary))]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	public class AEAttributeValueDictionary
		: Dictionary<long, object>, _AEAttributeValueDictionary, IXmlSerializable
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <remarks>
		/// Initializes a new instance of the <see cref="AEAttributeValueDictionary" /> class.
		/// </remarks>
		public AEAttributeValueDictionary()
		{
		}

		/// <summary>
		/// Constructor initializing the instance from another dictionary.
		/// </summary>
		/// <param name="dictionary">
		/// The collection whose elements are copied to the new list.
		/// </param>
		public AEAttributeValueDictionary([NotNull] IDictionary<long, object> dictionary)
			: base(dictionary)
		{
			// The base constructor has already copied the entries before this check runs. Values
			// are copied by reference, so mutable values stay shared with the source dictionary.
			ContractUtils.RequiresNotNull(dictionary, "dictionary");
		}

		/// <summary>
		/// Constructor initializing the instance of specified capacity.
		/// </summary>
		/// <param name="capacity">
		/// The number of elements that the new list can initially store.
		/// </param>
		public AEAttributeValueDictionary(int capacity)
			: base(capacity)
		{
		}


		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		/// <param name="info">Holds the serialized object data.</param>
		/// <param name="context">Contains contextual information about the source or destination.</param>
		protected AEAttributeValueDictionary([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The base deserialization constructor runs first and sees a null info before this
			// check does.
			ContractUtils.RequiresNotNull(info, "info");
		}
		#endregion

		#region Operators

		/// <summary>
		/// Indicates whether two specified instances are equal.
		/// </summary>
		/// <param name="attributeValueDictionary1">The first instance.</param>
		/// <param name="attributeValueDictionary2">The second instance.</param>
		/// <returns>
		/// True if the instances are equal, false otherwise.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static bool operator==([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1,
			[CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
		{
			// This covers both arguments being null and both being the same instance, leaving only
			// the mixed case for the null test below.
			if (ReferenceEquals(attributeValueDictionary1, attributeValueDictionary2))
				return true;

			// The casts to object keep these null tests from recursing into this overloaded
			// operator.
			if (((object)attributeValueDictionary1 == null) || ((object)attributeValueDictionary2 == null))
				return false;

			return attributeValueDictionary1.Equals(attributeValueDictionary2);
		}

		/// <summary>
		/// Indicates whether two specified instances are not equal.
		/// </summary>
		/// <param name="attributeValueDictionary1">The first instance.</param>
		/// <param name="attributeValueDictionary2">The second instance.</param>
		/// <returns>
		/// True if the instances are not equal, false otherwise.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
		public static bool operator!=([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1,
			[CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
		{
			// Defined through == so the two operators always agree.
			return !(attributeValueDictionary1 == attributeValueDictionary2);
		}
		#endregion

		/// <summary>
		/// Gets an empty dictionary.
		/// </summary>
		[NotNull]
		public static AEAttributeValueDictionary Empty
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AEAttributeValueDictionary>();
				// Each read creates a fresh dictionary, so mutating one result never affects
				// another.
				return new AEAttributeValueDictionary();
			}
		}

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

			AEAttributeValueDictionary attributeValueDictionary = (AEAttributeValueDictionary)obj;

			// No comparer is passed, so each KeyValuePair is compared with its default struct
			// equality, which uses the values' own Equals. Array values therefore match only by
			// reference. The comparison also follows enumeration order, so the same entries
			// inserted in a different order can compare unequal.
			return this.SequenceEqual(attributeValueDictionary);
		}
		#endregion

		#region Element-wise default object hash-code computation
		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		[SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Object>.Keys")]
		[SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int64,System.Object>.Values")]
		public override int GetHashCode()
		{
			// The key hash and value hash are combined with XOR; each depends on the values' own
			// GetHashCode and on element order.
			return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
		}
		#endregion

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			// No schema is supplied; the element layout is whatever ReadXml consumes.
			return null;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public void ReadXml(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			// Moves past the declaration and whitespace onto the wrapper element.
			reader.MoveToContent();
			// This has to be captured before ReadStartElement advances the reader. A self-closing
			// wrapper has no end tag, so ReadEndElement must be skipped for it.
			bool isEmptyElement = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (!isEmptyElement)
			{
				// Each child element is one entry, and the loop ends at the wrapper's closing tag.
				while (reader.IsStartElement())
				{
					DictionaryEntry<long, object> keyValue = reader.DeserializeNotNull<DictionaryEntry<long, object>>();
					// A repeated key in the XML makes Add throw, which leaves the entries already
					// read in the dictionary.
					Add(keyValue.Key, keyValue.Value);
				}
				reader.ReadEndElement();
			}
		}
		#endregion

		#region _AEAttributeValueDictionary Members

		// CAUTION: Accesses to this indexer might throw KeyNotFoundException;
		// This is to be consistent with IDictionary<TValue> and similar interfaces.
		// If this is OK, use _TryGetValue instead.
		object _AEAttributeValueDictionary.this[int key]
		{
			get
			{
#pragma warning disable 618
				// The COM int key is reinterpreted as unsigned before widening to long, so -1
				// reads key 4294967295.
				return this[(uint)key];
#pragma warning restore 618
			}
		}

		void _AEAttributeValueDictionary.Add(int key, object item)
		{
#pragma warning disable 618
			// Uses the same mapping as the indexer, so a script's int key round-trips between Add,
			// ContainsKey, Remove and TryGetValue.
			Add((uint)key, item);
#pragma warning restore 618
		}

		bool _AEAttributeValueDictionary.ContainsKey(int key)
		{
#pragma warning disable 618
			return ContainsKey((uint)key);
#pragma warning restore 618
		}

		IEnumerator _AEAttributeValueDictionary.GetEnumerator()
		{
			ContractUtils.EnsuresNotNullResult<IEnumerator>();
			// The generic enumerator is handed out as non-generic, so COM sees KeyValuePair items.
			return GetEnumerator();
		}

		bool _AEAttributeValueDictionary.Remove(int key)
		{
#pragma warning disable 618
			// Returns false for an absent key rather than throwing.
			return Remove((uint)key);
#pragma warning restore 618
		}

		bool _AEAttributeValueDictionary.TryGetValue(int key, out object value)
		{
#pragma warning disable 618
			// The value type is already object, so the out argument can be passed straight through
			// without a local.
			return TryGetValue((uint)key, out value);
#pragma warning restore 618
		}

		#endregion
	}
}
