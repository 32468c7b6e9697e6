/*
 * Holds the state shared by data type definition decoders and encoders: the data type system, the
 * stream being read or written, and whether fixed layout rules apply. Derived classes also get two
 * helpers: one builds an OPC UA message context from a namespace URI array, and one tells which
 * built-in types may appear as terminals under fixed layout.
 */
using JetBrains.Annotations;
using IOStream = System.IO.Stream;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

internal abstract class UADataTypeDefinitionDecoderEncoderBase
{
    protected UADataTypeDefinitionDecoderEncoderBase([NotNull] IUADataTypeSystem dataTypeSystem, bool fixedLayout, [NotNull] IOStream encodedStream)
    {
        DataTypeSystem = dataTypeSystem;
        EncodedStream = encodedStream;
        FixedLayout = fixedLayout;
    }

    [NotNull]
    protected static Opc.Ua.ServiceMessageContext CreateServiceMessageContext([ItemNotNull, NotNull] string[] namespaceTable)
    {
        // The null is cast so that it is typed as a telemetry context; the namespace URIs come
        // from the given array.
        return new Opc.Ua.ServiceMessageContext((Opc.Ua.ITelemetryContext)null)
        {
            NamespaceUris = new Opc.Ua.NamespaceTable(namespaceTable),
        };

    }

    /// <summary>
    /// Returns true for every built-in type except the nine listed below; for example, Int32 gives
    /// true and Variant gives false.
    /// </summary>
    protected static bool IsAllowedInFixedLayoutForTerminals(UABuiltInType builtInType)
    {
        // Not fully specified; but this is the list of what is left here.
        return
            builtInType != UABuiltInType.NodeId
            && builtInType != UABuiltInType.ExpandedNodeId
            && builtInType != UABuiltInType.QualifiedName
            && builtInType != UABuiltInType.LocalizedText
            && builtInType != UABuiltInType.XmlElement
            && builtInType != UABuiltInType.DataValue
            && builtInType != UABuiltInType.ExtensionObject
            && builtInType != UABuiltInType.Variant
            && builtInType != UABuiltInType.DiagnosticInfo
            ;
    }

    [NotNull]
    public IUADataTypeSystem DataTypeSystem { get; }
    public bool FixedLayout { get; }

    [NotNull]
    protected IOStream EncodedStream { get; }
}
