/*
 * Describes one item to read: which node, which attribute and which index ranges. Three
 * constructors chain toward the full one, filling in defaults. A call such as new
 * UAReadEntry(node) becomes (node, UAAttributeId.Value) and then (node, UAAttributeId.Value,
 * UAIndexRangeList.Empty). The properties are set only in the last constructor, so an entry does
 * not change after it is built.
 */
#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAReadEntry
    {
        public UAReadEntry([NotNull] UANodeDescriptor nodeDescriptor)
            : this(nodeDescriptor, UAAttributeId.Value)
        {
            // Because this(...) runs first, the three-argument constructor's checks fire before
            // this one, so a null nodeDescriptor is reported from there.
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        public UAReadEntry([NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : this(nodeDescriptor, attributeId, UAIndexRangeList.Empty)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeId, "attributeId");
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadEntry([NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(attributeId, "attributeId");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");

            NodeDescriptor = nodeDescriptor;
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// Defaults to UAAttributeId.Value when the one-argument constructor is used.
        /// </summary>
        public UAAttributeId AttributeId { get; private set; }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAIndexRangeList IndexRangeList { get; private set; }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Holds because every constructor funnels into the one that rejects null
            // nodeDescriptor and indexRangeList.
            Contract.Invariant(NodeDescriptor != null);
            Contract.Invariant(IndexRangeList != null);
        }
    }
}
