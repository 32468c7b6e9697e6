/*
 * Lets type-descriptor clients turn a DANodeBrowseNode into an INavigableNode. CanConvertTo admits
 * that target type, and ConvertTo builds a DAAddressSpaceNode from the node's server and node
 * descriptors, copying the name and the branch and leaf flags from its element. Any other target
 * type goes to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.DataAccess.Navigation.Internal;

namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    internal class DANodeBrowseNodeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(INavigableNode))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // A null value, or a value of any other type, becomes null here, so the INavigableNode
            // target then returns null instead of falling through to the base conversion.
            var node = value as DANodeBrowseNode;

            if (destinationType == typeof(INavigableNode))
            {
                if (node == null)
                    return null;
                var navigableNode = new DAAddressSpaceNode(node.ServerDescriptor, node.NodeDescriptor);
                if (node.NodeElement == null)
                {
                    // With no element to read, the node is flagged as both branch and leaf, and
                    // its display name is left unset.
                    navigableNode.IsBranch = true;
                    navigableNode.IsLeaf = true;
                }
                else
                {
                    navigableNode.DisplayName = node.NodeElement.Name;
                    navigableNode.IsBranch = node.NodeElement.IsBranch;
                    navigableNode.IsLeaf = node.NodeElement.IsLeaf;
                }
                return navigableNode;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
