/*
 * Declares Code Contracts contract classes that attach argument-range and non-null preconditions,
 * and non-null result postconditions, to the parameter interfaces of the engine's ComTypes and the
 * adapter's ComTypes. Each class is marked ContractClassFor its interface and is never
 * instantiated. The Contract and ContractUtils calls in its member bodies become the contract of
 * every implementation of that interface, so a setter given a bad value throws the named exception
 * type before the implementation's own code runs. Members declared abstract carry no contract and
 * only complete the interface. Defining CONTRACTS_FULL keeps the Contract calls, which are
 * conditional on that symbol, from being dropped from this file.
 */
#define CONTRACTS_FULL

using System;
using System.Diagnostics.Contracts;
using System.Threading;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.Engine.Adapter;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
	#region Extensions of ComTypes

	/// <summary>
	/// Contracts for client session settings. Counts and limits that may be zero are checked with
	/// &gt;= 0, timeouts and intervals with &gt; 0, and object-valued settings must be non-null
	/// when set and are promised non-null when read. Every abstract member, such as DisplayString
	/// and the boolean switches, leaves implementations unconstrained.
	/// </summary>
	[ContractClassFor(typeof (_UAClientSessionParameters))]
	internal abstract class _UAClientSessionParametersContract : _UAClientSessionParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }

		#region _UAClientSessionParameters Members

		/// <summary>
		/// Binds every implementation's Clone to return a non-null object. Only the ContractUtils
		/// call matters: the default return below is never executed, because a contract class is
		/// never instantiated. The same pattern recurs in each class of this file.
		/// </summary>
		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		public int AcknowledgedMessagesLimit
		{
			// Zero is accepted, so an implementation must handle a limit of 0. A value of -1
			// throws ArgumentOutOfRangeException.
			set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
		}

		public abstract bool AllowEndpointDomainPrompt { get; set; }

		/// <summary>
		/// The setter rejects null and the getter promises a non-null result, so a caller reading
		/// the policy through the interface can rely on getting an object back.
		/// </summary>
		public UACertificateAcceptancePolicy CertificateAcceptancePolicy
		{
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
			get
			{
				ContractUtils.EnsuresNotNullResult<UACertificateAcceptancePolicy>();
				return default(UACertificateAcceptancePolicy);
			}
		}

		public abstract bool CheckAvailableSequenceNumbers { get; set; }

		public abstract bool CheckBrowseResults { get; set; }

		public abstract bool CheckEndpointDomain { get; set; }

		public abstract bool CheckNotificationMessage { get; set; }

		public abstract bool CheckSessionId { get; set; }

		public int CloseTimeout
		{
			// Unlike AcknowledgedMessagesLimit, zero is rejected here: setting 0 throws
			// ArgumentOutOfRangeException, and the smallest accepted value is 1.
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public abstract UADiagnosticsMasks DiagnosticsMasks { get; set; }

		public UAEndpointDescriptionChecks EndpointDescriptionChecks
		{
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
			get
			{
				ContractUtils.EnsuresNotNullResult<UAEndpointDescriptionChecks>();
				return default(UAEndpointDescriptionChecks);
			}
		}

		public UAEndpointSelectionPolicy EndpointSelectionPolicy
		{
			get {
				ContractUtils.EnsuresNotNullResult<UAEndpointSelectionPolicy>();
				return default(UAEndpointSelectionPolicy);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public int EndpointSelectionTimeout
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int KeepAliveInterval
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int KeepAliveIntervalDebug
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		/// <summary>
		/// Only the getter carries a contract (a non-null result). The empty setter states no
		/// precondition, so assigning any string, null included, passes the contract check.
		/// </summary>
		public string LocaleId
		{
			get {
				ContractUtils.EnsuresNotNullResult<string>();
				return default(string);
			}
			set { }
		}

		public int MaximumReferencesPerBrowseNode
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
		}

		public int PendingMessagesLimit
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
		}

		public abstract bool RequireMatchingServerSoftwareCertificates { get; set; }

		public abstract bool RequireNonEmptyServerSignature { get; set; }

		public abstract bool RequireServerEndpointsMatchDiscovery { get; set; }

		public abstract bool RequireTimestampsAsRequested { get; set; }

		public abstract bool RequireUniqueAuthenticationToken { get; set; }

		public abstract bool RequireUniqueServerNonce { get; set; }

		public abstract bool RequireValidAuthenticationToken { get; set; }

		public abstract bool RequireValidServerNonce { get; set; }

		public int RetrialDelay
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public abstract bool SanitizeReferenceDescriptions { get; set; }

		public abstract bool SelectBestEndpoint { get; set; }

		public int SessionConnectTimeout
		{
			// Timeout.Infinite is -1, so the accepted values are -1 and any positive number. For
			// example, -1 and 5000 pass, while 0 and -2 throw ArgumentOutOfRangeException.
			set { Contract.Requires<ArgumentOutOfRangeException>((value == Timeout.Infinite) || (value > 0)); }
		}

		public int SessionTimeout
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public double ShortestAllowedRevisedSessionTimeout
		{
			// Traced cases: 0.0 passes. NaN fails because NaN >= 0.0 is false. PositiveInfinity
			// fails on the second test. Any negative value fails on the first.
			set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0.0d) && !double.IsPositiveInfinity(value)); }
		}

		public abstract bool UpdateEndpointBeforeConnect { get; set; }

		/// <summary>
		/// Same null rules as CertificateAcceptancePolicy: the setter refuses null and the getter
		/// promises a non-null identity.
		/// </summary>
		public UserIdentity UserIdentity
		{
			get {
				ContractUtils.EnsuresNotNullResult<UserIdentity>();
				return default(UserIdentity);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public abstract bool WriteNarrowestIntegerType { get; set; }

		public abstract bool WriteNarrowestRealType { get; set; }

		#endregion

		/// <summary>
		/// Forwards the interface's own GetType member to System.Object.GetType, so callers going
		/// through the interface get the runtime type of the instance. Every class in this file
		/// repeats this forwarding for its interface.
		/// </summary>
		Type _UAClientSessionParameters.GetType()
		{
			return GetType();
		}
	}


	/// <summary>
	/// Contracts for subscription settings. Counts, intervals and delays must be positive, with the
	/// exception of KeepAliveCount. The probationary period is checked by a helper instead of a
	/// simple range test.
	/// </summary>
	[ContractClassFor(typeof (_UAClientSubscriptionParameters))]
	internal abstract class _UAClientSubscriptionParametersContract : _UAClientSubscriptionParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }

		#region _UAClientSubscriptionParameters Members

		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		public abstract bool AllowPublishTimeAhead { get; set; }

		public abstract bool AllowPublishTimeStale { get; set; }

		public int AssumedMinimumKeepAliveCount
		{
			// Zero and negative values throw ArgumentOutOfRangeException. The same rule holds for
			// every Assumed and Fastest setting below.
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int AssumedMinimumLifetimeCount
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int AssumedMinimumPublishingInterval
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public abstract bool CheckSubscriptionId { get; set; }

		public int FastestKeepAliveInterval
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int FastestKeepAliveIntervalDebug
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int FastestLifetimeInterval
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int FastestLifetimeIntervalDebug
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int KeepAliveCount
		{
			// KeepAliveCount accepts 0, whereas LifetimeCount below rejects it. Setting
			// KeepAliveCount = 0 passes, but LifetimeCount = 0 throws.
			set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
		}

		public int LifetimeCount
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public double MaximumLifetimeDueTime
		{
			// The value is a double compared against 0. NaN and 0.0 are rejected, while
			// PositiveInfinity passes because it is greater than 0, unlike
			// ShortestAllowedRevisedSessionTimeout in the session contract.
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int PublishingHaltedProbationaryPeriod
		{
			// The check is delegated to TimeoutUtilities.IsValidTimeout. A failure throws
			// ArgumentException rather than ArgumentOutOfRangeException, so callers catching only
			// the latter will miss it.
			set { Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value)); }
		}

		public int PublishStatusChangedQueueLimit
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public abstract bool RequireMinimumRevisedLifetimeCount { get; set; }

		public int RetrialDelay
		{
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		#endregion

		Type _UAClientSubscriptionParameters.GetType()
		{
			return GetType();
		}
	}


	/// <summary>
	/// Contracts for discovery settings. Only Clone and DiscoveryTimeout are constrained; the
	/// boolean switches are abstract and free.
	/// </summary>
	[ContractClassFor(typeof (_UADiscoveryParameters))]
	internal abstract class _UADiscoveryParametersContract : _UADiscoveryParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }


		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		public abstract bool CheckApplicationDescription { get; set; }

		public int DiscoveryTimeout
		{
			// Validity is decided by TimeoutUtilities.IsValidTimeout, the same helper used for
			// PublishingHaltedProbationaryPeriod. A rejected value throws ArgumentException.
			set { Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value)); }
		}

		public abstract bool ParallelDiscovery { get; set; }

		public abstract bool ReturnSameSites { get; set; }

		Type _UADiscoveryParameters.GetType()
		{
			return GetType();
		}
	}

	/// <summary>
	/// All the check switches are abstract booleans, so the only contract in this class is Clone's
	/// non-null result.
	/// </summary>
	[ContractClassFor(typeof (_UAEndpointDescriptionChecks))]
	internal abstract class _UAEndpointDescriptionChecksContract : _UAEndpointDescriptionChecks
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }


		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		#region _UAEndpointDescriptionChecks Members

		public abstract bool CheckEndpointUrl { get; set; }

		public abstract bool CheckServerApplication { get; set; }

		public abstract bool CheckServerCertificate { get; set; }

		public abstract bool CheckSecurityMode { get; set; }

		public abstract bool CheckSecurityPolicyUri { get; set; }

		public abstract bool CheckUserIdentityTokens { get; set; }

		public abstract bool CheckTransportProfileUri { get; set; }

		public abstract bool RequireHostMatchCertificate { get; set; }

		public abstract bool RequireValidDiscoveryUrls { get; set; }

		public abstract bool UseStrictUrlMatch { get; set; }

		#endregion

		Type _UAEndpointDescriptionChecks.GetType()
		{
			return GetType();
		}
	}

	/// <summary>
	/// Repeats the session settings as abstract members, which therefore carry no range checks in
	/// this class. It adds preconditions only for Clone, ServerShutdownRetrialDelay and
	/// StatusSubscriptionSamplingInterval.
	/// </summary>
	[ContractClassFor(typeof (_UAEnhancedSessionParameters))]
	internal abstract class _UAEnhancedSessionParametersContract : _UAEnhancedSessionParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }

		public abstract int AcknowledgedMessagesLimit { get; set; }

		public abstract bool AllowEndpointDomainPrompt { get; set; }

		public abstract UACertificateAcceptancePolicy CertificateAcceptancePolicy { get; set; }

		public abstract bool CheckAvailableSequenceNumbers { get; set; }

		public abstract bool CheckBrowseResults { get; set; }

		public abstract bool CheckEndpointDomain { get; set; }

		public abstract bool CheckNotificationMessage { get; set; }

		public abstract bool CheckSessionId { get; set; }

		public abstract int CloseTimeout { get; set; }

		public abstract UADiagnosticsMasks DiagnosticsMasks { get; set; }

		public abstract UAEndpointDescriptionChecks EndpointDescriptionChecks { get; set; }

		public abstract UAEndpointSelectionPolicy EndpointSelectionPolicy { get; set; }

		public abstract int EndpointSelectionTimeout { get; set; }

		public abstract int KeepAliveInterval { get; set; }

		public abstract int KeepAliveIntervalDebug { get; set; }

		public abstract string LocaleId { get; set; }

		public abstract int MaximumReferencesPerBrowseNode { get; set; }

		public abstract int PendingMessagesLimit { get; set; }

		public abstract bool RequireMatchingServerSoftwareCertificates { get; set; }

		public abstract bool RequireNonEmptyServerSignature { get; set; }

		public abstract bool RequireServerEndpointsMatchDiscovery { get; set; }

		public abstract bool RequireTimestampsAsRequested { get; set; }

		public abstract bool RequireUniqueAuthenticationToken { get; set; }

		public abstract bool RequireUniqueServerNonce { get; set; }

		public abstract bool RequireValidAuthenticationToken { get; set; }

		public abstract bool RequireValidServerNonce { get; set; }

		public abstract int RetrialDelay { get; set; }

		public abstract bool SanitizeReferenceDescriptions { get; set; }

		public abstract bool SelectBestEndpoint { get; set; }

		public abstract int SessionConnectTimeout { get; set; }

		public abstract int SessionTimeout { get; set; }

		public abstract double ShortestAllowedRevisedSessionTimeout { get; set; }

		public abstract bool UpdateEndpointBeforeConnect { get; set; }

		public abstract UserIdentity UserIdentity { get; set; }

		public abstract bool WriteNarrowestIntegerType { get; set; }

		public abstract bool WriteNarrowestRealType { get; set; }

		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		public int ServerShutdownRetrialDelay
		{
			// Must be at least 1; 0 throws ArgumentOutOfRangeException.
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		public int StatusSubscriptionSamplingInterval
		{
			// Acceptance is decided by UAUtilities.IsValidSamplingInterval, not a fixed range. A
			// rejected value throws ArgumentOutOfRangeException even though the test is not a
			// simple bound.
			set { Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(value)); }
		}

		Type _UAEnhancedSessionParameters.GetType()
		{
			return GetType();
		}
	}


	/// <summary>
	/// Contains no settings of its own, so Clone's non-null result is its whole contract.
	/// </summary>
	[ContractClassFor(typeof (_UAHostParameters))]
	internal abstract class _UAHostParametersContract : _UAHostParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }


		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		Type _UAHostParameters.GetType()
		{
			return GetType();
		}
	}

	/// <summary>
	/// Contracts for a holder of five parameter objects: discovery, host, monitored item, session
	/// and subscription. Each property refuses null on set and promises non-null on get, so code
	/// reading them through this interface needs no null checks.
	/// </summary>
	[ContractClassFor(typeof (_UASmartClientIsolator))]
	internal abstract class _UASmartClientIsolatorContract : _UASmartClientIsolator
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }


		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		/// <summary>
		/// Same non-null rule on set and get as the four properties that follow.
		/// </summary>
		public UADiscoveryParameters DiscoveryParameters
		{
			get {
				ContractUtils.EnsuresNotNullResult<UADiscoveryParameters>();
				return default(UADiscoveryParameters);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public UAHostParameters HostParameters
		{
			get {
				ContractUtils.EnsuresNotNullResult<UAHostParameters>();
				return default(UAHostParameters);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public UAClientMonitoredItemParameters MonitoredItemParameters
		{
			get {
				ContractUtils.EnsuresNotNullResult<UAClientMonitoredItemParameters>();
				return default(UAClientMonitoredItemParameters);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public UASmartSessionParameters SessionParameters
		{
			get {
				ContractUtils.EnsuresNotNullResult<UASmartSessionParameters>();
				return default(UASmartSessionParameters);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public UAClientSubscriptionParameters SubscriptionParameters
		{
			get {
				ContractUtils.EnsuresNotNullResult<UAClientSubscriptionParameters>();
				return default(UAClientSubscriptionParameters);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		Type _UASmartClientIsolator.GetType()
		{
			return GetType();
		}
	}

	/// <summary>
	/// Contracts for engine-wide settings. Most are abstract and unconstrained. Only Clone and
	/// GarbageCollectionPeriod carry contracts.
	/// </summary>
	[ContractClassFor(typeof (_UASmartEngineParameters))]
	internal abstract class _UASmartEngineParametersContract : _UASmartEngineParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }

		public abstract bool AllowCertificatePrompt { get; set; }

		public abstract string ApplicationCertificateStore { get; set; }

		public abstract string ApplicationCertificateSubject { get; set; }

		public abstract string ApplicationName { get; set; }

		public abstract string ApplicationUriString { get; set; }

		public abstract UAConfigurationSources ConfigurationSources { get; set; }

		public abstract string ProductUriString { get; set; }

		public abstract int RetrialDelay { get; set; }

		public abstract int ReconnectionPeriod { get; set; }

		public abstract string TrustedPeersCertificateStore { get; set; }

		public abstract bool UseParallelNotifier { get; set; }

		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		public int GarbageCollectionPeriod
		{
			// A period of 0 or less throws ArgumentOutOfRangeException; 1 is the smallest value
			// accepted.
			set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
		}

		Type _UASmartEngineParameters.GetType()
		{
			return GetType();
		}
	}


	/// <summary>
	/// Declares the session settings, including ServerShutdownRetrialDelay and
	/// StatusSubscriptionSamplingInterval, as abstract members, so none of them is range-checked in
	/// this class. Only HoldPeriod and Clone carry contracts.
	/// </summary>
	[ContractClassFor(typeof (_UASmartSessionParameters))]
	internal abstract class _UASmartSessionParametersContract : _UASmartSessionParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }

		public abstract int AcknowledgedMessagesLimit { get; set; }

		public abstract bool AllowEndpointDomainPrompt { get; set; }

		public abstract UACertificateAcceptancePolicy CertificateAcceptancePolicy { get; set; }

		public abstract bool CheckAvailableSequenceNumbers { get; set; }

		public abstract bool CheckBrowseResults { get; set; }

		public abstract bool CheckEndpointDomain { get; set; }

		public abstract bool CheckNotificationMessage { get; set; }

		public abstract bool CheckSessionId { get; set; }

		public abstract int CloseTimeout { get; set; }

		public abstract UADiagnosticsMasks DiagnosticsMasks { get; set; }

		public abstract UAEndpointDescriptionChecks EndpointDescriptionChecks { get; set; }

		public abstract UAEndpointSelectionPolicy EndpointSelectionPolicy { get; set; }

		public abstract int EndpointSelectionTimeout { get; set; }

		public int HoldPeriod
		{
			// Zero is accepted, and so is any positive value. Only negative values throw
			// ArgumentOutOfRangeException.
			set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
		}

		public abstract int KeepAliveInterval { get; set; }

		public abstract int KeepAliveIntervalDebug { get; set; }

		public abstract string LocaleId { get; set; }

		public abstract int MaximumReferencesPerBrowseNode { get; set; }

		public abstract int PendingMessagesLimit { get; set; }

		public abstract bool RequireMatchingServerSoftwareCertificates { get; set; }

		public abstract bool RequireNonEmptyServerSignature { get; set; }

		public abstract bool RequireServerEndpointsMatchDiscovery { get; set; }

		public abstract bool RequireTimestampsAsRequested { get; set; }

		public abstract bool RequireUniqueAuthenticationToken { get; set; }

		public abstract bool RequireUniqueServerNonce { get; set; }

		public abstract bool RequireValidAuthenticationToken { get; set; }

		public abstract bool RequireValidServerNonce { get; set; }

		public abstract int RetrialDelay { get; set; }

		public abstract bool SanitizeReferenceDescriptions { get; set; }

		public abstract bool SelectBestEndpoint { get; set; }

		public abstract int SessionConnectTimeout { get; set; }

		public abstract int SessionTimeout { get; set; }

		public abstract double ShortestAllowedRevisedSessionTimeout { get; set; }

		public abstract bool UpdateEndpointBeforeConnect { get; set; }

		public abstract UserIdentity UserIdentity { get; set; }

		public abstract bool WriteNarrowestIntegerType { get; set; }

		public abstract bool WriteNarrowestRealType { get; set; }


		public abstract int ServerShutdownRetrialDelay { get; set; }

		public abstract int StatusSubscriptionSamplingInterval { get; set; }

		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		Type _UASmartSessionParameters.GetType()
		{
			return GetType();
		}
	}

	#endregion

	#region Extensions of Adapter.ComTypes

	/// <summary>
	/// Declares the same five parameter-object properties as _UASmartClientIsolatorContract, but as
	/// abstract members. This interface therefore states no non-null rule for them; only Clone is
	/// constrained.
	/// </summary>
	[ContractClassFor(typeof (_EasyUAAdaptableParameters))]
	internal abstract class _EasyUAAdaptableParametersContract : _EasyUAAdaptableParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }

		public abstract UADiscoveryParameters DiscoveryParameters { get; set; }

		public abstract UAHostParameters HostParameters { get; set; }

		public abstract UAClientMonitoredItemParameters MonitoredItemParameters { get; set; }

		public abstract UASmartSessionParameters SessionParameters { get; set; }

		public abstract UAClientSubscriptionParameters SubscriptionParameters { get; set; }

		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		Type _EasyUAAdaptableParameters.GetType()
		{
			return GetType();
		}
	}


	/// <summary>
	/// Contracts for instance-level settings: a discovery host string, a global discovery endpoint
	/// descriptor and a client mode. Each object-valued setting is promised non-null when read.
	/// </summary>
	[ContractClassFor(typeof (_EasyUAInstanceParameters))]
	internal abstract class _EasyUAInstanceParametersContract : _EasyUAInstanceParameters
	{
		public abstract string DisplayString { get; }

		public abstract string StandardName { get; set; }


		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		/// <summary>
		/// As with LocaleId, only reading is constrained, to a non-null string. The empty setter
		/// adds no precondition.
		/// </summary>
		public string DiscoveryHost
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default(string);
			}
			set { }
		}

		public UAEndpointDescriptor GdsEndpointDescriptor
		{
			// The setter rejects null and the getter promises non-null, matching the object-valued
			// settings elsewhere in this file.
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
			get
			{
				ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
				return default(UAEndpointDescriptor);
			}
		}

		public EasyUAClientMode Mode
		{
			// The same pair of rules applies to Mode: null is refused on set, and a non-null value
			// is promised on get.
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyUAClientMode>();
				return default(EasyUAClientMode);
			}
		}

		Type _EasyUAInstanceParameters.GetType()
		{
			return GetType();
		}
	}

	#endregion
}
