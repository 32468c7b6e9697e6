using System.Diagnostics;
using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

/// <summary>
/// EasyOPC UA Toolkit implementation of <see cref="IUadpNetworkMessageProcessorCallbacks"/>.
/// </summary>
[DebuggerDisplay("{" + nameof(ToString) + "(),nq}")]
[PublicAPI]
internal class ToolkitUadpNetworkMessageProcessorCallbacks : IUadpNetworkMessageProcessorCallbacks
{
    /// <summary>
    /// Custom property 'MaximumChunkReassemblySequenceNumberDifference' specifies the maximum difference between
    /// sequence numbers in which chunks can still be considered the same chunked message block. A chunk that is
    /// too old (with respect to sequence number) will cause the associated chunked UADP network message chunk
    /// parser to be terminated.
    /// </summary>
    public const string MaximumChunkReassemblySequenceNumberDifferencePropertyName =
        "MaximumChunkReassemblySequenceNumberDifference";

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolkitUadpNetworkMessageProcessorCallbacks"/> class.
    /// </summary>
    /// <param name="dataTypeSchemaHeader">Data type schema header.</param>
    /// <param name="customProperties">Custom properties.</param>
    public ToolkitUadpNetworkMessageProcessorCallbacks([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [ElementsCanBeNull] [NotNull] KeyValuePairCollection customProperties)
    {
        var customPropertyMap = PropertyMap.Create(customProperties,
            dataTypeSchemaHeader.Namespaces);
        // Register validation predicate.
        customPropertyMap.AddValidationPredicate(PubSubNamespaceUri,
            MaximumChunkReassemblySequenceNumberDifferencePropertyName, value =>
                (value is int int32Value) && (int32Value >= 1));
        // For example, with the default of 2, a chunk whose sequence number is more than 2 behind
        // ends the reassembly of its block.
        MaximumChunkReassemblySequenceNumberDifference = customPropertyMap.GetInt32ValueWithDefault(
            PubSubNamespaceUri,
            MaximumChunkReassemblySequenceNumberDifferencePropertyName, defaultValue: 2);
    }

    /// <inheritdoc />
    public int MaximumChunkReassemblySequenceNumberDifference
    {
        [Pure]
        get => _maximumChunkReassemblySequenceNumberDifference;
        // The setter applies no validation, so values assigned after construction are not checked
        // against the lower bound of 1.
        set => _maximumChunkReassemblySequenceNumberDifference = value;
    }

    private const string PubSubNamespaceUri = "http://vendor.example/OpcUA/PubSub";

    private int _maximumChunkReassemblySequenceNumberDifference = 2;
}
