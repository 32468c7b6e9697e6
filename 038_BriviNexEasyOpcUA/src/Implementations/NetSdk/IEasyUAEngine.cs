using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
    /// <summary>Core implementation of the NetSdk-based version of EasyOPC UA.</summary>
    /// <prefix>internal</prefix>
    [ContractClass(typeof(IEasyUAEngineContract))]
    internal interface IEasyUAEngine
    {
        /// <summary>
        ///     The collection of Easy UA parameters that the engine understands.
        /// </summary>
        [NotNull]
        EasyUAAdaptableParameters AdaptableParameters { get; set; }

        /// <summary>
        ///     Determines whether the current object was disposed.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        ///     The collection of Easy UA parameters that the engine understands.
        /// </summary>
        [NotNull]
        EasyUASharedParameters SharedParameters { get; set; }

        /// <summary>
        ///   Browses nodes in the OPC-UA address space.
        /// </summary>
        /// <param name="endpointDescriptor"> Endpoint descriptor. </param>
        /// <param name="nodeDescriptor"> Descriptor of the node to be browsed. </param>
        /// <param name="browseParameters"> Browse parameters. </param>
        /// <param name="adaptableParameters"> Adaptable parameters. </param>
        /// <param name="exception"> Exception (output). </param>
        /// <param name="nodeElementCollection"> Collection of references to child nodes (output). </param>
        /// <param name="warnings"> Warnings (output). </param>
        void BrowseNodes([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UABrowseParameters browseParameters, [NotNull] EasyUAAdaptableParameters adaptableParameters,
            [CanBeNull] out Exception exception, [CanBeNull] out UANodeElementCollection nodeElementCollection,
            [NotNull] out List<Exception> warnings);

        /// <summary>
        /// Invokes the specified method.
        /// </summary>
        /// <param name="callArgumentsArray">
        /// An array of <see cref="UACallArguments"/> structures that specify the arguments of the call.
        /// </param>
        /// <param name="adaptableParameters">
        /// A collection of Easy UA adaptable parameters.
        /// </param>
        [NotNull]
        ValueArrayResult[] CallMethods([NotNull] UACallArguments[] callArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        ///   Modifies the parameters of the monitored items.
        /// </summary>
        /// <param name="easyClient"> EasyUAClient requesting the operation. </param>
        /// <param name="subscriptionChangeArgumentsArray"> An array of subscription change arguments. </param>
        void ChangeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray);

        /// <summary>
        ///   Discovers usable applications from the specified discovery endpoint.
        /// </summary>
        /// <param name="discoveryHost"> Discovery host. </param>
        /// <param name="hostParameters"> Host parameters. </param>
        /// <param name="discoveryParameters"> Discovery parameters. </param>
        /// <param name="applicationTypes"> Application types to be discovered. </param>
        /// <param name="applicationElementCollection">
        ///   Collection of <see cref="UAApplicationElement"/> objects
        ///   (an output variable).
        /// </param>
        /// <returns>
        ///   <c>null</c> if the discovery was completed; otherwise, an exception describing the error.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        Exception DiscoverApplications([NotNull] string discoveryHost, [NotNull] UAHostParameters hostParameters,
            [NotNull] UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes,
            [CanBeNull] out UAApplicationElementCollection applicationElementCollection);

        /// <summary>
        ///   Discovers usable network servers.
        /// </summary>
        /// <param name="discoveryHost"> Discovery host. </param>
        /// <param name="serverCapabilityFilter"> Server capability filter. </param>
        /// <param name="hostParameters"> Host parameters. </param>
        /// <param name="discoveryParameters"> Discovery parameters. </param>
        /// <param name="applicationElementCollection">
        ///   Collection of <see cref="UAApplicationElement"/> objects
        ///   (an output variable).
        /// </param>
        /// <returns>
        ///   <c>null</c> if the discovery was completed; otherwise, an exception describing the error.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        Exception DiscoverApplicationsOnNetwork([NotNull] string discoveryHost,
            [NotNull] IEnumerable<string> serverCapabilityFilter, [NotNull] UAHostParameters hostParameters,
            [NotNull] UADiscoveryParameters discoveryParameters,
            [CanBeNull] out UAApplicationElementCollection applicationElementCollection);

        /// <summary>
        ///   Finds usable applications from the specified set of discovery endpoints.
        /// </summary>
        /// <param name="discoveryUriStrings"> A collection of discovery endpoint URI strings. </param>
        /// <param name="discoveryParameters"> Discovery parameters. </param>
        /// <param name="applicationTypes"> Application types to be discovered. </param>
        /// <param name="applicationElementCollection">
        ///   Collection of <see cref="UAApplicationElement"/> objects
        ///   (an output variable).
        /// </param>
        /// <returns>
        ///   <c>null</c> if the discovery was completed; otherwise, an exception describing the error.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        Exception FindApplications([NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes,
            [CanBeNull] out UAApplicationElementCollection applicationElementCollection);

        /// <summary>
        ///   Finds the monitored item identified by a client item handle.
        /// </summary>
        /// <param name="easyClient"> EasyUAClient requesting the operation. </param>
        /// <param name="handle">Client handle of the monitored item, as supplied to the subsciption.</param>
        [NotNull]
        EasyUAMonitoredItem FindMonitoredItem([NotNull] NetSdkEasyUAClient easyClient, int handle);

        /// <summary>
        /// Reads the attribute values.
        /// </summary>
        /// <param name="readArgumentsArray">
        /// An array of <see cref="UAReadArguments"/> structures that specify the attribute to read.
        /// </param>
        /// <param name="adaptableParameters">
        /// A collection of Easy UA adaptable parameters.
        /// </param>
        [NotNull]
        UAAttributeDataResult[] ReadAttributes([NotNull] UAReadArguments[] readArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        /// Registers the specified EasyUAClient object with this EasyUAEngine object.
        /// </summary>
        /// <param name="easyClient">
        ///     EasyUAClient object to register.
        /// </param>
        void RegisterClient([NotNull] NetSdkEasyUAClient easyClient);

        /// <summary>
        /// Unregisters the specified EasyUAClient object from this EasyUAEngine object.
        /// </summary>
        /// <param name="easyClient">
        ///     EasyUAClient object to unregister.
        /// </param>
        void UnregisterClient([NotNull] NetSdkEasyUAClient easyClient);

        /// <summary>
        ///   Subscribes the specified monitored items.
        /// </summary>
        /// <param name="easyClient"> EasyUAClient requesting the operation. </param>
        /// <param name="monitorArgumentsArray">
        ///   An array of monitor arguments. Each element specifies an item to create the group.
        /// </param>
        /// <param name="adaptableParameters">
        ///     Adaptable parameters.
        /// </param>
        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        int[] SubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] EasyUAMonitoredItemArguments[] monitorArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        ///   Removes the specified monitored items from the subscription.
        /// </summary>
        /// <param name="easyClient"> EasyUAClient requesting the operation. </param>
        /// <param name="handleArray"> An array of handles of the monitored item. </param>
        void UnsubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient, [NotNull] int[] handleArray);

        /// <summary>
        ///   Writes the attribute values.
        /// </summary>
        /// <param name="writeArgumentsArray"> An array of one or more attribute write arguments. </param>
        /// <param name="easyUAAdaptableParameters"> The collection of Easy UA parameters. </param>
        [NotNull]
        UAWriteResult[] WriteAttributes([NotNull] UAWriteArguments[] writeArgumentsArray,
            [NotNull] EasyUAAdaptableParameters easyUAAdaptableParameters);
    }
}
