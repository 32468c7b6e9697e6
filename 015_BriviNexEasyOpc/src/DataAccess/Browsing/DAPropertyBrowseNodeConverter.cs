/*
 * Lets type-descriptor clients turn a DAPropertyBrowseNode into an INavigableNode. ConvertTo
 * builds a DAAddressSpaceNode from the server, node and property descriptors and flags it as a
 * property. Any other target type falls through to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.DataAccess.Navigation.Internal;

namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    internal class DAPropertyBrowseNodeConverter : ExpandableObjectConverter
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
            // target then returns null.
            var node = value as DAPropertyBrowseNode;

            if (destinationType == typeof(INavigableNode))
            {
                if (node == null)
                    return null;
                var navigableNode = new DAAddressSpaceNode(node.ServerDescriptor, node.NodeDescriptor,
                    node.PropertyDescriptor);
                var propertyElement = node.PropertyElement;
                // Without a property element the display name stays unset, but the node is still
                // flagged as a property.
                if (propertyElement != null)
                    navigableNode.DisplayName = propertyElement.Name;
                navigableNode.IsProperty = true;
                return navigableNode;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
