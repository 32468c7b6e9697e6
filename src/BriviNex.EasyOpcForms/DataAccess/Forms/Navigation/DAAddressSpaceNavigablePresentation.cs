/*
 * Supplies tree presentation for OPC-DA address space nodes. Each node is classified as property,
 * branch or leaf and mapped to an icon GUID, which GetIcon and GetIconDisplayName then resolve to
 * an image or a name. Nodes that are not DAAddressSpaceNode get null or false from every per-node
 * method, leaving their presentation to other handling.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Drawing.Utilities;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Navigation;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.DataAccess.Navigation.Internal;

namespace BriviNex.EasyOpc.DataAccess.Forms.Navigation
{
	#region Class declaration

    [ComVisible(false)]
    [GeneratedTestCategory("OpcUA")]
	public class DAAddressSpaceNavigablePresentation : INavigablePresentation
	{
		#region Public Constructors

        public DAAddressSpaceNavigablePresentation([NotNull] DAAddressSpaceNavigable addressSpaceNavigable, [CanBeNull] object context)
		{
			Always.RequiresNotNull(addressSpaceNavigable, nameof(addressSpaceNavigable));
		}
        #endregion

        #region Invariant and assertions

        [UsedImplicitly]
        private static void ClassInvariant()
		{
			// empty
		}
		#endregion // Invariant and assertions

		#region Icon configuration

		#region Icons

		[NotNull]
		private static readonly Icon BranchIcon = Properties.Resource1.Class_5893_24.ToIcon();
		[NotNull]

		private static readonly Icon LeafIcon = Properties.Resource1.VSObject_Field.ToTransparentIcon();
		[NotNull]

		private static readonly Icon PropertyIcon = Properties.Resource1.property;
		#endregion // Icons

		#region Icon GUIDs

		/// <summary>
		/// These three GUIDs are the keys that GetNodeIconGuid hands out and that GetIcon and
		/// GetIconDisplayName resolve, so a change here applies to all three methods together.
		/// </summary>
		private static readonly Guid BranchIconGuid = new Guid("{73704706-BF30-44C7-B067-C6D83E40F76F}");

		private static readonly Guid LeafIconGuid = new Guid("{A0CA139F-2A6E-4EAF-8AF4-4701D08B0D31}");
		private static readonly Guid PropertyIconGuid = new Guid("{B9C7B2EC-C967-400C-A9CE-DF37D66963B7}");
		#endregion // Icon GUIDs

		public Icon GetIcon(Guid iconGuid)
		{
			if (iconGuid == BranchIconGuid)
				return BranchIcon;
			if (iconGuid == LeafIconGuid)
				return LeafIcon;
			if (iconGuid == PropertyIconGuid)
				return PropertyIcon;
			// A GUID that is not one of the three yields null rather than an exception.
			return null;
		}

		public string GetIconDescription(Guid iconGuid)
		{
			// Not implemented 
			return null;
		}

		public string GetIconDisplayName(Guid iconGuid)
		{
			if (iconGuid == BranchIconGuid)
				return "OPC-DA: Branch";
			if (iconGuid == LeafIconGuid)
				return "OPC-DA: Leaf";
			if (iconGuid == PropertyIconGuid)
				return "OPC-DA: Property";
			return null;
		}
		#endregion // Icon configuration

		public string GetNodeDisplayName(INavigableNode node)
		{
			Always.RequiresNotNull(node, nameof(node));

			var addressSpaceNode = node as DAAddressSpaceNode;
			if (addressSpaceNode != null)
				return addressSpaceNode.ToString();

			return null;
		}

		public Guid? GetNodeIconGuid(INavigableNode node)
		{
			Always.RequiresNotNull(node, nameof(node));

			var addressSpaceNode = node as DAAddressSpaceNode;
			if (addressSpaceNode != null)
			{
				// Property is tested before branch and leaf, so a node flagged as both property
				// and branch gets the property icon; a node with none of the flags yields null.
				if (addressSpaceNode.IsProperty)
					return PropertyIconGuid;
				if (addressSpaceNode.IsBranch)
					return BranchIconGuid;
				if (addressSpaceNode.IsLeaf)
					return LeafIconGuid;
			}

			return null;
		}

		public string GetNodeTooltipText(INavigableNode node)
		{
			Always.RequiresNotNull(node, nameof(node));

			var addressSpaceNode = node as DAAddressSpaceNode;
			if (addressSpaceNode != null)
			{
				// Uses the same order as GetNodeIconGuid, so the tooltip and the icon agree on the
				// node kind.
				if (addressSpaceNode.IsProperty)
					return "Property (OPC DA)";
				if (addressSpaceNode.IsBranch)
					return "Branch (OPC DA)";
				if (addressSpaceNode.IsLeaf)
					return "Leaf (OPC DA)";
			}
			return null;
		}

        public bool ModifyNodeStyle(INavigableNode node, TextStyle textStyle)
        {
			Always.RequiresNotNull(node, nameof(node));
			Always.RequiresNotNull(textStyle, nameof(textStyle));

			var addressSpaceNode = node as DAAddressSpaceNode;
			if (addressSpaceNode != null)
			{
				// Each OPC-DA node's current background is blended with the fixed color RGB(154,
				// 213, 0) using coefficient 0.2 through ColorUtilities.Mix, which tints these
				// nodes apart from others.
				var color1 = textStyle.BackColor;
				var color2 = Color.FromArgb(154, 213, 0);
				var mixCoefficient = 0.2;
				var mixColor = ColorUtilities.Mix(color1, color2, 1, mixCoefficient, mixCoefficient);
				textStyle.BackColor = mixColor;
				// Nodes with no display name also get dark blue text; both paths return true
				// because the background was changed either way.
				if (addressSpaceNode.DisplayName == null)
				{
					textStyle.Color = Color.DarkBlue;
					return true;
				}
				return true;
			}
            // False tells the caller that the style was left untouched for node types other than
            // DAAddressSpaceNode.
            return false;
        }
        #endregion // Class declaration
    }
}
