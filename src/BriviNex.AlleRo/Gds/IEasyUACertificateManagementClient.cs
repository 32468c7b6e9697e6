using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Graphs;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Graphs;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Gds;

/// <summary>
/// The certificate management of an OPC UA Global Discovery Server (GDS), as used by an OPC UA client.
/// </summary>
/// <remarks>
/// The methods throw <see cref="UAException"/> when the operation fails.
/// </remarks>
[PublicAPI]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
public interface IEasyUACertificateManagementClient : IEasyUACertificateManagement, IEasyUASpecializedClient
{
	/// <summary>Browses the certificate groups of the GDS.</summary>
	[NotNull, ItemNotNull]
	UACertificateGroupElementCollection BrowseCertificateGroups([NotNull] UAEndpointDescriptor gdsEndpointDescriptor);

	/// <summary>Browses the tree of certificate types under the given certificate type.</summary>
	[NotNull]
	ITreeTraversable<UANodeTreePosition> BrowseCertificateTypeTree([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
		[NotNull] UANodeDescriptor certificateTypeDescriptor);

	/// <summary>Checks the revocation status of a certificate.</summary>
	void CheckRevocationStatus([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] byte[] certificate,
		out UAStatusCode certificateStatus, out DateTime validityTime);

	/// <summary>Finishes a certificate request, giving the certificate, the private key and the issuer certificates.</summary>
	void FinishRequest([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId,
		[NotNull] UANodeId requestId, out byte[] certificate, out byte[] formattedPrivateKey, out byte[][] issuerCertificateArray);

	/// <summary>Gets the element of a certificate group.</summary>
	[NotNull]
	UACertificateGroupElement GetCertificateGroupElement([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
		[NotNull] UANodeId certificateGroupId);

	/// <summary>Gets the IDs of the certificate groups of an application.</summary>
	[NotNull, ItemNotNull]
	UANodeId[] GetCertificateGroupIds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId);

	/// <summary>Determines whether the application should request a new certificate for the group and type.</summary>
	bool GetCertificateStatus([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId,
		[NotNull] UANodeId certificateGroupId, [NotNull] UANodeId certificateTypeId);

	/// <summary>Gets the ID of the trust list of a certificate group of an application.</summary>
	[NotNull]
	UANodeId GetTrustList([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId,
		[NotNull] UANodeId certificateGroupId);

	/// <summary>Revokes a certificate of an application.</summary>
	void RevokeCertificate([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId,
		[NotNull] byte[] certificate);

	/// <summary>Starts a request for a new key pair and certificate; gives the request ID.</summary>
	[NotNull]
	UANodeId StartNewKeyPairRequest([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId,
		[NotNull] UANodeId certificateGroupId, [NotNull] UANodeId certificateTypeId, [NotNull] string subjectName,
		[NotNull, ItemNotNull] IEnumerable<string> domainNames, [NotNull] string privateKeyFormat, [CanBeNull] string privateKeyPassword);

	/// <summary>Starts a request to sign a certificate; gives the request ID.</summary>
	[NotNull]
	UANodeId StartSigningRequest([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId,
		[NotNull] UANodeId certificateGroupId, [NotNull] UANodeId certificateTypeId, [NotNull] byte[] certificateRequest);
}
