/*
 * A dictionary from integer handles to subscribe data set argument objects, with value-based
 * equality and hashing, custom XML reading and writing, and a COM-facing interface that takes and
 * returns values as plain objects. XML output is a flat run of key/value entry elements, and
 * reading walks those same elements back into the dictionary. The COM members cast their object
 * arguments back to the element type and then delegate to the ordinary dictionary operations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
    /// <summary>
    /// A dictionary of OPC-UA subscribe data set argument objects, keyed by data set handle.
    /// </summary>
    /// <remarks>
    /// This class implements a dictionary of elements that are <see cref="BriviNex.EasyOpc.UA.PubSub.OperationModel.EasyUASubscribeDataSetArguments"/> objects,
    /// indexed by <see cref="int"/> keys. It supports XML serialization.
    /// </remarks>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyUASubscribeDataSetArgumentsDictionary))]
    [ComVisible(true)]
    [Description("A dictionary of OPC-UA subscribe data set argument objects, keyed by data set handle.")]
    [Designable]
    [DisplayName("AlleRo Subscribe Data Set Arguments Dictionary")]
    [ElementsCanBeNull]
    [Guid("A12AC987-73C1-4D38-BBEE-5147F2616B7B")]
    [Instances(typeof(EasyUASubscribeDataSetArgumentsDictionary))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyUASubscribeDataSetArgumentsDictionary
        :
        Dictionary<int, EasyUASubscribeDataSetArguments>,
        _EasyUASubscribeDataSetArgumentsDictionary,
        IXmlSerializable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyUASubscribeDataSetArgumentsDictionary()
        {
        }

        /// <summary>
        /// A constructor that initializes the dictionary with the specified <paramref name="dictionary"/>.
        /// </summary>
        public EasyUASubscribeDataSetArgumentsDictionary(
            [NotNull, ElementsCanBeNull] IDictionary<int, EasyUASubscribeDataSetArguments> dictionary)
            : base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
        {
        }

        /// <summary>
        /// A constructor that initializes the dictionary with the key-value pairs
        /// copied from the specified collection.
        /// </summary>
        public EasyUASubscribeDataSetArgumentsDictionary(
            [NotNull] IEnumerable<KeyValuePair<int, EasyUASubscribeDataSetArguments>> collection)
        {
            // The null check comes before any entry is added, so a null collection fails with an
            // argument error and never reaches AddRange.
            Always.RequiresNotNull(collection, nameof(collection));
            this.AddRange(collection);
        }

        /// <summary>
        /// A constructor that initializes the dictionary with specified initial capacity.
        /// </summary>
        public EasyUASubscribeDataSetArgumentsDictionary(int capacity)
            : base(capacity)
        {
        }

        // The runtime formatter calls this constructor when deserializing; the base dictionary
        // restores its entries from the serialization info.
        private EasyUASubscribeDataSetArgumentsDictionary(
            [NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==(
            [CanBeNull] EasyUASubscribeDataSetArgumentsDictionary first,
            [CanBeNull] EasyUASubscribeDataSetArgumentsDictionary second)
        {
            // This also covers both sides being null, which compare equal.
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            // Only one side can be null here, so the two are unequal.
            if (ReferenceEquals(first, null))
            {
                return false;
            }

            if (ReferenceEquals(second, null))
            {
                return false;
            }

            // Both are non-null here, so content comparison is left to the Equals override.
            return first.Equals(second);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=(
            [CanBeNull] EasyUASubscribeDataSetArgumentsDictionary first,
            [CanBeNull] EasyUASubscribeDataSetArgumentsDictionary second)
        {
            // Defined through == so the null handling and the content comparison stay in one
            // place.
            return !(first == second);
        }

        /// <summary>
        /// Empty read-only instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsNotNull]
        public static EasyUASubscribeDataSetArgumentsDictionary Empty
        {
            // Each get builds a fresh empty dictionary, so changes made to one returned instance
            // never show up in another.
            get { return new EasyUASubscribeDataSetArgumentsDictionary(); }
        }

        /// <summary>
        /// Local override of the object comparison method.
        /// </summary>
        /// <param name="obj">The object to be compared to.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> is a dictionary of the same type with equal content, otherwise false.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals(
            [CanBeNull] object obj)
        {
            // The exact runtime type must match, so a plain Dictionary with the same entries is
            // not equal to this one.
            if (ReferenceEquals(obj, null) || (GetType() != obj.GetType()))
            {
                return false;
            }

            var otherDictionary = (EasyUASubscribeDataSetArgumentsDictionary)obj;

            // Both sides are cast to the read-only dictionary view so that ContentEquals compares
            // the entries of that view.
            return ((IReadOnlyDictionary<int, EasyUASubscribeDataSetArguments>)this).ContentEquals(
                (IReadOnlyDictionary<int, EasyUASubscribeDataSetArguments>)otherDictionary);
        }

        /// <summary>
        /// Local override of <see cref="GetHashCode"/>.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // The hash of the keys and the hash of the values are combined with XOR. For example,
            // key hash 6 and value hash 3 give 6 ^ 3 = 5.
            return this.Keys.HashCodeOfElements(false) ^ this.Values.HashCodeOfElements(false);
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Always returns <b>null</b>.
        /// </summary>
        [ComVisible(false)]
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Never called according to documentation; return value sample is in documentation for
            // IXmlSerializable.GetSchema().
            return null;
        }

        /// <summary>
        /// Generates the object from its XML representation.
        /// </summary>
        [ComVisible(false)]
        public void ReadXml(
            System.Xml.XmlReader reader)
        {
            // Rejects a null reader before any reading starts.
            Always.RequiresNotNull(reader, nameof(reader));

            // Skips any leading whitespace, comments or declaration so that the reader rests on
            // the dictionary's own element.
            reader.MoveToContent();
            // Emptiness must be read before ReadStartElement consumes the element. A self-closing
            // element has no end tag, and calling ReadEndElement on it would fail.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement(); // Dictionary itself

            if (!isEmpty)
            {
                // Reads entries until the reader reaches something other than a start element,
                // normally the dictionary's closing tag.
                while (reader.IsStartElement())
                {
                    DictionaryEntry<int, EasyUASubscribeDataSetArguments> dictionaryEntry =
                        reader.DeserializeNotNull<DictionaryEntry<int, EasyUASubscribeDataSetArguments>>();
                    // Dictionary.Add throws on a repeated key, so XML with the same handle twice
                    // fails instead of overwriting the first entry.
                    Add(dictionaryEntry.Key, dictionaryEntry.Value);
                }

                // Consumes the closing tag, leaving the reader just after the dictionary element
                // for the caller.
                reader.ReadEndElement();
            }
        }

        // Writes only the entries; the enclosing element is written by whoever serializes the
        // dictionary. With no entries the element is left empty, which matches the self-closing
        // case in ReadXml.
        [ComVisible(false)]
        public void WriteXml(
            System.Xml.XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Each enumerated pair is converted to the entry type, so writing emits the same
            // element shape that ReadXml deserializes.
            foreach (DictionaryEntry<int, EasyUASubscribeDataSetArguments> dictionaryEntry in this)
            {
                writer.Serialize(dictionaryEntry);
            }
        }

        #endregion

        #region _EasyUASubscribeDataSetArgumentsDictionary Members

        void _EasyUASubscribeDataSetArgumentsDictionary.Add(int key, object item)
        {
            // Null is rejected here, although the dictionary itself allows null values through
            // other paths.
            Always.RequiresNotNull(item, nameof(item));
            // An object of any other type fails this cast with an InvalidCastException.
            Add(key, (EasyUASubscribeDataSetArguments)item);
        }

        IEnumerator _EasyUASubscribeDataSetArgumentsDictionary.GetEnumerator()
        {
            // Wraps the non-generic dictionary enumerator for COM clients instead of handing out
            // the generic pair enumerator.
            return new DictionaryEnumerator2(((IDictionary)this).GetEnumerator());
        }

        bool _EasyUASubscribeDataSetArgumentsDictionary.TryGetValue(int key, out object value)
        {
            EasyUASubscribeDataSetArguments valueRef;
            // Looks up through the typed dictionary and then copies the result into the object out
            // parameter. On a miss the value is null and the method returns false.
            var result = TryGetValue(key, out valueRef);
            value = valueRef;
            return result;
        }

        bool _EasyUASubscribeDataSetArgumentsDictionary.ContainsValue(object value)
        {
            // A null value casts to null and is searched for as a null entry; a value of another
            // type throws on the cast.
            return ContainsValue((EasyUASubscribeDataSetArguments)value);
        }

        Type _EasyUASubscribeDataSetArgumentsDictionary.GetType()
        {
            // Gives COM clients the runtime type, which is this sealed class.
            return GetType();
        }

        #endregion
    }
}
