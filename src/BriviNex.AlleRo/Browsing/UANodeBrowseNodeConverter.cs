using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.UA.Navigation.Internal;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// A class that provides support for conversion of <see cref="UANodeBrowseNode"/> values to different representations.
    /// </summary>
    internal class UANodeBrowseNodeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <returns>
        /// <c>True</c> if this converter can perform the conversion; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising INavigableNode lets TypeDescriptor-based callers request this
            // conversion. Every other target goes to ExpandableObjectConverter.
            if (destinationType == typeof(INavigableNode))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <returns>
        /// The converted object.
        /// </returns>
        [CanBeNull]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            UANodeBrowseNode browseNode = value as UANodeBrowseNode;
            // The type test is exact, so asking for a derived or implementing type falls through
            // to the base converter.
            if (destinationType == typeof(INavigableNode))
            {
                // Values that are not a UANodeBrowseNode, including null, give null instead of
                // reaching the base converter.
                if (browseNode == null)
                    return null;
                UAAddressSpaceNode node = new UAAddressSpaceNode(browseNode.EndpointDescriptor, browseNode.NodeDescriptor);
                // Set the other available properties determined by the browse node.
                AddressSpace.UANodeElement nodeElement = browseNode.NodeElement;
                // Without a node element, DisplayName and NodeClass keep whatever a new
                // UAAddressSpaceNode starts with.
                if (nodeElement != null)
                {
                    node.DisplayName = nodeElement.DisplayName;
                    node.NodeClass = nodeElement.NodeClass;
                }
                return node;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
