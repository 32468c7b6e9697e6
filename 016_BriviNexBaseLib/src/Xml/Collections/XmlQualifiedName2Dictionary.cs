using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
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
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Collections.ComTypes;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Xml.Collections
{
    /// <summary>
    /// A dictionary where both the key and the value are XML qualified names.
    /// </summary>
    #region Attributes

    [Serializable, ClassInterface(ClassInterfaceType.None), CLSCompliant(true), ComVisible(true), ComDefaultInterface(typeof(_XmlQualifiedName2Dictionary))]
    [Guid("2793CA8C-FD6C-4C66-90B7-2B13B0882DA5")]
    [Editor("BriviNex.BaseLib.Forms.Design.XmlQualifiedName2DictionaryEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Description("This is a dictionary where both the key and the value are XML qualified names.")]
    [DisplayName("XML Qualified Name 2 Dictionary")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(XmlQualifiedName2Dictionary))]
    [Instances("BriviNex.BaseLibFactory.Xml.Collections.XmlQualifiedNameDictionary2Instances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // There is no elements not null attribute, because this is a System.Xml.XmlQualifiedName XML serializable class.
    [ElementsCanBeNull]
    [TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
    #endregion
    public sealed class XmlQualifiedName2Dictionary : Dictionary<XmlQualifiedName2, XmlQualifiedName2>,
        _XmlQualifiedName2Dictionary, IXmlSerializable
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public XmlQualifiedName2Dictionary()
        {
        }

        /// <summary>
        ///    Initialization constructor.
        /// </summary>
        /// <param name="dictionary">The dictionary to initialize from.</param>
        public XmlQualifiedName2Dictionary([ElementsCanBeNull, NotNull] IDictionary<XmlQualifiedName2,
            XmlQualifiedName2> dictionary) : base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
        {
        }

        /// <summary>
        /// Constructs an empty dictionary with capacity.
        /// </summary>
        /// <param name="capacity">Number of elements this collection can hold without reallocating.</param>
        public XmlQualifiedName2Dictionary(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// A <see cref="T:System.Runtime.Serialization.SerializationInfo"/> object containing the information required to serialize
        /// the <see cref="Dictionary{TKey,TValue}"/>.
        /// </param>
        /// <param name="context">
        /// A <see cref="T:System.Runtime.Serialization.StreamingContext"/> structure containing the source and destination of the serialized
        /// stream associated with the <see cref="Dictionary{TKey,TValue}"/>.
        /// </param>
        private XmlQualifiedName2Dictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion

        #region Public static properties

        /// <summary>
        /// An empty singleton object; to be used instead of a null reference.
        /// </summary>
        // "Framework Design Guidelines, 2nd Edition" recommend using static field - however with the disadvantage,
        // that it can be used also as parameter - which we would not want, since it is modifiable.
        [NotNull, ElementsNotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static XmlQualifiedName2Dictionary Empty => new XmlQualifiedName2Dictionary();

        #endregion

        #region _XmlQualifiedName2Dictionary implementation

        // COM clients see this explicit indexer, which takes object keys. Null key or value is
        // rejected first; a key or value of another type fails the cast with InvalidCastException.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        XmlQualifiedName2 _XmlQualifiedName2Dictionary.this[object key]
        {
            get { Always.RequiresNotNull(key, nameof(key)); return this[(XmlQualifiedName2)key]; }
            set { Always.RequiresNotNull(key, nameof(key)); Always.RequiresNotNull(value, nameof(value)); this[(XmlQualifiedName2)key] = value; }
        }

        void _XmlQualifiedName2Dictionary.Add(object key, object item)
        {
            // Both arguments are checked before the casts, so a null never reaches the generic
            // Add. A duplicate key still throws as in Dictionary.Add.
            Always.RequiresNotNull(key, nameof(key)); Always.RequiresNotNull(item, nameof(item));
            Add((XmlQualifiedName2)key, (XmlQualifiedName2)item);
        }

        bool _XmlQualifiedName2Dictionary.ContainsKey(object key)
        {
            // A null key is rejected here instead of reaching the generic ContainsKey.
            Always.RequiresNotNull(key, nameof(key));
            return ContainsKey((XmlQualifiedName2)key);
        }

        bool _XmlQualifiedName2Dictionary.ContainsValue(object value)
        {
            // No null check here: a null value is passed on, because values may be null.
            return ContainsValue((XmlQualifiedName2)value);
        }

        IEnumerator _XmlQualifiedName2Dictionary.GetEnumerator()
        {
            // Wraps the non-generic IDictionary enumerator, whose items are DictionaryEntry
            // objects, for COM enumeration.
            return new DictionaryEnumerator2(((IDictionary)this).GetEnumerator());
        }

        bool _XmlQualifiedName2Dictionary.Remove(object key)
        {
            Always.RequiresNotNull(key, nameof(key));
            return Remove((XmlQualifiedName2)key);
        }

        bool _XmlQualifiedName2Dictionary.TryGetValue(object key, out object value)
        {
            Always.RequiresNotNull(key, nameof(key));
            // The typed out value is copied into the object out parameter. On a miss it is null
            // and the result is false.
            bool result = TryGetValue((XmlQualifiedName2)key, out var sValue);
            value = sValue;
            return result;
        }

        // Exposes the runtime type through the COM interface, where object.GetType is not
        // reachable.
        System.Type _XmlQualifiedName2Dictionary.GetType()
        {
            return GetType();
        }

        #endregion

        #region Equality

        /// <summary>
        /// Compares this object with another one.
        /// </summary>
        /// <param name="obj">The other objects to compare this one with.</param>
        /// <returns>True if this object is the same as the other one.</returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal, so a dictionary never equals null.
            if (ReferenceEquals(null, obj))
                return false;
            // Only exact type matches are compared. Since the class is sealed, this only excludes
            // unrelated types.
            if (GetType() != obj.GetType())
                return false;
            var other = (XmlQualifiedName2Dictionary)obj;
            // Equality is by content, not by reference.
            return this.ContentEquals(other);
        }

        /// <summary>
        /// The hash code for this object.
        /// </summary>
        /// <returns>
        /// The hash code for this object.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // The hash is built from the keys and values, so changing the contents changes it. Do
            // not change a dictionary while it is stored in a hashed collection.
            return Keys.HashCodeOfElements(false) ^ Values.HashCodeOfElements(false);
        }

        /// <summary>
        /// Implements operator ==.
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>True if the contents of the objects are the same.</returns>
        public static bool operator ==([CanBeNull] XmlQualifiedName2Dictionary first,
            [CanBeNull] XmlQualifiedName2Dictionary second)
        {
            // This also covers both operands being null, which count as equal.
            if (ReferenceEquals(first, second))
                return true;
            // Exactly one null operand never equals a dictionary.
            if (first is null || second is null)
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Implements operator !=.
        /// </summary>
        /// <param name="first">The first object to compare.</param>
        /// <param name="second">The second object to compare.</param>
        /// <returns>True if the contents of the objects are not the same.</returns>
        public static bool operator !=([CanBeNull] XmlQualifiedName2Dictionary first,
            [CanBeNull] XmlQualifiedName2Dictionary second)
        {
            // Defined through == so the two operators cannot disagree.
            return !(first == second);
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Returns the <see cref="T:System.Xml.Schema.XmlSchema"/>  that describes the XML representation of the object
        /// that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml"/>  method and consumed by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </summary>
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects from implementers that provide no
            // schema.
            return null;
        }

        /// <summary>
        /// Converts an XML document to an object.
        /// </summary>
        /// <param name="reader">The XmlReader stream from which the object is deserialized.</param>
        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Skips whitespace and declarations so the wrapper element is current.
            reader.MoveToContent();
            // IsEmptyElement must be read before ReadStartElement consumes the element. A
            // self-closing wrapper has no end tag, so ReadEndElement below would fail on it.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmptyElement)
                return;
            // Each child element is one serialized key/value entry, and reading stops at the
            // wrapper's end tag.
            while (reader.IsStartElement())
            {
                var dictionaryEntry = reader.DeserializeNotNull<DictionaryEntry<XmlQualifiedName2, XmlQualifiedName2>>();
                XmlQualifiedName2 key = dictionaryEntry.Key;
                XmlQualifiedName2 value = dictionaryEntry.Value;
                // Entries whose key or value comes back null are skipped without error. A
                // duplicate key still throws from Add.
                if (key is not null && value is not null)
                    Add(key, value);
            }
            // Consumes the wrapper end tag, leaving the reader after this element for the caller.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/>  stream to which the object is serialized.</param>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            // No wrapper element is written here. The XML serializer writes it, and ReadXml
            // expects it.
            Always.RequiresNotNull(writer, nameof(writer));
            // Entries are written in enumeration order, one element each.
            foreach (DictionaryEntry<XmlQualifiedName2, XmlQualifiedName2> dictionaryEntry in this)
                writer.Serialize(dictionaryEntry);
        }

        #endregion
    }
}
