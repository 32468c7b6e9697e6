/*
 * Gives the UADP network message processor its tolerance for chunk reassembly sequence numbers.
 * The value is read from the supplied custom properties under a qualified property name, and falls
 * back to 2 when that property is absent.
 */
using Opc.Ua;

using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitDataPlaneUadpNetworkMessageProcessorCallbacks : IUadpNetworkMessageProcessorCallbacks
{
    /// <summary>
    /// Fallback used when the custom properties do not set the difference.
    /// </summary>
    private readonly int _maximumChunkReassemblySequenceNumberDifference = 2;

    public ToolkitDataPlaneUadpNetworkMessageProcessorCallbacks([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [ItemCanBeNull, NotNull] KeyValuePairCollection customProperties)
    {
        // Namespace indexes in the custom properties are resolved through the schema header's
        // namespaces. The lookup name is first converted to portable form.
        var propertyMap = PropertyMap.Create(customProperties, dataTypeSchemaHeader.Namespaces);
        MaximumChunkReassemblySequenceNumberDifference = propertyMap.GetInt32ValueWithDefault(
            PortableQualifiedNameUtilities.FromUAQualifiedName(BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetReaderDataCustomPropertyNames.MaximumChunkReassemblySequenceNumberDifference),
            _maximumChunkReassemblySequenceNumberDifference);
    }

    /// <inheritdoc/>
    public int MaximumChunkReassemblySequenceNumberDifference { [Pure] get; private init; }
}

// ----------------------------------------------------------------------------
