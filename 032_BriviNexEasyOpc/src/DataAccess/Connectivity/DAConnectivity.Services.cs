/*
 * Implements the point services that DAConnectivity returns from GetService: browsing, creating
 * points and parameter objects, and reading, subscribing and writing. Each service reaches its
 * owning connectivity through InnerService and reads shared state from it: the lazily created
 * client via GetLicensedClient, the network management client, and the three item parameter
 * templates. Item points and property points can be browsed, created, read and subscribed; writing
 * accepts item points only. Type queries for an unsupported point type end in ArgumentException.
 * The reader, subscriber and writer factories turn a licensing failure into a failing object that
 * reports the exception through result arguments.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.DataAccess.Connectivity.Internal;

using IObjectFactoryService = BriviNex.BaseLib.Composition.IObjectFactoryService;

#endregion


public sealed partial class DAConnectivity
	{
		/// <summary>
		/// Maps DA points to node paths in a browse tree and back, and builds that tree. The tree
		/// runs from network domains through computers and OPC Data Access servers down to DA nodes
		/// and their properties.
		/// </summary>
		[Description("Provides point connectivity to OPC Data Access (COM-based) and OPC XML-DA servers.")]
		[DisplayName("OPC Data Access and XML-DA")]
		[Facet("BriviNex.EasyOpc.DataAccess.Forms.Connectivity.DABrowsePointServiceNodePresentation, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "BriviNex.BaseLib.Forms.Browsing.INodePresentation, BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
		[SuppressMessage("BriviNex.VSI", "CX5208:ToolboxBitmapImpliesDesignable")]
		[ToolboxBitmap(typeof(DAConnectivity))]
		private class BrowsePointService :
			InnerService,
			IBrowsePointService
		{
			public BrowsePointService([NotNull] DAConnectivity connectivity)
				: base(connectivity)
			{
				ContractUtils.RequiresNotNull(connectivity, "connectivity");
			}

			/// <summary>
			/// Any node implementing IDANodeBrowseNode counts here; PointFromNodePath uses this
			/// test to find the node an item point is built from, and the node must not be null.
			/// </summary>
			private static bool IsItemNode([NotNull] object node)
			{
				ContractUtils.RequiresNotNull(node, "node");
				return node is IDANodeBrowseNode;
			}

			/// <summary>
			/// Property nodes are told apart only by the IDAPropertyBrowseNode interface;
			/// PointFromNodePath checks for them first, so a property node beats any DA node in the
			/// same path.
			/// </summary>
			private static bool IsPropertyNode([NotNull] object node)
			{
				ContractUtils.RequiresNotNull(node, "node");
				return node is IDAPropertyBrowseNode;
			}

			#region IBrowsePointService implementation

			/// <summary>
			/// Must match the point types that NodePathFromPoint and PointFromNodePath can handle:
			/// item and property points.
			/// </summary>
			public bool Supports(Type pointType)
			{
				return pointType == typeof(DAItemPoint)
					|| pointType == typeof(DAPropertyPoint);
			}

			/// <summary>
			/// Creates an object that can browse data access servers and their PointDataSource items on a computer or computers in a network.
			/// </summary>
			/// <param name="rootNode">Root node (representing a computer) to start the browsing with.</param>
			/// <returns></returns>
			[Throws(typeof(LicensingException))]
			public IBrowseable CreateBrowseable(object rootNode)
			{
				// This browseable only allows browsing in the data access address space
				var daBrowseable = new DANodeBrowseable(Connectivity.GetLicensedClient);

				// Prepare browseable for obtaining data access branches (as opposed to leaves)
				var daBrowseableExtended = daBrowseable.LeavesToBranches(new[] { typeof(IDANodeBrowseNode) }, true, true);

				// This browseable only allows browsing the OPC data access servers
				var serverBrowseable = new ServerBrowseable(ServerFamilies.OpcDataAccess, Connectivity.GetLicensedClient, null);

				// Prepare browseable for obtaining server branches (as opposed to leaves)
				var serverBrowseableExtended = serverBrowseable.LeavesToBranches(new[] { typeof(IServerBrowseNode) }, false, true);

				// This browseable only allows browsing the computers in the network
				IBrowseable computerBrowseable = new ComputerBrowseable(Connectivity._networkManagementClient);

				// By subassociation, we augment the computer node with the "Local computer" node
				var extraComputerBrowseable = new AddAnyComputerBrowseable(computerBrowseable);

				// Prepare browseable for obtaining computer branches (as opposed to leaves)
				var computerBrowseableExtended = extraComputerBrowseable.LeavesToBranches(new[] { typeof(ComputerBrowseNode) }, false, true);

				// Create a composite browseable
				var result = new CompositeBrowseable()
					.Associate(typeof(IDANodeBrowseNode), new DAPropertyBrowseable(Connectivity.GetLicensedClient))
					.Associate(typeof(IServerBrowseNode), daBrowseableExtended)
					.Associate(typeof(IDANodeBrowseNode), daBrowseableExtended)
					.Associate(typeof(ComputerBrowseNode), serverBrowseableExtended)
					.Associate(typeof(NetworkDomainBrowseNode), computerBrowseableExtended)
					.Extend(rootNode, computerBrowseableExtended);

				// The composite covers the levels network domain, computer, server, DA node and
				// property. IDANodeBrowseNode is associated twice: once with the property
				// browseable and once with the extended DA node browseable, so a DA node is linked
				// to both its properties and its child nodes. The given rootNode is extended with
				// the computer level as its starting point.
				return result;
			}

			/// <summary>
			/// A node counts as a point node when it is a DA node or a property node, the same two
			/// kinds PointFromNodePath can turn back into a point.
			/// </summary>
			public bool IsPointNode(object node)
			{
				return IsItemNode(node) || IsPropertyNode(node);
			}

			/// <summary>
			/// Builds the path top-down: computer, server, then the DA nodes of the point's browse
			/// path, and a final property node for property points. It returns early wherever a
			/// descriptor is null.
			/// </summary>
			IEnumerable<object> IBrowsePointService.NodePathFromPoint(object point)
			{
				// The explicit cast throws InvalidCastException for a non-DAPoint argument, while
				// a null point passes through and is handled by the server check below.
				var point2 = (DAPoint)point;

				var resultNodePath = new List<object>();

				ServerDescriptor serverDescriptor = point2 == null ? null : point2.ServerDescriptor;
				// With no point or no usable server descriptor, the returned path has exactly one
				// element, a computer node for all OPC technologies.
				if (serverDescriptor == null || serverDescriptor.IsNull)
				{
					// Empty server descriptor or null descriptor, add the "me" node
					resultNodePath.Add(new OpcComputerBrowseNode("", OpcTechnologies.All));
					return resultNodePath;
				}

				// Create server nodes
				resultNodePath.Add(new OpcComputerBrowseNode(serverDescriptor));
				// From here on every path starts with a computer node and a server node built from
				// the same server descriptor, so item and property paths have at least two
				// elements.
				resultNodePath.Add(new ServerBrowseNode(serverDescriptor));

				var itemPoint = point as DAItemPoint;
				if (itemPoint != null)
				{
					DAItemDescriptor itemDescriptor = itemPoint.ItemDescriptor;
					if (itemDescriptor.IsNull)
					{
						// Null item descriptor; the node path ends here
						return resultNodePath;
					}

					// Example: an item whose browse path has names A and B yields computer,
					// server, then the DANodeBrowseNodes that MakePathElements creates from A and
					// B. Each of those nodes takes the element as both its node arguments. Without
					// a browse path, a single node is built from the item descriptor, giving
					// exactly three elements.
					BrowsePath browsePath = itemDescriptor.BrowsePath;
					if (browsePath != null)
						resultNodePath.AddRange(
							from element in DANodeElement.MakePathElements(browsePath.BrowseNames)
							select new DANodeBrowseNode(serverDescriptor, element, element));
					else
						resultNodePath.Add(new DANodeBrowseNode(serverDescriptor, itemDescriptor));
					// Done
					return resultNodePath;
				}

				var propertyPoint = point as DAPropertyPoint;
				if (propertyPoint != null)
				{
					DANodeDescriptor nodeDescriptor = propertyPoint.NodeDescriptor;
					if (nodeDescriptor.IsNull)
					{
						// Null node descriptor; the node path ends here
						return resultNodePath;
					}

					// The property's owning node is placed in the path the same way as an item: by
					// browse path when there is one, otherwise as one node from the node
					// descriptor.
					var browsePath = nodeDescriptor.BrowsePath;
					if (browsePath != null)
						resultNodePath.AddRange(
							from element in DANodeElement.MakePathElements(browsePath.BrowseNames)
							select new DANodeBrowseNode(serverDescriptor, element, element));
					else
						resultNodePath.Add(new DANodeBrowseNode(serverDescriptor, nodeDescriptor));

					// Add property browse node (if there is a property descriptor)
					DAPropertyDescriptor propertyDescriptor = propertyPoint.PropertyDescriptor;
					// A null property descriptor leaves a path that ends at the node, the same
					// shape an item point would give.
					if (propertyDescriptor.IsNull)
					{
						// Null property descriptor; the node path ends here
						return resultNodePath;
					}
					resultNodePath.Add(new DAPropertyBrowseNode(serverDescriptor, nodeDescriptor, propertyDescriptor));

					return resultNodePath;
				}

				// Reached only for a non-null DAPoint of some other subtype, since a null point
				// already returned above.
				throw new ArgumentException(
					string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
				"OPC-DA connectivity browse point service cannot create node path type for a point of type \"{0}\".",
				point.GetType()));
			}

			/// <summary>
			/// Looks for the last property node first, then the last DA node. For computer, server,
			/// A, B, P with P a property node, the result is a DAPropertyPoint from P's
			/// descriptors. Without P it is a DAItemPoint from B's node descriptor. With only
			/// computer and server nodes the result is null. Elements must not be null, because
			/// IsPropertyNode and IsItemNode require non-null input.
			/// </summary>
			public object PointFromNodePath(IEnumerable<object> nodePath)
			{
				var propertyBrowseNode =
					nodePath.LastOrDefault(IsPropertyNode) as IDAPropertyBrowseNode;
				if (propertyBrowseNode != null)
					return new DAPropertyPoint(propertyBrowseNode.ServerDescriptor, propertyBrowseNode.NodeDescriptor, propertyBrowseNode.PropertyDescriptor);

				var daBrowseNode =
					nodePath.LastOrDefault(IsItemNode) as IDANodeBrowseNode;
				// A path without any DA node gives null rather than an exception.
				return daBrowseNode != null ? new DAItemPoint(daBrowseNode.ServerDescriptor, new DAItemDescriptor(daBrowseNode.NodeDescriptor)) : null;
			}

			#endregion
		}

		/// <summary>
		/// Hands out parameter objects for new bindings, copied from the connectivity's current
		/// item templates.
		/// </summary>
		private class CreateParametersService :
			InnerService,
			ICreateParametersService,
			IObjectFactoryService
		{
			public CreateParametersService([NotNull] DAConnectivity connectivity)
				: base(connectivity)
			{
				ContractUtils.RequiresNotNull(connectivity, "connectivity");
			}

			#region ICreateParametersService Members

			/// <summary>
			/// A new array on each read, listing the three item parameter types that CreateObject
			/// accepts.
			/// </summary>
			public IEnumerable<Type> Types
			{
				get
				{
					return new[] { typeof(DAItemPointReadParameters), typeof(DAItemPointSubscribeParameters), typeof(DAItemPointWriteParameters) };
				}
			}

			/// <summary>
			/// Selects the template that matches the requested type exactly. Any other type, null
			/// included, ends in ArgumentException.
			/// </summary>
			public object CreateObject(Type type)
			{
				ICloneable result;
				if (type == typeof(DAItemPointReadParameters))
					result = Connectivity.ItemReadParametersTemplate;
				else if (type == typeof(DAItemPointSubscribeParameters))
					result = Connectivity.ItemSubscribeParametersTemplate;
				else if (type == typeof(DAItemPointWriteParameters))
					result = Connectivity.ItemWriteParametersTemplate;
				else
				{
					throw new ArgumentException(
						string.Format(
						System.Globalization.CultureInfo.CurrentCulture,
					"OPC-DA connectivity create parameters service cannot create parameters of type \"{0}\".",
					type));
				}
				// Returns a clone, not the template object itself, so the caller's object is
				// separate from the connectivity's template.
				return result.Clone();
			}

			#endregion ICreateParametersService Members
		}

		/// <summary>
		/// Creates new, empty point objects of the two DA point kinds for callers that pick a point
		/// type.
		/// </summary>
		private class CreatePointService :
			InnerService,
			ICreatePointService,
			IObjectFactoryService
		{
			public CreatePointService([NotNull] DAConnectivity connectivity)
				: base(connectivity)
			{
				ContractUtils.RequiresNotNull(connectivity, "connectivity");
			}

			[Description("Types of points that can be created.")]
			[Editor("System.ComponentModel.Design.CollectionEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
			[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
			public IEnumerable<Type> Types
			{
				get
				{
					return new[] { typeof(DAItemPoint), typeof(DAPropertyPoint) };
				}
			}

			#region ICreatePointService members

			/// <summary>
			/// Points come from their parameterless constructors; any other type, null included,
			/// ends in ArgumentException.
			/// </summary>
			public object CreateObject(Type type)
			{
				if (type == typeof(DAItemPoint))
					return new DAItemPoint();
				if (type == typeof(DAPropertyPoint))
					return new DAPropertyPoint();

				throw new ArgumentException(
					string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
				"OPC-DA connectivity create point service cannot create a point of type \"{0}\".",
				type));
			}

			#endregion ICreatePointService members
		}

		/// <summary>
		/// Describes how DA points are read and creates the reader that performs the reads against
		/// the connectivity's client.
		/// </summary>
		private class ReadPointService :
			InnerService,
			IReadPointService
		{
			public ReadPointService([NotNull] DAConnectivity connectivity)
				: base(connectivity)
			{
				ContractUtils.RequiresNotNull(connectivity, "connectivity");
			}

			#region IReadPointService members

			public bool Supports(Type pointType)
			{
				return pointType == typeof(DAItemPoint)
					|| pointType == typeof(DAPropertyPoint);
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			public Type GetArgumentsType(Type pointType)
			{
				if (pointType == typeof(DAItemPoint))
					return typeof(DAItemPointReadArguments);
				if (pointType == typeof(DAPropertyPoint))
					return typeof(DAPropertyPointReadArguments);
				throw new ArgumentException(
					string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
				"OPC-DA connectivity read point service cannot provide arguments type for a point of type \"{0}\".",
				pointType));
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			public Type GetParametersType(Type pointType)
			{
				if (pointType == typeof(DAItemPoint))
					return typeof(DAItemPointReadParameters);
				// Property points take no parameters of their own, so only object is reported for
				// them.
				if (pointType == typeof(DAPropertyPoint))
					return typeof(object);
				throw new ArgumentException(
					string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
				"OPC-DA connectivity read point service cannot provide parameters type for a point of type \"{0}\".",
				pointType));
			}

			/// <summary>
			/// The point is not used; success means the result arguments hold no exception.
			/// Arguments that are not ResultArguments throw InvalidCastException.
			/// </summary>
			public bool Succeeded(object point, object arguments)
			{
				return ((ResultArguments)arguments).Exception == null;
			}

			/// <summary>
			/// A LicensingException thrown while building the reader is caught here. In its place
			/// comes a FailingPointReader whose callback assigns that exception to each
			/// ResultArguments it receives, so the failure is reported through results rather than
			/// thrown from this method.
			/// </summary>
			public IPointReader CreateReader()
			{
				try
				{
					return new DAPointReader(Connectivity);
				}
				catch (LicensingException licensingException)
				{
					return new FailingPointReader(
							(object o) => ((ResultArguments)o).Assign(licensingException));
				}
			}

			#endregion
		}

		/// <summary>
		/// Describes subscriptions to DA points and creates the subscriber, with the same licensing
		/// fallback as ReadPointService.
		/// </summary>
		private class SubscribePointService :
			InnerService,
			ISubscribePointService
		{
			public SubscribePointService([NotNull] DAConnectivity connectivity)
				: base(connectivity)
			{
				ContractUtils.RequiresNotNull(connectivity, "connectivity");
			}

			#region ISubscribePointService members

			public bool Supports(Type pointType)
			{
				return pointType == typeof(DAItemPoint)
					|| pointType == typeof(DAPropertyPoint);
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			public Type GetArgumentsType(Type pointType)
			{
				if (pointType == typeof(DAItemPoint))
					return typeof(DAItemPointSubscribeArguments);
				// Property points use the read arguments type for subscriptions as well; only item
				// points have a dedicated subscribe arguments type.
				if (pointType == typeof(DAPropertyPoint))
					return typeof(DAPropertyPointReadArguments);
				throw new ArgumentException(
					string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
				"OPC-DA connectivity subscribe point service cannot provide arguments type for a point of type \"{0}\".",
				pointType));
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			public Type GetParametersType(Type pointType)
			{
				if (pointType == typeof(DAItemPoint))
					return typeof(DAItemPointSubscribeParameters);
				if (pointType == typeof(DAPropertyPoint))
					return typeof(object);
				throw new ArgumentException(
					string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
				"OPC-DA connectivity subscribe point service cannot provide parameters type for a point of type \"{0}\".",
				pointType));
			}

			public bool Succeeded(object point, object arguments)
			{
				return ((ResultArguments)arguments).Exception == null;
			}

			public IPointSubscriber CreateSubscriber()
			{
				try
				{
					return new DAPointSubscriber(Connectivity);
				}
				catch (LicensingException licensingException)
				{
					// On a licensing failure, the failing subscriber assigns the caught exception
					// to each ResultArguments it receives, as the read service does.
					return new FailingPointSubscriber(
						(object o) => ((ResultArguments)o).Assign(licensingException));
				}
			}
			#endregion
		}

		/// <summary>
		/// Describes writes to DA points; unlike reading and subscribing, only item points are
		/// accepted.
		/// </summary>
		private class WritePointService :
			InnerService,
			IWritePointService
		{
			public WritePointService([NotNull] DAConnectivity connectivity)
				: base(connectivity)
			{
				ContractUtils.RequiresNotNull(connectivity, "connectivity");
			}

			#region IWritePointService members

			/// <summary>
			/// Property points are not writable here, and both type queries below throw for them.
			/// </summary>
			public bool Supports(Type pointType)
			{
				return pointType == typeof(DAItemPoint);
			}

			public IPointWriter CreateWriter()
			{
				try
				{
					return new DAPointWriter(Connectivity);
				}
				catch (LicensingException licensingException)
				{
					// On a licensing failure, the writer's callback assigns the caught exception
					// to each ResultArguments instead of the exception being thrown here.
					return new FailingPointWriter(
						(object o) => ((ResultArguments)o).Assign(licensingException));
				}
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			public Type GetArgumentsType(Type pointType)
			{
				if (pointType == typeof(DAItemPoint))
					return typeof(DAItemPointWriteArguments);
				throw new ArgumentException(
					string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
				"OPC-DA connectivity write point service cannot provide arguments type for a point of type \"{0}\".",
				pointType));
			}

			[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
			public Type GetParametersType(Type pointType)
			{
				if (pointType == typeof(DAItemPoint))
					return typeof(DAItemPointWriteParameters);
				throw new ArgumentException(
					string.Format(
					System.Globalization.CultureInfo.CurrentCulture,
				"OPC-DA connectivity write point service cannot provide parameters type for a point of type \"{0}\".",
				pointType));
			}

			/// <summary>
			/// Same success rule as the read and subscribe services: no exception recorded in the
			/// result arguments.
			/// </summary>
			public bool Succeeded(object point, object arguments)
			{
				return ((ResultArguments)arguments).Exception == null;
			}

			#endregion
		}
	}
}
