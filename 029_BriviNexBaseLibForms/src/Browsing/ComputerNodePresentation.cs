using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Presentation for the <see cref="ComputerBrowseNode"/>.
    /// </summary>
    /// <seealso cref="ComputerBrowseNode"/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ComputerNodePresentation : INodePresentation
    {
        /// <summary>
        /// Icon GUID that ties a ComputerBrowseNode type to its browse state icons;
        /// GetTypeIconGuids hands it out and GetBrowseStateIcons only accepts this value, so both
        /// must change together.
        /// </summary>
        private static readonly Guid ComputerIconGuid = new Guid("{6F84CC07-30B1-4E97-9A91-BF24E0F62759}");

        /// <summary>
        /// Backing fields are hidden from the debugger, so inspect them through the
        /// ContentFacetProvider and PresentationScheme properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IFacetProvider<IContent> _contentFacetProvider;
// ReSharper disable AssignNullToNotNullAttribute
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PresentationScheme _presentationScheme;
// ReSharper restore AssignNullToNotNullAttribute

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        // CODE REVIEW: Suppressed manually - C# does not have the [SuppressMessageWhen(typeof(NotSealed))] option.
        public ComputerNodePresentation()
        {
            // Assigning through the properties rather than the fields runs their null checks, so
            // the object invariant holds from the end of the constructor.
            this.ContentFacetProvider = new AttributedFacetProvider<IContent>();
            this.PresentationScheme = new PresentationScheme();
        }

        /// <summary>
        /// Handler for the ping menu item. The shown body only checks its preconditions and does
        /// nothing else.
        /// </summary>
        private static void OnPingComputerTestClick(
            // ReSharper disable once SuggestBaseTypeForParameter
            [NotNull]
            ComputerBrowseNode computerBrowseNode)
        {
            // Throws when the node is null; the contract after it also requires a non-empty
            // MachineName, which GetContextMenuItems makes sure of before wiring this handler.
            ContractUtils.RequiresNotNull(computerBrowseNode, nameof(computerBrowseNode));
            // The null alternative keeps this contract from faulting on its own when the node is
            // null, leaving that case to the check above.
            Contract.Requires((computerBrowseNode == null) ||
                !string.IsNullOrEmpty(computerBrowseNode.MachineName));
        }


        #region INodePresentation Members

        /// <summary>
        /// Content facet provider.
        /// </summary>
        /// <remarks>
        /// <para>
        /// A content facet provider returns the default content facet of the object passed to it.
        /// The content facet provides various media for the browse node.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        ///   <b>value</b> is <see langword="null"/>.
        /// </exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IFacetProvider<IContent> ContentFacetProvider
        {
            get
            {
                // Promises callers a non-null result, which holds because the setter rejects null
                // and the constructor always assigns a value.
                ContractUtils.EnsuresNotNullResult<IFacetProvider<IContent>>();
                return this._contentFacetProvider;
            }
            set
            {
                // Rejects null with ArgumentNullException, as declared by the InvalidValue
                // attribute, to keep the invariant on _contentFacetProvider.
                ContractUtils.RequiresNotNull(value, nameof(value));
                this._contentFacetProvider = value;
            }
        }

        /// <summary>
        /// Presentation scheme.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        ///   <b>value</b> is <see langword="null"/>.
        /// </exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme
        {
            get
            {
                // Non-null result follows from the setter's check and the assignment in the
                // constructor.
                ContractUtils.EnsuresNotNullResult<PresentationScheme>();
                return this._presentationScheme;
            }
            set
            {
                // Rejects null to keep the invariant on _presentationScheme; GetInfoText passes
                // this scheme on without checking it.
                ContractUtils.RequiresNotNull(value, nameof(value));
                this._presentationScheme = value;
            }
        }

        /// <summary>
        /// Determines whether the presentation handler is able to create a node at the specified parent and of the
        /// specified type, and if it is, creates the node.
        /// </summary>
        /// <param name="parentNode">Node for which the node should be created.
        /// If <see langword="null"/>, create a child node at browsing root level.</param>
        /// <param name="type">Type of the resulting node.</param>
        /// <param name="nodeCreated">The created node, <see langword="null"/> if none created.</param>
        /// <returns>
        /// <see langword="true"/> if a node was created, otherwise <see langword="false"/>.
        /// </returns>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // This presentation never creates nodes, so the out value is always null and the
            // result is always false.
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// Determines whether the presentation handler is able to edit the node, and if it is, it modifies the
        /// node (or creates a new one).
        /// </summary>
        /// <param name="oldNode">Node to be edited.</param>
        /// <param name="newNode">New node created. Can be <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if the node was edited, otherwise <see langword="false"/>.
        /// </returns>
        public bool EditNode(object oldNode, out object newNode)
        {
            // Editing is not supported: newNode is always null and the result is always false.
            newNode = null;
            return false;
        }

        /// <summary>
        /// Gets the browse state icons for the specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">
        /// GUID of the icon.
        /// </param>
        /// <returns>
        /// <para>
        /// Browse state icons for the icon GUID.
        /// </para>
        /// </returns>
        /// <exception cref="System.ArgumentException">
        ///   <b>iconGuid</b> is unknown.
        /// </exception>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the computer icon GUID is known here. Any other GUID, including Guid.Empty,
            // throws instead of returning an empty sequence.
            if (iconGuid == ComputerIconGuid)
            {
                // A single icon is returned for every browse state.
                return new BrowseStateIcon[]
                {
                    (BrowseStateIcon)Resource1.Computer,
                };
            }

            // Unknown icon GUID
            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }

        /// <summary>
        /// Gets the column parameters for the given column GUID.
        /// </summary>
        /// <param name="columnGuid">Column GUID.</param>
        /// <returns>
        /// Column parameters, or <see langword="null"/> if the column GUID is not recognized.
        /// </returns>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // No columns are defined, so every column GUID is treated as unrecognized.
            return null;
        }

        /// <summary>
        /// Gets GUIDs of columns available in for children of the specified node
        /// </summary>
        /// <param name="parentNode">
        /// Node for which the column collection should be returned.
        /// If <see langword="null"/>, return treeview columns.
        /// </param>
        /// <returns>
        /// GUIDs of available columns.
        /// </returns>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // The sequence is always empty, whatever the parent, including the null tree-view
            // case.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets the content of the specified column of the node.
        /// </summary>
        /// <param name="node">
        /// The node for which the content is requested.
        /// If <see langword="null"/>, return the content of the header of the list view (column name).
        /// </param>
        /// <param name="columnGuid">Column GUID.</param>
        /// <returns>
        /// Cell content, or <see langword="null"/> if not applicable (i.e. should be empty).
        /// </returns>
        public string GetContent(object node, Guid columnGuid)
        {
            // No column content is ever provided, including the header case where node is null.
            return null;
        }

        /// <summary>
        /// Gets the context menu items for the specified node.
        /// </summary>
        /// <param name="node">The node. Can be <see langword="null"/>; in that case it prepares
        /// context menu items for a background in a list.</param>
        /// <returns>
        /// <para>Individual commands are retrieved from the returned items' <see cref="ToolStripItem.Tag"/> properties,
        /// which should be of type <see cref="BrowseNodesFormCommand"/>.</para>
        /// <para>Can return an empty <see langword="Enumerable" /> if there are no commands to display.</para>
        /// </returns>
        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            // Starts empty, so a caller always gets a list back; for nodes that do not qualify it
            // stays empty.
            var toolStripItems = new List<ToolStripItem>();

            // Test
            var computerBrowseNode = node as ComputerBrowseNode;
            // Ping is offered only for a concrete computer with a name. "Any" nodes and nameless
            // nodes get no item, which also meets the precondition of OnPingComputerTestClick.
            if (computerBrowseNode != null && !computerBrowseNode.IsAny && !string.IsNullOrEmpty(computerBrowseNode.MachineName))
            {
                // No image is set; the lambda captures the node that was checked, so a click pings
                // that same node later.
                var item = new ToolStripMenuItem(
                    Resource1.ComputerNodePresentation_PingComputerTestMenuItemText,
                    null,
                    (sender, args) => { OnPingComputerTestClick(computerBrowseNode); });
                toolStripItems.Add(item);
            }

            return toolStripItems;
        }

        /// <summary>
        /// Gets the create node name hint for the specified parent and type.
        /// </summary>
        /// <param name="parentNode">Node that will become parent to the newly created node; can be <see langword="null"/>.</param>
        /// <param name="type">Type of the new node, or an empty array if unknown.</param>
        /// <returns>
        /// Hint text, or <see langword="null"/> if not known.
        /// </returns>
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // Exact type match only. Subclasses of ComputerBrowseNode get no hint here, unlike
            // GetTypeName and GetTypeIconGuids.
            if (type == typeof(ComputerBrowseNode))
            {
                return "Enter name of the machine (computer). An IP address can be used as well.";
            }

            return null;
        }

        /// <summary>
        /// Gets the default branch filter for children of the node.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node for which the filter is retrieved. If <see langword="null"/>,
        /// return the filter intended for the browsing root node.
        /// </param>
        /// <returns>
        /// The default filter, or <see langword="null"/> if not known.
        /// </returns>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // No default branch filter is supplied for any parent, including the root.
            return null;
        }

        /// <summary>
        /// Gets the default leaf filter for children of the node.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node for which the filter is retrieved. If <see langword="null"/>,
        /// return the filter for browsing root node.
        /// </param>
        /// <returns>
        /// The default filter, or <see langword="null"/> if not known.
        /// </returns>
        public object GetDefaultLeafFilter(object parentNode)
        {
            // No default leaf filter is supplied for any parent, including the root.
            return null;
        }

        /// <summary>
        /// Gets the display name of the node.
        /// </summary>
        /// <param name="node">Node for which the display name is retrieved.</param>
        /// <param name="view">Identifies the view requesting the display name via the user interface.</param>
        /// <returns>
        /// Display name, or <see langword="null" /> if not known.
        /// </returns>
        /// <remarks>
        /// <para>
        /// When <paramref name="view"/> is <see cref="BrowseNodesFormViews.None"/>, a label should be returned that
        /// can be used in, for example, application exceptions.
        /// </para>
        /// </remarks>
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // The checks run in a fixed order: an "Any" node is shown by that label even if it is
            // also local. Nodes that are not computers return null so another presentation can
            // name them.
            var computerBrowseNode = node as ComputerBrowseNode;
            if (computerBrowseNode != null)
            {
                if (computerBrowseNode.IsAny)
                {
                    return Resource1.ComputerNodePresentation_GetDisplayName_AnyComputer;
                }
                if (computerBrowseNode.IsLocal)
                {
                    return Resource1.ComputerNodePresentation_GetDisplayName_Local;
                }
                // Any other computer node uses its own ToString text for every view, including
                // None.
                return computerBrowseNode.ToString();
            }
            return null;
        }

        /// <summary>
        /// Gets the type name for a type.
        /// </summary>
        /// <param name="type">Type for which the type name is retrieved.</param>
        /// <returns>
        /// The type name, or <see langword="null" /> if not known.
        /// </returns>
        public virtual string GetTypeName(Type type)
        {
            // Accepts ComputerBrowseNode and its subclasses. The name comes only from a
            // DisplayNameAttribute declared on the type itself, because inherited attributes are
            // excluded.
            if (type.IsSameOrSubclassOf(typeof(ComputerBrowseNode)))
            {
                // ReSharper disable PossibleNullReferenceException
                var displayNameAttribute = type.SelectSingleCustomAttribute<DisplayNameAttribute>(false);
                // ReSharper restore PossibleNullReferenceException
                if (displayNameAttribute != null)
                {
                    // A type without the attribute falls through and returns null.
                    return displayNameAttribute.DisplayName;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the information text for the specified node.
        /// </summary>
        /// <param name="node">Node for which the information text is obtained.</param>
        /// <returns>
        /// Information text, or <see langword="null"/> if not known.
        /// </returns>
        public virtual string GetInfoText(object node)
        {
            // Only computer nodes have info text; anything else returns null.
            var computerBrowseNode = node as ComputerBrowseNode;
            if (computerBrowseNode != null)
            {
                // The fixed facet GUID picks which content facet is used for the info text.
                var content = this.ContentFacetProvider.GetObjectFacet(
                    computerBrowseNode, Guid.Parse("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}"));
                if (content != null)
                {
                    // Asks for rich text in the current presentation scheme. The direct cast
                    // throws if the media is not a string; a null media result comes back as null.
                    var contents = (string) content.GetMedia(
                        "text/richtext", this.PresentationScheme);
                    return contents;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the node icon GUIDs for a node.
        /// </summary>
        /// <param name="node">Node for which the icon GUIDs are retrieved.</param>
        /// <returns>
        /// Icon GUIDs, or an empty collection if none.
        /// </returns>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // No per-node icons are given; type icons come from GetTypeIconGuids.
            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Gets the columns for a type.
        /// </summary>
        /// <param name="type">Type for which the columns are retrieved.</param>
        /// <returns>
        /// GUIDs of available columns.
        /// </returns>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Types contribute no columns.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets the icon GUIDs for a type.
        /// </summary>
        /// <param name="type">Type for which the icon GUIDs are retrieved.</param>
        /// <returns>
        /// Icon GUIDs, or an empty collection if none.
        /// </returns>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Subclasses share the same computer icon.
            if (type.IsSameOrSubclassOf(typeof(ComputerBrowseNode)))
            {
                return new[]
                {
                    ComputerIconGuid,
                };
            }
            // Types that are not computer nodes get no icons.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Modifies the node's visualization style.
        /// </summary>
        /// <param name="node">Node for which the icon style is being requested.</param>
        /// <param name="nodeStates">The node's base icon state.</param>
        /// <param name="nodeStyle">The initial node's visual properties; however specific
        /// properties may have been changed by the browse control. This method may further
        /// modify them on return.</param>
        /// <returns>
        /// <see langword="true"/> if any modification to the style has been made, otherwise <see langword="false"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Only computer nodes are restyled; every other node leaves the style untouched and
            // returns false.
            var computerBrowseNode = node as ComputerBrowseNode;
            if (computerBrowseNode != null)
            {
                // Special nodes get a maroon foreground. The base IsSpecialNode always returns
                // false, so this only happens when a subclass overrides it.
                if (this.IsSpecialNode(computerBrowseNode))
                {
                    // nodeStyle is not checked for null; the CA1062 warning is suppressed on this
                    // method.
                    nodeStyle.ForeColor = Color.Maroon;
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Called after a node has been created.
        /// </summary>
        /// <param name="node">Created node.</param>
        public void NodeCreated(object node)
        {
        }

        /// <summary>
        /// Called after a node has been edited.
        /// </summary>
        /// <param name="node">Edited node.</param>
        public void NodeEdited(object node)
        {
        }

        #endregion


        /// <summary>
        /// Determines whether the node is a special one.
        /// </summary>
        /// <param name="computerBrowseNode">Node to test.</param>
        /// <returns><see langword="true"/> if the node is special, otherwise <see langword="false"/>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual bool IsSpecialNode([NotNull] ComputerBrowseNode computerBrowseNode)
        {
            // Overrides can rely on a non-null node; ModifyNodeStyle only calls this method with a
            // node that passed its type check.
            ContractUtils.RequiresNotNull(computerBrowseNode, nameof(computerBrowseNode));
            // The default value is false, so no node is special unless a subclass says so.
            return default;
        }

        /// <summary>
        /// Code Contracts checks these invariants after every public member. Both fields must stay
        /// non-null, which is why the constructor assigns them through the checking setters.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this._contentFacetProvider != null);
            Contract.Invariant(this._presentationScheme != null);
        }
    }
}
