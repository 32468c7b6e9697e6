using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// Class UAWriteEntry.
/// </summary>
internal class UAWriteEntry
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAWriteEntry" /> class.
    /// </summary>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="attributeId">Attribute id.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <param name="attributeData">Attribute data.</param>
    /// <param name="typeInformation">The type information, or <c>null</c> to determine it as needed.</param>
    public UAWriteEntry([NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [ItemNotNull, NotNull] UAIndexRangeList indexRangeList,
        [NotNull] UAAttributeData attributeData, [CanBeNull] UATypeInformation typeInformation)
    {
        // A null type information is kept as null, which the parameter documentation says means it
        // is determined when needed. The other arguments are stored without checks.
        AttributeData = attributeData;
        AttributeId = attributeId;
        IndexRangeList = indexRangeList;
        NodeDescriptor = nodeDescriptor;
        // Because every property is get-only, the entry cannot change once it is built.
        TypeInformation = typeInformation;
    }

    /// <summary>
    /// Gets the attribute data.
    /// </summary>
    /// <value>The attribute data.</value>
    [NotNull]
    public UAAttributeData AttributeData { get; }

    /// <summary>
    /// Gets the attribute id.
    /// </summary>
    /// <value>The attribute id.</value>
    public UAAttributeId AttributeId { get; }

    /// <summary>
    /// Gets the index range list.
    /// </summary>
    /// <value>The index range list.</value>
    [NotNull, ItemNotNull]
    public UAIndexRangeList IndexRangeList { get; }

    /// <summary>
    /// Gets the node descriptor.
    /// </summary>
    /// <value>The node descriptor.</value>
    [NotNull]
    public UANodeDescriptor NodeDescriptor { get; }

    /// <summary>
    /// Gets the type information.
    /// </summary>
    /// <value>The type information, or <c>null</c> to determine it as needed.</value>
    [CanBeNull]
    public UATypeInformation TypeInformation { get; }

    /// <summary>
    /// Object invariant method.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
