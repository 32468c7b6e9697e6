using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client
{
	/// <summary>
	/// Interface to Easy UA client engine.
	/// </summary>
	internal interface IUAEasyClientEngine
	{
		/// <summary>
		/// Changes subscribed monitored items.
		/// </summary>
		/// <param name="easyClient">EasyUAClient object.</param>
		/// <param name="subscriptionChangeArgumentsArray">Change arguments.</param>
		void ChangeMonitoredItems(
			[NotNull] NetSdkEasyUAClient easyClient,
			[NotNull] [ItemNotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray);

		/// <summary>
		/// Discovers OPC-UA applications on a discovery host.
		/// </summary>
		/// <param name="discoveryHost">The host on which discovery is to be performed.</param>
		/// <param name="hostParameters">Host parameters object from which the discovery parameters are obtained.</param>
		/// <param name="discoveryParameters">Discovery parameters object.</param>
		/// <param name="applicationTypes">Filter for type of OPC-UA application.</param>
		/// <param name="flatten">Determines whether to flatten the results.</param>
		/// <param name="discoveryElementCollection">Receives the collection of elements.</param>
		[CanBeNull]
		Exception DiscoverApplications(
			[NotNull] string discoveryHost,
			[NotNull] UAHostParameters hostParameters,
			[NotNull] UADiscoveryParameters discoveryParameters,
			UAApplicationTypes applicationTypes,
			bool flatten,
			[CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection);

		/// <summary>
		/// Discovers OPC-UA servers known on the network of a discovery server.
		/// </summary>
		/// <param name="discoveryHost">The host on which discovery is to be performed.</param>
		/// <param name="serverCapabilityFilter">Server capability filter.</param>
		/// <param name="hostParameters">Host parameters object from which the discovery parameters are obtained.</param>
		/// <param name="discoveryParameters">Discovery parameters object.</param>
		/// <param name="deepen">Determines whether to deepen the results.</param>
		/// <param name="discoveryElementCollection">Receives the collection of elements.</param>
		[CanBeNull]
		Exception DiscoverApplicationsOnNetwork(
			[NotNull] string discoveryHost,
			[NotNull] IEnumerable<string> serverCapabilityFilter,
			[NotNull] UAHostParameters hostParameters,
			[NotNull] UADiscoveryParameters discoveryParameters,
			bool deepen,
			[CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection);

		/// <summary>
		/// Finds OPC-UA applications using the specified discovery servers.
		/// </summary>
		/// <param name="discoveryUriStrings">Addresses of discovery servers to be used.</param>
		/// <param name="discoveryParameters">Discovery parameters object.</param>
		/// <param name="applicationTypes">Filter for type of OPC-UA application.</param>
		/// <param name="flatten">Determines whether to flatten the results.</param>
		/// <param name="discoveryElementCollection">Receives the collection of elements.</param>
		[CanBeNull]
		Exception FindApplications(
			[NotNull] IEnumerable<string> discoveryUriStrings,
			[NotNull] UADiscoveryParameters discoveryParameters,
			UAApplicationTypes applicationTypes,
			bool flatten,
			[CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection);

		/// <summary>
		/// Retrieves the monitored item data.
		/// </summary>
		/// <param name="easyClient">EasyUAClient object.</param>
		/// <param name="handle">Handle of the subscription item whose data is to be retrieved..</param>
		/// <exception cref="ArgumentException">Handle is not valid.</exception>
		[NotNull]
		[Throws(typeof(ArgumentException))]
		UAEasyMonitoredItemEntry GetMonitoredItemEntry(
			[NotNull] NetSdkEasyUAClient easyClient,
			int handle);

		/// <summary>
		/// Gets the endpoints of OPC-UA servers from the specified discovery addresses.
		/// </summary>
		/// <param name="discoveryUris">Addresses of discovery servers to be used.</param>
		/// <param name="transportProfileUriStrings">Transport profile Uri strings.</param>
		/// <param name="discoveryParameters">Discovery parameters object.</param>
		/// <param name="matchDiscoveryUriSchemes">Determines whether to match the schemes of the discovery Uris and the URI scheme.</param>
		/// <param name="discoveryElementCollection">Receives the collection of elements.</param>
		[CanBeNull]
		Exception GetEndpoints(
			[NotNull] IEnumerable<string> discoveryUris,
			[NotNull] IEnumerable<string> transportProfileUriStrings,
			[NotNull] UADiscoveryParameters discoveryParameters,
			bool matchDiscoveryUriSchemes,
			[CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection);

		/// <summary>
		/// Returns whether a specified handle exists in the collection.
		/// </summary>
		/// <param name="easyClient">EasyUAClient object.</param>
		/// <param name="handle">Handle of the subscription item that is checked to exist in the collection.</param>
		bool HasMonitoredItemEntry(
			[NotNull] NetSdkEasyUAClient easyClient,
			int handle);

		/// <summary>
		/// Reads attributes of nodes of an OPC-UA server.
		/// </summary>
		/// <param name="readArgumentsArray">Read arguments.</param>
		/// <param name="adaptableParameters">Adaptable parameters.</param>
		/// <param name="aliasResolver">Alias resolver.</param>
		[NotNull]
		[ItemNotNull]
		UAAttributeDataResult[] ReadAttributes(
			[NotNull] [ItemNotNull] UAReadArguments[] readArgumentsArray,
			[NotNull] EasyUAClientAdaptableParameters adaptableParameters,
			[CanBeNull] AliasResolver<UserIdentityInfo> aliasResolver);

		/// <summary>
		/// Browses multiple nodes.
		/// </summary>
		/// <param name="browseArgumentsArray">The browse arguments array.</param>
		/// <param name="adaptableParameters">The adaptable parameters.</param>
		/// <param name="aliasResolver">The alias resolver.</param>
		[NotNull]
		[ItemNotNull]
		UANodeElementCollectionResult[] BrowseNodes(
			[NotNull] [ItemNotNull] UABrowseArguments[] browseArgumentsArray,
			[NotNull] EasyUAClientAdaptableParameters adaptableParameters,
			[CanBeNull] AliasResolver<UserIdentityInfo> aliasResolver);

		/// <summary>
		/// Calls multiple methods.
		/// </summary>
		/// <param name="callArgumentsArray">The call arguments array.</param>
		/// <param name="adaptableParameters">The adaptable parameters.</param>
		/// <param name="aliasResolver">The alias resolver.</param>
		[NotNull]
		[ItemNotNull]
		ValueArrayResult[] CallMethods(
			[NotNull] [ItemNotNull] UACallArguments[] callArgumentsArray,
			[NotNull] EasyUAClientAdaptableParameters adaptableParameters,
			[CanBeNull] AliasResolver<UserIdentityInfo> aliasResolver);

		/// <summary>
		/// Registers the client.
		/// </summary>
		/// <param name="easyClient">EasyUAClient object.</param>
		void RegisterClient(
			[NotNull] NetSdkEasyUAClient easyClient);

		/// <summary>
		/// Subscribes to item changes (an array variant of <see cref="IUAEasyClientEngine.SubscribeMonitoredItems"/>).
		/// </summary>
		/// <param name="easyClient">EasyUAClient object.</param>
		/// <param name="monitoredItemArgumentsArray">Subscribe arguments.</param>
		/// <param name="adaptableParameters">Easy client parameters.</param>
		/// <param name="aliasResolver">Alias resolver.</param>
		[NotNull]
		int[] SubscribeMonitoredItems(
			[NotNull] NetSdkEasyUAClient easyClient,
			[NotNull] [ItemNotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray,
			[NotNull] EasyUAClientAdaptableParameters adaptableParameters,
			[CanBeNull] AliasResolver<UserIdentityInfo> aliasResolver);

		/// <summary>
		/// Unregisters the client.
		/// </summary>
		/// <param name="easyClient">EasyUAClient object.</param>
		void UnregisterClient(
			[NotNull] NetSdkEasyUAClient easyClient);

		/// <summary>
		/// Unsubscribes all items from a subscription.
		/// </summary>
		/// <param name="easyClient">EasyUAClient object.</param>
		/// <param name="handleArray">Handles of items to unsubscribe.</param>
		void UnsubscribeMonitoredItems(
			[NotNull] NetSdkEasyUAClient easyClient,
			[NotNull] int[] handleArray);

		/// <summary>
		/// Writes multiple attributes.
		/// </summary>
		/// <param name="writeArgumentsArray">The write arguments array.</param>
		/// <param name="easyUAClientAdaptableParameters">The adaptable parameters.</param>
		/// <param name="aliasResolver">The alias resolver.</param>
		[NotNull]
		[ItemNotNull]
		UAWriteResult[] WriteAttributes(
			[NotNull] [ItemNotNull] UAWriteArguments[] writeArgumentsArray,
			[NotNull] EasyUAClientAdaptableParameters easyUAClientAdaptableParameters,
			[CanBeNull] AliasResolver<UserIdentityInfo> aliasResolver);

		/// <summary>
		/// Gets adaptable parameters.
		/// </summary>
		[NotNull]
		EasyUAClientAdaptableParameters AdaptableParameters { get; set; }

		/// <summary>
		/// Determines whether the object is disposed.
		/// </summary>
		bool IsDisposed { get; }

		/// <summary>
		/// Gets shared parameters.
		/// </summary>
		[NotNull]
		EasyUAClientSharedParameters SharedParameters { get; set; }
	}
}
