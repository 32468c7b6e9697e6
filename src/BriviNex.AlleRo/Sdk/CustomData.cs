/*
 * Abstract base for decoded custom data values. It holds the data type node id, an optional schema
 * header and the namespace table needed to interpret namespace indexes. Each subclass implements
 * Clone through this protected copy constructor, which copies these three values before the
 * subclass copies its own payload.
 */
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk;

/// <summary>
/// Custom data.
/// </summary>
internal abstract class CustomData : System.ICloneable
{
    public abstract object Clone();

    protected CustomData(
        [JetBrains.Annotations.NotNull] Opc.Ua.ExpandedNodeId typeId,
        [JetBrains.Annotations.CanBeNull] Opc.Ua.DataTypeSchemaHeader dataTypeSchemaHeader,
        [JetBrains.Annotations.NotNull] Opc.Ua.NamespaceTable namespaceTable
        )
    {
        this.DataTypeSchemaHeader = dataTypeSchemaHeader;
        this.TypeId = typeId;
        this.NamespaceTable = namespaceTable;
    }

    /// <summary>
    /// The schema header is shared by reference. The type id is cloned with TypedClone, and a new
    /// namespace table is built from a ToArray snapshot of the source's URIs.
    /// </summary>
    protected CustomData(
        [JetBrains.Annotations.NotNull] CustomData customData
        )
    {
        this.DataTypeSchemaHeader = customData.DataTypeSchemaHeader;
        this.TypeId = (Opc.Ua.ExpandedNodeId)customData.TypeId.TypedClone();
        this.NamespaceTable = new Opc.Ua.NamespaceTable(customData.NamespaceTable.ToArray());
    }

    [JetBrains.Annotations.CanBeNull]
    public Opc.Ua.DataTypeSchemaHeader DataTypeSchemaHeader { get; }

    [JetBrains.Annotations.NotNull]
    public Opc.Ua.NamespaceTable NamespaceTable { get; }

    [JetBrains.Annotations.NotNull]
    public Opc.Ua.ExpandedNodeId TypeId { get; }
}
