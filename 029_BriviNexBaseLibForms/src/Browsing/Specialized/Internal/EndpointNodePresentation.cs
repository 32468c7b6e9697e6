/*
 * Supplies browse presentation for EndpointBrowseNode objects: a type name, a turquoise wheel
 * icon, RTF info text produced by the node itself, Ping and TCP Connect context menu items, and a
 * blue monospace style. Almost every member is virtual, so a derived presentation can replace
 * single queries. ShowApplicationName, true after construction, controls which endpoint nodes get
 * the blue monospace style in ModifyNodeStyle. PresentationScheme is the setting GetInfoText
 * passes to the node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

// Ignore Spelling: Browseable

/// <remarks>Not internal because another assembly (Forms) uses it.</remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class EndpointNodePresentation : INodePresentation
{
    /// <summary>
    /// The single icon key, given out by GetTypeIconGuids and mapped back to the wheel image by
    /// GetBrowseStateIcons.
    /// </summary>
    private static readonly Guid EndpointIconGuid = new Guid("{A6B0E8EE-1A34-42FD-A869-6F1695A0B94E}");

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private PresentationScheme _presentationScheme;

    /// <summary>
    /// Gives a parameterless instance a fresh PresentationScheme and turns ShowApplicationName on.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EndpointNodePresentation()
    {
        PresentationScheme = new PresentationScheme();
        ShowApplicationName = true;
    }

    /// <summary>
    /// Handler for the Ping item. Its precondition, a non-empty Host, is the same test
    /// GetContextMenuItems makes before offering the item.
    /// </summary>
    private static void OnPingHostTestClick([NotNull] IEndpointBrowseNode endpointBrowseNode)
    {
        endpointBrowseNode.RequiresNotNull(nameof(endpointBrowseNode));
        Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(endpointBrowseNode.EndpointDescriptor.Host));
    }

    /// <summary>
    /// Handler for the TCP Connect item. It needs a non-null Host, which may be empty, and a Port
    /// from 0 to IPEndPoint.MaxPort (65535), matching the menu's own condition.
    /// </summary>
    private static void OnTcpConnectTestClick([NotNull] IEndpointBrowseNode endpointBrowseNode)
    {
        endpointBrowseNode.RequiresNotNull(nameof(endpointBrowseNode));
        Contract.Requires<ArgumentException>(endpointBrowseNode.EndpointDescriptor.Host != null);
        Contract.Requires<ArgumentOutOfRangeException>(
            (0 <= endpointBrowseNode.EndpointDescriptor.Port) &&
            (endpointBrowseNode.EndpointDescriptor.Port <= IPEndPoint.MaxPort));
    }

    /// <summary>
    /// Scheme passed to EndpointBrowseNode.GetRichText by GetInfoText.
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

    /// <summary>
    /// When false, ModifyNodeStyle restyles every endpoint node; when true, only those whose
    /// ApplicationName is null.
    /// </summary>
    public bool ShowApplicationName { get; set; }

    // INodePresentation
    public virtual bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        nodeCreated = null;
        return false;
    }

    // INodePresentation
    public virtual bool EditNode(object oldNode, out object newNode)
    {
        newNode = null;
        return false;
    }

    public virtual IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        // Only the endpoint key is known; any other Guid raises ArgumentException naming iconGuid.
        if (iconGuid == EndpointIconGuid) return new BrowseStateIcon[] { Resource1.Wheel_turquoise };

        throw new ArgumentException(Resource1.EndpointNodePresentation_UnknownIconGuid, nameof(iconGuid));
    }

    // INodePresentation
    public virtual BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    // INodePresentation
    public virtual IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    public virtual string GetContent(object node, Guid columnGuid)
    {
        // Endpoint nodes have no column or tooltip content.
        return null;
    }

    // INodePresentation
    public virtual IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
    IBrowsePresentationHost browsePresentationHost)
    {
        var toolStripItems = new List<ToolStripItem>();

        // Only the last element of the path is examined, and only as the concrete
        // EndpointBrowseNode; other IEndpointBrowseNode implementations and an empty path get an
        // empty list.
        var endpointBrowseNode = (nodePath.LastOrDefault() as EndpointBrowseNode);
        // Ping needs a non-empty Host, while TCP Connect needs only a non-null Host plus a port in
        // range. An empty host with Port 80 gets TCP Connect but not Ping. A port of -1 or above
        // IPEndPoint.MaxPort gets no TCP Connect item.
        if (endpointBrowseNode != null)
        {
        // Host-based tests...
        if (!String.IsNullOrEmpty(endpointBrowseNode.EndpointDescriptor.Host))
        {
        // Ping Server test
        var pingHostTestToolStripItem = new ToolStripMenuItem(Resource1.PingHostTestMenuItemText,
            null, (sender, args) => OnPingHostTestClick(endpointBrowseNode));
        // Each click closure captures endpointBrowseNode, so a later click acts on the node the
        // menu was built for.
        toolStripItems.Add(pingHostTestToolStripItem);
        }
        // Any host + specific port...
        if ((endpointBrowseNode.EndpointDescriptor.Host != null) &&
            ((0 <= endpointBrowseNode.EndpointDescriptor.Port) &&
            (endpointBrowseNode.EndpointDescriptor.Port <= IPEndPoint.MaxPort)))
        {
        // TCP Connect test
        var connectTestToolStripItem = new ToolStripMenuItem(Resource1.EndpointNodePresentation_TcpConnectTestMenuItemText,
            null, (sender, args) => OnTcpConnectTestClick(endpointBrowseNode));
        toolStripItems.Add(connectTestToolStripItem);
        }
        }

        return toolStripItems;
    }

    // INodePresentation
    public virtual string GetCreateNodeNameHint(object parentNode, Type type)
    {
        // Matches only the exact EndpointBrowseNode type, whereas GetTypeName and GetTypeIconGuids
        // also accept subclasses.
        if (type == typeof(EndpointBrowseNode))
        return "Enter the endpoint URL, i.e. the network address that the Client wishes to use to access the Server.";
        return null;
    }

    // INodePresentation
    public virtual object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    // INodePresentation
    public virtual object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    // INodePresentation
    public virtual string GetTypeName(Type type)
    {
        // The name of this type should be presented by the browser tree. 
        // If the type should not be presented by the browser tree, return null.

        if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
        return Resource1.EndpointNodePresentation_GetTypeName_Endpoint;
        return null;
    }

    // INodePresentation
    public virtual string GetInfoText(object node)
    {
        // The node renders its own RTF from PresentationScheme; non-endpoint objects get null.
        var endpointBrowseNode = node as EndpointBrowseNode;
        if (endpointBrowseNode != null)
        return endpointBrowseNode.GetRichText(PresentationScheme);
        return null;
    }

    // INodePresentation
    public virtual IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        // No per-node icons; the wheel icon comes from GetTypeIconGuids.
        return Enumerable.Empty<Guid?>();
    }

    // INodePresentation
    public virtual IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    public virtual IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        // EndpointBrowseNode and its subclasses share the wheel icon; other types get none.
        if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
        return new[] { EndpointIconGuid };
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public virtual bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        // Example: with ShowApplicationName true, a node whose ApplicationName is null turns blue
        // monospace and true is returned, while a node with a name is left alone and false is
        // returned. With ShowApplicationName false, every endpoint node is restyled. The new font
        // keeps the current size, so nodeStyle and its Font must be non-null.
        var endpointBrowseNode = node as EndpointBrowseNode;
        if (endpointBrowseNode != null)
        {
        if (!ShowApplicationName || (endpointBrowseNode.ApplicationName == null))
        {
        nodeStyle.ForeColor = Color.Blue;
        nodeStyle.Font = new Font(FontFamily.GenericMonospace, nodeStyle.Font.Size);
        return true;
        }
        }
        return false;
    }

    // INodePresentation
    public virtual void NodeCreated(object node)
    {
    }

    // INodePresentation
    public virtual void NodeEdited(object node)
    {
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The backing field must stay non-null for this invariant to hold.
        Contract.Invariant(_presentationScheme != null);
    }
}

}
