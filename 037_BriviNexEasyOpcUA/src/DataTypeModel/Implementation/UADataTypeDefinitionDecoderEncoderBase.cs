/*
 * Holds the state that data type definition decoders and encoders share: the data type system, the
 * encoded stream and the fixed-layout flag, each set once at construction. Static helpers build an
 * OPC UA message context and test which built-in types a fixed layout allows.
 */
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.DataTypeModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

internal abstract class UADataTypeDefinitionDecoderEncoderBase
{
    protected UADataTypeDefinitionDecoderEncoderBase([NotNull] IUADataTypeSystem dataTypeSystem, bool fixedLayout, [NotNull] Stream encodedStream)
    {
        DataTypeSystem = dataTypeSystem;
        EncodedStream = encodedStream;
        FixedLayout = fixedLayout;
    }

    [NotNull]
    protected static ServiceMessageContext CreateServiceMessageContext([NotNull] [ItemNotNull] string[] namespaceTable)
    {
        // Each URI's array position becomes its namespace index, so the first URI maps to index 0.
        return new ServiceMessageContext
        {
            NamespaceUris = new NamespaceTable(namespaceTable)
        };
    }

    /// <summary>
    /// True for any built-in type except the nine listed; for example, Int32 gives true and Variant
    /// gives false.
    /// </summary>
    protected static bool IsAllowedInFixedLayoutForTerminals(UABuiltInType builtInType) =>
        builtInType is not UABuiltInType.NodeId and not UABuiltInType.ExpandedNodeId and not
        UABuiltInType.QualifiedName and not UABuiltInType.LocalizedText and not UABuiltInType.XmlElement and not
        UABuiltInType.DataValue and not UABuiltInType.ExtensionObject and not UABuiltInType.Variant and not
        UABuiltInType.DiagnosticInfo;

    [NotNull]
    public IUADataTypeSystem DataTypeSystem { get; }
    public bool FixedLayout { get; }
    [NotNull]
    protected Stream EncodedStream { get; }
}
