using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using Opc.Ua;
using Opc.Ua.Configuration;

using BriviNex.BaseLib.NetSdkInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.DataValueModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Implementations.NetSdk.Internal;

namespace BriviNex.EasyOpc.UA.Implementations.NetSdk.Internal
{
    /// <summary>
    /// Defines the interface that all easy UA engine classes must implement for internal purposes.
    /// </summary>
    /// <remarks>
    /// This interface must not be exposed to the outer world (publicly). It's sole purpose is
    /// internal.
    /// </remarks>
    internal interface IEasyUAEngine
    {
        /// <summary>
        /// Parameters that are used for any session that is (or will be) created.
        /// </summary>
        [NotNull]
        EasyUAAdaptableParameters AdaptableParameters { get; set; }

        /// <summary>
        /// Callers check this before using the engine, because a disposed engine cannot serve
        /// further requests.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Access to shared parameters, used to resolve nullable parameter references.
        /// </summary>
        [NotNull]
        EasyUASharedParameters SharedParameters { get; set; }

        /// <summary>
        /// Returns null on success; otherwise the exception that describes the failure is returned
        /// rather than thrown.
        /// </summary>
        [CanBeNull]
        Exception AddTrustList([NotNull] UATrustListDataType trustList);

        /// <summary>
        /// Browses multiple nodes.
        /// </summary>
        /// <param name="browseArgumentsArray">Array of element ids that specify nodes to browse, and direction.</param>
        /// <param name="adaptableParameters">Configuration parameters like Wait are not used.</param>
        [NotNull]
        UANodeElementCollectionResult[] BrowseNodes([NotNull] UABrowseArguments[] browseArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        /// Returns one result per call argument, in the same order as the input array.
        /// </summary>
        [NotNull]
        ValueArrayResult[] CallMethods([NotNull] UACallArguments[] callArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        /// Monitored items are resolved through the given client, so only items that client
        /// subscribed can be changed.
        /// </summary>
        void ChangeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray);

        /// <summary>
        /// Follows the error-return pattern: null means success, and the out collection is then
        /// filled. With flatten set, the nested results are returned as a single level.
        /// </summary>
        [CanBeNull]
        Exception DiscoverApplications([NotNull] string discoveryHost, [NotNull] UAHostParameters hostParameters,
            [NotNull] UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes,
            bool flatten, [CanBeNull] out UADiscoveryElementCollection discoveryElementCollection);

        /// <summary>
        /// The capability filter limits which servers found on the network are returned; deepen
        /// asks for further detail about each server found.
        /// </summary>
        [CanBeNull]
        Exception DiscoverApplicationsOnNetwork([NotNull] string discoveryHost,
            [NotNull] IEnumerable<string> serverCapabilityFilter, [NotNull] UAHostParameters hostParameters,
            [NotNull] UADiscoveryParameters discoveryParameters, bool deepen,
            [CanBeNull] out UADiscoveryElementCollection discoveryElementCollection);

        /// <summary>
        /// Queries each discovery URI in the list; with flatten set, the results are combined into
        /// a single level.
        /// </summary>
        [CanBeNull]
        Exception FindApplications([NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes,
            bool flatten, [CanBeNull] out UADiscoveryElementCollection discoveryElementCollection);

        /// <summary>
        /// The annotation says this never returns null, so a handle the client does not own has to
        /// be reported some other way than a null result.
        /// </summary>
        [NotNull]
        EasyUAMonitoredItem FindMonitoredItem([NotNull] NetSdkEasyUAClient easyClient, int handle);

        /// <summary>
        /// Returns null on success, with the description of the local application placed in the out
        /// parameter.
        /// </summary>
        [CanBeNull]
        Exception GetApplicationElement([CanBeNull] out UAApplicationElement applicationElement);

        /// <summary>
        /// With matchDiscoveryUriSchemes set, endpoints are expected to share the URI scheme of the
        /// discovery URI they came from.
        /// </summary>
        [CanBeNull]
        Exception GetEndpoints([NotNull] IEnumerable<string> discoveryUris,
            [NotNull] IEnumerable<string> transportProfileUriStrings, [NotNull] UADiscoveryParameters discoveryParameters,
            bool matchDiscoveryUriSchemes, [CanBeNull] out UADiscoveryElementCollection discoveryElementCollection);

        /// <summary>
        /// The certificate returned here is the instance certificate; the following method returns
        /// it together with its private key.
        /// </summary>
        [CanBeNull]
        Exception GetInstanceCertificate([CanBeNull] out X509Certificate2 certificate);
        /// <summary>
        /// Unlike GetInstanceCertificate, the certificate returned here is expected to carry its
        /// private key.
        /// </summary>
        [CanBeNull]
        Exception GetInstanceCertificatePrivateKey([CanBeNull] out X509Certificate2 certificate);

        /// <summary>
        /// Returns null on success, with the subject name placed in the out parameter.
        /// </summary>
        [CanBeNull]
        Exception GetInstanceCertificateSubjectName([CanBeNull] out string instanceCertificateSubjectName);

        /// <summary>
        /// Reads multiple attributes.
        /// </summary>
        /// <param name="readArgumentsArray">Arguments specifying attributes to read.</param>
        /// <param name="adaptableParameters">Configuration parameters like Wait are not used.</param>
        [NotNull]
        UAAttributeDataResult[] ReadAttributes([NotNull] UAReadArguments[] readArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        /// Both arguments may be null, and the private key is passed separately from the
        /// certificate. Returns null on success.
        /// </summary>
        [CanBeNull]
        Exception SetInstanceCertificate([CanBeNull] X509Certificate2 certificate, [CanBeNull] byte[] privateKey);

        /// <summary>
        /// A client has to be registered before it subscribes, so that its monitored items can be
        /// traced back to it by handle.
        /// </summary>
        void RegisterClient([NotNull] NetSdkEasyUAClient easyClient);
        /// <summary>
        /// Called when the client stops using this engine.
        /// </summary>
        void UnregisterClient([NotNull] NetSdkEasyUAClient easyClient);
        /// <summary>
        /// Returns one handle per argument, in input order; these handles are what
        /// FindMonitoredItem and UnsubscribeMonitoredItems take.
        /// </summary>
        [NotNull]
        int[] SubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] EasyUAMonitoredItemArguments[] monitorArgumentsArray, [NotNull] EasyUAAdaptableParameters adaptableParameters);

        /// <summary>
        /// The handles have to come from SubscribeMonitoredItems for the same client.
        /// </summary>
        void UnsubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient, [NotNull] int[] handleArray);

        /// <summary>
        /// Writes multiple attributes.
        /// </summary>
        /// <param name="writeArgumentsArray">Arguments specifying attributes to write.</param>
        /// <param name="easyUAAdaptableParameters">Configuration parameters like Wait are not used.</param>
        [NotNull]
        UAWriteResult[] WriteAttributes([NotNull] UAWriteArguments[] writeArgumentsArray,
            [NotNull] EasyUAAdaptableParameters easyUAAdaptableParameters);
    }
}
