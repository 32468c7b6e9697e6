using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Default node presentation.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class DefaultNodePresentation : INodePresentation
    {
        /// <summary>
        /// A singleton instance.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly INodePresentation Instance = new DefaultNodePresentation();

        /// <summary>
        /// Creates node.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // Returning false tells the caller no node was created, so nodeCreated is always null
            // here.
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// Edits node.
        /// </summary>
        public bool EditNode(object oldNode, out object newNode)
        {
            // No editing is supported: the old node is left as it was and newNode is always null.
            newNode = null;
            return false;
        }

        /// <summary>
        /// Gets browse state icons given the icon GUID.
        /// </summary>
        /// <param name="iconGuid">Icon GUID.</param>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // This presentation knows no icon GUIDs, so every GUID, including an empty one, is
            // treated as unknown and throws instead of yielding an empty sequence.
            throw new ArgumentException(BrowsingResource.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }

        /// <summary>
        /// Provides parameters for a column. Returns <b>null</b> when the GUID is not a recognized column GUID.
        /// </summary>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Null is the documented answer for an unrecognized column, and with no columns every
            // GUID is unrecognized.
            return null;
        }

        /// <summary>
        /// Provides a list of column GUIDs for a specific parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // An empty sequence, not null, so callers can enumerate it without a check; the detail
            // pane then has no columns.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets the content of a specific cell.
        /// </summary>
        /// <param name="node">Node.</param>
        /// <param name="columnGuid">Column GUID.</param>
        public string GetContent(object node, Guid columnGuid)
        {
            // There are no columns, so no cell has content.
            return null;
        }

        /// <summary>
        /// Gets context menu items for given node.
        /// </summary>
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<Object> nodePath, IBrowsePresentationHost browsePresentationHost)
        {
            // Empty rather than null, so a context menu built from it simply has no items from
            // this presentation.
            return Enumerable.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Gets a suggested name for a node being created.
        /// </summary>
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // No name is suggested; creation is never supported here anyway.
            return null;
        }

        /// <summary>
        /// When parent is displayed in the detail pane, this method is called to allow the presentation implementation to generate
        /// a default filter, which will be used if no filter has been explicitly provided by the user.
        /// </summary>
        /// <param name="parentNode">Parent node (of the branch nodes).</param>
        /// <returns>Default branch filter; may be <b>null</b>.</returns>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // Null means no default branch filter, so only a filter the user provides applies.
            return null;
        }

        /// <summary>
        /// When parent is displayed in the detail pane, this method is called to allow the presentation implementation to generate
        /// a default filter, which will be used if no filter has been explicitly provided by the user.
        /// </summary>
        /// <param name="parentNode">Parent node (of the leaf nodes).</param>
        /// <returns>Default leaf filter; may be <b>null</b>.</returns>
        public object GetDefaultLeafFilter(object parentNode)
        {
            // Null means no default leaf filter, as for branches.
            return null;
        }

        /// <summary>
        /// Gets a display name (for the user's consumption) for the node.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // Throws NullReferenceException on a null node; the analysis warning for the missing
            // argument check is suppressed above.
            return node.ToString();
        }

        /// <summary>
        /// Gets a display name (for the user's consumption) for the type.
        /// </summary>
        /// <param name="type">Type.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public string GetTypeName(Type type)
        {
            // Uses the short type name without namespace, e.g. "String" for System.String; a null
            // type throws.
            return type.Name;
        }

        /// <summary>
        /// Gets info text to be displayed in the Status Bar when the particular node is selected.
        /// </summary>
        /// <param name="node">Node.</param>
        public string GetInfoText(object node)
        {
            // Null leaves the status bar without node info text.
            return null;
        }

        /// <summary>
        /// Gets state icons of given node.
        /// </summary>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // No state icons, which keeps GetBrowseStateIcons from being asked for any GUID.
            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Returns a sequence of column GUIDs.
        /// </summary>
        /// <param name="type">Type (of the parent node).</param>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Empty sequence, matching GetColumnsForParent.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets icon GUIDs given the node kind.
        /// </summary>
        /// <param name="type">Type (of the child node).</param>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Empty sequence, so no type icon GUIDs are reported for any type.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Modifies the node style so that the node shows up in accordance with the node presentation.
        /// </summary>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // False reports that the style was left unchanged.
            return false;
        }

        /// <summary>
        /// Informs the presentation object about a node being successfully created.
        /// </summary>
        public void NodeCreated(object node)
        {
        }

        /// <summary>
        /// Informs the presentation object about a node being successfully edited.
        /// </summary>
        public void NodeEdited(object node)
        {
        }

        /// <summary>
        /// Empty because the class holds no instance state to check.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
        }
    }
}
