/*
 * Tells the browse controls how to show host nodes. It supplies one host icon, a display name that
 * by default is the host name, rich info text built from the PresentationScheme, and a "Ping Host"
 * context-menu item for concrete hosts. A node whose host name is "?" is treated as special and
 * drawn in SpecialNodeColor. The two protected virtual hooks, GetDisplayName and IsSpecialNode,
 * let a subclass change naming and special-node detection. The interface members themselves are
 * not virtual.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq; // Allows Empty() in .NET 3.5
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

#region Code Model Namespace

namespace BriviNex.BaseLib.Forms.Browsing
#endregion
{
/// <summary>
///  Node presentation (used in <see cref="BrowseNodesUserControl"/> and <see cref="BrowseNodesForm"/>) for nodes
///  of <see cref="HostBrowseNode"/>.
///  </summary>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class HostNodePresentation : INodePresentation
{
    /// <summary>
    ///  Presentation scheme
    ///  </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PresentationScheme _presentationScheme;


    /// <summary>
    ///  Constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public HostNodePresentation()
    {
        // The scheme is assigned through the property so that its null check applies. This sets up
        // the non-null invariant used by GetInfoText.
        PresentationScheme = new PresentationScheme();
    }

    /// <summary>
    /// Color of a "special" node.
    /// </summary>
    /// <value>
    /// The special node color.
    /// </value>
    public static Color SpecialNodeColor
    {
        // Returns Color.Maroon on every call. ModifyNodeStyle uses it for nodes that IsSpecialNode
        // reports as special.
        get { return Color.Maroon; }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public PresentationScheme PresentationScheme
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<PresentationScheme>();
            return _presentationScheme;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            _presentationScheme = value;
        }
    }

    [LocalizationRequired]
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected virtual string GetDisplayName([NotNull] HostBrowseNode hostBrowseNode)
    {
        ContractUtils.RequiresNotNull(hostBrowseNode, nameof(hostBrowseNode));
        ContractUtils.EnsuresNotNullResult<string>();
        var hostName = hostBrowseNode.HostName;
        return hostName;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected virtual bool IsSpecialNode([NotNull]HostBrowseNode hostBrowseNode)
    {
        ContractUtils.RequiresNotNull(hostBrowseNode, nameof(hostBrowseNode));
        var specialNode = hostBrowseNode.HostName == "?";
        return specialNode;
    }

    #region Handling of the "Ping Host" test menu item

    /// <summary>
    /// The precondition on a non-empty host name matches the condition GetContextMenuItems checks
    /// before it adds the item.
    /// </summary>
    private static void OnPingHostTestClick([NotNull]HostBrowseNode hostBrowseNode)
    {
        ContractUtils.RequiresNotNull(hostBrowseNode, nameof(hostBrowseNode));
        Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(hostBrowseNode.HostName));

        PingHostTestForm.Launch(hostBrowseNode.HostName);
    }

    #endregion


    #region Implementation of Interface INodePresentation

    public bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        nodeCreated = null;
        return false;
    }

    public bool EditNode(object oldNode, out object newNode)
    {
        newNode = null;
        return false;
    }

    /// <summary>
    /// Only HostIconGuid, the value returned by GetTypeIconGuids, is recognised. Any other GUID
    /// throws ArgumentException.
    /// </summary>
    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        if (iconGuid == HostIconGuid)
        {
            return new BrowseStateIcon[]
            {
                Resource1.Host
            };
        }
        else
        {
            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }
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

    /// <summary>
    /// The ping item is offered only for a HostBrowseNode that is not IsAny and has a non-empty
    /// HostName. Every other case returns an empty list.
    /// </summary>
    public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
    {
        var menuItems = new List<ToolStripItem>();

        // Handle "Ping Host" menu item.
        var hostBrowseNode = node as HostBrowseNode;
        if ((hostBrowseNode != null) && (!hostBrowseNode.IsAny) && (!String.IsNullOrEmpty(hostBrowseNode.HostName)))
        {
            var pingHostMenuItem = new ToolStripMenuItem(
                Resource1.PingHostTestMenuItemText,
                null,
                (sender, args) => {OnPingHostTestClick(hostBrowseNode);});
            menuItems.Add(pingHostMenuItem);
        }

        return menuItems;
    }

    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        if (type == typeof(HostBrowseNode))
        {
            return "Enter name of the host (computer). A fully-qualified domain name (FQDN) or IP address can be used as well.";
        }
        else
        {
            return null;
        }
    }

    public object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    public object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    /// <summary>
    /// The view argument is not used. Non-host nodes give null, and host nodes go through the
    /// overridable hook.
    /// </summary>
    public string GetDisplayName(object node, BrowseNodesFormViews view)
    {
        var hostBrowseNode = node as HostBrowseNode;

        if (hostBrowseNode != null)
        {
            return GetDisplayName(hostBrowseNode);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The comparison is an exact type match, so subclasses of HostBrowseNode get null here, even
    /// though GetTypeIconGuids includes them.
    /// </summary>
    public string GetTypeName(Type type)
    {
        if (type == typeof(HostBrowseNode))
        {
            return Resource1.HostNodePresentation_GetTypeName_Host;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Delegates to HostBrowseNodeContent.GetRichText with the current PresentationScheme. Any
    /// other node type gives null.
    /// </summary>
    public string GetInfoText(object node)
    {
        var hostBrowseNode = node as HostBrowseNode;

        if (hostBrowseNode != null)
        {
            return HostBrowseNodeContent.GetRichText(hostBrowseNode, PresentationScheme);
        }
        else
        {
            return null;
        }
    }

    public IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        return Enumerable.Empty<Guid?>();
    }

    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Enumerable.Empty<Guid>();
    }

    /// <summary>
    /// Returns HostIconGuid for HostBrowseNode and its subclasses. The grid then resolves it
    /// through GetBrowseStateIcons.
    /// </summary>
    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        if (type.IsSameOrSubclassOf(typeof(HostBrowseNode)))
        {
            return new Guid[]
            {
                HostIconGuid
            };
        }
        else
        {
            return Enumerable.Empty<Guid>();
        }
    }

    /// <summary>
    /// Only the fore colour of special host nodes changes, and the font stays as it is. The method
    /// returns true only when the style was changed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates,
        BrowseNodeStyle nodeStyle)
    {
        var hostBrowseNode = node as HostBrowseNode;

        if (hostBrowseNode != null)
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

    #endregion

    #region Private Static Fields

    /// <summary>
    /// This GUID links GetTypeIconGuids to GetBrowseStateIcons, so both must use the same value.
    /// </summary>
    private static readonly Guid HostIconGuid = new Guid("{42CD547F-F9C2-490F-B806-061F80A41EE5}");

    #endregion



    #region Contracts

#region Code Model Annotations
[ContractInvariantMethod]
[UsedImplicitly]
#endregion
private void ObjectInvariant()
{
    // Holds because the constructor assigns a new scheme and the setter rejects null.
    Contract.Invariant(_presentationScheme != null);
}
    #endregion
}

}
