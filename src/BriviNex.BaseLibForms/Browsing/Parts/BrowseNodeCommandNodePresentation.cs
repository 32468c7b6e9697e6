/*
 * Exposes ToolStripItem commands to the browse control through the node presentation interface: it
 * reads display text, tooltip, icon and style from each item and declines creating, editing,
 * columns and context menus. Icons are handled in two steps: GetNodeIconGuids assigns a Guid to
 * each distinct Image and stores the matching BrowseStateIcon, and GetBrowseStateIcons can only
 * find that icon once this has happened. The two dictionaries form this shared cache, and nothing
 * in this class ever removes entries from it.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// This class provides data to <see cref="BrowseNodesControl"/> for browsing <see cref="ToolStripItem"/> objects representing commands.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class BrowseNodeCommandNodePresentation : INodePresentation
    {
        /// <summary>
        /// Maps each Image instance seen on an item to the Guid that GetNodeIconGuids assigned to
        /// it, so items sharing one Image get one icon Guid.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Image, Guid> _images = new Dictionary<Image, Guid>();

        /// <summary>
        /// Reverse side of _images: each assigned Guid maps to a one-element icon sequence built
        /// from the Image and its transparent color.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<Guid, IEnumerable<BrowseStateIcon>> _icons = new Dictionary<Guid, IEnumerable<BrowseStateIcon>>();

        /// <summary>
        /// Condition used by configuration for choosing this node presentation class for the particular type.
        /// </summary>
        /// <param name="type">The type of the item.</param>
        /// <returns><b>True</b> if this node presentation type is suitable for the item type, <b>false</b> otherwise.</returns>
        public static bool TypeCondition([NotNull] Type type)
        {
            // Wants a certain level of inheritance
            return typeof(ToolStripItem).IsAssignableFrom(type);
        }

        /// <summary>
        /// If not null then name is formatted with this.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull]
        public string DisplayNameFormat { get; set; }

        public bool CreateNode(object parentNode, Type type, object creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            // Creating nodes is not supported, so both out values are cleared and false is
            // returned.
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
            out object newNode)
        {
            // ReSharper disable PossibleMultipleEnumeration
            // ReSharper disable ConvertClosureToMethodGroup
            var nodePath = oldNodePath as IList<object> ?? oldNodePath.ToList();
            // ReSharper restore ConvertClosureToMethodGroup
            // ReSharper restore PossibleMultipleEnumeration

            newNode = null;
            // Editing is declined and no new node is produced.
            return false;
        }

        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            IEnumerable<BrowseStateIcon> icons;
            _icons.TryGetValue(iconGuid, out icons);

            // A Guid that GetNodeIconGuids has not issued yields an empty sequence rather than
            // null.
            return icons ?? Array.Empty<BrowseStateIcon>();
        }

        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return Array.Empty<Guid>();
        }

        public string GetContent(object node, Guid columnGuid)
        {
            // Only the tooltip column has content; every other column and any non-ToolStripItem
            // node gets null.
            if (columnGuid == ColumnGuids.Tooltip)
            {
                var toolStripItem = node as ToolStripItem;
                if (toolStripItem != null)
                {
                    return toolStripItem.ToolTipText;
                }
            }
            return null;
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(
            IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
            IBrowsePresentationHost browsePresentationHost)
        {
            // Commands get no context menu entries.
            return Array.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
        }

        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
            out IDataObject dataObject)
        {
            // Returns true as soon as any path ends in a ToolStripItem, yet dataObject is null in
            // every case; an empty sequence yields false, and a null path is passed over by the
            // null-conditional.
            foreach (var nodePath in nodePaths)
            {
                var node = nodePath?.LastOrDefault();
                if (node is ToolStripItem)
                {
                    dataObject = null;
                    return true;
                }
            }
            dataObject = null;
            return false;
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            return null;
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            return null;
        }

        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            // ReSharper disable PossibleMultipleEnumeration
            // ReSharper disable ConvertClosureToMethodGroup
            var toolStripItemNullable = (nodePath as IList<object> ?? nodePath.ToList()).LastOrDefault() as ToolStripItem;
            // ReSharper restore ConvertClosureToMethodGroup
            // ReSharper restore PossibleMultipleEnumeration

            if (toolStripItemNullable != null)
            {
                // Removes mnemonic markers while keeping escaped ampersands as a single ampersand.
                // For example "&File" becomes "&&File", then "File"; "A&&B" becomes "A&&&&B", then
                // "A&&&B", and the final pass removes the first pair, leaving "A&B".
                var text = toolStripItemNullable.Text?
                    .Replace("&", "&&")
                    .Replace("&&&&", "&&&")
                    .Replace("&&", "");
                if (DisplayNameFormat != null)
                {
                    // A null Text is formatted as an empty string, so the {0} placeholder in
                    // DisplayNameFormat is still filled.
                    return (string.Format(System.Globalization.CultureInfo.CurrentCulture, DisplayNameFormat, text ?? ""));
                }
                return text;
            }
            return null;
        }

        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName,
            out string description)
        {
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node,
            Type type, BrowseNodesFormViews view, ref string text, ref int selectionStart,
            ref int selectionLength, ref Font font)
        {
            // ReSharper disable UnusedVariable
            // ReSharper disable PossibleMultipleEnumeration
            // ReSharper disable RedundantAssignment
            // ReSharper disable ConvertClosureToMethodGroup
            var nodePath = (parentNodePath as IList<object> ?? parentNodePath.ToList());
            // ReSharper restore ConvertClosureToMethodGroup
            // ReSharper restore RedundantAssignment
            // ReSharper restore PossibleMultipleEnumeration
            // ReSharper restore UnusedVariable

            return false;
        }

        public string GetTypeName(Type type)
        {
            // Only the exact ToolStripItem type gets a name; derived types accepted by
            // TypeCondition get null here.
            if (type == typeof(ToolStripItem))
            {
                return BrowsingResource.BrowseNodeCommandNodePresentation_BrowseNodeCommandTypeNameText;
            }
            return null;
        }

        public string GetInfoText(object node)
        {
            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            var toolStripItem = node as ToolStripItem;
            if (toolStripItem != null)
            {
                var image = toolStripItem.Image;
                if (image != null)
                {
                    Guid iconGuid;
                    // A cache hit returns the Guid issued for this Image earlier, so the stored
                    // icon keeps the ImageTransparentColor of the first item that had the image.
                    if (_images.TryGetValue(image, out iconGuid))
                    {
                        return EnumerableUtilities.One((Guid?)iconGuid);
                    }
                    // On the first sight of an image, a fresh Guid is registered in both
                    // dictionaries before it is returned, which makes it resolvable by
                    // GetBrowseStateIcons.
                    iconGuid = Guid.NewGuid();
                    _images.Add(image, iconGuid);
                    _icons.Add(iconGuid, EnumerableUtilities.One(new BrowseStateIcon(image, toolStripItem.ImageTransparentColor)));
                    return EnumerableUtilities.One((Guid?)iconGuid);
                }
            }
            // Items without an image, and non-ToolStripItem nodes, get no icon Guids.
            return Array.Empty<Guid?>();
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return Array.Empty<Guid>();
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            return Array.Empty<Guid>();
        }

        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            var toolStripItem = node as ToolStripItem;

            if (toolStripItem != null)
            {
                var modified = false;

                // The font is applied when the item has one and its ShouldSerializeFont reports
                // true, or when no such method is found, because the default passed is true.
                if (toolStripItem.Font != null && GetShouldSerializeProperty(toolStripItem, "Font", true))
                {
                    nodeStyle.Font = toolStripItem.Font;
                    modified = true;
                }

                // Back color is always copied, so for any ToolStripItem the method returns true.
                nodeStyle.BackColor = toolStripItem.BackColor;
                modified = true;

                if (GetShouldSerializeProperty(toolStripItem, "ForeColor",
                    true))
                {
                    nodeStyle.Color = toolStripItem.ForeColor;
                    modified = true;
                }
                else
                {
                    // When the fore color is not marked for serialization, Blue is used instead of
                    // the item's inherited color.
                    nodeStyle.Color = Color.Blue;
                    modified = true;
                }
                return modified;
            }
            // Non-ToolStripItem nodes leave the style untouched.
            return false;
        }

        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            // ReSharper disable PossibleMultipleEnumeration
            // ReSharper disable ConvertClosureToMethodGroup
            var nodePath = oldNodePath as IList<object> ?? oldNodePath.ToList();
            // ReSharper restore ConvertClosureToMethodGroup
            // ReSharper restore PossibleMultipleEnumeration
        }

        /// <summary>
        /// Command nodes never auto-expand.
        /// </summary>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            // ReSharper disable PossibleMultipleEnumeration
            // ReSharper disable ConvertClosureToMethodGroup
            var nodePathAsList = nodePath as IList<object> ?? nodePath.ToList();
            // ReSharper restore ConvertClosureToMethodGroup
            // ReSharper restore PossibleMultipleEnumeration

            return false;
        }

        private static bool GetShouldSerializeProperty([NotNull] object obj, [NotNull] string propertyName, bool defaultValue)
        {
            // Builds the name by prefixing the property, e.g. "Font" becomes
            // "ShouldSerializeFont", and searches only non-public instance methods.
            var shouldSerializeMethod = obj.GetType().GetMethod("ShouldSerialize" + propertyName, BindingFlags.Instance | BindingFlags.NonPublic);
            var shouldSerializeValue = shouldSerializeMethod?.Invoke(obj, Array.Empty<object>());
            bool result;
            if (shouldSerializeValue is bool)
            {
                result = (bool)shouldSerializeValue;
            }
            else
            {
                // A missing method, or one that does not return a bool, falls back to the caller's
                // default.
                return defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Code-contract invariant: both caches are assigned at construction and are readonly, so
        /// they stay non-null.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_images != null);
            Contract.Invariant(_icons != null);
        }
    }
}
