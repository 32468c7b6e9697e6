/*
 * Supplies the browse-tree presentation for endpoint nodes: display text, info text, icon, node
 * style and a context menu with host ping and TCP connect tests. Most members accept any node and
 * return null, false or an empty sequence unless the node or type is an EndpointBrowseNode or
 * derives from it. ShowApplicationName is read by both GetDisplayName and ModifyNodeStyle, so it
 * decides at once whether a node shows its application name and whether it is drawn in the plain
 * blue monospace style. The only icon GUID that GetBrowseStateIcons accepts is the one
 * GetTypeIconGuids returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
[System.Runtime.InteropServices.ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EndpointNodePresentation : INodePresentation
{
	/// <summary>
	/// Starts with a default scheme, so PresentationScheme is not null before a caller sets it, and
	/// with application names shown.
	/// </summary>
	public EndpointNodePresentation()
	{
		this.PresentationScheme = new PresentationScheme();
		this.ShowApplicationName = true;
	}

	#region Private Constant Fields
	/// <summary>
	/// Ties GetTypeIconGuids to GetBrowseStateIcons: the first hands out this GUID for endpoint
	/// types, and the second maps it back to the turquoise wheel icon.
	/// </summary>
	private static readonly Guid EndpointIconGuid = new Guid("{A6B0E8EE-1A34-42FD-A869-6F1695A0B94E}");
	#endregion

	#region INodePresentation Implementation
	/// <summary>
	/// Never creates nodes; after the null checks it always reports false with a null result.
	/// </summary>
	public virtual bool CreateNode(object parentNode, Type type, out object nodeCreated)
	{
		#region Require
		Always.RequiresNotNull(parentNode, "parentNode");
		Always.RequiresNotNull(type, "type");
		#endregion

		nodeCreated = null;
		return false;
	}

	public bool EditNode(
		IEnumerable<object> oldNodePath,
		IBrowsePresentationHost browsePresentationHost,
		out object newNode)
	{
		#region Require
		Always.RequiresNotNull(oldNodePath, "oldNodePath");
		// Materializes the path once, so the null check and LastOrDefault below do not enumerate a
		// lazy sequence twice; an existing IList is used as is.
		var oldNodePathAsList = oldNodePath as IList<object> ?? oldNodePath.ToList();
		Always.Requires(Check.ForAll(oldNodePathAsList, o => o != null));
		Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
		#endregion

		// Outputs
		newNode = null;

		// Only the last element of the path, the node being edited, matters; any other type there
		// ends the call with false.
		var endpointBrowseNode = oldNodePathAsList.LastOrDefault() as EndpointBrowseNode;
		if (endpointBrowseNode == null)
		{
			return false;
		}

		// Reports true only for endpoint nodes that carry an application name; newNode stays null
		// in both outcomes.
		return endpointBrowseNode.ApplicationName != null;
	}

	public virtual IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
	{
		if (iconGuid == EndpointIconGuid)
		{
			return new BrowseStateIcon[] { Forms.Resource1.Wheel_turquoise };
		}

		// Any GUID other than EndpointIconGuid is rejected with an exception instead of an empty
		// sequence.
		throw new ArgumentException(Resource1.EndpointNodePresentation_UnknownIconGuid, "iconGuid");
	}

	public virtual BrowseColumnParameters GetColumnParameters(Guid columnGuid)
	{
		return null;
	}

	public virtual IEnumerable<Guid> GetColumnsForParent(object parentNode)
	{
		#region Require
		Always.RequiresNotNull(parentNode, "parentNode");
		#endregion

		return Enumerable.Empty<Guid>();
	}

	public virtual string GetContent(object node, Guid columnGuid)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		#endregion

		return null;
	}

	public virtual IEnumerable<ToolStripItem> GetContextMenuItems(
		IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
	{
		#region Require
		Always.RequiresNotNull(nodePath, "nodePath");
		var nodePathAsList = nodePath as IList<object> ?? nodePath.ToList();
		Always.Requires(Check.ForAll(nodePathAsList, o => o != null));
		Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
		#endregion

		// Results
		var result = new List<ToolStripItem>();

		// If looking for node command items, end immediately
		if ((view & BrowseNodesFormViews.NodeCommand) != 0)
		{
			return result;
		}

		// The click handlers capture endpointBrowseNode, so a later click tests the node that was
		// selected when the menu was built.
		var endpointBrowseNode = nodePathAsList.LastOrDefault() as EndpointBrowseNode;
		if (endpointBrowseNode != null)
		{
			// Test host reachability
			var pingMenuItem = new ToolStripMenuItem(
				Resource1.PingHostTestMenuItemText,
				null,
				(sender, args) => OnPingHostTestClick(endpointBrowseNode))
				{ Enabled = !string.IsNullOrEmpty(endpointBrowseNode.EndpointDescriptor.Host) };
			// Ping needs a non-empty host, while the TCP item below is enabled for any non-null
			// host, empty included, whose port lies in 0 to 65535; for example, a port of -1
			// leaves only the ping item active.
			result.Add(pingMenuItem);
			// Test TCP port reachability
			var tcpConnectTestMenuItem = new ToolStripMenuItem(
				Resource1.EndpointNodePresentation_TcpConnectTestMenuItemText,
				null,
				(sender, args) => OnTcpConnectTestClick(endpointBrowseNode))
				{
					Enabled = endpointBrowseNode.EndpointDescriptor.Host != null &&
						0 <= endpointBrowseNode.EndpointDescriptor.Port && endpointBrowseNode.EndpointDescriptor.Port <= 65535
				};
			result.Add(tcpConnectTestMenuItem);
		}

		// Done
		return result;
	}

	public virtual string GetCreateNodeNameHint(object parentNode, Type type)
	{
		#region Require
		Always.RequiresNotNull(parentNode, "parentNode");
		Always.RequiresNotNull(type, "type");
		#endregion

		// Matches EndpointBrowseNode and its subclasses; every other type gets null.
		if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
		{
			return "Enter the endpoint URL, i.e. the network address that the Client wishes to use to access the Server.";
		}

		return null;
	}

	public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
	{
		#region Require
		Always.RequiresNotNull(nodePaths, "nodePaths");
		#endregion

		dataObject = null;
		return false;
	}

	public virtual object GetDefaultBranchFilter(object parentNode)
	{
		#region Require
		Always.RequiresNotNull(parentNode, "parentNode");
		#endregion

		return null;
	}

	public virtual object GetDefaultLeafFilter(object parentNode)
	{
		#region Require
		Always.RequiresNotNull(parentNode, "parentNode");
		#endregion

		return null;
	}

	public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
	{
		#region Require
		Always.RequiresNotNull(nodePath, "nodePath");
		var nodePathAsList = nodePath as IList<object> ?? nodePath.ToList();
		Always.Requires(Check.ForAll(nodePathAsList, o => o != null));
		#endregion

		var endpointBrowseNode = nodePathAsList.LastOrDefault() as EndpointBrowseNode;
		if (endpointBrowseNode != null)
		{
			var endpointText = endpointBrowseNode.EndpointDescriptor.UrlString;
			// The tree view always shows the bare URL. View is compared for equality, so a value
			// that combines NodeTree with other flags takes the formatted branch.
			if (view == BrowseNodesFormViews.NodeTree)
			{
				return endpointText;
			}
			// Other views add the application name through the resource format when
			// ShowApplicationName is on and a name exists, and otherwise fall back to the URL.
			// This is the same condition under which ModifyNodeStyle leaves the style alone.
			return (this.ShowApplicationName && endpointBrowseNode.ApplicationName != null ?
				string.Format(CultureInfo.CurrentCulture, Resource1.EndpointNodePresentation_EndpointWithDescriptionFormat,
					endpointText, endpointBrowseNode.ApplicationName) :
				endpointText);
		}

		return null;
	}

	public string GetTextForEditing(IEnumerable<object> nodePath, BrowseNodesFormViews view)
	{
		#region Require
		Always.RequiresNotNull(nodePath, "nodePath");
		Always.Requires(Check.ForAll(nodePath as IList<object> ?? nodePath.ToList(), o => o != null));
		#endregion

		return null;
	}

	public virtual string GetTypeName(Type type)
	{
		#region Require
		Always.RequiresNotNull(type, "type");
		#endregion

		if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
		{
			return Resource1.EndpointNodePresentation_GetTypeName_Endpoint;
		}
		return null;
	}

	public virtual string GetInfoText(object node)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		#endregion

		var endpointBrowseNode = node as EndpointBrowseNode;
		if (endpointBrowseNode != null)
		{
			// Builds the rich text with the current PresentationScheme, which the property setter
			// keeps non-null.
			return EndpointBrowseNodeContent.GetRichText(endpointBrowseNode, this.PresentationScheme);
		}

		return null;
	}

	public virtual IEnumerable<Guid?> GetNodeIconGuids(object node)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		#endregion

		return Enumerable.Empty<Guid?>();
	}

	public virtual IEnumerable<Guid> GetTypeColumns(Type type)
	{
		#region Require
		Always.RequiresNotNull(type, "type");
		#endregion

		return Enumerable.Empty<Guid>();
	}

	public virtual IEnumerable<Guid> GetTypeIconGuids(Type type)
	{
		#region Require
		Always.RequiresNotNull(type, "type");
		#endregion

		if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
		{
			return new Guid[] { EndpointIconGuid };
		}

		return Enumerable.Empty<Guid>();
	}

	public virtual bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		Always.RequiresNotNull(nodeStyle, "nodeStyle");
		#endregion

		var endpointBrowseNode = node as EndpointBrowseNode;
		if (endpointBrowseNode != null)
		{
			// Restyles only nodes whose label is the bare URL. With ShowApplicationName true and
			// ApplicationName non-null, the style is left as is and false is returned.
			if (!this.ShowApplicationName || endpointBrowseNode.ApplicationName == null)
			{
				nodeStyle.ForeColor = Color.Blue;
				// Keeps the current font size and swaps only the family to the generic monospace
				// one; true tells the caller the style changed.
				nodeStyle.Font = new Font(FontFamily.GenericMonospace, nodeStyle.Font.Size);
				return true;
			}
			return false;
		}
		return false;
	}

	public virtual void NodeCreated(object node)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		#endregion
	}

	public virtual void NodeEdited(object node, object oldNode)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		Always.RequiresNotNull(oldNode, "oldNode");
		#endregion
	}
	#endregion

	#region Public Properties
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private PresentationScheme _presentationScheme;
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public PresentationScheme PresentationScheme
	{
		get { return this._presentationScheme; }
		set
		{
			#region Require
			// Rejects null, so readers of the scheme such as GetInfoText can pass it on without
			// checking.
			Always.RequiresNotNull(value, "value");
			#endregion

			this._presentationScheme = value;
		}
	}

	/// <summary>
	/// Takes effect on the next call of GetDisplayName or ModifyNodeStyle, since neither caches its
	/// result.
	/// </summary>
	public bool ShowApplicationName { get; set; }
	#endregion

	#region Event Handling
	private static void OnPingHostTestClick([NotNull] IEndpointBrowseNode endpointBrowseNode)
	{
		// Reached only through the menu item, which is disabled when the host is null or empty.
		CommonUtilities.PingTest(endpointBrowseNode.EndpointDescriptor.Host, true);
	}

	private static void OnTcpConnectTestClick([NotNull] IEndpointBrowseNode endpointBrowseNode)
	{
		// Host and port are read when the item is clicked, not when the menu was built.
		var host = endpointBrowseNode.EndpointDescriptor.Host;
		var port = endpointBrowseNode.EndpointDescriptor.Port;
		CommonUtilities.TcpConnectTest(host, port, true);
	}
	#endregion

	#region Private Methods
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
	#endregion
}
}
