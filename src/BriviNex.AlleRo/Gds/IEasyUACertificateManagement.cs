using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Graphs;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Graphs;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Gds
{
/// -------------------------------------------------------------------------------------------------
/// <summary>
/// Interface for specialized client used to interact with a Global Discovery Server (GDS).
/// </summary>
/// -------------------------------------------------------------------------------------------------

    [PublicAPI]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    public interface IEasyUACertificateManagement : IDisposable
    {
        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Browses the certificate groups available in the Certificate Management information model.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        ///
        /// <returns>
        /// UACertificateGroupElementCollection on success.
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Browses the certificate groups available in the Certificate Management information model.")]
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UACertificateGroupElementCollection BrowseCertificateGroups([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Browses the certificate types available in the Certificate Manager.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="certificateTypeDescriptor">
        /// UANodeDescriptor of the certificate type.
        /// </param>
        /// <returns>
        /// ITreeTraversable&lt;UANodeTreePosition&gt; on success.
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Browses the certificate types available in the Certificate Manager.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        ITreeTraversable<UANodeTreePosition> BrowseCertificateTypeTree(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeDescriptor certificateTypeDescriptor);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Checks the revocation status of the specified certificate using the provided Global Discovery
        /// Server (GDS) endpoint descriptor.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="certificate">
        /// Certificate to be checked.
        /// </param>
        /// <param name="certificateStatus">
        /// out UAStatusCode.
        /// </param>
        /// <param name="validityTime">
        /// out DateTime.
        /// </param>
        /// -------------------------------------------------------------------------------------------------

        [Description("Checks the revocation status of the specified certificate using the provided Global Discovery Server (GDS) endpoint descriptor.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void CheckRevocationStatus(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] byte[] certificate,
            [NotNull] out UAStatusCode certificateStatus,
            out DateTime validityTime);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Finishes a certificate request started with a call to StartNewKeyPairRequest or
        /// StartSigningRequest.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id corresponding to an OPC UA application.
        /// </param>
        /// <param name="requestId">
        /// Request identifier which uniquely identifies the request.
        /// </param>
        /// <param name="certificate">
        /// out byte[].
        /// </param>
        /// <param name="formattedPrivateKey">
        /// out byte[] the private key.
        /// </param>
        /// <param name="issuerCertificateArray">
        /// out byte[][] array.
        /// </param>
        /// -------------------------------------------------------------------------------------------------

        [Description("Finishes a certificate request started with a call to StartNewKeyPairRequest or StartSigningRequest.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void FinishRequest(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId,
            [NotNull] UANodeId requestId,
            [NotNull] out byte[] certificate,
            [CanBeNull] out byte[] formattedPrivateKey,
            [NotNull, ItemNotNull] out byte[][] issuerCertificateArray);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the certificate group element for a given certificate group Id.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="certificateGroupId">
        /// Unique Id corresponding to an OPC UA certificate group in the Certificate Management
        /// information model.
        /// </param>
        ///
        /// <returns>
        /// UACertificateGroupElement.
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Returns the certificate group element for a given certificate group Id.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UACertificateGroupElement GetCertificateGroupElement(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId certificateGroupId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the Ids of certificate groups assigned to application.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id of the application.
        /// </param>
        ///
        /// <returns>
        /// Array of certificate group ids.
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Returns the Ids of certificate groups assigned to application.")]
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UANodeId[] GetCertificateGroupIds(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Checks if an application needs to update its certificate.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id of the application.
        /// </param>
        /// <param name="certificateGroupId">
        /// Unique Id of the certificate group.
        /// </param>
        /// <param name="certificateTypeId">
        /// Unique Id of the application instance certificate type.
        /// </param>
        /// <returns>
        /// Flag indicating whether an application certificate needs to be updated.
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Checks if an application needs to update its certificate.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        bool GetCertificateStatus(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId,
            [NotNull] UANodeId certificateGroupId,
            [NotNull] UANodeId certificateTypeId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Retrieves the node ID of a trust list assigned to an application.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id of the application.
        /// </param>
        /// <param name="certificateGroupId">
        /// Unique Id of the certificate group.
        /// </param>
        ///
        /// <returns>
        /// UANodeId of the trustList that should be updated if the certificate is invalid
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Retrieves the node ID of a trust list assigned to an application.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UANodeId GetTrustList(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId,
            [NotNull] UANodeId certificateGroupId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Revokes a certificate issued by the Certificate Manager.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id corresponding to an OPC UA application whose certificate is to revoke.
        /// </param>
        /// <param name="certificate">
        /// The certificate to revoke.
        /// </param>
        /// -------------------------------------------------------------------------------------------------

        [Description("Revokes a certificate issued by the Certificate Manager.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        void RevokeCertificate(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId,
            [NotNull] byte[] certificate);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Starts a request for a new certificate and private key. The certificate and private key are
        /// returned in the FinishRequest response.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id corresponding to an OPC UA application.
        /// </param>
        /// <param name="certificateGroupId">
        /// Unique Id corresponding to an OPC UA certificate group in the Certificate Management
        /// information model.
        /// </param>
        /// <param name="certificateTypeId">
        /// The Id for the type of Certificate Type.
        /// </param>
        /// <param name="subjectName">
        /// Name representing the subject of the signed certificate.
        /// </param>
        /// <param name="domainNames">
        /// List of domain names that can be used to establish a connection to the application.
        /// </param>
        /// <param name="privateKeyFormat">
        /// The format used for the FormattedPrivateKey returned by FinishRequest. Shall be either "PEM"
        /// or "PFX". Depends on availability of a configured subordinate CA certificate marked as
        /// "NewKeyPairSupported".
        /// </param>
        /// <param name="privateKeyPassword">
        /// The password used to encrypt the FormattedPrivateKey returned by FinishRequest.
        /// </param>
        /// <returns>
        /// The node Id of the request. The request Id is used to identify a request in the Call
        /// Methods.
        /// (e.g. FinishRequest)
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Starts a request for a new certificate and private key. The certificate and private key are returned in the FinishRequest response.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UANodeId StartNewKeyPairRequest([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId, [NotNull] UANodeId certificateGroupId,
            [NotNull] UANodeId certificateTypeId,
            [NotNull] string subjectName, [NotNull] IEnumerable<string> domainNames,
            [NotNull] string privateKeyFormat, [NotNull] string privateKeyPassword);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Initiates a request to create a certificate which uses the private key which the caller
        /// currently has. The new certificate is returned in the FinishRequest response.
        /// </summary>
        ///
        /// <param name="gdsEndpointDescriptor">
        /// Describes the GDS endpoint to connect to.
        /// </param>
        /// <param name="applicationId">
        /// Unique Id corresponding to an OPC UA application.
        /// </param>
        /// <param name="certificateGroupId">
        /// Unique Id corresponding to an OPC UA certificate group in the Certificate Management
        /// information model.
        /// </param>
        /// <param name="certificateTypeId">
        /// The Id for the type of Certificate Type.
        /// </param>
        /// <param name="certificateRequest">
        /// The request containing the public key and subject name.
        /// The subject name in the request will be ignored. The subject name in the parameters for the
        /// full signing request will be used.
        /// </param>
        /// <returns>
        /// The node Id of the request. The request Id is used to identify a request in the Call
        /// Methods.
        /// (e.g. FinishRequest)
        /// </returns>
        /// -------------------------------------------------------------------------------------------------

        [Description("Initiates a request to create a certificate which uses the private key which the caller currently has. The new certificate is returned in the FinishRequest response.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UANodeId StartSigningRequest(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId applicationId,
            [NotNull] UANodeId certificateGroupId,
            [NotNull] UANodeId certificateTypeId,
            [NotNull] byte[] certificateRequest);
    }
}
