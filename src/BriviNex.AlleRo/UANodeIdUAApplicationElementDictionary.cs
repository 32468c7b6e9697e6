using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// This is a <see cref="IReadOnlyDictionary{K,V}"/> and <see cref="IDictionary{K,V}"/> where the key is an OPC UA node ID,
    /// and the value is a an OPC UA application element.
    /// </summary>
    /// <remarks>
    /// <para>Always throws an exception when trying to add a duplicate key.
    /// Always throws an exception when getting a non-existing key.
    /// Always throws an exception when removing a non-existing key.
    /// </para>
    /// </remarks>
    /// <threadsafety static="true" instance="true"/>
    [Serializable]
    [CLSCompliant(true)]
    [DesignableAttribute]
    [System.Runtime.InteropServices.Guid("CDA1D5BD-DB12-41D7-B769-0E954517CDD7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UANodeIdUAApplicationElementReadOnlyDictionary))]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.UANodeIdUAApplicationElementDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UANodeIdUAApplicationElementDictionary))]
    [Description("This is a dictionary where the key is an OPC UA node ID, and the value is a an OPC UA application element.")]
    [DisplayName("OPC-UA Node ID OPC-UA Application Element Dictionary")]
    [ElementsCanBeNull]
    public sealed class UANodeIdUAApplicationElementDictionary : Dictionary<UANodeId, UAApplicationElement>,
        _UANodeIdUAApplicationElementReadOnlyDictionary, IXmlSerializable
    {
        #region Public construction

        /// <summary>
        /// Construction.
        /// </summary>
        public UANodeIdUAApplicationElementDictionary()
        {
        }

        /// <summary>
        /// Construction.
        /// </summary>
        /// <param name="collection"></param>
        public UANodeIdUAApplicationElementDictionary([NotNull] IEnumerable<KeyValuePair<UANodeId, UAApplicationElement>> collection)
            : base(collection.PassThroughNonNull(nameof(collection)).ToDictionary(pair => pair.Key, pair => pair.Value))
        {
        }

        /// <summary>
        /// Construction.
        /// </summary>
        /// <param name="capacity"></param>
        public UANodeIdUAApplicationElementDictionary(int capacity)
            : base(capacity)
        {
        }

        #endregion

        #region Private construction - ISerializable interface

        // Called by binary deserialization; the base Dictionary rebuilds its entries from info.
        private UANodeIdUAApplicationElementDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        #endregion

        #region Public operators

        // ReSharper disable MergeConditionalExpression
        /// <summary>
        /// Comparison operator.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static bool operator ==([CanBeNull] UANodeIdUAApplicationElementDictionary first,
            [CanBeNull] UANodeIdUAApplicationElementDictionary second)
        {
            // Covers the case where both operands are null, as well as the same instance.
            if (ReferenceEquals(first, second))
                return true;
            // Casting to object makes these null checks skip this overloaded operator and avoids
            // endless recursion.
            if (((object) first == null) || ((object) second == null))
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Not-equal-to operator.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static bool operator !=([CanBeNull] UANodeIdUAApplicationElementDictionary first,
            [CanBeNull] UANodeIdUAApplicationElementDictionary second)
        {
            // Defined through == so the two operators can never disagree.
            return !(first == second);
        }
        // ReSharper restore MergeConditionalExpression

        #endregion

        #region Public properties

        /// <summary>
        /// Gets an empty instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static UANodeIdUAApplicationElementDictionary Empty
        {
            // Each read returns a new empty dictionary, so changes made by one caller never show
            // up for another.
            get { return new UANodeIdUAApplicationElementDictionary(); }
        }

        #endregion

        #region Public methods — overrides

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <c>obj</c> parameter; otherwise, false.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // An exact type match is required, so a plain Dictionary with the same entries is
            // never equal to this one.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false; // We expect both objects to be of the same type.
            var other = (UANodeIdUAApplicationElementDictionary) obj;
            return this.ContentEquals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Keys and values are hashed as two separate sequences and combined with XOR, so
            // dictionaries equal by content should get equal hashes.
            return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current object.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current object.</returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Output depends on the current culture.
            return "OPC UA application elements: " + this.ToStringWithCount(CultureInfo.CurrentCulture,
                ArrayFormattingParameters.FirstElement);
        }

        #endregion

        #region Public methods — IXmlSerializable

        /// <summary>
        /// For internal use only.
        /// </summary>
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // Null means no inline schema is provided.
            return null;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="reader">The <c>XmlReader</c> stream from which the object is deserialized.</param>
        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            reader.RequiresNotNull(nameof(reader));
            // Checking IsEmptyElement before ReadStartElement is needed because an empty wrapper
            // has no end tag; calling ReadEndElement on it would throw.
            reader.MoveToContent();
            var isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // Loops over child elements until the wrapper's end tag is reached.
                while (reader.IsStartElement())
                {
                    var pair = reader.DeserializeNotNull<DictionaryEntry<UANodeId, UAApplicationElement>>();
                    var key = pair.Key;
                    var value = pair.Value;
                    // Entries with a null key or null value are dropped without error. A duplicate
                    // key still throws from Add.
                    if ((key != null) && (value != null))
                        Add(key, value);
                }
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="writer">The <c>XmlWriter</c> stream to which the object is serialized.</param>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            // Only the entries are written; the wrapper element comes from the caller's
            // XmlSerializer, which matches the ReadStartElement in ReadXml.
            writer.RequiresNotNull(nameof(writer));

            // Serialize values
            foreach (DictionaryEntry<UANodeId, UAApplicationElement> entry in this)
                writer.Serialize(entry);
        }

        #endregion

        #region Explicit interface implementations — _UANodeIdUAApplicationElementReadOnlyDictionary

        // Through this interface COM callers can only read; a key of the wrong type fails with an
        // InvalidCastException.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        UAApplicationElement _UANodeIdUAApplicationElementReadOnlyDictionary.this[object key]
        {
            get
            {
                key.RequiresNotNull(nameof(key));
                return this[(UANodeId) key];
            }
        }

        bool _UANodeIdUAApplicationElementReadOnlyDictionary.ContainsKey(object key)
        {
            key.RequiresNotNull(nameof(key));
            return ContainsKey((UANodeId) key);
        }

        IEnumerator _UANodeIdUAApplicationElementReadOnlyDictionary.GetEnumerator()
        {
            return new DictionaryEnumerator2(((IDictionary)this).GetEnumerator());
        }

        bool _UANodeIdUAApplicationElementReadOnlyDictionary.TryGetValue(object key, out object value)
        {
            key.RequiresNotNull(nameof(key));
            UAApplicationElement dictionaryValue;
            // The result goes through a local because the COM out parameter is object-typed.
            var result = TryGetValue((UANodeId) key, out dictionaryValue);
            value = dictionaryValue;
            return result;
        }

        bool _UANodeIdUAApplicationElementReadOnlyDictionary.ContainsValue(object value)
        {
            // Passing a value that is not a UAApplicationElement throws an InvalidCastException
            // instead of returning false; null can still be looked up.
            return ContainsValue((UAApplicationElement) value);
        }

        Type _UANodeIdUAApplicationElementReadOnlyDictionary.GetType()
        {
            // Exposed again because COM cannot reach object.GetType.
            return GetType(); // Type must be explicitly implemented for COM, for use with IDictionary.
        }

        #endregion
    }
}
