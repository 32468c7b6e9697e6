/*
 * Supplies browse-tree presentation for OPC server nodes: display names, editing text, icons,
 * styling, rich info text and a troubleshooting context menu. Each path-based method materializes
 * the node path once and works on its last element. GetInfoText uses the PresentationScheme, which
 * the constructor creates and callers may replace. Context-menu handlers capture the node and the
 * host, and when clicked they run the ping, TCP connect or duplicate actions through the host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Net.Sockets;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.Forms.Browsing.Internal
{
	#region Class declaration

	[GeneratedTestCategory("OpcClassic")]
	internal class ServerNodePresentation : INodePresentation
	{
		#region Constructor

		public ServerNodePresentation()
		{
			_presentationScheme = new PresentationScheme();
		}

		#endregion // Constructor

		#region Private Methods

		private static readonly Guid ServerIconGuid = new Guid("{CA7900CE-FED4-4714-8CEE-E81DBBBFECA4}");

		/// <summary>
		/// Builds a path equal to the original with its last element replaced by the duplicate, so
		/// the copy lands under the same parent, then asks the host to add it as a manual node.
		/// </summary>
		private static void OnDuplicateServerNodeClick(
			[NotNull] IServerBrowseNode endpointBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost,
			[NotNull] IEnumerable<object> nodePath)
		{
			var newServerBrowseNode = endpointBrowseNode.Duplicate();
			var newNodePath = nodePath.TakeAllButLast().AppendOne(newServerBrowseNode);
			browsePresentationHost.AddManualNode(newNodePath, true);
		}

		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public PresentationScheme PresentationScheme
		{
			get => _presentationScheme;
			// Null is rejected, so GetInfoText never receives a null scheme.
			set => _presentationScheme = Check.PassThroughNonNull(value, nameof(value));
		}

		[NotNull]
		private PresentationScheme _presentationScheme;

		public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
		{
			// No node is ever created here: for any input both outputs are cleared and false is
			// returned.
			nodeCreated = null;
			shouldAutoExpand = false;
			return false;
		}

		public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
		{
			var oldNodePathList = (oldNodePath as IList<object>) ?? oldNodePath.ToList();
			newNode = null;
			// Only the concrete ServerBrowseNode type is accepted, and editing succeeds only when
			// it has a server element; newNode stays null in every case.
			var serverBrowseNode = oldNodePathList.LastOrDefault() as ServerBrowseNode;
			if (serverBrowseNode == null)
				return false;

			return serverBrowseNode.ServerElement != null;
		}

		public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
		{
			// ServerIconGuid is the only GUID this class hands out (see GetTypeIconGuids), so any
			// other GUID is treated as an error and raised with a fixed error id.
			if (iconGuid == ServerIconGuid)
				return new BrowseStateIcon[] { Resources.Wheel };
			throw new ArgumentException(Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid))
				.SetErrorId("BriviNex.{EB423302}");
		}

		public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
		{
			return null;
		}

		public IEnumerable<Guid> GetColumnsForParent(object parentNode)
		{
			return Array.Empty<Guid>();
		}

		public string GetContent(object node, Guid columnGuid)
		{
			return null;
		}

		private static bool HasDescription([NotNull] IServerBrowseNode serverBrowseNode)
		{
			// A description counts only when the server element exists and its Description is not
			// empty; GetDisplayName and ModifyNodeStyle both branch on this.
			return (serverBrowseNode.ServerElement != null) && (!serverBrowseNode.ServerElement.Description.IsEmpty());
		}

		private static void OnPingComputerTestClick([NotNull] IServerBrowseNode serverBrowseNode, [NotNull] IBrowsePresentationHost browsePresentationHost)
		{
			var interactionProvider = browsePresentationHost.ServiceProvider.GetService<IInteractionProvider>();
			// If the host has no interaction provider registered, the click does nothing;
			// GetService returns null instead of throwing when the service is missing.
			if (interactionProvider == null)
				return;
			var machineName = serverBrowseNode.ServerDescriptor.MachineName;
			PingUtilities.PingTest(interactionProvider, browsePresentationHost.ServiceProvider, machineName, true);
		}

		private static void OnTcpConnectTestClick([NotNull] IServerBrowseNode serverBrowseNode, [NotNull] IBrowsePresentationHost browsePresentationHost)
		{
			var interactionProvider = browsePresentationHost.ServiceProvider.GetService<IInteractionProvider>();
			if (interactionProvider == null)
				return;
			var hostName = serverBrowseNode.ServerDescriptor.Host;
			var port = serverBrowseNode.ServerDescriptor.Port;
			TcpClientUtilities.TcpConnectTest(interactionProvider, browsePresentationHost.ServiceProvider, hostName, port, true);
		}

		public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
		{
			// The path is materialized once because the duplicate handler captures this list and
			// uses it later, when the item is clicked.
			var nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();

			var items = new List<ToolStripItem>();
			// The generic node view gets no server items, and neither does a path whose last node
			// is not a server node; both return an empty list.
			if (view.HasFlag(BrowseNodesFormViews.NodeGeneric))
				return items;

			var lastNode = nodePathList.LastOrDefault();
			if (!(lastNode is IServerBrowseNode serverBrowseNode))
				return items;

			{
				var label = new ToolStripLabel("Troubleshooting:");
				label.Font = new Font(label.Font, FontStyle.Bold);
				items.Add(label);

				{
					EventHandler onPingComputerTestClick = (_, _) => OnPingComputerTestClick(serverBrowseNode, browsePresentationHost);
					var menuItem = new ToolStripMenuItem("Ping Computer Test", new Icon(Resource1.if_ping_pong_310315, 16, 16).ToBitmap(), onPingComputerTestClick);
					// Ping needs a machine name, so an empty or null one disables the item.
					menuItem.Enabled = !string.IsNullOrEmpty(serverBrowseNode.ServerDescriptor.MachineName);
					items.Add(menuItem);
				}
				{
					EventHandler onTcpConnectTestClick = (_, _) => OnTcpConnectTestClick(serverBrowseNode, browsePresentationHost);
					var menuItem = new ToolStripMenuItem("TCP Connect Test", Resource1.Oxygen_Icons_org_Oxygen_Actions_network_connect.ToBitmap(), onTcpConnectTestClick);
					// The item is enabled only for a non-null host and a port within the TCP range
					// 0 to 65535; a port of 70000 or -1, for example, leaves it disabled.
					menuItem.Enabled = ((serverBrowseNode.ServerDescriptor?.Host != null) && ((serverBrowseNode.ServerDescriptor.Port >= 0) && (serverBrowseNode.ServerDescriptor.Port <= 65535)));
					menuItem.ToolTipText = "Tests whether a TCP connection can be established to the specified host and port";
					items.Add(menuItem);
				}
				items.AddSeparator();
				{
					EventHandler onDuplicateServerNodeClick = (_, _) => OnDuplicateServerNodeClick(serverBrowseNode, browsePresentationHost, nodePathList);
					items.Add(new ToolStripMenuItem(Resource1.ServerNodePresentation_GetContextMenuItems_DuplicateServerNode, image: null, onDuplicateServerNodeClick));
				}
			}

			return items;
		}

		public string GetCreateNodeNameHint(object parentNode, Type type)
		{
			// Compared with ==, so only the exact ServerBrowseNode type gets this hint, not its
			// subclasses.
			if (type == typeof(ServerBrowseNode))
				return "Enter the server class, i.e. its ProgID or {CLSID}, or enter the server's URL.";
			return null;
		}

		public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
		{
			dataObject = null;
			return false;
		}

		public object GetDefaultBranchFilter(object parentNode)
		{
			return null;
		}

		public object GetDefaultLeafFilter(object parentNode)
		{
			return null;
		}

		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			var nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();

			var serverBrowseNode = nodePathList.LastOrDefault() as IServerBrowseNode;
			if (serverBrowseNode == null)
				return null;

			var serverDescriptor = serverBrowseNode.ServerDescriptor;
			// A view value of 0 means no view flags are set: Classic servers show their server
			// program and all others show their URL.
			if (view == 0)
			{
				// Tree view mode: Keep it minimalistic
				if (serverDescriptor.Technology == OpcTechnologies.Classic)
					return serverDescriptor.ServerProgram;
				return serverDescriptor.UrlString;
			}

			if (HasDescription(serverBrowseNode))
			{
				// There is a description of the OPC Server, use that.
				return serverBrowseNode.ServerElement!.Description;
			}

			// Finds the nearest computer node in the path; the predicate ensures the cast either
			// succeeds or yields null.
			var machineBrowseNode = (ComputerBrowseNode)nodePathList.LastOrDefault(o => o is ComputerBrowseNode);

			// Prefer the ServerProgram for COM-based servers reachable by DCOM
			if ((serverDescriptor.Technology == OpcTechnologies.Classic) && (machineBrowseNode != null))
			{
				return serverDescriptor.ServerProgram;
			}

			// This is the fallback for non-Classic servers and for Classic servers with no
			// computer node in their path.
			return serverDescriptor.UrlString;
		}

		public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
		{
			string displayNameArg = null;
			// Only the server icon has a legend entry, with category "OPC Classic" and an empty
			// description; any other GUID clears all outputs and returns false.
			if (iconGuid == ServerIconGuid)
				displayNameArg = "Server";
			if (displayNameArg != null)
			{
				category = "OPC Classic";
				displayName = displayNameArg;
				description = "";
				return true;
			}
			category = null;
			displayName = null;
			description = null;
			return false;
		}

		public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
		{
			var parentNodePathList = (parentNodePath as IList<object>) ?? parentNodePath.ToList();
			// Applies to ServerBrowseNode and its subclasses; for any other type the method
			// returns false and leaves the ref arguments unchanged.
			if (type.IsSameOrSubclassOf(typeof(ServerBrowseNode)))
			{
				if (node == null)
				{
					// A null node means a new server is being entered; Last throws
					// InvalidOperationException if the parent path is empty.
					var parentBrowseNode = parentNodePathList.Last() as OpcComputerBrowseNode;
					if ((parentBrowseNode != null) && (parentBrowseNode.Technologies == OpcTechnologies.Xml))
					{
						// Initialize with the URL schema of the XML-DA Server Discovery service.
						var scheme = "http";
						text = scheme + "://" + parentBrowseNode.MachineName;
						selectionStart = 0;
						selectionLength = scheme.Length;
						return true;
					}
				}
				if (node is IServerBrowseNode serverBrowseNode)
				{
					var serverDescriptor = serverBrowseNode.ServerDescriptor;
					// True when the descriptor differs from one built from its server program
					// alone; such a server is edited through its URL.
					if (new ServerDescriptor(serverDescriptor.ServerProgram) != serverDescriptor)
					{
						text = serverDescriptor.UrlString;
						selectionLength = text.IndexOf(':');
						return true;
					}
				}
			}
			return false;
		}

		public string GetTypeName(Type type)
		{
			if (type == typeof(ServerBrowseNode))
				return Resource1.ServerNodePresentation_GetTypeName_ServerBrowseNode;
			return null;
		}

		public string GetInfoText(object node)
		{
			var serverBrowseNode = node as ServerBrowseNode;
			if (serverBrowseNode != null)
				return ServerBrowseNodeContent.GetRichText(serverBrowseNode, this.PresentationScheme);

			return null;
		}

		public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
		{
			return Array.Empty<Guid?>();
		}

		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			return Array.Empty<Guid>();
		}

		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			// Subclasses of ServerBrowseNode share the single server icon, the one
			// GetBrowseStateIcons resolves.
			if (type.IsSameOrSubclassOf(typeof(ServerBrowseNode)))
				return new[] { ServerIconGuid, };
			return Array.Empty<Guid>();
		}

		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			var serverBrowseNode = node as IServerBrowseNode;
			if (serverBrowseNode != null)
			{
				// Servers without a description are drawn in blue monospace at the existing font
				// size, since their display name is then a program name or URL; true reports that
				// the style changed.
				if (!HasDescription(serverBrowseNode))
				{
					nodeStyle.Color = Color.Blue;
					nodeStyle.Font = new Font(FontFamily.GenericMonospace, nodeStyle.Font.Size);
					return true;
				}
			}
			// False leaves servers that have a description, and all non-server nodes, in their
			// default style.
			return false;
		}

		public void NodeCreated(object node)
		{
		}

		public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
		{
			var oldNodePathList = (oldNodePath as IList<object>) ?? oldNodePath.ToList();
		}

		public bool ShouldAutoExpand(IEnumerable<object> nodePath)
		{
			var nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();
			return false;
		}
		#endregion

		#region Invariant and assertions

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
		#endregion

	}

	#endregion // Class declaration
}
