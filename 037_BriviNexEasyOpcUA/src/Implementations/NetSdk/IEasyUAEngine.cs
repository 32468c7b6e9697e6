/*
 * Declares the engine contract used by the SDK edition's client. Browse, read, write and
 * method-call operations take argument arrays plus adaptable parameters and return result arrays.
 * Discovery operations hand back an Exception that can be null, together with an out element
 * collection. Monitored items are managed per client and addressed by int handles. Adaptable and
 * shared parameters are settable properties, and IsDisposed reports whether the object has been
 * disposed.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
    /// <summary>
    ///   Interface that describes the <see cref="IEasyUAEngine"/> implementation by the SDK Edition.</summary>
    interface IEasyUAEngine
    {
        /// <summary>
        /// Gets or sets the <see cref="EasyUAAdaptableParameters"/> object in use.</summary>
        [NotNull]
        EasyUAAdaptableParameters AdaptableParameters { get; set; }

        /// <summary>
        /// Gets a value indicating whether the object has been disposed.</summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Gets or sets the <see cref="EasyUASharedParameters"/> object in use.</summary>
        [NotNull]
        EasyUASharedParameters SharedParameters { get; set; }

        /// <summary>
        /// Browse, read, write and call each take an array of argument objects and return an array
        /// of result objects. Each also takes an adaptable parameters object per call, separate
        /// from the AdaptableParameters property.
        /// </summary>
        [NotNull]
        UANodeElementCollectionResult[] BrowseNodes([NotNull] UABrowseArguments[] browseArgumentsArray, [NotNull] EasyUAAdaptableParameters adaptableParameters);
        [NotNull]
        ValueArrayResult[] CallMethods([NotNull] UACallArguments[] callArgumentsArray, [NotNull] EasyUAAdaptableParameters adaptableParameters);
        void ChangeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient, [NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray);
        /// <summary>
        /// Discovery methods report failure through the returned Exception rather than a result
        /// array, and the out collection is marked as possibly null.
        /// </summary>
        [CanBeNull]
        Exception DiscoverApplications([NotNull] string discoveryHost, [NotNull] UAHostParameters hostParameters, [NotNull] UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes, bool flatten, [CanBeNull] out UADiscoveryElementCollection discoveryElementCollection);
        [CanBeNull]
        Exception DiscoverApplicationsOnNetwork([NotNull] string discoveryHost, [NotNull] IEnumerable<string> serverCapabilityFilter, [NotNull] UAHostParameters hostParameters, [NotNull] UADiscoveryParameters discoveryParameters, bool deepen, [CanBeNull] out UADiscoveryElementCollection discoveryElementCollection);
        [CanBeNull]
        Exception FindApplications([NotNull] IEnumerable<string> discoveryUriStrings, [NotNull] UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes, bool flatten, [CanBeNull] out UADiscoveryElementCollection discoveryElementCollection);
        /// <summary>
        /// The handle is an int, the same type as the entries that SubscribeMonitoredItems returns
        /// and that UnsubscribeMonitoredItems accepts.
        /// </summary>
        [NotNull]
        EasyUAMonitoredItem FindMonitoredItem([NotNull] NetSdkEasyUAClient easyClient, int handle);
        [CanBeNull]
        Exception GetEndpoints([NotNull] IEnumerable<string> discoveryUris, [NotNull] IEnumerable<string> transportProfileUriStrings, [NotNull] UADiscoveryParameters discoveryParameters, bool matchDiscoveryUriSchemes, [CanBeNull] out UADiscoveryElementCollection discoveryElementCollection);
        [NotNull]
        UAAttributeDataResult[] ReadAttributes([NotNull] UAReadArguments[] readArgumentsArray, [NotNull] EasyUAAdaptableParameters adaptableParameters);
        /// <summary>
        /// Registration, unregistration and every monitored-item method take a NetSdkEasyUAClient
        /// instance as their first argument.
        /// </summary>
        void RegisterClient([NotNull] NetSdkEasyUAClient easyClient);
        void UnregisterClient([NotNull] NetSdkEasyUAClient easyClient);
        /// <summary>
        /// Takes the client that owns the new monitored items and returns an int array rather than
        /// result objects.
        /// </summary>
        [NotNull]
        int[] SubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient, [NotNull] EasyUAMonitoredItemArguments[] monitorArgumentsArray, [NotNull] EasyUAAdaptableParameters adaptableParameters);
        void UnsubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient, [NotNull] int[] handleArray);
        [NotNull]
        UAWriteResult[] WriteAttributes([NotNull] UAWriteArguments[] writeArgumentsArray, [NotNull] EasyUAAdaptableParameters easyUAAdaptableParameters);
    }
}
