/*
 * Supplies browse presentation for ComputerBrowseNode objects: display names, tooltips, a type
 * name taken from DisplayNameAttribute, one computer icon, RTF info text and a Ping Computer
 * context menu item. Nodes of other types get null, an empty sequence or false from the node
 * queries. Creating and editing nodes are declined. Within a computer node, IsAny is tested before
 * IsLocal, so a node reporting both is treated as the any-computer node. ContentFacetProvider and
 * PresentationScheme are the two settings GetInfoText relies on, and the constructor gives both
 * defaults.
 */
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
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

// Ignore Spelling: Browseable

/// <remarks>Not internal because another assembly (Forms) uses it.</remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class ComputerNodePresentation : INodePresentation
{
    /// <summary>
    /// The single icon key. GetTypeIconGuids hands it out for computer node types, and
    /// GetBrowseStateIcons maps it back to the Computer image, so both methods must use this same
    /// value.
    /// </summary>
    private static readonly Guid ComputerIconGuid = new Guid("{6F84CC07-30B1-4E97-9A91-BF24E0F62759}");

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IFacetProvider<IContent> _contentFacetProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private PresentationScheme _presentationScheme;

    /// <summary>
    /// Gives a parameterless instance an AttributedFacetProvider and a fresh PresentationScheme,
    /// the two values GetInfoText reads.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public ComputerNodePresentation()
    {
        ContentFacetProvider = new AttributedFacetProvider<IContent>();
        PresentationScheme = new PresentationScheme();
    }

    /// <summary>
    /// Handler for the Ping Computer menu item. Its preconditions repeat what GetContextMenuItems
    /// checks before offering the item: a node that is not null and has a non-empty MachineName.
    /// </summary>
    private static void OnPingComputerTestClick([NotNull] ComputerBrowseNode computerBrowseNode)
    {
        computerBrowseNode.RequiresNotNull(nameof(computerBrowseNode));
        Contract.Requires((computerBrowseNode == null) ||
            !String.IsNullOrEmpty(computerBrowseNode.MachineName));
    }

    /// <summary>
    /// Source of the content facet that GetInfoText asks for. The setter passes the value through
    /// RequiresNotNull, and InvalidValue records that null is expected to raise
    /// ArgumentNullException.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public IFacetProvider<IContent> ContentFacetProvider
    {
        get
        {
            Contract.Ensures(Contract.Result<IFacetProvider<IContent>>() != null);
            return default(IFacetProvider<IContent>);
        }
        set
        {
            value.RequiresNotNull(nameof(value));
        }
    }

    /// <summary>
    /// Scheme handed to GetMedia when GetInfoText renders the RTF info.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public PresentationScheme PresentationScheme
    {
        get
        {
            Contract.Ensures(Contract.Result<PresentationScheme>() != null);
            return default(PresentationScheme);
        }
        set
        {
            value.RequiresNotNull(nameof(value));
        }
    }

    // INodePresentation
    public bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        // Node creation is never offered; false tells the caller that nodeCreated holds nothing.
        nodeCreated = null;
        return false;
    }

    // INodePresentation
    public bool EditNode(object oldNode, out object newNode)
    {
        newNode = null;
        return false;
    }

    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        // Only the computer key is known. Any other Guid raises ArgumentException naming iconGuid,
        // so callers should pass only keys obtained from GetTypeIconGuids.
        if (iconGuid == ComputerIconGuid) return new BrowseStateIcon[] { Resource1.Computer };

        throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
    }

    // INodePresentation
    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    // INodePresentation
    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    public string GetContent(object node, Guid columnGuid)
    {
        // Only the tooltip column has content. An any-computer node gets the Any tooltip, a local
        // one the Local tooltip, and any other computer node the Specific tooltip.
        if (columnGuid != ColumnGuids.Tooltip) return null;
        var computerBrowseNode = node as ComputerBrowseNode;
        if (computerBrowseNode != null)
        {
        if (computerBrowseNode.IsAny) return Resource1.ComputerNodePresentation_GetContent_Tooltip_Any;
        if (computerBrowseNode.IsLocal) return Resource1.ComputerNodePresentation_GetContent_Tooltip_Local;
        return Resource1.ComputerNodePresentation_GetContent_Tooltip_Specific;
        }
        return null;
    }

    // INodePresentation
    public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
    IBrowsePresentationHost browsePresentationHost)
    {
        // Always returns a list, possibly empty. Only the last element of the path is examined,
        // and an empty path yields null there and so no items.
        var toolStripItems = new List<ToolStripItem>();

        var computerBrowseNode = (nodePath.LastOrDefault() as ComputerBrowseNode);
        // The any-computer node and nodes without a MachineName have nothing to ping, so they get
        // no item.
        if ((computerBrowseNode != null) &&
        !computerBrowseNode.IsAny &&
        !String.IsNullOrEmpty(computerBrowseNode.MachineName))
        {
        // Ping Computer test
        var pingComputerTestToolStripItem = new ToolStripMenuItem(Resource1.ComputerNodePresentation_PingComputerTestMenuItemText,
            null, (sender, args) => OnPingComputerTestClick(computerBrowseNode));
        // The click closure captures computerBrowseNode, so a later click acts on the node that
        // was last in the path when the menu was built.
        toolStripItems.Add(pingComputerTestToolStripItem);
        }

        return toolStripItems;
    }

    // INodePresentation
    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        // Matches only the exact ComputerBrowseNode type, unlike GetTypeName and GetTypeIconGuids,
        // which also accept subclasses.
        if (type == typeof(ComputerBrowseNode))
        return "Enter name of the machine (computer). An IP address can be used as well.";
        return null;
    }

    // INodePresentation
    public object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    // INodePresentation
    public object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    // INodePresentation
    public string GetDisplayName(object node, BrowseNodesFormViews view)
    {
        // The view argument is ignored. Special nodes get resource names, and every other computer
        // node shows its own ToString text.
        var computerBrowseNode = node as ComputerBrowseNode;
        if (computerBrowseNode != null)
        {
        if (computerBrowseNode.IsAny) return Resource1.ComputerNodePresentation_GetDisplayName_AnyComputer;
        if (computerBrowseNode.IsLocal) return Resource1.ComputerNodePresentation_GetDisplayName_Local;
        return computerBrowseNode.ToString();
        }
        return null;
    }

    /// <summary>
    /// For ComputerBrowseNode or a subclass, returns the DisplayName of the DisplayNameAttribute
    /// that SelectSingleCustomAttribute finds on the type. The result is null when that attribute
    /// is absent or the type is outside the hierarchy.
    /// </summary>
    public virtual string GetTypeName(Type type)
    {
        if (type.IsSameOrSubclassOf(typeof(ComputerBrowseNode)))
        {
        var displayNameAttribute = type.
            SelectSingleCustomAttribute<DisplayNameAttribute>(false);
        if (displayNameAttribute != null) return displayNameAttribute.DisplayName;
        }
        return null;
    }

    // INodePresentation
    public virtual string GetInfoText(object node)
    {
        // Looks up a content facet for the computer node under a fixed Guid and asks it for its
        // "application/rtf" media rendered with PresentationScheme. A non-computer node or a
        // missing facet gives null.
        var computerBrowseNode = node as ComputerBrowseNode;
        if (computerBrowseNode != null)
        {
        var content = ContentFacetProvider.GetObjectFacet(computerBrowseNode, new Guid("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}"));
        if (content != null)
        {
            string richText = (string)content.GetMedia("application/rtf", PresentationScheme);
            return richText;
        }
        }
        return null;
    }

    // INodePresentation
    public IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        // No per-node icons; computer nodes get their icon through GetTypeIconGuids instead.
        return Enumerable.Empty<Guid?>();
    }

    // INodePresentation
    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        // ComputerBrowseNode and its subclasses share the one computer icon; other types get none.
        if (type.IsSameOrSubclassOf(typeof(ComputerBrowseNode)))
        return new[] { ComputerIconGuid };
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        // Only computer nodes accepted by IsSpecialNode are recoloured maroon, and true reports
        // that nodeStyle was changed. nodeStates is ignored, and nodeStyle is not null-checked,
        // which is why CA1062 is suppressed.
        var computerBrowseNode = node as ComputerBrowseNode;
        if (computerBrowseNode != null)
        {
        if (this.IsSpecialNode(computerBrowseNode))
        {
        nodeStyle.ForeColor = Color.Maroon;
        return true;
        }
        }
        return false;
    }

    // INodePresentation
    public void NodeCreated(object node)
    {
    }

    // INodePresentation
    public void NodeEdited(object node)
    {
    }

    /// <summary>
    /// Overridable hook deciding which computer nodes ModifyNodeStyle draws in maroon; the node
    /// passed in must not be null.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected virtual bool IsSpecialNode([NotNull] ComputerBrowseNode computerBrowseNode)
    {
        computerBrowseNode.RequiresNotNull(nameof(computerBrowseNode));

        return default(bool);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both backing fields must stay non-null for this invariant to hold.
        Contract.Invariant(_contentFacetProvider != null);
        Contract.Invariant(_presentationScheme != null);
    }
}

}
