using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Represents an indexed collection of <see cref="DAPropertyId">DAPropertyId</see> (key) / <see cref="ValueResult"/> (value) pairs.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [ElementsCanBeNull]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    public class DAPropertyValueDictionary : Dictionary<DAPropertyId, ValueResult>, IXmlSerializable
    {
        /// <summary>
        /// Constructs a default collection.
        /// </summary>

        public DAPropertyValueDictionary()
        {
        }

        /// <summary>
        /// Clone constructor.
        /// </summary>
        /// <param name="dictionary">Dictionary to be cloned.</param>

        public DAPropertyValueDictionary([ElementsCanBeNull] [NotNull] IDictionary<DAPropertyId, ValueResult> dictionary)
            : base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
        {
        }

        /// <summary>
        /// Constructor with initial capacity constructor.
        /// </summary>
        /// <param name="capacity">The initial capacity.</param>

        public DAPropertyValueDictionary(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>

        protected DAPropertyValueDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base call has already checked info through PassThroughNonNull; this repeats that
            // precondition.
            Always.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Determines whether two specified <see cref="DAPropertyValueDictionary"/> are different.
        /// </summary>
        /// <param name="propertyValueDictionary1">The first <see cref="DAPropertyValueDictionary"/> to compare, or <b>null</b>.</param>
        /// <param name="propertyValueDictionary2">The second <see cref="DAPropertyValueDictionary"/> to compare, or <b>null</b>.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="propertyValueDictionary1"/> and <paramref name="propertyValueDictionary2"/> do not represent the same value;
        /// otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] DAPropertyValueDictionary propertyValueDictionary1, [CanBeNull] DAPropertyValueDictionary propertyValueDictionary2)
        {
            // Defined as the negation of == so the two operators always agree.
            return !(propertyValueDictionary1 == propertyValueDictionary2);
        }

        /// <summary>
        /// Determines whether two specified <see cref="DAPropertyValueDictionary"/> are the same.
        /// </summary>
        /// <param name="propertyValueDictionary1">The first <see cref="DAPropertyValueDictionary"/> to compare, or <b>null</b>.</param>
        /// <param name="propertyValueDictionary2">The second <see cref="DAPropertyValueDictionary"/> to compare, or <b>null</b>.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="propertyValueDictionary1"/> and <paramref name="propertyValueDictionary2"/> represent the same value;
        /// otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] DAPropertyValueDictionary propertyValueDictionary1, [CanBeNull] DAPropertyValueDictionary propertyValueDictionary2)
        {
            // Handles both operands being null, and the same instance, before any content
            // comparison.
            if (ReferenceEquals(propertyValueDictionary1, propertyValueDictionary2))
            {
                return true;
            }
            // The is null pattern does not call the overloaded ==, so there is no recursion here.
            if (propertyValueDictionary1 is null || propertyValueDictionary2 is null)
            {
                return false;
            }
            // Goes to the Equals override, which compares entries by content.
            return propertyValueDictionary1.Equals(propertyValueDictionary2);
        }


        // ==================================================================
        // IXmlSerializable Members
        // ==================================================================

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface,
        /// you should return <b>null</b> (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema
        /// is required, apply the XmlSchemaProviderAttribute to the class.
        /// </summary>
        public XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects when no custom schema is supplied.
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="System.Xml.XmlReader"/>
        /// stream from which the object is deserialized.
        /// </param>
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Skips whitespace and declarations so IsEmptyElement is read from the wrapper element
            // itself.
            reader.MoveToContent();
            // Captured before ReadStartElement, which moves the reader past the element and loses
            // this flag.
            var isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            // An empty wrapper has no end tag, so calling ReadEndElement there would fail.
            if (!isEmptyElement)
            {
                while (reader.IsStartElement())
                {
                    var entry = reader.DeserializeNotNull<DictionaryEntry<DAPropertyId, ValueResult>>();
                    // Cast to object so the check is a reference null test and does not go through
                    // an overloaded == on the key type.
                    if ((object)entry.Key == null)
                    {
                        throw new SerializationException("No Property Id was given.")
                            .SetErrorId("BriviNex.{529F9C14}");
                    }
                    // Add throws on a duplicate key, so XML that repeats a property id cannot be
                    // read back.
                    Add(entry.Key, entry.Value);
                }

                // Consumes the wrapper's end tag, leaving the reader on the content that follows.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="System.Xml.XmlWriter"/>
        /// stream to which the object is serialized.
        /// </param>
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Writes entries only, with no wrapper element of its own; ReadXml expects the caller
            // to supply the wrapper.
            foreach (var kvp in this)
            {
                var entry = (DictionaryEntry<DAPropertyId, ValueResult>)kvp;
                writer.Serialize(entry);
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="object">object</see> is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="object">object</see> to compare with the current object.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="object">object</see> is equal to the
        /// current object; otherwise, <see langword="false"/>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // If parameter is null return false.
            if (obj == null || GetType() != obj.GetType())
            {
                // Requires the exact runtime type, so a derived dictionary never equals a base one
                // with the same entries.
                return false;
            }

            var dictionary = (DAPropertyValueDictionary)obj;
            // Compares keys and values by content, so reference-distinct dictionaries with equal
            // entries are equal.
            return ((IReadOnlyDictionary<DAPropertyId, ValueResult>)this).ContentEquals(dictionary);
        }

        /// <summary>
        /// Serves as a hash function.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        /// <seealso cref="object.GetHashCode"/>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Hashing keys and values separately keeps the result consistent with content
            // equality. The false argument is passed to HashCodeOfElements as it stands.
            return Keys.HashCodeOfElements(false) ^ Values.HashCodeOfElements(false);
        }
    }

}
