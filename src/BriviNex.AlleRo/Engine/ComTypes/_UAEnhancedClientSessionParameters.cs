using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
/// <summary>
/// Contains parameters that influence the behavior of the component on the enhanced session level.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description(@"Contains parameters that influence the behavior of the component on the enhanced session level.")]
[Guid(@"2EAA2DB0-9563-4509-8E3B-42DD933A6B59")]
[InterfaceKind(ComInterfaceKind.Custom)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_UAClientSessionParameters))]
public interface _UAEnhancedClientSessionParameters
{
    #region Interface _Parameters

    #region Mirror of object

    /// <summary>Returns a string that represents the current object.</summary>
    [NotNull, Description(@"Returns a string that represents the current object.")]
    string ToString();

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    [Description(@"Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>Returns a hash code for the current object.</summary>
    [Description(@"Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>Gets the <see cref="Type"/> of the current instance.</summary>
    [CanBeNull][ThrowsNothing][Description(@"Gets the Type of the current instance.")]
    Type GetType();

    #endregion // Mirror of object

    /// <summary>Calls the <see cref="object.ToString">ToString</see> method of the underlying object.</summary>
    [CanBeNull][DispId(0)]
    [ImplementedThrough(typeof(object), nameof(object.ToString))]
    [Description(@"The display string for the current object.")]
    string DisplayString { get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [NotNull]
    [Description(@"Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Gets or sets the standard name of the current parameter combination.
    /// </summary>
    /// <remarks>
    /// If the current set of parameters is a standard settings combination, then this property can be used to
    /// get the symbolic name of such combination. You can also use this property for setting the value of one
    /// or more parameters, by setting the standard name. Note that it is theoretically possible
    /// two standard names have the same values for the common parameters.
    /// </remarks>
    [NotNull][ThrowsNothing]
    [Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
    string StandardName { get; [param: CanBeNull][Throws(typeof(ArgumentException))] set; }

    #endregion // Interface _Parameters

    #region Interface _UAClientSessionParameters

    #region Properties

    /// <summary>
    /// Gets or sets the maximum number of acknowledged sequence numbers kept on the client.
    /// </summary>
    [Description(@"Maximum number of acknowledged sequence numbers kept on the client.")]
    [ValueLimits(0, int.MaxValue)]
    int AcknowledgedMessagesLimit { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value determining whether the component can interact with the user when checking the host
    /// name in the endpoint URL with the domain names in the server certificate.
    /// </summary>
    [Description(@"Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.")]
    bool AllowEndpointDomainPrompt { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether the component will always attempt to select the endpoint to be
    /// used before creating the session.
    /// </summary>
    /// <remarks>
    /// By default, the OPC UA component will first check whether it has already preselected the endpoint for use
    /// with the current UA server and current user identity. If it has otherwise selected the endpoint, it will
    /// not repeat selecting the endpoint, but use the previously selected endpoint. This is a desired behavior,
    /// avoiding repeated requests to the server in order to re-select endpoints. Alternatively, if this parameter
    /// is set to <c>true</c>, endpoint selection can be forced even when a previously preselected endpoint exists.
    /// </remarks>
    [Description(@"Determines whether the component will always attempt to select the best endpoint before creating the session.")]
    bool AlwaysPreselectEndpoint { get; set; }

    /// <summary>
    /// Gets or sets the value that determines whether the available sequence numbers are checked in the response
    /// </summary>
    [Description(@"Check the available sequence numbers in the Publish or Republish response.")]
    bool CheckAvailableSequenceNumbers { get; set; }

    /// <summary>
    /// Gets or sets the value that determines whether the results of browse operations are checked.
    /// </summary>
    [Description(@"Check that browse results have a good status.")]
    bool CheckBrowseResults { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether the component will check whether the host name in the endpoint
    /// URL matches with the domain names in the server certificate.
    /// </summary>
    [Description(@"Check that the host name in the endpoint URL matches with the domain names in the server certificate.")]
    bool CheckEndpointDomain { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether the component will check the notification message in Publish or
    /// Republish responses for the presence of notifications.
    /// </summary>
    [Description(@"Check the notification message in Publish or Republish responses.")]
    bool CheckNotificationMessage { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether the component will check the session ID it received from the
    /// server when creating the session, and use it in subsequent requests.
    /// </summary>
    [Description(@"Check the session ID.")]
    bool CheckSessionId { get; set; }

    /// <summary>
    /// Gets or sets the timeout for closing the session, in milliseconds.
    /// </summary>
    [Description(@"A timeout for closing the session (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int CloseTimeout { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value indicating the types of additional diagnostics the client wants to receive from
    /// the server along with the responses.
    /// </summary>
    [Description(@"The types of vendor-specific diagnostics to be returned by the server in the responses.")]
    UADiagnosticsMasks DiagnosticsMasks { get; set; }

    /// <summary>
    /// Gets or sets the value configuring checks on an endpoint description.
    /// </summary>
    [NotNull][InvalidValue(null, typeof(ArgumentNullException))]
    [Description(@"Configures checks on an endpoint description.")]
    UAEndpointDescriptionChecks EndpointDescriptionChecks { get; [param: Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Gets or sets the value determining how the UA client chooses the endpoint to use from the endpoints
    /// provided by the UA server.
    /// </summary>
    [NotNull][InvalidValue(null, typeof(ArgumentNullException))]
    [Description(@"Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
    UAEndpointSelectionPolicy EndpointSelectionPolicy { get; [param: Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Gets or sets the timeout for endpoint selection, in milliseconds.
    /// </summary>
    [Description(@"A timeout for endpoint selection (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int EndpointSelectionTimeout { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the interval between sending keep alive messages to the server, in milliseconds.
    /// </summary>
    [Description(@"How frequently the server is pinged to see if communication is still working (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int KeepAliveInterval { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the keep alive interval used when a debugger is attached, in milliseconds.
    /// </summary>
    [Description(@"Keep alive interval used when a debugger is attached (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int KeepAliveIntervalDebug { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the locale id to be used by the server for localized strings.
    /// </summary>
    [Description(@"Locale id to be used by the server for localized strings.")]
    [NotNull]
    string LocaleId { get; [param: CanBeNull] set; }

    /// <summary>
    /// Gets or sets the maximum of references the server has to return per browse node, or zero for no limitation.
    /// </summary>
    [Description(@"Maximum of references the server has to return per browse node, or zero for no limitation.")]
    [ValueLimits(0, int.MaxValue)]
    int MaximumReferencesPerBrowseNode { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the timeout used when sending requests, in milliseconds.
    /// </summary>
    [Description(@"Timeout used when sending requests (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int OperationTimeout { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the maximum number of messages kept that are not OK to receive again.
    /// </summary>
    [Description(@"Maximum number of messages kept that are not OK to receive again.")]
    [ValueLimits(0, int.MaxValue)]
    int PendingMessagesLimit { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the time for how long it is possible to reuse a previously preselected endpoint.
    /// </summary>
    [Description(@"Determines for how long it is possible to reuse a previously preselected endpoint.")]
    [ValueLimits(-1, int.MaxValue)]
    int PreselectedEndpointValidityPeriod { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value enforcing that the server provide software certificates that match the product URIs.
    /// </summary>
    [Description(@"Enforces that the server must provide software certificates matching the product URIs.")]
    bool RequireMatchingServerSoftwareCertificates { get; set; }

    /// <summary>
    /// Gets or sets the value enforcing that the server return a non-empty signature.
    /// </summary>
    [Description(@"Enforce that the server returns a non-empty signature.")]
    bool RequireNonEmptyServerSignature { get; set; }

    /// <summary>
    /// Gets or sets the value enforcing that the endpoints returned by the server when creating a session match
    /// the endpoints returned form the discovery endpoint.
    /// </summary>
    [Description(@"Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.")]
    bool RequireServerEndpointsMatchDiscovery { get; set; }

    /// <summary>
    /// Gets or sets the value enforcing that the server provide the source and/or server timestamps as requested.
    /// </summary>
    [Description(@"Enforce that the server provides the source and/or server timestamps as requested.")]
    bool RequireTimestampsAsRequested { get; set; }

    /// <summary>
    /// Gets or sets the value enforcing that the server provide a unique authentication token.
    /// </summary>
    [Description(@"Enforce that the server provides a unique authentication token.")]
    bool RequireUniqueAuthenticationToken { get; set; }

    /// <summary>
    /// Gets or sets the value enforcing that the server provide a unique server nonce.
    /// </summary>
    [Description(@"Enforce that the server provides a unique server nonce.")]
    bool RequireUniqueServerNonce { get; set; }

    /// <summary>
    /// Gets or sets the value enforcing that the server provides a valid authentication token.
    /// </summary>
    [Description(@"Enforce that the server provides a valid authentication token.")]
    bool RequireValidAuthenticationToken { get; set; }

    /// <summary>
    /// Gets or sets the value enforcing that the server provides a valid server nonce.
    /// </summary>
    [Description(@"Enforce that the server provides a valid server nonce.")]
    bool RequireValidServerNonce { get; set; }

    /// <summary>
    /// Gets or sets the delay before the component will try to re-connect the session,
    /// while the previous attempt failed, in milliseconds.
    /// </summary>
    /// <remarks>
    /// This should be always the same or slightly longer than the <see cref="SessionTimeout"/> parameter.
    /// </remarks>
    [Description(@"A delay before the component will try to reconnect the session (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int RetrialDelay { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value determining whether the component will sanitize the reference description
    /// returned from server in browsing, for example default values of <see cref="BriviNex.BaseLib.SimpleTypes.XmlQualifiedName.Namespace"/>.
    /// </summary>
    [Description(@"Sanitize the reference descriptions (from browsing).")]
    bool SanitizeReferenceDescriptions { get; set; }

    /// <summary>
    /// Gets or sets the timeout for the session connecting to the server.
    /// </summary>
    /// <remarks>
    /// <para>This represents the duration (in milliseconds) while UA sessions are allowed to attempt connecting to
    /// a UA server. Once started, each attempt will either fail, or results in a functional session.</para>
    /// <para>If set to <c>Default</c> or <c>Infinite</c>, the hard-coded timeout, <c>DefaultSessionConnectTimeout</c>,
    /// is used.</para>
    /// </remarks>
    [Description(@"A session connect timeout (in milliseconds).")]
    int SessionConnectTimeout { get; [param: Throws(typeof(ArgumentException))] set; }

    /// <summary>
    /// Gets or sets the timeout monitored by the UA client on the session level, in milliseconds.
    /// </summary>
    /// <remarks>
    /// This indicates how much time we can wait before we receive an answer from the server. If this parameter
    /// is specified too low, the UA client will prematurely close the session.
    /// </remarks>
    [Description(@"A session timeout (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int SessionTimeout { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the session timeout used when a debugger is attached, in milliseconds.
    /// </summary>
    [Description(@"A session timeout used when a debugger is attached (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int SessionTimeoutDebug { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the shortest allowed session timeout returned by server, in milliseconds.
    /// </summary>
    /// <remarks>
    /// <para>Some OPC UA servers return session timeout that is extremely short, often close to zero. Unfortunately,
    /// the server is still using such session timeout for its monitoring mechanism
    /// and deleting the session object if it does not get answers to its Publish requests. The property
    /// determines how to deal with this situation:</para>
    /// <list type="bullet">
    /// <item>If set to <c>Default</c>, the session timeout received from the server will not be further limited.</item>
    /// <item>If set to any positive value, lower session timeout received from the server will be limited, to this time.</item>
    /// </list>
    /// </remarks>
    [Description(@"Shortest allowed revised session timeout (in milliseconds).")]
    [ValueLimits(0, double.MaxValue)]
    double ShortestAllowedRevisedSessionTimeout { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value determining whether the endpoint description is to be updated (by quering
    /// the UA server's discovery endpoint) prior to connecting to the UA server.
    /// </summary>
    [Description(@"Whether to update the endpoint description with information from the server's discovery endpoint.")]
    bool UpdateEndpointBeforeConnect { get; set; }

    /// <summary>
    /// Gets or sets the value specifying the user's identity info, using one or more user token infos.
    /// </summary>
    [NotNull][InvalidValue(null, typeof(ArgumentNullException))]
    [Description(@"Specifies user's identity info, using one or more user token infos.")]
    UserIdentityInfo UserIdentityInfo { get; [param: Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Gets or sets the value determining whether to always write to nodes with OPC UA Integer or UInteger type
    /// by using the narrowest integer type available when type is not specified.
    /// </summary>
    [Description(@"When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.")]
    bool WriteNarrowestIntegerType { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether to always write to nodes with OPC UA Number type
    /// by using the narrowest real number type available when type is not specified.
    /// </summary>
    [Description(@"When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.")]
    bool WriteNarrowestRealType { get; set; }

    #endregion // Properties

    #region Methods
    /// <summary>
    /// Sets the object properties back to their defaults.
    /// </summary>
    [Description(@"Sets the object properties back to their defaults.")]
    void Reset();

    #endregion // Methods

    #region Properties

    /// <summary>
    /// Gets or sets the value determining whether the server status monitoring subscription will be enabled.
    /// </summary>
    [Description(@"Determines whether the server status monitoring subscription will be enabled.")]
    bool EnableStatusSubscription { get; set; }

    /// <summary>
    /// Gets or sets the value specifying the maximum number of monitored items the client will put into
    /// one subscription.
    /// </summary>
    [Description(@"The maximum number of monitored items the client will put into one subscription.")]
    [ValueLimits(1, int.MaxValue)]
    int MaximumMonitoredItemsPerSubscription { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value specifying the retrial delay after server shutdown, in milliseconds.
    /// </summary>
    /// <remarks>
    /// <para>This value provides an additional optimization when the UA server supports Reverse Connect,
    /// but not the U_ServerShutdown bit in the service result.</para>
    /// </remarks>
    [Description(@"Retrial delay after server shutdown (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int ServerShutdownRetrialDelay { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value specifying the sampling interval the client uses when subscribing to server status information.
    /// </summary>
    [Description(@"The sampling interval the client uses when subscribing to server status information (in milliseconds).")]
    [ValueLimits(-1, int.MaxValue)]
    int StatusSubscriptionSamplingInterval { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    #endregion // Properties

    #endregion // Interface _UAClientSessionParameters
}

} // namespace BriviNex.EasyOpc.UA.Engine.ComTypes
