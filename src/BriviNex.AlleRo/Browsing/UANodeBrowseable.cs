namespace BriviNex.EasyOpc.UA.Browsing
{
#region Using directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Diagnostics = BriviNex.BaseLib.Diagnostics;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.Browsing.Internal;
#endregion
	/// <summary>
	/// Browsing source for UA node elements.
	/// </summary>
	[ComVisible(false)]
	public class UANodeBrowseable : IBrowseable
	{
		#region Construction and Destruction
		/// <summary>
		/// Constructor.
		/// </summary>
		public UANodeBrowseable([NotNull] Func<IEasyUAClient> getClientFunction,
			[NotNull] Predicate<UANodeElement> branchPredicate, [NotNull] Predicate<UANodeElement> leafPredicate)
		{
			Diagnostics.Always.RequiresNotNull(getClientFunction, "getClientFunction");
			Diagnostics.Always.RequiresNotNull(branchPredicate, "branchPredicate");
			Diagnostics.Always.RequiresNotNull(leafPredicate, "leafPredicate");

			this.GetClientFunction = getClientFunction;
			this.EndpointNodeDescriptor = UAObjectIds.ObjectsFolder;
			this.BranchPredicate = branchPredicate;
			this.LeafPredicate = leafPredicate;
		}

		/// <summary>
		/// Constructor with the node at which an endpoint's address space is entered, and whether branches are browsed
		/// following the wide set of hierarchical references (for servers that organize their address space with other
		/// reference types than the standard ones).
		/// </summary>
		public UANodeBrowseable([NotNull] Func<IEasyUAClient> getClientFunction, [NotNull] UANodeDescriptor endpointNodeDescriptor,
			[NotNull] Predicate<UANodeElement> branchPredicate, [NotNull] Predicate<UANodeElement> leafPredicate,
			bool looseReferenceTypes)
			: this(getClientFunction, branchPredicate, leafPredicate)
		{
			Diagnostics.Always.RequiresNotNull(endpointNodeDescriptor, "endpointNodeDescriptor");

			this.EndpointNodeDescriptor = endpointNodeDescriptor;
			this.LooseReferenceTypes = looseReferenceTypes;
		}
		#endregion

		#region Private Static Methods
		[NotNull]
		private static UABrowseParameters GetBrowseParameters([CanBeNull] object nodeFilter, [NotNull] UABrowseParameters baseParameters)
		{
			// The copy keeps the removal below from changing the shared base parameters.
			var result = new UABrowseParameters(baseParameters);

			// If properties are to be hidden...
			var filter = nodeFilter as UANodeBrowseFilter;
			// A missing filter, or one of another type, keeps properties; only an explicit filter
			// with IncludeProperties off drops HasProperty references.
			if ((filter is object) && (!filter.IncludeProperties))
			{
				// ...remove properties from references
				result.ReferenceTypeIds.Remove(UAReferenceTypeIds.HasProperty);
			}
			return result;
		}

		// As UA address space is a graph, we need to treat endpoints specially, because there is just one "Objects" node.
		/// <summary>
		/// Returns descriptor of a UA endpoint, if the specified node represents one; null otherwise.
		/// </summary>
		[CanBeNull]
		private static UAEndpointDescriptor GetEndpointDescriptor([NotNull] object parentNode)
		{
			switch (parentNode)
			{
				case IUANodeBrowseNode uaNodeNode:
					return uaNodeNode.EndpointDescriptor;

				case IUAEndpointBrowseNode uaEndpointNode:
					// An endpoint with browse type None yields no descriptor, which makes
					// BrowseNodes return an empty list without calling the server.
					if (uaEndpointNode.EndpointBrowseType == UAEndpointBrowseType.None)
					{
						return null;
					}

					var discoveryElement = uaEndpointNode.DiscoveryElement;
					// A discovery element that is not a server stops browsing here; an endpoint
					// with no discovery element is still browsed.
					if ((discoveryElement is object) && !discoveryElement.ApplicationType.IsServer())
					{
						// This endpoint does not represent an OPC UA server, discover it by itself
						return null;
					}

					return uaEndpointNode.EndpointDescriptor;
			}

			// Nodes of any other type have no endpoint, so they never get UA children from this
			// source.
			return null;
		}

		private static bool HasChildren([NotNull] object parentNode)
		{
            // For UA node browse node with an element, special-case a property
            if (parentNode is IUANodeBrowseNode uaNodeBrowseNode)
			{
				var nodeElement = uaNodeBrowseNode.NodeElement;
				if (nodeElement is object)
				{
					// A property node reports no children, so BrowseNodes skips the server call
					// for it; any other element reports children.
					if (nodeElement.IsProperty())
					{
						return false;
					}
					return true;
				}
			}

			// In general, we just pretend that there is probably something
			return true;
		}
		#endregion


		#region Public Properties
		/// <summary>
		/// Gets or sets the branch predicate.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public Predicate<UANodeElement> BranchPredicate { get; private set; }

		/// <summary>
		/// Gets or sets the endpoint node descriptor.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public UANodeDescriptor EndpointNodeDescriptor { get; set; }

		/// <summary>
		/// Gets or sets the get client function.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public Func<IEasyUAClient> GetClientFunction { get; private set; }

		/// <summary>
		/// Gets or sets the leaf predicate.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public Predicate<UANodeElement> LeafPredicate { get; private set; }

		/// <summary>
		/// Whether branches are browsed following all hierarchical references (and their subtypes), not only those
		/// that the standard organizes objects and data variables with.
		/// </summary>
		public bool LooseReferenceTypes { get; set; }
		#endregion

		#region IBrowseable Members
		/// <summary>
		/// Browses for branch elements.
		/// </summary>
		public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
			out IEnumerable<Exception> exceptions)
		{
			Diagnostics.Always.RequiresNotNull(parentNode, "parentNode");

			var browseParameters = UABrowseParameters.Objects;
			// Branches take objects and data variables together, because a data variable can
			// itself have children in the UA address space.
			browseParameters.CombineWith(UABrowseParameters.DataVariables);
			if (this.LooseReferenceTypes)
			{
				browseParameters.ReferenceTypeIds.AddNew(UAReferenceTypeIds.HierarchicalReferences);
			}
			BrowseNodes(parentNode, GetBrowseParameters(nodeFilter, browseParameters), this.BranchPredicate, out branches, out exceptions);
		}

		/// <summary>
		/// Browses for leaf elements.
		/// </summary>
		public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
			out IEnumerable<Exception> exceptions)
		{
			Diagnostics.Always.RequiresNotNull(parentNode, "parentNode");

			// Leaves take variables only; the same node can therefore appear both as a branch and
			// as a leaf.
			BrowseNodes(parentNode, GetBrowseParameters(nodeFilter, UABrowseParameters.Variables), this.LeafPredicate, out leaves, out exceptions);
		}

		/// <summary>
		/// Creates a new node.
		/// </summary>
		public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
		{
			Diagnostics.Always.RequiresNotNull(parentNode, "parentNode");
			Diagnostics.Always.RequiresNotNull(type, "type");
			Diagnostics.Always.RequiresNotNull(name, "name");

			// This source is read-only: arguments are checked first, then any creation request
			// fails with ArgumentException.
			throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
				"Node of type '{0}' cannot be created by this OPC-UA node browseable.", type), "type");
		}

		/// <summary>
		/// Returns a collection of types of elements that can be added as branches under a node corresponding to the specified item.
		/// </summary>
		public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
		{
			Diagnostics.Always.RequiresNotNull(parentNode, "parentNode");
			return Enumerable.Empty<Type>();
		}

		/// <summary>
		/// Returns a collection of types of elements that can be added as leaves under a node corresponding to the specified item.
		/// </summary>
		public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
		{
			Diagnostics.Always.RequiresNotNull(parentNode, "parentNode");
			return Enumerable.Empty<Type>();
		}

		/// <summary>
		/// Returns an enumeration of node types present as child (branch or leaf) objects of the specified parent node.
		/// </summary>
		public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
		{
			Diagnostics.Always.RequiresNotNull(parentNode, "parentNode");

			// Leaves are always reported as possible; only the branch answer uses the property
			// special case.
			parentHasBranches = HasChildren(parentNode);	// Special-cases
			parentHasLeaves = true;
			exceptions = Enumerable.Empty<Exception>();
		}

		/// <summary>
		/// Invalidates child-node or node's self cache.
		/// </summary>
		/// <param name="parentNode">Parent node identification.</param>
		public void InvalidateCache(object parentNode)
		{
			Diagnostics.Always.RequiresNotNull(parentNode, "parentNode");
		}

		/// <summary>
		/// Indicates whether the specified (child) node can contain branches.
		/// </summary>
		/// <remarks>
		/// This method does not need to check for the actual presence of children.
		/// </remarks>
		public bool IsBranch(object parentNode, object node)
		{
			Diagnostics.Always.RequiresNotNull(node, "node");

			if (node is UANodeBrowseNode uaNodeBrowseNode)
			{
				var uaNodeElement = uaNodeBrowseNode.NodeElement;
				if (uaNodeElement is object)
				{
					// An element-bearing node is a branch only when the branch predicate accepts
					// it; a node without an element is assumed to be one.
					return this.BranchPredicate(uaNodeElement);
				}
			}

			// In general, we reply yes
			return true;
		}

		/// <summary>
		/// Indicates whether the specified (child) node can contain leaves.
		/// </summary>
		/// <remarks>
		/// This method does not need to check for the actual presence of children.
		/// </remarks>
		public bool IsLeaf(object parentNode, object node)
		{
			Diagnostics.Always.RequiresNotNull(node, "node");

			if (node is UANodeBrowseNode uaNodeBrowseNode)
			{
				var uaNodeElement = uaNodeBrowseNode.NodeElement;
				if (uaNodeElement is object)
				{
					return this.LeafPredicate(uaNodeElement);
				}
			}

			// In general, we reply yes
			return true;
		}

		/// <summary>
		/// Indicates whether the specified (child) node can be selected.
		/// </summary>
		public bool IsSelectable(object parentNode, object node)
		{
			Diagnostics.Always.RequiresNotNull(node, "node");

			return true;
		}

		/// <summary>
		/// Determines whether the node comes from this browseable (it is its branch or leaf).
		/// </summary>
		public bool IsMyNode(object parentNode, object node)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(node, nameof(node));
			return IsLeaf(parentNode, node) || IsBranch(parentNode, node);
		}

		/// <summary>
		/// Notifies this browseable that a child node has been added; its nodes are not of dynamic character.
		/// </summary>
		public void NodeAdded(object parentNode, object node)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(node, nameof(node));
		}

		/// <summary>
		/// Determines whether two nodes are the same.
		/// </summary>
		public bool MatchNode(object parentNode, object nodeA, object nodeB)
		{
			Diagnostics.Always.RequiresNotNull(nodeA, "nodeA");
			Diagnostics.Always.RequiresNotNull(nodeB, "nodeB");

			// Let the node's own method do the job.
			var browseNodeA = nodeA as UANodeBrowseNode;
			var browseNodeB = nodeB as UANodeBrowseNode;
			// Only two UA node browse nodes can match; any other pair gives false, even when both
			// are the same object.
			return (browseNodeA != null) && (browseNodeB != null) &&
				browseNodeA.NodeDescriptor.Match(browseNodeB.NodeDescriptor);
		}
		#endregion

		private void BrowseNodes([NotNull] object parentNode, [NotNull] UABrowseParameters browseParameters,
			[NotNull] Predicate<UANodeElement> nodePredicate, [NotNull] out IEnumerable<object> leaves,
			[NotNull] out IEnumerable<Exception> exceptions)
		{
			leaves = Enumerable.Empty<object>();
			exceptions = Enumerable.Empty<Exception>();

			// The checks run from cheapest to dearest, and each early return leaves empty results
			// with no exceptions.
			if (!HasChildren(parentNode))
			{
				return;
			}

			var endpointDescriptor = GetEndpointDescriptor(parentNode);
			if (endpointDescriptor == null)
			{
				return;
			}

			// An endpoint node starts at EndpointNodeDescriptor (by default the Objects folder),
			// because the address space is a graph with one Objects node per server.
			var parentNodeDescriptor = this.GetParentNodeDescriptor(parentNode);
			if (parentNodeDescriptor == null)
			{
				return;
			}

			// Browse
			var easyUAClient = this.GetClientFunction.Invoke();
			UANodeElementCollection nodeElements;
			try
			{
				nodeElements = easyUAClient.Browse(endpointDescriptor, parentNodeDescriptor, browseParameters);
			}
			catch (UAException exception)
			{
				// Only UAException is turned into a BrowseException result; other exceptions
				// propagate to the caller.
				exceptions = new List<Exception>
				{
					new BrowseException(Resource1.ProblemBrowsingUANodes, exception)
				};
				return;
			}

			// Filter nodes and return
			leaves = from nodeElement in nodeElements where nodePredicate(nodeElement) select new UANodeBrowseNode(endpointDescriptor, nodeElement);
		}

		/// <summary>
		/// When the node is an endpoint node, returns a (preset) descriptor for the ultimately parent node, as determined 
		/// by this object; null otherwise.
		/// </summary>
		[CanBeNull]
		private UANodeDescriptor GetParentNodeDescriptor([NotNull] object parentNode)
		{
			switch (parentNode)
			{
				case IUANodeBrowseNode uaNodeNode:
					return uaNodeNode.NodeDescriptor;

				case IUAEndpointBrowseNode uaEndpointNode:
					return this.EndpointNodeDescriptor;
			}

			return null;
		}

		#region Object Invariant
		/// <summary>
		/// Object invariant.
		/// </summary>
		[UsedImplicitly]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1811:AvoidUncalledPrivateCode", Justification = "Only Code Contracts use it.")]
		private void ObjectInvariant()
		{
		}
		#endregion
	}
}
