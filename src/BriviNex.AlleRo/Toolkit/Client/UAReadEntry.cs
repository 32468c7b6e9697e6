using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// Class UAReadEntry.
/// </summary>
internal class UAReadEntry
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAReadEntry" /> class.
    /// </summary>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    public UAReadEntry([NotNull] UANodeDescriptor nodeDescriptor)
        : this(Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), UAAttributeId.Value)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAReadEntry" /> class.
    /// </summary>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="attributeId">Attribute id.</param>
    public UAReadEntry([NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
        : this(Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, UAIndexRangeList.Empty)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAReadEntry" /> class.
    /// </summary>
    /// <param name="nodeDescriptor">Node id.</param>
    /// <param name="attributeId">Attribute id.</param>
    /// <param name="indexRangeList">Index range list.</param>
    public UAReadEntry([NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [ItemNotNull, NotNull] UAIndexRangeList indexRangeList)
        : this(Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, Check.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)),
            UAQualifiedName.Null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAReadEntry" /> class.
    /// </summary>
    /// <param name="nodeDescriptor">Node id.</param>
    /// <param name="attributeId">Attribute id.</param>
    /// <param name="indexRangeList">Index range list.</param>
    /// <param name="encodingName">Name of the encoding.</param>
    public UAReadEntry([NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [ItemNotNull, NotNull] UAIndexRangeList indexRangeList,
        [NotNull] UAQualifiedName encodingName)
    {
        // Only this constructor stores the values; the shorter overloads chain here and fill in
        // the Value attribute, an empty index range list and a null encoding name. The non-null
        // checks happen in those overloads, while a direct call to this overload stores its
        // arguments unchecked.
        AttributeId = attributeId;
        EncodingName = encodingName;
        IndexRangeList = indexRangeList;
        // The entry is immutable after construction, because every property is get-only.
        NodeDescriptor = nodeDescriptor;
    }

    /// <summary>
    /// Gets the node descriptor.
    /// </summary>
    /// <value>The node descriptor.</value>
    [NotNull]
    public UANodeDescriptor NodeDescriptor { get; }

    /// <summary>
    /// Gets the attribute id.
    /// </summary>
    /// <value>The attribute id.</value>
    public UAAttributeId AttributeId { get; }

    /// <summary>
    /// Gets the name of the encoding.
    /// </summary>
    /// <value>The name of the encoding.</value>
    [NotNull]
    public UAQualifiedName EncodingName { get; }

    /// <summary>
    /// Gets the index range list.
    /// </summary>
    /// <value>The index range list.</value>
    [NotNull, ItemNotNull]
    public UAIndexRangeList IndexRangeList { get; }

    /// <summary>
    /// Object invariant method.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
