using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// The code bits of the status code.
	/// </summary>
	[ComVisible(true), Description("The code bits of the status code (UAStatusCode)"), PublicAPI]
	[Designable(true)]
	[DisplayName2("OPC UA Code Bits")]
	[Guid("DA959564-5B0D-43B8-99D9-AF392B255CFB")]
	public enum UACodeBits
	{
		#region "Overall severity codes"

		/// <summary>
		/// The operation succeeded.
		/// </summary>
		[Description("The operation succeeded.")]
		Good = 0x0000,

		/// <summary>
		/// The operation was uncertain.
		/// </summary>
		[Description("The operation was uncertain.")]
		Uncertain = 0x4000,

		/// <summary>
		/// The operation failed.
		/// </summary>
		[Description("The operation failed.")]
		Bad = 0x8000,

		#endregion

		#region "General errors"

		/// <summary>
		/// An unexpected error occurred.
		/// </summary>
		[Description("An unexpected error occurred.")]
		BadUnexpectedError = 0x8001,

		/// <summary>
		/// An internal error occurred as a result of a programming or configuration error.
		/// </summary>
		[Description("An internal error occurred as a result of a programming or configuration error.")]
		BadInternalError = 0x8002,

		/// <summary>
		/// Not enough memory to complete the operation.
		/// </summary>
		[Description("Not enough memory to complete the operation.")]
		BadOutOfMemory = 0x8003,

		/// <summary>
		/// An operating system resource is not available.
		/// </summary>
		[Description("An operating system resource is not available.")]
		BadResourceUnavailable = 0x8004,

		/// <summary>
		/// A low level communication error occurred.
		/// </summary>
		[Description("A low level communication error occurred.")]
		BadCommunicationError = 0x8005,

		/// <summary>
		/// Encoding halted because of invalid data in the objects being serialized.
		/// </summary>
		[Description("Encoding halted because of invalid data in the objects being serialized.")]
		BadEncodingError = 0x8006,

		/// <summary>
		/// Decoding halted because of invalid data in the stream.
		/// </summary>
		[Description("Decoding halted because of invalid data in the stream.")]
		BadDecodingError = 0x8007,

		/// <summary>
		/// The message encoding/decoding limits imposed by the stack have been exceeded.
		/// </summary>
		[Description("The message encoding/decoding limits imposed by the stack have been exceeded.")]
		BadEncodingLimitsExceeded = 0x8008,

		/// <summary>
		/// The request message size exceeds limits set by the server.
		/// </summary>
		[Description("The request message size exceeds limits set by the server.")]
		BadRequestTooLarge = 0x80B8,

		/// <summary>
		/// The response message size exceeds limits set by the client.
		/// </summary>
		[Description("The response message size exceeds limits set by the client.")]
		BadResponseTooLarge = 0x80B9,

		/// <summary>
		/// An unrecognized response was received from the server.
		/// </summary>
		[Description("An unrecognized response was received from the server.")]
		BadUnknownResponse = 0x8009,

		/// <summary>
		/// The operation timed out.
		/// </summary>
		[Description("The operation timed out.")]
		BadTimeout = 0x800A,

		/// <summary>
		/// The server does not support the requested service.
		/// </summary>
		[Description("The server does not support the requested service.")]
		BadServiceUnsupported = 0x800B,

		/// <summary>
		/// The operation was cancelled because the application is shutting down.
		/// </summary>
		[Description("The operation was cancelled because the application is shutting down.")]
		BadShutdown = 0x800C,

		/// <summary>
		/// The operation could not complete because the client is not connected to the server.
		/// </summary>
		[Description("The operation could not complete because the client is not connected to the server.")]
		BadServerNotConnected = 0x800D,

		/// <summary>
		/// The server has stopped and cannot process any requests.
		/// </summary>
		[Description("The server has stopped and cannot process any requests.")]
		BadServerHalted = 0x800E,

		/// <summary>
		/// No processing could be done because there was nothing to do.
		/// </summary>
		[Description("No processing could be done because there was nothing to do.")]
		BadNothingToDo = 0x800F,

		/// <summary>
		/// The request could not be processed because it specified too many operations.
		/// </summary>
		[Description("The request could not be processed because it specified too many operations.")]
		BadTooManyOperations = 0x8010,

		/// <summary>
		/// The request could not be processed because there are too many monitored items in the subscription.
		/// </summary>
		[Description("The request could not be processed because there are too many monitored items in the subscription.")]
		BadTooManyMonitoredItems = 0x80DB,

		/// <summary>
		/// The extension object cannot be (de)serialized because the data type id is not recognized.
		/// </summary>
		[Description("The extension object cannot be (de)serialized because the data type id is not recognized.")]
		BadDataTypeIdUnknown = 0x8011,

		/// <summary>
		/// The certificate provided as a parameter is not valid.
		/// </summary>
		[Description("The certificate provided as a parameter is not valid.")]
		BadCertificateInvalid = 0x8012,

		/// <summary>
		/// An error occurred verifying security.
		/// </summary>
		[Description("An error occurred verifying security.")]
		BadSecurityChecksFailed = 0x8013,

		/// <summary>
		/// The certificate does not meet the requirements of the security policy.
		/// </summary>
		[Description("The certificate does not meet the requirements of the security policy.")]
		BadCertificatePolicyCheckFailed = 0x8114,

		/// <summary>
		/// The certificate has expired or is not yet valid.
		/// </summary>
		[Description("The certificate has expired or is not yet valid.")]
		BadCertificateTimeInvalid = 0x8014,

		/// <summary>
		/// An issuer certificate has expired or is not yet valid.
		/// </summary>
		[Description("An issuer certificate has expired or is not yet valid.")]
		BadCertificateIssuerTimeInvalid = 0x8015,

		/// <summary>
		/// The HostName used to connect to a server does not match a HostName in the certificate.
		/// </summary>
		[Description("The HostName used to connect to a server does not match a HostName in the certificate.")]
		BadCertificateHostNameInvalid = 0x8016,

		/// <summary>
		/// The URI specified in the ApplicationDescription does not match the URI in the certificate.
		/// </summary>
		[Description("The URI specified in the ApplicationDescription does not match the URI in the certificate.")]
		BadCertificateUriInvalid = 0x8017,

		/// <summary>
		/// The certificate may not be used for the requested operation.
		/// </summary>
		[Description("The certificate may not be used for the requested operation.")]
		BadCertificateUseNotAllowed = 0x8018,

		/// <summary>
		/// The issuer certificate may not be used for the requested operation.
		/// </summary>
		[Description("The issuer certificate may not be used for the requested operation.")]
		BadCertificateIssuerUseNotAllowed = 0x8019,

		/// <summary>
		/// The certificate is not trusted.
		/// </summary>
		[Description("The certificate is not trusted.")]
		BadCertificateUntrusted = 0x801A,

		/// <summary>
		/// It was not possible to determine if the certificate has been revoked.
		/// </summary>
		[Description("It was not possible to determine if the certificate has been revoked.")]
		BadCertificateRevocationUnknown = 0x801B,

		/// <summary>
		/// It was not possible to determine if the issuer certificate has been revoked.
		/// </summary>
		[Description("It was not possible to determine if the issuer certificate has been revoked.")]
		BadCertificateIssuerRevocationUnknown = 0x801C,

		/// <summary>
		/// The certificate has been revoked.
		/// </summary>
		[Description("The certificate has been revoked.")]
		BadCertificateRevoked = 0x801D,

		/// <summary>
		/// The issuer certificate has been revoked.
		/// </summary>
		[Description("The issuer certificate has been revoked.")]
		BadCertificateIssuerRevoked = 0x801E,

		/// <summary>
		/// The certificate chain is incomplete.
		/// </summary>
		[Description("The certificate chain is incomplete.")]
		BadCertificateChainIncomplete = 0x810D,

		/// <summary>
		/// User does not have permission to perform the requested operation.
		/// </summary>
		[Description("User does not have permission to perform the requested operation.")]
		BadUserAccessDenied = 0x801F,

		/// <summary>
		/// The user identity token is not valid.
		/// </summary>
		[Description("The user identity token is not valid.")]
		BadIdentityTokenInvalid = 0x8020,

		/// <summary>
		/// The user identity token is valid but the server has rejected it.
		/// </summary>
		[Description("The user identity token is valid but the server has rejected it.")]
		BadIdentityTokenRejected = 0x8021,

		/// <summary>
		/// The specified secure channel is no longer valid.
		/// </summary>
		[Description("The specified secure channel is no longer valid.")]
		BadSecureChannelIdInvalid = 0x8022,

		/// <summary>
		/// The timestamp is outside the range allowed by the server.
		/// </summary>
		[Description("The timestamp is outside the range allowed by the server.")]
		BadInvalidTimestamp = 0x8023,

		/// <summary>
		/// The nonce does appear to be not a random value or it is not the correct length.
		/// </summary>
		[Description("The nonce does appear to be not a random value or it is not the correct length.")]
		BadNonceInvalid = 0x8024,

		/// <summary>
		/// The session id is not valid.
		/// </summary>
		[Description("The session id is not valid.")]
		BadSessionIdInvalid = 0x8025,

		/// <summary>
		/// The session was closed by the client.
		/// </summary>
		[Description("The session was closed by the client.")]
		BadSessionClosed = 0x8026,

		/// <summary>
		/// The session cannot be used because ActivateSession has not been called.
		/// </summary>
		[Description("The session cannot be used because ActivateSession has not been called.")]
		BadSessionNotActivated = 0x8027,

		/// <summary>
		/// The subscription id is not valid.
		/// </summary>
		[Description("The subscription id is not valid.")]
		BadSubscriptionIdInvalid = 0x8028,

		/// <summary>
		/// The header for the request is missing or invalid.
		/// </summary>
		[Description("The header for the request is missing or invalid.")]
		BadRequestHeaderInvalid = 0x802A,

		/// <summary>
		/// The timestamps to return parameter is invalid.
		/// </summary>
		[Description("The timestamps to return parameter is invalid.")]
		BadTimestampsToReturnInvalid = 0x802B,

		/// <summary>
		/// The request was cancelled by the client.
		/// </summary>
		[Description("The request was cancelled by the client.")]
		BadRequestCancelledByClient = 0x802C,

		/// <summary>
		/// Too many arguments were provided.
		/// </summary>
		[Description("Too many arguments were provided.")]
		BadTooManyArguments = 0x80E5,

		/// <summary>
		/// The server requires a license to operate in general or to perform a service or operation, but existing license is expired.
		/// </summary>
		[Description("The server requires a license to operate in general or to perform a service or operation, but existing license is expired.")]
		BadLicenseExpired = 0x810E,

		/// <summary>
		/// The server has limits on number of allowed operations / objects, based on installed licenses, and these limits where exceeded.
		/// </summary>
		[Description("The server has limits on number of allowed operations / objects, based on installed licenses, and these limits where exceeded.")]
		BadLicenseLimitsExceeded = 0x810F,

		/// <summary>
		/// The server does not have a license which is required to operate in general or to perform a service or operation.
		/// </summary>
		[Description("The server does not have a license which is required to operate in general or to perform a service or operation.")]
		BadLicenseNotAvailable = 0x8110,

		#endregion

		#region "General success codes"

		/// <summary>
		/// The subscription was transferred to another session.
		/// </summary>
		[Description("The subscription was transferred to another session.")]
		GoodSubscriptionTransferred = 0x002D,

		/// <summary>
		/// The processing will complete asynchronously.
		/// </summary>
		[Description("The processing will complete asynchronously.")]
		GoodCompletesAsynchronously = 0x002E,

		/// <summary>
		/// Sampling has slowed down due to resource limitations.
		/// </summary>
		[Description("Sampling has slowed down due to resource limitations.")]
		GoodOverload = 0x002F,

		/// <summary>
		/// The value written was accepted but was clamped.
		/// </summary>
		[Description("The value written was accepted but was clamped.")]
		GoodClamped = 0x0030,

		#endregion

		#region "General bad value quality codes"

		/// <summary>
		/// Communication with the data source is defined, but not established, and there is no last known value available.
		/// </summary>
		[Description("Communication with the data source is defined, but not established, and there is no last known value available.")]
		BadNoCommunication = 0x8031,

		/// <summary>
		/// Waiting for the server to obtain values from the underlying data source.
		/// </summary>
		[Description("Waiting for the server to obtain values from the underlying data source.")]
		BadWaitingForInitialData = 0x8032,

		#endregion

		#region "Operation level result codes"

		/// <summary>
		/// The syntax of the node id is not valid.
		/// </summary>
		[Description("The syntax of the node id is not valid.")]
		BadNodeIdInvalid = 0x8033,

		/// <summary>
		/// The node id refers to a node that does not exist in the server address space.
		/// </summary>
		[Description("The node id refers to a node that does not exist in the server address space.")]
		BadNodeIdUnknown = 0x8034,

		/// <summary>
		/// The attribute is not supported for the specified Node.
		/// </summary>
		[Description("The attribute is not supported for the specified Node.")]
		BadAttributeIdInvalid = 0x8035,

		/// <summary>
		/// The syntax of the index range parameter is invalid.
		/// </summary>
		[Description("The syntax of the index range parameter is invalid.")]
		BadIndexRangeInvalid = 0x8036,

		/// <summary>
		/// No data exists within the range of indexes specified.
		/// </summary>
		[Description("No data exists within the range of indexes specified.")]
		BadIndexRangeNoData = 0x8037,

		/// <summary>
		/// The data encoding is invalid.
		/// </summary>
		[Description("The data encoding is invalid.")]
		BadDataEncodingInvalid = 0x8038,

		/// <summary>
		/// The server does not support the requested data encoding for the node.
		/// </summary>
		[Description("The server does not support the requested data encoding for the node.")]
		BadDataEncodingUnsupported = 0x8039,

		/// <summary>
		/// The access level does not allow reading or subscribing to the Node.
		/// </summary>
		[Description("The access level does not allow reading or subscribing to the Node.")]
		BadNotReadable = 0x803A,

		/// <summary>
		/// The access level does not allow writing to the Node.
		/// </summary>
		[Description("The access level does not allow writing to the Node.")]
		BadNotWritable = 0x803B,

		/// <summary>
		/// The value was out of range.
		/// </summary>
		[Description("The value was out of range.")]
		BadOutOfRange = 0x803C,

		/// <summary>
		/// The requested operation is not supported.
		/// </summary>
		[Description("The requested operation is not supported.")]
		BadNotSupported = 0x803D,

		/// <summary>
		/// A requested item was not found or a search operation ended without success.
		/// </summary>
		[Description("A requested item was not found or a search operation ended without success.")]
		BadNotFound = 0x803E,

		/// <summary>
		/// The object cannot be used because it has been deleted.
		/// </summary>
		[Description("The object cannot be used because it has been deleted.")]
		BadObjectDeleted = 0x803F,

		/// <summary>
		/// Requested operation is not implemented.
		/// </summary>
		[Description("Requested operation is not implemented.")]
		BadNotImplemented = 0x8040,

		/// <summary>
		/// The monitoring mode is invalid.
		/// </summary>
		[Description("The monitoring mode is invalid.")]
		BadMonitoringModeInvalid = 0x8041,

		/// <summary>
		/// The monitoring item id does not refer to a valid monitored item.
		/// </summary>
		[Description("The monitoring item id does not refer to a valid monitored item.")]
		BadMonitoredItemIdInvalid = 0x8042,

		/// <summary>
		/// The monitored item filter parameter is not valid.
		/// </summary>
		[Description("The monitored item filter parameter is not valid.")]
		BadMonitoredItemFilterInvalid = 0x8043,

		/// <summary>
		/// The server does not support the requested monitored item filter.
		/// </summary>
		[Description("The server does not support the requested monitored item filter.")]
		BadMonitoredItemFilterUnsupported = 0x8044,

		/// <summary>
		/// A monitoring filter cannot be used in combination with the attribute specified.
		/// </summary>
		[Description("A monitoring filter cannot be used in combination with the attribute specified.")]
		BadFilterNotAllowed = 0x8045,

		/// <summary>
		/// A mandatory structured parameter was missing or null.
		/// </summary>
		[Description("A mandatory structured parameter was missing or null.")]
		BadStructureMissing = 0x8046,

		/// <summary>
		/// The event filter is not valid.
		/// </summary>
		[Description("The event filter is not valid.")]
		BadEventFilterInvalid = 0x8047,

		/// <summary>
		/// The content filter is not valid.
		/// </summary>
		[Description("The content filter is not valid.")]
		BadContentFilterInvalid = 0x8048,

		/// <summary>
		/// An unrecognized operator was provided in a filter.
		/// </summary>
		[Description("An unrecognized operator was provided in a filter.")]
		BadFilterOperatorInvalid = 0x80C1,

		/// <summary>
		/// A valid operator was provided, but the server does not provide support for this filter operator.
		/// </summary>
		[Description("A valid operator was provided, but the server does not provide support for this filter operator.")]
		BadFilterOperatorUnsupported = 0x80C2,

		/// <summary>
		/// The number of operands provided for the filter operator was less then expected for the operand provided.
		/// </summary>
		[Description("The number of operands provided for the filter operator was less then expected for the operand provided.")]
		BadFilterOperandCountMismatch = 0x80C3,

		/// <summary>
		/// The operand used in a content filter is not valid.
		/// </summary>
		[Description("The operand used in a content filter is not valid.")]
		BadFilterOperandInvalid = 0x8049,

		/// <summary>
		/// The referenced element is not a valid element in the content filter.
		/// </summary>
		[Description("The referenced element is not a valid element in the content filter.")]
		BadFilterElementInvalid = 0x80C4,

		/// <summary>
		/// The referenced literal is not a valid value.
		/// </summary>
		[Description("The referenced literal is not a valid value.")]
		BadFilterLiteralInvalid = 0x80C5,

		/// <summary>
		/// The continuation point provide is longer valid.
		/// </summary>
		[Description("The continuation point provide is longer valid.")]
		BadContinuationPointInvalid = 0x804A,

		/// <summary>
		/// The operation could not be processed because all continuation points have been allocated.
		/// </summary>
		[Description("The operation could not be processed because all continuation points have been allocated.")]
		BadNoContinuationPoints = 0x804B,

		/// <summary>
		/// The reference type id does not refer to a valid reference type node.
		/// </summary>
		[Description("The reference type id does not refer to a valid reference type node.")]
		BadReferenceTypeIdInvalid = 0x804C,

		/// <summary>
		/// The browse direction is not valid.
		/// </summary>
		[Description("The browse direction is not valid.")]
		BadBrowseDirectionInvalid = 0x804D,

		/// <summary>
		/// The node is not part of the view.
		/// </summary>
		[Description("The node is not part of the view.")]
		BadNodeNotInView = 0x804E,

		/// <summary>
		/// The number was not accepted because of a numeric overflow.
		/// </summary>
		[Description("The number was not accepted because of a numeric overflow.")]
		BadNumericOverflow = 0x8112,

		/// <summary>
		/// The ServerUri is not a valid URI.
		/// </summary>
		[Description("The ServerUri is not a valid URI.")]
		BadServerUriInvalid = 0x804F,

		/// <summary>
		/// No ServerName was specified.
		/// </summary>
		[Description("No ServerName was specified.")]
		BadServerNameMissing = 0x8050,

		/// <summary>
		/// No DiscoveryUrl was specified.
		/// </summary>
		[Description("No DiscoveryUrl was specified.")]
		BadDiscoveryUrlMissing = 0x8051,

		/// <summary>
		/// The semaphore file specified by the client is not valid.
		/// </summary>
		[Description("The semaphore file specified by the client is not valid.")]
		BadSempahoreFileMissing = 0x8052,

		/// <summary>
		/// The security token request type is not valid.
		/// </summary>
		[Description("The security token request type is not valid.")]
		BadRequestTypeInvalid = 0x8053,

		/// <summary>
		/// The security mode does not meet the requirements set by the server.
		/// </summary>
		[Description("The security mode does not meet the requirements set by the server.")]
		BadSecurityModeRejected = 0x8054,

		/// <summary>
		/// The security policy does not meet the requirements set by the server.
		/// </summary>
		[Description("The security policy does not meet the requirements set by the server.")]
		BadSecurityPolicyRejected = 0x8055,

		/// <summary>
		/// The server has reached its maximum number of sessions.
		/// </summary>
		[Description("The server has reached its maximum number of sessions.")]
		BadTooManySessions = 0x8056,

		/// <summary>
		/// The user token signature is missing or invalid.
		/// </summary>
		[Description("The user token signature is missing or invalid.")]
		BadUserSignatureInvalid = 0x8057,

		/// <summary>
		/// The signature generated with the client certificate is missing or invalid.
		/// </summary>
		[Description("The signature generated with the client certificate is missing or invalid.")]
		BadApplicationSignatureInvalid = 0x8058,

		/// <summary>
		/// The client did not provide at least one software certificate that is valid and meets the profile requirements for the server.
		/// </summary>
		[Description("The client did not provide at least one software certificate that is valid and meets the profile requirements for the server.")]
		BadNoValidCertificates = 0x8059,

		/// <summary>
		/// The server does not support changing the user identity assigned to the session.
		/// </summary>
		[Description("The server does not support changing the user identity assigned to the session.")]
		BadIdentityChangeNotSupported = 0x80C6,

		/// <summary>
		/// The request was cancelled by the client with the Cancel service.
		/// </summary>
		[Description("The request was cancelled by the client with the Cancel service.")]
		BadRequestCancelledByRequest = 0x805A,

		/// <summary>
		/// The parent node id does not to refer to a valid node.
		/// </summary>
		[Description("The parent node id does not to refer to a valid node.")]
		BadParentNodeIdInvalid = 0x805B,

		/// <summary>
		/// The reference could not be created because it violates constraints imposed by the data model.
		/// </summary>
		[Description("The reference could not be created because it violates constraints imposed by the data model.")]
		BadReferenceNotAllowed = 0x805C,

		/// <summary>
		/// The requested node id was reject because it was either invalid or server does not allow node ids to be specified by the client.
		/// </summary>
		[Description("The requested node id was reject because it was either invalid or server does not allow node ids to be specified by the client.")]
		BadNodeIdRejected = 0x805D,

		/// <summary>
		/// The requested node id is already used by another node.
		/// </summary>
		[Description("The requested node id is already used by another node.")]
		BadNodeIdExists = 0x805E,

		/// <summary>
		/// The node class is not valid.
		/// </summary>
		[Description("The node class is not valid.")]
		BadNodeClassInvalid = 0x805F,

		/// <summary>
		/// The browse name is invalid.
		/// </summary>
		[Description("The browse name is invalid.")]
		BadBrowseNameInvalid = 0x8060,

		/// <summary>
		/// The browse name is not unique among nodes that share the same relationship with the parent.
		/// </summary>
		[Description("The browse name is not unique among nodes that share the same relationship with the parent.")]
		BadBrowseNameDuplicated = 0x8061,

		/// <summary>
		/// The node attributes are not valid for the node class.
		/// </summary>
		[Description("The node attributes are not valid for the node class.")]
		BadNodeAttributesInvalid = 0x8062,

		/// <summary>
		/// The type definition node id does not reference an appropriate type node.
		/// </summary>
		[Description("The type definition node id does not reference an appropriate type node.")]
		BadTypeDefinitionInvalid = 0x8063,

		/// <summary>
		/// The source node id does not reference a valid node.
		/// </summary>
		[Description("The source node id does not reference a valid node.")]
		BadSourceNodeIdInvalid = 0x8064,

		/// <summary>
		/// The target node id does not reference a valid node.
		/// </summary>
		[Description("The target node id does not reference a valid node.")]
		BadTargetNodeIdInvalid = 0x8065,

		/// <summary>
		/// The reference type between the nodes is already defined.
		/// </summary>
		[Description("The reference type between the nodes is already defined.")]
		BadDuplicateReferenceNotAllowed = 0x8066,

		/// <summary>
		/// The server does not allow this type of self reference on this node.
		/// </summary>
		[Description("The server does not allow this type of self reference on this node.")]
		BadInvalidSelfReference = 0x8067,

		/// <summary>
		/// The reference type is not valid for a reference to a remote server.
		/// </summary>
		[Description("The reference type is not valid for a reference to a remote server.")]
		BadReferenceLocalOnly = 0x8068,

		/// <summary>
		/// The server will not allow the node to be deleted.
		/// </summary>
		[Description("The server will not allow the node to be deleted.")]
		BadNoDeleteRights = 0x8069,

		/// <summary>
		/// The server was not able to delete all target references.
		/// </summary>
		[Description("The server was not able to delete all target references.")]
		UncertainReferenceNotDeleted = 0x40BC,

		/// <summary>
		/// The server index is not valid.
		/// </summary>
		[Description("The server index is not valid.")]
		BadServerIndexInvalid = 0x806A,

		/// <summary>
		/// The view id does not refer to a valid view node.
		/// </summary>
		[Description("The view id does not refer to a valid view node.")]
		BadViewIdUnknown = 0x806B,

		/// <summary>
		/// The view timestamp is not available or not supported.
		/// </summary>
		[Description("The view timestamp is not available or not supported.")]
		BadViewTimestampInvalid = 0x80C9,

		/// <summary>
		/// The view parameters are not consistent with each other.
		/// </summary>
		[Description("The view parameters are not consistent with each other.")]
		BadViewParameterMismatch = 0x80CA,

		/// <summary>
		/// The view version is not available or not supported.
		/// </summary>
		[Description("The view version is not available or not supported.")]
		BadViewVersionInvalid = 0x80CB,

		/// <summary>
		/// The list of references may not be complete because the underlying system is not available.
		/// </summary>
		[Description("The list of references may not be complete because the underlying system is not available.")]
		UncertainNotAllNodesAvailable = 0x40C0,

		/// <summary>
		/// The server should have followed a reference to a node in a remote server but did not. The result set may be incomplete.
		/// </summary>
		[Description("The server should have followed a reference to a node in a remote server but did not. The result set may be incomplete.")]
		GoodResultsMayBeIncomplete = 0x00BA,

		/// <summary>
		/// The provided Nodeid was not a type definition nodeid.
		/// </summary>
		[Description("The provided Nodeid was not a type definition nodeid.")]
		BadNotTypeDefinition = 0x80C8,

		/// <summary>
		/// One of the references to follow in the relative path references to a node in the address space in another server.
		/// </summary>
		[Description("One of the references to follow in the relative path references to a node in the address space in another server.")]
		UncertainReferenceOutOfServer = 0x406C,

		/// <summary>
		/// The requested operation has too many matches to return.
		/// </summary>
		[Description("The requested operation has too many matches to return.")]
		BadTooManyMatches = 0x806D,

		/// <summary>
		/// The requested operation requires too many resources in the server.
		/// </summary>
		[Description("The requested operation requires too many resources in the server.")]
		BadQueryTooComplex = 0x806E,

		/// <summary>
		/// The requested operation has no match to return.
		/// </summary>
		[Description("The requested operation has no match to return.")]
		BadNoMatch = 0x806F,

		/// <summary>
		/// The max age parameter is invalid.
		/// </summary>
		[Description("The max age parameter is invalid.")]
		BadMaxAgeInvalid = 0x8070,

		/// <summary>
		/// The operation is not permitted over the current secure channel.
		/// </summary>
		[Description("The operation is not permitted over the current secure channel.")]
		BadSecurityModeInsufficient = 0x80E6,

		/// <summary>
		/// The history details parameter is not valid.
		/// </summary>
		[Description("The history details parameter is not valid.")]
		BadHistoryOperationInvalid = 0x8071,

		/// <summary>
		/// The server does not support the requested operation.
		/// </summary>
		[Description("The server does not support the requested operation.")]
		BadHistoryOperationUnsupported = 0x8072,

		/// <summary>
		/// The defined timestamp to return was invalid.
		/// </summary>
		[Description("The defined timestamp to return was invalid.")]
		BadInvalidTimestampArgument = 0x80BD,

		/// <summary>
		/// The server does not support writing the combination of value, status and timestamps provided.
		/// </summary>
		[Description("The server does not support writing the combination of value, status and timestamps provided.")]
		BadWriteNotSupported = 0x8073,

		/// <summary>
		/// The value supplied for the attribute is not of the same type as the attribute's value.
		/// </summary>
		[Description("The value supplied for the attribute is not of the same type as the attribute's value.")]
		BadTypeMismatch = 0x8074,

		/// <summary>
		/// The method id does not refer to a method for the specified object.
		/// </summary>
		[Description("The method id does not refer to a method for the specified object.")]
		BadMethodInvalid = 0x8075,

		/// <summary>
		/// The client did not specify all of the input arguments for the method.
		/// </summary>
		[Description("The client did not specify all of the input arguments for the method.")]
		BadArgumentsMissing = 0x8076,

		/// <summary>
		/// The executable attribute does not allow the execution of the method.
		/// </summary>
		[Description("The executable attribute does not allow the execution of the method.")]
		BadNotExecutable = 0x8111,

		#endregion

		#region "Subscription level result codes"

		/// <summary>
		/// The server has reached its maximum number of subscriptions.
		/// </summary>
		[Description("The server has reached its maximum number of subscriptions.")]
		BadTooManySubscriptions = 0x8077,

		/// <summary>
		/// The server has reached the maximum number of queued publish requests.
		/// </summary>
		[Description("The server has reached the maximum number of queued publish requests.")]
		BadTooManyPublishRequests = 0x8078,

		/// <summary>
		/// There is no subscription available for this session.
		/// </summary>
		[Description("There is no subscription available for this session.")]
		BadNoSubscription = 0x8079,

		/// <summary>
		/// The sequence number is unknown to the server.
		/// </summary>
		[Description("The sequence number is unknown to the server.")]
		BadSequenceNumberUnknown = 0x807A,

		/// <summary>
		/// The Server does not support retransmission queue and acknowledgement of sequence numbers is not available.
		/// </summary>
		[Description("The Server does not support retransmission queue and acknowledgement of sequence numbers is not available.")]
		GoodRetransmissionQueueNotSupported = 0x00DF,

		/// <summary>
		/// The requested notification message is no longer available.
		/// </summary>
		[Description("The requested notification message is no longer available.")]
		BadMessageNotAvailable = 0x807B,

		/// <summary>
		/// The client of the current session does not support one or more Profiles that are necessary for the subscription.
		/// </summary>
		[Description("The client of the current session does not support one or more Profiles that are necessary for the subscription.")]
		BadInsufficientClientProfile = 0x807C,

		/// <summary>
		/// The sub-state machine is not currently active.
		/// </summary>
		[Description("The sub-state machine is not currently active.")]
		BadStateNotActive = 0x80BF,

		/// <summary>
		/// An equivalent rule already exists.
		/// </summary>
		[Description("An equivalent rule already exists.")]
		BadAlreadyExists = 0x8115,

		#endregion

		#region "Protocol specific result codes"

		/// <summary>
		/// The server cannot process the request because it is too busy.
		/// </summary>
		[Description("The server cannot process the request because it is too busy.")]
		BadTcpServerTooBusy = 0x807D,

		/// <summary>
		/// The type of the message specified in the header invalid.
		/// </summary>
		[Description("The type of the message specified in the header invalid.")]
		BadTcpMessageTypeInvalid = 0x807E,

		/// <summary>
		/// The SecureChannelId and/or TokenId are not currently in use.
		/// </summary>
		[Description("The SecureChannelId and/or TokenId are not currently in use.")]
		BadTcpSecureChannelUnknown = 0x807F,

		/// <summary>
		/// The size of the message chunk specified in the header is too large.
		/// </summary>
		[Description("The size of the message chunk specified in the header is too large.")]
		BadTcpMessageTooLarge = 0x8080,

		/// <summary>
		/// There are not enough resources to process the request.
		/// </summary>
		[Description("There are not enough resources to process the request.")]
		BadTcpNotEnoughResources = 0x8081,

		/// <summary>
		/// An internal error occurred.
		/// </summary>
		[Description("An internal error occurred.")]
		BadTcpInternalError = 0x8082,

		/// <summary>
		/// The server does not recognize the QueryString specified.
		/// </summary>
		[Description("The server does not recognize the QueryString specified.")]
		BadTcpEndpointUrlInvalid = 0x8083,

		/// <summary>
		/// The request could not be sent because of a network interruption.
		/// </summary>
		[Description("The request could not be sent because of a network interruption.")]
		BadRequestInterrupted = 0x8084,

		/// <summary>
		/// Timeout occurred while processing the request.
		/// </summary>
		[Description("Timeout occurred while processing the request.")]
		BadRequestTimeout = 0x8085,

		/// <summary>
		/// The secure channel has been closed.
		/// </summary>
		[Description("The secure channel has been closed.")]
		BadSecureChannelClosed = 0x8086,

		/// <summary>
		/// The token has expired or is not recognized.
		/// </summary>
		[Description("The token has expired or is not recognized.")]
		BadSecureChannelTokenUnknown = 0x8087,

		/// <summary>
		/// The sequence number is not valid.
		/// </summary>
		[Description("The sequence number is not valid.")]
		BadSequenceNumberInvalid = 0x8088,

		/// <summary>
		/// The applications do not have compatible protocol versions.
		/// </summary>
		[Description("The applications do not have compatible protocol versions.")]
		BadProtocolVersionUnsupported = 0x80BE,

		#endregion

		#region "Value quality codes"

		/// <summary>
		/// There is a problem with the configuration that affects the usefulness of the value.
		/// </summary>
		[Description("There is a problem with the configuration that affects the usefulness of the value.")]
		BadConfigurationError = 0x8089,

		/// <summary>
		/// The variable should receive its value from another variable, but has never been configured to do so.
		/// </summary>
		[Description("The variable should receive its value from another variable, but has never been configured to do so.")]
		BadNotConnected = 0x808A,

		/// <summary>
		/// There has been a failure in the device/data source that generates the value that has affected the value.
		/// </summary>
		[Description("There has been a failure in the device/data source that generates the value that has affected the value.")]
		BadDeviceFailure = 0x808B,

		/// <summary>
		/// There has been a failure in the sensor from which the value is derived by the device/data source.
		/// </summary>
		[Description("There has been a failure in the sensor from which the value is derived by the device/data source.")]
		BadSensorFailure = 0x808C,

		/// <summary>
		/// The source of the data is not operational.
		/// </summary>
		[Description("The source of the data is not operational.")]
		BadOutOfService = 0x808D,

		/// <summary>
		/// The deadband filter is not valid.
		/// </summary>
		[Description("The deadband filter is not valid.")]
		BadDeadbandFilterInvalid = 0x808E,

		/// <summary>
		/// Communication to the data source has failed. The variable value is the last value that had a good quality.
		/// </summary>
		[Description("Communication to the data source has failed. The variable value is the last value that had a good quality.")]
		UncertainNoCommunicationLastUsableValue = 0x408F,

		/// <summary>
		/// Whatever was updating this value has stopped doing so.
		/// </summary>
		[Description("Whatever was updating this value has stopped doing so.")]
		UncertainLastUsableValue = 0x4090,

		/// <summary>
		/// The value is an operational value that was manually overwritten.
		/// </summary>
		[Description("The value is an operational value that was manually overwritten.")]
		UncertainSubstituteValue = 0x4091,

		/// <summary>
		/// The value is an initial value for a variable that normally receives its value from another variable.
		/// </summary>
		[Description("The value is an initial value for a variable that normally receives its value from another variable.")]
		UncertainInitialValue = 0x4092,

		/// <summary>
		/// The value is at one of the sensor limits.
		/// </summary>
		[Description("The value is at one of the sensor limits.")]
		UncertainSensorNotAccurate = 0x4093,

		/// <summary>
		/// The value is outside of the range of values defined for this parameter.
		/// </summary>
		[Description("The value is outside of the range of values defined for this parameter.")]
		UncertainEngineeringUnitsExceeded = 0x4094,

		/// <summary>
		/// The value is derived from multiple sources and has less than the required number of Good sources.
		/// </summary>
		[Description("The value is derived from multiple sources and has less than the required number of Good sources.")]
		UncertainSubNormal = 0x4095,

		/// <summary>
		/// The value has been overridden.
		/// </summary>
		[Description("The value has been overridden.")]
		GoodLocalOverride = 0x0096,

		#endregion

		#region "Condition result codes"

		/// <summary>
		/// This Condition refresh failed, a Condition refresh operation is already in progress.
		/// </summary>
		[Description("This Condition refresh failed, a Condition refresh operation is already in progress.")]
		BadRefreshInProgress = 0x8097,

		/// <summary>
		/// This condition has already been disabled.
		/// </summary>
		[Description("This condition has already been disabled.")]
		BadConditionAlreadyDisabled = 0x8098,

		/// <summary>
		/// This condition has already been enabled.
		/// </summary>
		[Description("This condition has already been enabled.")]
		BadConditionAlreadyEnabled = 0x80CC,

		/// <summary>
		/// Property not available, this condition is disabled.
		/// </summary>
		[Description("Property not available, this condition is disabled.")]
		BadConditionDisabled = 0x8099,

		/// <summary>
		/// The specified event id is not recognized.
		/// </summary>
		[Description("The specified event id is not recognized.")]
		BadEventIdUnknown = 0x809A,

		/// <summary>
		/// The event cannot be acknowledged.
		/// </summary>
		[Description("The event cannot be acknowledged.")]
		BadEventNotAcknowledgeable = 0x80BB,

		/// <summary>
		/// The dialog condition is not active.
		/// </summary>
		[Description("The dialog condition is not active.")]
		BadDialogNotActive = 0x80CD,

		/// <summary>
		/// The response is not valid for the dialog.
		/// </summary>
		[Description("The response is not valid for the dialog.")]
		BadDialogResponseInvalid = 0x80CE,

		/// <summary>
		/// The condition branch has already been acknowledged.
		/// </summary>
		[Description("The condition branch has already been acknowledged.")]
		BadConditionBranchAlreadyAcked = 0x80CF,

		/// <summary>
		/// The condition branch has already been confirmed.
		/// </summary>
		[Description("The condition branch has already been confirmed.")]
		BadConditionBranchAlreadyConfirmed = 0x80D0,

		/// <summary>
		/// The condition has already been shelved.
		/// </summary>
		[Description("The condition has already been shelved.")]
		BadConditionAlreadyShelved = 0x80D1,

		/// <summary>
		/// The condition is not currently shelved.
		/// </summary>
		[Description("The condition is not currently shelved.")]
		BadConditionNotShelved = 0x80D2,

		/// <summary>
		/// The shelving time not within an acceptable range.
		/// </summary>
		[Description("The shelving time not within an acceptable range.")]
		BadShelvingTimeOutOfRange = 0x80D3,

		#endregion

		#region "Operation Level result code for HA specific errors"

		/// <summary>
		/// No data exists for the requested time range or event filter.
		/// </summary>
		[Description("No data exists for the requested time range or event filter.")]
		BadNoData = 0x809B,

		/// <summary>
		/// No data found to provide upper or lower bound value.
		/// </summary>
		[Description("No data found to provide upper or lower bound value.")]
		BadBoundNotFound = 0x80D7,

		/// <summary>
		/// The server cannot retrieve a bound for the variable.
		/// </summary>
		[Description("The server cannot retrieve a bound for the variable.")]
		BadBoundNotSupported = 0x80D8,

		/// <summary>
		/// Data is missing due to collection started/stopped/lost.
		/// </summary>
		[Description("Data is missing due to collection started/stopped/lost.")]
		BadDataLost = 0x809D,

		/// <summary>
		/// Expected data is unavailable for the requested time range due to an un-mounted volume, an off-line archive or tape, or similar reason for temporary unavailability.
		/// </summary>
		[Description("Expected data is unavailable for the requested time range due to an un-mounted volume, an off-line archive or tape, or similar reason for temporary unavailability.")]
		BadDataUnavailable = 0x809E,

		/// <summary>
		/// The data or event was not successfully inserted because a matching entry exists.
		/// </summary>
		[Description("The data or event was not successfully inserted because a matching entry exists.")]
		BadEntryExists = 0x809F,

		/// <summary>
		/// The data or event was not successfully updated because no matching entry exists.
		/// </summary>
		[Description("The data or event was not successfully updated because no matching entry exists.")]
		BadNoEntryExists = 0x80A0,

		/// <summary>
		/// The client requested history using a timestamp format the server does not support (i.e requested ServerTimestamp when server only supports SourceTimestamp).
		/// </summary>
		[Description("The client requested history using a timestamp format the server does not support (i.e requested ServerTimestamp when server only supports SourceTimestamp).")]
		BadTimestampNotSupported = 0x80A1,

		/// <summary>
		/// The data or event was successfully inserted into the historical database.
		/// </summary>
		[Description("The data or event was successfully inserted into the historical database.")]
		GoodEntryInserted = 0x00A2,

		/// <summary>
		/// The data or event field was successfully replaced in the historical database.
		/// </summary>
		[Description("The data or event field was successfully replaced in the historical database.")]
		GoodEntryReplaced = 0x00A3,

		/// <summary>
		/// The value is derived from multiple values and has less than the required number of Good values.
		/// </summary>
		[Description("The value is derived from multiple values and has less than the required number of Good values.")]
		UncertainDataSubNormal = 0x40A4,

		/// <summary>
		/// No data exists for the requested time range or event filter.
		/// </summary>
		[Description("No data exists for the requested time range or event filter.")]
		GoodNoData = 0x00A5,

		/// <summary>
		/// More data is available in the time range beyond the number of values requested.
		/// </summary>
		[Description("More data is available in the time range beyond the number of values requested.")]
		GoodMoreData = 0x00A6,

		/// <summary>
		/// The requested number of Aggregates does not match the requested number of NodeIds.
		/// </summary>
		[Description("The requested number of Aggregates does not match the requested number of NodeIds.")]
		BadAggregateListMismatch = 0x80D4,

		/// <summary>
		/// The requested Aggregate is not support by the server.
		/// </summary>
		[Description("The requested Aggregate is not support by the server.")]
		BadAggregateNotSupported = 0x80D5,

		/// <summary>
		/// The aggregate value could not be derived due to invalid data inputs.
		/// </summary>
		[Description("The aggregate value could not be derived due to invalid data inputs.")]
		BadAggregateInvalidInputs = 0x80D6,

		/// <summary>
		/// The aggregate configuration is not valid for specified node.
		/// </summary>
		[Description("The aggregate configuration is not valid for specified node.")]
		BadAggregateConfigurationRejected = 0x80DA,

		/// <summary>
		/// The request specifies fields which are not valid for the EventType or cannot be saved by the historian.
		/// </summary>
		[Description("The request specifies fields which are not valid for the EventType or cannot be saved by the historian.")]
		GoodDataIgnored = 0x00D9,

		#endregion

		#region "Operation Level result codes that are always caused by the server"

		/// <summary>
		/// The request was rejected by the server because it did not meet the criteria set by the server.
		/// </summary>
		[Description("The request was rejected by the server because it did not meet the criteria set by the server.")]
		BadRequestNotAllowed = 0x80E4,

		/// <summary>
		/// The request has not been processed by the server yet.
		/// </summary>
		[Description("The request has not been processed by the server yet.")]
		BadRequestNotComplete = 0x8113,

		/// <summary>
		/// The operation is not allowed because a transaction is in progress.
		/// </summary>
		[Description("The operation is not allowed because a transaction is in progress.")]
		BadTransactionPending = 0x80E8,

		/// <summary>
		/// The device identity needs a ticket before it can be accepted.
		/// </summary>
		[Description("The device identity needs a ticket before it can be accepted.")]
		BadTicketRequired = 0x811F,

		/// <summary>
		/// The device identity needs a ticket before it can be accepted.
		/// </summary>
		[Description("The device identity needs a ticket before it can be accepted.")]
		BadTicketInvalid = 0x8120,

		/// <summary>
		/// The requested operation is not allowed, because the Node is locked by a different application.
		/// </summary>
		[Description("The requested operation is not allowed, because the Node is locked by a different application.")]
		BadLocked = 0x80E9,

		#endregion

		#region "ResultCodes related to Edit requests"

		/// <summary>
		/// The value does not come from the real source and has been edited by the server.
		/// </summary>
		[Description("The value does not come from the real source and has been edited by the server.")]
		GoodEdited = 0x00DC,

		/// <summary>
		/// There was an error in execution of these post-actions.
		/// </summary>
		[Description("There was an error in execution of these post-actions.")]
		GoodPostActionFailed = 0x00DD,

		/// <summary>
		/// The related EngineeringUnit has been changed but the Variable Value is still provided based on the previous unit.
		/// </summary>
		[Description("The related EngineeringUnit has been changed but the Variable Value is still provided based on the previous unit.")]
		UncertainDominantValueChanged = 0x40DE,

		/// <summary>
		/// A dependent value has been changed but the change has not been applied to the device.
		/// </summary>
		[Description("A dependent value has been changed but the change has not been applied to the device.")]
		GoodDependentValueChanged = 0x00E0,

		/// <summary>
		/// The related EngineeringUnit has been changed but this change has not been applied to the device. The Variable Value is still dependent on the previous unit but its status is currently Bad.
		/// </summary>
		[Description("The related EngineeringUnit has been changed but this change has not been applied to the device. The Variable Value is still dependent on the previous unit but its status is currently Bad.")]
		BadDominantValueChanged = 0x80E1,

		/// <summary>
		/// A dependent value has been changed but the change has not been applied to the device. The quality of the dominant variable is uncertain.
		/// </summary>
		[Description("A dependent value has been changed but the change has not been applied to the device. The quality of the dominant variable is uncertain.")]
		UncertainDependentValueChanged = 0x40E2,

		/// <summary>
		/// A dependent value has been changed but the change has not been applied to the device. The quality of the dominant variable is Bad.
		/// </summary>
		[Description("A dependent value has been changed but the change has not been applied to the device. The quality of the dominant variable is Bad.")]
		BadDependentValueChanged = 0x80E3,

		/// <summary>
		/// It is delivered with a dominant Variable value when a dependent Variable has changed but the change has not been applied.
		/// </summary>
		[Description("It is delivered with a dominant Variable value when a dependent Variable has changed but the change has not been applied.")]
		GoodEdited_DependentValueChanged = 0x0116,

		/// <summary>
		/// It is delivered with a dependent Variable value when a dominant Variable has changed but the change has not been applied.
		/// </summary>
		[Description("It is delivered with a dependent Variable value when a dominant Variable has changed but the change has not been applied.")]
		GoodEdited_DominantValueChanged = 0x0117,

		/// <summary>
		/// It is delivered with a dependent Variable value when a dominant or dependent Variable has changed but change has not been applied.
		/// </summary>
		[Description("It is delivered with a dependent Variable value when a dominant or dependent Variable has changed but change has not been applied.")]
		GoodEdited_DominantValueChanged_DependentValueChanged = 0x0118,

		/// <summary>
		/// It is delivered with a Variable value when Variable has changed but the value is not legal.
		/// </summary>
		[Description("It is delivered with a Variable value when Variable has changed but the value is not legal.")]
		BadEdited_OutOfRange = 0x8119,

		/// <summary>
		/// It is delivered with a Variable value when a source Variable has changed but the value is not legal.
		/// </summary>
		[Description("It is delivered with a Variable value when a source Variable has changed but the value is not legal.")]
		BadInitialValue_OutOfRange = 0x811A,

		/// <summary>
		/// It is delivered with a dependent Variable value when a dominant Variable has changed and the value is not legal.
		/// </summary>
		[Description("It is delivered with a dependent Variable value when a dominant Variable has changed and the value is not legal.")]
		BadOutOfRange_DominantValueChanged = 0x811B,

		/// <summary>
		/// It is delivered with a dependent Variable value when a dominant Variable has changed, the value is not legal and the change has not been applied.
		/// </summary>
		[Description("It is delivered with a dependent Variable value when a dominant Variable has changed, the value is not legal and the change has not been applied.")]
		BadEdited_OutOfRange_DominantValueChanged = 0x811C,

		/// <summary>
		/// It is delivered with a dependent Variable value when a dominant or dependent Variable has changed and the value is not legal.
		/// </summary>
		[Description("It is delivered with a dependent Variable value when a dominant or dependent Variable has changed and the value is not legal.")]
		BadOutOfRange_DominantValueChanged_DependentValueChanged = 0x811D,

		/// <summary>
		/// It is delivered with a dependent Variable value when a dominant or dependent Variable has changed, the value is not legal and the change has not been applied.
		/// </summary>
		[Description("It is delivered with a dependent Variable value when a dominant or dependent Variable has changed, the value is not legal and the change has not been applied.")]
		BadEdited_OutOfRange_DominantValueChanged_DependentValueChanged = 0x811E,

		#endregion

		#region "The following are historical results codes from previously defined histories"

		/// <summary>
		/// The communication layer has raised an event.
		/// </summary>
		[Description("The communication layer has raised an event.")]
		GoodCommunicationEvent = 0x00A7,

		/// <summary>
		/// The system is shutting down.
		/// </summary>
		[Description("The system is shutting down.")]
		GoodShutdownEvent = 0x00A8,

		/// <summary>
		/// The operation is not finished and needs to be called again.
		/// </summary>
		[Description("The operation is not finished and needs to be called again.")]
		GoodCallAgain = 0x00A9,

		/// <summary>
		/// A non-critical timeout occurred.
		/// </summary>
		[Description("A non-critical timeout occurred.")]
		GoodNonCriticalTimeout = 0x00AA,

		/// <summary>
		/// One or more arguments are invalid.
		/// </summary>
		[Description("One or more arguments are invalid.")]
		BadInvalidArgument = 0x80AB,

		/// <summary>
		/// Could not establish a network connection to remote server.
		/// </summary>
		[Description("Could not establish a network connection to remote server.")]
		BadConnectionRejected = 0x80AC,

		/// <summary>
		/// The server has disconnected from the client.
		/// </summary>
		[Description("The server has disconnected from the client.")]
		BadDisconnect = 0x80AD,

		/// <summary>
		/// The network connection has been closed.
		/// </summary>
		[Description("The network connection has been closed.")]
		BadConnectionClosed = 0x80AE,

		/// <summary>
		/// The operation cannot be completed because the object is closed, uninitialized or in some other invalid state.
		/// </summary>
		[Description("The operation cannot be completed because the object is closed, uninitialized or in some other invalid state.")]
		BadInvalidState = 0x80AF,

		/// <summary>
		/// Cannot move beyond end of the stream.
		/// </summary>
		[Description("Cannot move beyond end of the stream.")]
		BadEndOfStream = 0x80B0,

		/// <summary>
		/// No data is currently available for reading from a non-blocking stream.
		/// </summary>
		[Description("No data is currently available for reading from a non-blocking stream.")]
		BadNoDataAvailable = 0x80B1,

		/// <summary>
		/// The asynchronous operation is waiting for a response.
		/// </summary>
		[Description("The asynchronous operation is waiting for a response.")]
		BadWaitingForResponse = 0x80B2,

		/// <summary>
		/// The asynchronous operation was abandoned by the caller.
		/// </summary>
		[Description("The asynchronous operation was abandoned by the caller.")]
		BadOperationAbandoned = 0x80B3,

		/// <summary>
		/// The stream did not return all data requested (possibly because it is a non-blocking stream).
		/// </summary>
		[Description("The stream did not return all data requested (possibly because it is a non-blocking stream).")]
		BadExpectedStreamToBlock = 0x80B4,

		/// <summary>
		/// Non blocking behaviour is required and the operation would block.
		/// </summary>
		[Description("Non blocking behaviour is required and the operation would block.")]
		BadWouldBlock = 0x80B5,

		/// <summary>
		/// A value had an invalid syntax.
		/// </summary>
		[Description("A value had an invalid syntax.")]
		BadSyntaxError = 0x80B6,

		/// <summary>
		/// The operation could not be finished because all available connections are in use.
		/// </summary>
		[Description("The operation could not be finished because all available connections are in use.")]
		BadMaxConnectionsReached = 0x80B7,

		#endregion

		#region "System severe errors"

		/// <summary>
		/// The value may not be accurate because the transducer is in manual mode.
		/// </summary>
		[Description("The value may not be accurate because the transducer is in manual mode.")]
		UncertainTransducerInManual = 0x4208,

		/// <summary>
		/// The value is simulated.
		/// </summary>
		[Description("The value is simulated.")]
		UncertainSimulatedValue = 0x4209,

		/// <summary>
		/// The value may not be accurate due to a sensor calibration fault.
		/// </summary>
		[Description("The value may not be accurate due to a sensor calibration fault.")]
		UncertainSensorCalibration = 0x420A,

		/// <summary>
		/// The value may not be accurate due to a configuration issue.
		/// </summary>
		[Description("The value may not be accurate due to a configuration issue.")]
		UncertainConfigurationError = 0x420F,

		#endregion

		#region "Value quality codes for Simulation and Negotiation"

		/// <summary>
		/// The value source supports cascade handshaking and the value has been Initialized based on an initialization request from a cascade secondary.
		/// </summary>
		[Description("The value source supports cascade handshaking and the value has been Initialized based on an initialization request from a cascade secondary.")]
		GoodCascadeInitializationAcknowledged = 0x0401,

		/// <summary>
		/// The value source supports cascade handshaking and is requesting initialization of a cascade primary.
		/// </summary>
		[Description("The value source supports cascade handshaking and is requesting initialization of a cascade primary.")]
		GoodCascadeInitializationRequest = 0x0402,

		/// <summary>
		/// The value source supports cascade handshaking, however, the source�s current state does not allow for cascade.
		/// </summary>
		[Description("The value source supports cascade handshaking, however, the source�s current state does not allow for cascade.")]
		GoodCascadeNotInvited = 0x0403,

		/// <summary>
		/// The value source supports cascade handshaking, however, the source has not selected the corresponding cascade primary for use.
		/// </summary>
		[Description("The value source supports cascade handshaking, however, the source has not selected the corresponding cascade primary for use.")]
		GoodCascadeNotSelected = 0x0404,

		/// <summary>
		/// There is a fault state condition active in the value source.
		/// </summary>
		[Description("There is a fault state condition active in the value source.")]
		GoodFaultStateActive = 0x0407,

		/// <summary>
		/// A fault state condition is being requested of the destination.
		/// </summary>
		[Description("A fault state condition is being requested of the destination.")]
		GoodInitiateFaultState = 0x0408,

		/// <summary>
		/// The value is accurate, and the signal source supports cascade handshaking.
		/// </summary>
		[Description("The value is accurate, and the signal source supports cascade handshaking.")]
		GoodCascade = 0x0409,

		#endregion

		#region "Local Server Codes"

		/// <summary>
		/// The DataSet specified for the DataSetWriter creation is invalid.
		/// </summary>
		[Description("The DataSet specified for the DataSetWriter creation is invalid.")]
		BadDataSetIdInvalid = 0x80E7,

		#endregion
	}
}
