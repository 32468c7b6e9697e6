#nullable enable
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
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// This is a dictionary where the key is a field name, and the value is a generic data of that field.
    /// </summary>
    [Description("This is a dictionary where the key is a field name," +
        " and the value is a generic data of that field.")]
    [TypeConverter(typeof (CollectionConverter))]
    [DisplayName("Field Data Dictionary")]
    [Designable]
    [ElementsCanBeNull]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_FieldDataDictionary))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Guid("47D9E47B-96C5-4116-AAD8-F547D7470126")]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.FieldDataDictionaryInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof (FieldDataDictionary))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    public sealed class FieldDataDictionary : Dictionary<string, GenericData>, _FieldDataDictionary, IXmlSerializable
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FieldDataDictionary()
        {
            // empty
        }

        /// <summary>
        /// Construction from another dictionary.
        /// </summary>
        /// <param name="dictionary">
        /// Dictionary to copy data from.
        /// </param>
        public FieldDataDictionary([NotNull] [ElementsNotNull] IDictionary<string, GenericData> dictionary)
            : base(dictionary.PassThroughAllNonNull(nameof(dictionary)))
        {
            // empty
        }

        /// <summary>
        /// Construction using an initial capacity.
        /// </summary>
        /// <param name="capacity">
        /// The capacity of the <b>FieldDataDictionary</b>.
        /// </param>
        public FieldDataDictionary(int capacity)
            : base(capacity)
        {
            // empty
        }

        #endregion

        #region Private initialization

        /// <summary>
        /// Serialization constructor; initializes the object from the specified serialization info and context.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private FieldDataDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // empty
        }

        #endregion

        #region Public operators

        /// <summary>
        /// The equality operator.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the data objects are equal; <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] FieldDataDictionary first, [CanBeNull] FieldDataDictionary second)
        {
            // Two nulls, or the same instance, count as equal before any element comparison is
            // done.
            if (ReferenceEquals(first, second))
            {
                return true;
            }
            // Exactly one null side is unequal; this keeps Equals from being called on a null
            // instance.
            if ((first is null) || (second is null))
            {
                return false;
            }
            return first.Equals(second);
        }

        /// <summary>
        /// The inequality operator.
        /// </summary>
        /// <returns>
        /// <b>False</b> if the data objects are equal; <b>true</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] FieldDataDictionary first, [CanBeNull] FieldDataDictionary second)
        {
            return !(first == second);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Empty dictionary.
        /// </summary>
        /// <value>
        /// A dictionary that does not contain any elements.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        public static FieldDataDictionary Empty => new FieldDataDictionary();

        #endregion

        #region System.Object overrides

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current instance.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object? obj)
        {
            // The exact runtime type must match, so a plain Dictionary with the same entries is
            // not equal.
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            var dictionary = (FieldDataDictionary) obj;
            // Both sides are sorted by key before comparing, so insertion order does not affect
            // equality. Keys are ordered with the default string comparer, and values are compared
            // pairwise in that order.
            return this
                    .OrderBy(pair => pair.Key).ToList()
                    .AnnotatedSequenceEqual(dictionary.OrderBy(pair => pair.Key).ToList());
        }

        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // The hash XORs a hash over the keys with a hash over the values, which keeps equal
            // dictionaries on equal hashes.
            return
                Keys.HashCodeOfElements(false) ^
                Values.HashCodeOfElements(false);
        }

        #endregion // System.Object

        #region IXmlSerializable Members

        [ComVisible(false)]
        public XmlSchema? GetSchema() => null;

        [ComVisible(false)]
        public void ReadXml([NotNull] XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // Read entries are added to the current contents instead of replacing them.
            this.AddRange(reader.DeserializeList<KeyValuePair<string, GenericData>>(xmlReader =>
                    {
                        // Exact order expected:
                        // <Entry/Key>
                        // <Entry/Value>
                        xmlReader.ReadStartElement("Entry", XmlNs);
                        string key = reader.ReadElementStringNonNull("Key", XmlNs);
                        GenericData value = reader.PolymorphicDeserializeNotNull<GenericData>("Value", XmlNs);
                        xmlReader.ReadEndElement();
                        return new KeyValuePair<string, GenericData>(key, value);
                    }));
        }

        [ComVisible(false)]
        public void WriteXml([NotNull] XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Entries are written in enumeration order. Equality ignores that order, so two equal
            // dictionaries may still serialize differently.
            foreach (KeyValuePair<string, GenericData> pair in this)
            {
                // Each entry is an Entry element holding Key and then Value, which is the exact
                // order ReadXml expects.
                writer.WriteStartElement("Entry", XmlNs);
                writer.WriteElementString("Key", XmlNs, pair.Key);
                writer.PolymorphicSerializeNotNull("Value", XmlNs, pair.Value);
                writer.WriteEndElement();
            }
        }

        #endregion // IXmlSerializable Members

        #region _FieldDataDictionary Members

        /// <summary>
        /// Gets or sets the element with the specified key.
        /// </summary>
        /// <param name="key">
        /// The key of the element to get or set.
        /// </param>
        /// <value>
        /// <see cref="GenericData"/>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        GenericData _FieldDataDictionary.this[object key]
        {
            get
            {
                Always.RequiresNotNull(key, nameof(key));
                // A key that is not a string throws InvalidCastException from this cast, after the
                // null check.
                return this[(string) key];
            }
            set
            {
                Always.RequiresNotNull(key, nameof(key));
                Always.RequiresNotNull(value, nameof(value));
                // COM callers pass untyped objects; a value that is not GenericData fails here
                // with InvalidCastException.
                this[(string) key] = (GenericData) value;
            }
        }


        /// <summary>
        /// Adds the specified key and value to this dictionary.
        /// </summary>
        /// <param name="key">
        /// The key of the element to add.
        /// </param>
        /// <param name="item">
        /// The value of the element to add; please note that the setter accepts any object values for ease of converting from the COM world.
        /// </param>
        void _FieldDataDictionary.Add(object key, object item)
        {
            Always.RequiresNotNull(key, nameof(key));
            Always.RequiresNotNull(item, nameof(item));
            // The casts turn COM objects into typed ones; adding a duplicate key throws, as with
            // the base Dictionary Add.
            Add((string) key, (GenericData) item);
        }

        /// <summary>
        /// Determines whether this instance contains the specified key.
        /// </summary>
        /// <param name="key">
        /// The key to test.
        /// </param>
        /// <returns>
        /// <b>True</b> if this instance contains the specified key; <b>false</b> otherwise.
        /// </returns>
        bool _FieldDataDictionary.ContainsKey(object key)
        {
            Always.RequiresNotNull(key, nameof(key));
            return ContainsKey((string) key);
        }

        /// <summary>
        /// Determines whether this instance contains the specified value.
        /// </summary>
        /// <param name="value">
        /// The value to test; <b>null</b> means that this instance does contain an element with such value.
        /// </param>
        /// <returns>
        /// <b>True</b> if this instance contains an element with the specified value; <b>false</b> otherwise.
        /// </returns>
        bool _FieldDataDictionary.ContainsValue(object value)
        {
            // There is no null check here; null casts cleanly and is looked up as a null value.
            return ContainsValue((GenericData) value);
        }

        /// <summary>
        /// Returns an enumerator that iterates through this instance.
        /// </summary>
        /// <returns>
        /// Enumerator.
        /// </returns>
        IEnumerator _FieldDataDictionary.GetEnumerator()
        {
            // The non-generic dictionary enumerator is wrapped so that COM clients get a plain
            // IEnumerator.
            return new DictionaryEnumerator2(((IDictionary) this).GetEnumerator());
        }

        /// <summary>
        /// Removes the element with the specified key.
        /// </summary>
        /// <param name="key">
        /// The key of the element to be removed.
        /// </param>
        /// <returns>
        /// <b>True</b> if the element is successfully found and removed; otherwise, <b>false</b>.
        /// </returns>
        bool _FieldDataDictionary.Remove(object key)
        {
            Always.RequiresNotNull(key, nameof(key));
            return Remove((string) key);
        }

        /// <summary>
        /// Gets the value associated with the specified key, if the key is contained by the dictionary.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="value">
        /// The value of the specified key.
        /// </param>
        /// <returns>
        /// <b>True</b> if this instance contains an element with the specified key; otherwise, <b>false</b>.
        /// </returns>
        bool _FieldDataDictionary.TryGetValue(object key, out object? value)
        {
            Always.RequiresNotNull(key, nameof(key));
            // When the key is missing, genericDataValue is null, so the out value is null along
            // with the false result.
            bool result = TryGetValue((string) key, out GenericData genericDataValue);
            value = genericDataValue;
            return result;
        }

        #endregion // _FieldDataDictionary Members

        #region Private XML serialization helpers

        /// <summary>
        /// Returns the XML namespace for this data contract in this assembly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => this.DataContractStaticNamespace();

        #endregion

        #region _FieldDataDictionary members

        System.Type _FieldDataDictionary.GetType() => GetType();

        #endregion

    }
}
