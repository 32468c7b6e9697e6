/*
 * Mirrors OPC UA result codes as named integer constants and offers two helpers over them:
 * FindCodeBits turns a symbol name into its value by scanning this class's public static fields
 * with reflection, and MakeString turns a value into text by handing it to
 * NativeMethods.FormatCodeBits. The helpers share no state. FindCodeBits depends only on the set
 * of constant names declared here, so adding, renaming or removing a constant directly changes
 * which names it accepts. The severity of each code sits in its top two bits: 0x8000 marks Bad,
 * 0x4000 marks Uncertain, and neither marks Good, with the low byte naming the condition.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA
{
/// <summary>
/// Codes (fully or partially) defined in UA specification that are mirrored for use with EasyOPC.
/// </summary>
#pragma warning disable 1591 // Skip XML document comment warnings
[ComVisible(false)]
public static class UACodeBits
{
	#region To-the-specification SDK result codes

	// General response codes (1.02 Part4#7.33)
	public const int Good = 0x0000; // 0
	/// <summary>
	/// Uncertain sets bit 14 (0x4000) on its own. Each Uncertain constant below carries this bit
	/// plus a low-order condition number, for example UncertainLastUsableValue is 0x4090, which is
	/// 0x4000 | 0x90 = 16528.
	/// </summary>
	public const int Uncertain = 0x4000; // 16384
	/// <summary>
	/// Bad sets bit 15. Because 0x8000 is 32768 and fits in a 32-bit int, the cast yields a
	/// positive value. Each Bad constant is 0x8000 combined with a low byte, for example BadTimeout
	/// is 0x800A = 32778. The severity therefore lives in bits 15 and 14 of the value, not in the
	/// int's sign bit.
	/// </summary>
	public const int Bad = unchecked((int) 0x8000);

	// Result codes specific to OPC UA (1.02 Part4#7.34)
	public const int BadUnexpectedError = unchecked((int) 0x8001);
	public const int BadInternalError = unchecked((int) 0x8002);
	public const int BadOutOfMemory = unchecked((int) 0x8003);
	public const int BadResourceUnavailable = unchecked((int) 0x8004);
	public const int BadCommunicationError = unchecked((int) 0x8005);
	public const int BadEncodingError = unchecked((int) 0x8006);
	public const int BadDecodingError = unchecked((int) 0x8007);
	public const int BadEncodingLimitsExceeded = unchecked((int) 0x8008);
	/// <summary>
	/// Declaration order does not follow numeric order here: 0x80B8 sits between 0x8008 and 0x8009.
	/// Nothing in this class depends on that order, since FindCodeBits matches by name only.
	/// </summary>
	public const int BadRequestTooLarge = unchecked((int) 0x80B8); // OPC UA 1.03
	public const int BadResponseTooLarge = unchecked((int) 0x80B9); // OPC UA 1.03
	public const int BadUnknownResponse = unchecked((int) 0x8009);
	public const int BadTimeout = unchecked((int) 0x800A);
	public const int BadServiceUnsupported = unchecked((int) 0x800B);
	public const int BadShutdown = unchecked((int) 0x800C);
	public const int BadServerNotConnected = unchecked((int) 0x800D);
	public const int BadServerHalted = unchecked((int) 0x800E);
	public const int BadNothingToDo = unchecked((int) 0x800F);
	public const int BadTooManyOperations = unchecked((int) 0x8010);
	public const int BadDataTypeIdUnknown = unchecked((int) 0x8011);
	public const int BadCertificateInvalid = unchecked((int) 0x8012);
	public const int BadSecurityChecksFailed = unchecked((int) 0x8013);
	public const int BadCertificateTimeInvalid = unchecked((int) 0x8014);
	public const int BadCertificateIssuerTimeInvalid = unchecked((int) 0x8015);
	public const int BadCertificateHostNameInvalid = unchecked((int) 0x8016);
	public const int BadCertificateUriInvalid = unchecked((int) 0x8017);
	public const int BadCertificateUseNotAllowed = unchecked((int) 0x8018);
	public const int BadCertificateIssuerUseNotAllowed = unchecked((int) 0x8019);
	public const int BadCertificateUntrusted = unchecked((int) 0x801A);
	public const int BadCertificateRevocationUnknown = unchecked((int) 0x801B);
	public const int BadCertificateIssuerRevocationUnknown = unchecked((int) 0x801C);
	public const int BadCertificateRevoked = unchecked((int) 0x801D);
	public const int BadCertificateIssuerRevoked = unchecked((int) 0x801E);
	public const int BadUserAccessDenied = unchecked((int) 0x801F);
	public const int BadIdentityTokenInvalid = unchecked((int) 0x8020);
	public const int BadIdentityTokenRejected = unchecked((int) 0x8021);
	public const int BadSecureChannelIdInvalid = unchecked((int) 0x8022);
	public const int BadInvalidTimestamp = unchecked((int) 0x8023);
	public const int BadNonceInvalid = unchecked((int) 0x8024);
	public const int BadSessionIdInvalid = unchecked((int) 0x8025);
	public const int BadSessionClosed = unchecked((int) 0x8026);
	public const int BadSessionNotActivated = unchecked((int) 0x8027);
	public const int BadSubscriptionIdInvalid = unchecked((int) 0x8028);
	public const int BadRequestHeaderInvalid = unchecked((int) 0x802A);
	public const int BadTimestampsToReturnInvalid = unchecked((int) 0x802B);
	[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
	public const int BadRequestCancelledByClient = unchecked((int) 0x802C);
	/// <summary>
	/// Good codes have neither severity bit set, so their values stay below 0x4000 and the
	/// unchecked cast changes nothing. For example, GoodSubscriptionTransferred is 0x002D = 45.
	/// </summary>
	public const int GoodSubscriptionTransferred = unchecked((int) 0x002D); // OPC UA 1.03
	public const int GoodCompletesAsynchronously = unchecked((int) 0x002E);
	public const int GoodOverload = unchecked((int) 0x002F);
	public const int GoodClamped = unchecked((int) 0x0030);
	public const int BadNoCommunication = unchecked((int) 0x8031);
	public const int BadWaitingForInitialData = unchecked((int) 0x8032);
	public const int BadNodeIdInvalid = unchecked((int) 0x8033);
	public const int BadNodeIdUnknown = unchecked((int) 0x8034);
	public const int BadAttributeIdInvalid = unchecked((int) 0x8035);
	public const int BadIndexRangeInvalid = unchecked((int) 0x8036);
	public const int BadIndexRangeNoData = unchecked((int) 0x8037);
	public const int BadDataEncodingInvalid = unchecked((int) 0x8038);
	public const int BadDataEncodingUnsupported = unchecked((int) 0x8039);
	public const int BadNotReadable = unchecked((int) 0x803A);
	public const int BadNotWritable = unchecked((int) 0x803B);
	public const int BadOutOfRange = unchecked((int) 0x803C);
	public const int BadNotSupported = unchecked((int) 0x803D);
	public const int BadNotFound = unchecked((int) 0x803E);
	public const int BadObjectDeleted = unchecked((int) 0x803F);
	public const int BadNotImplemented = unchecked((int) 0x8040);
	public const int BadMonitoringModeInvalid = unchecked((int) 0x8041);
	public const int BadMonitoredItemIdInvalid = unchecked((int) 0x8042);
	public const int BadMonitoredItemFilterInvalid = unchecked((int) 0x8043);
	public const int BadMonitoredItemFilterUnsupported = unchecked((int) 0x8044);
	public const int BadFilterNotAllowed = unchecked((int) 0x8045);
	public const int BadStructureMissing = unchecked((int) 0x8046);
	public const int BadEventFilterInvalid = unchecked((int) 0x8047);
	public const int BadContentFilterInvalid = unchecked((int) 0x8048);
	/// <summary>
	/// The filter-related codes come from two separate runs of low bytes, one around 0x8043–0x8049
	/// and one at 0x80C1–0x80C5. Codes that belong together by name are therefore not necessarily
	/// adjacent in value.
	/// </summary>
	public const int BadFilterOperatorInvalid = unchecked((int) 0x80C1);
	public const int BadFilterOperatorUnsupported = unchecked((int) 0x80C2);
	public const int BadFilterOperandCountMismatch = unchecked((int) 0x80C3);
	public const int BadFilterOperandInvalid = unchecked((int) 0x8049);
	public const int BadFilterElementInvalid = unchecked((int) 0x80C4);
	public const int BadFilterLiteralInvalid = unchecked((int) 0x80C5);
	public const int BadContinuationPointInvalid = unchecked((int) 0x804A);
	public const int BadNoContinuationPoints = unchecked((int) 0x804B);
	public const int BadReferenceTypeIdInvalid = unchecked((int) 0x804C);
	public const int BadBrowseDirectionInvalid = unchecked((int) 0x804D);
	public const int BadNodeNotInView = unchecked((int) 0x804E);
	public const int BadServerUriInvalid = unchecked((int) 0x804F);
	public const int BadServerNameMissing = unchecked((int) 0x8050);
	public const int BadDiscoveryUrlMissing = unchecked((int) 0x8051);
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	public const int BadSempahoreFileMissing = unchecked((int) 0x8052);
	public const int BadRequestTypeInvalid = unchecked((int) 0x8053);
	public const int BadSecurityModeRejected = unchecked((int) 0x8054);
	public const int BadSecurityPolicyRejected = unchecked((int) 0x8055);
	public const int BadTooManySessions = unchecked((int) 0x8056);
	public const int BadUserSignatureInvalid = unchecked((int) 0x8057);
	public const int BadApplicationSignatureInvalid = unchecked((int) 0x8058);
	public const int BadNoValidCertificates = unchecked((int) 0x8059);
	public const int BadIdentityChangeNotSupported = unchecked((int) 0x80C6);
	[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
	public const int BadRequestCancelledByRequest = unchecked((int) 0x805A);
	public const int BadParentNodeIdInvalid = unchecked((int) 0x805B);
	public const int BadReferenceNotAllowed = unchecked((int) 0x805C);
	public const int BadNodeIdRejected = unchecked((int) 0x805D);
	public const int BadNodeIdExists = unchecked((int) 0x805E);
	public const int BadNodeClassInvalid = unchecked((int) 0x805F);
	public const int BadBrowseNameInvalid = unchecked((int) 0x8060);
	public const int BadBrowseNameDuplicated = unchecked((int) 0x8061);
	public const int BadNodeAttributesInvalid = unchecked((int) 0x8062);
	public const int BadTypeDefinitionInvalid = unchecked((int) 0x8063);
	public const int BadSourceNodeIdInvalid = unchecked((int) 0x8064);
	public const int BadTargetNodeIdInvalid = unchecked((int) 0x8065);
	public const int BadDuplicateReferenceNotAllowed = unchecked((int) 0x8066);
	public const int BadInvalidSelfReference = unchecked((int) 0x8067);
	public const int BadReferenceLocalOnly = unchecked((int) 0x8068);
	public const int BadNoDeleteRights = unchecked((int) 0x8069);
	/// <summary>
	/// Uncertain codes are interleaved with Bad ones in one shared numbering. Here the severity
	/// part is 0x4000 and the remaining 0xBC is the condition number.
	/// </summary>
	public const int UncertainReferenceNotDeleted = unchecked((int) 0x40BC);
	public const int BadServerIndexInvalid = unchecked((int) 0x806A);
	public const int BadViewIdUnknown = unchecked((int) 0x806B);
	public const int BadViewTimestampInvalid = unchecked((int) 0x80C9);
	public const int BadViewParameterMismatch = unchecked((int) 0x80CA);
	public const int BadViewVersionInvalid = unchecked((int) 0x80CB);
	public const int UncertainNotAllNodesAvailable = unchecked((int) 0x40C0);
	public const int GoodResultsMayBeIncomplete = unchecked((int) 0x00BA);
	public const int BadNotTypeDefinition = unchecked((int) 0x80C8);
	public const int UncertainReferenceOutOfServer = unchecked((int) 0x406C);
	public const int BadTooManyMatches = unchecked((int) 0x806D);
	public const int BadQueryTooComplex = unchecked((int) 0x806E);
	public const int BadNoMatch = unchecked((int) 0x806F);
	public const int BadMaxAgeInvalid = unchecked((int) 0x8070);
	public const int BadHistoryOperationInvalid = unchecked((int) 0x8071);
	public const int BadHistoryOperationUnsupported = unchecked((int) 0x8072);
	public const int BadInvalidTimestampArgument = unchecked((int) 0x80BD);
	public const int BadWriteNotSupported = unchecked((int) 0x8073);
	public const int BadTypeMismatch = unchecked((int) 0x8074);
	public const int BadMethodInvalid = unchecked((int) 0x8075);
	public const int BadArgumentsMissing = unchecked((int) 0x8076);
	public const int BadTooManySubscriptions = unchecked((int) 0x8077);
	public const int BadTooManyPublishRequests = unchecked((int) 0x8078);
	public const int BadNoSubscription = unchecked((int) 0x8079);
	public const int BadSequenceNumberUnknown = unchecked((int) 0x807A);
	public const int BadMessageNotAvailable = unchecked((int) 0x807B);
	public const int BadInsufficientClientProfile = unchecked((int) 0x807C);
	public const int BadStateNotActive = unchecked((int) 0x80BF);
	public const int BadTcpServerTooBusy = unchecked((int) 0x807D);
	public const int BadTcpMessageTypeInvalid = unchecked((int) 0x807E);
	public const int BadTcpSecureChannelUnknown = unchecked((int) 0x807F);
	public const int BadTcpMessageTooLarge = unchecked((int) 0x8080);
	public const int BadTcpNotEnoughResources = unchecked((int) 0x8081);
	public const int BadTcpInternalError = unchecked((int) 0x8082);
	public const int BadTcpEndpointUrlInvalid = unchecked((int) 0x8083);
	public const int BadRequestInterrupted = unchecked((int) 0x8084);
	public const int BadRequestTimeout = unchecked((int) 0x8085);
	public const int BadSecureChannelClosed = unchecked((int) 0x8086);
	public const int BadSecureChannelTokenUnknown = unchecked((int) 0x8087);
	public const int BadSequenceNumberInvalid = unchecked((int) 0x8088);
	public const int BadProtocolVersionUnsupported = unchecked((int) 0x80BE);
	public const int BadConfigurationError = unchecked((int) 0x8089);
	public const int BadNotConnected = unchecked((int) 0x808A);
	public const int BadDeviceFailure = unchecked((int) 0x808B);
	public const int BadSensorFailure = unchecked((int) 0x808C);
	public const int BadOutOfService = unchecked((int) 0x808D);
	public const int BadDeadbandFilterInvalid = unchecked((int) 0x808E);
	public const int UncertainNoCommunicationLastUsableValue = unchecked((int) 0x408F);
	public const int UncertainLastUsableValue = unchecked((int) 0x4090);
	public const int UncertainSubstituteValue = unchecked((int) 0x4091);
	public const int UncertainInitialValue = unchecked((int) 0x4092);
	public const int UncertainSensorNotAccurate = unchecked((int) 0x4093);
	public const int UncertainEngineeringUnitsExceeded = unchecked((int) 0x4094);
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
	public const int UncertainSubNormal = unchecked((int) 0x4095);
	public const int GoodLocalOverride = unchecked((int) 0x0096);
	public const int BadRefreshInProgress = unchecked((int) 0x8097);
	public const int BadConditionAlreadyDisabled = unchecked((int) 0x8098);
	public const int BadConditionAlreadyEnabled = unchecked((int) 0x80CC);
	public const int BadConditionDisabled = unchecked((int) 0x8099);
	public const int BadEventIdUnknown = unchecked((int) 0x809A);
	public const int BadEventNotAcknowledgeable = unchecked((int) 0x80BB);
	public const int BadDialogNotActive = unchecked((int) 0x80CD);
	public const int BadDialogResponseInvalid = unchecked((int) 0x80CE);
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	public const int BadConditionBranchAlreadyAcked = unchecked((int) 0x80CF);
	public const int BadConditionBranchAlreadyConfirmed = unchecked((int) 0x80D0);
	public const int BadConditionAlreadyShelved = unchecked((int) 0x80D1);
	public const int BadConditionNotShelved = unchecked((int) 0x80D2);
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
	public const int BadShelvingTimeOutOfRange = unchecked((int) 0x80D3);
	public const int BadNoData = unchecked((int) 0x809B);
	public const int BadBoundNotFound = unchecked((int) 0x80D7);
	public const int BadBoundNotSupported = unchecked((int) 0x80D8);
	public const int BadDataLost = unchecked((int) 0x809D);
	public const int BadDataUnavailable = unchecked((int) 0x809E);
	public const int BadEntryExists = unchecked((int) 0x809F);
	public const int BadNoEntryExists = unchecked((int) 0x80A0);
	public const int BadTimestampNotSupported = unchecked((int) 0x80A1);
	public const int GoodEntryInserted = unchecked((int) 0x00A2); // OPC UA 1.01 Errata
	public const int GoodEntryReplaced = unchecked((int) 0x00A3); // OPC UA 1.01 Errata
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
	public const int UncertainDataSubNormal = unchecked((int) 0x40A4);
	public const int GoodNoData = unchecked((int) 0x00A5);
	public const int GoodMoreData = unchecked((int) 0x00A6);
	public const int BadAggregateListMismatch = unchecked((int) 0x80D4);
	public const int BadAggregateNotSupported = unchecked((int) 0x80D5);
	public const int BadAggregateInvalidInputs = unchecked((int) 0x80D6);
	public const int BadAggregateConfigurationRejected = unchecked((int) 0x80DA);
	public const int GoodDataIgnored = unchecked((int) 0x00D9);
	public const int GoodCommunicationEvent = unchecked((int) 0x00A7);
	public const int GoodShutdownEvent = unchecked((int) 0x00A8);
	public const int GoodCallAgain = unchecked((int) 0x00A9);
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
	public const int GoodNonCriticalTimeout = unchecked((int) 0x00AA);
	public const int BadInvalidArgument = unchecked((int) 0x80AB);
	public const int BadConnectionRejected = unchecked((int) 0x80AC);
	public const int BadDisconnect = unchecked((int) 0x80AD);
	public const int BadConnectionClosed = unchecked((int) 0x80AE);
	public const int BadInvalidState = unchecked((int) 0x80AF);
	public const int BadEndOfStream = unchecked((int) 0x80B0);
	public const int BadNoDataAvailable = unchecked((int) 0x80B1);
	public const int BadWaitingForResponse = unchecked((int) 0x80B2);
	public const int BadOperationAbandoned = unchecked((int) 0x80B3);
	public const int BadExpectedStreamToBlock = unchecked((int) 0x80B4);
	public const int BadWouldBlock = unchecked((int) 0x80B5);
	public const int BadSyntaxError = unchecked((int) 0x80B6);
	public const int BadMaxConnectionsReached = unchecked((int) 0x80B7);
	#endregion // To-the-specification SDK result codes

	/// <summary>
	/// Finds the value of the code bits (code) defined by its name.
	/// </summary>
	/// <param name="symbolName">
	/// The symbol name of the code bits (code) to find.
	/// </param>
	/// <param name="codeBits">
	/// When this method returns, contains the value of the code bits (code) that corresponds to <paramref name="symbolName"/>.
	/// If such code bits (code) cannot be found, the value is 0.
	/// </param>
	/// <returns>
	/// <b>true</b> if the operation succeeds,
	/// <b>false</b> otherwise, i.e. if the particular code bits (code) cannot be found.
	/// </returns>
	[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters",
		Justification = "This method can reasonably be implemented without exceptions.")]
	public static bool FindCodeBits([NotNull] string symbolName, out int codeBits)
	{
		// A null name is rejected by the precondition check before any reflection runs. Every
		// non-null name goes on to the lookup and either matches a constant or takes the not-found
		// branch.
		ContractUtils.RequiresNotNull(symbolName, "symbolName");

		// Reflection lists every public static field of this class, which are exactly the
		// constants above, and keeps the one whose name is equal under ordinal, case-sensitive
		// string comparison. Field names are unique, so at most one field matches and the order
		// reflection returns them in does not matter. For example "BadTimeout" finds the field
		// holding 0x800A, while "badtimeout" or "0x800A" finds nothing. The scan repeats on every
		// call, costing time linear in the number of constants.
		FieldInfo fieldInfo = typeof(UACodeBits).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(fieldInfo1 => fieldInfo1.Name == symbolName);
		if (fieldInfo == null)
		{
			// The out parameter must be assigned on every path, so a miss reports 0. That is also
			// the value of Good, so callers must rely on the returned bool, not on codeBits, to
			// tell a miss from a hit on "Good".
			codeBits = 0;
			return false;
		}
		else
		{
			// GetValue(null) reads a static field, so no instance is passed. The value comes back
			// boxed and is unboxed by the cast, which works because every public static field here
			// is an int constant. If a public static field of another type were added, this cast
			// would throw when that field's name is looked up.
			codeBits = (int)fieldInfo.GetValue(null);
			return true;
		}
	}

	/// <summary>
	/// Produces string representation of <paramref name="codeBits"/>.
	/// </summary>
	/// <param name="codeBits">
	/// The code bits (code).
	/// </param>
	/// <returns>
	/// String representation of <paramref name="codeBits"/>.
	/// </returns>
	[NotNull]
	public static string MakeString(int codeBits) // do not make extension method, not to pollute namespace
	{
		// This line only states the postcondition that the returned string is not null. The text
		// itself comes entirely from FormatCodeBits.
		ContractUtils.EnsuresNotNullResult<string>();

		// Any int is passed through unchanged, including values that match no constant in this
		// class. How such values are rendered is decided by NativeMethods.FormatCodeBits, not by
		// the constants above.
		return NativeMethods.FormatCodeBits(codeBits);
	}
}
#pragma warning restore 1591 // Skip XML document comment warnings
}
