using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Navigation.Internal;
using BriviNex.EasyOpc.UA.Browsing.Internal;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// A class that provides support for conversion of <see cref="UAEndpointBrowseNode"/> values to different representations.
    /// </summary>
    internal class UAEndpointBrowseNodeConverter : ExpandableObjectConverter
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
            // conversion. Other targets go to the base converter.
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
            UAEndpointBrowseNode browseNode = value as UAEndpointBrowseNode;
            if (destinationType == typeof(INavigableNode))
            {
                // Values that are not a UAEndpointBrowseNode, including null, give null instead of
                // reaching the base converter.
                if (browseNode == null)
                    return null;
                // An endpoint always maps to the Root folder of its address space. NodeClass is
                // set to Object because the standard Root folder is an Object node.
                UAAddressSpaceNode node = new UAAddressSpaceNode(browseNode.EndpointDescriptor, UAObjectIds.RootFolder);
                // Set the other available properties determined by the browse node.
                node.NodeClass = AddressSpace.UANodeClass.Object;
                return node;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
