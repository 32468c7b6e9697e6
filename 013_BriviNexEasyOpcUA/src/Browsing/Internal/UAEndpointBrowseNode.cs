using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Metatypes;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing.Internal
{
	/// <summary>
	/// A browse node for an OPC UA endpoint. A discovery endpoint (a server's discovery URL, or one entered by hand) can
	/// be browsed as the server's address space or as its session endpoints; a session endpoint (one returned by the
	/// server's GetEndpoints, with its security mode and policy) is a leaf. The node can also be treated as something
	/// else than a normal server, such as a Global Discovery Server (GDS), through <see cref="TreatAsChoice"/>.
	/// </summary>
	/// <remarks>
	/// Written for the 5.84 callers from the 5.50 copy in 038 (which carried an application element instead of a
	/// discovery element) and the members the browseables and node presentations use.
	/// </remarks>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Designable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Facet("BriviNex.EasyOpc.UA.Forms.Implementation.UAEndpointBrowseNodeContent, BriviNex.EasyOpcForms", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
	public class UAEndpointBrowseNode : EndpointBrowseNode, ICloneable, IUAEndpointBrowseNode, IUADiscoveryServerBrowseNode
	{
		/// <summary>
		/// The choice of treating the endpoint as a normal OPC UA server.
		/// </summary>
		public static readonly Guid TreatAsNormalChoice = new("{5B5C2E0F-3F55-4C4A-9E0B-5E26D1A4C1D1}");

		/// <summary>
		/// The choice of treating the endpoint as a Global Discovery Server (GDS).
		/// </summary>
		public static readonly Guid TreatAsGdsChoice = new("{0C0C6F8A-6F4D-4B86-8E51-0D3D2B3D3F7E}");

		/// <summary>
		/// Initializes a new instance for the given endpoint descriptor, with no discovery element.
		/// </summary>
		/// <param name="endpointDescriptor">The endpoint descriptor.</param>
		public UAEndpointBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor)
			: this(endpointDescriptor, null, Guid.Empty)
		{
		}

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="endpointDescriptor">The endpoint descriptor.</param>
		/// <param name="discoveryElement">The discovery element the endpoint was found in, if any. When it holds an
		/// endpoint URL (GetEndpoints results), the node is a session endpoint.</param>
		/// <param name="uniquifier">Distinguishes nodes that are otherwise equal.</param>
		public UAEndpointBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor,
			[CanBeNull] UADiscoveryElement discoveryElement, Guid uniquifier)
			: base(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), discoveryElement?.ApplicationOrServerName)
		{
			DiscoveryElement = discoveryElement;
			Uniquifier = uniquifier;
			TreatAsChoiceType = CreateTreatAsChoiceType();
		}

		/// <summary>
		/// A copy constructor.
		/// </summary>
		/// <param name="endpointBrowseNode">The node to copy.</param>
		public UAEndpointBrowseNode([NotNull] UAEndpointBrowseNode endpointBrowseNode)
			: this(new UAEndpointDescriptor(Always.PassThroughNonNull(endpointBrowseNode, nameof(endpointBrowseNode)).EndpointDescriptor),
				endpointBrowseNode.DiscoveryElement is null ? null : new UADiscoveryElement(endpointBrowseNode.DiscoveryElement),
				endpointBrowseNode.Uniquifier)
		{
			Display = endpointBrowseNode.Display;
			ShowApplicationInfo = endpointBrowseNode.ShowApplicationInfo;
			EndpointBrowseType = endpointBrowseNode.EndpointBrowseType;
			SessionEndpointDisplay = endpointBrowseNode.SessionEndpointDisplay;
			DiscoveryEndpointDisplay = endpointBrowseNode.DiscoveryEndpointDisplay;
			TreatAsChoiceType = new DynamicChoiceType(endpointBrowseNode.TreatAsChoiceType);
			DefaultTreatAsChoice = endpointBrowseNode.DefaultTreatAsChoice;
			TreatAsChoice = endpointBrowseNode.TreatAsChoice;
			ServerCapabilitySet = endpointBrowseNode.ServerCapabilitySet is null ? null : new HashSet<string>(endpointBrowseNode.ServerCapabilitySet);
			IsDefaultGdsEndpoint = endpointBrowseNode.IsDefaultGdsEndpoint;
			ShowAsDeprecated = endpointBrowseNode.ShowAsDeprecated;
			DeprecationReason = endpointBrowseNode.DeprecationReason;
			ShowAsUnavailable = endpointBrowseNode.ShowAsUnavailable;
			UnavailabilityReason = endpointBrowseNode.UnavailabilityReason;
		}

		/// <summary>
		/// Gets the OPC UA endpoint descriptor.
		/// </summary>
		[NotNull]
		public new UAEndpointDescriptor EndpointDescriptor => (UAEndpointDescriptor)base.EndpointDescriptor;

		/// <summary>
		/// Gets the discovery element the endpoint was found in, or null for an endpoint given by hand.
		/// </summary>
		[CanBeNull]
		public UADiscoveryElement DiscoveryElement { get; }

		/// <summary>
		/// Allows to uniquely distinguish the node should all other parameters be equal.
		/// </summary>
		public Guid Uniquifier { get; private set; }

		/// <summary>
		/// Determines how the endpoint is displayed.
		/// </summary>
		public UAEndpointDisplay Display { get; set; } = UAEndpointDisplay.UriAndProfileSpecifier;

		/// <summary>
		/// Determines whether information about the application (from the discovery element) is shown with the endpoint.
		/// </summary>
		public bool ShowApplicationInfo { get; set; } = true;

		/// <summary>
		/// Determines what the node is browsed as: the server's address space (the default) or its session endpoints
		/// (or, for a GDS, its applications).
		/// </summary>
		public UAEndpointBrowseType EndpointBrowseType { get; set; } = UAEndpointBrowseType.AddressSpace;

		/// <summary>
		/// Determines how the session endpoints under this node are displayed.
		/// </summary>
		public UAEndpointDisplay SessionEndpointDisplay { get; set; } = UAEndpointDisplay.SchemeAndProfileSpecifier;

		/// <summary>
		/// Determines how the discovery endpoints under this node (a GDS browsed for its applications) are displayed.
		/// </summary>
		public UAEndpointDisplay DiscoveryEndpointDisplay { get; set; } = UAEndpointDisplay.UriAndApplicationName;

		/// <summary>
		/// Gets the choices of what the endpoint can be treated as.
		/// </summary>
		[NotNull]
		public DynamicChoiceType TreatAsChoiceType { get; private set; }

		/// <summary>
		/// The choice the node is treated as when the user has not chosen otherwise.
		/// </summary>
		public Guid DefaultTreatAsChoice { get; set; } = TreatAsNormalChoice;

		/// <summary>
		/// What the endpoint is treated as; one of the choices of <see cref="TreatAsChoiceType"/>.
		/// </summary>
		public Guid TreatAsChoice { get; set; } = TreatAsNormalChoice;

		/// <summary>
		/// The capabilities the server announces (such as "GDS" or "PUB"), or null when they are not known.
		/// </summary>
		[CanBeNull, ItemNotNull]
		public HashSet<string> ServerCapabilitySet { get; set; }

		ISet<string> IUAEndpointBrowseNode.ServerCapabilitySet => ServerCapabilitySet;

		/// <summary>
		/// Determines whether the node stands for the client's default Global Discovery Server.
		/// </summary>
		public bool IsDefaultGdsEndpoint { get; set; }

		/// <summary>
		/// Determines whether the endpoint is shown as deprecated.
		/// </summary>
		public bool ShowAsDeprecated { get; set; }

		/// <summary>
		/// Why the endpoint is deprecated.
		/// </summary>
		[CanBeNull]
		public string DeprecationReason { get; set; }

		/// <summary>
		/// Determines whether the endpoint is shown as unavailable.
		/// </summary>
		public bool ShowAsUnavailable { get; set; }

		/// <summary>
		/// Why the endpoint is unavailable.
		/// </summary>
		[CanBeNull]
		public string UnavailabilityReason { get; set; }

		/// <summary>
		/// Gets whether the node is a session endpoint: one that the server's GetEndpoints returned, with its own
		/// endpoint URL, security mode and policy.
		/// </summary>
		public bool IsSessionEndpoint => !string.IsNullOrEmpty(DiscoveryElement?.EndpointUriString);

		/// <summary>
		/// Gets whether the node is a discovery endpoint: one that can be browsed further (for its session endpoints or
		/// address space).
		/// </summary>
		public bool IsDiscoveryEndpoint => !IsSessionEndpoint;

		/// <summary>
		/// Creates a copy of the node.
		/// </summary>
		public object Clone() => new UAEndpointBrowseNode(this);

		/// <summary>
		/// Creates a copy of the node that does not match the original (it gets a new uniquifier).
		/// </summary>
		public IUAEndpointBrowseNode Duplicate()
		{
			var result = new UAEndpointBrowseNode(this);
			result.Uniquifier = Guid.NewGuid();
			return result;
		}

		public static bool operator ==([CanBeNull] UAEndpointBrowseNode left, [CanBeNull] UAEndpointBrowseNode right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] UAEndpointBrowseNode left, [CanBeNull] UAEndpointBrowseNode right)
		{
			return !Equals(left, right);
		}

		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((UAEndpointBrowseNode)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int result = base.GetHashCode();
				result ^= EndpointDescriptor.GetHashCode();
				result ^= DiscoveryElement is null ? 0 : DiscoveryElement.GetHashCode();
				return result;
			}
		}

		public override string ToString()
		{
			return EndpointDescriptor.ToString();
		}

		/// <summary>
		/// The nodes are equal when their endpoints, the presence of a discovery element and the uniquifiers match.
		/// </summary>
		protected bool Equals([NotNull] UAEndpointBrowseNode other)
		{
			Always.RequiresNotNull(other, nameof(other));
			return base.Equals(other)
				&& EndpointDescriptor == other.EndpointDescriptor
				&& (DiscoveryElement is null) == (other.DiscoveryElement is null)
				&& GuidUtilities.Match(Uniquifier, other.Uniquifier);
		}

		[NotNull]
		private static DynamicChoiceType CreateTreatAsChoiceType()
		{
			var result = new DynamicChoiceType();
			result.WeakAdd(TreatAsNormalChoice,
				new DisplayNameAttribute("Normal"),
				new DescriptionAttribute("Treat as a normal OPC UA server."));
			result.WeakAdd(TreatAsGdsChoice,
				new DisplayNameAttribute("Global Discovery Server"),
				new DescriptionAttribute("Treat as an OPC UA Global Discovery Server (GDS)."));
			return result;
		}
	}
}
