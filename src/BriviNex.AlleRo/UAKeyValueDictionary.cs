using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A dictionary where the key is an OPC UA qualified name, and the value can be any value valid in OPC UA.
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
    [Editor("BriviNex.BaseLib.Forms.Design.ObjectEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [System.Runtime.InteropServices.Guid("6141B86E-6B7C-429B-9D48-009B99C36964")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAKeyValueDictionary))]
    [ComVisible(true)]
    [TypeConverter(typeof(ThisTypeConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.UAKeyValueDictionaryView, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A dictionary where the key is an OPC UA qualified name, and the value can be any value valid in OPC UA.")]
    [DisplayName("OPC-UA Key-Value Dictionary")]
    [ElementsCanBeNull]
    public sealed class UAKeyValueDictionary : Dictionary<UAQualifiedName, object>, _UAKeyValueDictionary,
        ICloneable, IXmlSerializable
    {
        #region Public construction

        /// <summary>
        /// Construction.
        /// </summary>
        public UAKeyValueDictionary()
        {
        }

        /// <summary>
        /// Construction.
        /// </summary>
        /// <param name="dictionary"></param>
        public UAKeyValueDictionary([ElementsCanBeNull, NotNull] IDictionary<UAQualifiedName, object> dictionary)
            : base(
                dictionary
                    .PassThroughNonNull(nameof(dictionary)))
        {
        }

        /// <summary>
        /// Construction.
        /// </summary>
        /// <param name="capacity"></param>
        public UAKeyValueDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Construction.
        /// </summary>
        /// <param name="keyValueDictionary"></param>
        public UAKeyValueDictionary([NotNull] UAKeyValueDictionary keyValueDictionary)
            : base(
                keyValueDictionary.PassThroughNonNull(nameof(keyValueDictionary))
                    .ToDictionary(pair => new UAQualifiedName(pair.Key),
                        pair => pair.Value.WeakClone()))
        {
        }

        #endregion

        #region Public operators

        // ReSharper disable MergeConditionalExpression
        /// <summary>
        /// Comparison operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns></returns>
        public static bool operator ==([CanBeNull] UAKeyValueDictionary left, [CanBeNull] UAKeyValueDictionary right)
        {
            // Goes through object.Equals(object, object), which returns true for two nulls or the
            // same reference, false when exactly one side is null, and otherwise calls the
            // Equals(object) override below, so equal content means equal operands.
            return Equals(left, right);
        }

        /// <summary>
        /// Not-equal-to operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns></returns>
        public static bool operator !=([CanBeNull] UAKeyValueDictionary left, [CanBeNull] UAKeyValueDictionary right)
        {
            // Negates the same static comparison, so == and != always give opposite results,
            // including when one or both operands are null.
            return !Equals(left, right);
        }
        // ReSharper restore MergeConditionalExpression

        #endregion

        #region Public methods

        /// <summary>
        /// Creates a dictionary from external key-value pairs.
        /// </summary>
        /// <param name="keyValuePairs">The key-value pairs; null pairs are skipped.</param>
        /// <returns>The new dictionary.</returns>
        [NotNull]
        public static UAKeyValueDictionary FromExternalKeyValuePairs(
          [CanBeNull] IEnumerable<UAKeyValuePair> keyValuePairs)
        {
            // A new instance is built even for null input, so callers always get a dictionary they
            // can add to.
            var result = new UAKeyValueDictionary();
            if (keyValuePairs == null)
                return result;
            foreach (var pair in keyValuePairs)
            {
                // Null pairs are skipped rather than stopping the loop; keys are added with
                // WeakAdd rather than Add.
                if (pair != null)
                    result.WeakAdd(pair.Key, pair.Value);
            }
            return result;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets an empty instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAKeyValueDictionary Empty
        {
            // Each read returns a fresh mutable instance, so one caller adding entries never
            // changes what another caller gets from Empty.
            get { return new UAKeyValueDictionary(); }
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
        public override bool Equals(object obj)
        {
            // The type check below makes equality hold only between two UAKeyValueDictionary
            // instances, never against a plain Dictionary with the same entries.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // Once reference identity and exact type are settled, only content is compared,
            // through the private overload.
            return Equals((UAKeyValueDictionary) obj);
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
            // Both sides are reduced to element hash codes and combined with XOR, so dictionaries
            // that are equal by content should get equal hashes. Swapping which key holds which
            // value can leave the hash unchanged, because keys and values are hashed as two
            // separate sequences.
            return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current object.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current object.</returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Formatting uses the current culture, so the same dictionary can print differently
            // depending on the thread's culture.
            return "Values: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        #endregion

        #region Public methods — ICloneable

        /// <summary>
        /// Creates a deep copy of this dictionary.
        /// </summary>
        /// <returns>The copy.</returns>
        public object Clone()
        {
            // Goes through the copy constructor, which builds a new UAQualifiedName for each key
            // and applies WeakClone to each value.
            return DeepClone();
        }

        #endregion

        #region Public methods — IXmlSerializable

        /// <summary>
        /// For internal use only.
        /// </summary>
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // Returning null tells XmlSerializer that no inline schema is provided.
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
            // Entries are appended to whatever the dictionary already holds, so a key that is
            // already present or repeated in the XML leads to a duplicate-key exception.
            this.AddRange(reader.DeserializeList<KeyValuePair<UAQualifiedName, object>>((xmlReader) =>
            {
                // Each entry is expected as an "Entry" element holding "Key" followed by "Value",
                // in the same order and namespace that WriteXml produces.
                xmlReader.ReadStartElement("Entry", XmlNs);
                var key = reader.DeserializeNotNull<UAQualifiedName>("Key", XmlNs);
                // The value is read back polymorphically, which lets the object-typed values come
                // back as their own types.
                var value = reader.PolymorphicDeserialize<object>("Value", XmlNs);
                xmlReader.ReadEndElement();
                return new KeyValuePair<UAQualifiedName, object>(key, value);
            }));
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="writer">The <c>XmlWriter</c> stream to which the object is serialized.</param>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            writer.RequiresNotNull(nameof(writer));

            // One "Entry" element is written per pair; the caller's XmlSerializer writes the outer
            // wrapper element.
            foreach (var pair in this)
            {
                writer.WriteStartElement("Entry", XmlNs);
                writer.Serialize("Key", XmlNs, pair.Key);
                // A null value is passed on to the polymorphic serializer like any other value.
                writer.PolymorphicSerialize("Value", XmlNs, pair.Value);
                writer.WriteEndElement();
            }
        }

        #endregion

        #region Explicit interface implementations — _UAKeyValueDictionary

        /// <summary>
        /// COM callers see only object-typed members, so each member checks for null first and then
        /// casts to the real key type. A key of another type fails with an InvalidCastException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object _UAKeyValueDictionary.this[object key]
        {
            get
            {
                key.RequiresNotNull(nameof(key));
                return this[(UAQualifiedName) key];
            }
            set
            {
                key.RequiresNotNull(nameof(key));
                // Unlike the .NET indexer, COM callers cannot store a null value through the
                // indexer.
                value.RequiresNotNull(nameof(value));
                this[(UAQualifiedName) key] = value;
            }
        }

        void _UAKeyValueDictionary.Add(object key, object item)
        {
            key.RequiresNotNull(nameof(key));
            // Null items are refused here as well, although the dictionary itself allows null
            // values.
            item.RequiresNotNull(nameof(item));
            Add((UAQualifiedName) key, item);
        }

        bool _UAKeyValueDictionary.ContainsKey(object key)
        {
            key.RequiresNotNull(nameof(key));
            return ContainsKey((UAQualifiedName) key);
        }

        IEnumerator _UAKeyValueDictionary.GetEnumerator()
        {
            // Wraps the non-generic dictionary enumerator for COM enumeration.
            return new DictionaryEnumerator2(((IDictionary) this).GetEnumerator());
        }

        bool _UAKeyValueDictionary.Remove(object key)
        {
            key.RequiresNotNull(nameof(key));
            return Remove((UAQualifiedName) key);
        }

        bool _UAKeyValueDictionary.TryGetValue(object key, out object value)
        {
            key.RequiresNotNull(nameof(key));
            // The out value goes into a local first because the COM signature and the dictionary
            // use different declared types for it.
            var result = TryGetValue((UAQualifiedName) key, out var dictionaryValue);
            value = dictionaryValue;
            return result;
        }

        bool _UAKeyValueDictionary.ContainsValue(object value)
        {
            // No null check here: looking for a null value is a valid query.
            return ContainsValue(value);
        }

        Type _UAKeyValueDictionary.GetType()
        {
            // COM has no access to object.GetType, so it is exposed again through this interface.
            return GetType(); // Type must be explicitly implemented for COM, for use with IDictionary.
        }

        #endregion

        #region private type ThisTypeConverter

        /// <summary>
        /// Type converter for this type.
        /// </summary>
        private class ThisTypeConverter : RevertToDefaultConvertToStringTypeConverter
        {
            #region Public construction

            // ReSharper disable once PublicConstructorInNonPublicClass
            /// <summary>
            /// Construction.
            /// </summary>
            public ThisTypeConverter()
                : base(new CollectionConverter())
            {
            }

            #endregion
        }

        #endregion

        #region Private properties

        /// <summary>
        /// The namespace comes from the type's data contract and is used for every element name in
        /// ReadXml and WriteXml.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return this.DataContractStaticNamespace(); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Clones the specified instance.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        private UAKeyValueDictionary DeepClone()
        {
            // The copy constructor provides the deep copy, so DeepClone and the constructor cannot
            // get out of step.
            return new UAKeyValueDictionary(this);
        }

        // This is to make comparison faster.
        [MustUseReturnValue]
        private bool Equals([NotNull] UAKeyValueDictionary other)
        {
            // No reference equality check here, we already know references are different.
            return this.ContentEquals(other);
        }

        #endregion
    }
}
