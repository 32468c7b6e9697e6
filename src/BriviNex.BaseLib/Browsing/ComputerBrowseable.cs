using System.Linq;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Network.Management;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable of the computers in the network. Under the network (any parent node) or under a
/// <see cref="NetworkDomainBrowseNode"/>, its leaves are the <see cref="ComputerBrowseNode"/>s of the computers
/// that the network management client enumerates; it has no branches.
/// </summary>
[ComVisible(false)]
public class ComputerBrowseable : IBrowseable
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="networkManagementClient">The client that enumerates the computers in the network.</param>
	public ComputerBrowseable([NotNull] INetworkManagementClient networkManagementClient)
	{
		Always.RequiresNotNull(networkManagementClient, nameof(networkManagementClient));

		NetworkManagementClient = networkManagementClient;
	}

	/// <summary>
	/// The client that enumerates the computers in the network.
	/// </summary>
	[NotNull]
	public INetworkManagementClient NetworkManagementClient { get; }

	public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		branches = Enumerable.Empty<object>();
		exceptions = Enumerable.Empty<Exception>();
	}

	public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		// A domain node names the domain to enumerate; the network itself (an empty domain name, or any other
		// parent) means the primary domain.
		string domain = (parentNode as NetworkDomainBrowseNode)?.DomainName;
		if (string.IsNullOrEmpty(domain))
			domain = null;
		try
		{
			leaves = NetworkManagementClient.ServerEnum(ServerTypes.SV_TYPE_ALL, domain)
				.Where(serverInfo => !string.IsNullOrEmpty(serverInfo.Name))
				.Select(serverInfo => (object)new ComputerBrowseNode(new ComputerElement(serverInfo.Name)))
				.ToList();
			exceptions = Enumerable.Empty<Exception>();
		}
		catch (Exception exception)
		{
			// Enumeration failures are reported with the browse results, as the other browseables do.
			leaves = Enumerable.Empty<object>();
			exceptions = new[] { exception };
		}
	}

	public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
	{
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		if (type != typeof(ComputerBrowseNode))
		{
			node = null;
			exception = new NotSupportedException($"Node of type \"{type}\" cannot be created by the computer browseable.");
			return;
		}
		node = new ComputerBrowseNode(name);
		exception = null;
	}

	public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) => new[] { typeof(ComputerBrowseNode) };

	public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		// Enumerating the network is costly, so leaves are reported without checking.
		parentHasBranches = false;
		parentHasLeaves = true;
		exceptions = Enumerable.Empty<Exception>();
	}

	public void InvalidateCache(object parentNode)
	{
		// Nothing is cached.
	}

	public bool IsBranch(object parentNode, object node) => false;

	public bool IsLeaf(object parentNode, object node) => node is ComputerBrowseNode;

	public bool IsMyNode(object parentNode, object node) => node is ComputerBrowseNode;

	public bool IsSelectable(object parentNode, object node) => node is ComputerBrowseNode;

	public bool MatchNode(object parentNode, object nodeA, object nodeB) => Equals(nodeA, nodeB);

	public void NodeAdded(object parentNode, object node)
	{
	}
}
