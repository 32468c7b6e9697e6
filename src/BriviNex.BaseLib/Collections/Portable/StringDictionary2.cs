using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Portable
{
    // Platform-independent version of System.Collections.Specialized.StringDictionary
    /// <summary>
    /// Extends System.Collections.Specialized.StringDictionary with XML serializable type.
    /// </summary>
    /// <remarks>
    /// This type is necessary to achieve 100% testability of all classes that contain
    /// DataAccess and Configuration namespaces. This can be removed at version 3.0 (i.e. merged into *2 types).
    /// </remarks>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public class StringDictionary2 : StringDictionary, IXmlSerializable
    {
        /// <summary>
        /// Generates an object schema.
        /// </summary>
        /// <returns>
        /// The <see cref="XmlSchema"/> to the XML representation of the object.
        /// </returns>
        public XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable contract for "no inline schema".
            return null!;
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="reader">The stream from which the object is deserialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));
            reader.MoveToContent();

            // This must be read before ReadStartElement, because an empty element like <X/> has no
            // end tag. Calling ReadEndElement on it would fail.
            bool isEmptyElement = reader.IsEmptyElement;

            // Delegating reading of start tag of the collection:
            // - goes squarely hand in hand with writing by the serializer
            // - gives the base type the opportunity to react if the root tag is not "ArrayOfXXX"
            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                while (reader.IsStartElement())
                {
                    // Each child element is one key/value entry. A missing key throws, because
                    // StringDictionary cannot hold a null key. A duplicate key makes Add throw.
                    var dictionaryEntry = reader.DeserializeNotNull<DictionaryEntry<string, string>>();
                    if (dictionaryEntry.Key == null)
                        throw new SerializationException("No key was given.");
                    Add(dictionaryEntry.Key, dictionaryEntry.Value);
                }
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Converts the object to its XML representation using a given stream and a given serializer.
        /// </summary>
        /// <param name="writer">The stream to which the object will be serialized.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            // Writes only the child entries. The surrounding start and end element are written by
            // the XmlSerializer, and ReadXml consumes them. StringDictionary stores keys in lower
            // case, so the original casing of keys does not survive a round trip.
            foreach (System.Collections.DictionaryEntry item in this)
            {
                var dictionaryEntry = new DictionaryEntry<string, string>((string)item.Key, (string)item.Value);
                writer.Serialize(dictionaryEntry);
            }
        }
    }
}
