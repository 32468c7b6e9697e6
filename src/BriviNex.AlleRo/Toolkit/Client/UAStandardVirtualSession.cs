/*
 * Wraps one OPC UA SDK session behind the engine's virtual session interface, handling open,
 * validation of what the server returned, forwarding of service calls, and close. Open clones the
 * application configuration and resolves an endpoint, either by discovery-based preselection
 * (cached for a validity period) or by synthesizing a description from the endpoint descriptor. It
 * then creates the SDK session, runs a series of checks on it, and only then stores it in
 * _sdkSession and attaches KeepAlive, PublishError and RenewUserIdentity handlers. Service methods
 * run each SDK call inside ClientEngine.PerformSdkAction and return the resulting exception
 * instead of throwing it, after attaching endpoint configuration data. Close detaches the
 * handlers, closes and disposes the SDK session, and clears the stored session and endpoint. Bad
 * KeepAlive notifications arrive on SDK threads and pass through a bounded queue and a
 * non-reentrant region before they set the client session's exception.
 */
using Microsoft.Extensions.Logging;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Analysis.Extensions;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Persistence.Stores.Extensions;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Examination;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.Analysis;
using BriviNex.EasyOpc.UA.Engine.Internal;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using BriviNex.EasyOpc.UA.Toolkit.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text.Extensions;
using ClientBase_ValidateResponse=BriviNex.EasyOpc.UA.Sdk.Shims.ClientBaseShim;
using System.Linq;
using BriviNex.BaseLib.Security.Cryptography.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// OPC UA session supporting the usual standard protocol methods.
/// </summary>
internal class UAStandardVirtualSession : UAVirtualSession
{
    // NOTE: Not enough of a permanent nature to be considered state - remembers the entire last endpoint description.
    [CanBeNull]
    private UAEndpointDescription _lastPreselectedEndpointDescription;

    // NOTE: Not enough of a permanent nature to be considered state - remembers the time when the last endpoint description was created.
    private long _lastPreselectedEndpointDescriptionTick;

    // NOTE: Not enough of a permanent nature to be considered state - SDK object - remembers the entire last configured endpoint.
    // Can be null even when the session is open.
    [CanBeNull]
    private ConfiguredEndpoint _sdkConfiguredEndpoint;

    // NOTE: Not enough of a permanent nature to be considered state - SDK object - remembers the session object between open/close. Can be null.
    [CanBeNull]
    private ToolkitSession _sdkSession;

    // Task processing the endpoint domain check error; awaited when the session creation completes.
    [CanBeNull]
    private Task _endpointDomainCheckErrorTask;

    /// <summary>
    /// Initializes an instance of the <see cref="UAStandardVirtualSession"/> class.
    /// </summary>
    /// <param name="clientSession">Client SESSION this instance belongs to.</param>
    /// <param name="sdkApplicationConfiguration">SDK application configuration.</param>
    public UAStandardVirtualSession([NotNull] UAClientSessionBase clientSession, [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
        : base(clientSession.PassThroughNonNull("clientSession"), sdkApplicationConfiguration.PassThroughNonNull("sdkApplicationConfiguration"))
    {
    }

    /// <summary>
    /// Returns true only for the eight status codes listed in the switch; OnSdkPublishError uses it
    /// to decide whether a Publish failure sets ClientSession.SessionException. The whole 32-bit
    /// value is compared exactly, so a listed code with any lower bits set, for example
    /// 0x8026_0001, falls to the default branch and returns false.
    /// </summary>
    internal static bool IsSessionTerminatingStatusCode(uint statusCode)
    {
        switch (statusCode)
        {
            case 0x8026_0000:
                return true;
            case 0x800E_0000:
                return true;
            case 0x8000_0000:
                return true;
            case 0x8005_0000:
                return true;
            case 0x808A_0000:
                return true;
            case 0x8086_0000:
                return true;
            case 0x8025_0000:
                return true;
            case 0x8082_0000:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Tells whether an already connected session holds the given authentication token, using
    /// NodeId equality. CheckSdkAuthenticationToken applies it to every connected session on the
    /// same endpoint descriptor to detect a token that a server handed out twice.
    /// </summary>
    private static bool IsOffendingSdkAuthenticationToken(
        [NotNull] UAClientSessionInfo sessionInfo,
        [CanBeNull] NodeId sdkDisallowedAuthenticationToken
    )
    {
        return sessionInfo.SdkAuthenticationToken == sdkDisallowedAuthenticationToken;
    }

    /// <summary>
    /// Same test as the authentication token check, but on the session ID. CheckSdkSessionId uses
    /// it to reject a new session whose ID equals that of another connected session on the same
    /// endpoint descriptor.
    /// </summary>
    private static bool IsOffendingSdkSessionId([NotNull] UAClientSessionInfo sessionInfo, [NotNull] NodeId sdkDisallowedSessionId)
    {
        return sessionInfo.SdkSessionId == sdkDisallowedSessionId;
    }

    /// <summary>
    /// Compares the nonce that a connected session received from CreateSession with a newly
    /// received nonce, byte by byte. Two null nonces count as equal, while a null and a non-null
    /// nonce never do. For example, {1,2} matches {1,2} but not {1,2,3}.
    /// </summary>
    private static bool IsOffendingSession(
        [NotNull] UAClientSessionInfo sessionInfo,
        [CanBeNull] byte[] disallowedServerNonce
    )
    {
        byte[] sessionServerNonce = sessionInfo.ServerNonceFromCreateSession;
        if (disallowedServerNonce is null)
            return sessionServerNonce is null;
        if (sessionServerNonce is null)
            return false;
        // SequenceEqual checks both length and content, so a nonce that is a prefix of another
        // does not match.
        return sessionServerNonce.SequenceEqual(disallowedServerNonce);
    }

    /// <summary>
    /// Decides whether the endpoints the server listed in CreateSession form the same set as those
    /// found by discovery. The CreateSession list is first narrowed to entries whose URL has the
    /// scheme of the connected endpoint URL. The two lists are then compared as sets under
    /// CreateSessionEndpointDescriptionEqualityComparer, so order and duplicates do not matter.
    /// Null collections are treated as empty.
    /// </summary>
    private static bool MatchSdkServerEndpointCollection(
        [CanBeNull] [ItemCanBeNull] IEnumerable<EndpointDescription> sdkEndpointDescriptionsFromCreateSession,
        [CanBeNull] [ItemCanBeNull] IEnumerable<EndpointDescription> sdkEndpointDescriptionsFromDiscovery,
        [CanBeNull] Uri endpointUri
    )
    {
        // A null input becomes an empty sequence, so the filter and the set construction below
        // need no null checks.
        var filteredEndpointsFromCreateSession = sdkEndpointDescriptionsFromCreateSession ?? Array.Empty<EndpointDescription>();
        if (endpointUri != null)
        {
            // Only the scheme is compared. With an opc.tcp endpoint, for example, any https
            // entries from CreateSession are dropped, while the discovery list is not filtered at
            // all.
            var endpointScheme = endpointUri.Scheme;
            // A null entry, or an entry with a null URL, is tested with an empty string in its
            // place.
            filteredEndpointsFromCreateSession = filteredEndpointsFromCreateSession.Where(description =>
                BriviNex.BaseLib.Utilities.UriUtilities.HasScheme(description?.EndpointUrl ?? "", endpointScheme));
        }
        // Set membership follows the shared comparer rather than reference equality, and
        // duplicates from CreateSession collapse into one entry.
        var hashSet =
            new HashSet<EndpointDescription>(filteredEndpointsFromCreateSession, CreateSessionEndpointDescriptionEqualityComparer);
        // SetEquals ignores order and multiplicity. If filtering leaves {A, B} and discovery gave
        // {B, A, A}, the result is true; if discovery also held C, it is false.
        return hashSet.SetEquals(sdkEndpointDescriptionsFromDiscovery ?? Array.Empty<EndpointDescription>());
    }

    /// <summary>
    /// Formats a nonce for event text as uppercase hexadecimal byte pairs inside braces, or the
    /// word null for a null array. Bytes 0x0A and 0xFF give {0AFF}, and an empty array gives {}.
    /// </summary>
    [NotNull]
    private static string ServerNonceToString([CanBeNull] byte[] serverNonce)
    {
        if (serverNonce is null)
            return "null";

        var stringBuilder = new StringBuilder();
        foreach (var item in serverNonce)
        {
            // X2 pads every byte to two digits under the invariant culture, so 0x05 becomes 05 and
            // not 5.
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", item);
        }
        return "{" + stringBuilder + "}";
    }

    /// <summary>
    /// Queue to bring asynchronous KeepAlive callbacks to the synchronous call stack.
    /// </summary>
    [NotNull]
    private readonly ThreadSafeQueue<UAKeepAliveEntry> _sdkKeepAliveQueue = new(KeepAliveQueueLimit);

    /// <summary>
    /// Assurance that the queue consumption areas are not stacked, which could cause unwanted deadlock.
    /// </summary>
    [NotNull]
    private InterlockedExecutionRegion _sdkKeepAliveRegion = new();

    /// <summary>
    /// Capacity of _sdkKeepAliveQueue. Once 100 entries are pending, LossyEnqueue reports overflow
    /// and EnqueueSdkKeepAlive may raise the overflow event.
    /// </summary>
    private const int KeepAliveQueueLimit = 100;

    /// <summary>
    /// Set by SetupSdkSessionKeepAlive when the KeepAlive handler is attached and cleared by
    /// TeardownSdkSessionKeepAlive, so the handler is detached only if it was attached.
    /// </summary>
    private bool _monitorKeepAlive;
    /// <summary>
    /// Same attach and detach guard, for the RenewUserIdentity handler. SetupSdkSessionUserIdentity
    /// sets it for every opened session, so Close detaches that handler after each successful Open.
    /// </summary>
    private bool _renewUserIdentity;

    /// <summary>
    /// Pairs a KeepAlive event with the SDK session that raised it, so ConsumeSdkKeepAliveQueue can
    /// discard entries from any session other than the current _sdkSession. The default value of
    /// this readonly struct has null properties; it serves only as the initial out target for
    /// TryDequeue.
    /// </summary>
    private readonly struct UAKeepAliveEntry
    {
        public UAKeepAliveEntry([NotNull] ISession sdkSession, [NotNull] KeepAliveEventArgs sdkKeepAliveEventArgs)
            : this()
        {
            SdkSession = sdkSession;
            SdkKeepAliveEventArgs = sdkKeepAliveEventArgs;
        }

        [NotNull]
        public KeepAliveEventArgs SdkKeepAliveEventArgs { get; }

        [NotNull]
        public ISession SdkSession { get; }

        /// <summary>
        /// Empty body, so no invariant is actually checked for this struct.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    /// <summary>
    /// Validates the authentication token that the server assigned to the new session. A null token
    /// raises an event, and fails only when RequireValidAuthenticationToken is set. A token equal
    /// to one held by another connected session on the same endpoint descriptor raises a duplicate
    /// event, and fails only when RequireUniqueAuthenticationToken is set. Failures are thrown as
    /// UAEngineException, which Open catches in order to close the new session.
    /// </summary>
    private void CheckSdkAuthenticationToken(
        [CanBeNull] NodeId sdkAuthenticationToken
    )
    {
        if (sdkAuthenticationToken is null)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            // The event is raised whatever the setting; only the throw depends on
            // RequireValidAuthenticationToken.
            EngineEventSource?.AuthenticationTokenNull(endpointUrl);
            if (ClientSessionParameters.RequireValidAuthenticationToken)
                throw UAEngineException.Create(UAToolkitClientResultCode.AuthenticationTokenNull, null, endpointUrl);
        }

        // A non-null result means some connected session on the same EndpointDescriptor holds an
        // equal token. The same token on a different endpoint descriptor is not treated as a
        // duplicate.
        if (ClientEngine.FindConnectedSessionInfo(ClientSession,
                sessionInfo => sessionInfo.EndpointDescriptor == EndpointDescriptor &&
                               IsOffendingSdkAuthenticationToken(sessionInfo, sdkAuthenticationToken)) !=
            null)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            string authenticationToken;
            // The reported token text falls back to an empty string when the token is null or its
            // ToString returns null.
            if (sdkAuthenticationToken != null)
            {
                authenticationToken = sdkAuthenticationToken.ToString() ?? "";
            }
            else
            {
                authenticationToken = "";
            }
            EngineEventSource?.AuthenticationTokenDuplicate(endpointUrl, authenticationToken);
            // With RequireUniqueAuthenticationToken off, a duplicate only produces the event above
            // and the open continues.
            if (ClientSessionParameters.RequireUniqueAuthenticationToken)
                throw UAEngineException.Create(UAToolkitClientResultCode.AuthenticationTokenDuplicate, null, endpointUrl, authenticationToken);
        }
    }

    /// <summary>
    /// Reports per-certificate rejections from the ActivateSession response. A result count that
    /// differs from the number of software certificates sent only raises an event. Each Bad status
    /// among the results then raises an event with the service result text and its index.
    /// Rejections are reported by events only; this method does not throw for them.
    /// </summary>
    private void CheckSdkClientSoftwareCertificateResults(
        [NotNull] StatusCodeCollection sdkResults,
        [ItemCanBeNull] [NotNull] DiagnosticInfoCollection sdkDiagnosticInfos,
        [NotNull] ResponseHeader sdkResponseHeader,
        [ItemCanBeNull] [NotNull] SignedSoftwareCertificateCollection sdkCertificates
    )
    {
        var sdkResultCount = sdkResults.Count;
        var makeSdkClientSoftwareCertificateCount = sdkCertificates.Count;

        if (sdkResultCount != makeSdkClientSoftwareCertificateCount)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.ClientSoftwareCertificateIncorrectResultCount(endpointUrl, sdkResultCount,
                makeSdkClientSoftwareCertificateCount);
        }

        // The loop runs over the results actually returned, not over the certificates sent. With 3
        // results and 2 certificates, all 3 results are examined.
        for (var index = 0; index < sdkResultCount; index++)
        {
            var sdkCertificateResultCode = sdkResults[index];
            if (StatusCode.IsBad(sdkCertificateResultCode))
            {
                // ClientBase.GetResult builds a ServiceResult from the status code, the diagnostic
                // info at the same index and the response header, which gives a fuller text than
                // the bare code.
                var serviceResult = ClientBase.GetResult(sdkCertificateResultCode, index, sdkDiagnosticInfos, sdkResponseHeader);
                var endpointUrl = EndpointDescriptor.UrlString;
                var serviceResultString = serviceResult.ToLongString();
                EngineEventSource?.ClientSoftwareCertificateRejectedByServer(endpointUrl, serviceResultString, index);
            }
        }
    }

    /// <summary>
    /// Sanity-checks the negotiated message size limits; it only raises events and never throws. A
    /// zero response limit means the server stated none, and it yields an informative event
    /// carrying the request limit. Otherwise, a request limit more than five times the response
    /// limit is reported as unusually large.
    /// </summary>
    private void CheckSdkMaxRequestMessageSize(uint maxRequestMessageSize, uint maxResponseMessageSize)
    {
        // Both limits are traced at Verbose level before any test is made.
        BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, System.Diagnostics.TraceEventType.Verbose, 0, "CheckSdkMaxRequestMessageSize maxResponseMessageSize: {0}", maxResponseMessageSize);
        BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, System.Diagnostics.TraceEventType.Verbose, 0, "CheckSdkMaxRequestMessageSize maxRequestMessageSize: {0}", maxRequestMessageSize);

        // Server did not communicate this setting
        if (maxResponseMessageSize == 0)
        {
            // This is just informative
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.MaxRequestMessageSizeDeterminedByServer(endpointUrl, maxRequestMessageSize);
            return;
        }
        const float suspiciousCheckThresholdRelative = 5f;
        // Assume that if the request message is significantly larger than response one, this could be an accident
        var suspiciousCheckThreshold = maxResponseMessageSize * suspiciousCheckThresholdRelative;
        // Worked example: a response limit of 1,000,000 bytes gives a threshold of 5,000,000. A
        // request limit of 6,000,000 raises the event, while exactly 5,000,000 does not, because
        // the comparison is strictly greater.
        if (maxRequestMessageSize > suspiciousCheckThreshold)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.MaxRequestMessageSizeUnusuallyLargeRelative(endpointUrl, maxRequestMessageSize, maxResponseMessageSize);
        }
    }

    /// <summary>
    /// Checks the session timeout the client is about to request; Open calls it before creating the
    /// session. Values below 5000 ms or above 1,800,000 ms raise events but never stop the open.
    /// Both bounds are exclusive, so exactly 5000 or 1,800,000 raises nothing.
    /// </summary>
    private void CheckSdkRequestedSessionTimeout(uint millisecondsRequestedSessionTimeout)
    {
        const uint suspiciousCheckThresholdLow = 5000;
        if (millisecondsRequestedSessionTimeout < suspiciousCheckThresholdLow)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.RequestedSessionTimeoutUnusuallyShort(endpointUrl, millisecondsRequestedSessionTimeout);
        }

        // 30 minutes accounts for lunch time
        const uint suspiciousCheckThresholdHigh = 1800000;
        if (millisecondsRequestedSessionTimeout > suspiciousCheckThresholdHigh)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.RequestedSessionTimeoutUnusuallyLong(endpointUrl, millisecondsRequestedSessionTimeout);
        }
    }

    /// <summary>
    /// Compares the timeout the server granted with the one requested. Any difference raises an
    /// informative event. A revised value below ShortestAllowedRevisedSessionTimeout raises an
    /// event and throws, which makes Open close the new session. Otherwise, values under 5000 ms,
    /// over 30 minutes, or over five times the request when also above 10,000 ms raise warning
    /// events only.
    /// </summary>
    private void CheckSdkRevisedSessionTimeout(double millisecondsRevisedSessionTimeout, uint millisecondsRequestedSessionTimeout)
    {
        // The tolerance is double.Epsilon, so any nonzero difference counts: requested 60000 with
        // revised 59999.5 raises the event.
        if (System.Math.Abs(millisecondsRevisedSessionTimeout - millisecondsRequestedSessionTimeout) > double.Epsilon)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.RevisedSessionTimeoutDifferent(endpointUrl, millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout);
        }

        var minimumMillisecondsSessionTimeout = ClientSessionParameters.ShortestAllowedRevisedSessionTimeout;
        if (millisecondsRevisedSessionTimeout < minimumMillisecondsSessionTimeout)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.RevisedSessionTimeoutBelowMinimum(endpointUrl, millisecondsRevisedSessionTimeout, minimumMillisecondsSessionTimeout);
            // This is the only check in the method that throws. It uses UAEngineException, so the
            // catch in Open closes the created session and returns this exception.
            throw UAEngineException.Create(UAToolkitClientResultCode.RevisedSessionTimeoutBelowMinimum, null, endpointUrl, millisecondsRevisedSessionTimeout, minimumMillisecondsSessionTimeout);
        }

        const float suspiciousCheckThresholdLow = 5000;
        if (millisecondsRevisedSessionTimeout < suspiciousCheckThresholdLow)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.RevisedSessionTimeoutUnusuallyShort(endpointUrl, millisecondsRevisedSessionTimeout);
        }

        // 30 minutes accounts for lunch time
        float suspiciousCheckThresholdHigh = 1800000;
        // Because of the else branch, a timeout over 30 minutes is reported as long and is never
        // also tested as extended.
        if (millisecondsRevisedSessionTimeout > suspiciousCheckThresholdHigh)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.RevisedSessionTimeoutUnusuallyLong(endpointUrl, millisecondsRevisedSessionTimeout);
        }
        else
        {
            // Some servers choose a completely different time
            const float suspiciousCheckThresholdLowRelative = 10000;
            const float suspiciousCheckThresholdRelative = 5;
            // Both conditions must hold. Requested 3000 with revised 20000 is flagged, since 20000
            // > 10000 and 20000 > 15000. Requested 1000 with revised 8000 is not, since 8000 does
            // not exceed 10000.
            if (millisecondsRevisedSessionTimeout > suspiciousCheckThresholdLowRelative &&
                millisecondsRevisedSessionTimeout > suspiciousCheckThresholdRelative * millisecondsRequestedSessionTimeout)
            {
                var endpointUrl = EndpointDescriptor.UrlString;
                EngineEventSource?.RevisedSessionTimeoutUnusuallyExtended(endpointUrl, millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout);
            }
        }
    }

    /// <summary>
    /// Verifies that the endpoints the server listed in its CreateSession response match the ones
    /// obtained by discovery during preselection. The check is skipped when there is no discovery
    /// list, as for an endpoint synthesized locally with an empty collection. A mismatch raises an
    /// event, and throws only when RequireServerEndpointsMatchDiscovery is set.
    /// </summary>
    private void CheckSdkServerEndpoints(
        [ItemCanBeNull] [NotNull] EndpointDescriptionCollection sdkServerEndpoints,
        [CanBeNull] [ItemCanBeNull] EndpointDescriptionCollection sdkEndpointsFromDiscovery,
        [NotNull] ConfiguredEndpoint sdkConfiguredEndpoint
    )
    {
        if (sdkEndpointsFromDiscovery is null || sdkEndpointsFromDiscovery.Count == 0)
            return;

        // The configured endpoint URL supplies the scheme used to filter the server's list before
        // the comparison.
        if (!MatchSdkServerEndpointCollection(sdkServerEndpoints, sdkEndpointsFromDiscovery, sdkConfiguredEndpoint.EndpointUrl))
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.ServerEndpointsDoNotMatchDiscovery(endpointUrl);
            if (ClientSessionParameters.RequireServerEndpointsMatchDiscovery)
                throw UAEngineException.Create(UAToolkitClientResultCode.ServerEndpointsDoNotMatchDiscovery, "Session.RequireServerEndpointsMatchDiscovery", null, endpointUrl);
        }
    }

    /// <summary>
    /// Checks that the server's CreateSession signature is present. A null or zero-length signature
    /// raises an event, and throws only when RequireNonEmptyServerSignature is set. The signature
    /// content is not verified here.
    /// </summary>
    private void CheckSdkServerSignature([NotNull] SignatureData sdkServerSignature)
    {
        var signature = sdkServerSignature.Signature;
        if (signature is null || signature.Length == 0)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.ServerSignatureEmpty(endpointUrl);
            if (ClientSessionParameters.RequireNonEmptyServerSignature)
                throw UAEngineException.Create(UAToolkitClientResultCode.ServerSignatureEmpty, "Session.RequireNonEmptyServerSignature", null, endpointUrl);
        }
    }

    /// <summary>
    /// Runs all checks on a freshly created SDK session in a fixed order. The first check that
    /// throws UAEngineException stops the rest, and Open then closes the session. The session ID
    /// check runs only when CheckSessionId is set. The server nonce is checked twice: once from
    /// CreateSession and once from ActivateSession, both against the same configured endpoint's
    /// security mode.
    /// </summary>
    private void CheckSdkSession(
        [NotNull] ToolkitSession sdkSession,
        [CanBeNull] [ItemCanBeNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection,
        [NotNull] ConfiguredEndpoint sdkConfiguredEndpoint,
        bool updateBeforeConnect,
        uint millisecondsSessionTimeout,
        [CanBeNull] [ItemNotNull] IList<string> preferredLocales
    )
    {
        if (ClientSessionParameters.CheckSessionId)
            CheckSdkSessionId(sdkSession.SessionId);

        // Uses the requested timeout that Open passed in, which is the debug value when a debugger
        // is attached.
        CheckSdkRevisedSessionTimeout(sdkSession.SessionTimeout, millisecondsSessionTimeout);

        CheckServerNonce(sdkSession.ServerNonceFromCreateSession, sdkConfiguredEndpoint);

         CheckSdkAuthenticationToken(sdkSession.AuthenticationToken);

        CheckSdkServerEndpoints(sdkSession.ServerEndpoints, sdkEndpointDescriptionCollection, sdkConfiguredEndpoint);

        CheckSdkServerSignature(sdkSession.ServerSignature);

        // GetInternalMaxRequestMessageSize reads the session's request size limit, which is
        // checked together with the public response limit.
        CheckSdkMaxRequestMessageSize(sdkSession.GetInternalMaxRequestMessageSize(), sdkSession.MaxResponseMessageSize);

        CheckServerNonce(sdkSession.ServerNonceFromActivateSession, sdkConfiguredEndpoint);

        // Comes last, so software certificate results are examined only after all checks that can
        // throw have passed.
        CheckSdkClientSoftwareCertificateResults(sdkSession.ActivateSessionResults, sdkSession.ActivateSessionDiagnosticInfos, sdkSession.ActivateSessionResponseHeader, sdkSession.ClientSoftwareCertificates);
    }

    /// <summary>
    /// Rejects unusable or duplicated session IDs. A null or null-valued NodeId, a string NodeId
    /// with an empty identifier, and an ID equal to that of another connected session on the same
    /// endpoint descriptor each throw. Unlike the token and nonce checks, no parameter turns these
    /// into events only.
    /// </summary>
    private void CheckSdkSessionId([CanBeNull] NodeId sdkSessionId)
    {
        if (sdkSessionId is null || sdkSessionId.IsNullNodeId)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.SessionIdNull(endpointUrl);
            throw UAEngineException.Create(UAToolkitClientResultCode.SessionIdNull, null, endpointUrl);
        }

        // The string cast is reached only when IdType is String, so other identifier kinds, such
        // as numeric IDs, bypass this test.
        if ((sdkSessionId.IdType == IdType.String) && string.IsNullOrEmpty((string) sdkSessionId.Identifier))
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.SessionIdStringEmpty(endpointUrl);
            throw UAEngineException.Create(UAToolkitClientResultCode.SessionIdStringEmpty, null, endpointUrl);
        }

        if (ClientEngine.FindConnectedSessionInfo(ClientSession,
            sessionInfo => sessionInfo.EndpointDescriptor == EndpointDescriptor && IsOffendingSdkSessionId(sessionInfo, sdkSessionId)) != null)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            var sessionId = sdkSessionId.ToString() ?? "";
            EngineEventSource?.SessionIdDuplicate(endpointUrl, sessionId);
            throw UAEngineException.Create(UAToolkitClientResultCode.SessionIdDuplicate, null, endpointUrl, sessionId);
        }
    }

    /// <summary>
    /// Validates a server nonce received during CreateSession or ActivateSession. A null nonce is
    /// accepted when the endpoint's security mode is None; otherwise it raises an event, and throws
    /// only under RequireValidServerNonce. A nonce shorter than 32 bytes is handled the same way. A
    /// nonce equal to a connected session's CreateSession nonce on the same endpoint descriptor
    /// raises a duplicate event, and throws only under RequireUniqueServerNonce.
    /// </summary>
    private void CheckServerNonce([CanBeNull] byte[] serverNonce, [NotNull] ConfiguredEndpoint sdkConfiguredEndpoint)
    {
        if (serverNonce is null)
        {
            if (sdkConfiguredEndpoint.Description.SecurityMode != MessageSecurityMode.None)
            {
                var endpointUrl = EndpointDescriptor.UrlString;
                EngineEventSource?.ServerNonceNull(endpointUrl);
                if (ClientSessionParameters.RequireValidServerNonce)
                    throw UAEngineException.Create(UAToolkitClientResultCode.ServerNonceNull, "Session.RequireValidServerNonce", null, endpointUrl);
            }
            // A null nonce returns here in every security mode, so it never reaches the length or
            // duplicate tests.
            return;
        }

        var length = serverNonce.Length;
        BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, System.Diagnostics.TraceEventType.Verbose, 0, "ServerNonce.Length: {0}", length);

        // This is OPC UA protocol-dependent - may vary per connection type and per version.
        // OPC UA Part 6 specifies 32 as the shortest nonce allowed.
        if (length < 32)
        {
            // For example, a 16-byte nonce raises ServerNonceTooShort. With
            // RequireValidServerNonce off, execution continues to the duplicate check.
            var endpointUrl = EndpointDescriptor.UrlString;
            EngineEventSource?.ServerNonceTooShort(endpointUrl, length);
            if (ClientSessionParameters.RequireValidServerNonce)
                throw UAEngineException.Create(UAToolkitClientResultCode.ServerNonceTooShort, "Session.RequireValidServerNonce", null, endpointUrl, length);
        }

        if (ClientEngine.FindConnectedSessionInfo(ClientSession,
                sessionInfo => sessionInfo.EndpointDescriptor == EndpointDescriptor && IsOffendingSession(sessionInfo, serverNonce)
            ) != null)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            // ServerNonceToString renders the nonce as hexadecimal in braces, so the event shows
            // the exact duplicated bytes.
            var serverNonceString = ServerNonceToString(serverNonce);
            EngineEventSource?.ServerNonceDuplicate(endpointUrl, serverNonceString);
            if (ClientSessionParameters.RequireUniqueServerNonce)
                throw UAEngineException.Create(UAToolkitClientResultCode.ServerNonceDuplicate, null, nameof(ClientSessionParameters.RequireUniqueServerNonce), endpointUrl, serverNonceString);
        }
    }

    /// <summary>
    /// Calls ExtendWithNewTypes on the session's encodeable factory. Open does this after the
    /// checks pass and before the session is stored in _sdkSession.
    /// </summary>
    private static void SetupSdkSessionEncodeableTypes([NotNull] ToolkitSession sdkSession)
    {
        sdkSession.Factory.ExtendWithNewTypes();
    }

    /// <summary>
    /// Checks that a service response is consistent with its request list, using the shim's
    /// ValidateResponse and ValidateDiagnosticInfos. allowFewerResponses and allowMoreResponses
    /// loosen the count match: Read passes true for fewer, while Call, RegisterNodes,
    /// TranslateBrowsePathsToNodeIds and Write pass false for both. Each validation runs inside a
    /// diagnostics scope that records the collection count, or an empty detail for a null
    /// collection.
    /// </summary>
    private static void ValidateSdkResponse(
        [CanBeNull] [ItemCanBeNull] IList sdkResultCollection,
        [CanBeNull] [ItemCanBeNull] IList sdkRequestList,
        [CanBeNull] [ItemCanBeNull] DiagnosticInfoCollection sdkDiagnosticInfoCollection,
        bool allowFewerResponses,
        bool allowMoreResponses
    )
    {
        using (BriviNex.BaseLib.Diagnostics.Call.Diagnostics(AreaSwitches.SdkObject, "ClientBase.ValidateResponse", sdkResultCollection is null ? "" : $"Count = {sdkResultCollection.Count}"))
        {
            // A failure throws inside the caller's PerformSdkAction lambda, so it becomes the
            // exception that the service method returns.
            ClientBase_ValidateResponse.ValidateResponse(sdkResultCollection, sdkRequestList, allowFewerResponses, allowMoreResponses);
        }

        using (BriviNex.BaseLib.Diagnostics.Call.Diagnostics(AreaSwitches.SdkObject, "ClientBase.ValidateDiagnosticInfos", sdkDiagnosticInfoCollection is null ? "" : $"Count = {sdkDiagnosticInfoCollection.Count}"))
        {
            // RegisterNodes passes null diagnostic infos here, because its service returns none.
            ClientBase_ValidateResponse.ValidateDiagnosticInfos(sdkDiagnosticInfoCollection, sdkRequestList);
        }
    }

    /// <summary>
    /// Returns communication profile of the connected session.
    /// </summary>
    public override UACommunicationProfile CommunicationProfile
    {
        get
        {
            // The field is copied once, so the null test and the use below see the same value even
            // if Close clears the field meanwhile. The result is null before a successful Open and
            // after Close.
            var sdkConfiguredEndpoint = _sdkConfiguredEndpoint;
            if (sdkConfiguredEndpoint is null)
                return null;

            var sdkEndpointDescription = sdkConfiguredEndpoint.Description;
            if (sdkEndpointDescription is null)
                return null;

            return sdkEndpointDescription.ToUACommunicationProfile();
        }
    }

    /// <summary>
    /// Gets the SDK subscription that is considered default for this session.
    /// </summary>
    public override Subscription DefaultSdkSubscription
    {
        // Null while no session is open.
        get => _sdkSession?.DefaultSubscription;
    }

    /// <summary>
    /// Gets a value indicating whether the session has been open.
    /// </summary>
    public override bool IsOpen
    {
        // Open assigns _sdkSession only after the checks and setup succeed. The one exception is
        // the failure path, which stores the rejected session briefly and clears it at once
        // through Close.
        get => _sdkSession is not null;
    }
    /// <summary>
    /// Gets the SDK namespace URI table of the session.
    /// </summary>
    public override Opc.Ua.NamespaceTable SdkNamespaceUris
    {
        get
        {
            // Falls back to EmptySdkNamespaceTable while no session is open.
            return _sdkSession is null ? EmptySdkNamespaceTable : _sdkSession.NamespaceUris;
        }
    }

    /// <summary>
    /// Gets a SDK session identifier of the session.
    /// </summary>
    public override Opc.Ua.NodeId SdkSessionId
    {
        get => _sdkSession?.SessionId;
    }

    /// <summary>
    /// Adds SDK subscription to the session.
    /// </summary>
    /// <param name="sdkSubscription">SDK subscription object to add.</param>
    public override void AddSubscription(Subscription sdkSubscription)
    {
        ClientEngine.PerformSdkAction(UASdkCallType.Object, "Session.AddSubscription", () =>
        {
            // _sdkSession is read when the action runs, so a session must be open at that time.
            _sdkSession.AddSubscription(sdkSubscription);
        });
        BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(TraceSource, System.Diagnostics.TraceEventType.Information, 0, "SDK subscription added (Id {0}).", sdkSubscription.Id);
    }

    /// <summary>
    /// Performs a Browse service call using SDK.
    /// </summary>
    /// <param name="sdkRequestHeader">SDK request header for the service call.</param>
    /// <param name="sdkViewDescription">View description for the service call.</param>
    /// <param name="requestedMaxReferencesPerNode">Requested maximum number of references per node for the service call.</param>
    /// <param name="sdkBrowseDescriptionCollection">SDK browse description collection for the service call.</param>
    /// <param name="sdkResponseHeader">SDK response header from the service call.</param>
    /// <param name="sdkBrowseResultCollection">SDK browse result collection from the service call.</param>
    /// <param name="sdkDiagnosticInfoCollection">SDK diagnostic info collection from the service call.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception Browse(
        RequestHeader sdkRequestHeader,
        ViewDescription sdkViewDescription,
        uint requestedMaxReferencesPerNode,
        BrowseDescriptionCollection sdkBrowseDescriptionCollection,
        out ResponseHeader sdkResponseHeader,
        out BrowseResultCollection sdkBrowseResultCollection,
        out DiagnosticInfoCollection sdkDiagnosticInfoCollection
    )
    {
        // The lambda fills these locals, and they are copied to the out parameters after
        // PerformSdkAction returns, because C# lambdas cannot assign out parameters. On failure
        // they keep whatever was set before the exception, possibly null.
        ResponseHeader temporarySdkResponseHeader = null;
        BrowseResultCollection sdkResults = null;
        DiagnosticInfoCollection sdkDiagnosticInfos = null;
        // The two diagnostics callbacks fill the detail text: one with the request count, the
        // other with the result count. An exception thrown by the SDK call or by the validation
        // becomes the return value.
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Browse", diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkBrowseDescriptionCollection.Count);
        },
        diagnostics =>
        {
            diagnostics.Details = sdkResults is null ? "" : string.Format(CultureInfo.InvariantCulture, "results.Count = {0}", sdkResults.Count);
        }, () =>
        {
            temporarySdkResponseHeader = _sdkSession.Browse(sdkRequestHeader, sdkViewDescription, requestedMaxReferencesPerNode,  sdkBrowseDescriptionCollection, out sdkResults, out sdkDiagnosticInfos);
            // Browse validates through the shim directly rather than through ValidateSdkResponse,
            // so no allow flags are passed.
            ClientBase_ValidateResponse.ValidateResponse(sdkResults, sdkBrowseDescriptionCollection);
            ClientBase_ValidateResponse.ValidateDiagnosticInfos(sdkDiagnosticInfos, sdkBrowseDescriptionCollection);
        });
        sdkResponseHeader = temporarySdkResponseHeader;
        sdkBrowseResultCollection = sdkResults;
        sdkDiagnosticInfoCollection = sdkDiagnosticInfos;
        // AddDataToException attaches the endpoint configuration when one is known. The exception
        // is returned to the caller, not thrown.
        if (exception != null)
            AddDataToException(exception);
        return exception;
    }

    /// <summary>
    /// Performs a BrowseNext service call using SDK.
    /// </summary>
    /// <param name="sdkRequestHeader">SDK request header for the service call.</param>
    /// <param name="releaseContinuationPoints">Release continuation points request for the service call.</param>
    /// <param name="sdkContinuationPointCollection">SDK continuation point collection for the service call.</param>
    /// <param name="sdkResponseHeader">SDK response header from the service call.</param>
    /// <param name="sdkBrowseResultCollection">SDK browse result collection from the service call.</param>
    /// <param name="sdkDiagnosticInfoCollection">SDK diagnostic info collection from the service call.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception BrowseNext(
        RequestHeader sdkRequestHeader,
        bool releaseContinuationPoints,
        ByteStringCollection sdkContinuationPointCollection,
        out ResponseHeader sdkResponseHeader,
        out BrowseResultCollection sdkBrowseResultCollection,
        out DiagnosticInfoCollection sdkDiagnosticInfoCollection
    )
    {
        ResponseHeader temporarySdkResponseHeader = null;
        BrowseResultCollection sdkResults = null;
        DiagnosticInfoCollection sdkDiagnosticInfos = null;
        // Same pattern as Browse, with the continuation point collection as the request list
        // against which results are validated.
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.BrowseNext", diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkContinuationPointCollection.Count);
        },
        diagnostics =>
        {
            diagnostics.Details = sdkResults is null ? "" : string.Format(CultureInfo.InvariantCulture, "results.Count = {0}", sdkResults.Count);
        }, () =>
        {
            temporarySdkResponseHeader = _sdkSession.BrowseNext(sdkRequestHeader, releaseContinuationPoints, sdkContinuationPointCollection, out sdkResults, out sdkDiagnosticInfos);
            ClientBase_ValidateResponse.ValidateResponse(sdkResults, sdkContinuationPointCollection);
            ClientBase_ValidateResponse.ValidateDiagnosticInfos(sdkDiagnosticInfos, sdkContinuationPointCollection);
        });
        sdkResponseHeader = temporarySdkResponseHeader;
        sdkBrowseResultCollection = sdkResults;
        sdkDiagnosticInfoCollection = sdkDiagnosticInfos;
        if (exception != null)
            AddDataToException(exception);
        return exception;
    }

    /// <summary>
    /// Performs a Call service call using SDK.
    /// </summary>
    /// <param name="sdkRequestHeader">SDK request header for the service call.</param>
    /// <param name="sdkCallMethodRequestCollection">SDK call method collection for the service call.</param>
    /// <param name="sdkResponseHeader">SDK response header from the service call.</param>
    /// <param name="sdkCallMethodResultCollection">SDK call method collection from the service call.</param>
    /// <param name="sdkDiagnosticInfoCollection">SDK diagnostic info collection from the service call.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception Call(
        RequestHeader sdkRequestHeader,
        CallMethodRequestCollection sdkCallMethodRequestCollection,
        out ResponseHeader sdkResponseHeader,
        out CallMethodResultCollection sdkCallMethodResultCollection,
        out DiagnosticInfoCollection sdkDiagnosticInfoCollection)
    {
        ResponseHeader temporarySdkResponseHeader = null;
        CallMethodResultCollection sdkResults = null;
        DiagnosticInfoCollection sdkDiagnosticInfos = null;
        // This overload takes a precomputed detail string, so only the request count is recorded
        // and no result count is.
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Call", string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkCallMethodRequestCollection.Count), () =>
        {
            temporarySdkResponseHeader = _sdkSession.Call(sdkRequestHeader, sdkCallMethodRequestCollection, out sdkResults, out sdkDiagnosticInfos);
            // Neither fewer nor more results than method requests are accepted.
            ValidateSdkResponse(sdkResults, sdkCallMethodRequestCollection, sdkDiagnosticInfos, false, false);
        });
        sdkResponseHeader = temporarySdkResponseHeader;
        sdkCallMethodResultCollection = sdkResults;
        sdkDiagnosticInfoCollection = sdkDiagnosticInfos;
        if (exception != null)
            AddDataToException(exception);
        return exception;
    }

    /// <summary>
    /// Executes close of the session using SDK.
    /// </summary>
    /// <param name="millisecondsTimeout">Timeout, in milliseconds, for the execution.</param>
    /// <param name="sdkStatusCode">SDK status code from the close session call.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception Close(int millisecondsTimeout, out StatusCode sdkStatusCode)
    {
        // Get local copy of the field, since we want to reset the field - other thread may already set it again
        var sdkSession = _sdkSession;

        // The handlers are detached before the close request, so callbacks raised while closing no
        // longer reach this instance. These calls and InternalClose dereference the local copy, so
        // Close requires a session to be present.
        TeardownSdkSessionIdentity(sdkSession);
        TeardownSdkSessionKeepAlive(sdkSession);
        TeardownSdkSessionPublishError(sdkSession);

        // InternalClose disposes the SDK session whether or not the close succeeded.
        var exception = InternalClose(sdkSession, millisecondsTimeout, out sdkStatusCode);
        if (exception != null)
            AddDataToException(exception);

        // The fields are cleared even when closing failed, so afterwards IsOpen is false and
        // CommunicationProfile is null.
        _sdkSession = null;
        _sdkConfiguredEndpoint = null;

        return exception;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="UAClientSessionInfo"/> class.
    /// </summary>
    /// <param name="clientSession">Client SESSION the new session info belongs to.</param>
    /// <returns>SESSION information structure that was created.</returns>
    public override UAClientSessionInfo CreateClientSessionInfo(UAClientSessionBase clientSession)
    {
        // Built from the current _sdkSession, which is null unless a session is open.
        return new UAClientSessionInfo(clientSession, _sdkSession);
    }

    /// <summary>
    /// Executes open of the session using SDK.
    /// </summary>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception Open()
    {
        // MemberwiseClone is shallow. Top-level properties set on the copy do not affect the
        // shared SdkApplicationConfiguration, but the objects it references are still shared.
        var sdkApplicationConfiguration = (ApplicationConfiguration) SdkApplicationConfiguration.MemberwiseClone();
        var configureCertificateValidatorException = ClientEngine.ConfigureCertificateValidatorInSdkApplicationConfiguration(sdkApplicationConfiguration,
            EffectiveCertificateAcceptancePolicy, EndpointDescriptor);
        // A validator setup failure ends the open before any endpoint is resolved.
        if (configureCertificateValidatorException != null)
            return configureCertificateValidatorException;

        // Resolution picks or synthesizes the endpoint description and builds the SDK
        // ConfiguredEndpoint with its endpoint configuration. Any failure is returned without a
        // session being created.
        var resolveExceptionCode = ResolveSdkConfiguredEndpoint(sdkApplicationConfiguration,
            out var configuredEndpoint);
        if (resolveExceptionCode != null)
            return resolveExceptionCode;

        var sdkConfiguredEndpoint = configuredEndpoint.SdkConfiguredEndpoint;
        var updateBeforeConnect = ClientSessionParameters.UpdateEndpointBeforeConnect;
        var checkDomain = ClientSessionParameters.CheckEndpointDomain;
        var sessionName = MakeSessionName();
        // Uses SessionTimeoutDebug when ClientEngine reports an attached debugger, and
        // SessionTimeout otherwise.
        var requestedSessionTimeout =
            (uint)(ClientEngine.IsDebuggerAttached()
                ? ClientSessionParameters.SessionTimeoutDebug
                : ClientSessionParameters.SessionTimeout);
        // Passed as a delegate, so the SDK can call CreateSdkUserIdentity with whichever endpoint
        // description it ends up using.
        Func<EndpointDescription, Opc.Ua.IUserIdentity> sdkUserIdentityFunction = this.CreateSdkUserIdentity;
        var preferredLocales = CreatePreferredLocales();

        // Only raises events; an unusual requested timeout never blocks the open.
        CheckSdkRequestedSessionTimeout(requestedSessionTimeout);
        var createException = CreateSdkSession(sdkApplicationConfiguration, sdkConfiguredEndpoint, updateBeforeConnect,
            checkDomain, sessionName, requestedSessionTimeout, sdkUserIdentityFunction, preferredLocales, out var tempSdkSession);

        // On success, CreateSdkSession has already waited on any domain-check task. On a creation
        // failure, the task is dropped without being waited on. Either way, the next Open starts
        // without a stale task.
        _endpointDomainCheckErrorTask = null;

        if (createException != null)
        {
            // Tags the failure with the certificate sub-ID and the security policy URI under fixed
            // GUID keys, so code handling the exception can read them back from Exception.Data.
            createException.Data[CertificateSubIdDataKey] = EndpointDescriptor.CertificateSubId;
            createException.Data[SecurityPolicyUriStringDataKey] = sdkConfiguredEndpoint.Description.SecurityPolicyUri;
            return createException;
        }

        try
        {
            // Only UAEngineException from the checks is caught here; other exception types
            // propagate to the caller of Open.
            CheckSdkSession(tempSdkSession, configuredEndpoint.SdkEndpointDescriptionCollection, sdkConfiguredEndpoint, updateBeforeConnect,
                requestedSessionTimeout, preferredLocales);
        }
        catch (UAEngineException exception)
        {
            // Close works on _sdkSession, so the rejected session is stored briefly. Close then
            // detaches handlers, closes and disposes it, and clears the fields again.
            _sdkSession = tempSdkSession;
            // With -1 as the timeout, InternalClose waits at most 999 ms, because it adds 1000 ms
            // of reserve.
            Close(-1, out _);
            return exception;
        }

        // The integer diagnostics mask from the parameters is cast straight to the SDK's
        // DiagnosticsMasks flags.
        tempSdkSession.ReturnDiagnostics = (DiagnosticsMasks)ClientSessionParameters.DiagnosticsMasks;
        SetupSdkSessionEncodeableTypes(tempSdkSession);
        SetupSdkSessionPublishError(tempSdkSession);
        SetupSdkSessionUserIdentity(tempSdkSession);
        // KeepAlive setup runs after the checks, so it sees the revised SessionTimeout that the
        // server granted.
        SetupSdkSessionKeepAlive(tempSdkSession);
        // The session becomes visible to other members only now, after every handler is attached.
        _sdkSession = tempSdkSession;
        _sdkConfiguredEndpoint = sdkConfiguredEndpoint;
        return null;
    }

    /// <summary>
    /// Executes re-activation (changing the identity) of the session using SDK.
    /// </summary>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception Reactivate()
    {
        Opc.Ua.IUserIdentity sdkUserIdentity = null;
        Exception exception = null;
        try
        {
            // CreateSdkUserIdentity selects the identity afresh for the current endpoint
            // description and may throw. The exception is caught and returned, and the session is
            // then left unchanged.
            sdkUserIdentity = CreateSdkUserIdentity(_sdkConfiguredEndpoint.Description);
        }
        catch (Exception processException)
        {
            exception = processException;
        }

        if (exception == null)
            exception = ReactivateSdkSession(sdkUserIdentity);

        return exception;
    }

    /// <summary>
    /// Performs a Read service call using SDK.
    /// </summary>
    /// <param name="sdkRequestHeader">SDK request header for the service call.</param>
    /// <param name="maxAge">Maximum cache age.</param>
    /// <param name="sdkTimestampsToReturn">SDK timestamps to return for the service call.</param>
    /// <param name="sdkReadValueIdCollection">SDK read value ID collection for the service call.</param>
    /// <param name="sdkResponseHeader">SDK response header from the service call.</param>
    /// <param name="sdkDataValueCollection">SDK data value collection from the service call.</param>
    /// <param name="sdkDiagnosticInfoCollection">SDK diagnostic info collection from the service call.</param>
    /// <param name="callTime">Returns call time.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception Read(
        RequestHeader sdkRequestHeader,
        double maxAge,
        TimestampsToReturn sdkTimestampsToReturn,
        ReadValueIdCollection sdkReadValueIdCollection,
        out ResponseHeader sdkResponseHeader,
        out DataValueCollection sdkDataValueCollection,
        out DiagnosticInfoCollection sdkDiagnosticInfoCollection,
        out TimeSpan callTime)
    {
        DataValueCollection sdkResults = null;
        DiagnosticInfoCollection sdkDiagnosticInfos = null;
        ResponseHeader temporarySdkResponseHeader = null;
        var temporaryCallTime = TimeSpan.Zero;
        // Read asks PerformSdkAction to measure the call, and copies the measured CallTime out in
        // the second callback. callTime stays zero unless that callback runs.
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Read", diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkReadValueIdCollection.Count);
            diagnostics.MeasureCall = true;
        },
        diagnostics =>
        {
            temporaryCallTime = diagnostics.CallTime;
        },
        () =>
        {
            temporarySdkResponseHeader = _sdkSession.Read(sdkRequestHeader, maxAge, sdkTimestampsToReturn, sdkReadValueIdCollection, out sdkResults,  out sdkDiagnosticInfos);

            // Empty results can occur if there aren't any valid Variables
            // to read in the view (e.g. only objects and methods exist).
            ValidateSdkResponse(sdkResults, sdkReadValueIdCollection, sdkDiagnosticInfos, true, false);
        });
        sdkResponseHeader = temporarySdkResponseHeader;
        sdkDataValueCollection = sdkResults;
        sdkDiagnosticInfoCollection = sdkDiagnosticInfos;
        callTime = temporaryCallTime;
        if (exception != null)
            AddDataToException(exception);
        return exception;
    }

    /// <summary>
    /// Performs a RegisterNodes service call using SDK.
    /// </summary>
    /// <param name="sdkRequestHeader">SDK request header for the service call.</param>
    /// <param name="sdkInputNodeIdCollection">SDK input node ID collection for the service call.</param>
    /// <param name="sdkResponseHeader">SDK response header from the service call.</param>
    /// <param name="sdkOutputNodeIdCollection">SDK output node ID collection from the service call.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception RegisterNodes(RequestHeader sdkRequestHeader, NodeIdCollection sdkInputNodeIdCollection, out ResponseHeader sdkResponseHeader, out NodeIdCollection sdkOutputNodeIdCollection)
    {
        ResponseHeader temporarySdkResponseHeader = null;
        NodeIdCollection sdkRegisteredNodeIds = null;
        // The second callback is empty, so no result detail is recorded for this call.
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.RegisterNodes", diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkInputNodeIdCollection.Count);
        }, diagnostics =>
        {
        }, () =>
        {
            temporarySdkResponseHeader = _sdkSession.RegisterNodes(sdkRequestHeader, sdkInputNodeIdCollection, out sdkRegisteredNodeIds);
            // The registered IDs must match the input count exactly; there are no diagnostic infos
            // to validate.
            ValidateSdkResponse(sdkRegisteredNodeIds, sdkInputNodeIdCollection, null, false, false);
        });
        sdkResponseHeader = temporarySdkResponseHeader;
        sdkOutputNodeIdCollection = sdkRegisteredNodeIds;
        if (exception != null)
            AddDataToException(exception);
        return exception;
    }

    /// <summary>
    /// Removes SDK subscription to the session.
    /// </summary>
    /// <param name="sdkSubscription">SDK subscription object to remove.</param>
    public override void RemoveSubscription(Subscription sdkSubscription)
    {
        // The outcome is traced as success or warning, and a failure is not thrown or returned to
        // the caller.
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.RemoveSubscription", diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "subscription.Id = {0}", sdkSubscription.Id);
        }, diagnostics =>
        {
        }, () =>
        {
            SessionObsolete.RemoveSubscription(_sdkSession, sdkSubscription);
        });
        if (exception is null)
        {
            BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(TraceSource, System.Diagnostics.TraceEventType.Information, 0,
                "SDK subscription (Id {0}) remove success.", sdkSubscription.Id);
        }
        else
        {
            BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(TraceSource, System.Diagnostics.TraceEventType.Warning, 0,
                "SDK subscription (Id {0}) remove failure: {1}.", sdkSubscription.Id, exception.Message);
            // The event is raised only while Counters.Increment returns 1 or less, so repeated
            // failures are traced but reported as an event once.
            if (Counters.Increment("SubscriptionRemoveFailure") <= 1)
            {
                var sessionNumber = ClientSession.ConnectSequenceNumber;
                var endpointUrl = EndpointDescriptor.UrlString;
                var message = exception.Message ?? "";
                EngineEventSource?.SubscriptionRemoveFailure(sessionNumber, endpointUrl, message);
            }
        }
    }

    /// <summary>
    /// Performs a TranslateBrowsePathsToNodeIds service call using SDK.
    /// </summary>
    /// <param name="sdkRequestHeader">SDK request header for the service call.</param>
    /// <param name="sdkBrowsePathCollection">SDK browse path collection for the service call.</param>
    /// <param name="sdkResponseHeader">SDK response header from the service call.</param>
    /// <param name="sdkBrowsePathResultCollection">SDK browse path result collection from the service call.</param>
    /// <param name="sdkDiagnosticInfoCollection">SDK diagnostic info collection from the service call.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception TranslateBrowsePathsToNodeIds(
        RequestHeader sdkRequestHeader,
        BrowsePathCollection sdkBrowsePathCollection,
        out ResponseHeader sdkResponseHeader,
        out BrowsePathResultCollection sdkBrowsePathResultCollection,
        out DiagnosticInfoCollection sdkDiagnosticInfoCollection
    )
    {
        BrowsePathResultCollection sdkResults = null;
        DiagnosticInfoCollection sdkDiagnosticInfos = null;
        ResponseHeader temporarySdkResponseHeader = null;
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.TranslateBrowsePathsToNodeIds", string.Format(CultureInfo.CurrentCulture, "Count = {0}", sdkBrowsePathCollection.Count),
            () =>
            {
                temporarySdkResponseHeader = _sdkSession.TranslateBrowsePathsToNodeIds(sdkRequestHeader, sdkBrowsePathCollection, out sdkResults,
                    out sdkDiagnosticInfos);
                // Every browse path must have exactly one result.
                ValidateSdkResponse(sdkResults, sdkBrowsePathCollection, sdkDiagnosticInfos, false, false);
            });
        sdkResponseHeader = temporarySdkResponseHeader;
        sdkBrowsePathResultCollection = sdkResults;
        sdkDiagnosticInfoCollection = sdkDiagnosticInfos;
        if (exception != null)
            AddDataToException(exception);
        return exception;
    }

    /// <summary>
    /// Performs an UnregisterNodes service call using SDK.
    /// </summary>
    /// <param name="sdkRequestHeader">SDK request header for the service call.</param>
    /// <param name="nodesToUnregister">Nodes to unregister.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception UnregisterNodes(RequestHeader sdkRequestHeader, NodeIdCollection nodesToUnregister)
    {
        // The service returns no result collection, so there is nothing to validate and only the
        // exception is passed back.
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.UnregisterNodes", diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", nodesToUnregister.Count);
        }, diagnostics =>
        {
        }, () =>
        {
            _sdkSession.UnregisterNodes(sdkRequestHeader, nodesToUnregister);
        });
        if (exception != null)
            AddDataToException(exception);
        return exception;
    }

    /// <summary>
    /// Performs a Write service call using SDK.
    /// </summary>
    /// <param name="sdkRequestHeader">SDK request header for the service call.</param>
    /// <param name="sdkWriteValueCollection">SDK write value collection for the service call.</param>
    /// <param name="sdkResponseHeader">SDK response header from the service call.</param>
    /// <param name="sdkStatusCodeCollection">SDK status code collection from the service call.</param>
    /// <param name="sdkDiagnosticInfoCollection">SDK diagnostic info collection from the service call.</param>
    /// <returns>Exception that the call resulted in, or null if it succeeded.</returns>
    public override Exception Write(
        RequestHeader sdkRequestHeader,
        WriteValueCollection sdkWriteValueCollection,
        out ResponseHeader sdkResponseHeader,
        out StatusCodeCollection sdkStatusCodeCollection,
        out DiagnosticInfoCollection sdkDiagnosticInfoCollection)
    {
        StatusCodeCollection sdkResults = null;
        DiagnosticInfoCollection sdkDiagnosticInfos = null;
        ResponseHeader temporarySdkResponseHeader = null;
        var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Write", string.Format(CultureInfo.CurrentCulture, "Count = {0}", sdkWriteValueCollection.Count), () =>
        {
            temporarySdkResponseHeader = _sdkSession.Write(sdkRequestHeader, sdkWriteValueCollection, out sdkResults, out sdkDiagnosticInfos);
            // Every write value must have exactly one status code.
            ValidateSdkResponse(sdkResults, sdkWriteValueCollection, sdkDiagnosticInfos, false, false);
        });
        sdkResponseHeader = temporarySdkResponseHeader;
        sdkStatusCodeCollection = sdkResults;
        sdkDiagnosticInfoCollection = sdkDiagnosticInfos;
        if (exception != null)
            AddDataToException(exception);
        return exception;
    }

    /// <summary>
    /// Preselect preferred server endpoint in the endpoints we have discovered, and inform the user about the result.
    /// </summary>
    /// <param name="effectiveEndpointSelectionPolicy">Policy that will effectively be used for endpoint selection.</param>
    /// <param name="sdkApplicationConfiguration">SDK application configuration that was almost prepared for session creation.</param>
    /// <param name="endpointDescription">Description of the endpoint, or <c>null</c> if no endpoint was found, or there was an error.</param>
    /// <returns>
    /// The return value is <c>null</c> if the method succeeds, or an exception representing the error if it fails.
    /// </returns>
    [CanBeNull]
    protected System.Exception PreselectSdkEndpointDescription([NotNull] UAEndpointSelectionPolicy effectiveEndpointSelectionPolicy,
        [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration, [CanBeNull] out UAEndpointDescription endpointDescription)
    {
        // Check the validity interval to eliminate repeated selections under the same conditions
        var tickCount = Timing.GetTickCount64();
        // Returns the last preselected description until IsIntervalOver reports that
        // PreselectedEndpointValidityPeriod has passed since it was stored. With a period of
        // 10,000, a call 5,000 later reuses it and a call 11,000 later runs discovery again. The
        // cache ignores the policy and configuration passed in during that period.
        if (_lastPreselectedEndpointDescription != null &&
            !TickCountUtilities.IsIntervalOver(_lastPreselectedEndpointDescriptionTick,
                ClientSessionParameters.PreselectedEndpointValidityPeriod, tickCount))
        {
            endpointDescription = _lastPreselectedEndpointDescription;
            return null;
        }

        // Failures are not cached. The previous description and tick stay as they were, so the
        // next call either reuses an unexpired older result or tries discovery again.
        var exception = InnerPreselectSdkEndpointDescription(effectiveEndpointSelectionPolicy, sdkApplicationConfiguration, out endpointDescription);
        if (exception != null)
            return exception;

        _lastPreselectedEndpointDescription = endpointDescription;
        // The stored tick is the one read before discovery, so the validity period counts from the
        // start of the selection, not from its end.
        _lastPreselectedEndpointDescriptionTick = tickCount;

        return null;
    }

    /// <summary>
    /// Resolve the endpoint descriptor to use for connection.
    /// In the process of doing so, also the security policy is selected and communicated via AEV.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">SDK application configuration that was almost prepared for session creation.</param>
    /// <param name="endpointDescription">Description of the endpoint, or <c>null</c> if no endpoint was found, or there was an error.</param>
    /// <returns>
    /// The return value is <c>null</c> if the method succeeds, or an exception representing the error if it fails.
    /// </returns>
    [CanBeNull]
    protected virtual Exception ResolveSdkEndpointDescription([NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [CanBeNull] out UAEndpointDescription endpointDescription)
    {
        // Set first, so every early return leaves the out value null.
        endpointDescription = null;

        var effectiveEndpointSelectionPolicy = EffectiveEndpointSelectionPolicy;
        if (UAEndpointSelectionPolicyValueAnalyzer.Instance.HasErrors(effectiveEndpointSelectionPolicy))
        {
            // Only diagnostics with Error default severity are listed in the exception text, and
            // resolution stops there.
            var diagnostics = BriviNex.BaseLib.Utilities.Internal.StringUtilities.UnorderedList(UAEndpointSelectionPolicyValueAnalyzer.Instance.Analyze(effectiveEndpointSelectionPolicy).
                Where(diagnostic => diagnostic.Descriptor.DefaultSeverity == GenericDiagnosticSeverity.Error).Select(diagnostic => diagnostic.ToString()));
            return UAEngineException.Create(UAToolkitClientResultCode.EffectiveEndpointSelectionPolicyHasErrors, null, diagnostics);
        }

        if (UAEndpointSelectionPolicyValueAnalyzer.Instance.HasWarning(effectiveEndpointSelectionPolicy))
        {
            // Warnings do not stop resolution; they only produce an event listing the
            // Warning-severity diagnostics.
            var diagnostics = BriviNex.BaseLib.Utilities.Internal.StringUtilities.UnorderedList(UAEndpointSelectionPolicyValueAnalyzer.Instance.Analyze(effectiveEndpointSelectionPolicy).
                Where(diagnostic => diagnostic.Descriptor.DefaultSeverity == GenericDiagnosticSeverity.Warning).Select(diagnostic => diagnostic.ToString()));
            EngineEventSource?.SessionEndpointSelectionPolicyWarnings(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString,
                diagnostics);
        }

        // An unresolved alias in the effective identity makes GetEffectiveUserIdentity fail, which
        // also ends resolution.
        var exception = GetEffectiveUserIdentity(out var effectiveUserIdentityInfo);
        if (exception != null)
            return exception;

#pragma warning disable 618
        if (ClientSessionParameters.AlwaysPreselectEndpoint || EndpointDescriptor.DemandsPreselection(effectiveEndpointSelectionPolicy, effectiveUserIdentityInfo))
#pragma warning restore 618
            return PreselectSdkEndpointDescription(effectiveEndpointSelectionPolicy, sdkApplicationConfiguration, out endpointDescription);

        exception = MakeSdkEndpointDescription(EndpointDescriptor, effectiveEndpointSelectionPolicy, effectiveUserIdentityInfo,
            out var sdkEndpointDescription, out var useBinaryEncoding);
        if (exception != null)
            return exception;

        // A locally built endpoint has an empty alternate collection, for which the
        // server-endpoints match check is skipped.
        endpointDescription = new UAEndpointDescription(new EndpointDescriptionCollection(), sdkEndpointDescription, useBinaryEncoding, false);
        // The last argument marks the description as not preselected, and
        // InnerResolveSdkConfiguredEndpoint carries that flag into the UAConfiguredEndpoint.
        return null;
    }

    /// <summary>
    /// Gets the OPC UA client event source, or <c>null</c> when there is none.
    /// </summary>
    [CanBeNull]
    protected internal UAClientEngineEventSource EngineEventSource
    {
        // Every event in this class is raised through this property with ?., so when it is null
        // the event is skipped.
        get => ClientEngine.EventSource;
    }

    /// <summary>
    /// Attaches the SDK endpoint configuration, wrapped as a UAExtensionObject, to Exception.Data
    /// under a fixed string key, overwriting any value already there. Nothing is added while
    /// _sdkConfiguredEndpoint is null, which covers failures inside Open, because Open sets that
    /// field only at its end.
    /// </summary>
    private void AddDataToException([NotNull] System.Exception exception)
    {
        var sdkEndpointConfiguration = _sdkConfiguredEndpoint?.Configuration;
        if (sdkEndpointConfiguration != null)
        {
            exception.Data["Session.SdkConfiguredEndpoint.Configuration"] = new UAExtensionObject(new UASdkEncodable(sdkEndpointConfiguration));
        }
    }

    /// <summary>
    /// Builds the locale list for the session: a one-item list holding LocaleId, or null rather
    /// than an empty list when LocaleId is null or empty.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    private IList<string> CreatePreferredLocales()
    {
        var localeId = ClientSessionParameters.LocaleId;
        if (string.IsNullOrEmpty(localeId))
            return null;

        return new List<string>(1) { localeId };
    }

    /// <summary>
    /// Always returns null. The ConfiguredEndpoint built in InnerResolveSdkConfiguredEndpoint
    /// therefore receives a null collection argument.
    /// </summary>
    [CanBeNull]
    private ConfiguredEndpointCollection CreateSdkConfiguredEndpointCollection()
    {
        return null;
    }

    /// <summary>
    /// Creates the SDK session for the resolved endpoint and turns failures into exceptions with
    /// added explanation. It rejects opc.tcp URLs that have no host, and picks the client's own
    /// certificate and password provider when the policy is not None. It then calls
    /// ToolkitSession.Create synchronously, with callbacks for domain-check errors, certificate
    /// examination and HTTPS channel setup. Known failure patterns get detail text appended or are
    /// rewrapped as a wrong-password error. After a success, any domain-check task is awaited, and
    /// its failure closes the session.
    /// </summary>
    [CanBeNull]
    private System.Exception CreateSdkSession(
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] ConfiguredEndpoint sdkConfiguredEndpoint,
        bool updateBeforeConnect,
        bool checkDomain,
        [NotNull] string sessionName,
        uint requestedSessionTimeout,
        [NotNull] Func<EndpointDescription, Opc.Ua.IUserIdentity> sdkUserIdentityFunction,
        [CanBeNull] [ItemNotNull] IList<string> preferredLocales,
        [CanBeNull] out ToolkitSession sdkSession
    )
    {
        // Stays null on every failure path; only the final success assigns it.
        sdkSession = null;

        ToolkitSession tempSdkSession = null;

        var endpointUrlString = sdkConfiguredEndpoint.EndpointUrl;
        // Only opc.tcp URLs are tested for an empty host, and the rejection happens before any
        // network activity.
        if (UriExtension.HasScheme(endpointUrlString, "opc.tcp") && string.IsNullOrEmpty(endpointUrlString.Host))
            return UAEngineException.Create(UAToolkitClientResultCode.InvalidHostName, null, endpointUrlString);

        var sdkEndpointDescription = sdkConfiguredEndpoint.Description;

        var securityPolicyUri = sdkEndpointDescription.SecurityPolicyUri;
        // Any policy URI other than SecurityPolicies.None, including an empty string, counts as
        // needing security.
        var connectionNeedsSecurity =
            !(securityPolicyUri == SecurityPolicies.None);

        CertificateIdentifier sdkApplicationCertificateIdentifier = null;
        ICertificatePasswordProvider sdkCertificatePasswordProvider = null;

        if (connectionNeedsSecurity)
        {
            var certificateSubId = EndpointDescriptor.CertificateSubId;
            // Certificate store access inside the selection runs as Environment SDK calls. Failure
            // is decided by a null identifier; the returned exception is kept only as the inner
            // exception of CannotSelectClientCertificate.
            var exception = UACertificateUtilities.SelectOwnSdkCertificateIdentifier(
                (name, action) => ClientEngine.PerformSdkAction(UASdkCallType.Environment, name, action),
                sdkApplicationConfiguration,
                certificateSubId,
                securityPolicyUri,
                ClientEngine.ApplicationState,
                out sdkApplicationCertificateIdentifier
            );
            if (sdkApplicationCertificateIdentifier is null)
                return UAEngineException.Create(UAToolkitClientResultCode.CannotSelectClientCertificate, exception, certificateSubId, securityPolicyUri);

            // The password provider is looked up for the same sub-ID and the selected certificate,
            // and stays null for connections without security.
            sdkCertificatePasswordProvider = ClientEngine.GetSdkCertificatePasswordProvider(certificateSubId, sdkApplicationCertificateIdentifier);
        }

        // The first diagnostics callback records all creation arguments, and the second records
        // the created session.
        var createException = ClientEngine.PerformSdkAction(UASdkCallType.Target, "static Session.Create", diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "endpoint: \"{0}\", updateBeforeConnect: {1}, checkDomain: {2}, sessionName: \"{3}\", millisecondsSessionTimeout: {4}, preferredLocales: {5}", sdkConfiguredEndpoint, updateBeforeConnect, checkDomain, sessionName, requestedSessionTimeout, preferredLocales);
        },
            diagnostics =>
            {
                diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "@ = {0}", tempSdkSession);
            },
            () =>
            {
                // Result blocks this thread until the task returned by Create finishes. A faulted
                // task rethrows from Result wrapped in AggregateException, inside this
                // PerformSdkAction.
                tempSdkSession = ToolkitSession.Create(sdkApplicationConfiguration, sdkConfiguredEndpoint, updateBeforeConnect,
                    checkDomain, sessionName, requestedSessionTimeout, sdkUserIdentityFunction, preferredLocales
                    , OnEndpointDomainCheckError
                    , shim =>
                    {
                        // Session post-open processing - certificate errors and warnings processing
                        var sdkInstanceCertificate = shim.GetInternalInstanceCertificate();
                        // Examines the client's own instance certificate. Findings only raise
                        // events; they do not change the outcome of the open.
                        if (sdkInstanceCertificate is not null)
                        {
                            var examinationSummary = new PkiCertificateInfoExaminer(
                                new PkiCertificateInfo(new PkiCertificate(sdkInstanceCertificate)), true)
                                .ExamineAndSummarize();
                            // Error severity is tested first and Warning only otherwise, so one
                            // certificate produces at most one of the two events.
                            if (examinationSummary.Severity >= ExaminationSeverity.Error)
                            {
                                EngineEventSource?.SessionOpeningWithCertificateErrors(sdkEndpointDescription.EndpointUrl ?? "??",
                                    examinationSummary.Brief);
                            }
                            else if (examinationSummary.Severity >= ExaminationSeverity.Warning)
                            {
                                EngineEventSource?.SessionOpeningWithCertificateWarnings(sdkEndpointDescription.EndpointUrl ?? "??",
                                    examinationSummary.Brief);
                            }
                        }
                    }
                    ,
                    ClientEngine.SetupSdkTransportChannelForHttpsValidation,
                    sdkApplicationCertificateIdentifier, sdkCertificatePasswordProvider,
                    ClientSession).Result;
            });

        if (createException is not null)
        {
            // Session open has thrown an exception

            if (createException is UAEngineException uaEngineException)
            {
                // The hints below apply only when the engine exception wraps a service exception.
                if (uaEngineException.InnerException is UAServiceException uaServiceException)
                {
                    // Only this one status code receives the clock-difference hint.
                    if ((int)uaServiceException.ServiceResult.StatusCode.CodeBits == 0x8023)
                    {
                        createException.AddDetail("This error can occur when the client and server clock times are substantially different.");
                    }

                    // Detect whether the error has occurred due to an incorrect user token signature, using the stack trace.
                    var stackTrace = uaServiceException.StackTrace;
                    if (stackTrace != null)
                    {
                        // Frame names are matched as ordinal substrings of the stack trace, so
                        // these hints depend on those exact SDK method names appearing.
                        if (stackTrace.Contains("Opc.Ua.SecurityPolicies.Sign(", StringComparison.Ordinal) &&
                            stackTrace.Contains("Opc.Ua.X509IdentityToken.Sign(", StringComparison.Ordinal))
                        {
                            // Signing with the user identity (most likely certificate) has failed
                            createException.AddDetail("The client has generated this error when signing data with user identity token.");
                        }

                        // Both frames must be present, which identifies a response validation
                        // failure raised inside ActivateSession.
                        if (stackTrace.Contains("Opc.Ua.ClientBase.ValidateResponse(", StringComparison.Ordinal) &&
                            stackTrace.Contains("Opc.Ua.SessionClient.ActivateSession(", StringComparison.Ordinal))
                        {
                            createException.AddDetail("This error was encountered while calling the ActivateSession service.");
                        }
                    }

                    // The event list may be null, which the ?. below handles.
                    var eventList = uaEngineException.FindGatheringThreadEventList();
                    if (uaServiceException.GetErrorId() == "BriviNex.{18C56AA9}")
                    {
                        // Rewraps the error only when three things hold: the first recorded
                        // first-chance exception is a CryptographicException reporting an invalid
                        // password, the error has this specific ID, and a trace event with the
                        // private-key import message was recorded.
                        if (eventList?.OfType<System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs>()
                                .FirstOrDefault()?.Exception is CryptographicException cryptographicException &&
                            cryptographicException.IsInvalidPasswordError())
                        {
                            // This may be due to invalid password for a user identity certificate
                            var traceEventArgs = eventList.OfType<TraceEventArgs>()
                                .FirstOrDefault(o => o.Format == "The private key for the certificate with subject {0} failed to import.");
                            if (traceEventArgs != null)
                            {
                                // Takes the trace event's first argument as the subject name if it
                                // is a string, and null otherwise.
                                var subjectName = traceEventArgs.Arguments?.FirstOrDefault() as string;
                                // The original exception becomes the inner exception of the
                                // wrong-password error.
                                createException = UAEngineException.Create(UAToolkitClientResultCode.UserIdentityWrongPassword, createException, subjectName);
                            }
                        }
                    }
                }
            }
            else if (createException is UAServiceException serviceException)
            {
                // The description is matched by ordinal prefix, so any other wording from the SDK
                // gets no hint.
                var serviceErrorDescription = serviceException.ServiceResult.Description ?? string.Empty;
                if (serviceErrorDescription.StartsWith("SHA1 signed certificates are not trusted", StringComparison.Ordinal))
                {
                    const string serviceErrorDescriptionDetailSuffix = "The component can be configured to allow SHA1 signed certificates if deemed necessary.";
                    createException.AddDetail(serviceErrorDescriptionDetailSuffix);
                }
                else if (serviceErrorDescription.StartsWith("Certificate doesn't meet minimum key length requirement", StringComparison.Ordinal))
                {
                    // The hint quotes the effective acceptance policy's minimum key size; for
                    // example, a policy setting 2048 gives 2048 bits in the text.
                    string serviceErrorDescriptionDetailSuffix = $"The minimum certificate key length is configurable, and is effectively {EffectiveCertificateAcceptancePolicy.MinimumCertificateKeySize} bits for this endpoint.";
                    createException.AddDetail(serviceErrorDescriptionDetailSuffix);
                }
            }

            return createException;
        }

        // Waits for a domain-check task that OnEndpointDomainCheckError started during Create. If
        // that task threw, this returns its AggregateException.
        var domainCheckException = FinalizeEndpointDomainCheckError();
        if (domainCheckException != null)
        {
            // The created session is closed and disposed, as it is not handed out.
            InternalClose(tempSdkSession, -1, out _);
            return domainCheckException;
        }

        sdkSession = tempSdkSession;
        return null;
    }

    /// <summary>
    /// Runs endpoint discovery against the descriptor's URL and selects one endpoint under the
    /// effective selection policy and the engine-wide security policy switches, reporting the pick
    /// as an event. The result keeps both the chosen description and the collection returned by
    /// selection. CheckSdkServerEndpoints later compares that collection with the server's
    /// CreateSession endpoints.
    /// </summary>
    [CanBeNull]
    private System.Exception InnerPreselectSdkEndpointDescription(
        [NotNull] UAEndpointSelectionPolicy effectiveEndpointSelectionPolicy,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [CanBeNull] out UAEndpointDescription endpointDescription
    )
    {
        endpointDescription = null;

        var communicationProfile = effectiveEndpointSelectionPolicy.CommunicationProfile;
        var sdkRequestedMessageSecurityModes = MessageSecurityModeUtilities.FromUAMessageSecurityModes(communicationProfile.MessageSecurityModes);

        var uri = EndpointDescriptor.Url;
        // Same empty-host test as in CreateSdkSession, done before discovery is attempted.
        if (uri != null && uri.HasScheme("opc.tcp") && string.IsNullOrEmpty(uri.Host))
            return UAEngineException.Create(2402, null, uri);

        var discoveryUrl = EndpointDescriptor.UrlString;
        var checks = ClientSessionParameters.EndpointDescriptionChecks.FromUAToolkitEndpointDescriptionChecks();
        var clientServerEngineParameters = ClientEngine.ClientServerEngineParameters;
        // Obsolete policies are allowed only when the engine allows them and the selection policy
        // does not reject them. For example, an engine setting of true with
        // RejectObsoleteSecurityPolicies true gives false.
        var selectEndpointResult = ClientUtils.SelectEndpoint(
            ClientEngine,
            discoveryUrl,
            sdkApplicationConfiguration,
            ClientEngine.SetupSdkTransportChannelForHttpsValidation,
            checks,
            sdkRequestedMessageSecurityModes,
            effectiveEndpointSelectionPolicy.MinimumSecurityLevel,
            communicationProfile.SecurityPolicyUriString,
            communicationProfile.TransportProfileUriString,
            communicationProfile.DataEncodingName,
            communicationProfile.ProtocolName,
            effectiveEndpointSelectionPolicy.RequireAuthentication,
            effectiveEndpointSelectionPolicy.RequireConfidentiality,
            effectiveEndpointSelectionPolicy.RequireIntegrity,
            allowObsoleteSecurityPolicies: clientServerEngineParameters.AllowObsoleteSecurityPolicies &&
                                           !effectiveEndpointSelectionPolicy.RejectObsoleteSecurityPolicies,
            allowNoneSecurityPolicy: clientServerEngineParameters.AllowNoneSecurityPolicy,
            allowEccSecurityPolicies: clientServerEngineParameters.AllowEccSecurityPolicies,
            allowRsaSecurityPolicies: clientServerEngineParameters.AllowRsaSecurityPolicies,
            effectiveEndpointSelectionPolicy.MessageSecurityPreference,
            effectiveEndpointSelectionPolicy.EnforceSameSite,
            effectiveEndpointSelectionPolicy.EnforceSamePort,
            ClientSessionParameters.EndpointSelectionTimeout,
            EngineEventSource
        );
        var selectException = selectEndpointResult.Exception;
        if (selectException != null)
        {
            // Adds the discovery URL to the message, so the failure can be traced to the address
            // that was queried.
            selectException.AddDetail("The error occurred when preselecting an endpoint for discovery URL \"" + discoveryUrl + "\".");
            return selectException;
        }

        var sdkAlternateEndpointDescriptionCollection = selectEndpointResult.SdkEndpointDescriptionCollection;
        var sdkEndpointDescription = selectEndpointResult.SdkEndpointDescription;
        // No endpoint met the policy; the error carries the number of candidates and the selection
        // report.
        if (sdkEndpointDescription is null)
        {
            var endpointsCount = sdkAlternateEndpointDescriptionCollection.Count;
            return UAEngineException.Create(UAToolkitClientResultCode.PreselectionFailed, null, endpointsCount, selectEndpointResult.Report);
        }

        // Binary encoding is chosen when the transport profile's data encoding names include
        // Binary. A null profile URI is looked up as an empty string.
        var useBinaryEncoding = ClientUtils.GetTransportDataEncodingNames(sdkEndpointDescription.TransportProfileUri ?? "").Contains("Binary");
        EngineEventSource?.SessionEndpointPreselected(ClientSession.ConnectSequenceNumber, discoveryUrl,
            sdkEndpointDescription.EndpointUrl ?? "??",
            sdkEndpointDescription.SecurityMode.ToString() ?? "",
            sdkEndpointDescription.SecurityPolicyUri ?? "??",
            sdkEndpointDescription.TransportProfileUri ?? "??",
            useBinaryEncoding);

        // The final true marks this description as preselected.
        endpointDescription = new UAEndpointDescription(sdkAlternateEndpointDescriptionCollection, sdkEndpointDescription, useBinaryEncoding, true);
        return null;
    }

    /// <summary>
    /// Turns the resolved endpoint description into an SDK ConfiguredEndpoint, with an endpoint
    /// configuration built from the application configuration, the operation timeout and the
    /// encoding choice. It wraps the result with the discovery collection and the preselection flag
    /// for Open.
    /// </summary>
    [CanBeNull]
    private System.Exception InnerResolveSdkConfiguredEndpoint(
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [CanBeNull] out UAConfiguredEndpoint configuredEndpoint
    )
    {
        configuredEndpoint = null;

        var exception = ResolveSdkEndpointDescription(sdkApplicationConfiguration, out var endpointDescription);
        if (exception != null)
            return exception;

        var sdkEndpointConfiguration = MakeSdkEndpointConfiguration(sdkApplicationConfiguration, endpointDescription.UseBinaryEncoding);
        var sdkEndpointDescriptionCollection = endpointDescription.SdkEndpointDescriptionCollection;

        // Holds the null value passed as the first ConfiguredEndpoint constructor argument below.
        var sdkConfiguredEndpoint = CreateSdkConfiguredEndpointCollection();

        ConfiguredEndpoint tempSdkConfiguredEndpoint = null;
        ClientEngine.PerformSdkAction(UASdkCallType.Object,
            "ConfiguredEndpoint..ctor", () =>
        {
            tempSdkConfiguredEndpoint = new ConfiguredEndpoint(sdkConfiguredEndpoint, endpointDescription.SdkEndpointDescription);
        });
        // Assigned after construction, so the operation timeout and encoding from
        // MakeSdkEndpointConfiguration take effect.
        tempSdkConfiguredEndpoint.Configuration = sdkEndpointConfiguration;
        configuredEndpoint = new UAConfiguredEndpoint(sdkEndpointDescriptionCollection, tempSdkConfiguredEndpoint, endpointDescription.UseBinaryEncoding, endpointDescription.IsEndpointPreselected);

        return null;
    }

    /// <summary>
    /// Closes the SDK session, always disposes it afterwards, and returns the close failure or
    /// null. CloseAsync is waited on for at most the timeout plus 1000 ms; if it has not finished
    /// by then, a TimeoutException is thrown inside the action and returned. When the call succeeds
    /// but the session recorded a CloseSessionException, that exception is transformed to the host
    /// form and returned.
    /// </summary>
    [CanBeNull]
    private System.Exception InternalClose([NotNull] ToolkitSession sdkSession, int millisecondsTimeout,
        out StatusCode sdkStatusCode)
    {
        StatusCode temporarySdkStatusCode = default;
        var exception = ClientEngine.PerformSdkAction(
            UASdkCallType.Target,
            "Session.CloseAsync",
            diagnostics =>
            {
                diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "timeout = {0}",
                    millisecondsTimeout);
            },
            _ =>
            {
            },
            () =>
            {
                // Add reserve time to the timeout to allow the framework to do its job even if the timeout has been reached.
                var reserveTime = millisecondsTimeout + 1000;
                // For example, a timeout of 5000 ms allows 6000 ms before giving up.
                var statusCodeTask = sdkSession.CloseAsync(millisecondsTimeout);
                // WhenAny(...).Result blocks until the close task or the delay completes first.
                // Nothing cancels the close task when the delay wins.
                if (Task.WhenAny(statusCodeTask, Task.Delay(reserveTime)).Result == statusCodeTask)
                {
                    // Result rethrows a faulted close as AggregateException from inside the
                    // action.
                    temporarySdkStatusCode = statusCodeTask.Result;
                }
                else
                {
                    throw new TimeoutException($"Session.CloseAsync has not completed after {reserveTime} milliseconds.")
                        .SetErrorId("BriviNex.{A89D50E0}");
                }
            }
        );
        // A close error that the session only recorded, without throwing, still reaches the
        // caller.
        if (exception == null && sdkSession.CloseSessionException != null)
            UAServiceExceptionUtilities.TransformSdkExceptionToHost(sdkSession.CloseSessionException,
                UASdkCallType.Target, out exception);

        // On any failure the status code keeps its default value.
        sdkStatusCode = temporarySdkStatusCode;
        // Disposal happens on every path through this method, including the timeout path.
        sdkSession.Dispose();
        return exception;
    }

    /// <summary>
    /// Creates the SDK EndpointConfiguration from the application configuration, then overrides
    /// OperationTimeout from the session parameters and UseBinaryEncoding from the resolved
    /// endpoint.
    /// </summary>
    [NotNull]
    private EndpointConfiguration MakeSdkEndpointConfiguration(
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        bool useBinaryEncoding
    )
    {
        EndpointConfiguration sdkEndpointConfiguration = null;
        ClientEngine.PerformSdkAction(UASdkCallType.Object,
            "static EndpointConfiguration.Create", () =>
        {
            sdkEndpointConfiguration = EndpointConfiguration.Create(sdkApplicationConfiguration);
        });
        sdkEndpointConfiguration.OperationTimeout = ClientSessionParameters.OperationTimeout;
        sdkEndpointConfiguration.UseBinaryEncoding = useBinaryEncoding;
        return sdkEndpointConfiguration;
    }

    /// <summary>
    /// Builds an endpoint description locally from the endpoint descriptor, without discovery,
    /// after refusing any security policy that the engine parameters disallow. Binary encoding is
    /// used unless the data encoding name is XML, compared ignoring case. The synthesized endpoint
    /// is reported in an event that includes the first user token policy's security policy.
    /// </summary>
    [CanBeNull]
    private System.Exception MakeSdkEndpointDescription(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UAEndpointSelectionPolicy effectiveEndpointSelectionPolicy,
        [NotNull] UserIdentityInfo effectiveUserIdentityInfo,
        [CanBeNull] out EndpointDescription sdkEndpointDescription,
        out bool useBinaryEncoding
    )
    {
        sdkEndpointDescription = null;
        useBinaryEncoding = false;

        var securityPolicyUriString = effectiveEndpointSelectionPolicy.CommunicationProfile.SecurityPolicyUriString;
        var clientServerEngineParameters = ClientEngine.ClientServerEngineParameters;
        if (!UASecurityPolicyUtilities2.IsAllowed(
                securityPolicyUriString,
                clientServerEngineParameters.AllowObsoleteSecurityPolicies,
                clientServerEngineParameters.AllowNoneSecurityPolicy,
                clientServerEngineParameters.AllowEccSecurityPolicies,
                clientServerEngineParameters.AllowRsaSecurityPolicies,
                out var reason)
        )
        {
            // The refusal reason from IsAllowed is carried into the exception text.
            return UAEngineException.Create(UAToolkitClientResultCode.ConnectingToDisallowedSecurityPolicy, null, securityPolicyUriString, reason);
        }

        sdkEndpointDescription = EndpointDescriptionUtilities.FromUAEndpointDescriptor(endpointDescriptor, effectiveEndpointSelectionPolicy, effectiveUserIdentityInfo);

        // Only the first user token policy is reported; when there is none, an empty string is
        // reported instead.
        var userTokenPolicy = sdkEndpointDescription.UserIdentityTokens.Count != 0 ? sdkEndpointDescription.UserIdentityTokens[0] : null;

        // "xml" or "XML" gives false, while "Binary", an empty name or a null name gives true.
        useBinaryEncoding = string.Compare(effectiveEndpointSelectionPolicy.CommunicationProfile.DataEncodingName, "XML", StringComparison.OrdinalIgnoreCase) != 0;

        EngineEventSource?.SessionEndpointSynthesized(ClientSession.ConnectSequenceNumber, sdkEndpointDescription.EndpointUrl ?? "??",
            sdkEndpointDescription.SecurityMode.ToString() ?? "",
            sdkEndpointDescription.SecurityPolicyUri ?? "??",
            sdkEndpointDescription.TransportProfileUri ?? "??",
            sdkEndpointDescription.ServerCertificate != null,
            userTokenPolicy?.SecurityPolicyUri ?? "",
            useBinaryEncoding);
        return null;
    }

    /// <summary>
    /// Builds the session name sent to the server by expanding a fixed template. The template uses
    /// the base namespace, a fixed creator alias, the assembly version, the host name, the process
    /// name, the process and app-domain ID, and the connect sequence number. For process 1234 in
    /// app domain 1 with connect number 3, the name ends in (1234);3; in app domain 2 it ends in
    /// (1234:2);3.
    /// </summary>
    [NotNull]
    private string MakeSessionName()
    {
        var type = GetType();
        var fullTypeName = type.FullName;
        var typeName = type.Name;
        var baseNamespace = type.Namespace?.LeftBefore('.');
        var assemblyVersion = type.Assembly.GetName().Version;
        var assemblyVersionText = assemblyVersion?.ToString() ?? "";
        var rawHostName = DnsUtilities.SafeGetHostName() ?? "";
        var canonicalizedHostName = HostNameUtilities.Canonicalize(rawHostName);
        var process = Process.GetCurrentProcess();
        var processName = process.SafeGetProcessName() ?? "";
        var processId = process.Id;
        var appDomainFriendlyName = AppDomain.CurrentDomain.FriendlyName;
        var appDomainId = AppDomain.CurrentDomain.Id;

        // Needed to add process ID back in; otherwise two applications with same name, when queried for endpoints,
        // could get the same session name, and then one of them wouldn't be able to create a session.
        var processAndAppDomainId = FormattableString.Invariant($"{processId}");
        // App domain ID 1 adds no suffix, so most processes show only the process ID.
        if (appDomainId != 1)
            processAndAppDomainId += FormattableString.Invariant($":{appDomainId}");

        var variableParameterResolver = new VariableParameterResolver<object>();
        variableParameterResolver.SetVariable("AppDomainFriendlyName", appDomainFriendlyName);
        variableParameterResolver.SetVariable("AppDomainId", appDomainId);
        variableParameterResolver.SetVariable("CanonicalizedHostName", canonicalizedHostName);
        variableParameterResolver.SetVariable("ConnectSequenceNumber", ClientSession.ConnectSequenceNumber);
        variableParameterResolver.SetVariable("CreatorAlias", "EasyUA");
        variableParameterResolver.SetVariable("CreatorBaseNamespace", baseNamespace);
        variableParameterResolver.SetVariable("CreatorFullName", fullTypeName);
        variableParameterResolver.SetVariable("CreatorName", typeName);
        variableParameterResolver.SetVariable("CreatorVersion", assemblyVersionText);
        variableParameterResolver.SetVariable("HostName", rawHostName);
        variableParameterResolver.SetVariable("ProcessAndAppDomainId", processAndAppDomainId);
        variableParameterResolver.SetVariable("ProcessId", processId);
        variableParameterResolver.SetVariable("ProcessName", processName);
        var macroExpander = new MacroExpander(variableParameterResolver);
        return macroExpander.ExpandString(
            "$(CreatorBaseNamespace).$(CreatorAlias);$(CreatorVersion)@$(HostName)/$(ProcessName)($(ProcessAndAppDomainId));$(ConnectSequenceNumber)");
    }

    /// <summary>
    /// Empty body, so no invariant is actually checked for this class.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Wraps endpoint resolution in a profiling activity named after this method. The activity is
    /// disposed when resolution returns or throws.
    /// </summary>
    [CanBeNull]
    private System.Exception ResolveSdkConfiguredEndpoint(
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [CanBeNull] out UAConfiguredEndpoint configuredEndpoint
    )
    {
        using (ProfilingActivitySource.StartActivity(nameof(ResolveSdkConfiguredEndpoint)))
            return InnerResolveSdkConfiguredEndpoint(sdkApplicationConfiguration, out configuredEndpoint);
    }

    /// <summary>
    /// Sends the identity and locales to the open session through SessionObsolete.UpdateSession as
    /// a Target SDK call, and returns its failure if any.
    /// </summary>
    [CanBeNull]
    private System.Exception UpdateSdkSession(
        [CanBeNull] Opc.Ua.IUserIdentity sdkUserIdentity,
        [CanBeNull] [ItemNotNull] StringCollection preferredLocales
    )
    {
        return ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.UpdateSession", () =>
            SessionObsolete.UpdateSession(_sdkSession, sdkUserIdentity, preferredLocales));
    }

    /// <summary>
    /// Called when the endpoint domain check fails. The processing is handed over to an asynchronous task.
    /// </summary>
    protected virtual void OnEndpointDomainCheckError([NotNull] EndpointDescription endpointDescription,
        [CanBeNull] [ItemNotNull] IList<string> certificateDomains)
    {
        // Runs the domain decision on a separate task, which CreateSdkSession later waits on
        // through FinalizeEndpointDomainCheckError. Only the latest task is kept in the field.
        _endpointDomainCheckErrorTask = Task.Factory.StartNew(() => InternalEndpointDomainCheckError(ClientEngine, endpointDescription, certificateDomains));
    }

    /// <summary>
    /// Accepts the endpoint domain only if AllowEndpointDomainPrompt is set and the user then
    /// agrees. With prompting off, no prompt is shown and the result is false.
    /// </summary>
    private bool FallbackAllowEndpointDomain(
        [NotNull] UAClientEngine clientEngine,
        [NotNull] EndpointDescription sdkEndpointDescription
    )
    {
        return ClientSessionParameters.AllowEndpointDomainPrompt &&
               UserAllowEndpointDomain(clientEngine, sdkEndpointDescription);
    }

    /// <summary>
    /// Returns null when no domain-check error was raised during creation; otherwise it returns the
    /// outcome of waiting for the task.
    /// </summary>
    [CanBeNull]
    private System.Exception FinalizeEndpointDomainCheckError()
    {
        if (_endpointDomainCheckErrorTask != null)
            return EndEndpointDomainCheckError();
        return null;
    }

    /// <summary>
    /// Body of the domain-check task. It returns normally when the fallback accepts the domain;
    /// otherwise it calls SessionShim.DomainCheckError. Any exception that call throws faults the
    /// task, and EndEndpointDomainCheckError returns it.
    /// </summary>
    private void InternalEndpointDomainCheckError(
        [NotNull] UAClientEngine clientEngine,
        [NotNull] EndpointDescription endpointDescription,
        [CanBeNull] [ItemNotNull] IList<string> certificateDomains
    )
    {
        if (FallbackAllowEndpointDomain(clientEngine, endpointDescription))
            return;

        SessionShim.DomainCheckError(endpointDescription, certificateDomains);
    }

    /// <summary>
    /// Asks the user, through the client session, whether to accept the server's certificate
    /// domains for this endpoint. Returns false without asking when the server certificate cannot
    /// be parsed or yields no domain list. The certificate object is disposed on every path.
    /// </summary>
    private bool UserAllowEndpointDomain(
        [NotNull] UAClientEngine clientEngine,
        [NotNull] EndpointDescription sdkEndpointDescription
    )
    {
        var endpointUrl = sdkEndpointDescription.EndpointUrl ?? "";

        PkiCertificate serverPkiCertificate = null;
        try
        {
            var exception = PkiCertificate.TryNew(sdkEndpointDescription.ServerCertificate, out serverPkiCertificate);
            if (exception != null)
                return false;

            if (!CertificateUtilities.GetDomainListFromCertificate(serverPkiCertificate, out var domainList))
                return false;

            // Convert all names to lower-case because it looks better.
            domainList = domainList.Select(s => s.ToLowerInvariant()).ToList();

            // For example, certificate domains HOST1 and Host2.Example appear in the prompt as
            // "host1, host2.example".
            var domainListString = String.Join(", ", domainList);
            // ReSharper disable once InconsistentlySynchronizedField
            var timeout = ((UAClientServerEngineParameters)clientEngine.ClientEngineParameters).UserInteractionParameters.AcceptNotificationTimeout;
            // The acceptance timeout comes from the engine's user interaction parameters and is
            // passed to the prompt together with the certificate.
            return ClientSession.UserAllowEndpointDomain(clientEngine, endpointUrl, domainListString, serverPkiCertificate, true, timeout);
        }
        finally
        {
            serverPkiCertificate?.Dispose();
        }
    }

    /// <summary>
    /// Blocks until the domain-check task finishes. Wait wraps a task fault in AggregateException,
    /// which is returned as is, not unwrapped. It is called only when the task field is non-null.
    /// </summary>
    [CanBeNull]
    private System.Exception EndEndpointDomainCheckError()
    {
        try
        {
            _endpointDomainCheckErrorTask.Wait();
        }
        catch (AggregateException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Drains queued bad KeepAlive notifications and sets ClientSession.SessionException from each
    /// status in turn, so the last entry processed wins. It stops at the first entry from a session
    /// other than the current _sdkSession, leaving any later entries queued. When no session is
    /// open, it leaves the queue untouched.
    /// </summary>
    private void ConsumeSdkKeepAliveQueue()
    {
        var sdkCurrentSession = _sdkSession;
        if (sdkCurrentSession is null)
        {
            BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, System.Diagnostics.TraceEventType.Warning, 0, "Processing KeepAlive, but the SDK session on endpoint URL \"{0}\" is already gone.", EndpointDescriptor.UrlString);
            return;
        }

        // Initialized only because TryDequeue needs an out target; this default value is never
        // read.
        var sdkKeepAliveQueueEntry = default(UAKeepAliveEntry);
        while (true)
        {
            if (!_sdkKeepAliveQueue.TryDequeue(out sdkKeepAliveQueueEntry))
                return; // Loop exit

            var sdkSession = sdkKeepAliveQueueEntry.SdkSession;
            var sdkEventArgs = sdkKeepAliveQueueEntry.SdkKeepAliveEventArgs;

            // Compares references, so an entry raised by an earlier session object, such as one
            // closed before reopening, does not match.
            if (sdkSession != sdkCurrentSession)
            {
                BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, System.Diagnostics.TraceEventType.Warning, 0, "KeepAlive from a discarded SDK session on endpoint URL \"{0}\", throwing away.", EndpointDescriptor.UrlString);
                return;
            }

            // Process the entry
            var sdkServiceResult = sdkEventArgs.Status;
            // Set the exception in session
            ClientSession.SessionException = ClientEngine.CreateServiceException(sdkServiceResult);
        }  // Loop repeat
    }

    /// <summary>
    /// Adds the notification to the bounded queue. On overflow, the event with the queue limit is
    /// raised only while Counters.Increment returns 1 or less.
    /// </summary>
    private void EnqueueSdkKeepAlive(
        [NotNull] ISession sdkSession,
        [NotNull] KeepAliveEventArgs sdkKeepAliveEventArgs
    )
    {
        var isOverflow = _sdkKeepAliveQueue.LossyEnqueue(new UAKeepAliveEntry(sdkSession, sdkKeepAliveEventArgs));
        if (isOverflow)
        {
            var endpointUrl = EndpointDescriptor.UrlString;
            if (Counters.Increment("KeepAliveQueueOverflow") <= 1)
                EngineEventSource?.KeepAliveQueueOverflow(ClientSession.ConnectSequenceNumber, endpointUrl, KeepAliveQueueLimit);
        }
    }

    /// <summary>
    /// Handles a KeepAlive result on the SDK's callback thread. Good results are ignored. A bad
    /// result sets CancelKeepAlive and is queued. The queue is then drained only if no other call
    /// is already inside _sdkKeepAliveRegion; otherwise the entry waits for the current drainer or
    /// for the next bad notification.
    /// </summary>
    private void OnSdkKeepAlive(
        [NotNull] ISession sdkSession,
        [NotNull] KeepAliveEventArgs sdkKeepAliveEventArgs
    )
    {
        var sdkServiceResult = sdkKeepAliveEventArgs.Status;

        var isBad = false;
        // ServiceResult.IsBad runs as an Object SDK call, so its diagnostics record both the
        // status and the outcome.
        ClientEngine.PerformSdkAction(UASdkCallType.Object, "static ServiceResult.IsBad", diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "status = \"{0}\"", sdkServiceResult);
        }, diagnostics =>
        {
            diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "@ = {0}", isBad);
        }, () =>
        {
            isBad = ServiceResult.IsBad(sdkServiceResult);
        });
        if (!isBad)
            return;

        sdkKeepAliveEventArgs.CancelKeepAlive = true;
        EnqueueSdkKeepAlive(sdkSession, sdkKeepAliveEventArgs);

        // Prevent different callbacks to stack up
        using (var enteredRegion = _sdkKeepAliveRegion.Enter())
        {
            // A null region means another call already holds it, so two handlers never drain the
            // queue at the same time.
            if (enteredRegion is null)
            {
                BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, System.Diagnostics.TraceEventType.Warning, 0, "KeepAlive notification from SDK session on endpoint URL \"{0}\" queued, callbacks are stacking.", EndpointDescriptor.UrlString);
                return;
            }
            ConsumeSdkKeepAliveQueue();
        }
    }

    /// <summary>
    /// The KeepAlive handler registered with the SDK. It runs OnSdkKeepAlive inside ClientEngine's
    /// callback envelope, with the status as detail text.
    /// </summary>
    private void Session_KeepAlive([NotNull] ISession sdkSession, [NotNull] KeepAliveEventArgs sdkKeepAliveEventArgs)
    {
        ClientEngine.SdkCallbackEnvelope("Session.KeepAlive", string.Format(CultureInfo.InvariantCulture, "Status = {0}", sdkKeepAliveEventArgs.Status), () =>
            OnSdkKeepAlive(sdkSession, sdkKeepAliveEventArgs));
    }

    // NOTE: This method is called after the SDK session has been constructed.
    private void SetupSdkSessionKeepAlive([NotNull] ToolkitSession sdkSession)
    {
        // The debug interval applies when a debugger is attached.
        var keepAliveInterval = ClientEngine.IsDebuggerAttached()
        ? ClientSessionParameters.KeepAliveIntervalDebug
            : ClientSessionParameters.KeepAliveInterval;
        // The revised timeout granted by the server bounds the interval, not the timeout that was
        // requested.
        var sessionTimeout = sdkSession.SessionTimeout;

        // Ensure that at least one KeepAlive request gets processed before the session times out
        keepAliveInterval = (int)Math.Min(sessionTimeout * 0.25, keepAliveInterval);
        // Worked example: a session timeout of 60000 ms with an interval of 5000 gives min(15000,
        // 5000) = 5000. A timeout of 10000 ms with an interval of 5000 gives 2500. The floor then
        // keeps the interval at 10 ms or more.
        keepAliveInterval = Math.Max(keepAliveInterval, 10);

        sdkSession.KeepAliveInterval = keepAliveInterval;

        _monitorKeepAlive = keepAliveInterval > 0;
        if (_monitorKeepAlive)
        {
            // Stale entries are cleared and a fresh region is created before the handler is
            // attached, so state from an earlier session cannot affect this one.
            _sdkKeepAliveQueue.Clear();
            _sdkKeepAliveRegion = new InterlockedExecutionRegion();
            sdkSession.KeepAlive += Session_KeepAlive;
        }
    }

    /// <summary>
    /// Detaches the KeepAlive handler only if it was attached, and clears the flag so a second
    /// teardown does nothing.
    /// </summary>
    private void TeardownSdkSessionKeepAlive([NotNull] ToolkitSession sdkSession)
    {
        if (_monitorKeepAlive)
        {
            _monitorKeepAlive = false;
            sdkSession.KeepAlive -= Session_KeepAlive;
        }
    }

    /// <summary>
    /// Pairs with TeardownSdkSessionPublishError. In C#, removing a handler that was never added
    /// does nothing, so Close on a session from the failure path is unaffected.
    /// </summary>
    private void SetupSdkSessionPublishError([NotNull] ToolkitSession sdkSession)
    {
        sdkSession.PublishError += Session_PublishError;
    }

    private void TeardownSdkSessionPublishError([NotNull] ToolkitSession sdkSession)
    {
        sdkSession.PublishError -= Session_PublishError;
    }

    /// <summary>
    /// Reports a Publish failure and, for a session-terminating status, sets
    /// ClientSession.SessionException. Nothing happens while the client session is in serialization
    /// mode. The event is raised only while the counter keyed by status code returns 1 or less. The
    /// session exception, however, is set on every terminating occurrence.
    /// </summary>
    private void OnSdkPublishError([NotNull] PublishErrorEventArgs sdkPublishErrorEventArgs)
    {
        // Do not process while in serialization mode (it would go into a canned response)
        if (ClientSession.IsSerialized())
            return;

        var sdkServiceResult = sdkPublishErrorEventArgs.Status;

        // The counter is keyed by the status code as well, so each distinct code can produce its
        // own first event.
        if (Counters.Increment("PublishError", sdkServiceResult.Code) <= 1)
        {
            var code = sdkServiceResult.Code;
            var subscriptionId = sdkPublishErrorEventArgs.SubscriptionId;
            var sequenceNumber = sdkPublishErrorEventArgs.SequenceNumber;
            EngineEventSource?.SessionPublishError(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString,
                code, sdkServiceResult.ToString() ?? "", subscriptionId, sequenceNumber);
        }

        // Let's consider this resulting in session exception (= session close).

        if (IsSessionTerminatingStatusCode(sdkServiceResult.Code))
        {
            // Set the exception in session
            var serviceException = ClientEngine.CreateServiceException(sdkServiceResult);
            // Setting the exception here is what makes a terminating Publish error end the session
            // from the client's point of view.
            ClientSession.SessionException = serviceException;
        }
    }

    /// <summary>
    /// The Publish error handler registered with the SDK. It runs OnSdkPublishError inside
    /// ClientEngine's callback envelope, with the status as detail text.
    /// </summary>
    private void Session_PublishError([NotNull] ISession sdkSession, [NotNull] PublishErrorEventArgs sdkPublishErrorEventArgs)
    {
        ClientEngine.SdkCallbackEnvelope("Session.PublishError", string.Format(CultureInfo.InvariantCulture, "Status = {0}", sdkPublishErrorEventArgs.Status), () => OnSdkPublishError(sdkPublishErrorEventArgs));
    }

    /// <summary>
    /// Calls the identity factory and turns any exception into a return value. The out identity is
    /// null on failure, and also on success when the factory itself returns null.
    /// </summary>
    [CanBeNull]
    internal static System.Exception MakeSdkUserIdentity(
        [CanBeNull] EndpointDescription sdkEndpointDescription,
        [NotNull] Func<EndpointDescription, Opc.Ua.IUserIdentity> sdkUserIdentityFunction,
        [CanBeNull] out Opc.Ua.IUserIdentity sdkUserIdentity
    )
    {
        sdkUserIdentity = null;
        Opc.Ua.IUserIdentity temporarySdkUserIdentity;
        try
        {
            temporarySdkUserIdentity = sdkUserIdentityFunction(sdkEndpointDescription);
        }
        catch (Exception exception)
        {
            return exception;
        }
        sdkUserIdentity = temporarySdkUserIdentity;
        return null;
    }

    /// <summary>
    /// Looks up the token info stored under the selected policy's token profile URI, for example an
    /// empty string for anonymous, and creates the SDK identity from it.
    /// </summary>
    [NotNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(CryptographicException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(Exception))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(NotSupportedException))]
    private static Opc.Ua.IUserIdentity CreateSdkUserIdentity(
        [NotNull] UserIdentityInfo userIdentityInfo,
        [NotNull] TokenInfoPolicy tokenInfoPolicy,
        [NotNull] TokenSelectionPolicy tokenSelectionPolicy
    )
    {
        return UserIdentityUtilities.CreateFromTokenInfo(userIdentityInfo.TokenInfos[tokenInfoPolicy.TokenProfileUriString]);
    }

    /// <summary>
    /// Maps an SDK user token policy to a TokenInfoPolicy keyed by token profile URI. Anonymous
    /// maps to an empty string, user name and certificate tokens map to fixed profile URIs, and
    /// issued tokens map to the policy's issued token type. Any other token type, or a null policy,
    /// yields null. Issuer endpoint URL and security policy URI are copied, with null replaced by
    /// empty strings.
    /// </summary>
    [CanBeNull]
    private static TokenInfoPolicy TokenInfoPolicyFromSdk([CanBeNull] UserTokenPolicy sdkUserTokenPolicy)
    {
        if (sdkUserTokenPolicy is null)
            return null;

        TokenInfoPolicy tokenInfoPolicy = null;
        switch (sdkUserTokenPolicy.TokenType)
        {
            case UserTokenType.Anonymous:
                tokenInfoPolicy = new TokenInfoPolicy("");
                break;
            case UserTokenType.UserName:
                tokenInfoPolicy = new TokenInfoPolicy("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0");
                break;
            case UserTokenType.Certificate:
                tokenInfoPolicy = new TokenInfoPolicy("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0");
                break;
            case UserTokenType.IssuedToken:
                tokenInfoPolicy = new TokenInfoPolicy(sdkUserTokenPolicy.IssuedTokenType ?? "");
                break;
        }
        if (tokenInfoPolicy is null)
            return null;

        tokenInfoPolicy.ServicePrincipalName = sdkUserTokenPolicy.IssuerEndpointUrl ?? "";
        tokenInfoPolicy.SecurityPolicyUriString = sdkUserTokenPolicy.SecurityPolicyUri ?? "";
        return tokenInfoPolicy;
    }

    /// <summary>
    /// Selects the identity for an endpoint and reports the outcome. With no selection it returns
    /// null and raises one of two events, depending on whether the effective identity enables the
    /// anonymous token; an unresolvable effective identity is thrown. With a selection, the event
    /// carries the token type and display name.
    /// </summary>
    [CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(CryptographicException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(Exception))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(NotSupportedException))]
    protected Opc.Ua.IUserIdentity CreateSdkUserIdentity([NotNull] EndpointDescription sdkEndpointDescription)
    {
        var sdkUserIdentity = SelectSdkUserIdentity(sdkEndpointDescription);
        if (sdkUserIdentity is null)
        {
            var exception = GetEffectiveUserIdentity(out var effectiveUserIdentityInfo);
            if (exception != null)
                throw exception;

            if (effectiveUserIdentityInfo.AnonymousTokenInfo.IsEnabled)
                EngineEventSource?.UserIdentityNotAssociated(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString);
            else
                EngineEventSource?.UserIdentityNotAssociatedFallback(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString);
        }
        else
        {
            EngineEventSource?.UserIdentityAssociated(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString,
                sdkUserIdentity.TokenType.ToString() ?? "", sdkUserIdentity.DisplayName ?? "");
        }
        return sdkUserIdentity;
    }

    /// <summary>
    /// Reactivation changes only the identity; locales are passed as null.
    /// </summary>
    [CanBeNull]
    protected System.Exception ReactivateSdkSession([CanBeNull] Opc.Ua.IUserIdentity sdkUserIdentity)
    {
        return UpdateSdkSession(sdkUserIdentity, null);
    }

    /// <summary>
    /// Resolves the effective identity and refuses one that still refers to an alias, returning an
    /// error with the alias name and a null out value.
    /// </summary>
    [CanBeNull]
    private System.Exception GetEffectiveUserIdentity([CanBeNull] out UserIdentityInfo effectiveUserIdentityInfo)
    {
        var exception = ResolveEffectiveUserIdentity(out effectiveUserIdentityInfo);
        if (exception != null)
            return exception;

        if (effectiveUserIdentityInfo.IsAliased)
        {
            exception = new CustomException("The effective OPC UA user identity contains info an unresolved alias, '" + effectiveUserIdentityInfo.AliasName + "'.")
                .SetErrorId("BriviNex.{381963F3}");
            effectiveUserIdentityInfo = null;
            return exception;
        }

        return null;
    }

    /// <summary>
    /// Instance shortcut that passes CreateSdkUserIdentity as the factory, so selection failures
    /// come back as a returned exception.
    /// </summary>
    [CanBeNull]
    private System.Exception MakeSdkUserIdentity(
        [CanBeNull] EndpointDescription sdkEndpointDescription,
        [CanBeNull] out Opc.Ua.IUserIdentity sdkUserIdentity
    )
    {
        return MakeSdkUserIdentity(sdkEndpointDescription, this.CreateSdkUserIdentity, out sdkUserIdentity);
    }

    /// <summary>
    /// Supplies a renewed identity when the SDK asks for one. A request from any session other than
    /// the current one, or for an identity that is null or not an issued token, returns the
    /// identity unchanged. For an issued token, a new identity is created for the session's
    /// configured endpoint description. If that fails, null is returned rather than the old
    /// identity.
    /// </summary>
    [CanBeNull]
    private Opc.Ua.IUserIdentity OnSdkRenewUserIdentity(
        [NotNull] ISession sdkSession,
        [CanBeNull] Opc.Ua.IUserIdentity sdkIdentity
    )
    {
        if (!ReferenceEquals(sdkSession, _sdkSession))
            return sdkIdentity;

        // Only issued tokens are renewed; for any other token type, or no identity, the current
        // identity is returned.
        if (sdkIdentity is null || sdkIdentity.TokenType != UserTokenType.IssuedToken)
            return sdkIdentity;

        if (MakeSdkUserIdentity(sdkSession.ConfiguredEndpoint.Description, out var sdkUserIdentity) != null)
            return null;

        return sdkUserIdentity;
    }

    /// <summary>
    /// Combines the identity resolved by the client session with the parameter default by calling
    /// ClientSessionParameters.UserIdentityInfo.OverrideBy. On failure the out value is null and
    /// the exception is returned.
    /// </summary>
    [CanBeNull]
    private System.Exception ResolveEffectiveUserIdentity([CanBeNull] out UserIdentityInfo effectiveUserIdentityInfo)
    {
        var exception = ClientSession.ResolveUserIdentity(out var userIdentityInfo);
        if (exception != null)
        {
            effectiveUserIdentityInfo = null;
            return exception;
        }

        effectiveUserIdentityInfo = ClientSessionParameters.UserIdentityInfo.OverrideBy(userIdentityInfo);
        return null;
    }

    /// <summary>
    /// Chooses a user token for an endpoint. It converts each SDK token policy, dropping those with
    /// unknown types, asks UserTokenSelectionPolicy to pick one for the effective identity, and
    /// reports the candidates in an event. It returns null for a null policy collection, which
    /// raises no event, and when nothing is selected. Identity resolution errors are thrown.
    /// </summary>
    [CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(CryptographicException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(Exception))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(NotSupportedException))]
    private Opc.Ua.IUserIdentity SelectSdkUserIdentity([NotNull] EndpointDescription sdkEndpointDescription)
    {
        var sdkUserTokenPolicies = sdkEndpointDescription.UserIdentityTokens;
        if (sdkUserTokenPolicies is null)
            return null;

        var tokenInfoPolicies = new List<TokenInfoPolicy>();
        foreach (UserTokenPolicy sdkUserTokenPolicy in sdkUserTokenPolicies)
        {
            var tokenInfoPolicy = TokenInfoPolicyFromSdk(sdkUserTokenPolicy);
            if (tokenInfoPolicy != null)
                tokenInfoPolicies.Add(tokenInfoPolicy);
        }

        var tokenSelectionPolicy = ClientSessionParameters.UserTokenSelectionPolicy;
        var exception = GetEffectiveUserIdentity(out var effectiveUserIdentityInfo);
        if (exception != null)
            throw exception;

        var selected = tokenSelectionPolicy.SelectTokenInfoPolicy(tokenInfoPolicies, effectiveUserIdentityInfo,
            out var candidateReport, out var selectedTokenInfoPolicy);
        var endpointUrl = EndpointDescriptor.UrlString;
        // Only converted policies are counted. An endpoint with one anonymous policy and one of an
        // unknown type reports 1 candidate.
        var candidateCount = tokenInfoPolicies.Count;
        EngineEventSource?.UserTokenSelectionCandidateReport(ClientSession.ConnectSequenceNumber, endpointUrl, candidateCount, candidateReport);
        if (!selected)
            return null;

        return CreateSdkUserIdentity(effectiveUserIdentityInfo, selectedTokenInfoPolicy, tokenSelectionPolicy);
    }

    /// <summary>
    /// SDK callback for identity renewal. It returns the identity that the action assigned, or null
    /// if the action did not assign one.
    /// </summary>
    [CanBeNull]
    private Opc.Ua.IUserIdentity Session_RenewUserIdentity([NotNull] ISession sdkSession, [CanBeNull] Opc.Ua.IUserIdentity sdkIdentity)
    {
        Opc.Ua.IUserIdentity sdkTempIdentity = null;
        ClientEngine.SdkCallbackEnvelope("Session.RenewUserIdentity", string.Format(CultureInfo.InvariantCulture, "Identity = {0}", sdkIdentity), () =>
        {
            sdkTempIdentity = OnSdkRenewUserIdentity(sdkSession, sdkIdentity);
        });
        return sdkTempIdentity;
    }

    /// <summary>
    /// Attaches the renew handler and records that it did, so TeardownSdkSessionIdentity detaches
    /// it on Close.
    /// </summary>
    private void SetupSdkSessionUserIdentity([NotNull] ToolkitSession sdkSession)
    {
        _renewUserIdentity = true;
        if (_renewUserIdentity)
        {
            sdkSession.RenewUserIdentity += Session_RenewUserIdentity;
        }
    }

    /// <summary>
    /// Detaches the renew handler only if the flag shows it was attached, and clears the flag so a
    /// second teardown does nothing.
    /// </summary>
    private void TeardownSdkSessionIdentity([NotNull] ToolkitSession sdkSession)
    {
        if (_renewUserIdentity)
        {
            _renewUserIdentity = false;
            sdkSession.RenewUserIdentity -= Session_RenewUserIdentity;
        }
    }

    /// <summary>
    /// Comparer used by MatchSdkServerEndpointCollection; it is built with all three constructor
    /// flags set to false.
    /// </summary>
    [NotNull]
    private static readonly EndpointDescriptionEqualityComparer CreateSessionEndpointDescriptionEqualityComparer =
        new EndpointDescriptionEqualityComparer(false, false, false);

    /// <summary>
    /// Fixed key under which Open stores the certificate sub-ID in a creation failure's
    /// Exception.Data, so callers can read it back.
    /// </summary>
    internal static readonly Guid CertificateSubIdDataKey = Guid.Parse("FD56F367-2E94-4459-8095-98AACD38F0FE");

    /// <summary>
    /// Fixed key under which Open stores the endpoint's security policy URI in a creation failure's
    /// Exception.Data.
    /// </summary>
    internal static readonly Guid SecurityPolicyUriStringDataKey = Guid.Parse("ECA5C2EE-D5AA-491F-8AE6-E051B97F84AA");
}
