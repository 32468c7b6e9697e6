/*
 * Holds ValueResult entries keyed by DAPropertyId and supports both runtime serialization and XML
 * serialization. ReadXml fills the dictionary from a wrapper element that holds one serialized
 * DictionaryEntry per child element. It rejects entries without a key and stores each entry with
 * Add, so a repeated key in the XML throws. Equality is by content: Equals compares counts and
 * then looks up each key in the other dictionary, while == and != first settle the same-reference
 * and null cases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Conversion;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// A dictionary of read property values, with Property IDs used as keys.
    /// </summary>
    [Serializable]
    [ComVisible(false), Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class DAPropertyValueDictionary : Dictionary<DAPropertyId, ValueResult>, IXmlSerializable
    {
        public DAPropertyValueDictionary()
        {
        }

        /// <summary>
        /// Copies every entry of the given dictionary through the base constructor, which runs
        /// before the contract check.
        /// </summary>
        public DAPropertyValueDictionary([NotNull] IDictionary<DAPropertyId, ValueResult> dictionary)
            : base(dictionary)
        {
            ContractUtils.RequiresNotNull(dictionary, "dictionary");
        }

        /// <summary>
        /// Pre-sizes the underlying storage; Dictionary rejects a negative capacity.
        /// </summary>
        public DAPropertyValueDictionary(int capacity)
            : base(capacity)
        {
        }

        protected DAPropertyValueDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        public static bool operator ==([CanBeNull] DAPropertyValueDictionary propertyValueDictionary1,
            [CanBeNull] DAPropertyValueDictionary propertyValueDictionary2)
        {
            if (ReferenceEquals(propertyValueDictionary1, propertyValueDictionary2))
                return true;
            if (ReferenceEquals(propertyValueDictionary1, null) || ReferenceEquals(propertyValueDictionary2, null))
                return false;
            return propertyValueDictionary1.Equals(propertyValueDictionary2);
        }

        public static bool operator !=([CanBeNull] DAPropertyValueDictionary propertyValueDictionary1,
            [CanBeNull] DAPropertyValueDictionary propertyValueDictionary2)
        {
            return !(propertyValueDictionary1 == propertyValueDictionary2);
        }

        /// <summary>
        /// IXmlSerializable implementations conventionally return null here, and no schema is
        /// supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            reader.MoveToContent();
            // IsEmptyElement has to be read before ReadStartElement moves past the start tag. For
            // an empty element such as <x/> there is no end tag, so ReadEndElement must be
            // skipped.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // The loop ends at the first node that is not a start element, normally the
                // wrapper's closing tag.
                while (reader.IsStartElement())
                {
                    DictionaryEntry<DAPropertyId, ValueResult> element =
                        reader.DeserializeNotNull<DictionaryEntry<DAPropertyId, ValueResult>>();
                    // Dictionary keys cannot be null, so a missing key is reported as a
                    // SerializationException instead.
                    if (element.Key == null)
                        throw new SerializationException("No Property Id was given.");
                    // Add throws an ArgumentException when the same Property Id appears twice in
                    // the XML.
                    Add(element.Key, element.Value);
                }
                reader.ReadEndElement();
            }
        }

        public override bool Equals([CanBeNull] object obj)
        {
            // The runtime types must match exactly, so a subclass never equals this type.
            if (obj == null || GetType() != obj.GetType())
                return false;
            DAPropertyValueDictionary other = (DAPropertyValueDictionary)obj;
            // Entries are compared by key lookup, so the order in which they were added does not
            // matter.
            return Count == other.Count && this.All(pair =>
            {
                ValueResult value;
                // Because the counts were checked first, finding every key proves the other
                // dictionary has no extra keys. The static Equals also accepts two null values as
                // equal. Example: {1: r, 2: s} against {1: r} fails on the count, and against {1:
                // r, 3: s} it fails when the lookup of key 2 misses.
                return other.TryGetValue(pair.Key, out value) && Equals(pair.Value, value);
            });
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
