using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit
{

///////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Base class for classes implementing UA client session.
/// </summary>
[System.Security.SecuritySafeCritical]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal partial class UAClientSessionBase : UASession, IDisposable
{

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The object containing information about the client connection.
/// </summary>
[CanBeNull]
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
private UAClientEngine _clientEngine;

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The client engine.
/// </summary>
[CanBeNull]
public UAClientEngine ClientEngine
{
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    get { return _clientEngine; }
    private set
    {
        // Something may change only if values differ
        var oldValue = _clientEngine;
        // The field is assigned before the callback runs, so an override sees the new value in
        // ClientEngine and receives the old one as a parameter.
        _clientEngine = value;
        // The change callback runs only when the reference changes. Assigning an equal but
        // different instance still counts as a change.
        if (!ReferenceEquals(_clientEngine, oldValue))
        {
            // Something changed
            OnClientEngineChange(oldValue);
        }
    }
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The session parameters.
/// </summary>
[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public UAClientSessionParameters ClientSessionParameters
{
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    get { return _clientSessionParameters; }
    set { _clientSessionParameters = value; }
}
private UAClientSessionParameters _clientSessionParameters;


/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// <c>static</c> variable to save sequence number for connect method.
/// </summary>
private static int _lastConnectSequenceNumber;

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// <b>true</b> if connection is ready for OPC communication.
/// </summary>
public bool Connected
{
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    get { return _connected; }
    private set
    {
        // Returning early keeps OnConnectedChanged from firing when the value is set again to the
        // same value.
        if (value == _connected)
            return;

        _connected = value;
        OnConnectedChanged();
    }
}
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
private bool _connected;


/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// connection state
/// </summary>
public ConnectionState ConnectionState
{
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    get { return _connectionState; }
    private set
    {
        var oldValue = _connectionState;

        // As with ClientEngine, the new state is stored before OnConnectionStateChange runs. That
        // handler then derives Connected from it.
        _connectionState = value;

        if (_connectionState != oldValue)
            OnConnectionStateChange(oldValue);
    }
}
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
private ConnectionState _connectionState;


/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Value indicating the sequence number of the last connection attempt
/// (the last try how to re-establish the connection).
/// </summary>
/// <remarks>
/// <para>
/// This value is only useful for subsequent client application logic to
/// distinguish what is the source of an event that arrived from the connector.
/// </para>
/// </remarks>
public int ConnectSequenceNumber
{
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    get { return _connectSequenceNumber; }
    private set { _connectSequenceNumber = value; }
}
private int _connectSequenceNumber;


/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The counter of named events.
/// </summary>
[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public SymbolicCounters Counters
{
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    get { return _counters; }
    private set { _counters = value; }
}
private SymbolicCounters _counters;


/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The current retrial delay of the session state.
/// </summary>
public int RetrialDelay
{
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    get { return ((RetriableState)_sessionState).RetrialDelay; }
}


/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The exception of the session state, if any.
/// </summary>
[CanBeNull]
public Exception SessionException
{
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    get { return ((RetriableState)_sessionState).Exception; }
}


/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The maximum number of queued up KeepAlives that a session can have.
/// </summary>
/// <remarks>
/// <para>
/// If a session's KeepAlive handling doesn't process these events in time, frequency of handling
/// them should be reduced, instead of increasing the limit.
/// </para>
/// </remarks>
private const int KeepAliveQueueLimit = 100;

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Queue of KeepAlive messages. Each entry is a (<c>sdkSession</c>, <c>sdkKeepAliveEventArgs</c>) pair.
/// </summary>
[NotNull]
private readonly ThreadSafeQueue<UAKeepAliveEntry> _sdkKeepAliveQueue = new ThreadSafeQueue<UAKeepAliveEntry>(KeepAliveQueueLimit);

[NotNull]
private readonly InterlockedExecutionRegion _sdkKeepAliveRegion = new InterlockedExecutionRegion();

private bool _monitorKeepAlive;

private bool _renewUserIdentity;

[CanBeNull]
private UASessionRecord _sessionRecord;

[NotNull]
private readonly UAClientSessionConnector _sessionConnector;

[NotNull]
private readonly UAClientSessionState _sessionState;

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <param name="endpointDescriptor">
/// The descriptor of the OPC server endpoint.
/// </param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UAClientSessionBase([NotNull] UAEndpointDescriptor endpointDescriptor)
     : base(endpointDescriptor)
{
    ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
}


/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Sets the exceptions' stack trace fields.
/// </summary>
/// <param name="exceptionEnumerable"></param>
/// <param name="stackTrace"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected static void SetServiceExceptionsStackTrace([NotNull] IEnumerable<Exception> exceptionEnumerable, [NotNull] string stackTrace)
{
    ContractUtils.RequiresNotNull(exceptionEnumerable, nameof(exceptionEnumerable));
    ContractUtils.RequiresNotNull(stackTrace, nameof(stackTrace));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// This method checks an OPC UA response from the validity point of view.
/// </summary>
/// <param name="sdkResultCollection"></param>
/// <param name="sdkRequestList"></param>
/// <param name="sdkDiagnosticInfoCollection"></param>
/// <param name="allowLessResponses"></param>
/// <param name="allowMoreResponses"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
protected static void ValidateSdkResponse([CanBeNull] IList sdkResultCollection, [CanBeNull] IList sdkRequestList,
    [CanBeNull] DiagnosticInfoCollection sdkDiagnosticInfoCollection, bool allowLessResponses, bool allowMoreResponses)
{
    Contract.Ensures(sdkResultCollection != null);
}

#region SDK Events Processing

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// This method checks SDK session ID coming as a response from the server.
/// </summary>
/// <param name="sdkSessionId"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void CheckSdkSessionId([CanBeNull] NodeId sdkSessionId)
{
    ContractUtils.RequiresNotNullState(InternalClientEngine, Resource1.UAClientSessionBase_CheckSdkSessionId_InternalClientEngineNotSet);
}
/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// This method checks SDK server nonce coming as a response from the server.
/// </summary>
/// <param name="serverNonce"></param>
/// <param name="sdkConfiguredEndpoint"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void CheckServerNonce([CanBeNull] byte[] serverNonce, [NotNull] ConfiguredEndpoint sdkConfiguredEndpoint)
{
    ContractUtils.RequiresNotNull(sdkConfiguredEndpoint, nameof(sdkConfiguredEndpoint));
    Contract.Requires(sdkConfiguredEndpoint.Description != null);
    ContractUtils.RequiresNotNullState(InternalClientEngine, Resource1.UAClientSessionBase_CheckServerNonce_InternalClientEngineNotSet);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// This method checks SDK authentication token coming as a response from the server.
/// </summary>
/// <param name="sdkAuthenticationToken"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void CheckSdkAuthenticationToken([CanBeNull] NodeId sdkAuthenticationToken)
{
    ContractUtils.RequiresNotNullState(InternalClientEngine, Resource1.UAClientSessionBase_CheckSdkAuthenticationToken_InternalClientEngineNotSet);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Checks the results of the client software certificates.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void CheckSdkClientSoftwareCertificateResults([NotNull] StatusCodeCollection sdkResults, [NotNull] DiagnosticInfoCollection sdkDiagnosticInfos,
    [NotNull] ResponseHeader sdkResponseHeader, [NotNull] SignedSoftwareCertificateCollection sdkCertificates)
{
    ContractUtils.RequiresNotNull(sdkResults, nameof(sdkResults));
    ContractUtils.RequiresNotNull(sdkDiagnosticInfos, nameof(sdkDiagnosticInfos));
    ContractUtils.RequiresNotNull(sdkResponseHeader, nameof(sdkResponseHeader));
    ContractUtils.RequiresNotNull(sdkCertificates, nameof(sdkCertificates));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Checks the maximum request message size against the maximum response message size.
/// </summary>
/// <param name="maxRequestMessageSize"></param>
/// <param name="maxResponseMessageSize"></param>
private void CheckSdkMaxRequestMessageSize(uint maxRequestMessageSize, uint maxResponseMessageSize)
{
    System.Diagnostics.Trace.WriteLineIf(UAClientEngineBase.TraceSwitch.TraceVerbose,
        String.Format(CultureInfo.InvariantCulture, "CheckSdkMaxRequestMessageSize maxResponseMessageSize: {0}", maxResponseMessageSize));
    System.Diagnostics.Trace.WriteLineIf(UAClientEngineBase.TraceSwitch.TraceVerbose,
        String.Format(CultureInfo.InvariantCulture, "CheckSdkMaxRequestMessageSize maxRequestMessageSize: {0}", maxRequestMessageSize));

    // A zero response size cannot serve as a reference for the ratio, so only the request size is
    // logged and the ratio check is skipped.
    if (maxResponseMessageSize == 0u)
    {
        UAEngineEventSource.Log.MaxRequestMessageSizeDeterminedByServer(EndpointDescriptor.UrlString, maxRequestMessageSize);
        return;
    }

    const float tooLargeRatio = 5f;
    // The limit is computed in float, so maxResponseMessageSize is converted before multiplying
    // and large values cannot wrap around as uint arithmetic would. Example: with a response limit
    // of 65536 the warning fires only when the request limit exceeds 327680.
    if (maxRequestMessageSize > maxResponseMessageSize * tooLargeRatio)
        UAEngineEventSource.Log.MaxRequestMessageSizeUnusuallyLargeRelative(EndpointDescriptor.UrlString,
            maxRequestMessageSize, maxResponseMessageSize);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Checks the server endpoints.
/// </summary>
private void CheckSdkServerEndpoints([NotNull] EndpointDescriptionCollection sdkServerEndpoints, [CanBeNull] EndpointDescriptionCollection sdkEndpointsFromDiscovery)
{
    ContractUtils.RequiresNotNull(sdkServerEndpoints, nameof(sdkServerEndpoints));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Checks the server signature.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void CheckSdkServerSignature([NotNull] SignatureData sdkServerSignature)
{
    ContractUtils.RequiresNotNull(sdkServerSignature, nameof(sdkServerSignature));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Checks the server software certificates.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void CheckSdkServerSoftwareCertificates([NotNull] SignedSoftwareCertificateCollection sdkServerSoftwareCertificates,
    [NotNull] List<SoftwareCertificate> sdkValidatedSoftwareCertificates, [NotNull] EndpointDescriptionCollection sdkServerEndpoints)
{
    ContractUtils.RequiresNotNull(sdkServerSoftwareCertificates, nameof(sdkServerSoftwareCertificates));
    ContractUtils.RequiresNotNull(sdkValidatedSoftwareCertificates, nameof(sdkValidatedSoftwareCertificates));
    ContractUtils.RequiresNotNull(sdkServerEndpoints, nameof(sdkServerEndpoints));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines whether two sessions are offending each other (interoperability issue).
/// </summary>
/// <param name="sessionInfo"></param>
/// <param name="disallowedServerNonce"></param>
/// <returns></returns>
private static bool IsOffendingSession([NotNull] UAClientSessionInfo sessionInfo, [CanBeNull] byte[] disallowedServerNonce)
{
    ContractUtils.RequiresNotNull(sessionInfo, nameof(sessionInfo));
    return false;
}
#endregion

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Checks the minimal and maximum <c>RequestedSessionTimeout</c> settings, just to catch user's errors.
/// </summary>
/// <param name="millisecondsRequestedSessionTimeout"></param>
private void CheckSdkRequestedSessionTimeout(uint millisecondsRequestedSessionTimeout)
{
    const uint oneMinute = 60000u; // millisec
    // 30 * 60000 = 1800000 ms. A timeout exactly at this value is not reported.
    const uint halfAnHour = 30u * oneMinute;

    // Some minimal threshold needs to be there
    if (millisecondsRequestedSessionTimeout < 5000u)
        UAEngineEventSource.Log.RequestedSessionTimeoutUnusuallyShort(EndpointDescriptor.UrlString,
            millisecondsRequestedSessionTimeout);

    // Some maximum threshold needs to be there
    if (millisecondsRequestedSessionTimeout > halfAnHour)
        UAEngineEventSource.Log.RequestedSessionTimeoutUnusuallyLong(EndpointDescriptor.UrlString,
            millisecondsRequestedSessionTimeout);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Checks the inputted values, throws an exception if needed.
/// </summary>
/// <param name="millisecondsRevisedSessionTimeout"></param>
/// <param name="millisecondsRequestedSessionTimeout"></param>
private void CheckSdkRevisedSessionTimeout(double millisecondsRevisedSessionTimeout, uint millisecondsRequestedSessionTimeout)
{
    const double fiveSeconds = 5000d; // millisec
    const double tenSeconds = 10000d; // millisec
    const double oneMinute = 60000d; // millisec
    const double halfAnHour = 30d * oneMinute;

    // Revised session timeout is usually the same as the requested one, but not always
    if (millisecondsRevisedSessionTimeout != millisecondsRequestedSessionTimeout)
        UAEngineEventSource.Log.RevisedSessionTimeoutDifferent(EndpointDescriptor.UrlString,
            millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout);

    var minimumMillisecondsRevisedSessionTimeout = ClientSessionParameters.ShortestAllowedRevisedSessionTimeout;
    // This is the only check that throws; all the other checks in this method only log. It runs
    // after the difference has been logged, so that difference is still recorded when the session
    // is rejected.
    if (millisecondsRevisedSessionTimeout < minimumMillisecondsRevisedSessionTimeout)
    {
        UAEngineEventSource.Log.RevisedSessionTimeoutBelowMinimum(EndpointDescriptor.UrlString,
            millisecondsRevisedSessionTimeout, minimumMillisecondsRevisedSessionTimeout);

        // The exception carries both the revised value and the configured minimum, so the caller
        // can report the gap.
        throw UAClientEngineException.Create(ResultCode.SessionTimeoutUnacceptablyShort, null,
            EndpointDescriptor.UrlString, millisecondsRevisedSessionTimeout, minimumMillisecondsRevisedSessionTimeout);
    }

    // Some minimal threshold needs to be there
    if (millisecondsRevisedSessionTimeout < fiveSeconds)
        UAEngineEventSource.Log.RevisedSessionTimeoutUnusuallyShort(EndpointDescriptor.UrlString,
            millisecondsRevisedSessionTimeout);

    // Some maximum threshold needs to be there
    if (millisecondsRevisedSessionTimeout > halfAnHour)
    {
        UAEngineEventSource.Log.RevisedSessionTimeoutUnusuallyLong(EndpointDescriptor.UrlString,
            millisecondsRevisedSessionTimeout);
        // Returning here keeps a timeout that is already reported as unusually long from also
        // being reported as extended.
        return;
    }

    // Check whether the session timeout did not get extended too much.

    const float tooLongExtension = 5f;
    // Both conditions must hold, so short timeouts are never reported as extended. Example:
    // requested 1000 and revised 6000 exceeds the 5x ratio but stays under 10 seconds, so nothing
    // is logged; requested 3000 and revised 16000 is logged.
    if (millisecondsRevisedSessionTimeout > tenSeconds &&
        millisecondsRevisedSessionTimeout > tooLongExtension * millisecondsRequestedSessionTimeout)
        UAEngineEventSource.Log.RevisedSessionTimeoutUnusuallyExtended(EndpointDescriptor.UrlString,
            millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines whether two SDK endpoint descriptions match.
/// </summary>
/// <param name="first"></param>
/// <param name="second"></param>
/// <returns></returns>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private static bool MatchSdkServerEndpoint([CanBeNull] EndpointDescription first, [CanBeNull] EndpointDescription second)
{
    // Two nulls match each other, but a null never matches a non-null description.
    if (first == null || second == null)
        return ReferenceEquals(first, second);
    // All six fields have to be equal. The comparison short-circuits, so the user token lists are
    // compared only after the URL, mode and policy already match.
    return
        (first.EndpointUrl == second.EndpointUrl) &&
        (first.SecurityMode == second.SecurityMode) &&
        (first.SecurityPolicyUri == second.SecurityPolicyUri) &&
        MatchSdkUserTokenPolicyCollection(first.UserIdentityTokens, second.UserIdentityTokens) &&
        (first.TransportProfileUri == second.TransportProfileUri) &&
        (first.SecurityLevel == second.SecurityLevel);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines whether two lists of SDK endpoint descriptions match element by element.
/// </summary>
private static bool MatchSdkServerEndpointCollection([CanBeNull] IList<EndpointDescription> first, [CanBeNull] IList<EndpointDescription> second)
{
    if (first == null || second == null)
        return ReferenceEquals(first, second);
    // Order matters: the lists are compared position by position, so the same endpoints in a
    // different order do not match.
    var firstCount = first.Count;
    var secondCount = second.Count;
    if (secondCount != firstCount)
        return false;
    for (var i = 0; i < firstCount; i++)
    {
        var firstElement = first[i];
        var secondElement = second[i];
        if (!MatchSdkServerEndpoint(firstElement, secondElement))
            return false;
    }
    return true;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines whether two SDK user token policies match.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private static bool MatchSdkUserTokenPolicy([CanBeNull]UserTokenPolicy first, [CanBeNull]UserTokenPolicy second)
{
    if (first == null || second == null)
        return ReferenceEquals(first, second);
    // Equality is delegated to the UserTokenPolicy.IsEqual method.
    return first.IsEqual(second);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines whether two lists of SDK user token policies match element by element.
/// </summary>
private static bool MatchSdkUserTokenPolicyCollection([CanBeNull] IList<UserTokenPolicy> first, [CanBeNull] IList<UserTokenPolicy> second)
{
    if (first == null || second == null)
        return ReferenceEquals(first, second);
    var firstCount = first.Count;
    var secondCount = second.Count;
    if (secondCount != firstCount)
        return false;
    // Policies are compared in index order, so a reordered list does not match.
    for (int i = 0; i < firstCount; i++)
    {
        var firstElement = first[i];
        var secondElement = second[i];
        if(!MatchSdkUserTokenPolicy(firstElement, secondElement))
            return false;
    }
    return true;
}
/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines whether a session has the disallowed authentication token (interoperability issue).
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private static bool IsOffendingSdkAuthenticationToken([NotNull] UAClientSessionInfo sessionInfo, [CanBeNull] NodeId sdkDisallowedAuthenticationToken)
{
    ContractUtils.RequiresNotNull(sessionInfo, nameof(sessionInfo));
    return false;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines whether a session has the disallowed session ID (interoperability issue).
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private static bool IsOffendingSdkSessionId([NotNull] UAClientSessionInfo sessionInfo, [NotNull] NodeId sdkDisallowedSessionId)
{
    ContractUtils.RequiresNotNull(sessionInfo, nameof(sessionInfo));
    ContractUtils.RequiresNotNull(sdkDisallowedSessionId, nameof(sdkDisallowedSessionId));
    return false;
}

[NotNull]
private static string ServerNonceToString([CanBeNull] byte[] serverNonce)
{
    ContractUtils.EnsuresNotNullResult<string>();
    return null;
}

/// <summary>
/// Decides about a certificate when no user decision is available.
/// </summary>
/// <param name="sdkError"></param>
/// <param name="certificate"></param>
/// <returns></returns>
internal bool SdkFallbackAcceptCertificate([NotNull] ServiceResult sdkError, [NotNull] X509Certificate2 certificate)
{
    ContractUtils.RequiresNotNull(sdkError, nameof(sdkError));
    ContractUtils.RequiresNotNull(certificate, nameof(certificate));

    // With no user decision available, the certificate is rejected.
    var rejected = true;
    return !rejected;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Checks the SDK session after it has been created.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void CheckSdkSession([NotNull] ToolkitSession sdkSession, [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
    [CanBeNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection, [NotNull] ConfiguredEndpoint sdkConfiguredEndpoint,
    bool updateBeforeConnect, [NotNull] string sessionName, uint millisecondsSessionTimeout, [CanBeNull] Opc.Ua.IUserIdentity sdkUserIdentity,
    [CanBeNull] IList<string> preferredLocales)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
    ContractUtils.RequiresNotNull(sdkApplicationConfiguration, nameof(sdkApplicationConfiguration));
    ContractUtils.RequiresNotNull(sdkConfiguredEndpoint, nameof(sdkConfiguredEndpoint));
    Contract.Requires<ArgumentException>(sdkConfiguredEndpoint.Description != null);
    ContractUtils.RequiresNotNull(sessionName, nameof(sessionName));
    Contract.Requires<ArgumentException>(sdkSession.SessionId != null);
    ContractUtils.RequiresNotNullState(InternalClientEngine, Resource1.UAClientSessionBase_CheckSdkSession_InternalClientEngineNull);
}

#region SDK Methods Invocation

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Creates a function that provides the SDK user identity for an endpoint description.
/// </summary>
/// <param name="sdkEndpointDescription"></param>
/// <returns></returns>
[NotNull]
private Func<Opc.Ua.IUserIdentity> CreateSdkUserIdentityFunction([NotNull] EndpointDescription sdkEndpointDescription)
{
    ContractUtils.RequiresNotNull(sdkEndpointDescription, nameof(sdkEndpointDescription));
    ContractUtils.EnsuresNotNullResult<Func<Opc.Ua.IUserIdentity>>();
    return null;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// <c>static</c> method that returns next value for connect sequence numebr.
/// </summary>
/// <returns>Returns the next connect sequence number.</returns>
/// <remarks>
/// There might be more sessions created and the sequence number needs to be common for them all.
/// </remarks>
private static int NextConnectSequenceNumber()
{
    // The counter is static and incremented atomically, so numbers stay unique across all sessions
    // and threads. The first call returns 1. After int.MaxValue the value wraps to int.MinValue.
    return Interlocked.Increment(ref _lastConnectSequenceNumber);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Creates a function that provides the SDK user identity.
/// </summary>
[NotNull]
private static Func<Opc.Ua.IUserIdentity> CreateSdkUserIdentityFunction([NotNull] BriviNex.BaseLib.IdentityModel.User.UserIdentity userIdentity,
        [NotNull] TokenInfoPolicy tokenInfoPolicy, [NotNull] TokenSelectionPolicy tokenSelectionPolicy)
{
    ContractUtils.RequiresNotNull(userIdentity, nameof(userIdentity));
    ContractUtils.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicy));
    ContractUtils.RequiresNotNull(tokenSelectionPolicy, nameof(tokenSelectionPolicy));
    ContractUtils.EnsuresNotNullResult<Func<Opc.Ua.IUserIdentity>>();
    return null;
}

/// <summary>
/// Makes an SDK endpoint description from an endpoint descriptor.
/// </summary>
/// <param name="endpointDescriptor">The endpoint descriptor.</param>
/// <returns>The result of conversion.</returns>
[NotNull]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private static EndpointDescription MakeSdkEndpointDescription([NotNull] UAEndpointDescriptor endpointDescriptor)
{
    ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
    ContractUtils.EnsuresNotNullResult<EndpointDescription>();
    return null;
}

/// <summary>
/// Makes a set of SDK message security modes from message security modes flags.
/// </summary>
/// <param name="messageSecurityModes">The message security modes.</param>
/// <returns>The result of conversion.</returns>
[NotNull]
private static HashSet<MessageSecurityMode> MakeSdkMessageSecurityModes(UAMessageSecurityModes messageSecurityModes)
{
    ContractUtils.EnsuresNotNullResult<HashSet<MessageSecurityMode>>();
    return null;
}

/// <summary>
/// Returns a token info policy from an SDK <c>UserTokenPolicy</c> instance.
/// </summary>
/// <param name="sdkUserTokenPolicy">The SDK user token policy.</param>
/// <returns>The result of conversion.</returns>
[CanBeNull]
private static TokenInfoPolicy TokenInfoPolicyFromSdk([CanBeNull] UserTokenPolicy sdkUserTokenPolicy)
{
    if (sdkUserTokenPolicy == null)
        return null;

    TokenInfoPolicy result = null;
    // Token types not listed here leave result null, and the method then returns null instead of a
    // partly filled policy.
    switch (sdkUserTokenPolicy.TokenType)
    {
    case UserTokenType.Anonymous:
        // An anonymous token uses an empty token type string.
        result = new TokenInfoPolicy(String.Empty);
        break;
    case UserTokenType.UserName:
        result = new TokenInfoPolicy("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0");
        break;
    case UserTokenType.Certificate:
        result = new TokenInfoPolicy("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0");
        break;
    case UserTokenType.IssuedToken:
        // A missing issued token type becomes an empty string, so the policy is still created.
        result = new TokenInfoPolicy(sdkUserTokenPolicy.IssuedTokenType ?? String.Empty);
        break;
    }
    if (result == null)
        return null;
    // Null URLs are normalized to empty strings, so a returned policy never carries null in these
    // two properties.
    result.ServicePrincipalName = sdkUserTokenPolicy.IssuerEndpointUrl ?? String.Empty;
    result.SecurityPolicyUri = sdkUserTokenPolicy.SecurityPolicyUri ?? String.Empty;
    return result;
}
#endregion

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The event handler called after the processing of the <see cref="UAEngine.EngineChange"/> event.
/// </summary>
/// <remarks>By overriding this virtual method, derived classes will be able to execute
/// code during the processing of the <see cref="UAEngine.EngineChange"/> event.
/// In the overriding code, there could be e.g. a runtime check for a specific type of the parameter.
/// </remarks>
[System.Security.SecuritySafeCritical]
protected override void OnEngineChange([CanBeNull] UAEngine oldValue)
{
    base.OnEngineChange(oldValue);
    // This cast throws InvalidCastException if the engine is not a UAClientEngine. Assigning
    // through the property also raises OnClientEngineChange.
    ClientEngine = (UAClientEngine)Engine;
}
[JetBrains.Annotations.CanBeNull]
protected UAClientEngine InternalClientEngine { get; private set; }

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Disposes this object.
/// </summary>
public void Dispose()
{
    // Calling Dispose(true) first and then suppressing finalization follows the standard dispose
    // pattern.
    Dispose(true);
    GC.SuppressFinalize(this);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Disposes this object.
/// </summary>
/// <param name="disposing">
/// Set to <b>true</b> if Dispose is being called directly (from user code), or indirectly (from this class's Finalizer).
/// </param>
protected virtual void Dispose(bool disposing)
{
    // The flag makes repeated Dispose calls do nothing after the first one.
    if (!_disposed)
    {
        _disposed = true;
    }
}
private bool _disposed;


[CanBeNull]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
protected RequestHeader MakeSdkRequestHeader()
{
    return null;
}
#region Connection-related Methods

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Begins the reconnection asynchronously.
/// </summary>
/// <param name="millisecondsTimeout"></param>
/// <param name="userCallback"></param>
[NotNull]
internal IAsyncResult BeginReconnector(int millisecondsTimeout, [CanBeNull] AsyncCallback userCallback)
{
    ContractUtils.EnsuresNotNullResult<IAsyncResult>();
    // The reconnect runs through the async wrapper, and userCallback is called when it finishes.
    return AsyncExternalOperatorWrapImpl.BeginImpl(null, () => { Reconnector(millisecondsTimeout); }, userCallback);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// external connection method
/// </summary>
/// <returns>an exception describing a problem or <c>null</c> if the connection ended ok</returns>
[CanBeNull]
public Exception ExternalConnect()
{
    var millisecondsConnectTimeout = ClientSessionParameters.SessionConnectTimeout;
    Exception exception;
    var result = ExternalConnect(millisecondsConnectTimeout, out exception);
    // The helper returns -1 on success. Any other value is treated as a failure and wrapped
    // together with the timeout, and in that case the out exception is dropped.
    if (result != -1)
        return UAClientEngineException.Create(ResultCode.ConnectFailure, null, millisecondsConnectTimeout, result);
    // On success this returns whatever exception the helper reported, which can be null.
    return exception;
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void DestroySdkSession([NotNull] UASessionRecord sessionRecord)
{
    ContractUtils.RequiresNotNull(sessionRecord, nameof(sessionRecord));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called from the connector on connecton:
/// A point where the connection logic can perform some operations after a connection was created.
/// </summary>
/// <remarks>
/// <para>
/// Developers who inherit this class can override this method.
/// They do not have to call a base method implementation inside their method.
/// </para>
/// </remarks>
protected virtual void OnConnected()
{
    ContractUtils.RequiresNotNullState(InternalClientEngine, Resource1.UAClientSessionBase_OnConnected_InternalClientEngineNull);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called from the connector on disconnection.
/// </summary>
/// <remarks>
/// <para>
/// Developers who inherit this class can override this method.
/// They do not have to call a base method implementation inside their method.
/// </para>
/// </remarks>
protected virtual void OnDisconnected()
{
    ContractUtils.RequiresNotNullState(InternalClientEngine, Resource1.UAClientSessionBase_OnDisconnected_InternalClientEngineNull);
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called when the domain check of an endpoint fails.
/// </summary>
/// <param name="endpointDescription"></param>
/// <param name="certificateDomains"></param>
protected virtual void OnEndpointDomainCheckError([NotNull] EndpointDescription endpointDescription, [CanBeNull] IList<string> certificateDomains)
{
    ContractUtils.RequiresNotNull(endpointDescription, nameof(endpointDescription));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Asynchronous connection to the data sources
/// </summary>
/// <param name="clientSubscriptions"></param>
/// <param name="userCallback"></param>
/// <param name="stateObject"></param>
/// <returns></returns>
[NotNull]
private IAsyncResult BeginConnectSubscriptions([NotNull] IEnumerable<UAClientSubscription> clientSubscriptions, [CanBeNull] AsyncCallback userCallback, [CanBeNull] object stateObject)
{
    ContractUtils.RequiresNotNull(clientSubscriptions, nameof(clientSubscriptions));
    ContractUtils.EnsuresNotNullResult<IAsyncResult>();
    return null;
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
private System.Windows.Forms.DialogResult AllowEndpointDomainNotification([NotNull] string endpointUrl, [NotNull] string domains)
{
    ContractUtils.RequiresNotNull(endpointUrl, nameof(endpointUrl));
    ContractUtils.RequiresNotNull(domains, nameof(domains));
    ContractUtils.RequiresNotNullState(ClientEngine, Resource1.UAClientSessionBase_UserAllowEndpointDomain_ClientEngineNull);
    // A dialog result makes sense only in an interactive process. Non-interactive callers violate
    // this precondition.
    Contract.Requires<InvalidOperationException>(Environment.UserInteractive);
    return System.Windows.Forms.DialogResult.None;
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void CloseSdkSession([NotNull] ToolkitSession sdkSession)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called internally as a result of received notification from the SDK.
/// </summary>
/// <param name="sdkSession"></param>
/// <param name="sdkKeepAliveEventArgs"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void Session_KeepAlive([NotNull] Opc.Ua.Client.Session sdkSession, [NotNull] KeepAliveEventArgs sdkKeepAliveEventArgs)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
    ContractUtils.RequiresNotNull(sdkKeepAliveEventArgs, nameof(sdkKeepAliveEventArgs));

    // Keep-alive handling is routed through PreprocessSdkEvent rather than being run directly.
    PreprocessSdkEvent(() => OnSdkKeepAlive(sdkSession, sdkKeepAliveEventArgs));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called internally as a result of received notification from the SDK.
/// </summary>
/// <param name="sdkSession"></param>
/// <param name="sdkPublishErrorEventArgs"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void Session_PublishError([NotNull] Opc.Ua.Client.Session sdkSession, [NotNull] PublishErrorEventArgs sdkPublishErrorEventArgs)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
    ContractUtils.RequiresNotNull(sdkPublishErrorEventArgs, nameof(sdkPublishErrorEventArgs));
    Contract.Requires(sdkPublishErrorEventArgs.Status != null);

    PreprocessSdkEvent(() => OnSdkPublishError(sdkSession, sdkPublishErrorEventArgs));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called internally as a result of received notification from the SDK.
/// </summary>
/// <param name="sdkSession"></param>
/// <param name="sdkIdentity"></param>
/// <returns></returns>
[CanBeNull]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private Opc.Ua.IUserIdentity Session_RenewUserIdentity([NotNull] Opc.Ua.Client.Session sdkSession, [CanBeNull] Opc.Ua.IUserIdentity sdkIdentity)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));

    Opc.Ua.IUserIdentity sdkTempIdentity = null;

    // The identity is captured through a closure, so it is null unless the preprocessing actually
    // runs the delegate.
    PreprocessSdkEvent(() => {
        sdkTempIdentity = OnSdkRenewUserIdentity(sdkSession, sdkIdentity);
    });

    return sdkTempIdentity;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines whether a status code terminates the session.
/// </summary>
/// <param name="statusCode"></param>
/// <returns></returns>
internal static bool IsSessionTerminatingStatusCode(uint statusCode)
{
    // Returns true only for these six exact status code values; any other code, including other
    // bad codes, does not count as session-terminating.
    return statusCode == 0x80260000u ||
        statusCode == 0x800E0000u ||
        statusCode == 0x80000000u ||
        statusCode == 0x80860000u ||
        statusCode == 0x80250000u ||
        statusCode == 0x80820000u;
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void OnSdkKeepAlive([NotNull] Opc.Ua.Client.Session sdkSession, [NotNull] KeepAliveEventArgs sdkKeepAliveEventArgs)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
    ContractUtils.RequiresNotNull(sdkKeepAliveEventArgs, nameof(sdkKeepAliveEventArgs));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Enqueues the KeepAlive information to later be handled in order.
/// </summary>
private void EnqueueSdkKeepAlive([NotNull] Opc.Ua.Client.Session sdkSession, [NotNull] KeepAliveEventArgs sdkKeepAliveEventArgs)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
    ContractUtils.RequiresNotNull(sdkKeepAliveEventArgs, nameof(sdkKeepAliveEventArgs));
}

#region Implementation (to be overridden)

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The event handler called after the the client connection object has changed.
/// </summary>
/// <param name="oldValue">The old value of the reference to the client engine.</param>
/// <remarks>By overriding this virtual method, derived classes will be able to execute
/// code during the processing of the <see cref="ClientEngine"/> changing event.
/// In the overriding code, there could be e.g. a runtime check for a specific type of the parameter.
/// </remarks>
protected virtual void OnClientEngineChange([CanBeNull] UAClientEngine oldValue)
{
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The event handler called after the <c>Connected</c> property has changed.
/// </summary>
protected virtual void OnConnectedChanged()
{
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The event handler called after the <c>ConnectionState</c> property has changed.
/// </summary>
/// <param name="oldValue">The old value.</param>
protected virtual void OnConnectionStateChange(ConnectionState oldValue)
{
    // Set Connected only when ConnectionState changes
    Connected = (ConnectionState == ConnectionState.Connected);
}

[CanBeNull]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private Opc.Ua.IUserIdentity OnSdkRenewUserIdentity([NotNull] Opc.Ua.Client.Session sdkSession, [CanBeNull] Opc.Ua.IUserIdentity sdkIdentity)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
    return null;
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sdkSession")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private void OnSdkPublishError([NotNull] Opc.Ua.Client.Session sdkSession, [NotNull] PublishErrorEventArgs sdkPublishErrorEventArgs)
{
    ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
    ContractUtils.RequiresNotNull(sdkPublishErrorEventArgs, nameof(sdkPublishErrorEventArgs));
    Contract.Requires(sdkPublishErrorEventArgs.Status != null);
}

internal void Disconnect()
{
    // The whole disconnect runs under the Serialize lock, so it cannot overlap ForceRetrial or
    // another disconnect.
    lock (Serialize)
    {
        // When there is no session record, only the state is set to Disconnected. No disconnect
        // events are logged.
        if (GetSessionRecord() == null)
        {
            ConnectionState = ConnectionState.Disconnected;
            return;
        }
        // The disconnecting and disconnected log entries bracket the actual teardown and share the
        // same sequence number.
        BriviNex.EasyOpc.UA.Toolkit.Diagnostics.UAEngineEventSource.Log.SessionDisconnecting(ConnectSequenceNumber, EndpointDescriptor.UrlString);
        Disconnect(true);
        BriviNex.EasyOpc.UA.Toolkit.Diagnostics.UAEngineEventSource.Log.SessionDisconnected(ConnectSequenceNumber, EndpointDescriptor.UrlString);
    }
}

internal void Disconnect(bool affectSdkEngine)
{
    // State goes from Disconnecting to Disconnected around the teardown. If InternalDisconnect
    // throws, the state stays Disconnecting.
    ConnectionState = ConnectionState.Disconnecting;
    InternalDisconnect(affectSdkEngine);
    ConnectionState = ConnectionState.Disconnected;
}
internal virtual void EngineExceptionChanged([NotNull] UAClientEngineBase clientEngineBase, [CanBeNull] Exception oldValue)
{
    ContractUtils.RequiresNotNull(clientEngineBase, nameof(clientEngineBase));
}
#endregion
#endregion

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Finds a subscription that satisfies a condition.
/// </summary>
/// <param name="predicate"></param>
/// <returns></returns>
[CanBeNull]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
public UAClientSubscription FindSubscription([NotNull] Func<UAClientSubscription, bool> predicate)
{
    ContractUtils.RequiresNotNull(predicate, nameof(predicate));

    // The predicate is wrapped so it receives UAClientSubscription; a non-matching result type
    // makes the cast throw.
    return (UAClientSubscription)FindSubscriptionImpl(subscription => predicate((UAClientSubscription)subscription));
}

[CanBeNull]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
private ConfiguredEndpointCollection CreateSdkConfiguredEndpointCollection()
{
    return null;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Force a connector to start free retrial not waiting for the defined delay.
/// </summary>
/// <remarks>
/// This method can be used in applications relying on detection of
/// disconnection events from other objects. When a disconnection event occures the application
/// can immediatelly the created connector to perform retrial rather than waiting for its delay.
/// </remarks>
public void ForceRetrial()
{
    lock (Serialize)
    {
	    // The retrial is forced under the same lock as Disconnect.
	    InternalForceRetrial();
    }
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
internal void SubscriptionPublishingHaltedChanged([NotNull] UAClientSubscriptionBase clientSubscription, bool oldValue)
{
    ContractUtils.RequiresNotNull(clientSubscription, nameof(clientSubscription));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Waits until the session connector can be locked for disconnection.
/// </summary>
protected internal void DisconnectWait(int millisecondsTimeout)
{
    // A failure to lock within the timeout is only traced at warning level, and the method
    // continues without throwing.
    if (!_sessionConnector.DisconnectWait(millisecondsTimeout))
        System.Diagnostics.Trace.WriteLineIf(UAClientEngineBase.TraceSwitch.TraceWarning,
            String.Format(CultureInfo.InvariantCulture, "Could not lock the session connector for disconnection for {0} ms", millisecondsTimeout));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called on a data change notification.
/// </summary>
/// <param name="clientMonitoredItem"></param>
/// <param name="exception"></param>
/// <param name="attributeData"></param>
/// <param name="warnings"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
protected internal virtual void OnDataChangeNotification([NotNull] UAClientMonitoredItem clientMonitoredItem, [CanBeNull] Exception exception, [CanBeNull] UAAttributeData attributeData, [CanBeNull] List<Exception> warnings)
{
    ContractUtils.RequiresNotNull(clientMonitoredItem, nameof(clientMonitoredItem));
    // Either an exception is given, or both attribute data and warnings are given.
    Contract.Requires<ArgumentException>(exception != null || (attributeData != null && warnings != null),
        "Incorrect combination of argument nullness.");
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Called on an event notification.
/// </summary>
/// <param name="clientMonitoredItem"></param>
/// <param name="eventData"></param>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
protected internal virtual void OnEventNotification([NotNull] UAClientMonitoredItem clientMonitoredItem, [CanBeNull] Exception exception, bool refresh, bool refreshComplete, bool refreshInitiated, [CanBeNull] UAEventData eventData, [CanBeNull] List<Exception> warnings)
{
    ContractUtils.RequiresNotNull(clientMonitoredItem, nameof(clientMonitoredItem));
}

#region Implementation (to be overridden)

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Creates the client session parameters.
/// </summary>
[NotNull]
protected virtual UAClientSessionParameters CreateClientSessionParameters()
{
    ContractUtils.EnsuresNotNullResult<UAClientSessionParameters>();
    return null;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Creates the client session state.
/// </summary>
[NotNull]
protected virtual UAClientSessionState CreateClientSessionState()
{
    ContractUtils.EnsuresNotNullResult<UAClientSessionState>();
    return null;
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
protected virtual void SetupSdkSession([NotNull] UASessionRecord sessionRecord)
{
    ContractUtils.RequiresNotNull(sessionRecord, nameof(sessionRecord));
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private bool UserAllowEndpointDomain([NotNull] EndpointDescription sdkEndpointDescription)
{
    ContractUtils.RequiresNotNull(sdkEndpointDescription, nameof(sdkEndpointDescription));
    // Asking the user requires an interactive session.
    Contract.Requires<InvalidOperationException>(Environment.UserInteractive);
    return false;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <param name="sdkError"></param>
/// <param name="certificate"></param>
/// <returns></returns>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
private bool SdkUserAcceptCertificate([NotNull] ServiceResult sdkError, [NotNull] X509Certificate2 certificate)
{
    ContractUtils.RequiresNotNull(sdkError, nameof(sdkError));
    ContractUtils.RequiresNotNull(certificate, nameof(certificate));
    ContractUtils.RequiresNotNullState(ClientEngine, Resource1.UAClientSessionBase_SdkUserAcceptCertificate_ClientEngine_Null);
    // The certificate prompt requires both a client engine and an interactive session.
    Contract.Requires<InvalidOperationException>(Environment.UserInteractive);
    return false;
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <param name="sdkEndpointDescription"></param>
/// <returns></returns>
private bool FallbackAllowEndpointDomain([NotNull] EndpointDescription sdkEndpointDescription)
{
    ContractUtils.RequiresNotNull(sdkEndpointDescription, nameof(sdkEndpointDescription));

    // With no user decision available, the endpoint domain is rejected.
    bool rejected = true;
    return !rejected;
}

[NotNull]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
private string MakeSessionName()
{
    ContractUtils.EnsuresNotNullResult<string>();
    return null;
}
#endregion

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contract invariant method.
/// </summary>
[ContractInvariantMethod]
[UsedImplicitly]
private void ObjectInvariant()
{
    Contract.Invariant(_sdkKeepAliveQueue != null);
    Contract.Invariant(_sdkKeepAliveRegion != null);
    Contract.Invariant(_sessionConnector != null);
    Contract.Invariant(_sessionState != null);
    Contract.Invariant(ClientSessionParameters != null);
    Contract.Invariant(Counters != null);
    // RetrialDelay has to remain a valid timeout value at all times.
    Contract.Invariant(TimeoutUtilities.IsValidTimeout(RetrialDelay));
}

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A struct to hold data forwarded to an event handler.
/// </summary>
private struct UAKeepAliveEntry
{
    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor with all parameters.
    /// </summary>
    /// <param name="sdkSession"></param>
    /// <param name="sdkKeepAliveEventArgs"></param>
    public UAKeepAliveEntry([NotNull] Opc.Ua.Client.Session sdkSession, [NotNull] KeepAliveEventArgs sdkKeepAliveEventArgs)
        : this()
    {
        ContractUtils.RequiresNotNull(sdkSession, nameof(sdkSession));
        ContractUtils.RequiresNotNull(sdkKeepAliveEventArgs, nameof(sdkKeepAliveEventArgs));
    }

    [NotNull]
    public KeepAliveEventArgs SdkKeepAliveEventArgs { get; private set; }

    [NotNull]
    public Opc.Ua.Client.Session SdkSession { get; private set; }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contract invariant method.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(SdkKeepAliveEventArgs != null);
        Contract.Invariant(SdkSession != null);
    }
}
}
}
