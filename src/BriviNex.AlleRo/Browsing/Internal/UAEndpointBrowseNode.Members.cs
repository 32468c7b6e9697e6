// The members of the OPC UA endpoint browse node that the browseables (display, discovery element, browse type) and the
// connectivities (treat-as choices, server capabilities, availability, services) use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Metatypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.Browsing.Internal;

public partial class UAEndpointBrowseNode : IServiceContainer, IUADiscoveryServerBrowseNode
{
	/// <summary>How the discovery endpoint is displayed.</summary>
	public UAEndpointDisplay DiscoveryEndpointDisplay { get; set; } = UAEndpointDisplay.UriAndApplicationName;

	/// <summary>Determines whether the node stands for the client's default Global Discovery Server.</summary>
	public bool IsDefaultGdsEndpoint { get; set; }

	/// <summary>Determines whether the endpoint is shown as deprecated.</summary>
	public bool ShowAsDeprecated { get; set; }

	/// <summary>Why the endpoint is deprecated.</summary>
	[CanBeNull]
	public string DeprecationReason { get; set; }

	/// <summary>The choice of treating the endpoint as a normal (client-server) one.</summary>
	public static readonly Guid TreatAsNormalChoice = new("{5B0F9F2E-7C43-4E54-9A6C-3D1C8E0B4A71}");

	/// <summary>The choice of treating the endpoint as that of a global discovery server.</summary>
	public static readonly Guid TreatAsGdsChoice = new("{0E7B2C64-51A8-4F0D-B6E3-8A2F4C9D1E55}");

	/// <summary>The choice of treating the endpoint as that of a server with a PubSub configuration model.</summary>
	public static readonly Guid TreatAsPublishSubscribeChoice = UAPubSubBrowsePointService.TreatAsPublishSubscribeChoice;

	/// <summary>
	/// Initializes a new instance for the given endpoint, found through the given discovery element.
	/// </summary>
	public UAEndpointBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor, [CanBeNull] UADiscoveryElement discoveryElement, Guid uniquifier)
		: this(endpointDescriptor, (UAApplicationElement)discoveryElement, uniquifier)
	{
	}

	/// <summary>The discovery element the endpoint was found through, if any.</summary>
	[CanBeNull]
	public UADiscoveryElement DiscoveryElement => ApplicationElement as UADiscoveryElement;

	/// <summary>How the endpoint is displayed.</summary>
	public UAEndpointDisplay Display { get; set; } = UAEndpointDisplay.UriAndProfileSpecifier;

	/// <summary>Whether the information about the application is displayed with the endpoint.</summary>
	public bool ShowApplicationInfo { get; set; } = true;

	/// <summary>What the endpoint browses to: with <see cref="UAEndpointBrowseType.SessionEndpoints"/>, the endpoint is a
	/// discovery endpoint whose session endpoints are browsed.</summary>
	public UAEndpointBrowseType EndpointBrowseType { get; set; } = UAEndpointBrowseType.DiscoveryEndpoints;

	/// <summary>How the session endpoints browsed under this (discovery) endpoint are displayed.</summary>
	public UAEndpointDisplay SessionEndpointDisplay { get; set; } = UAEndpointDisplay.SchemeAndProfileSpecifier;

	/// <summary>Whether the endpoint is a discovery endpoint (whose session endpoints are browsed under it).</summary>
	public bool IsDiscoveryEndpoint => EndpointBrowseType == UAEndpointBrowseType.SessionEndpoints;

	/// <summary>Whether the endpoint is a session endpoint (a leaf).</summary>
	public bool IsSessionEndpoint => !IsDiscoveryEndpoint;

	/// <summary>The choice of how the endpoint is treated (one of <see cref="TreatAsChoiceType"/>).</summary>
	public Guid TreatAsChoice { get; set; } = TreatAsNormalChoice;

	/// <summary>The choice of how the endpoint is treated when nobody has chosen.</summary>
	public Guid DefaultTreatAsChoice { get; set; } = TreatAsNormalChoice;

	/// <summary>The choices of how the endpoint can be treated.</summary>
	[NotNull]
	public DynamicChoiceType TreatAsChoiceType { get; } = CreateTreatAsChoiceType();

	/// <summary>How the endpoint is treated, by its <see cref="TreatAsChoice"/>.</summary>
	public UAEndpointTreatmentKind TreatAs =>
		TreatAsChoice == TreatAsGdsChoice ? UAEndpointTreatmentKind.Gds
		: TreatAsChoice == TreatAsPublishSubscribeChoice ? UAEndpointTreatmentKind.PublishSubscribe
		: UAEndpointTreatmentKind.Normal;

	/// <summary>The capabilities the server announces (such as "GDS", "PUB"), when known.</summary>
	[CanBeNull, ItemNotNull]
	public HashSet<string> ServerCapabilitySet { get; set; }

	ISet<string> IUAEndpointBrowseNode.ServerCapabilitySet => ServerCapabilitySet;

	/// <summary>Whether the endpoint is shown as unavailable (see <see cref="UnavailabilityReason"/>).</summary>
	public bool ShowAsUnavailable { get; set; }

	/// <summary>Why the endpoint is shown as unavailable.</summary>
	[CanBeNull]
	public string UnavailabilityReason { get; set; }

	#region IServiceContainer

	public void AddService(Type serviceType, object serviceInstance) => Services.AddService(serviceType, serviceInstance);

	public void AddService(Type serviceType, object serviceInstance, bool promote) => Services.AddService(serviceType, serviceInstance, promote);

	public void AddService(Type serviceType, ServiceCreatorCallback callback) => Services.AddService(serviceType, callback);

	public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) => Services.AddService(serviceType, callback, promote);

	public void RemoveService(Type serviceType) => Services.RemoveService(serviceType);

	public void RemoveService(Type serviceType, bool promote) => Services.RemoveService(serviceType, promote);

	public object GetService(Type serviceType) => Services.GetService(serviceType);

	#endregion

	[NotNull]
	private static DynamicChoiceType CreateTreatAsChoiceType()
	{
		var choiceType = new DynamicChoiceType();
		choiceType.WeakAdd(TreatAsNormalChoice, new DescriptionAttribute("Treat as a normal (client-server) endpoint."), new DisplayNameAttribute("Normal"));
		choiceType.WeakAdd(TreatAsGdsChoice, new DescriptionAttribute("Treat as a global discovery server."), new DisplayNameAttribute("GDS"));
		return choiceType;
	}

	[NotNull]
	private ServiceContainer Services => _services ??= new ServiceContainer();

	[CanBeNull]
	private ServiceContainer _services;
}
