using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Base class for presentation of enum members.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [ComVisible(false)]
    public class EnumMemberNodePresentation<TEnum> : INodePresentation
        where TEnum : struct
    {
        /// <summary>Constructor.</summary>
        /// <param name="enumTypeName">Name for the enum type.</param>
        /// <param name="enumBrowseStateIcon">Browse icon for all enum member values.</param>
        /// <param name="enumTypeIconGuid">GUID of the icon for the enum type.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid")]
        public EnumMemberNodePresentation([NotNull] string enumTypeName, [NotNull] BrowseStateIcon enumBrowseStateIcon,
            Guid enumTypeIconGuid)
        {
            // Both references are required; the icon GUID is a value type and can't be null.
            ContractUtils.RequiresNotNull(enumTypeName, "enumTypeName");
            ContractUtils.RequiresNotNull(enumBrowseStateIcon, "enumBrowseStateIcon");

            EnumTypeName = enumTypeName;
            EnumBrowseStateIcon = enumBrowseStateIcon;
            EnumTypeIconGuid = enumTypeIconGuid;
        }

        /// <summary>
        /// Browse state icon for all enum member values.
        /// </summary>
        [NotNull]
        public BrowseStateIcon EnumBrowseStateIcon { get; private set; }

        /// <summary>
        /// GUID of the icon for the enum type.
        /// </summary>
        public Guid EnumTypeIconGuid { get; private set; }

        /// <summary>
        /// Name for the enum type.
        /// </summary>
        [NotNull]
        public string EnumTypeName { get; private set; }

        /// <summary>
        /// Tests the supplied object to see if it can create new nodes.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// Tests the supplied node object to see if it can be edited.
        /// </summary>
        public bool EditNode(object oldNode, out object newNode)
        {
            newNode = null;
            return false;
        }

        /// <summary>
        /// Returns the browse state icons for the specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">The GUID of the icon.</param>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the single configured GUID is known; any other GUID throws rather than
            // returning an empty sequence.
            if (iconGuid == EnumTypeIconGuid)
                return new[] {EnumBrowseStateIcon};

            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }

        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return Enumerable.Empty<Guid>();
        }

        public string GetContent(object node, Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            return Enumerable.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            return null;
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            return null;
        }

        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // Only nodes of this exact enum node type get a name; any other object, or null, gives
            // null.
            var enumMemberBrowseItem = node as EnumMemberBrowseNode<TEnum>;
            if (enumMemberBrowseItem != null)
                return enumMemberBrowseItem.Name;

            return null;
        }

        public string GetTypeName(Type type)
        {
            // Exact type match only; unlike GetTypeIconGuids, subclasses of the node type get no
            // name here.
            if (type == typeof (EnumMemberBrowseNode<TEnum>))
                return EnumTypeName;

            return null;
        }

        public string GetInfoText(object node)
        {
            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            return Enumerable.Empty<Guid?>();
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return Enumerable.Empty<Guid>();
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Subclasses of the enum node type also get the enum icon; a null type is passed
            // straight to the extension method.
            if (type.IsSameOrSubclassOf(typeof(EnumMemberBrowseNode<TEnum>)))
                return new[] {EnumTypeIconGuid};

            return Enumerable.Empty<Guid>();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            return false;
        }

        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node)
        {
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both references are set once in the constructor and are never null afterwards.
            Contract.Invariant(EnumBrowseStateIcon != null);
            Contract.Invariant(EnumTypeName != null);
        }
    }
}
