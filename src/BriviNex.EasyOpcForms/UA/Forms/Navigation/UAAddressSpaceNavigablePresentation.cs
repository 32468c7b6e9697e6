using System;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Drawing.Utilities;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Navigation;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Navigation
{
    /// <summary>
    /// A navigable presentation provider for OPC UA Address Space.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    [ComVisible(false)]
    public class UAAddressSpaceNavigablePresentation : INavigablePresentation
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="addressSpaceNavigable">Address Space navigable.</param>
        /// <param name="context">An object providing further context.</param>
        public UAAddressSpaceNavigablePresentation([NotNull] UAAddressSpaceNavigable addressSpaceNavigable,
            [CanBeNull] object context)
        {
            // Only validates the argument; neither argument is stored.
            Always.RequiresNotNull(addressSpaceNavigable, nameof(addressSpaceNavigable));
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // No invariants in this class
        }

        /// <summary>
        /// Gets a text to show in the tooltip to display for a specified node class.
        /// </summary>
        /// <param name="addressSpaceNode">An Address Space node.</param>
        /// <returns>
        /// String to display in the tooltip.
        /// </returns>
        [NotNull]
        private static string GetNodeClassText([NotNull] UAAddressSpaceNode addressSpaceNode)
        {
            return addressSpaceNode.NodeClass.GetDisplayName();
        }


        /// <summary>
        /// Gets an icon corresponding to a specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">The icon GUID</param>
        /// <returns>
        /// An icon corresponding to <paramref name="iconGuid" />, or null.
        /// </returns>
        public Icon GetIcon(Guid iconGuid)
        {
            // NodeClassIconArray and NodeClassIconGuidArray are parallel. Position i in both
            // stands for the node class whose flag value is 1 << i. Both arrays must keep the same
            // length and order, or icons, GUIDs and names fall out of step.
            for (var index = 0; index < NodeClassIconGuidArray.Length; index++)
            {
                if (NodeClassIconGuidArray[index] == iconGuid)
                    return NodeClassIconArray[index];
            }

            return null;
        }

        /// <summary>
        /// Gets an icon description corresponding to a specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">The icon GUID</param>
        /// <returns>
        /// An icon description corresponding to <paramref name="iconGuid" />, or null.
        /// </returns>
        public string GetIconDescription(Guid iconGuid)
        {
            for (var index = 0; index < NodeClassIconGuidArray.Length; index++)
            {
                // The array position is turned back into a node class flag. For example, index 2
                // gives the value 1 << 2 = 4.
                if (NodeClassIconGuidArray[index] == iconGuid)
                    return ((UANodeClass)(1 << index)).GetDescription();
            }

            return null;
        }

        /// <summary>
        /// Gets an icon display name corresponding to a specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">The icon GUID</param>
        /// <returns>
        /// An icon display name corresponding to <paramref name="iconGuid" />, or null.
        /// </returns>
        public string GetIconDisplayName(Guid iconGuid)
        {
            for (var index = 0; index < NodeClassIconGuidArray.Length; index++)
            {
                // The prefix keeps these names apart from icon names supplied by other
                // presentation providers.
                if (NodeClassIconGuidArray[index] == iconGuid)
                    return "OPC-UA: " + ((UANodeClass)(1 << index)).GetDisplayName();
            }

            return null;
        }

        /// <summary>
        /// Gets the node display name.
        /// </summary>
        /// <param name="node">Node for which to retrieve the display name.</param>
        /// <returns>
        /// The node provider-specific display name, or null.
        /// </returns>
        public string GetNodeDisplayName(INavigableNode node)
        {
            Always.RequiresNotNull(node, nameof(node));

            // The node's ToString result is what the navigator shows as its name.
            if (node is UAAddressSpaceNode addressSpaceNode) return addressSpaceNode.ToString();

            return null;
        }

        /// <summary>
        /// Gets the node icon GUID.
        /// </summary>
        /// <param name="node">Node for which to retrieve the icon GUID.</param>
        /// <returns>
        /// The node provider-specific icon GUID, or null.
        /// </returns>
        public Guid? GetNodeIconGuid(INavigableNode node)
        {
            Always.RequiresNotNull(node, nameof(node));

            if (node is UAAddressSpaceNode addressSpaceNode)
            {
                // Finds the lowest set bit of the node class. For example, a value of 12 (binary
                // 1100) stops the loop at index 2, so the GUID at position 2 is used.
                var value = (int)addressSpaceNode.NodeClass;
                // With no bit set, the loop would scan all 32 positions without a match, so null
                // is returned first.
                if (value == 0) return null; // Not a single bit is set
                var index = 0;
                for (; index < 32; index++)
                {
                    if ((value & 0x1) != 0)
                        break;
                    value >>= 1;
                }
                if (index > NodeClassIconGuidArray.Length) return null;

                return NodeClassIconGuidArray[index];
            }

            return null;
        }

        /// <summary>
        /// Gets the node tooltip text.
        /// </summary>
        /// <param name="node">Node for which to retrieve the tooltip text.</param>
        /// <returns>
        /// The node provider-specific tooltip text, or null.
        /// </returns>
        public string GetNodeTooltipText(INavigableNode node)
        {
            Always.RequiresNotNull(node, nameof(node));

            if (node is UAAddressSpaceNode addressSpaceNode)
                return GetNodeClassText(addressSpaceNode) + " (OPC UA)";

            return null;
        }

        /// <summary>
        /// Modifies the node style.
        /// </summary>
        /// <param name="node">Node of which to modify the style.</param>
        /// <param name="textStyle">
        /// Text style to modify.
        /// Updated on output with the style corresponding to the node.
        /// </param>
        /// <returns>
        ///   <c>true</c> if style was modified; <c>false</c> otherwise.
        /// </returns>
        public bool ModifyNodeStyle(INavigableNode node, TextStyle textStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(textStyle, nameof(textStyle));

            if (node is UAAddressSpaceNode addressSpaceNode)
            {
                // The background is mixed with this fixed colour, using 0.10 for both mixing
                // factors. The mixed result is written back into the same TextStyle, so calling
                // this twice on one style compounds the tint.
                var colorInfluenceByServer = Color.FromArgb(27, 190, 190);
                const double mixingFactor = 0.10d;
                var mixedBackColor = ColorUtilities.Mix(textStyle.BackColor, colorInfluenceByServer, 1, mixingFactor, mixingFactor);
                textStyle.BackColor = mixedBackColor;

                // A node without a display name is treated as not existing and gets dark blue text
                // on top of the tint.
                if (addressSpaceNode.DisplayName == null) // does not have a display name => not existing
                {
                    textStyle.Color = Color.DarkBlue;
                    return true; // modified
                }

                // Still reports a modification, because the background was already changed above.
                return true; // modified
            }

            return false;
        }

        /// <summary>
        /// <see cref="UANodeClass"/>-corresponding icons.
        /// </summary>
        [ItemNotNull, NotNull]
        private static readonly Icon[] NodeClassIconArray =
        {
            Resource1.Class_5893_24.ToTransparentIcon(),
            Resource1.VSObject_Field.ToTransparentIcon(),
            Resource1.VSObject_Method.ToTransparentIcon(),
            Resource1.VSObject_ValueType.ToTransparentIcon(),
            Resource1.VSObject_TypeDef.ToTransparentIcon(),
            Resource1.reference_16xLG.ToIcon(),
            Resource1.VSObject_Type.ToTransparentIcon(),
            Resource1.eye
        };

        /// <summary>
        /// <see cref="UANodeClass"/>-corresponding icon GUIDs.
        /// </summary>
        [NotNull]
        private static readonly Guid[] NodeClassIconGuidArray =
        {
            Guid.Parse("{CA1A90D5-F500-4B88-A903-3CDDF4FD77CC}"),
            Guid.Parse("{583A23BB-4334-47A9-836F-9B00B81EAC40}"),
            Guid.Parse("{F46202F2-21E7-4156-884F-67B10A605059}"),
            Guid.Parse("{FDC3947A-4473-4DB4-8621-CD2CA8BC07D5}"),
            Guid.Parse("{501100DA-8675-4EB3-B9B4-BB477BFECBEE}"),
            Guid.Parse("{A2D6E508-EB96-4C3D-9D0D-6181770255B8}"),
            Guid.Parse("{8A6AA0CD-2E2B-4C9D-AF2F-2655202353F4}"),
            Guid.Parse("{D52180CF-E057-4DF7-B79C-86EBA4CEB0D5}")
        };
    }
}
