using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <alert class="note">
    /// All the usual restrictions, given to .NET class <strong>Dictionary&lt;TKey, TValue&gt;</strong>, are in effect
    /// when working with this collection.
    /// </alert>
    /// </para>
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    [Serializable]
    #region CLSCompliant Attribute
    [CLSCompliant(true)]
    #endregion
    #region Testing Attributes
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(AEAttributeValueDictionary))]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    #region COM Visibility Attributes
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEAttributeValueDictionary))]
    [ComVisible(true)]
    [Guid("B9B6AFEE-D98D-4D71-9FB6-F46AC668A070")]
    #endregion
    #region Type Converter Attribute
    [TypeConverter(typeof(CollectionConverter))]
    #endregion
    #region Custom Attributes
    [Description("This is a dictionary where the key is attribute ID, and the value is the actual value of that event attribute.")]
    [Designable]
    [DisplayName("OPC-A&E Attribute Value Dictionary")]
    [ElementsCanBeNull]
    #endregion
    public sealed class AEAttributeValueDictionary : Dictionary<long, Object>, _AEAttributeValueDictionary, IXmlSerializable
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <include file='XmlDoc/Constructors.xml' path='Constructors/Constructor[@name="Constructor.Default"]/*'/>
        public AEAttributeValueDictionary()
        {
        }

        /// <summary>
        /// Constructor that copies the specified dictionary.
        /// </summary>
        /// <param name="dictionary">Dictionary to copy initial contents from.</param>
        /// <include file='XmlDoc/Constructors.xml' path='Constructors/Constructor[@name="Constructor.Copy"]/*'/>
        public AEAttributeValueDictionary([ElementsCanBeNull, NotNull] IDictionary<long, Object> dictionary) :
            base(Always.PassThroughNonNull(dictionary))
        {
        }

        /// <summary>
        /// Constructor that creates a dictionary with the specified initial capacity.
        /// </summary>
        /// <param name="capacity">Initial capacity of the dictionary.</param>
        /// <include file='XmlDoc/Constructors.xml' path='Constructors/Constructor[@name="Constructor.InitialCapacity"]/*'/>
        public AEAttributeValueDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        /// <include file='XmlDoc/Constructors.xml' path='Constructors/Constructor[@name="Constructor.Serialization"]/*'/>
        private AEAttributeValueDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info), context)
        {
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="attributeValueDictionary1">Left argument.</param>
        /// <param name="attributeValueDictionary2">Right argument.</param>
        public static bool operator ==([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1, [CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
        {
            // The reference check comes first so that two nulls, or the same instance, return true
            // without calling Equals on a null reference.
            if ((object)attributeValueDictionary1 == (object)attributeValueDictionary2)
                return true;
            // Casting to object avoids recursing into this operator when testing for null.
            if ((object)attributeValueDictionary1 == null || (object)attributeValueDictionary2 == null)
                return false;
            return attributeValueDictionary1.Equals(attributeValueDictionary2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="attributeValueDictionary1">Left argument.</param>
        /// <param name="attributeValueDictionary2">Right argument.</param>
        public static bool operator !=([CanBeNull] AEAttributeValueDictionary attributeValueDictionary1, [CanBeNull] AEAttributeValueDictionary attributeValueDictionary2)
        {
            return !(attributeValueDictionary1 == attributeValueDictionary2);
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets an empty dictionary.
        /// </summary>
        [ElementsNotNull]
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AEAttributeValueDictionary Empty => new AEAttributeValueDictionary();

        #endregion

        #region Object Model

        #region System.Object overrides

        /// <summary>Returns a value indicating whether this instance is equal to a specified object </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.</returns>
        public override bool Equals([CanBeNull] Object obj)
        {
            // The exact type match, rather than an "is" test, keeps Equals symmetric if another
            // type ever compares by the same content.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (AEAttributeValueDictionary)obj;
            // Equality is by content, so two distinct instances holding the same key/value pairs
            // compare equal even though the type is mutable; mutating an instance held in a hashed
            // collection changes its hash.
            return this.ContentEquals(other);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // XOR of separate key and value hashes keeps the result consistent with the
            // content-based Equals; two dictionaries with equal content produce the same hash
            // whatever the enumeration order of their entries.
            return Keys.HashCodeOfElements(false) ^ Values.HashCodeOfElements(false);
        }

        /// <summary>Returns a <see cref="T:System.String"/> that represents this instance.</summary>
        /// <returns>A <see cref="T:System.String"/> that represents this instance.</returns>
        public override String ToString()
        {
            // Only the entry count is shown, so the text stays short however many values the
            // dictionary holds.
            return $"{Count} OPC A&E attribute value(s)";
        }

        #endregion

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// See documentation for IXmlSerializable.
        /// </summary>
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // No schema is supplied; returning null is the usual choice for IXmlSerializable.
            return null;
        }

        /// <summary>
        /// See documentation for IXmlSerializable.
        /// </summary>
        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            reader.MoveToContent();
            // The empty-element flag must be read before ReadStartElement, because after that call
            // the reader has moved past the element and a self-closing element has no end tag to
            // consume.
            var isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();

            // For a self-closing element there is no end tag, so calling ReadEndElement would
            // throw.
            if (!isEmptyElement)
            {
                // Each child element holds one key/value entry; the loop stops at the parent's end
                // tag.
                while (reader.IsStartElement())
                {
                    var entry = reader.DeserializeNotNull<DictionaryEntry<long, object>>();
                    // Add throws on a duplicate key, so XML that repeats a key fails instead of
                    // keeping the last value; entries are appended to any existing content rather
                    // than replacing it.
                    Add(entry.Key, entry.Value);
                }
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// See documentation for IXmlSerializable.
        /// </summary>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Only entry elements are written; the enclosing element is supplied by the
            // serializer, matching what ReadXml consumes.
            foreach (DictionaryEntry<long,object> entry in this)
            {
                writer.Serialize(entry);
            }
        }

        #endregion

        #region _AEAttributeValueDictionary Interface Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object _AEAttributeValueDictionary.this[int key]
        {
            // A negative COM key is reinterpreted as unsigned before widening to long, so -1
            // addresses key 4294967295, not -1; keys from COM therefore always fall in
            // 0..4294967295, and .NET keys outside that range cannot be reached through this
            // interface.
            get => this[unchecked((uint) key)];
            set => this[unchecked((uint) key)] = value;
        }

        void _AEAttributeValueDictionary.Add(int key, object item)
        {
            // Same unsigned reinterpretation as the indexer, so an Add from COM with -1 and a
            // later lookup from .NET must use 4294967295 to find the entry.
            Add(unchecked((uint)key), item);
        }

        bool _AEAttributeValueDictionary.ContainsKey(int key)
        {
            return ContainsKey(unchecked((uint)key));
        }

        IEnumerator _AEAttributeValueDictionary.GetEnumerator()
        {
            // The non-generic dictionary enumerator is wrapped so COM clients get an IEnumerator
            // they can iterate.
            return new DictionaryEnumerator2(((IDictionary) this).GetEnumerator());
        }

        bool _AEAttributeValueDictionary.Remove(int key)
        {
            return Remove(unchecked((uint)key));
        }

        bool _AEAttributeValueDictionary.TryGetValue(int key, out object value)
        {
            return TryGetValue(unchecked((uint)key), out value);
        }

        // Exposes the runtime type through the COM interface, where the inherited GetType is not
        // otherwise reachable.
        Type _AEAttributeValueDictionary.GetType()
        {
            return GetType();
        }

        bool _AEAttributeValueDictionary.ContainsValue(object value)
        {
            return ContainsValue(value);
        }

        #endregion
    }
}
