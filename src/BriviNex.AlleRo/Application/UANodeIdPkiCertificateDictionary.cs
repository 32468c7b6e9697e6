using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application.ComTypes;
using DesignableAttribute = BriviNex.BaseLib.Annotations.DesignableAttribute;
using ElementsCanBeNullAttribute = BriviNex.BaseLib.Annotations.ElementsCanBeNullAttribute;
using ElementsNotNullAttribute = BriviNex.BaseLib.Annotations.ElementsNotNullAttribute;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// This is a dictionary where the key is an OPC UA node ID, and the value is a PKI certificate.
    /// </summary>
    [Serializable]
    [Description("This is a dictionary where the key is an OPC UA node ID, and the value is a PKI certificate.")]
    [DisplayName("OPC-UA Node PKI Certificate Dictionary")]
    [Designable]
    [ElementsCanBeNull]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UANodeIdPkiCertificateReadOnlyDictionary))]
    [ComVisible(true)]
    [Guid("2FB03872-0B7E-4E6C-B12C-4B18FD81D46E")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.UANodeIdPkiCertificateDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UANodeIdPkiCertificateDictionary))]
    public sealed class UANodeIdPkiCertificateDictionary :
        Dictionary<UANodeId, IPkiCertificate>, _UANodeIdPkiCertificateReadOnlyDictionary, IXmlSerializable
    {
        #region Constructors and destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public UANodeIdPkiCertificateDictionary()
        {
        }

        /// <summary>
        /// Constructor; initializes the instance with the specified items.
        /// </summary>
        /// <param name="collection">
        /// The <see cref="T:System.Collections.Generic.IEnumerable`1"></see> whose elements are
        /// copied to the new collection; <i>cannot</i> be <c>null</c>.
        /// </param>
        public UANodeIdPkiCertificateDictionary([NotNull] IEnumerable<KeyValuePair<UANodeId, IPkiCertificate>> collection)
            : base(Always.PassThroughNonNull(collection, nameof(collection)).ToDictionary(pair => pair.Key, pair => pair.Value))
        {
        }

        /// <summary>
        /// Constructor; initializes the instance with the specified capacity.
        /// </summary>
        public UANodeIdPkiCertificateDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Constructor; initializes the instance with the specified information.
        /// </summary>
        /// <param name="info">The encapsulated data to be deserialized to a new instance
        /// of the <see cref="T:System.Object"></see> class; <i>cannot</i> be <c>null</c></param>
        /// <param name="context">The source of this serialization stream; <i>cannot</i> be <c>null</c></param>
        /// <exception cref="SerializationException">There is a problem deserializing the dictionary.
        /// </exception>
        private UANodeIdPkiCertificateDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }
        #endregion

        #region Statics

        /// <summary>
        /// Determines whether two UANodeIdPkiCertificateDictionary dictionaries are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UANodeIdPkiCertificateDictionary first, [CanBeNull] UANodeIdPkiCertificateDictionary second)
        {
            // Same reference, including both null, counts as equal before any null checks.
            if (ReferenceEquals(first, second))
                return true;
            // Exactly one null side makes the dictionaries unequal.
            if (first is null || second is null)
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Determines whether two UANodeIdPkiCertificateDictionary dictionaries are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UANodeIdPkiCertificateDictionary first, [CanBeNull] UANodeIdPkiCertificateDictionary second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Gets an empty, possibly shared instance.
        /// </summary>
        /// <value>
        /// An empty, possibly shared instance.
        /// </value>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static UANodeIdPkiCertificateDictionary Empty => new UANodeIdPkiCertificateDictionary();
        #endregion
        #region Object overrides

        /// <summary>
        /// Determines whether the specified <see cref="object">Object</see> is equal
        /// to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>
        /// <c>True</c> if the specified <see cref="object">Object</see> is equal
        /// to this instance; otherwise, <c>false</c>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // Requires the exact runtime type on both sides, so equality stays symmetric.
            if (obj is null || this.GetType() != obj.GetType())
                return false;
            UANodeIdPkiCertificateDictionary other = (UANodeIdPkiCertificateDictionary) obj;
            // Compares keys and their values through the read-only dictionary view, so insertion
            // order does not matter.
            return ((IReadOnlyDictionary<UANodeId, IPkiCertificate>) this).ContentEquals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Keys and values are hashed separately and combined with XOR; equal dictionaries
            // still hash alike, though swapping values between keys leaves the hash unchanged.
            return Keys.HashCodeOfElements(false) ^
                Values.HashCodeOfElements(false);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            return $"PKI certificates: {((IReadOnlyDictionary<UANodeId, IPkiCertificate>) this).ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement)}";
        }
        #endregion
        #region IXmlSerializable implementation

        /// <summary>
        /// Returns an <see cref="T:System.Xml.Schema.XmlSchema"></see> that describes the XML representation
        /// of the object that is produced by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"></see> method
        /// and consumed by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"></see> method.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"></see> that describes the XML representation of the object
        /// that is produced by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"></see> method and
        /// consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"></see>
        /// method.
        /// </returns>
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // No schema is supplied, as the IXmlSerializable contract allows.
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"></see> stream from which the object is deserialized.</param>
        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Skips any whitespace, comments or declarations so the reader is positioned on the
            // dictionary's own element.
            reader.MoveToContent();
            // An empty element has no end element, so the end element is only read when the element is not empty.
            bool isEmpty = reader.IsEmptyElement;
            // IsEmptyElement has to be read before this call, because reading the start element
            // moves the reader past it.
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // Each child start element is read as one key-value entry until the parent's end
                // element is reached.
                while (reader.IsStartElement())
                {
                    var kvp = reader.DeserializeNotNull<DictionaryEntry<UANodeId, IPkiCertificate>>();
                    UANodeId key = kvp.Key;
                    IPkiCertificate value = kvp.Value; 
                    // Entries with a null key or a null value are dropped rather than added; a
                    // duplicate key in the XML makes Add throw.
                    if (key != null && value != null)
                    {
                        Add(key, value);
                    }
                }
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"></see> stream to which the object is serialized.</param>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Only the entries are written; the enclosing element is written by the caller,
            // matching ReadXml, which consumes it.
            foreach (var kvp in this)
            {
                writer.Serialize((DictionaryEntry<UANodeId, IPkiCertificate>) kvp);
            }

        }
        #endregion
        #region Explicit _UANodeIdPkiCertificateReadOnlyDictionary implementation

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes._PkiCertificate _UANodeIdPkiCertificateReadOnlyDictionary.
            this[object key]
        {
            get
            {
                Always.RequiresNotNull(key, nameof(key));
                // A missing key throws as the indexer does; the certificate found must also
                // support the COM certificate interface, or the cast fails.
                return (BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes._PkiCertificate) this[(UANodeId) key];
            }
        }

        /// <summary>
        /// Determines whether the IDictionary object contains an element with the specified key.
        /// </summary>
        bool _UANodeIdPkiCertificateReadOnlyDictionary.ContainsKey(object key)
        {
            Always.RequiresNotNull(key, nameof(key));
            return ContainsKey((UANodeId) key);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through a IDictionary object.
        /// </summary>
        System.Collections.IEnumerator _UANodeIdPkiCertificateReadOnlyDictionary.GetEnumerator()
        {
            // The non-generic dictionary enumerator is wrapped so COM clients enumerate entries
            // through the wrapper rather than directly.
            return new DictionaryEnumerator2(((System.Collections.IDictionary) this).GetEnumerator());
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        bool _UANodeIdPkiCertificateReadOnlyDictionary.TryGetValue(object key, out object value)
        {
            Always.RequiresNotNull(key, nameof(key));
            var returnValue = TryGetValue((UANodeId) key, out var typedValue);
            value = typedValue;
            return returnValue;
        }
        /// <summary>
        ///  Determines whether the dictionary contains a specific value
        /// </summary>
        bool _UANodeIdPkiCertificateReadOnlyDictionary.ContainsValue(object value)
        {
            // A null value is passed on to ContainsValue instead of being rejected; an argument
            // that is not a certificate fails the cast.
            return ContainsValue((IPkiCertificate) value);
        }


        System.Type _UANodeIdPkiCertificateReadOnlyDictionary.GetType()
        {
            return this.GetType();
        }
        #endregion
    }
}
