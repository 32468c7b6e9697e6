using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComponentModel;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Represents an OPC UA client application.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This interface represents an <see cref="IEasyUAApplication"/>, which is an OPC UA client application, or an OPC UA server application hosted by a client (.NET Client SDK).
    /// Besides performing operations that are common to any OPC UA application, it also provides functionality that is typical only to a client application, such as managing communication with a GDS.
    /// </para>
    /// <para>
    /// OPC UA client applications are commonly configured at run-time by automatically <i>discovering</i> the environment,
    /// i.e. finding various responsive applications on the network, and setting up communication between the application and them.
    /// The first step of the discovery sequence is typically sending a service call,
    /// looking for GDS's or discovery servers (LDS or GDS).
    /// </para>
    /// <para>
    /// Besides sending discovery service calls manually via <see cref="M:BriviNex.EasyOpc.UA.UAClient.FindServers"/>
    /// and <see cref="M:BriviNex.EasyOpc.UA.UAClient.FindServersOnNetwork"/>, this class provides higher-level methods to perform typical administrative and infrastructure tasks,
    /// e.g. the <see cref="RegisterToGds"/> method.
    /// </para>
    /// <para>
    /// <b>Managing GDS endpoints.</b>
    /// </para>
    /// <para>
    /// This interface has methods such as <see cref="RegisterToGds"/> and <see cref="UnregisterFromGds"/>
    /// that work with a GDS. As a client application may work with multiple GDS's, all of these methods accept
    /// an endpoint descriptor parameter that specifies the GDS the operation is performed with.
    /// </para>
    /// <para>
    /// This interface has properties such as <see cref="ApplicationStoreGroup"/> and <see cref="ApplicationIdDictionary"/>
    /// that are global to the client application, i.e. a connection to any GDS is managed this way.
    /// </para>
    /// </remarks>
    [ExceptionContractVerification(true)]
    [ComVisible(false)]
    public interface
        IEasyUAApplication
    {
        /// <summary>
        /// The PKI store group used by the OPC UA application.
        /// </summary>
        [NotNull]
        IPkiApplicationStoreGroup ApplicationStoreGroup
        {
            // The store group is always available and reading it never throws, so callers may use
            // it before any GDS operation.
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.
        /// </summary>
        [Description(
            "A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")]
        [ElementsNotNull]
        [NotNull]
        IReadOnlyDictionary<UAEndpointDescriptor, UANodeId> ApplicationIdDictionary
        {
            // Keyed by GDS endpoint, because one application may be registered with several GDS's
            // and each one assigns its own ID. Entries hold only the IDs known to this
            // application, which need not match what the GDS currently holds.
            [ThrowsNothing]
            get;
        }

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <param name="parameters">
        /// <copydocref nameref="ParametersParameter(UAObtainNewCertificateParameters)"/>
        /// </param>
        /// <param name="asyncCallback">
        /// <copydocref nameref="AsyncCallback"/>
        /// </param>
        /// <param name="state">
        /// <copydocref nameref="State"/>
        /// </param>
        /// <param name="progress">
        /// <copydocref nameref="Progress"/>
        /// </param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        IAsyncResult BeginObtainNewCertificate([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UAObtainNewCertificateParameters parameters, [CanBeNull] AsyncCallback asyncCallback,
            [CanBeNull] object state, [CanBeNull] IProgress<string[]> progress);

        /// <param name="asyncResult">
        /// <copydocref nameref="AsyncResult"/>
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        void CancelObtainNewCertificate([NotNull] IAsyncResult asyncResult);

        /// <param name="asyncResult">
        /// <copydocref nameref="AsyncResult"/>
        /// </param>
        /// <returns>
        /// <para>
        /// A PKI certificate.
        /// </para>
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        IPkiCertificate EndObtainNewCertificate([NotNull] IAsyncResult asyncResult);

        /// <param name="stream">
        /// <copydocref nameref="Stream"/>
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        void ExportApplicationConfiguration([NotNull] Stream stream);

        /// <param name="stream">
        /// <copydocref nameref="Stream"/>
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        void ExportRegisteredApplication([NotNull] Stream stream);

        /// <param name="stream">
        /// <copydocref nameref="Stream"/>
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        void ExportSecuredApplication([NotNull] Stream stream);

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <returns>
        /// The method returns a <see cref="T:System.Collections.Generic.IReadOnlyDictionary`2"/> of <see cref="T:BriviNex.EasyOpc.UA.AddressSpace.UANodeId"/> elements, in which the keys
        /// are <see cref="T:BriviNex.EasyOpc.UA.AddressSpace.UANodeId"/> objects and the values are <see cref="T:BriviNex.EasyOpc.UA.Discovery.UAApplicationElement"/> objects.
        /// </returns>
        [Description("Finds all registrations for this application URI in the GDS.")]
        [ElementsNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// <returns>
        /// The result is a <see cref="UAApplicationManifest"/> object describing the application.
        /// </returns>
        [Description(
            "Gets the OPC UA application manifest, i.e. the application registration information together with data related to PKI administration, such as paths to the certificate stores used.")]
        [NotNull]
        [Throws(typeof(UAException))]
        UAApplicationManifest GetApplicationManifest();

        /// <returns>
        /// The result is a PKI certificate, or <b>null</b> if the application is currently not configured to use any instance certificate.
        /// </returns>
        [CanBeNull]
        [Description("Gets the instance certificate the application is currently configured to use.")]
        [Throws(typeof(UAException))]
        IPkiCertificate GetInstanceCertificate();

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        [Description(
            "Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        UATrustListMasks RefreshTrustLists([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <returns>
        /// The result is the application ID the GDS assigned to itself. The application ID can be thereafter found
        /// in the dictionary returned by <see cref="ApplicationIdDictionary"/>.
        /// </returns>
        [Description(
            "Creates an application registration in the GDS, assigning it a new application ID. Existing registrations with the same application URI are removed first.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        UANodeId RegisterToGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// <summary>
        /// Removes the instance certificate the application is currently configured to use.
        /// </summary>
        [Description("Removes the instance certificate the application is currently configured to use.")]
        [Throws(typeof(UAException))]
        void RemoveInstanceCertificate();

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        [Description(
            "Removes an application registration from the GDS, if it exists. All existing registrations for the application URI are removed.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        void UnregisterFromGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <returns>
        /// The result is the application ID the GDS assigned to itself. The application ID can be thereafter found
        /// in the dictionary returned by <see cref="ApplicationIdDictionary"/>.
        /// </returns>
        [Description(
            "Updates an application registration in the GDS, keeping its application ID. A new registration is created if the application is not yet registered in the GDS. Preexisting registrations with the same application URI are removed.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        UANodeId UpdateGdsRegistration([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);
    }
}
