/*
 * Turns the raw bytes of an XML Schema data type dictionary into a resolver entry holding the
 * parsed XDocument and a namespace manager. The public override rejects a null array (code -2061),
 * wraps the bytes in a MemoryStream and hands it to the private overload. That overload loads the
 * document, mapping security errors to -2063 and parse errors to -2062, then registers the root
 * element's in-scope namespaces so later XPath queries can use the document's own prefixes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Operations.Implementation.Generic;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Internal
{
    internal class UAXmlSchemaDataTypeDictionaryResolver : UADataTypeDictionaryResolver<UAXmlSchemaDataTypeDictionaryEntry>
    {
        public UAXmlSchemaDataTypeDictionaryResolver([CanBeNull] IUADataTypeModelProvider dataTypeModelProvider) : base(dataTypeModelProvider) { }

        [NotNull]
        private static ValueResult<UAXmlSchemaDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult([NotNull] Stream stream,
            [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
        {
            var reader = new XmlTextReader(stream);
            // With a null resolver, external resources such as DTDs or included entities
            // referenced by the document are not fetched.
            reader.XmlResolver = null;

            // Create document
            XDocument document;
            // Only SecurityException and XmlException become failure results; any other exception
            // propagates.
            try
            {
                document = XDocument.Load(reader);
            }
            catch (SecurityException exception)
            {
                return ValueResult.Failure<UAXmlSchemaDataTypeDictionaryEntry>(
                    new CustomException(String.Format(CultureInfo.CurrentCulture, "A security error occurred " +
                        "while loading the XML schema of the data type dictionary \"{0}\" " +
                        "in XML Schema data type system.", dataTypeDictionaryId), exception), -2063);
            }
            catch (XmlException exception)
            {
                return ValueResult.Failure<UAXmlSchemaDataTypeDictionaryEntry>(
                    new CustomException(String.Format(CultureInfo.CurrentCulture, "An error occurred " +
                        "while parsing the XML schema of the data type dictionary \"{0}\" " +
                        "in XML Schema data type system.", dataTypeDictionaryId), exception), -2062);
            }

            // Prepare namespaces
            var nameTable = reader.NameTable ?? new NameTable();
            // Reusing the reader's name table keeps prefix and namespace strings shared with those
            // in the loaded document.
            var namespaceManager = new XmlNamespaceManager(nameTable);
            var root = document.CreateNavigator();
            // Positions on the root element, so only namespaces declared on or in scope at the
            // root are registered; declarations on deeper elements are not.
            root.MoveToFollowing(XPathNodeType.Element);
            foreach (var pair in root.GetNamespacesInScope(XmlNamespaceScope.All))
            {
                // Each prefix found in scope is bound to its namespace URI in the manager stored
                // with the entry.
                namespaceManager.AddNamespace(pair.Key, pair.Value);
            }

            return ValueResult.Success<UAXmlSchemaDataTypeDictionaryEntry>(
                new UAXmlSchemaDataTypeDictionaryEntry(dataTypeDictionaryId, document, namespaceManager));
        }

        public override ValueResult<UAXmlSchemaDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult(
            Byte[] dictionaryByteArray, UAModelNodeDescriptor dataTypeDictionaryId)
        {
            // A null array fails with -2061 before any stream is created.
            if (dictionaryByteArray == null)
            {
                return ValueResult.Failure<UAXmlSchemaDataTypeDictionaryEntry>(
                    new CustomException(String.Format(CultureInfo.CurrentCulture, "The data type dictionary \"{0}\" " +
                    "in XML Schema data type system is null.",
                        dataTypeDictionaryId)), -2061);
            }

            // XDocument.Load reads the whole stream, so disposing it after the call returns does
            // not affect the document.
            using (var stream = new MemoryStream(dictionaryByteArray))
            {
                return MakeDataTypeDictionaryEntryResult(stream, dataTypeDictionaryId);
            }
        }

        public override String ToString()
        {
            // Prefixes the base description with the type system name, e.g. "XML Schema (…)".
            return String.Format("XML Schema ({0})", base.ToString());
        }
    }
}
