namespace BriviNex.EasyOpc.UA.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.Discovery;
    using BriviNex.EasyOpc.UA.OperationModel;

    interface IEasyUAEngine
    {
        /// <summary>
        /// Gets the adaptable parameters.
        /// </summary>
        /// <value>
        /// The adaptable parameters.
        /// </value>
        /// <internal />
        [NotNull]
        EasyUAAdaptableParameters AdaptableParameters { get; }


        /// <summary>
        /// Gets a <see cref="bool"/> value indicating whether the object has been disposed.
        /// </summary>
        /// <value>
        /// A <see cref="bool"/> value indicating whether the object has been disposed.
        /// </value>
        /// <remarks>
        ///   <para><see cref="object.Finalize"/> typically checks is this property is true and does nothing if it is.</para>
        /// </remarks>
        bool IsDisposed { get; }


        /// <summary>
        /// The license information.
        /// </summary>
        /// <value>
        /// The license information.
        /// </value>
        /// <internal />
        [NotNull]
        StringObjectDictionary LicenseInfo { get; }


        /// <summary>
        /// Browses child nodes of a specified node.
        /// </summary>
        /// <param name="endpointDescriptor">Descriptor of the OPC-UA endpoint.</param>
        /// <param name="nodeDescriptor">Descriptor of the node whose children are to be obtained.</param>
        /// <param name="browseParameters">
        /// Parameters for browsing, such as the reference type.
        /// </param>
        /// <param name="adaptableParameters">Adaptable parameters.</param>
        /// <param name="exception">If the result was successful, <c>null</c> is returned; otherwise the exception that occurred is returned.</param>
        /// <param name="nodeElementCollection">
        /// If the result was successful, a collection of children; otherwise an empty collection is returned.
        /// </param>
        /// <param name="warnings">List of warnings.</param>
        /// <internal />
        void BrowseNodes([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UABrowseParameters browseParameters, [NotNull] EasyUAAdaptableParameters adaptableParameters,
            [CanBeNull] out Exception exception, [CanBeNull] out UANodeElementCollection nodeElementCollection,
            [NotNull] out List<Exception> warnings);
        /// <summary>
        /// Calls methods of objects.
        /// </summary>
        /// <param name="callArgumentsArray">An array of method call operation arguments.</param>
        /// <param name="adaptableParameters">Adaptable parameters.</param>
        /// <returns>The result.</returns>
        /// <internal />
        [NotNull]
        ValueArrayResult[] CallMethods([NotNull] UACallArguments[] callArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);


        /// <summary>
        /// Updates the properties of multiple monitored items, combines multiple subscribe
        /// and unsubscribe operations into a whole.
        /// </summary>
        /// <param name="easyClient">The client.</param>
        /// <param name="subscriptionChangeArgumentsArray">Array of arguments.</param>
        /// <internal />
        void ChangeMonitoredItems([NotNull] EasyUAClient easyClient,
            [NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray);


        /// <summary>
        /// Discovers applications, only on the specified host.
        /// </summary>
        /// <param name="discoveryHost">The host to be discovered.</param>
        /// <param name="hostParameters">The parameters for the host.</param>
        /// <param name="discoveryParameters">Specifies parameters for the discovery operations.</param>
        /// <param name="applicationTypes">
        /// Selects the application types of who are discovered and returned in the result.
        /// </param>
        /// <param name="applicationElementCollection">
        /// If the result was successful, information about the discovered applications is returned
        /// in an instance of <see cref="UAApplicationElementCollection" />. In case of failure, <c>null</c>
        /// value is returned.
        /// </param>
        /// <returns>
        /// If the result was successful, <c>null</c> is returned; otherwise, the
        /// <see cref="Exception" /> object that represents the error occurred.
        /// </returns>
        /// <internal />
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [CanBeNull]
        Exception DiscoverApplications([NotNull] string discoveryHost,
            [NotNull] UAHostParameters hostParameters, [NotNull] UADiscoveryParameters discoveryParameters,
            UAApplicationTypes applicationTypes, [CanBeNull] out UAApplicationElementCollection applicationElementCollection);


        /// <summary>
        /// Finds applications, using <see href="http://opcfoundation.org/UA/SeparateForPublication/Discovery/v1.03/GlobalDiscoveryAddressSpace/">Global Discovery Address Space</see>,
        ///  -AND-/OR- calling FindServers on discovery server endpoint URIs specified in <paramref name="discoveryUriStrings"/>.
        /// </summary>
        /// <param name="discoveryUriStrings">URI strings of discovery server endpoints to ask for discovered applications;
        ///  -AND-/OR- URI strings <c>gds://</c> (discover all known global discovery servers)
        ///   -AND/OR- , <c>gds://ServerName</c> (discover a single specified global discovery server) for discovering
        ///  applications using the <see href="http://opcfoundation.org/UA/SeparateForPublication/Discovery/v1.03/GlobalDiscoveryAddressSpace/">Global Discovery Address Space</see>.</param>
        /// <param name="discoveryParameters">Specifies parameters for the discovery operations.</param>
        /// <param name="applicationTypes">Selects the application types of who are discovered and returned in the result.</param>
        /// <param name="applicationElementCollection">If the result was successful, information about the discovered applications
        ///  is returned in an instance of <see cref="UAApplicationElementCollection" />. In case of failure,
        /// <c>null</c> value is returned.</param>
        /// <returns>If the result was successful, <c>null</c> is returned; otherwise, the <see cref="Exception" />
        /// object that represents the error occurred.</returns>
        /// <internal />
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [CanBeNull]
        Exception FindApplications([NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] UADiscoveryParameters discoveryParameters,
            UAApplicationTypes applicationTypes,
            [CanBeNull] out UAApplicationElementCollection applicationElementCollection);


        /// <summary>
        /// Returns a monitored item with a specified <paramref name="handle"/>.
        /// </summary>
        /// <param name="easyClient">The EasyUAClient that has the monitored item subscribed.</param>
        /// <param name="handle">The handle of the monitored item to get.</param>
        /// <returns>
        /// The monitored item.
        /// </returns>
        /// <exception cref="UnknownMonitoredItemException">If no monitored item with the specified handle
        ///   has been found.</exception>
        /// <remarks>
        /// <para>Only monitored items subscribed through the <see cref="EasyUAClient"/> object
        /// can be obtained.</para>
        /// </remarks>
        /// <internal />
        [NotNull]
        EasyUAMonitoredItem FindMonitoredItem([NotNull] EasyUAClient easyClient, int handle);


        /// <summary>
        /// Reads the values of multiple attributes.
        /// </summary>
        /// <param name="readArgumentsArray">An array of read operation arguments.</param>
        /// <param name="adaptableParameters">Adaptable parameters.</param>
        /// <returns>The result - an array of <see cref="UAAttributeDataResult" /> objects.</returns>
        /// <internal />
        [NotNull]
        UAAttributeDataResult[] ReadAttributes([NotNull] UAReadArguments[] readArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);


        /// <summary>
        /// Subscribes the monitored items.
        /// </summary>
        /// <param name="easyClient">The client.</param>
        /// <param name="monitorArgumentsArray">Array of monitor arguments.</param>
        /// <param name="adaptableParameters">Adaptable parameters.</param>
        /// <returns>Handles for the subscribed monitored items.</returns>
        /// <internal />
        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        int[] SubscribeMonitoredItems([NotNull] EasyUAClient easyClient,
            [NotNull] EasyUAMonitoredItemArguments[] monitorArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);


        /// <summary>
        /// Unsubscribes the monitored items.
        /// </summary>
        /// <param name="easyClient">The client.</param>
        /// <param name="handleArray">Monitored item subscription handles.</param>
        /// <internal />
        void UnsubscribeMonitoredItems([NotNull] EasyUAClient easyClient, [NotNull] int[] handleArray);


        /// <summary>
        /// Writes the values of an attributes.
        /// </summary>
        /// <param name="writeArgumentsArray">An array of write operation arguments.</param>
        /// <param name="easyUAAdaptableParameters">Adaptable parameters.</param>
        /// <returns>An array of results.</returns>
        /// <internal />
        [NotNull]
        UAWriteResult[] WriteAttributes([NotNull] UAWriteArguments[] writeArgumentsArray, [NotNull] EasyUAAdaptableParameters easyUAAdaptableParameters);

    } // interface IEasyUAEngine
} // namespace BriviNex.EasyOpc.UA.Engine
