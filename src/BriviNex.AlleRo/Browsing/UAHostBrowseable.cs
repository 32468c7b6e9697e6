namespace BriviNex.EasyOpc.UA.Browsing
{
#region Using directives

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Annotations = JetBrains.Annotations;
using Diagnostics = BriviNex.BaseLib.Diagnostics;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Network.Management;

using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Browsing.Internal;

#endregion

	/// <summary>
	/// Browsing source for the UA host domain elements.</summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class UAHostBrowseable : DelegatingBrowseable
	{
		#region Construction and Destruction
		/// <summary>
		/// Constructor.</summary>
		/// <param name="networkManagementClient">
		/// Network management client object to be used to enumerate the nodes under this client.</param>
		/// <param name="showAnyHost">
		/// Whether "any host" should be included in the nodes.</param>
		/// <param name="endpointBrowseType">
		/// Determines whether UA endpoints are added under UA host nodes.</param>
		public UAHostBrowseable([Annotations.NotNull] INetworkManagementClient networkManagementClient,
			bool showAnyHost, UAEndpointBrowseType endpointBrowseType) :
			base(CreateBaseBrowseable(Diagnostics.Always.PassThroughNonNull(networkManagementClient,
			"networkManagementClient"), showAnyHost, endpointBrowseType))
		{
			// The base browseable is fully built before this runs, so these properties are set
			// only after the constructor's argument check has passed.
			this.NetworkManagementClient = networkManagementClient;
			this.EndpointBrowseType = endpointBrowseType;
		}
		#endregion

		#region Protected and Private Methods
		/// <summary>
		/// The chain is computers, then hosts, then optionally "any host", then UA hosts; each
		/// wrapper sees the output of the one inside it.
		/// </summary>
		[Annotations.NotNull]
		private static IBrowseable CreateBaseBrowseable(
			[Annotations.NotNull] INetworkManagementClient networkManagementClient,
			bool showAnyHost, UAEndpointBrowseType endpointBrowseType)
		{
			// Create the main browseable based on computers
			IBrowseable browseable = new HostFromComputerBrowseable(
				// Use Network browser to browse for computers
				new ComputerBrowseable(networkManagementClient));
			// With showAnyHost set, the "any host" entry is wrapped around the computer list
			// before the UA host transform, so it is transformed like every other host.
			if (showAnyHost)
			{
				// Add "Any host" host to start of list
				browseable = new AddAnyHostBrowseable(browseable);
			}
			// Transform nodes to UA hosts
			return new ObjectTransformerBrowseable(browseable, new UAHostToHostBrowseNodeTransformer { EndpointBrowseType = endpointBrowseType });
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Network management client object used to enumerate the nodes.</summary>
		[Annotations.NotNull]
		public INetworkManagementClient NetworkManagementClient { get; private set; }

		/// <summary>
		/// Determines whether UA endpoints are added under UA host nodes.</summary>
		public UAEndpointBrowseType EndpointBrowseType { get; private set; }
		#endregion

		#region Interface BriviNex.BaseLib.Browsing.IBrowseable
		/// <summary>
		/// Browses for leaves.</summary>
		/// <param name="parentNode">See <see cref="IBrowseable.BrowseLeaves"/>.</param>
		/// <param name="nodeFilter">See <see cref="IBrowseable.BrowseLeaves"/>.</param>
		/// <param name="leaves">See <see cref="IBrowseable.BrowseLeaves"/>.</param>
		/// <param name="exceptions">See <see cref="IBrowseable.BrowseLeaves"/>.</param>
		public override void BrowseLeaves(Object parentNode, Object nodeFilter, out IEnumerable<Object> leaves, out IEnumerable<Exception> exceptions)
		{
			Diagnostics.Always.RequiresNotNull(parentNode, "parentNode");

			// Let base do the job
			IEnumerable<Object> baseLeaves;
			// Exceptions from the base browse pass through unchanged; only the leaf list is
			// extended below.
			base.BrowseLeaves(parentNode, nodeFilter, out baseLeaves, out exceptions);

			// When parent is not a "network domain" node...
			if (!(parentNode is NetworkDomainBrowseNode))
			{
				// ...let's add the demo host to the list.
				leaves = baseLeaves.AppendOne(new UAHostBrowseNode("uaserver.example")
				{ EndpointBrowseType = this.EndpointBrowseType });
			}
			else
			{
				// Under a network domain node only the computers found there are listed, so the
				// demo host is not repeated in every domain.
				leaves = baseLeaves;
			}
		}
		#endregion Interface BriviNex.BaseLib.Browsing.IBrowseable

		public override bool MatchNode(object parentNode, object nodeA, object nodeB)
		{
			Diagnostics.Always.RequiresNotNull(nodeA, "nodeA");
			Diagnostics.Always.RequiresNotNull(nodeB, "nodeB");

			// Prevent reverse match of UA LDS and UA host nodes
			var isUaLdsA = (nodeA is UALdsBrowseNode);
			var isUaLdsB = (nodeB is UALdsBrowseNode);
			// Two LDS nodes of different concrete types never match, even when the base would say
			// they do; nodes of the same type still go to the base.
			if (isUaLdsA && isUaLdsB && nodeA.GetType() != nodeB.GetType())
			{
				return false;
			}

			// Any pair where at least one node is not an LDS node is decided by the base alone.
			return base.MatchNode(parentNode, nodeA, nodeB);
		}


		/// <summary>
		/// Object invariant.</summary>
		[Annotations.UsedImplicitly]
		private void ObjectInvariant()
		{
		}
	}
}
