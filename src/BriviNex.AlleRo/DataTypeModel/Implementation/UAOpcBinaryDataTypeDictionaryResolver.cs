using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// An object that resolves OPC Binary data type dictionaries.
/// </summary>
internal class UAOpcBinaryDataTypeDictionaryResolver : UADataTypeDictionaryResolver<UAOpcBinaryDataTypeDictionaryEntry>
{
    #region Public Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataTypeDictionaryProvider">The data type dictionary provider.</param>
    public UAOpcBinaryDataTypeDictionaryResolver([CanBeNull] IUADataTypeDictionaryProvider dataTypeDictionaryProvider)
        : base(dataTypeDictionaryProvider)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Makes data type dictionary descriptor from a location.
    /// </summary>
    /// <param name="location">
    /// A location, which may be a resource descriptor or node identifier.
    /// </param>
    /// <param name="originatingDataTypeDictionaryDescriptor">
    /// The originating data type dictionary descriptor, whose endpoint is used when the location is a node identifier.
    /// </param>
    /// <returns>
    /// A data type dictionary descriptor.
    /// </returns>
    [NotNull]
    public static UAModelNodeDescriptor MakeDataTypeDictionaryDescriptor(
        [NotNull] string location, [NotNull] UAModelNodeDescriptor originatingDataTypeDictionaryDescriptor)
    {
        // Only a successful parse with a node ID type other than Null or String is treated as a
        // server node; a location that parses as a string node ID, such as a resource path, falls
        // through to the resource case.
        if (NodeIdParser.TryParse(location, true, out var nodeId) == null)
        {
            // String node IDs are excluded because almost any text would parse as one.
            if (nodeId.NodeIdType != UANodeIdType.None && nodeId.NodeIdType != UANodeIdType.String)
            {
                // It's a node identifier.
                return new UAModelNodeDescriptor(
                    originatingDataTypeDictionaryDescriptor.EndpointDescriptor, nodeId);
            }
        }

        // It's not a node identifier, so interpret it as a resource descriptor.
        return new UAModelNodeDescriptor(new UAEndpointDescriptor(location), UANodeDescriptor.Null);
    }

    #endregion

    #region Private Methods

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    [NotNull]
    private static ValueResult<UAOpcBinaryDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult(
        [NotNull] Stream stream, [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
    {
        // The OPC Binary dictionary is itself an XML document, deserialized into the stack's
        // binary schema types.
        var serializer = new XmlSerializer(typeof(Opc.Ua.Schema.Binary.TypeDictionary));
        Opc.Ua.Schema.Binary.TypeDictionary typeDictionary;
        try
        {
            // XmlSerializer wraps malformed-input errors in InvalidOperationException; other
            // exception types still propagate to the caller.
            typeDictionary = (Opc.Ua.Schema.Binary.TypeDictionary)serializer.Deserialize(stream);
        }
        catch (InvalidOperationException exception)
        {
            return ValueResult.Failure<UAOpcBinaryDataTypeDictionaryEntry>(new UAEngineException(
                UADataTypeModelErrorCodes.OpcBinaryResolverDictionaryXmlDeserializationError,
                string.Format(CultureInfo.CurrentCulture,
                    "An error occurred during XML deserialization of the data type dictionary \"{0}\" in OPC Binary data type system.",
                    dataTypeDictionaryId),
                exception));
        }

        return ValueResult.Success(new UAOpcBinaryDataTypeDictionaryEntry(dataTypeDictionaryId, typeDictionary));
    }

    #endregion

    #region Overrides of UADataTypeDictionaryResolver<UADataTypeDictionary>

    /// <summary>
    /// Makes a data type dictionary entry.
    /// </summary>
    /// <param name="dictionaryByteArray">A data type dictionary byte array.</param>
    /// <param name="dataTypeDictionaryId">The data type dictionary identifier.</param>
    /// <returns>
    /// An operation result that indicates success or failure of the operation; when successful, it also contains
    /// the data type dictionary entry.
    /// </returns>
    public override ValueResult<UAOpcBinaryDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult(
        byte[] dictionaryByteArray, UAModelNodeDescriptor dataTypeDictionaryId)
    {
        // Unlike the base contract's allowance, this system treats a missing dictionary as failure
        // 12061.
        if (dictionaryByteArray == null)
        {
            return ValueResult.Failure<UAOpcBinaryDataTypeDictionaryEntry>(new UAEngineException(
                UADataTypeModelErrorCodes.OpcBinaryResolverDictionaryIsNull,
                string.Format(CultureInfo.CurrentCulture,
                    "The data type dictionary \"{0}\" in OPC Binary data type system is null.", dataTypeDictionaryId)));
        }

        // The stream is disposed after parsing; the entry keeps only the deserialized object.
        using var memoryStream = new MemoryStream(dictionaryByteArray);
        return MakeDataTypeDictionaryEntryResult(memoryStream, dataTypeDictionaryId);
    }

    /// <summary>Returns a string that represents the current object.</summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        return string.Concat("OPC Binary", " (", base.ToString(), ")");
    }

    #endregion

    #region Private Static Readonly Fields

    /// <summary>
    /// Created with a null argument and shared by all instances; it is used only through TryParse.
    /// </summary>
    [NotNull]
    private static readonly UANodeIdParser NodeIdParser = new((string)null);

    #endregion
}
