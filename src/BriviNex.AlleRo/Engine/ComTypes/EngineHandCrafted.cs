using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes;

#region Interface _UAEndpointDescriptionChecks

/// <summary>
/// Configures checks on an endpoint description.
/// </summary>
[ComVisible(true), CLSCompliant(false), Guid("DC62DE51-E00E-449B-879C-920F16E4B4A3")]
[Description("Configures checks on an endpoint description.")]
[InterfaceKind(ComInterfaceKind.CustomCallable), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UAEndpointDescriptionChecks
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Gets the type of the current instance.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	Type GetType();

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), "ToString")]
	string DisplayString
	{
		// DispId 0 makes this the default member, so late-bound COM clients that read the object
		// as a value get this string. Per the ImplementedThrough attribute, it comes from
		// object.ToString rather than a separate implementation.
		[Description("The display string for the current object.")]
		get;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	object Clone();

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name.
	/// Empty otherwise.
	/// </summary>
	[NotNull]
	string StandardName
	{
		// The getter declares no exceptions and is marked NotNull, so callers get an empty string,
		// not null, when the current combination of property values has no standard name.
		[Description("A symbolic name of the current parameter combination if it has a standard name." +
			" Empty otherwise.")]
		[ThrowsNothing]
		get;
		// The setter accepts null according to its annotation but may throw ArgumentException, so
		// a name passed in is validated, not stored blindly. Callers should be ready for the
		// exception on any name they did not first read back from this property.
		[CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// Check the endpoint URL.
	/// </summary>
	bool CheckEndpointUrl
	{
		[Description("Check the endpoint URL.")]
		get;
		set;
	}

	/// <summary>
	/// Check the server application description.
	/// </summary>
	bool CheckServerApplication
	{
		[Description("Check the server application description.")]
		get;
		set;
	}

	/// <summary>
	/// Check the server certificate.
	/// </summary>
	bool CheckServerCertificate
	{
		[Description("Check the server certificate.")]
		get;
		set;
	}

	/// <summary>
	/// Check the security mode.
	/// </summary>
	bool CheckSecurityMode
	{
		[Description("Check the security mode.")]
		get;
		set;
	}

	/// <summary>
	/// Check the security policy URI.
	/// </summary>
	bool CheckSecurityPolicyUri
	{
		[Description("Check the security policy URI.")]
		get;
		set;
	}

	/// <summary>
	/// Check the user identity tokens.
	/// </summary>
	bool CheckUserIdentityTokens
	{
		[Description("Check the user identity tokens.")]
		get;
		set;
	}

	/// <summary>
	/// Check the transport profile URI.
	/// </summary>
	bool CheckTransportProfileUri
	{
		[Description("Check the transport profile URI.")]
		get;
		set;
	}

	/// <summary>
	/// Enforces that the host name in the endpoint URL returned by the server
	/// must match with the domain names in the server certificate.
	/// </summary>
	bool RequireHostMatchCertificate
	{
		// The host in the endpoint URL returned by the server is compared against the domain names
		// in its certificate, so a host absent from the certificate fails the check.
		[Description("Enforces that the host name in the endpoint URL returned by the server must match" +
			" with the domain names in the server certificate.")]
		get;
		set;
	}

	/// <summary>
	/// Enforce that the server provides a valid server nonce.
	/// </summary>
	bool RequireValidDiscoveryUrls
	{
		[Description("Enforce that the server provides a valid server nonce.")]
		get;
		set;
	}

	/// <summary>
	/// Match URLs strictly.
	/// </summary>
	bool UseStrictUrlMatch
	{
		[Description("Match URLs strictly.")]
		get;
		set;
	}

	/// <summary>
	/// Sets the object properties back to their defaults.
	/// </summary>
	[Description("Sets the object properties back to their defaults.")]
	void Reset();
}

#endregion

#region Interface _UADiscoveryParameters

/// <summary>
/// Contains parameters that influence the behavior of the component for OPC-UA discovery.
/// </summary>
[ComVisible(true), CLSCompliant(false), Guid("23D76E10-3379-4A29-B178-2452CBC404E0")]
[Description("Contains parameters that influence the behavior of the component for OPC-UA discovery.")]
[InterfaceKind(ComInterfaceKind.CustomCallable), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UADiscoveryParameters
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Gets the type of the current instance.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	Type GetType();

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), "ToString")]
	string DisplayString
	{
		// DispId 0 makes this the default member for late-bound COM clients. The text is produced
		// through object.ToString.
		[Description("The display string for the current object.")]
		get;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	object Clone();

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name.
	/// Empty otherwise.
	/// </summary>
	[NotNull]
	string StandardName
	{
		// This is never null. An empty string means the current settings match no standard name.
		[Description("A symbolic name of the current parameter combination if it has a standard name." +
			" Empty otherwise.")]
		[ThrowsNothing]
		get;
		// Null is accepted here, but the setter may throw ArgumentException, so the assigned name
		// is checked.
		[CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// Check the application description.
	/// </summary>
	bool CheckApplicationDescription
	{
		[Description("Check the application description.")]
		get;
		set;
	}

	/// <summary>
	/// A maximum time a server discovery can take (in milliseconds).
	/// </summary>
	[ValueLimits(-1, int.MaxValue)]
	int DiscoveryTimeout
	{
		// The value is in milliseconds. The declared range starts at -1, not 0, so -1 is a legal
		// value alongside all non-negative ones.
		[Description("A maximum time a server discovery can take (in milliseconds).")]
		get;
		// Any value below -1 is outside the declared ValueLimits and is reported with
		// ArgumentOutOfRangeException.
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// When set to true, the server discovery will be attempted on configured discovery
	/// endpoints simultaneously.
	/// </summary>
	bool ParallelDiscovery
	{
		// When false, the configured discovery endpoints are not attempted simultaneously.
		[Description("When set to true, the server discovery will be attempted on configured discovery"
			+ " endpoints simultaneously.")]
		get;
		set;
	}

	/// <summary>
	/// When set to true, the network addresses in endpoint URLs returned from discovery
	/// will be replaced by that of a discovery endpoint.
	/// </summary>
	bool ReturnSameSites
	{
		// The replacement applies to endpoint URLs returned from discovery. It substitutes the
		// address of the discovery endpoint that was used.
		[Description("When set to true, the network addresses in endpoint URLs returned from discovery" +
			" will be replaced by that of a discovery endpoint.")]
		get;
		set;
	}

	/// <summary>
	/// Sets the object properties back to their defaults.
	/// </summary>
	[Description("Sets the object properties back to their defaults.")]
	void Reset();
}

#endregion

#region Interface _UAEndpointSelectionPolicy

/// <summary>
/// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
/// </summary>
[ComVisible(true), CLSCompliant(false), Guid("79DE5541-62AA-4848-BE00-944B99745829")]
[Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
[InterfaceKind(ComInterfaceKind.CustomCallable), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UAEndpointSelectionPolicy
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Gets the type of the current instance.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	Type GetType();

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), "ToString")]
	string DisplayString
	{
		// DispId 0 makes this the default member for late-bound COM clients. The text is produced
		// through object.ToString.
		[Description("The display string for the current object.")]
		get;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	object Clone();

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name.
	/// Empty otherwise.
	/// </summary>
	[NotNull]
	string StandardName
	{
		// This is never null. An empty string means the current settings match no standard name.
		[Description("A symbolic name of the current parameter combination if it has a standard name." +
			" Empty otherwise.")]
		[ThrowsNothing]
		get;
		// Null is accepted here, but the setter may throw ArgumentException, so the assigned name
		// is checked.
		[CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// Specifies whether an endpoint with zero security level can be selected.
	/// </summary>
	bool AllowZeroSecurityLevel
	{
		[Description("Specifies whether an endpoint with zero security level can be selected.")]
		get;
		set;
	}

	/// <summary>
	/// The security ranking of the UA channel.
	/// </summary>
	[NotNull]
	object ChannelSecurityRanking
	{
		// This property is read-only. It exposes a ranking computed by the implementation, not a
		// value callers configure. The ranking is typed as object for COM, so its concrete type is
		// not fixed by this contract.
		[Description("The security ranking of the UA channel.")]
		get;
	}

	/// <summary>
	/// The required communication profile of an OPC-UA endpoint.
	/// </summary>
	[NotNull]
	UACommunicationProfile CommunicationProfile
	{
		[Description("The required communication profile of an OPC-UA endpoint.")]
		get;
		set;
	}

	/// <summary>
	/// Communication profile specifier in string form, &lt;MessageSecurityMode&gt;:&lt;SecurityPolicy&gt;:&lt;DataEncoding&gt;.
	/// </summary>
	[NotNull]
	string CommunicationProfileSpecifier
	{
		// The text has three colon-separated parts in a fixed order: message security mode, then
		// security policy, then data encoding. Reordering the parts changes their meaning.
		[Description("Communication profile specifier in string form, <MessageSecurityMode>:<SecurityPolicy>:" +
			"<DataEncoding>.")]
		get;
		// The setter is annotated CanBeNull yet declares both ArgumentNullException and
		// ArgumentException. Callers should handle both when assigning text that does not follow
		// the three-part form.
		[CanBeNull]
		[Throws(typeof(ArgumentException))]
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// The security ranking of the communication provided by this policy (as a whole).
	/// </summary>
	[NotNull]
	object CommunicationSecurityRanking
	{
		// This is a read-only result for the policy as a whole. It sits alongside the channel,
		// transport and combined rankings.
		[Description("The security ranking of the communication provided by this policy (as a whole).")]
		get;
	}

	/// <summary>
	/// When enabled, replaces the port number in the selected endpoint by the value used for discovery.
	/// </summary>
	bool EnforceSamePort
	{
		// This works together with EnforceSameSite. One replaces the port and the other the host,
		// so enabling both takes the whole network address from discovery.
		[Description("When enabled, replaces the port number in the selected endpoint by the value used for discovery.")]
		get;
		set;
	}

	/// <summary>
	/// When enabled, replaces the host name in the selected endpoint by the value used for discovery.
	/// </summary>
	bool EnforceSameSite
	{
		// Only the host name is replaced here. The port is governed separately by EnforceSamePort.
		[Description("When enabled, replaces the host name in the selected endpoint by the value used for discovery.")]
		get;
		set;
	}

	/// <summary>
	/// Whether the endpoint selection policy determines an endpoint with precise security and
	/// transport parameters.
	/// </summary>
	bool IsPrecise
	{
		// This is read-only and derived from the other settings, so it cannot be forced directly.
		[Description("Whether the endpoint selection policy determines an endpoint with precise security and" +
			" transport parameters.")]
		get;
	}

	/// <summary>
	/// Determines whether the endpoint selection policy may demand providing an own application
	/// certificate.
	/// </summary>
	bool MayDemandOwnCertificate
	{
		// This is read-only and derived from the policy's settings. It tells the caller whether to
		// have its own application certificate ready.
		[Description("Determines whether the endpoint selection policy may demand providing an own" +
			" application certificate.")]
		get;
	}

	/// <summary>
	/// If 'Positive', endpoints that provide message security are preferred for selection.
	/// If 'Negative', endpoints that do not provide message security are preferred for selection.
	/// </summary>
	Sign MessageSecurityPreference
	{
		// This is a Sign, not a bool, so there are more than two states. Only 'Positive' and
		// 'Negative' have a described effect.
		[Description("If 'Positive', endpoints that provide message security are preferred for selection." +
			" If 'Negative', endpoints that do not provide message security are preferred for selection.")]
		get;
		set;
	}

	/// <summary>
	/// Gets the minimum security level required by this endpoint selection policy.
	/// </summary>
	byte MinimumSecurityLevel
	{
		// This is read-only and typed as byte, so it is limited to 0 through 255.
		// AllowZeroSecurityLevel separately controls whether a level of 0 may be selected.
		[Description("Gets the minimum security level required by this endpoint selection policy.")]
		get;
	}

	/// <summary>
	/// The security ranking of the channel and transport combined.
	/// </summary>
	[NotNull]
	object OrganicSecurityRanking
	{
		// This is read-only and combines the channel and transport rankings exposed by the
		// neighbouring properties.
		[Description("The security ranking of the channel and transport combined.")]
		get;
	}

	/// <summary>
	/// Specifies whether endpoints with obsolete security policies will be rejected.
	/// </summary>
	bool RejectObsoleteSecurityPolicies
	{
		[Description("Specifies whether endpoints with obsolete security policies will be rejected.")]
		get;
		set;
	}

	/// <summary>
	/// Specifies whether authentication of the communication parties is required.
	/// </summary>
	bool RequireAuthentication
	{
		[Description("Specifies whether authentication of the communication parties is required.")]
		get;
		set;
	}

	/// <summary>
	/// Specifies whether communication confidentiality is required (usually provided by encryption).
	/// </summary>
	bool RequireConfidentiality
	{
		[Description("Specifies whether communication confidentiality is required (usually provided by encryption).")]
		get;
		set;
	}

	/// <summary>
	/// Specifies whether communication integrity is required (usually provided by signing).
	/// </summary>
	bool RequireIntegrity
	{
		[Description("Specifies whether communication integrity is required (usually provided by signing).")]
		get;
		set;
	}

	/// <summary>
	/// The security ranking of the transport profile.
	/// </summary>
	[NotNull]
	object TransportSecurityRanking
	{
		// This is read-only. It exposes a ranking computed by the implementation.
		[Description("The security ranking of the transport profile.")]
		get;
	}
}

#endregion

#region Interface _UAClientSubscriptionParameters

/// <summary>
/// Contains parameters that influence the behavior of the component on the subscription
/// level.
/// </summary>
[ComVisible(true), CLSCompliant(false), Guid("0CCA8354-6931-4EDB-B85A-740F0FC6CC62")]
[Description("Contains parameters that influence the behavior of the component on the subscription level.")]
[InterfaceKind(ComInterfaceKind.CustomCallable), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UAClientSubscriptionParameters
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Gets the type of the current instance.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	Type GetType();

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), "ToString")]
	string DisplayString
	{
		// DispId 0 makes this the default member for late-bound COM clients. The text is produced
		// through object.ToString.
		[Description("The display string for the current object.")]
		get;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	object Clone();

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name.
	/// Empty otherwise.
	/// </summary>
	[NotNull]
	string StandardName
	{
		// This is never null. An empty string means the current settings match no standard name.
		[Description("A symbolic name of the current parameter combination if it has a standard name." +
			" Empty otherwise.")]
		[ThrowsNothing]
		get;
		// Null is accepted here, but the setter may throw ArgumentException, so the assigned name
		// is checked.
		[CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// Determines whether notification messages with publish time that is too much ahead will
	/// be accepted for processing.
	/// </summary>
	bool AllowPublishTimeAhead
	{
		[Description("Determines whether notification messages with publish time that is too much ahead will" +
			" be accepted for processing.")]
		get;
		set;
	}

	/// <summary>
	/// Determines whether notification messages with publish time that is too much stale will
	/// be accepted for processing.
	/// </summary>
	bool AllowPublishTimeStale
	{
		[Description("Determines whether notification messages with publish time that is too much stale will" +
			" be accepted for processing.")]
		get;
		set;
	}

	/// <summary>
	/// Assumed minimum publishing interval. For client overflow protection.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int AssumedMinimumKeepAliveCount
	{
		[Description("Assumed minimum publishing interval. For client overflow protection.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Assumed minimum publishing interval. For client overflow protection.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int AssumedMinimumLifetimeCount
	{
		[Description("Assumed minimum publishing interval. For client overflow protection.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Assumed minimum publishing interval. For client overflow protection.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int AssumedMinimumPublishingInterval
	{
		[Description("Assumed minimum publishing interval. For client overflow protection.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Check the subscription ID.
	/// </summary>
	bool CheckSubscriptionId
	{
		[Description("Check the subscription ID.")]
		get;
		set;
	}

	/// <summary>
	/// The maximum number of monitored items to create in a single service call to the server.
	/// </summary>
	int CreateMonitoredItemsChunkSize
	{
		// Unlike the timing properties, the chunk sizes declare no ValueLimits, and both accessors
		// are marked ThrowsNothing. No range check is declared for any int assigned here.
		[Description("The maximum number of monitored items to create in a single service call to the server.")]
		[ThrowsNothing]
		get;
		[ThrowsNothing]
		set;
	}

	/// <summary>
	/// The maximum number of monitored items to delete in a single service call to the server.
	/// </summary>
	int DeleteMonitoredItemsChunkSize
	{
		// No ValueLimits are declared and the accessors throw nothing, the same as the other chunk
		// sizes.
		[Description("The maximum number of monitored items to delete in a single service call to the server.")]
		[ThrowsNothing]
		get;
		[ThrowsNothing]
		set;
	}

	/// <summary>
	/// The fastest keep-alive interval that the client will request from the server.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int FastestKeepAliveInterval
	{
		[Description("The fastest keep-alive interval that the client will request from the server.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// The fastest keep-alive interval that the client will request from the server
	/// when a debugger is attached.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int FastestKeepAliveIntervalDebug
	{
		// This value is used instead of FastestKeepAliveInterval when a debugger is attached. It
		// has the same lower bound of 1.
		[Description("The fastest keep-alive interval that the client will request from the server" +
			" when a debugger is attached.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// The fastest lifetime interval that the client will request from the server.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int FastestLifetimeInterval
	{
		[Description("The fastest lifetime interval that the client will request from the server.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// The fastest lifetime interval that the client will request from the server when
	/// a debugger is attached.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int FastestLifetimeIntervalDebug
	{
		// This value is used instead of FastestLifetimeInterval when a debugger is attached. It
		// has the same lower bound of 1.
		[Description("The fastest lifetime interval that the client will request from the server" +
			" when a debugger is attached.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Number of empty publishing cycles before the server returns a keep-alive message.
	/// </summary>
	[ValueLimits(0, int.MaxValue)]
	int KeepAliveCount
	{
		// The declared range starts at 0, while LifetimeCount starts at 1, so 0 is a legal
		// keep-alive count.
		[Description("Number of empty publishing cycles before the server returns a keep-alive message.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Number of missing publishing cycles before the server closes the subscription.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int LifetimeCount
	{
		// The lower bound is 1. With RequireMinimumRevisedLifetimeCount enabled, this count is
		// compared against three times the revised keep-alive count.
		[Description("Number of missing publishing cycles before the server closes the subscription.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Maximum lifetime due time. For server overflow protection.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	double MaximumLifetimeDueTime
	{
		// The property is typed as double, but its ValueLimits are given as the int range 1
		// through int.MaxValue.
		[Description("Maximum lifetime due time. For server overflow protection.")]
		get;
		// Values outside 1 through int.MaxValue throw ArgumentOutOfRangeException.
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// The maximum number of monitored items to modify in a single service call to the server.
	/// </summary>
	int ModifyMonitoredItemsChunkSize
	{
		// No ValueLimits are declared and the accessors throw nothing, the same as the other chunk
		// sizes.
		[Description("The maximum number of monitored items to modify in a single service call to the server.")]
		[ThrowsNothing]
		get;
		[ThrowsNothing]
		set;
	}

	/// <summary>
	/// The period before a subscription with stopped publishing is considered halted.
	/// </summary>
	[ValueLimits(-1, int.MaxValue)]
	int PublishingHaltedProbationaryPeriod
	{
		// The declared range starts at -1, so -1 is accepted alongside all non-negative periods.
		[Description("The period before a subscription with stopped publishing is considered halted.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Capacity of the queue that holds publish status changes.
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int PublishStatusChangedQueueLimit
	{
		// The capacity must be at least 1, so the queue can always hold one status change.
		[Description("Capacity of the queue that holds publish status changes.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Enforces that the revised lifetime count returned by the server is
	/// at least 3 times the revised keep alive count.
	/// </summary>
	bool RequireMinimumRevisedLifetimeCount
	{
		// For example, a revised keep-alive count of 10 needs a revised lifetime count of at least
		// 30. A value of 29 fails the requirement when this is enabled.
		[Description("Enforces that the revised lifetime count returned by the server is" +
			" at least 3 times the revised keep alive count.")]
		get;
		set;
	}

	/// <summary>
	/// A delay before the component will try to recreate the subscription (in milliseconds).
	/// </summary>
	[ValueLimits(1, int.MaxValue)]
	int RetrialDelay
	{
		// The value is in milliseconds and the lower bound is 1, so a recreation attempt is always
		// delayed by at least 1 ms.
		[Description("A delay before the component will try to recreate the subscription (in milliseconds).")]
		get;
		// A value of 0 or less throws ArgumentOutOfRangeException.
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Sets the object properties back to their defaults.
	/// </summary>
	[Description("Sets the object properties back to their defaults.")]
	void Reset();
}

#endregion
