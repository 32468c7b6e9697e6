/*
 * Gives a node presentation that adds nothing: it creates and edits no nodes, returns empty
 * sequences or null for columns, filters, icons, menus and hints, and shows a node only by its
 * ToString and a type by its short Name. Callers that need no custom presentation can use the
 * shared Instance, since the class keeps no state. Most members only check their arguments, and
 * the hooks NodeCreated and NodeEdited do nothing else.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

// ReSharper disable AnonymousMethodCanBeInstance


namespace BriviNex.BaseLib.Forms.Browsing
{
// ReSharper disable once RedundantNameQualifier
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public class DefaultNodePresentation: INodePresentation
{
    /// <summary>
    /// Shared instance; since the class has no fields, one object can serve every caller.
    /// </summary>
    [NotNull, SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    public static readonly INodePresentation Instance = new DefaultNodePresentation();

    #region Implementation of INodePresentation

    /// <summary>
    /// Reports false with a null node, meaning no node was created for the given parent and type.
    /// </summary>
    public bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null, nameof(parentNode));
        Contract.Requires<ArgumentNullException>(type != null, nameof(type));

        nodeCreated = null;
        return false;
    }

    /// <summary>
    /// Returns false with a null newNode, leaving the old node as it was.
    /// </summary>
    public bool EditNode(object oldNode, out object newNode)
    {
        Contract.Requires<ArgumentNullException>(oldNode != null, nameof(oldNode));

        newNode = null;
        return false;
    }

    /// <summary>
    /// Any icon guid is treated as unknown, because this presentation defines no state icons, so
    /// every call throws.
    /// </summary>
    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
    }

    /// <summary>
    /// Null for every column guid, as no column parameters are defined.
    /// </summary>
    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null, nameof(parentNode));

        return Enumerable.Empty<Guid>();
    }

    public string GetContent(object node, Guid columnGuid)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));

        return null;
    }

    public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));

        return Enumerable.Empty<ToolStripItem>();
    }

    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null, nameof(parentNode));
        Contract.Requires<ArgumentNullException>(type != null, nameof(type));

        return null;
    }

    /// <summary>
    /// Returns null, so no default branch filter object is supplied; GetDefaultLeafFilter does the
    /// same for leaves.
    /// </summary>
    public object GetDefaultBranchFilter(object parentNode)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null, nameof(parentNode));

        return null;
    }

    public object GetDefaultLeafFilter(object parentNode)
    {
        Contract.Requires<ArgumentNullException>(parentNode != null, nameof(parentNode));

        return null;
    }

    /// <summary>
    /// The second null check throws ArgumentNullException directly, so a null node fails here and
    /// never reaches ToString.
    /// </summary>
    public string GetDisplayName(object node, BrowseNodesFormViews view)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));

        if (node == null)
            throw new ArgumentNullException(nameof(node));
        return node.ToString();
    }

    /// <summary>
    /// Returns the short type name without namespace; for example typeof(System.String) gives
    /// "String".
    /// </summary>
    public string GetTypeName(Type type)
    {
        Contract.Requires<ArgumentNullException>(type != null, nameof(type));

        if (type == null)
            throw new ArgumentNullException(nameof(type));
        return type.Name;
    }

    public string GetInfoText(object node)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));

        return null;
    }

    /// <summary>
    /// No icon guids, so the node gets no icons from this presentation.
    /// </summary>
    public IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));

        return Enumerable.Empty<Guid?>();
    }

    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        Contract.Requires<ArgumentNullException>(type != null, nameof(type));

        return Enumerable.Empty<Guid>();
    }

    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        Contract.Requires<ArgumentNullException>(type != null, nameof(type));

        return Enumerable.Empty<Guid>();
    }

    /// <summary>
    /// Leaves nodeStyle untouched and returns false.
    /// </summary>
    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));
        Contract.Requires<ArgumentNullException>(nodeStyle != null, nameof(nodeStyle));

        return false;
    }

    public void NodeCreated(object node)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));
    }

    public void NodeEdited(object node)
    {
        Contract.Requires<ArgumentNullException>(node != null, nameof(node));
    }
    #endregion

}

}
