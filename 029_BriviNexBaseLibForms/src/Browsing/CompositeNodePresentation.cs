using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A manager that aggregates multiple node-specific presentation providers and dispatches the calls to them.
    /// </summary>
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public partial class CompositeNodePresentation : InterfaceCompositorBase<INodePresentation>, INodePresentation
    {
        #region INodePresentation implementation

        /// <summary>
        /// Gets column parameters for particular column GUID.
        /// </summary>
        /// <param name="columnGuid">Column GUID.</param>
        /// <returns>Column parameter,  or <b>null</b> when the column GUID is unknown.</returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetColumnParameters"/> for more information.
        /// </para>
        /// </remarks>
        public BrowseColumnParameters GetColumnParameters(System.Guid columnGuid)
        {
            // We cannot combine the column parameters in any meaningful way!
            return Interfaces.Select(nodePresentation => nodePresentation.GetColumnParameters(columnGuid)).
                FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Gets all columns GUIDs valid for the specified <paramref name="parentNode"/> - union of columns of all aggregated interfaces."/>
        /// </summary>
        /// <param name="parentNode">The is needed because the set of valid columns may be parent-node specific.</param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetColumnsForParent"/> for more information.
        /// </para>
        /// </remarks>
        public IEnumerable<System.Guid> GetColumnsForParent(object parentNode)
        {
            // Like an addition (union), but all of them.
            return Interfaces.Aggregate((IEnumerable<System.Guid>) Enumerable.Empty<System.Guid>(),
                (current, nodePresentation) => current.Union(nodePresentation.GetColumnsForParent(parentNode)));
        }

        /// <summary>
        /// Returns the content of a specific column of a specific node.
        /// </summary>
        /// <param name="node">Node.
        /// </param>
        /// <param name="columnGuid">Column GUID.
        /// </param>
        /// <returns>Content of the column.
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetContent"/> for more information.
        /// </para>
        /// </remarks>
        public string GetContent(object node, System.Guid columnGuid)
        {
            // We cannot combine the column content in any meaningful way!
            return Interfaces.Select(nodePresentation => nodePresentation.GetContent(node, columnGuid)).
                FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Returns additional items to be appended to the context menu created for a particular node.
        /// </summary>
        /// <param name="nodePath">Path to the specified node - an enumeration of nodes, including the node itself.</param>
        /// <param name="browsePresentationHost">A reference to the host object that is using this instance.</param>
        /// <returns>Additional items to be appended to the context menu created for the specified node.</returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetContextMenuItems"/> for more information.
        /// </para>
        /// </remarks>
        public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, IBrowsePresentationHost browsePresentationHost)
        {
            // Here we are adding all of them.
            return Interfaces.Aggregate((IEnumerable<System.Windows.Forms.ToolStripItem>) Enumerable.Empty<System.Windows.Forms.ToolStripItem>(),
                (current, nodePresentation) => current.Union(nodePresentation.GetContextMenuItems(nodePath, browsePresentationHost)));
        }

        /// <summary>
        /// Returns a suggested name of a new node.
        /// </summary>
        /// <param name="parentNode">Parent node of the new node.</param>
        /// <param name="type">Type of the new node.</param>
        /// <returns>Suggested name of the new node.</returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetCreateNodeNameHint"/> for more information.
        /// </para>
        /// </remarks>
        public string GetCreateNodeNameHint(object parentNode, System.Type type)
        {
            // Do not know how to combine it...
            return Interfaces.Select(nodePresentation => nodePresentation.GetCreateNodeNameHint(parentNode, type)).
                FirstOrDefault(createNodeNameHint => createNodeNameHint != null);
        }

        /// <summary>
        /// Returns a filter that is used for selecting branch nodes while browsing.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>The filter. Upon a change, it is passed to <see cref="IBrowsePresentation.CheckItemBranchFilter"/>.
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetDefaultBranchFilter"/> for more information.
        /// </para>
        /// </remarks>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // The first provider in Interfaces order that returns a non-null filter wins; later
            // providers are never asked once one answers, because Select and FirstOrDefault are
            // lazy.
            return Interfaces.Select(nodePresentation => nodePresentation.GetDefaultBranchFilter(parentNode)).
                FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Returns a filter that is used for selecting leaf nodes while browsing.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>The filter. Upon a change, it is passed to <see cref="IBrowsePresentation.CheckItemLeafFilter"/>.
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetDefaultLeafFilter"/> for more information.
        /// </para>
        /// </remarks>
        public object GetDefaultLeafFilter(object parentNode)
        {
            // First non-null wins, in provider order, and the remaining providers are not called
            // after a match.
            return Interfaces.Select(nodePresentation => nodePresentation.GetDefaultLeafFilter(parentNode)).
                FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Returns a display name of a specific node.
        /// </summary>
        /// <param name="node">Node. Can be <b>null</b>, which should be treated as a root.</param>
        /// <param name="view">View for which the display name is requested.</param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetDisplayName"/> for more information.
        /// </para>
        /// </remarks>
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // Provider order decides the name: the first non-null display name is used, so a
            // provider earlier in the list overrides any later one for the same node. Zero
            // providers, or all returning null, gives null.
            return Interfaces.Select(nodePresentation => nodePresentation.GetDisplayName(node, view)).
                FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Returns a type name of a specific type.
        /// </summary>
        /// <param name="type">A specific type (as returned from <see cref="object.GetType"/>).</param>
        /// <returns>Result.</returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetTypeName"/> for more information.
        /// </para>
        /// </remarks>
        public string GetTypeName(Type type)
        {
            // First non-null type name wins. The type description built from a type name depends
            // on which provider is listed first.
            return Interfaces.Select(nodePresentation => nodePresentation.GetTypeName(type)).
                FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Returns the info text, a description of the node, its origin, or similar.
        /// </summary>
        /// <param name="node">The node.</param>
        public string GetInfoText(object node)
        {
            // Only one provider's info text is used; texts are not concatenated, and the search
            // stops at the first non-null result.
            return Interfaces.Select(nodePresentation => nodePresentation.GetInfoText(node)).
                FirstOrDefault(result => result != null);
        }

        /// <summary>
        /// Get columns for a particular type - union of columns of all aggregated interfaces."/>
        /// </summary>
        /// <param name="type">Type to get columns for.</param>
        /// <returns>An enumerable collection of column GUIDs.</returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetTypeColumns"/> for more information.
        /// </para>
        /// </remarks>
        public IEnumerable<System.Guid> GetTypeColumns(Type type)
        {
            // Like an addition (union), but all of them.
            return Interfaces.Aggregate((IEnumerable<System.Guid>) Enumerable.Empty<System.Guid>(),
                (current, nodePresentation) => current.Union(nodePresentation.GetTypeColumns(type)));
        }

        /// <summary>
        /// Modifies the specified node style.
        /// </summary>
        /// <param name="node">Node.
        /// </param>
        /// <param name="nodeStates">Node states.</param>
        /// <param name="nodeStyle">Node style to be modified.
        /// </param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.ModifyNodeStyle"/> for more information.
        /// </para>
        /// </remarks>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Any stops at the first provider that returns true, so later providers never get to
            // modify the style of that node. Order matters when two providers both claim a node.
            return Interfaces.Any(nodePresentation => nodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle));
        }

        /// <summary>
        /// Method to be called by the provider upon a node's creation.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.NodeCreated"/> for more information.
        /// </para>
        /// </remarks>
        public void NodeCreated(object node)
        {
            // Every provider is notified, in order, regardless of what the others do. An exception
            // from one provider stops the remaining ones.
            Interfaces.ForEach(presentation => presentation.NodeCreated(node));
        }

        /// <summary>
        /// Method to be called by the provider upon a node's change.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.NodeEdited"/> for more information.
        /// </para>
        /// </remarks>
        public void NodeEdited(object node)
        {
            // All providers are notified in order; an exception from one of them leaves the later
            // ones un-notified.
            Interfaces.ForEach(presentation => presentation.NodeEdited(node));
        }

        #endregion INodePresentation implementation

        /// <summary>
        /// Only checks its argument; it does not write to the dictionary below.
        /// </summary>
        private void RecordIconGuid(System.Guid iconGuid, [NotNull] INodePresentation nodePresentation)
        {
            // Throws when nodePresentation is null, before anything else happens.
            ContractUtils.RequiresNotNull(nodePresentation, nameof(nodePresentation));
        }

        /// <summary>
        /// Maps an icon GUID to a presentation provider. Nothing in this class adds entries to it.
        /// </summary>
        [NotNull]
        private readonly Dictionary<System.Guid, INodePresentation> _iconGuidNodePresentationDictionary =
            new Dictionary<System.Guid, INodePresentation>();
    }

}
