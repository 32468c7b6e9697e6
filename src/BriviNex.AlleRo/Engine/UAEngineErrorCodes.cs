namespace BriviNex.EasyOpc.UA.Engine;

// The named error codes of UAEngineException, grouped as their callers name them. Each value is an
// ErrorCode of UAEngineException; the values lie in the ranges of the numeric codes used elsewhere for the
// same area (24xx application, 44xx session, 45xx subscription, 122xx data type schema, 232xx PubSub).

/// <summary>
/// Error codes of the OPC-UA engine related to the client-server application and its certificates.
/// </summary>
internal static class UAEngineErrorCode
{
	/// <summary>An exception was thrown by the SDK.</summary>
	public const int ExceptionInSdk = 2410;

	/// <summary>The certificate chain is incomplete.</summary>
	public const int UACertificateChainIncomplete = 2411;

	/// <summary>The own certificate was not found in the trusted peers store.</summary>
	public const int OwnTrustedPeersCertificateNotFound = 2412;

	/// <summary>The application URI in the domain certificate is not valid.</summary>
	public const int UADomainCertificateApplicationUriInvalid = 2413;

	/// <summary>The domain certificate is not allowed.</summary>
	public const int UADomainCertificateNotAllowed = 2414;

	/// <summary>The key is too weak.</summary>
	public const int UAKeyWeak = 2415;

	/// <summary>A private key is required.</summary>
	public const int UAPrivateKeyRequired = 2416;
}

/// <summary>
/// Error codes of the OPC-UA client session toolkit.
/// </summary>
internal static class UAToolkitClientResultCode
{
	/// <summary>The authentication token returned by the server is null.</summary>
	public const int AuthenticationTokenNull = 4420;

	/// <summary>The authentication token returned by the server duplicates one of another session.</summary>
	public const int AuthenticationTokenDuplicate = 4421;

	/// <summary>The revised session timeout is below the minimum.</summary>
	public const int RevisedSessionTimeoutBelowMinimum = 4422;

	/// <summary>The server endpoints do not match those obtained by discovery.</summary>
	public const int ServerEndpointsDoNotMatchDiscovery = 4423;

	/// <summary>The server signature is empty.</summary>
	public const int ServerSignatureEmpty = 4424;

	/// <summary>The session ID returned by the server is null.</summary>
	public const int SessionIdNull = 4425;

	/// <summary>The session ID string returned by the server is empty.</summary>
	public const int SessionIdStringEmpty = 4426;

	/// <summary>The session ID returned by the server duplicates one of another session.</summary>
	public const int SessionIdDuplicate = 4427;

	/// <summary>The server nonce is null.</summary>
	public const int ServerNonceNull = 4428;

	/// <summary>The server nonce is too short.</summary>
	public const int ServerNonceTooShort = 4429;

	/// <summary>The server nonce duplicates one received before.</summary>
	public const int ServerNonceDuplicate = 4430;

	/// <summary>The effective endpoint selection policy has errors.</summary>
	public const int EffectiveEndpointSelectionPolicyHasErrors = 4431;

	/// <summary>The host name is not valid.</summary>
	public const int InvalidHostName = 4432;

	/// <summary>The client certificate cannot be selected.</summary>
	public const int CannotSelectClientCertificate = 4433;

	/// <summary>The password of the user identity is wrong.</summary>
	public const int UserIdentityWrongPassword = 4434;

	/// <summary>The preselection of endpoints has failed.</summary>
	public const int PreselectionFailed = 4435;

	/// <summary>The connection would use a security policy that is not allowed.</summary>
	public const int ConnectingToDisallowedSecurityPolicy = 4436;
}

/// <summary>
/// Error codes of the OPC-UA engine related to the results of session services.
/// </summary>
internal static class UAEngineExceptionCode
{
	/// <summary>The server has not returned enough result items.</summary>
	public const int ServerWithoutEnoughResultItems = 4440;

	/// <summary>The server has not returned the diagnostic information for a result.</summary>
	public const int ServerWithoutResultDiagnosticInformation = 4441;

	/// <summary>The browse node descriptor is empty.</summary>
	public const int UABrowseNodeDescriptorEmpty = 4442;

	/// <summary>The client cannot process the server index.</summary>
	public const int ClientCannotProcessServerIndex = 4443;

	/// <summary>The client cannot translate the namespace URI string.</summary>
	public const int ClientCannotTranslateNamespaceUriString = 4444;

	/// <summary>The server has returned no targets.</summary>
	public const int ServerWithoutTargets = 4445;

	/// <summary>The server has returned no matching element.</summary>
	public const int ServerWithoutMatchingElement = 4446;

	/// <summary>The server has returned an unexpected remaining path.</summary>
	public const int ServerWithUnpectedRemainingPath = 4447;

	/// <summary>The client cannot convert an expanded node ID to a node ID.</summary>
	public const int ClientCannotConvertExpandedNodeIdToNodeId = 4448;
}

/// <summary>
/// Reason codes of the OPC-UA engine related to client subscriptions.
/// </summary>
internal static class UAEngineReason
{
	/// <summary>The client session is not connected.</summary>
	public const int ClientSessionNotConnected = 4540;

	/// <summary>The SDK warns that the priority is zero.</summary>
	public const int SdkWarnPriorityIsZero = 4541;

	/// <summary>Compensating the subscription changes has failed.</summary>
	public const int SubscriptionCompensateChangesFailure = 4542;

	/// <summary>The queue of publish status changes has overflown.</summary>
	public const int PublishStatusChangedQueueOverflow = 4543;

	/// <summary>Performing the subscription changes has failed.</summary>
	public const int SubscriptionPerformChangesFailure = 4544;

	/// <summary>The revised lifetime count is below the minimum.</summary>
	public const int RevisedLifetimeCountBelowMinimum = 4545;

	/// <summary>The subscription ID duplicates one of another subscription.</summary>
	public const int SubscriptionIdDuplicate = 4546;

	/// <summary>The publishing has been halted.</summary>
	public const int PublishingHalted = 4547;

	/// <summary>The publishing has been halted by a bad notification condition.</summary>
	public const int PublishingHaltedByBadNotificationCondition = 4548;

	/// <summary>The publishing has stopped.</summary>
	public const int PublishingStopped = 4549;

	/// <summary>The publishing has recovered.</summary>
	public const int PublishingRecovered = 4550;
}

/// <summary>
/// Reason codes of the OPC-UA engine related to the data type schema.
/// </summary>
internal static class UAEngineReasonCode
{
	/// <summary>The structure data type cannot be found.</summary>
	public const int DataTypeSchemaCannotFindStructureDataType = 12210;

	/// <summary>The structure has more optional fields than the maximum.</summary>
	public const int DataTypeSchemaStructureMaxOptionalFields = 12211;

	/// <summary>The field mask in the structure is not valid.</summary>
	public const int DataTypeSchemaInvalidFieldMaskInStructure = 12212;

	/// <summary>The union data type cannot be found.</summary>
	public const int DataTypeSchemaCannotFindUnionDataType = 12213;

	/// <summary>The switch field value is not valid.</summary>
	public const int DataTypeSchemaInvalidSwitchFieldValue = 12214;

	/// <summary>The encoder has met more optional fields than the maximum.</summary>
	public const int DataTypeSchemaEncoderMaxOptionalFields = 12215;

	/// <summary>The field value is not valid.</summary>
	public const int DataTypeSchemaInvalidFieldValue = 12216;

	/// <summary>The union data type info is not valid.</summary>
	public const int DataTypeSchemaInvalidUnionDataTypeInfo = 12217;

	/// <summary>The union switch field was not found.</summary>
	public const int DataTypeSchemaUnionSwitchFieldNotFound = 12218;

	/// <summary>The union field value is null.</summary>
	public const int DataTypeSchemaNullUnionFieldValue = 12219;
}

/// <summary>
/// Status codes of the OPC-UA PubSub engine.
/// </summary>
internal static class UAEngineStatusCode
{
	/// <summary>The PubSub feature is not supported.</summary>
	public const int PubSubNotSupported = 23220;

	/// <summary>The PubSub security policy has been rejected.</summary>
	public const int PubSubSecurityPolicyRejected = 23221;

	/// <summary>The PubSub configuration is not valid.</summary>
	public const int PubSubInvalidConfiguration = 23222;

	/// <summary>There are too many dataset fields.</summary>
	public const int PubSubTooManyDataSetFields = 23223;

	/// <summary>The field representation is unknown.</summary>
	public const int PubSubUnknownFieldRepresentation = 23224;
}
