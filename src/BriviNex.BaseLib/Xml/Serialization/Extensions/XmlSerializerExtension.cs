using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Xml.Serialization.Extensions
{
    /// <summary>
    /// Provides useful extension methods for serialization with XmlSerializer.
    /// </summary>
    [ComVisible(false)]
    public static partial class XmlSerializerExtension
    {
        /// <summary>
        /// Deserializes the specified string.
        /// </summary>
        /// <param name="xmlSerializer">The XML serializer.</param>
        /// <param name="s">The string to deserialize from.</param>
        /// <returns>The deserialized object.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        public static object DeserializeFromString([NotNull] this XmlSerializer xmlSerializer, [NotNull] string s)
        {
            ContractUtils.RequiresNotNull(xmlSerializer, "xmlSerializer");
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<object>();

            // Any non-null string is accepted here; empty or malformed XML fails inside
            // Deserialize, and a null result is turned into an exception by DeserializeNotNull.
            return xmlSerializer.DeserializeNotNull(XmlReaderUtility.Create(new StringReader(s)));
        }

        /// <summary>
        /// Deserializes the xml reader; the result must not be null.
        /// </summary>
        /// <param name="xmlSerializer">The XML serializer.</param>
        /// <param name="xmlReader">The XML reader.</param>
        /// <returns>The deserialized object.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static object DeserializeNotNull([NotNull] this XmlSerializer xmlSerializer, [NotNull] XmlReader xmlReader)
        {
            ContractUtils.RequiresNotNull(xmlSerializer, "xmlSerializer");
            ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            ContractUtils.EnsuresNotNullResult<object>();

            // Deserialize may return null. Rejecting that here keeps the NotNull promise on the
            // result, so callers need no check of their own.
            object result = xmlSerializer.Deserialize(xmlReader);
            if (result == null)
                throw new Exception("Unexpected result from Deserialize");
            return result;
        }

        /// <summary>
        /// Serializes the specified object to a string.
        /// </summary>
        /// <param name="xmlSerializer">The XML serializer.</param>
        /// <param name="o">The object to serialize.</param>
        /// <returns>The resulting string.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string SerializeToString([NotNull] this XmlSerializer xmlSerializer, [NotNull] object o)
        {
            ContractUtils.RequiresNotNull(xmlSerializer, "xmlSerializer");
            ContractUtils.RequiresNotNull(o, "o");
            ContractUtils.EnsuresNotNullResult<string>();

            // With null namespaces the serializer emits its default xmlns declarations, typically
            // xsi and xsd, on the root element.
            return xmlSerializer.SerializeToString(o, null);
        }

        /// <summary>
        /// Serializes the specified object to a string, using the specified namespaces.
        /// </summary>
        /// <param name="xmlSerializer">The xml serializer.</param>
        /// <param name="o">The object to serialize.</param>
        /// <param name="namespaces">The XmlSerializerNamespaces used to instruct the serializer
        /// to produce certain serialized XML output.</param>
        /// <returns>The resulting string.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "o")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string SerializeToString([NotNull] this XmlSerializer xmlSerializer, [NotNull] object o,
            [CanBeNull] XmlSerializerNamespaces namespaces)
        {
            ContractUtils.RequiresNotNull(xmlSerializer, "xmlSerializer");
            ContractUtils.RequiresNotNull(o, "o");
            ContractUtils.EnsuresNotNullResult<string>();

            // XmlWriter.Create with default settings writes an XML declaration, and when writing
            // to a StringBuilder it declares utf-16 however the string is encoded later.
            var stringBuilder = new StringBuilder();
            using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder))
                xmlSerializer.Serialize(xmlWriter, o, namespaces);
            // The builder is read only after the using block has disposed the writer, which
            // flushes its buffer. Reading it inside the block could return truncated XML.
            return stringBuilder.ToString();
        }
    }
}
