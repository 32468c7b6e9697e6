using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Testing;

#pragma warning disable 618
namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
	// ------------------------------------------------------------------------
	// _UAClientSessionParameters
	// ------------------------------------------------------------------------

	/// <summary>COM visible interface for the <see cref="T:BriviNex.EasyOpc.UA.Engine.ClientSessionParameters" />
	/// class.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Contains parameters that influence the behavior of the component on the session level.")]
	[Guid("A09524BA-9DE2-4447-99FC-01C4985F7C4D")]
	[InterfaceKind(ComInterfaceKind.FriendlyName)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_Parameters))]
	public interface _UAClientSessionParameters
	{

		// Base members

		/// <summary>
		/// <seealso cref="M:System.Object.ToString" />
		/// </summary>
		[Description("Returns a string that represents the current object.")]
		[NotNull]
		string ToString();

		/// <summary>
		/// <seealso cref="M:System.Object.Equals(System.Object)" />
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// <seealso cref="M:System.Object.GetHashCode" />
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// <seealso cref="M:System.Object.GetType" />
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		[CanBeNull]
		Type GetType();

		/// <summary>
		/// Display string
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		[ImplementedThrough(typeof(Object), nameof(ToString))]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Clones the current object.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		// Class properties

		/// <summary>
		/// Standard name assigned to the current parameter combination.
		/// Writing may throw ArgumentException.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description(
				"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise."
				)]
			[ThrowsNothing]
			get;

			[CanBeNull]
			[Throws(typeof(ArgumentException))]
			set;
		}

		// Object properties

		/// <summary>
		/// Maximum number of acknowledged sequence numbers kept on the client.
		/// Writing a value below a limit will throw <see cref="T:System.ArgumentOutOfRangeException" />.
		/// </summary>
		[ValueLimits(0, int.MaxValue)]
		int AcknowledgedMessagesLimit
		{
			[Description("Maximum number of acknowledged sequence numbers kept on the client.")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Determines whether the component can interact with the user when checking the host name in the endpoint URL with
		/// the domain names in the server certificate.
		/// </summary>
		bool AllowEndpointDomainPrompt
		{
			[Description(
				"Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate."
				)]
			get;

			set;
		}

		/// <summary>
		/// Determines whether the component will always attempt to select the best endpoint before creating the session.
		/// </summary>
		bool AlwaysPreselectEndpoint
		{
			[Description(
				"Determines whether the component will always attempt to select the best endpoint before creating the session."
				)]
			get;

			set;
		}

		/// <summary>
		/// Check the available sequence numbers in the Publish or Republish response.
		/// </summary>
		bool CheckAvailableSequenceNumbers
		{
			[Description(
				"Check the available sequence numbers in the Publish or Republish response."
				)]
			get;

			set;
		}

		/// <summary>
		/// Check that browse results have a good status.
		/// </summary>
		bool CheckBrowseResults
		{
			[Description(
				"Check that browse results have a good status."
				)]
			get;

			set;
		}

		/// <summary>
		/// Check that the host name in the endpoint URL matches with the domain names in the server certificate.
		/// </summary>
		bool CheckEndpointDomain
		{
			[Description(
				"Check that the host name in the endpoint URL matches with the domain names in the server certificate."
				)]
			get;

			set;
		}

		/// <summary>
		/// Check the notification message in Publish or Republish responses.
		/// </summary>
		bool CheckNotificationMessage
		{
			[Description(
				"Check the notification message in Publish or Republish responses."
				)]
			get;

			set;
		}

		/// <summary>
		/// Check the session ID.
		/// </summary>
		bool CheckSessionId
		{
			[Description(
				"Check the session ID."
				)]
			get;

			set;
		}

		/// <summary>
		/// A timeout for closing the session (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int CloseTimeout
		{
			[Description("A timeout for closing the session (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// The types of vendor-specific diagnostics to be returned by the server in the responses.
		/// </summary>
		UADiagnosticsMasks DiagnosticsMasks
		{
			[Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
			get;

			set;
		}

		/// <summary>
		/// Configures checks on an endpoint description.
		/// Writing a <c>null</c> value throws an <see cref="T:System.ArgumentNullException" />.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UAEndpointDescriptionChecks EndpointDescriptionChecks
		{
			[Description("Configures checks on an endpoint description.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
		/// Writing a <c>null</c> throws an <see cref="T:System.ArgumentNullException" />.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UAEndpointSelectionPolicy EndpointSelectionPolicy
		{
			[Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// A timeout for endpoint selection (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int EndpointSelectionTimeout
		{
			[Description("A timeout for endpoint selection (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// How frequently the server is pinged to see if communication is still working (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int KeepAliveInterval
		{
			[Description("How frequently the server is pinged to see if communication is still working (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Keep alive interval used when a debugger is attached (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int KeepAliveIntervalDebug
		{
			[Description("Keep alive interval used when a debugger is attached (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Locale id to be used by the server for localized strings.
		/// Getting a value will never return <c>null</c> (empty string is returned instead).
		/// </summary>
		[NotNull]
		string LocaleId
		{
			[Description("Locale id to be used by the server for localized strings.")]
			get;

			[CanBeNull]
			set;
		}

		/// <summary>
		/// Maximum of references the server has to return per browse node, or zero for no limitation.
		/// Writing a value below a limit will throw <see cref="T:System.ArgumentOutOfRangeException" />.
		/// </summary>
		[ValueLimits(0, int.MaxValue)]
		int MaximumReferencesPerBrowseNode
		{
			[Description("Maximum of references the server has to return per browse node, or zero for no limitation.")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Timeout used when sending requests (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int OperationTimeout
		{
			[Description("Timeout used when sending requests (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Maximum number of messages kept that are not OK to receive again.
		/// Writing a value below a limit will throw <see cref="T:System.ArgumentOutOfRangeException" />.
		/// </summary>
		[ValueLimits(0, int.MaxValue)]
		int PendingMessagesLimit
		{
			[Description("Maximum number of messages kept that are not OK to receive again.")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Determines for how long it is possible to reuse a previously preselected endpoint.
		/// </summary>
		[ValueLimits(-1, int.MaxValue)]
		int PreselectedEndpointValidityPeriod
		{
			[Description("Determines for how long it is possible to reuse a previously preselected endpoint.")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Enforces that the server must provide software certificates matching the product URIs.
		/// </summary>
		bool RequireMatchingServerSoftwareCertificates
		{
			[Description("Enforces that the server must provide software certificates matching the product URIs.")]
			get;

			set;
		}

		/// <summary>
		/// Enforce that the server returns a non-empty signature.
		/// </summary>
		bool RequireNonEmptyServerSignature
		{
			[Description("Enforce that the server returns a non-empty signature.")]
			get;

			set;
		}

		/// <summary>
		/// Enforce that the endpoints returned by the server when creating a session
		/// match those returned from the discovery endpoint.
		/// </summary>
		bool RequireServerEndpointsMatchDiscovery
		{
			[Description(
				"Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint."
				)]
			get;

			set;
		}

		/// <summary>
		/// Enforce that the server provides the source and/or server timestamps as requested.
		/// </summary>
		bool RequireTimestampsAsRequested
		{
			[Description("Enforce that the server provides the source and/or server timestamps as requested.")]
			get;

			set;
		}

		/// <summary>
		/// Enforce that the server provides a unique authentication token.
		/// </summary>
		bool RequireUniqueAuthenticationToken
		{
			[Description("Enforce that the server provides a unique authentication token.")]
			get;

			set;
		}

		/// <summary>
		/// Enforce that the server provides a unique server nonce.
		/// </summary>
		bool RequireUniqueServerNonce
		{
			[Description("Enforce that the server provides a unique server nonce.")]
			get;

			set;
		}

		/// <summary>
		/// Enforce that the server provides a valid authentication token.
		/// </summary>
		bool RequireValidAuthenticationToken
		{
			[Description(
				"Enforce that the server provides a valid authentication token."
				)]
			get;

			set;
		}

		/// <summary>
		/// Enforce that the server provides a valid server nonce.
		/// </summary>
		bool RequireValidServerNonce
		{
			[Description(
				"Enforce that the server provides a valid server nonce."
				)]
			get;

			set;
		}

		/// <summary>
		/// A delay before the component will try to reconnect the session (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int RetrialDelay
		{
			[Description("A delay before the component will try to reconnect the session (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Sanitize the reference descriptions (from browsing).
		/// </summary>
		bool SanitizeReferenceDescriptions
		{
			[Description(
				"Sanitize the reference descriptions (from browsing)."
				)]
			get;

			set;
		}

		/// <summary>
		/// A session connect timeout (in milliseconds).
		/// Writing an invalid value will throw
		/// <see cref="T:System.ArgumentException" />.
		/// </summary>
		int SessionConnectTimeout
		{
			[Description("A session connect timeout (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentException))]
			set;
		}

		/// <summary>
		/// A session timeout (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int SessionTimeout
		{
			[Description("A session timeout (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// A session timeout used when a debugger is attached (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int SessionTimeoutDebug
		{
			[Description("A session timeout used when a debugger is attached (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Shortest allowed revised session timeout (in milliseconds).
		/// Writing a <paramref name="value" /> less than constraint will throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(0.0d, double.MaxValue)]
		double ShortestAllowedRevisedSessionTimeout
		{
			[Description("Shortest allowed revised session timeout (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Whether to update the endpoint description with information from the server's discovery endpoint.
		/// </summary>
		bool UpdateEndpointBeforeConnect
		{
			[Description("Whether to update the endpoint description with information from the server's discovery endpoint.")]
			get;

			set;
		}

		/// <summary>
		/// Specifies user's identity info, using one or more user token infos.
		/// Writing a <c>null</c> value throws an <see cref="T:System.ArgumentNullException" />.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UserIdentityInfo UserIdentityInfo
		{
			[Description("Specifies user's identity info, using one or more user token infos.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// When writing to nodes of OPC UA data type Integer or UInteger and the type is not given
		/// explicitly, use the narrowest type available.
		/// </summary>
		bool WriteNarrowestIntegerType
		{
			[Description("When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.")]
			get;

			set;
		}

		/// <summary>
		/// When writing to nodes of OPC UA data type Number and the type is not given
		/// explicitly, use the narrowest type available.
		/// </summary>
		bool WriteNarrowestRealType
		{
			[Description("When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.")]
			get;

			set;
		}

		// Methods

		/// <summary>
		/// Sets the object properties back to their defaults.
		/// </summary>
		[Description("Sets the object properties back to their defaults.")]
		void Reset();

	} // _UAClientSessionParameters
}
