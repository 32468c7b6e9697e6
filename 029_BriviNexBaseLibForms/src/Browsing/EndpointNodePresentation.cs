/*
 * Tells the browse controls how to show endpoint nodes. It supplies one fixed icon for endpoint
 * types and adds context-menu items that open ping and TCP-connect test forms. It builds rich info
 * text from the node and the current PresentationScheme. When the application name is hidden or
 * missing, it restyles the node as blue monospace text. Most other INodePresentation members
 * return null, false or empty sequences, which leaves that behaviour to the caller's defaults. All
 * members are virtual so a subclass can override them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq; // Allows Empty() in .NET 3.5
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;

#region Code Model Namespace

namespace BriviNex.BaseLib.Forms.Browsing
#endregion
{
/// <summary>
///  Node presentation (used in <see cref="BrowseNodesUserControl"/> and <see cref="BrowseNodesForm"/>) for nodes
///  of <see cref="IEndpointBrowseNode"/>.
///  </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class EndpointNodePresentation : INodePresentation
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
    public EndpointNodePresentation()
    {
        // The scheme is assigned through the property so that its null check applies. This sets up
        // the non-null invariant that GetInfoText relies on.
        PresentationScheme = new PresentationScheme();
        // This defaults to true. ModifyNodeStyle only restyles a node when this is false or when
        // the node has no application name.
        ShowApplicationName = true;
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

    public bool ShowApplicationName { get; set; }

    #region Handling of the "Ping Host" test menu item

    /// <summary>
    /// Called from the context-menu lambda. The precondition on a non-empty host matches the
    /// condition under which GetContextMenuItems adds this item.
    /// </summary>
    private static void OnPingHostTestClick([NotNull]IEndpointBrowseNode endpointBrowseNode)
    {
        ContractUtils.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
        Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(endpointBrowseNode.EndpointDescriptor.Host));

        PingHostTestForm.Launch(endpointBrowseNode.EndpointDescriptor.Host);
    }

    #endregion

    #region Handling of the "TCP Connect" test menu item

    /// <summary>
    /// The preconditions here, a non-null host and a port from 0 to 65535, are the same checks
    /// GetContextMenuItems applies before it offers this item. That way a click never breaks the
    /// contract.
    /// </summary>
    private static void OnTcpConnectTestClick([NotNull]IEndpointBrowseNode endpointBrowseNode)
    {
        ContractUtils.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
        Contract.Requires<ArgumentException>(endpointBrowseNode.EndpointDescriptor.Host != null);
        Contract.Requires<ArgumentOutOfRangeException>((0 <= endpointBrowseNode.EndpointDescriptor.Port) && (endpointBrowseNode.EndpointDescriptor.Port <= 65535));


        TcpConnectTestForm.Launch(endpointBrowseNode.EndpointDescriptor.Host, endpointBrowseNode.EndpointDescriptor.Port);
    }

    #endregion


    #region Implementation of Interface INodePresentation

    #pragma warning disable 1591
    // Code Analysis does not require (and does not like) the XML comments here, since they are inherited.

    public virtual bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        nodeCreated = null;
        return false;
    }

    public virtual bool EditNode(object oldNode, out object newNode)
    {
        newNode = null;
        return false;
    }

    /// <summary>
    /// Only EndpointIconGuid is recognised, and it is the value GetTypeIconGuids hands out. Any
    /// other GUID throws ArgumentException.
    /// </summary>
    public virtual IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        if (iconGuid == EndpointIconGuid)
        {
            return new BrowseStateIcon[]
            {
                Resource1.Wheel_turquoise
            };
        }
        else
        {
            throw new ArgumentException(Resource1.EndpointNodePresentation_UnknownIconGuid, nameof(iconGuid));
        }
    }

    public virtual BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    public virtual IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Enumerable.Empty<Guid>();
    }

    public virtual string GetContent(object node, Guid columnGuid)
    {
        return null;
    }

    /// <summary>
    /// Builds a new list on each call. Nodes that are not EndpointBrowseNode get an empty list.
    /// Each lambda captures the node it was built for. Example: a host of "" with port 80 gives
    /// only the TCP Connect item, and a null host gives no items.
    /// </summary>
    public virtual IEnumerable<ToolStripItem> GetContextMenuItems(object node)
    {
        var menuItems = new List<ToolStripItem>();

        // Handle "Ping Host" menu item.
        var endpointBrowseNode = node as EndpointBrowseNode;
        if (endpointBrowseNode != null)
        {
            if (!String.IsNullOrEmpty(endpointBrowseNode.EndpointDescriptor.Host))
            {
                var pingHostMenuItem = new ToolStripMenuItem(
                    Resource1.PingHostTestMenuItemText,
                    null,
                    (sender, args) => {OnPingHostTestClick(endpointBrowseNode);});
                menuItems.Add(pingHostMenuItem);
            }
            // Unlike the ping item, an empty host string passes this check; only a null host and
            // an out-of-range port are excluded.
            if (endpointBrowseNode.EndpointDescriptor.Host != null && (0 <= endpointBrowseNode.EndpointDescriptor.Port) && (endpointBrowseNode.EndpointDescriptor.Port <= 65535))
            {
                // Handle "TCP Connect" menu item.
                var tcpConnectMenuItem = new ToolStripMenuItem(
                    Resource1.EndpointNodePresentation_TcpConnectTestMenuItemText,
                    null,
                    (sender, args) => {OnTcpConnectTestClick(endpointBrowseNode);});
                menuItems.Add(tcpConnectMenuItem);
            }
        }

        return menuItems;
    }

    public virtual string GetCreateNodeNameHint(object parentNode, Type type)
    {
        if (type == typeof(EndpointBrowseNode))
        {
            return
                "Enter the endpoint URL, i.e. the network address that the Client wishes to use to access the Server.";
        }
        else
        {
            return null;
        }
    }

    public virtual object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    public virtual object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    /// <summary>
    /// IsSameOrSubclassOf means derived endpoint node types get the same type name.
    /// </summary>
    public virtual string GetTypeName(Type type)
    {
        if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
        {
            return Resource1.EndpointNodePresentation_GetTypeName_Endpoint;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Delegates to EndpointBrowseNodeContent.GetRichText, passing the current PresentationScheme.
    /// Any other node type gives null.
    /// </summary>
    public virtual string GetInfoText(object node)
    {
        var endpointBrowseNode = node as EndpointBrowseNode;

        if (endpointBrowseNode != null)
        {
            return EndpointBrowseNodeContent.GetRichText(endpointBrowseNode, PresentationScheme);
        }
        else
        {
            return null;
        }
    }

    public virtual IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        return Enumerable.Empty<Guid?>();
    }

    public virtual IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Enumerable.Empty<Guid>();
    }

    /// <summary>
    /// Returns the single endpoint icon GUID for EndpointBrowseNode and its subclasses. The grid
    /// then resolves that GUID through GetBrowseStateIcons.
    /// </summary>
    public virtual IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
        {
            return new Guid[]
            {
                EndpointIconGuid
            };
        }
        else
        {
            return Enumerable.Empty<Guid>();
        }
    }

    #pragma warning restore 1591

    /// <summary>
    /// Returns true only when it changed the style. The new font keeps the size of the existing
    /// nodeStyle.Font, so nodeStyle and its Font must not be null.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public virtual bool ModifyNodeStyle(object node, BrowseIconStates nodeStates,
        BrowseNodeStyle nodeStyle)
    {
        var endpointBrowseNode = node as EndpointBrowseNode;

        if (endpointBrowseNode != null)
        {
            if (!this.ShowApplicationName || (endpointBrowseNode.ApplicationName == null))
            {
                nodeStyle.ForeColor = Color.Blue;
                nodeStyle.Font = new Font(FontFamily.GenericMonospace, nodeStyle.Font.Size);
                return true;
            }
            return false;
        }

        return false;
    }

    public virtual void NodeCreated(object node)
    {
    }

    public virtual void NodeEdited(object node)
    {
    }

    #endregion

    #region Private Static Fields

    /// <summary>
    /// This GUID ties GetTypeIconGuids to GetBrowseStateIcons. Changing it in one place means it
    /// must still match in the other.
    /// </summary>
    private static readonly Guid EndpointIconGuid = new Guid("{A6B0E8EE-1A34-42FD-A869-6F1695A0B94E}");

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
