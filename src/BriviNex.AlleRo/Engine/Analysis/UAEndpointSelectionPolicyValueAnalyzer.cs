/*
 * Inspects an endpoint selection policy for contradictory, unusual or non-standard settings and
 * reports each finding as a GenericDiagnostic built from one of the static descriptors below. Each
 * descriptor fixes an identifier, message text and severity. SupportedDiagnostics hands the full
 * set to the infrastructure, while Analyze picks among them. Analyze checks its argument at once
 * and returns a lazy iterator that reads the policy's communication profile and flags. The
 * iterator then yields diagnostics in a fixed order, possibly several for one policy. The analyzer
 * keeps no per-call state, so the shared Instance can serve every caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Utilities.Internal;

#pragma warning disable CS1591

namespace BriviNex.EasyOpc.UA.Engine.Analysis
{
	/// <summary>
	/// Analyzes UA endpoint selection policy objects.
	/// </summary>
	[CLSCompliant(true), ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class UAEndpointSelectionPolicyValueAnalyzer : ValueAnalyzer<UAEndpointSelectionPolicy>
	{
		/// <summary>
		/// Gets the single instance of this type.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] 
		public static readonly UAEndpointSelectionPolicyValueAnalyzer Instance = new UAEndpointSelectionPolicyValueAnalyzer();

		/// <summary>
		/// Hint-level finding raised only when the allowed modes equal exactly SecurityNone plus
		/// SecuritySignAndEncrypt. The descriptors share an empty category and differ in id, text
		/// and severity.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor AllowedSecurityModesNoneAndSignAndEncrypt = new GenericDiagnosticDescriptor(id: "OPCUA0025", title: $"The allowed message security modes are None and SignAndEncrypt. This is an unusual combination; did you intend to include Sign as well?", messageFormat: $"The allowed message security modes are None and SignAndEncrypt. This is an unusual combination; did you intend to include Sign as well?", category: "", severity: GenericDiagnosticSeverity.Hint);

		/// <summary>
		/// The three Conflicting descriptors are raised from the organic security ranking when the
		/// matching Require flag on the policy is set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ConflictingAuthentication = new GenericDiagnosticDescriptor(id: "OPCUA0016", title: $"Conflict: Authentication is required, but not achievable.", messageFormat: $"Conflict: Authentication is required, but not achievable.", category: "", severity: GenericDiagnosticSeverity.Warning);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ConflictingConfidentiality = new GenericDiagnosticDescriptor(id: "OPCUA0017", title: $"Conflict: Confidentiality is required, but not achievable.", messageFormat: $"Conflict: Confidentiality is required, but not achievable.", category: "", severity: GenericDiagnosticSeverity.Warning);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ConflictingIntegrity = new GenericDiagnosticDescriptor(id: "OPCUA0018", title: $"Conflict: Integrity is required, but not achievable.", messageFormat: $"Conflict: Integrity is required, but not achievable.", category: "", severity: GenericDiagnosticSeverity.Warning);

		/// <summary>
		/// In these interpolated strings the doubled braces yield a literal {0}, a placeholder
		/// filled from the extra arguments given to GenericDiagnostic.Create. Here it receives the
		/// security policy URI.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ConflictingObsolescence = new GenericDiagnosticDescriptor(id: "OPCUA0015", title: $"Conflict: The security policy URI is obsolete, but obsolete security policies are rejected.", messageFormat: $"Conflict: The security policy URI (\"{{0}}\") is obsolete, but obsolete security policies are rejected.", category: "", severity: GenericDiagnosticSeverity.Warning);

		/// <summary>
		/// Takes two placeholders, {0} for the data encoding name and {1} for the transport profile
		/// URI, matching the argument order used when this descriptor is raised.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor DataEncodingConflictWithTransportProfile = new GenericDiagnosticDescriptor(id: "OPCUA0013", title: $"The data encoding is in conflict with the transport profile URI.", messageFormat: $"The data encoding ('{{0}}') is in conflict with the transport profile URI (\"{{1}}\").", category: "", severity: GenericDiagnosticSeverity.Warning);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor DateEncodingNameNotStandard = new GenericDiagnosticDescriptor(id: "OPCUA0019", title: $"The data encoding name is not one of the standard names (Binary or XML).", messageFormat: $"The data encoding name ('{{0}}') is not one of the standard names (Binary or XML).", category: "", severity: GenericDiagnosticSeverity.Info);

		/// <summary>
		/// Warning raised when the allowed modes flags are zero, that is when no mode bit is set at
		/// all.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor NoMessageSecurityModeAllowed = new GenericDiagnosticDescriptor(id: "OPCUA0011", title: $"No message security mode is allowed (possibly incorrect use of None instead of SecurityNone in allowed modes).", messageFormat: $"No message security mode is allowed (possibly incorrect use of None instead of SecurityNone in allowed modes).", category: "", severity: GenericDiagnosticSeverity.Warning);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ObsoleteSecurityPolicyAllowed = new GenericDiagnosticDescriptor(id: "OPCUA0021", title: $"An endpoint with obsolete security policy may be selected by this policy.", messageFormat: $"An endpoint with obsolete security policy may be selected by this policy.", category: "", severity: GenericDiagnosticSeverity.Info);

		/// <summary>
		/// Paired with ObsoleteSecurityPolicyAllowed: Allowed is used when no security policy URI
		/// is fixed, and Mandated when the fixed URI itself is obsolete.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ObsoleteSecurityPolicyMandated = new GenericDiagnosticDescriptor(id: "OPCUA0022", title: $"An endpoint with obsolete security policy will always be selected by this policy.", messageFormat: $"An endpoint with obsolete security policy will always be selected by this policy.", category: "", severity: GenericDiagnosticSeverity.Info);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ProtocolConflictWithTransportProfile = new GenericDiagnosticDescriptor(id: "OPCUA0014", title: $"The protocol is in conflict with the transport profile URI.", messageFormat: $"The protocol ('{{0}}') is in conflict with the transport profile URI (\"{{1}}\").", category: "", severity: GenericDiagnosticSeverity.Warning);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ProtocolNameNotStandard = new GenericDiagnosticDescriptor(id: "OPCUA0020", title: $"The protocol name is not one of the standard names (HTTP, HTTPS or TCP).", messageFormat: $"The protocol name ('{{0}}') is not one of the standard names (HTTP, HTTPS or TCP).", category: "", severity: GenericDiagnosticSeverity.Info);

		/// <summary>
		/// Its {0} placeholder receives the allowed modes flags value itself.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor SecurityPolicyNoneConflictWithAllowedSecurityModes = new GenericDiagnosticDescriptor(id: "OPCUA0012", title: $"The security policy None is in conflict with allowed messages security modes which do not include None.", messageFormat: $"The security policy None is in conflict with allowed messages security modes ({{0}}) which do not include None.", category: "", severity: GenericDiagnosticSeverity.Warning);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor SecurityPolicyUriNotStandard = new GenericDiagnosticDescriptor(id: "OPCUA0023", title: $"The security policy URI is not one of the standard URIs.", messageFormat: $"The security policy URI is not one of the standard URIs.", category: "", severity: GenericDiagnosticSeverity.Info);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor TransportProfileUriNotStandard = new GenericDiagnosticDescriptor(id: "OPCUA0024", title: $"The transport profile URI is not one of the standard URIs.", messageFormat: $"The transport profile URI is not one of the standard URIs.", category: "", severity: GenericDiagnosticSeverity.Info);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor TransportProfileUriObsolete = new GenericDiagnosticDescriptor(id: "OPCUA0027", title: $"The policy specifies an obsolete transport profile URI.", messageFormat: $"The policy specifies an obsolete transport profile URI.", category: "", severity: GenericDiagnosticSeverity.Hint);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly GenericDiagnosticDescriptor ZeroSecurityModeAllowed = new GenericDiagnosticDescriptor(id: "OPCUA0026", title: $"The policy allows selection of endpoints with zero security level. Such endpoints are not recommended and are only supported by the servers for backward compatibility.", messageFormat: $"The policy allows selection of endpoints with zero security level. Such endpoints are not recommended and are only supported by the servers for backward compatibility.", category: "", severity: GenericDiagnosticSeverity.Hint);

		/// <summary>
		/// Gets the array of descriptors for the diagnostics that this value analyzer is capable to produce.
		/// </summary>
		/// <remarks>This member is used to provide information about the analyzer to the infrastructure. It is not
		/// necessary to call it directly.</remarks>
		public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics
		{
			// Builds a new array on every read. It must hold each of the 17 descriptors Analyze
			// can emit, so a new check needs its descriptor added here too.
			get
			{
				return new[]
				{
					AllowedSecurityModesNoneAndSignAndEncrypt,
					ConflictingAuthentication,
					ConflictingConfidentiality,
					ConflictingIntegrity,
					ConflictingObsolescence,
					DataEncodingConflictWithTransportProfile,
					DateEncodingNameNotStandard,
					NoMessageSecurityModeAllowed,
					ObsoleteSecurityPolicyAllowed,
					ObsoleteSecurityPolicyMandated,
					ProtocolConflictWithTransportProfile,
					ProtocolNameNotStandard,
					SecurityPolicyNoneConflictWithAllowedSecurityModes,
					SecurityPolicyUriNotStandard,
					TransportProfileUriNotStandard,
					TransportProfileUriObsolete,
					ZeroSecurityModeAllowed,
				};
			}
		}

		/// <summary>
		/// Analyzes the specified endpoint selection policy.
		/// </summary>
		/// <remarks>This member is used to by the infrastructure to produce diagnostics for the value.
		/// It is not necessary to call it directly.</remarks>
		public override IEnumerable<GenericDiagnostic> Analyze(UAEndpointSelectionPolicy endpointSelectionPolicy)
		{
			// The null check sits outside the iterator so it throws as soon as Analyze is called;
			// inside the iterator body it would run only when enumeration starts.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(endpointSelectionPolicy, nameof(endpointSelectionPolicy));

			return AnalyzeIterator();

			// The local iterator captures endpointSelectionPolicy and reads its properties only
			// while being enumerated, so enumerating again after the policy changes can yield a
			// different set.
			IEnumerable<GenericDiagnostic> AnalyzeIterator()
			{
				UACommunicationProfile communicationProfile = endpointSelectionPolicy.CommunicationProfile;
				// Profile values are read once into locals because several later checks share
				// them.
				UAMessageSecurityModes allowedMessageSecurityModes = communicationProfile.MessageSecurityModes;

				// Compares the whole flags value with None, which here means no bit set. For
				// example, passing None where SecurityNone was meant gives zero and triggers this
				// warning.
				if (allowedMessageSecurityModes == UAMessageSecurityModes.None)
				{
					yield return GenericDiagnostic.Create(NoMessageSecurityModeAllowed);
				}

				// Read once because four later checks use it: the None conflict, both obsolescence
				// checks and the standard URI check.
				string securityPolicyUriString = communicationProfile.SecurityPolicyUriString;

				// Matches the None policy URI by exact, case-sensitive equality, unlike the
				// case-insensitive checks elsewhere, and fires when the SecurityNone bit is clear.
				// For example, modes SecuritySign | SecuritySignAndEncrypt qualify, and zero modes
				// trigger both this and the previous diagnostic.
				if (securityPolicyUriString == "http://opcfoundation.org/UA/SecurityPolicy#None" && ((allowedMessageSecurityModes & UAMessageSecurityModes.SecurityNone) == 0))
				{
					yield return GenericDiagnostic.Create(SecurityPolicyNoneConflictWithAllowedSecurityModes, allowedMessageSecurityModes);
				}

				string transportProfileUriString = communicationProfile.TransportProfileUriString;
				string dataEncodingName = communicationProfile.DataEncodingName;

				// Applies only when both strings are non-empty, and fires when none of the
				// encoding names listed for the transport profile matches, ignoring case. If that
				// list is empty, All returns true, so the conflict is reported.
				if (!string.IsNullOrEmpty(transportProfileUriString) && !string.IsNullOrEmpty(dataEncodingName) &&
					UATransportProfileUriStrings.GetDataEncodingNames(transportProfileUriString).All(name => String.Compare(name, dataEncodingName, StringComparison.OrdinalIgnoreCase) != 0))
				{
					yield return GenericDiagnostic.Create(DataEncodingConflictWithTransportProfile, dataEncodingName, transportProfileUriString);
				}

				string protocolName = communicationProfile.ProtocolName;

				// Same rule as the data encoding check, applied to the protocol name against the
				// protocol names listed for the transport profile.
				if (!string.IsNullOrEmpty(transportProfileUriString) && !string.IsNullOrEmpty(protocolName) &&
					UATransportProfileUriStrings.GetProtocolNames(transportProfileUriString).All(name => String.Compare(name, protocolName, StringComparison.OrdinalIgnoreCase) != 0))
				{
					yield return GenericDiagnostic.Create(ProtocolConflictWithTransportProfile, protocolName, transportProfileUriString);
				}

				// Reports the contradiction of rejecting obsolete policies while naming an
				// obsolete URI. For a non-empty obsolete URI, exactly one of this and
				// ObsoleteSecurityPolicyMandated fires, decided by RejectObsoleteSecurityPolicies.
				if (endpointSelectionPolicy.RejectObsoleteSecurityPolicies && UASecurityPolicyUtilities.IsObsolete(securityPolicyUriString))
				{
					yield return GenericDiagnostic.Create(ConflictingObsolescence, securityPolicyUriString);
				}

				{
					// Each requirement flag is checked against its own component of the organic
					// security ranking. A Negative sign counts as not achievable, so one policy
					// can yield up to three conflict warnings.
					var organicSecurityRanking = endpointSelectionPolicy.OrganicSecurityRanking;

					if (endpointSelectionPolicy.RequireAuthentication && organicSecurityRanking.Authentication == BaseLib.Sign.Negative)
					{
						yield return GenericDiagnostic.Create(ConflictingAuthentication);
					}

					if (endpointSelectionPolicy.RequireConfidentiality && organicSecurityRanking.Confidentiality == BaseLib.Sign.Negative)
					{
						yield return GenericDiagnostic.Create(ConflictingConfidentiality);
					}

					if (endpointSelectionPolicy.RequireIntegrity && organicSecurityRanking.Integrity == BaseLib.Sign.Negative)
					{
						yield return GenericDiagnostic.Create(ConflictingIntegrity);
					}
				}

				// Empty names are skipped here, as in the standard-name checks for protocol,
				// security policy URI and transport profile URI below.
				if (!string.IsNullOrEmpty(dataEncodingName) && !UAInternalUtilities.IsStandardDataEncodingName(dataEncodingName))
				{
					yield return GenericDiagnostic.Create(DateEncodingNameNotStandard, dataEncodingName);
				}

				if (!string.IsNullOrEmpty(protocolName) && !UAInternalUtilities.IsStandardProtocolName(protocolName))
				{
					yield return GenericDiagnostic.Create(ProtocolNameNotStandard, protocolName);
				}

				// With obsolete policies not rejected, an empty URI means the policy may pick an
				// obsolete one, so only the weaker Allowed note is given. A named obsolete URI
				// will always be picked, so it gives Mandated.
				if (!endpointSelectionPolicy.RejectObsoleteSecurityPolicies)
				{
					if (string.IsNullOrEmpty(securityPolicyUriString))
					{
						yield return GenericDiagnostic.Create(ObsoleteSecurityPolicyAllowed);
					} 
					else if (UASecurityPolicyUtilities.IsObsolete(securityPolicyUriString))
					{
						yield return GenericDiagnostic.Create(ObsoleteSecurityPolicyMandated);
					}
				}

				if (!string.IsNullOrEmpty(securityPolicyUriString) && !UAInternalUtilities.IsStandardSecurityPolicyUriString(securityPolicyUriString))
				{
					yield return GenericDiagnostic.Create(SecurityPolicyUriNotStandard);
				}

				if (!string.IsNullOrEmpty(transportProfileUriString) && !UAInternalUtilities.IsStandardTransportProfileUriString(transportProfileUriString))
				{
					yield return GenericDiagnostic.Create(TransportProfileUriNotStandard);
				}

				// Exact equality, not a bit test: the note appears only for precisely these two
				// bits, so adding SecuritySign, as in None | Sign | SignAndEncrypt, suppresses it.
				if (allowedMessageSecurityModes == (UAMessageSecurityModes.SecurityNone | UAMessageSecurityModes.SecuritySignAndEncrypt))
				{
					yield return GenericDiagnostic.Create(AllowedSecurityModesNoneAndSignAndEncrypt);
				}

				// Reported whenever the flag is set, regardless of the other settings.
				if (endpointSelectionPolicy.AllowZeroSecurityLevel)
				{
					yield return GenericDiagnostic.Create(ZeroSecurityModeAllowed);
				}

				// Runs last and, unlike the other URI checks, has no emptiness guard, so the
				// transport profile URI is passed on as read from the profile.
				if (UATransportProfileUriStrings.IsObsolete(transportProfileUriString))
				{
					yield return GenericDiagnostic.Create(TransportProfileUriObsolete);
				}
			}
		}
	}
}
