using System;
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
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// This is a dictionary where the key is an attribute field, and the value is a value result of that field.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._UAFieldResultDictionary))]
    [ComVisible(true)]
    [Description("This is a dictionary where the key is an attribute field, and the value is a value result of that field.")]
    [Designable]
    [Guid("8BDA3D94-4ABB-445F-B7C2-D7E81CED4025")]
    [Instances("BriviNex.EasyOpcFactory.UA.UAFieldResultDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1,"
     + " Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAFieldResultDictionary))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, "
     + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, "
     + "PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1,"
     + " Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral,"
     + " PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, "
     + "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral,"
     + " PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, "
     + "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, "
     + "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class UAFieldResultDictionary :
        System.Collections.Generic.Dictionary<UAAttributeField, BriviNex.BaseLib.OperationModel.ValueResult>,
        System.Xml.Serialization.IXmlSerializable,
        ComTypes._UAFieldResultDictionary
    {
        // Public methods

        /// <summary>
        /// A constructor.
        /// </summary>
        public UAFieldResultDictionary()
        {
        }

        /// <summary>
        /// A constructor with dictionary filling.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAFieldResultDictionary([NotNull] IDictionary<UAAttributeField, BaseLib.OperationModel.ValueResult> dictionary)
            : base(dictionary)

        {
            // The base constructor has already copied the entries by the time this check runs, so
            // a null argument fails in the base class before this precondition is evaluated.
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
        }

        /// <summary>
        ///  A constructor to declare the initial capacity.
        /// </summary>
        public UAFieldResultDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// A constructor with serialization in mind.
        /// </summary>
        protected UAFieldResultDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)

        {
            // As with the copying constructor, the base deserialization constructor runs first;
            // this precondition documents the rule rather than guarding the base call.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Test whether two values of <see cref="UAFieldResultDictionary"/>
        /// are equal.
        /// </summary>
        /// <param name="attributeValueDictionary1">An object to test.</param>
        /// <param name="attributeValueDictionary2">An object to test.</param>
        /// <returns>True if the two values of <see cref="UAFieldResultDictionary"/>
        /// are equal.</returns>
        public static bool operator ==(
            [CanBeNull] UAFieldResultDictionary attributeValueDictionary1,
            [CanBeNull] UAFieldResultDictionary attributeValueDictionary2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(attributeValueDictionary1, attributeValueDictionary2))
            {
                // Both null, or the very same instance, counts as equal, so a null compared with
                // null yields true.
                return true;
            }

            // If one is null, but not both, return false.
            if (((object) attributeValueDictionary1 == null) || ((object) attributeValueDictionary2 == null))
            {
                // The casts to object keep these null tests from calling this operator again,
                // which would recurse without end.
                return false;
            }

            // Content comparison is left to Equals, so the operator and Equals cannot disagree.
            return attributeValueDictionary1.Equals(attributeValueDictionary2);
        }

        /// <summary>
        /// Tests whether two <see cref="UAFieldResultDictionary"/>
        /// structures are different.
        /// </summary>
        /// <param name="attributeValueDictionary1">An object to test.</param>
        /// <param name="attributeValueDictionary2">An object to test.</param>
        /// <returns>True if the two <see cref="UAFieldResultDictionary"/>
        /// structures are different.</returns>
        public static bool operator !=(
            [CanBeNull] UAFieldResultDictionary attributeValueDictionary1,
            [CanBeNull] UAFieldResultDictionary attributeValueDictionary2)
        {
            // Defined through == so that the two operators always give opposite answers.
            return !(attributeValueDictionary1 == attributeValueDictionary2);
        }

        /// <summary>
        /// A property returning an empty collection.
        /// </summary>
        [NotNull]
        public static UAFieldResultDictionary Empty
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAFieldResultDictionary>();

                // A new instance is built on every call, so callers may fill the result freely
                // without affecting anyone else's empty dictionary.
                return new UAFieldResultDictionary();
            }
        }

        /// <summary>
        /// A method returning whether the specified object is equal to this dictionary.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // An exact type match is required, so a derived dictionary with the same entries is
            // not equal to this one.
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            var target = (UAFieldResultDictionary)obj;

            // This compares the key/value pairs in enumeration order. Two dictionaries holding the
            // same pairs can therefore differ if they were filled in a different order, for
            // example after removals and re-adds.
            return this.SequenceEqual(target);
        }

        /// <summary>
        /// A method returning the hash code for the value of this structure.
        /// </summary>
        [SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers",
            MessageId = "System.Collections.Generic.Dictionary`2<BriviNex.EasyOpc.UA.UAAttributeField,BriviNex.BaseLib.OperationModel.ValueResult>.Values")]
        [SuppressMessage("BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers",
            MessageId = "System.Collections.Generic.Dictionary`2<BriviNex.EasyOpc.UA.UAAttributeField,BriviNex.BaseLib.OperationModel.ValueResult>.Keys")]
        public override int GetHashCode()
        {
            // The keys and values are hashed separately and combined with XOR. Equal dictionaries
            // always enumerate the same pairs in the same order, so they produce the same hash.
            return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
        }

        /// <summary>
        /// This method is reserved and should not be used.
        /// </summary>
        public XmlSchema GetSchema()
        {
            // Returning null tells XmlSerializer that no inline schema is provided.
            return null;
        }

        /// <summary>
        /// This method is reserved and should not be used.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // Skips whitespace, comments and declarations so that the reader rests on the
            // dictionary element itself.
            reader.MoveToContent();

            // This flag must be read before ReadStartElement. An empty element such as <x/> has no
            // end tag, so calling ReadEndElement on it would throw.
            bool isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                // Each child element holds one serialized key/value entry. The loop stops at the
                // first end tag, which belongs to the dictionary element.
                while (reader.IsStartElement())
                {
                    var keyAndValue = reader.DeserializeNotNull<DictionaryEntry<UAAttributeField, ValueResult>>();
                    UAAttributeField key = keyAndValue.Key;
                    ValueResult value = keyAndValue.Value;
                    // Entries with a null key or a null value are dropped silently instead of
                    // failing the whole read. A duplicate key still throws from Add.
                    if ((key != null) && (value != null))
                    {
                        Add(key, value);
                    }
                }
                // Consumes the closing tag so that the reader ends up positioned after this
                // element, which the enclosing deserializer expects.
                reader.ReadEndElement();
            }
        }

        // COM interface

        ValueResult ComTypes._UAFieldResultDictionary.this[object key]
        {
            // For COM callers, a key that is not a UAAttributeField throws InvalidCastException,
            // and a missing key throws KeyNotFoundException as with the normal indexer.
            get { return base[(UAAttributeField)key]; }
        }

        void ComTypes._UAFieldResultDictionary.Add(object key, object item)
        {
            // Both casts throw for arguments of the wrong type. As with the generic Add, a
            // duplicate key throws.
            base.Add((UAAttributeField)key, (ValueResult)item);
        }

        bool ComTypes._UAFieldResultDictionary.ContainsKey(object key)
        {
            return base.ContainsKey((UAAttributeField)key);
        }

        System.Collections.IEnumerator ComTypes._UAFieldResultDictionary.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();

            // The enumerator yields KeyValuePair<UAAttributeField, ValueResult> items, boxed as
            // object for COM.
            return base.GetEnumerator();
        }

        bool ComTypes._UAFieldResultDictionary.Remove(object key)
        {
            return base.Remove((UAAttributeField)key);
        }

        bool ComTypes._UAFieldResultDictionary.TryGetValue(object key, out object value)
        {
            ValueResult valueResult;
            // COM cannot use the strongly typed out parameter, so the result is fetched into a
            // typed local and then widened to object. On a miss the value is null and the method
            // returns false.
            bool result = base.TryGetValue((UAAttributeField)key, out valueResult);
            value = valueResult;
            return result;
        }
    }
}
