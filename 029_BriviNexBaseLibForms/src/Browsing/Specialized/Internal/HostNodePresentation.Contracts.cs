/*
 * Describes how HostBrowseNode items look and behave in a browse form: tooltips, display names, a
 * type name, an icon, a highlight colour and a ping context-menu entry. Several members test
 * whether the node or type is a HostBrowseNode and return null, an empty sequence or false
 * otherwise. HostIconGuid links GetTypeIconGuids to GetBrowseStateIcons, and the protected virtual
 * GetDisplayName and IsSpecialNode overloads are the hooks the object-typed methods call.
 */
using System;
using System.Collections.Generic;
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
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.UnitTestLib.Testers;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

/// <summary>
/// Presents instances of <see cref="HostBrowseNode"/>.
/// </summary>
[ComVisible(false)]
[Tester(typeof(DefaultCtorTester))]
[Tester(typeof(InvalidValueDataMemberTester))]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public class HostNodePresentation : INodePresentation
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private PresentationScheme _presentationScheme;

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public HostNodePresentation()
    {
        PresentationScheme = new PresentationScheme();
    }

    /// <summary>
    /// Fore colour that ModifyNodeStyle applies to nodes IsSpecialNode flags.
    /// </summary>
    public static Color SpecialNodeColor
    {
         get { return Color.Maroon; }
    }

    #region Node creation UI

    /// <summary>
    /// Runs from the ping menu item; its contract requires a node with a non-empty HostName, which
    /// GetContextMenuItems checks before offering the item.
    /// </summary>
    private static void OnPingHostTestClick([NotNull] HostBrowseNode hostBrowseNode)
    {
        ContractUtils.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
        Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(hostBrowseNode.HostName));
    }

    #endregion // Node creation UI

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public PresentationScheme PresentationScheme
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<PresentationScheme>();
            return default(PresentationScheme);
        }

        set
        {
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    /// <summary>
    /// Overridable text for a host node, declared to need a non-null node and return non-null; the
    /// object-typed GetDisplayName forwards here.
    /// </summary>
    [NotNull, LocalizationRequired]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected virtual string GetDisplayName([NotNull] HostBrowseNode hostBrowseNode)
    {
        ContractUtils.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
        ContractUtils.EnsuresNotNullResult<string>();
        return default(string);
    }

    /// <summary>
    /// Overridable test that decides whether ModifyNodeStyle recolours a host node.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected virtual bool IsSpecialNode([NotNull] HostBrowseNode hostBrowseNode)
    {
        ContractUtils.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
        return default(bool);
    }

    /// <summary>
    /// Reports that no node was created, with a null out value, whatever the parent or type;
    /// EditNode below likewise returns false with a null newNode.
    /// </summary>
    public bool CreateNode(object parentNode, Type type, out object? nodeCreated)
    {
        nodeCreated = null;
        return false;
    }

    public bool EditNode(object oldNode, out object? newNode)
    {
        newNode = null;
        return false;
    }

    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        // Only HostIconGuid, which GetTypeIconGuids hands out, is known here; any other guid
        // throws ArgumentException naming iconGuid.
        if (iconGuid == HostIconGuid) return new BrowseStateIcon[] { Resource1.Host };
        throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
    }

    public BrowseColumnParameters? GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Enumerable.Empty<Guid>();
    }

    public string? GetContent(object node, Guid columnGuid)
    {
        // Only the tooltip column has content. IsAny is tested before IsLocal, so a node flagged
        // as both gets the Any tooltip; a node with neither gets the specific-host text.
        if (columnGuid == ColumnGuids.Tooltip)
        {
            if (node is HostBrowseNode hostBrowseNode)
            {
                if (hostBrowseNode.IsAny) return Resource1.HostNodePresentation_GetContent_Tooltip_Any;
                if (hostBrowseNode.IsLocal) return Resource1.HostNodePresentation_GetContent_Tooltip_Local;
                return Resource1.HostNodePresentation_GetContent_Tooltip_Specific;
            }
        }
        return null;
    }

    public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, IBrowsePresentationHost browsePresentationHost)
    {
        var result = new List<ToolStripItem>();

        // Only the last node in the path matters; an empty path gives null here and so an empty
        // menu.
        var hostBrowseNode = nodePath.LastOrDefault() as HostBrowseNode;
        // These checks cover OnPingHostTestClick's preconditions, plus excluding the Any node, so
        // the handler's contract holds when clicked.
        if ((hostBrowseNode != null) && !hostBrowseNode.IsAny && !String.IsNullOrEmpty(hostBrowseNode.HostName))
        {
            // The lambda captures this particular hostBrowseNode, so the click acts on the node
            // that was last in the path when the menu was built.
            var menuItem = new ToolStripMenuItem(Resource1.PingHostTestMenuItemText, null, (sender, args) => { OnPingHostTestClick(hostBrowseNode); });
            result.Add(menuItem);
        }

        return result;
    }

    public string? GetCreateNodeNameHint(object parentNode, Type type)
    {
        // Exact type match: a subclass of HostBrowseNode gets no hint, unlike GetTypeIconGuids.
        if (type == typeof(HostBrowseNode))
        {
            return "Enter name of the host (computer). A fully-qualified domain name (FQDN) or IP address can be used as well.";
        }
        return null;
    }

    public object? GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    public object? GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    public string? GetDisplayName(object node, BrowseNodesFormViews view)
    {
        if (node is HostBrowseNode hostBrowseNode)
        {
            // The view is ignored; the text comes from the overridable overload.
            return GetDisplayName(hostBrowseNode);
        }
        return null;
    }

    public string? GetTypeName(Type type)
    {
        if (type == typeof(HostBrowseNode)) return Resource1.HostNodePresentation_GetTypeName_Host;
        return null;
    }

    public string? GetInfoText(object node)
    {
        if (node is HostBrowseNode hostBrowseNode)
        {
            // Uses this object's PresentationScheme rather than PresentationScheme.Default, unlike
            // the GetMedia path in HostBrowseNodeContent.
            return HostBrowseNodeContent.GetRichText(hostBrowseNode, PresentationScheme);
        }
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
        // Checked with IsSameOrSubclassOf rather than equality, unlike GetTypeName and
        // GetCreateNodeNameHint.
        if (type.IsSameOrSubclassOf(typeof(HostBrowseNode)))
        {
            return new[] {HostIconGuid};
        }
        return Enumerable.Empty<Guid>();
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        // Returns true only when it changed nodeStyle.ForeColor to SpecialNodeColor; nodeStates is
        // not consulted.
        if (node is HostBrowseNode hostBrowseNode)
        {
            if (IsSpecialNode(hostBrowseNode))
            {
                nodeStyle.ForeColor = SpecialNodeColor;
                return true;
            }
            return false;
        }
        return false;
    }

    public void NodeCreated(object node)
    {
    }

    public void NodeEdited(object node)
    {
    }

    #region ObjectInvariant method

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_presentationScheme != null);
    }

    #endregion // ObjectInvariant method

    /// <summary>
    /// Key shared by GetTypeIconGuids and GetBrowseStateIcons; both read this field, so changing it
    /// keeps them matched.
    /// </summary>
    private static readonly Guid HostIconGuid = new Guid("{42CD547F-F9C2-490F-B806-061F80A41EE5}");
}

} // namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
