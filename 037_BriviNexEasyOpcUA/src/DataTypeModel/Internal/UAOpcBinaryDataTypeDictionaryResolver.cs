/*
 * Turns the raw bytes of an OPC Binary data type dictionary into a resolver entry by
 * XML-deserializing them into a TypeDictionary, and reports failures as ValueResult failures
 * rather than exceptions. The public override wraps the bytes in a MemoryStream and hands it to
 * the private stream overload, which does the deserialization. MakeDataTypeDictionaryDescriptor
 * separately maps a dictionary location string to a node descriptor, using the shared static node
 * id parser.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Operations.Implementation.Generic;
using Opc.Ua.Schema.Binary;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Internal
{
    internal class UAOpcBinaryDataTypeDictionaryResolver : UADataTypeDictionaryResolver<UAOpcBinaryDataTypeDictionaryEntry>
    {
        public UAOpcBinaryDataTypeDictionaryResolver([CanBeNull] IUADataTypeModelProvider dataTypeModelProvider) : base(dataTypeModelProvider)
        {
        }

        [NotNull]
        public static UAModelNodeDescriptor MakeDataTypeDictionaryDescriptor([NotNull] String location,
            [NotNull] UAModelNodeDescriptor originatingDataTypeDictionaryDescriptor)
        {
            // Try to parse the location as a node id that is neither numeric nor string
            UANodeId dataTypeDictionaryNodeId;
            // TryParse signals success by returning null, so this branch runs only when the
            // location parses as a node id.
            if (NodeIdParser.TryParse(location, true, out dataTypeDictionaryNodeId) == null)
            {
                // Numeric and string node ids fall through to the URL case; only ids of the other
                // kinds are kept as node references.
                if ((dataTypeDictionaryNodeId.NodeIdType != UANodeIdType.Numeric)
                    && (dataTypeDictionaryNodeId.NodeIdType != UANodeIdType.String))
                {
                    // The parsed node id is taken to live on the same server, so the originating
                    // dictionary's endpoint is reused.
                    return new UAModelNodeDescriptor(originatingDataTypeDictionaryDescriptor.EndpointDescriptor, dataTypeDictionaryNodeId);
                }
            }

            // Otherwise, treat it as external URL.
            // ReSharper disable once ArgumentsStyleNamedExpression
            return new UAModelNodeDescriptor(endpointDescriptor: new UAEndpointDescriptor(location), nodeDescriptor: UANodeDescriptor.Null);
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Debug.Assert is compiled only into DEBUG builds, so this check of the static parser
            // field has no effect in release builds.
            Debug.Assert(NodeIdParser != null, "NodeIdParser != null");
        }

        [NotNull]
        private static ValueResult<UAOpcBinaryDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult([NotNull] Stream stream,
            [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
        {
            var serializer = new XmlSerializer(typeof(TypeDictionary));
            TypeDictionary typeDictionary;

            try
            {
                // XmlSerializer reports malformed XML and mismatched content as
                // InvalidOperationException; other exception types are not caught here and
                // propagate to the caller.
                typeDictionary = (TypeDictionary) serializer.Deserialize(stream);
            }
            catch (InvalidOperationException exception)
            {
                return ValueResult.Failure<UAOpcBinaryDataTypeDictionaryEntry>(
                    new CustomException(String.Format(CultureInfo.CurrentCulture, "An error occurred " +
                    "during XML deserialization of the data type dictionary \"{0}\" " +
                    "in OPC Binary data type system.", dataTypeDictionaryId), exception), -2052);
            }

            return ValueResult.Success<UAOpcBinaryDataTypeDictionaryEntry>(
                new UAOpcBinaryDataTypeDictionaryEntry(dataTypeDictionaryId, typeDictionary));
        }

        public override ValueResult<UAOpcBinaryDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult(
            Byte[] dictionaryByteArray, UAModelNodeDescriptor dataTypeDictionaryId)
        {
            // A null array yields failure code -2051 instead of throwing, keeping it apart from
            // deserialization failure -2052.
            if (dictionaryByteArray == null)
            {
                return ValueResult.Failure<UAOpcBinaryDataTypeDictionaryEntry>(
                    new CustomException(String.Format(CultureInfo.CurrentCulture, "The data type dictionary \"{0}\" " +
                    "in OPC Binary data type system is null.",
                        dataTypeDictionaryId)), -2051);
            }

            // Deserialization finishes before the call returns, so disposing the stream afterwards
            // leaves the entry intact.
            using (var stream = new MemoryStream(dictionaryByteArray))
            {
                return MakeDataTypeDictionaryEntryResult(stream, dataTypeDictionaryId);
            }
        }

        public override String ToString()
        {
            // Prefixes the base description with the type system name, e.g. "OPC Binary (…)".
            return String.Format("OPC Binary ({0})", base.ToString());
        }

        /// <summary>
        /// Shared by all calls to MakeDataTypeDictionaryDescriptor; it is created with a null
        /// constructor argument.
        /// </summary>
        [NotNull]
        private static readonly UANodeIdParser NodeIdParser = new UANodeIdParser(null);
    }
}
