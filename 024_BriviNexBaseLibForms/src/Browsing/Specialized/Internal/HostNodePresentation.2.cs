/*
 * Supplies the browse-tree presentation for host nodes: display name, tooltip, info text, icon, a
 * colour for special hosts and a ping context menu. Nodes flagged as the any-host or the local
 * host count as special. The protected GetDisplayName and IsSpecialNode turn those flags into
 * labels and the maroon style, and subclasses can override either. Type checks differ between
 * members: GetCreateNodeNameHint and GetTypeName accept only HostBrowseNode itself, while
 * GetTypeIconGuids also accepts subclasses. Members return null, false or an empty sequence for
 * anything that is not a host node.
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
public class HostNodePresentation : INodePresentation
{
	/// <summary>
	/// Gives PresentationScheme a default, so GetInfoText does not receive null.
	/// </summary>
	public HostNodePresentation()
	{
		this.PresentationScheme = new PresentationScheme();
	}

	#region Private Constant Fields
	/// <summary>
	/// The only GUID GetBrowseStateIcons accepts; GetTypeIconGuids hands it out for host types.
	/// </summary>
	private static readonly Guid HostIconGuid = new Guid("{42CD547F-F9C2-490F-B806-061F80A41EE5}");
	#endregion

	#region INodePresentation Implementation
	/// <summary>
	/// Never creates nodes; after the checks it always reports false with a null result.
	/// </summary>
	public bool CreateNode(object parentNode, Type type, out object nodeCreated)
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
		Always.Requires(Check.ForAll(oldNodePath as IList<object> ?? oldNodePath.ToList(), o => o != null));
		Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
		#endregion

		// Host nodes are not editable here: the result is always false with a null node.
		newNode = null;
		return false;
	}

	public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
	{
		if (iconGuid == HostIconGuid)
		{
			return new BrowseStateIcon[] { Forms.Resource1.Host };
		}

		// Unknown GUIDs throw instead of returning an empty sequence.
		throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
	}

	public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
	{
		return null;
	}

	public IEnumerable<Guid> GetColumnsForParent(object parentNode)
	{
		#region Require
		Always.RequiresNotNull(parentNode, "parentNode");
		#endregion

		return Enumerable.Empty<Guid>();
	}

	public string GetContent(object node, Guid columnGuid)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		#endregion

		// Only the tooltip column has content; every other column yields null.
		if (columnGuid != ColumnGuids.Tooltip)
		{
			return null;
		}

		var hostBrowseNode = node as HostBrowseNode;
		if (hostBrowseNode != null)
		{
			// IsAny is tested before IsLocal, so a node with both flags set gets the any-host
			// tooltip.
			if (hostBrowseNode.IsAny)
			{
				return Resource1.HostNodePresentation_GetContent_Tooltip_Any;
			}
			if (hostBrowseNode.IsLocal)
			{
				return Resource1.HostNodePresentation_GetContent_Tooltip_Local;
			}
			return Resource1.HostNodePresentation_GetContent_Tooltip_Specific;
		}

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

		// Test host reachability, providing that the specific host is known
		var hostBrowseNode = nodePathAsList.LastOrDefault() as HostBrowseNode;
		// The any-host node gets no menu item at all, while a specific host with an empty name
		// gets a disabled item. The handler captures the node and reads HostName only when
		// clicked.
		if (hostBrowseNode != null && !hostBrowseNode.IsAny)
		{
			var pingMenuItem = new ToolStripMenuItem(
				Resource1.PingHostTestMenuItemText,
				null,
				(sender, args) => OnPingHostTestClick(hostBrowseNode))
				{ Enabled = !string.IsNullOrEmpty(hostBrowseNode.HostName) };
			result.Add(pingMenuItem);
		}

		// Done
		return result;
	}

	public string GetCreateNodeNameHint(object parentNode, Type type)
	{
		#region Require
		Always.RequiresNotNull(parentNode, "parentNode");
		Always.RequiresNotNull(type, "type");
		#endregion

		// Exact type match, so a subclass of HostBrowseNode gets no hint.
		if (type == typeof(HostBrowseNode))
		{
			return "Enter name of the host (computer). A fully-qualified domain name (FQDN) or IP address can be used as well.";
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

	public object GetDefaultBranchFilter(object parentNode)
	{
		#region Require
		Always.RequiresNotNull(parentNode, "parentNode");
		#endregion

		return null;
	}

	public object GetDefaultLeafFilter(object parentNode)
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

		var hostBrowseNode = nodePathAsList.LastOrDefault() as HostBrowseNode;
		if (hostBrowseNode != null)
		{
			// Delegates to the protected overload, so a subclass can change the labels in one
			// place.
			return this.GetDisplayName(hostBrowseNode);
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

	public string GetTypeName(Type type)
	{
		#region Require
		Always.RequiresNotNull(type, "type");
		#endregion

		// Exact type match, as in GetCreateNodeNameHint.
		if (type == typeof(HostBrowseNode))
		{
			return Resource1.HostNodePresentation_GetTypeName_Host;
		}
		return null;
	}

	public string GetInfoText(object node)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		#endregion

		var hostBrowseNode = node as HostBrowseNode;
		if (hostBrowseNode != null)
		{
			return HostBrowseNodeContent.GetRichText(hostBrowseNode, this.PresentationScheme);
		}

		return null;
	}

	public IEnumerable<Guid?> GetNodeIconGuids(object node)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		#endregion

		return Enumerable.Empty<Guid?>();
	}

	public IEnumerable<Guid> GetTypeColumns(Type type)
	{
		#region Require
		Always.RequiresNotNull(type, "type");
		#endregion

		return Enumerable.Empty<Guid>();
	}

	public IEnumerable<Guid> GetTypeIconGuids(Type type)
	{
		#region Require
		Always.RequiresNotNull(type, "type");
		#endregion

		// Unlike GetTypeName, this also gives the host icon to subclasses.
		if (type.IsSameOrSubclassOf(typeof(HostBrowseNode)))
		{
			return new Guid[] { HostIconGuid };
		}

		return Enumerable.Empty<Guid>();
	}

	public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
	{
		#region Require
		Always.RequiresNotNull(node, "node");
		Always.RequiresNotNull(nodeStyle, "nodeStyle");
		#endregion

		var hostBrowseNode = node as HostBrowseNode;
		if (hostBrowseNode != null)
		{
			// Special nodes get SpecialNodeColor and true. Other host nodes keep their style and
			// return false, as does any non-host node.
			if (this.IsSpecialNode(hostBrowseNode))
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
		#region Require
		Always.RequiresNotNull(node, "node");
		#endregion
	}

	public void NodeEdited(object node, object oldNode)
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
			Always.RequiresNotNull(value, "value");
			#endregion

			this._presentationScheme = value;
		}
	}
	#endregion

	#region Public Properties affecting presentation
	/// <summary>
	/// A fixed maroon with no setter, read on every ModifyNodeStyle call.
	/// </summary>
	public static Color SpecialNodeColor
	{
		get { return Color.Maroon; }
	}
	#endregion

	#region Protected Virtual Methods
	[NotNull]
	[LocalizationRequired]
	protected virtual string GetDisplayName([NotNull] HostBrowseNode hostBrowseNode)
	{
		#region Require
		Always.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
		#endregion

		// IsAny wins over IsLocal, matching the tooltip order in GetContent.
		if (hostBrowseNode.IsAny)
		{
			return Resource1.HostNodePresentation_GetDisplayName_AnyHost;
		}

		string hostName = hostBrowseNode.HostName;
		if (hostBrowseNode.IsLocal)
		{
			return (hostName == "localhost" ?
				Resource1.HostNodePresentation_GetDisplayName_LocalHost_Default :
				String.Format(CultureInfo.CurrentCulture,
				Resource1.HostNodePresentation_GetDisplayName_LocalHost_Other, hostName));
		}

		// Specific, non-local hosts show their name unchanged.
		return hostName;
	}

	protected virtual bool IsSpecialNode([NotNull] HostBrowseNode hostBrowseNode)
	{
		#region Require
		Always.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
		#endregion

		// The same two flags that choose the special labels in GetDisplayName also choose the
		// colour.
		return hostBrowseNode.IsAny || hostBrowseNode.IsLocal;
	}
	#endregion

	#region Event Handling
	private static void OnPingHostTestClick([NotNull] HostBrowseNode hostBrowseNode)
	{
		// Reached only from the menu item, which is disabled when HostName is null or empty.
		CommonUtilities.PingTest(hostBrowseNode.HostName, true);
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
