/*
 * Lazily attaches one custom-properties object to each pair of connection and schema header,
 * without changing either object, using weak tables so entries can be collected along with their
 * keys.
 */
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Extensions;

internal static class PubSubConnectionDataTypeExtension2
{
    /// <summary>
    /// The outer table maps each connection object to its own inner table of schema headers; both
    /// levels match keys by reference.
    /// </summary>
    [NotNull]
    private static readonly
        ConditionalWeakTable<PubSubConnectionDataType, ConditionalWeakTable<DataTypeSchemaHeader, ToolkitPubSubConnectionDataCustomProperties>>
        ToolkitPubSubConnectionDataCustomPropertiesTable =
            new();

    [NotNull]
    public static ToolkitPubSubConnectionDataCustomProperties GetToolkitPubSubConnectionDataCustomProperties(
        [NotNull] this PubSubConnectionDataType pubSubConnectionData, [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader)
    {
        var pubSubConnectionCustomPropertiesTable = ToolkitPubSubConnectionDataCustomPropertiesTable.GetOrCreateValue(pubSubConnectionData);
        // The factory runs only on the first request for a header, so later calls with the same
        // pair get the same instance.
        return (pubSubConnectionCustomPropertiesTable.GetValue(dataTypeSchemaHeader, (header) =>
            new ToolkitPubSubConnectionDataCustomProperties(header, pubSubConnectionData)))!;
    }
}
