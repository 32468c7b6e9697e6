using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    ///   A contract class for IEasyUAEngine.
    /// </summary>
    [ContractClassFor(typeof(IEasyUAEngine))]
    internal abstract class IEasyUAEngineContract : IEasyUAEngine
    {
        /// <summary>
        /// Contract-only stubs: the bodies return defaults and are never called; only the Contract
        /// calls matter to the rewriter and static checker.
        /// </summary>
        EasyUAAdaptableParameters IEasyUAEngine.AdaptableParameters
        {
            get
            {
                // Implementations must always hand back a parameters object, even when no
                // adaptable values were changed.
                Contract.Ensures(Contract.Result<EasyUAAdaptableParameters>() != null);
                return default(EasyUAAdaptableParameters);
            }
        }

        /// <summary>
        /// Failure is reported through the exception out value rather than thrown, so callers must
        /// check it before using the node collection.
        /// </summary>
        void IEasyUAEngine.BrowseNodes(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor,
            UABrowseParameters browseParameters, EasyUAAdaptableParameters adaptableParameters,
            out Exception exception, out UANodeElementCollection nodeElementCollection, out List<Exception> warnings)
        {
            Contract.Requires(endpointDescriptor != null);
            Contract.Requires(nodeDescriptor != null);
            Contract.Requires(browseParameters != null);
            Contract.Requires(adaptableParameters != null);
            exception = default(Exception);
            nodeElementCollection = default(UANodeElementCollection);
            // The interface marks warnings as not null, so real implementations must assign an
            // empty list rather than leave this default.
            warnings = default(List<Exception>);
        }

        /// <summary>
        /// Calls are batched; the result array is never null, and each element carries its own
        /// success or failure.
        /// </summary>
        [NotNull]
        ValueArrayResult[] IEasyUAEngine.CallMethods(UACallArguments[] callArgumentsArray,
           EasyUAAdaptableParameters adaptableParameters)
        {
            // Unlike the other requirements, these throw ArgumentNullException at runtime when
            // contracts are rewritten, which public callers can observe.
            Contract.Requires<ArgumentNullException>(callArgumentsArray != null);
            Contract.Requires<ArgumentNullException>(adaptableParameters != null);
            Contract.Ensures(Contract.Result<ValueArrayResult[]>() != null);
            return default(ValueArrayResult[]);
        }

        /// <summary>
        /// Changes apply to items already subscribed for this client; an empty array is allowed by
        /// the contract.
        /// </summary>
        void IEasyUAEngine.ChangeMonitoredItems(EasyUAClient easyClient,
            EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            Contract.Requires(easyClient != null);
            Contract.Requires(subscriptionChangeArgumentsArray != null);
        }

        /// <summary>
        /// The exception is returned instead of thrown so discovery failure is an ordinary result;
        /// the collection is meaningful only when it is null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        Exception IEasyUAEngine.DiscoverApplications(String discoveryHost, UAHostParameters hostParameters,
            UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes,
            out UAApplicationElementCollection applicationElementCollection)
        {
            // The host string may be empty as far as this contract goes; only null is rejected.
            Contract.Requires(discoveryHost != null);
            Contract.Requires(hostParameters != null);
            Contract.Requires(discoveryParameters != null);
            applicationElementCollection = default(UAApplicationElementCollection);
            return default(Exception);
        }

        /// <summary>
        /// Each URI in the sequence is a separate discovery server; the contract checks only that
        /// the sequence itself is not null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        Exception IEasyUAEngine.FindApplications(IEnumerable<String> discoveryUriStrings, UADiscoveryParameters discoveryParameters,
            UAApplicationTypes applicationTypes, out UAApplicationElementCollection applicationElementCollection)
        {
            Contract.Requires(discoveryUriStrings != null);
            Contract.Requires(discoveryParameters != null);
            applicationElementCollection = default(UAApplicationElementCollection);
            return default(Exception);
        }

        /// <summary>
        /// The handle is not range-checked here; its meaning is limited to handles this engine
        /// issued for the same client.
        /// </summary>
        EasyUAMonitoredItem IEasyUAEngine.FindMonitoredItem(EasyUAClient easyClient, Int32 handle)
        {
            Contract.Requires(easyClient != null);
            return default(EasyUAMonitoredItem);
        }

        /// <summary>
        /// One result per read argument is expected, in the same order, so callers can match them
        /// by index.
        /// </summary>
        [NotNull]
        UAAttributeDataResult[] IEasyUAEngine.ReadAttributes([NotNull] UAReadArguments[] readArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            Contract.Requires(readArgumentsArray != null);
            Contract.Requires(adaptableParameters != null);
            Contract.Ensures(Contract.Result<UAAttributeDataResult[]>() != null);
            return default(UAAttributeDataResult[]);
        }


        /// <summary>
        /// The returned handles identify the new items for later lookup, change and unsubscribe
        /// calls with the same client.
        /// </summary>
        int[] IEasyUAEngine.SubscribeMonitoredItems(EasyUAClient easyClient,
            EasyUAMonitoredItemArguments[] monitorArgumentsArray, EasyUAAdaptableParameters adaptableParameters)
        {
            Contract.Requires(easyClient != null);
            Contract.Requires(monitorArgumentsArray != null);
            Contract.Requires(adaptableParameters != null);
            Contract.Ensures(Contract.Result<int[]>() != null);
            return default(int[]);
        }


        /// <summary>
        /// Handles come from SubscribeMonitoredItems for the same client; the contract does not
        /// reject an empty array.
        /// </summary>
        void IEasyUAEngine.UnsubscribeMonitoredItems(EasyUAClient easyClient, int[] handleArray)
        {
            Contract.Requires(easyClient != null);
            Contract.Requires(handleArray != null);
        }

        /// <summary>
        /// The parameter name differs from the other methods, but it plays the same adaptable
        /// parameters role.
        /// </summary>
        [NotNull]
        UAWriteResult[] IEasyUAEngine.WriteAttributes([NotNull] UAWriteArguments[] writeArgumentsArray,
            [NotNull] EasyUAAdaptableParameters easyUAAdaptableParameters)
        {
            Contract.Requires(writeArgumentsArray != null);
            Contract.Requires(easyUAAdaptableParameters != null);
            Contract.Ensures(Contract.Result<UAWriteResult[]>() != null);
            return default(UAWriteResult[]);
        }


        /// <summary>
        /// No contract is placed on these members; the stubs exist only because the contract class
        /// must implement the whole interface.
        /// </summary>
        bool IEasyUAEngine.IsDisposed
        {
            get { return default(bool); }
        }

        StringObjectDictionary IEasyUAEngine.LicenseInfo
        {
            get { return default(StringObjectDictionary); }
        }
    }

    /// <summary>
    ///   Contains methods that perform the actual work under the hood of the easy client functionality.
    /// </summary>
    [ContractClass(typeof(IEasyUAEngineContract))]
    internal interface IEasyUAEngine
    {
        /// <summary>
        ///   Gets a the <see cref="EasyUAAdaptableParameters"/> object defining the values of adaptable parameters.
        /// </summary>
        /// <value>
        ///   a new <see cref="EasyUAAdaptableParameters"/> object.
        /// </value>
        [NotNull]
        EasyUAAdaptableParameters AdaptableParameters { get; }

        /// <summary>
        ///   Browses objects in the address space.
        /// </summary>
        /// <param name="endpointDescriptor">
        ///   An object that identifies the endpoint to search. 
        /// </param>
        /// <param name="nodeDescriptor">
        ///   An object that identifies the origin of the 'browse' operation.
        /// </param>
        /// <param name="browseParameters">
        ///   An object that identifies parameters used by the operation. 
        /// </param>
        /// <param name="exception">
        ///   Returns an exception if it occurred, or null if the operation
        ///   has completed successfully.
        /// </param>
        /// <param name="nodeElementCollection">
        ///   If the call succeed, will return the collection of nodes; otherwise returns null.
        /// </param>
        /// <param name="warnings">
        ///   Collection of occurred warnings.
        /// </param>         
        /// <param name="adaptableParameters">
        ///   An object that contains current values of EasyClient.Adaptable.* parameters.
        /// </param>
        void BrowseNodes([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
           [NotNull] UABrowseParameters browseParameters, [NotNull] EasyUAAdaptableParameters adaptableParameters,
           [CanBeNull] out Exception exception,
           [CanBeNull] out UANodeElementCollection nodeElementCollection,
           [NotNull] out List<Exception> warnings);

        /// <summary>
        /// Each element of the result array corresponds to one call argument, so failures stay per
        /// call rather than aborting the batch.
        /// </summary>
        [NotNull]
        ValueArrayResult[] CallMethods([NotNull] UACallArguments[] callArgumentsArray,
           [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        ///   Creates new or changes existing monitored items.
        /// </summary>
        /// <param name="easyClient">
        ///   The client for which the monitored items are to be changed.
        /// </param>
        /// <param name="subscriptionChangeArgumentsArray">
        ///   The arguments describing the changes to be made.
        /// </param>
        void ChangeMonitoredItems([NotNull] EasyUAClient easyClient,
            [NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray);

        /// <summary>
        ///   Discovers applications registered with a specified discovery server.
        /// </summary>
        /// <param name="discoveryHost">
        ///   The server with whom to connect. 
        /// </param>
        /// <param name="hostParameters">
        ///   An object that holds parameters used to connect to the host itself. 
        /// </param>
        /// <param name="discoveryParameters">
        ///   An object that identifies parameters used by the operation. 
        /// </param>
        /// <param name="applicationTypes">
        ///   Flags indicating which types of application to return.
        /// </param>
        /// <param name="applicationElementCollection">
        ///   If the call succeed, will return the collection of discovered applications; otherwise returns null.
        /// </param>
        /// <returns>
        ///   Returns an exception if it occurred, or null if the operation
        ///   has completed successfully.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]        
        [CanBeNull]
        Exception DiscoverApplications([NotNull] String discoveryHost,
           [NotNull] UAHostParameters hostParameters, [NotNull] UADiscoveryParameters discoveryParameters,
           UAApplicationTypes applicationTypes,
           [CanBeNull] out UAApplicationElementCollection applicationElementCollection);

        /// <summary>
        ///   Discovers applications in servers registered with a specified discovery URIs.
        /// </summary>
        /// <param name="discoveryUriStrings">
        ///   A collection of discovery URIs.
        /// </param>
        /// <param name="discoveryParameters">
        ///   An object that identifies parameters used by the operation. 
        /// </param>        
        /// <param name="applicationTypes">
        ///   Flags indicating which types of application to return.
        /// </param>
        /// <param name="applicationElementCollection">
        ///   If the call succeed, will return the collection of discovered applications; otherwise returns null.
        /// </param>
        /// <returns>
        ///   Returns an exception if it occurred, or null if the operation has completed successfully.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]        
        [CanBeNull]
        Exception FindApplications([NotNull] IEnumerable<String> discoveryUriStrings,
            [NotNull] UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes,
            [CanBeNull] out UAApplicationElementCollection applicationElementCollection);


        /// <summary>
        ///   Finds an <see cref="EasyUAMonitoredItem"/> using the handle.
        /// </summary>
        /// <param name="easyClient">
        ///   Client to use for the request.
        /// </param>
        /// <param name="handle">
        ///   The handle to use.
        /// </param>
        [NotNull]
        EasyUAMonitoredItem FindMonitoredItem([NotNull] EasyUAClient easyClient, Int32 handle);

        /// <summary>
        /// Partial failure is reported per element; the array itself is never null.
        /// </summary>
        [NotNull]
        UAAttributeDataResult[] ReadAttributes([NotNull] UAReadArguments[] readArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        ///   Lets clients add monitored items to a new subscription.
        /// </summary>
        /// <param name="easyClient">
        ///   The client for which to subscribe the monitored items.
        /// </param>
        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        int[] SubscribeMonitoredItems([NotNull] EasyUAClient easyClient,
            [NotNull] EasyUAMonitoredItemArguments[] monitorArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        ///   Deletes the specified monitored items.
        /// </summary>
        /// <param name="easyClient">
        ///   The client for which to unsubscribe the monitored items.
        /// </param>
        /// <param name="handleArray">
        ///   An array containing the handles of the items to be unsubscribed.
        /// </param>
        void UnsubscribeMonitoredItems([NotNull] EasyUAClient easyClient,
            [NotNull] Int32[] handleArray);

        /// <summary>
        /// Write results follow the same per-element reporting as reads and method calls.
        /// </summary>
        [NotNull]
        UAWriteResult[] WriteAttributes([NotNull] UAWriteArguments[] writeArgumentsArray,
            [NotNull] EasyUAAdaptableParameters easyUAAdaptableParameters);

        /// <summary>
        /// Lets the owning client detect that the shared engine can no longer be used.
        /// </summary>
        bool IsDisposed { get; }
        /// <summary>
        /// Never null per annotation, so callers may enumerate it without a check.
        /// </summary>
        [NotNull]
        StringObjectDictionary LicenseInfo { get; }
    }
}
