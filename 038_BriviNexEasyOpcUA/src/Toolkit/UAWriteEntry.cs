/*
 * Describes one item to write: target node, attribute, index ranges and the data to store. It has
 * a single constructor with no defaults, so callers supply every part, such as
 * UAIndexRangeList.Empty where UAReadEntry's shorter constructors would fill it in. Properties are
 * assigned only in the constructor.
 */
#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAWriteEntry
    {
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteEntry([NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList, [NotNull] UAAttributeData attributeData)
        {
            // The three reference arguments are checked here; attributeId gets no check in this
            // constructor.
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            ContractUtils.RequiresNotNull(attributeData, "attributeData");

            NodeDescriptor = nodeDescriptor;
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
            AttributeData = attributeData;
        }

        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; private set; }

        public UAAttributeId AttributeId { get; private set; }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAIndexRangeList IndexRangeList { get; private set; }

        /// <summary>
        /// Required non-null at construction and kept non-null by ObjectInvariant.
        /// </summary>
        [NotNull]
        public UAAttributeData AttributeData { get; private set; }

        [ContractInvariantMethod]
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
            Contract.Invariant(NodeDescriptor != null);
            Contract.Invariant(IndexRangeList != null);
            Contract.Invariant(AttributeData != null);
        }
    }
}
