/*
 * Wraps a standard OPC UA SDK client session behind the engine's virtual session interface. Open
 * first resolves an endpoint, either synthesized locally from the endpoint descriptor or
 * preselected through discovery and cached for a validity period. It then builds an SDK configured
 * endpoint, creates the session, and runs post-creation checks on the session id, timeouts,
 * nonces, authentication token, endpoints and signature. Only after those checks pass does it
 * attach keep-alive, publish-error and identity-renewal handlers and store the session in
 * _sdkSession. The service methods each run one SDK call through ClientEngine.PerformSdkAction and
 * return any exception instead of throwing it. Bad keep-alives and session-terminating publish
 * errors are both reported by setting ClientSession.SessionException, and Close detaches the
 * handlers before closing, disposing and clearing the session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Analysis.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.User;
using BriviNex.BaseLib.IdentityModel.User.Extensions;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Persistence;
using BriviNex.BaseLib.Persistence.Extensions;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Examination;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.Analysis;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;


namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Implementation of a server session using the standard UA stack.
    /// </summary>
    internal class UAStandardVirtualSession : UAVirtualSession
    {
        // Max count of queued KeepAlive objects.
        // A significant backlog may indicate a serious and broad application failure that prevents spawning
        // threads. However, backlogs of various sizes can occur for a variety of reasons and we do not want
        // such backlogs to consume huge amounts of memory.
        private const int KeepAliveQueueLimit = 100;

        /// <summary>
        /// Keys under which Open stores the endpoint's certificate sub-id and the configured
        /// security policy URI in the Data dictionary of an exception returned from a failed
        /// session creation, so callers can tell which certificate and policy were in play.
        /// </summary>
        internal static readonly Guid CertificateSubIdDataKey = Guid.Parse("FD56F367-2E94-4459-8095-98AACD38F0FE");
        internal static readonly Guid SecurityPolicyUriStringDataKey = Guid.Parse("ECA5C2EE-D5AA-491F-8AE6-E051B97F84AA");

        /// <summary>
        /// Cache of the last successful endpoint preselection, paired with the tick count at which
        /// it was made; PreselectSdkEndpointDescription reuses it until the configured validity
        /// period has elapsed, and only overwrites it after a new preselection succeeds.
        /// </summary>
        [CanBeNull]
        private UAEndpointDescription _lastPreselectedEndpointDescription;
        // ReSharper disable once InconsistentNaming
        private long _lastPreselectedEndpointDescriptionTick;
        /// <summary>
        /// Configured endpoint of the open session; assigned together with _sdkSession at the end
        /// of Open (or just before the cleanup Close when checks fail) and cleared by Close.
        /// Readers copy it to a local before use.
        /// </summary>
        [CanBeNull]
        private Opc.Ua.ConfiguredEndpoint _sdkConfiguredEndpoint;
        /// <summary>
        /// The live SDK session; null while closed, which is what IsOpen reports. The service
        /// methods dereference it directly inside their SDK actions, so they assume Open has
        /// succeeded.
        /// </summary>
        [CanBeNull]
        private ToolkitSession _sdkSession;
        /// <summary>
        /// Task started by OnEndpointDomainCheckError while Session.Create runs;
        /// FinalizeEndpointDomainCheckError waits on it after creation, and Open resets it to null
        /// once CreateSdkSession returns so a later Open starts without a stale task.
        /// </summary>
        [CanBeNull]
        private Task _endpointDomainCheckErrorTask;
        /// <summary>
        /// Records whether Session_KeepAlive is currently attached, so TeardownSdkSessionKeepAlive
        /// removes the handler at most once per setup.
        /// </summary>
        private bool _monitorKeepAlive;
        /// <summary>
        /// Records whether Session_RenewUserIdentity is attached, so TeardownSdkSessionIdentity
        /// detaches it at most once per setup.
        /// </summary>
        private bool _renewUserIdentity;

        /// <summary>
        /// Predicate for CheckSdkAuthenticationToken: true when an already connected session
        /// carries the same authentication token, compared with the SDK NodeId equality operator.
        /// </summary>
        private static bool IsOffendingSdkAuthenticationToken([NotNull] UAClientSessionInfo sessionInfo,
            [CanBeNull] Opc.Ua.NodeId sdkDisallowedAuthenticationToken)
        {
            return sessionInfo.SdkAuthenticationToken == sdkDisallowedAuthenticationToken;
        }

        /// <summary>
        /// Predicate for CheckSdkSessionId: true when an already connected session reports the same
        /// SDK session id.
        /// </summary>
        private static bool IsOffendingSdkSessionId([NotNull] UAClientSessionInfo sessionInfo,
            [NotNull] Opc.Ua.NodeId sdkDisallowedSessionId)
        {
            return sessionInfo.SdkSessionId == sdkDisallowedSessionId;
        }

        /// <summary>
        /// Predicate for CheckServerNonce comparing nonces byte by byte. A null disallowed nonce
        /// matches only sessions whose nonce is also null; a non-null one never matches a null
        /// nonce. Example: disallowed {01,02} against actual {01,02} gives true, against actual
        /// {01,03} or null gives false.
        /// </summary>
        private static bool IsOffendingSession([NotNull] UAClientSessionInfo sessionInfo, [CanBeNull] byte[] disallowedServerNonce)
        {
            var actualServerNonce = sessionInfo.ServerNonceFromCreateSession;
            if (disallowedServerNonce == null)
                return actualServerNonce == null;
            if (actualServerNonce == null)
                return false;
            return actualServerNonce.SequenceEqual(disallowedServerNonce);
        }

        /// <summary>
        /// Decides whether the endpoints the server returned from CreateSession are the same set as
        /// those found by discovery. Create-session entries are first restricted to the scheme of
        /// the endpoint actually connected, then compared as an unordered set using the shared
        /// comparer.
        /// </summary>
        private static bool MatchSdkServerEndpointCollection(
            // ReSharper disable once ParameterTypeCanBeEnumerable.Local
            [CanBeNull] [ItemCanBeNull]
            IEnumerable<Opc.Ua.EndpointDescription> sdkEndpointDescriptionsFromCreateSession,
            // ReSharper disable once ParameterTypeCanBeEnumerable.Local
            [CanBeNull] [ItemCanBeNull]
            IEnumerable<Opc.Ua.EndpointDescription> sdkEndpointDescriptionsFromDiscovery,
            [CanBeNull] Uri endpointUri)
        {
            // A null create-session collection is treated as empty, so it matches only an empty or
            // null discovery collection.
            IEnumerable<Opc.Ua.EndpointDescription> filteredDescriptions =
                sdkEndpointDescriptionsFromCreateSession ?? Array.Empty<Opc.Ua.EndpointDescription>();

            // Scheme filter: when connecting over opc.tcp, any create-session entries whose URL
            // has another scheme (for example https) are dropped before comparison. Null
            // descriptions or URLs are tested as an empty string.
            if (endpointUri != null)
            {
                var endpointScheme = endpointUri.Scheme;
                filteredDescriptions = filteredDescriptions.Where(
                    description => UriUtilities.HasScheme(description?.EndpointUrl ?? "", endpointScheme));
            }

            // Building a HashSet with the comparer collapses entries the comparer considers equal;
            // SetEquals then ignores order and duplicates on the discovery side, and treats a null
            // discovery collection as empty.
            var set = new HashSet<Opc.Ua.EndpointDescription>(filteredDescriptions,
                CreateSessionEndpointDescriptionEqualityComparer);
            return set.SetEquals(sdkEndpointDescriptionsFromDiscovery ?? Array.Empty<Opc.Ua.EndpointDescription>());
        }

        /// <summary>
        /// Shared comparer used for the create-session versus discovery endpoint match, constructed
        /// with all three of its options off.
        /// </summary>
        [NotNull]
        // ReSharper disable once InconsistentNaming
        private static readonly EndpointDescriptionEqualityComparer CreateSessionEndpointDescriptionEqualityComparer =
            new EndpointDescriptionEqualityComparer(false, false, false);

        /// <summary>
        /// Formats a nonce for event messages as uppercase two-digit hex inside braces, using the
        /// invariant culture. Example: bytes 0x0A, 0xFF become "{0AFF}"; a null array becomes the
        /// text "null".
        /// </summary>
        [NotNull]
        private static string ServerNonceToString([CanBeNull] byte[] serverNonce)
        {
            if (serverNonce == null)
                return "null";
            var stringBuilder = new StringBuilder();
            foreach (var b in serverNonce)
            {
                stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", b);
            }

            return "{" + stringBuilder + "}";
        }

        /// <summary>
        /// Validates the authentication token from CreateSession. A null token is always reported
        /// and throws only when RequireValidAuthenticationToken is set; in either case execution
        /// continues to the duplicate check against other connected sessions on the same endpoint
        /// descriptor.
        /// </summary>
        private void CheckSdkAuthenticationToken([CanBeNull] Opc.Ua.NodeId sdkAuthenticationToken)
        {
            if (sdkAuthenticationToken == null)
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.AuthenticationTokenNull(urlString);
                if (ClientSessionParameters.RequireValidAuthenticationToken)
                    throw UAEngineException.Create(4414, null, urlString);
            }

            // Looks among connected sessions other than this one for one on the same endpoint
            // descriptor with the same token; a match is reported and throws only when
            // RequireUniqueAuthenticationToken is set.
            var offendingSessionInfo = ClientEngine.FindConnectedSessionInfo(ClientSession,
                sessionInfo =>
                    (sessionInfo.EndpointDescriptor == EndpointDescriptor) &&
                    IsOffendingSdkAuthenticationToken(sessionInfo, sdkAuthenticationToken));
            if (offendingSessionInfo != null)
            {
                var urlString = EndpointDescriptor.UrlString;
                // The token may be null at this point if the null check above did not throw, so an
                // empty string is used for the event and exception text.
                var sdkAuthenticationTokenString = sdkAuthenticationToken?.ToString() ?? "";
                EngineEventSource?.AuthenticationTokenDuplicate(urlString, sdkAuthenticationTokenString);
                if (ClientSessionParameters.RequireUniqueAuthenticationToken)
                    throw UAEngineException.Create(4413, null, urlString, sdkAuthenticationTokenString);
            }
        }

        /// <summary>
        /// Reports client software certificates the server rejected in ActivateSession. A count
        /// mismatch between results and certificates is only logged; the loop then walks the
        /// results list, so extra certificates without a result are not examined.
        /// </summary>
        private void CheckSdkClientSoftwareCertificateResults(
            [NotNull] Opc.Ua.StatusCodeCollection sdkResults,
            [NotNull] [ItemCanBeNull] Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfos,
            [NotNull] Opc.Ua.ResponseHeader sdkResponseHeader,
            [NotNull] [ItemCanBeNull] Opc.Ua.SignedSoftwareCertificateCollection sdkCertificates)
        {
            var resultCount = sdkResults.Count;
            var certificateCount = sdkCertificates.Count;
            if (resultCount != certificateCount)
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.ClientSoftwareCertificateIncorrectResultCount(urlString, resultCount, certificateCount);
            }

            for (var index = 0; index < resultCount; index++)
            {
                var result = sdkResults[index];
                if (Opc.Ua.StatusCode.IsBad(result))
                {
                    // ClientBase.GetResult combines the status code at this index with the
                    // matching diagnostic info and the response header's string table into a
                    // ServiceResult, whose long string goes into the rejection event.
                    var serviceResult = Opc.Ua.ClientBase.GetResult(result, index, sdkDiagnosticInfos, sdkResponseHeader);
                    var urlString = EndpointDescriptor.UrlString;
                    var serviceResultLongString = serviceResult.ToLongString();
                    EngineEventSource?.ClientSoftwareCertificateRejectedByServer(urlString, serviceResultLongString,
                        index);
                }
            }
        }

        /// <summary>
        /// Sanity check on negotiated message sizes; it only raises events and never throws.
        /// </summary>
        private void CheckSdkMaxRequestMessageSize(uint maxRequestMessageSize, uint maxResponseMessageSize)
        {
            BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, TraceEventType.Verbose, 0, "CheckSdkMaxRequestMessageSize maxResponseMessageSize: {0}", maxResponseMessageSize);
            BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, TraceEventType.Verbose, 0, "CheckSdkMaxRequestMessageSize maxRequestMessageSize: {0}", maxRequestMessageSize);

            // A zero response size limit means there is nothing to compare with, so the request
            // limit is reported as determined by the server and the ratio check is skipped.
            if (maxResponseMessageSize == 0)
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.MaxRequestMessageSizeDeterminedByServer(urlString, maxRequestMessageSize);
                return;
            }

            // Flags a request limit more than five times the response limit. Example: a response
            // limit of 65536 gives a threshold of 327680, so a request limit of 400000 raises the
            // event while 300000 does not. The multiplication is done in float, so the uint
            // product cannot overflow.
            if (maxRequestMessageSize > maxResponseMessageSize * 5.0f)
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.MaxRequestMessageSizeUnusuallyLargeRelative(urlString, maxRequestMessageSize,
                    maxResponseMessageSize);
            }
        }

        // ReSharper disable once IdentifierTypo
        private void CheckSdkRequestedSessionTimeout(uint millisecondsRequestedSessionTimeout)
        {
            // Logs a requested timeout below 5000 ms; this runs before the session is created and
            // never throws.
            if (millisecondsRequestedSessionTimeout < 5000)
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.RequestedSessionTimeoutUnusuallyShort(urlString, millisecondsRequestedSessionTimeout);
            }

            // 1800000 ms is the half-hour upper bound; a request above it is logged as unusually
            // long.
            if (millisecondsRequestedSessionTimeout > 1800000)
            {
                // Half an hour
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.RequestedSessionTimeoutUnusuallyLong(urlString, millisecondsRequestedSessionTimeout);
            }
        }

        // ReSharper disable once IdentifierTypo
        private void CheckSdkRevisedSessionTimeout(double millisecondsRevisedSessionTimeout,
            uint millisecondsRequestedSessionTimeout)
        {
            // Checks the server's revised session timeout against the requested one. Only falling
            // below ShortestAllowedRevisedSessionTimeout throws; the other branches just raise
            // events.
            var urlString = EndpointDescriptor.UrlString;
            // Any difference at all, larger or smaller, is reported, because the server is free to
            // revise the requested value.
            if (millisecondsRevisedSessionTimeout != millisecondsRequestedSessionTimeout)
                EngineEventSource?.RevisedSessionTimeoutDifferent(urlString, millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout);
            var shortestAllowedRevisedSessionTimeout = ClientSessionParameters.ShortestAllowedRevisedSessionTimeout;
            // The only hard failure in this method: the event is raised first, then an engine
            // exception carrying the revised and minimum values is thrown, which Open turns into a
            // closed session.
            if (millisecondsRevisedSessionTimeout < shortestAllowedRevisedSessionTimeout)
            {
                EngineEventSource?.RevisedSessionTimeoutBelowMinimum(urlString, millisecondsRevisedSessionTimeout, shortestAllowedRevisedSessionTimeout);
                throw UAEngineException.Create(4402, null, urlString, millisecondsRevisedSessionTimeout, shortestAllowedRevisedSessionTimeout);
            }

            // Unlike the minimum check above, a short revised timeout is only logged.
            if (millisecondsRevisedSessionTimeout < 5000)
                EngineEventSource?.RevisedSessionTimeoutUnusuallyShort(urlString, millisecondsRevisedSessionTimeout);

            // Above half an hour the method returns early, so the extended check below is not also
            // reported.
            if (millisecondsRevisedSessionTimeout > 1800000)
            {
                EngineEventSource?.RevisedSessionTimeoutUnusuallyLong(urlString, millisecondsRevisedSessionTimeout);
                return;
            }

            // Flags a revision that is both over 10 s and more than five times the request.
            // Example: requested 60000, revised 600000 exceeds 300000 and is reported; requested
            // 1000, revised 8000 is not, because 8000 is under 10000.
            if (millisecondsRevisedSessionTimeout > 10000 && millisecondsRevisedSessionTimeout > 5 * (float)millisecondsRequestedSessionTimeout)
                EngineEventSource?.RevisedSessionTimeoutUnusuallyExtended(urlString, millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout);
        }

        /// <summary>
        /// Compares the server's CreateSession endpoint list with the discovery list.
        /// </summary>
        private void CheckSdkServerEndpoints([NotNull] [ItemCanBeNull] Opc.Ua.EndpointDescriptionCollection sdkServerEndpoints,
            [CanBeNull] [ItemCanBeNull] Opc.Ua.EndpointDescriptionCollection sdkEndpointsFromDiscovery,
            [NotNull] Opc.Ua.ConfiguredEndpoint sdkConfiguredEndpoint)
        {
            // With no discovery results there is nothing to match against, so the check is
            // skipped.
            if (ReferenceEquals(sdkEndpointsFromDiscovery, null) || sdkEndpointsFromDiscovery.Count == 0)
                return;

            // The endpoint URI of the configured endpoint selects the scheme used to filter the
            // server's list. A mismatch is always reported and throws only when
            // RequireServerEndpointsMatchDiscovery is set.
            if (!MatchSdkServerEndpointCollection(sdkServerEndpoints, sdkEndpointsFromDiscovery,
                sdkConfiguredEndpoint.EndpointUrl))
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.ServerEndpointsDoNotMatchDiscovery(urlString);
                if (ClientSessionParameters.RequireServerEndpointsMatchDiscovery)
                    throw UAEngineException.Create(4415, "Session.RequireServerEndpointsMatchDiscovery", null, urlString);
            }
        }

        // ReSharper disable once ParameterTypeCanBeEnumerable.Local
        private void CheckSdkServerSignature([NotNull] Opc.Ua.SignatureData sdkServerSignature)
        {
            // An empty or missing server signature is reported; it throws only when
            // RequireNonEmptyServerSignature is set.
            var signature = sdkServerSignature.Signature;
            if (signature == null || signature.Length == 0)
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.ServerSignatureEmpty(urlString);
                if (ClientSessionParameters.RequireNonEmptyServerSignature)
                    throw UAEngineException.Create(4411, "Session.RequireNonEmptyServerSignature", null, urlString);
            }
        }

        private void CheckSdkServerSoftwareCertificates(
            [NotNull] [ItemCanBeNull] Opc.Ua.SignedSoftwareCertificateCollection sdkServerSoftwareCertificates,
            [NotNull] [ItemNotNull] List<Opc.Ua.SoftwareCertificate> sdkValidatedSoftwareCertificates,
            [NotNull] [ItemCanBeNull] Opc.Ua.EndpointDescriptionCollection sdkServerEndpoints)
        {
            // Only an empty certificate list is reported, as an event; this check never throws.
            if (sdkServerSoftwareCertificates.Count == 0)
            {
                EngineEventSource?.ServerSoftwareCertificatesEmpty(EndpointDescriptor.UrlString);
            }
        }

        /// <summary>
        /// Runs all post-creation checks in a fixed order. Any UAEngineException thrown here is
        /// caught by Open, which then closes the session. The server nonce is checked twice: once
        /// as returned by CreateSession and once as returned by ActivateSession.
        /// </summary>
        private void CheckSdkSession(
            [NotNull] ToolkitSession sdkSession,
            [CanBeNull] [ItemCanBeNull] Opc.Ua.EndpointDescriptionCollection sdkEndpointDescriptionCollection,
            [NotNull] Opc.Ua.ConfiguredEndpoint sdkConfiguredEndpoint,
            bool updateBeforeConnect,
            uint millisecondsSessionTimeout,
            // ReSharper disable once ParameterTypeCanBeEnumerable.Local
            [CanBeNull] [ItemNotNull] IList<string> preferredLocales)
        {
            // Session-id validation is optional, but once enabled its failures always throw rather
            // than depending on a separate Require flag.
            if (ClientSessionParameters.CheckSessionId)
            {
                CheckSdkSessionId(sdkSession.SessionId);
            }

            // Compares the revised timeout stored on the SDK session with the timeout Open
            // requested.
            CheckSdkRevisedSessionTimeout(sdkSession.SessionTimeout, millisecondsSessionTimeout);
            CheckServerNonce(sdkSession.ServerNonceFromCreateSession, sdkConfiguredEndpoint);
            CheckSdkAuthenticationToken(sdkSession.AuthenticationToken);
            CheckSdkServerEndpoints(sdkSession.ServerEndpoints, sdkEndpointDescriptionCollection,
                sdkConfiguredEndpoint);
            CheckSdkServerSoftwareCertificates(sdkSession.ServerSoftwareCertificates,
                sdkSession.ValidatedSoftwareCertificates, sdkSession.ServerEndpoints);
            CheckSdkServerSignature(sdkSession.ServerSignature);
            CheckSdkMaxRequestMessageSize(sdkSession.GetInternalMaxRequestMessageSize(), sdkSession.MaxResponseMessageSize);
            // Second nonce check, this time for the value returned by ActivateSession, with the
            // same length and uniqueness rules as the first.
            CheckServerNonce(sdkSession.ServerNonceFromActivateSession, sdkConfiguredEndpoint);
            CheckSdkClientSoftwareCertificateResults(sdkSession.ActivateSessionResults,
                sdkSession.ActivateSessionDiagnosticInfos, sdkSession.ActivateSessionResponseHeader,
                sdkSession.ClientSoftwareCertificates);
        }

        /// <summary>
        /// Validates the session id: a missing or null-node id, an empty string identifier, or a
        /// duplicate of another connected session on the same endpoint descriptor all throw
        /// unconditionally.
        /// </summary>
        private void CheckSdkSessionId([CanBeNull] Opc.Ua.NodeId sdkSessionId)
        {
            if ((sdkSessionId == null) || sdkSessionId.IsNullNodeId)
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.SessionIdNull(urlString);
                throw UAEngineException.Create(4406, null, urlString);
            }

            // The cast to string is guarded by the IdType test, so numeric, GUID or opaque
            // identifiers skip this branch.
            if (sdkSessionId.IdType == Opc.Ua.IdType.String && string.IsNullOrEmpty((string)sdkSessionId.Identifier))
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.SessionIdStringEmpty(urlString);
                throw UAEngineException.Create(4407, null, urlString);
            }

            // Duplicate search excludes this client session and is restricted to sessions sharing
            // the same endpoint descriptor.
            var offendingSessionInfo = ClientEngine.FindConnectedSessionInfo(ClientSession,
                sessionInfo =>
                    (sessionInfo.EndpointDescriptor == EndpointDescriptor) && IsOffendingSdkSessionId(sessionInfo, sdkSessionId));
            if (offendingSessionInfo != null)
            {
                var urlString = EndpointDescriptor.UrlString;
                var serverNonceString = sdkSessionId.ToString() ?? "";
                EngineEventSource?.SessionIdDuplicate(urlString, serverNonceString);
                throw UAEngineException.Create(4405, null, urlString, serverNonceString);
            }
        }

        /// <summary>
        /// Validates a server nonce. A null nonce is acceptable when the endpoint uses no message
        /// security; otherwise it is reported and may throw. Non-null nonces are checked for length
        /// and for reuse across connected sessions on the same endpoint descriptor.
        /// </summary>
        private void CheckServerNonce([CanBeNull] byte[] serverNonce,
            [NotNull] Opc.Ua.ConfiguredEndpoint sdkConfiguredEndpoint)
        {
            if (ReferenceEquals(serverNonce, null))
            {
                // The specification says: The serverNonce is used to create response signatures and for authenticated encryption of user identity tokens.
                // ServerNonce shall be unique for each session so that a Client Secret is not reused from another session.
                if (sdkConfiguredEndpoint.Description.SecurityMode != Opc.Ua.MessageSecurityMode.None)
                {
                    var urlString = EndpointDescriptor.UrlString;
                    EngineEventSource?.ServerNonceNull(urlString);
                    if (ClientSessionParameters.RequireValidServerNonce)
                        throw UAEngineException.Create(4408, "Session.RequireValidServerNonce", null, urlString);
                }

                // Nothing further can be checked without a nonce, so the length and duplicate
                // checks are skipped.
                return;
            }

            var serverNonceLength = serverNonce.Length;
            BriviNex.BaseLib.Diagnostics.Extensions.TraceSourceExtension.SafeTraceEvent(UAEngineBase.TraceSource, TraceEventType.Verbose, 0, "ServerNonce.Length: {0}", serverNonceLength);

            // Nonces shorter than 32 bytes are reported. Example: a 16-byte nonce raises
            // ServerNonceTooShort with length 16, and throws only when RequireValidServerNonce is
            // set; otherwise the duplicate check still runs.
            if (serverNonceLength < 32)
            {
                var urlString = EndpointDescriptor.UrlString;
                EngineEventSource?.ServerNonceTooShort(urlString, serverNonceLength);
                if (ClientSessionParameters.RequireValidServerNonce)
                    throw UAEngineException.Create(4409, "Session.RequireValidServerNonce", null, urlString, serverNonceLength);
            }

            // Reuse of the same nonce by another connected session on this endpoint descriptor is
            // reported with its hex form and throws only when RequireUniqueServerNonce is set.
            var offendingSessionInfo = ClientEngine.FindConnectedSessionInfo(ClientSession,
                sessionInfo =>
                    (sessionInfo.EndpointDescriptor == EndpointDescriptor) && IsOffendingSession(sessionInfo, serverNonce));
            if (offendingSessionInfo != null)
            {
                var urlString = EndpointDescriptor.UrlString;
                var serverNonceString = ServerNonceToString(serverNonce);
                EngineEventSource?.ServerNonceDuplicate(urlString, serverNonceString);
                if (ClientSessionParameters.RequireUniqueServerNonce)
                    throw UAEngineException.Create(4410, null, "RequireUniqueServerNonce", urlString, serverNonceString);
            }
        }

        /// <summary>
        /// Bounded queue of bad keep-alive notifications; at KeepAliveQueueLimit entries
        /// LossyEnqueue drops data instead of growing.
        /// </summary>
        [NotNull]
        private readonly ThreadSafeQueue<UAKeepAliveEntry> _sdkKeepAliveQueue = new ThreadSafeQueue<UAKeepAliveEntry>(KeepAliveQueueLimit);
        /// <summary>
        /// Guard that lets only one thread drain the keep-alive queue at a time. It is not readonly
        /// because SetupSdkSessionKeepAlive replaces it for each new session.
        /// </summary>
        [NotNull]
        private InterlockedExecutionRegion _sdkKeepAliveRegion = new InterlockedExecutionRegion();

        /// <summary>
        /// SDK KeepAlive notification argument pair.
        /// </summary>
        private readonly struct UAKeepAliveEntry
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="sdkSession"></param>
            /// <param name="sdkKeepAliveEventArgs"></param>
            public UAKeepAliveEntry([NotNull] Opc.Ua.Client.ISession sdkSession, [NotNull] Opc.Ua.Client.KeepAliveEventArgs sdkKeepAliveEventArgs)
            {
                // Both values are stored as given; the session reference later lets
                // ConsumeSdkKeepAliveQueue recognize entries from a session that has since been
                // replaced.
                SdkSession = sdkSession;
                SdkKeepAliveEventArgs = sdkKeepAliveEventArgs;
            }

            [NotNull]
            public Opc.Ua.Client.KeepAliveEventArgs SdkKeepAliveEventArgs {get; }
            [NotNull]
            public Opc.Ua.Client.ISession SdkSession {get; }

            [UsedImplicitly]
            // ReSharper disable once UnusedMember.Local
            private void ObjectInvariant()
            {
            }
        }

        /// <summary>
        /// Rejects null arguments up front, before the base constructor stores them.
        /// </summary>
        public UAStandardVirtualSession([NotNull] UAClientSessionBase clientSession,
            [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration) :
            base(Check.PassThroughNonNull(clientSession, nameof(clientSession)),
                Check.PassThroughNonNull(sdkApplicationConfiguration, nameof(sdkApplicationConfiguration)))
        {
        }

        /// <summary>
        /// Status codes after which the whole session, not just a subscription, is treated as lost.
        /// OnSdkPublishError uses this list to turn a publish error into a session exception. Any
        /// code not listed here returns false.
        /// </summary>
        internal static bool IsSessionTerminatingStatusCode(uint statusCode)
        {
            return
                (statusCode == (uint)Opc.Ua.StatusCodes.BadSessionClosed) ||
                (statusCode == (uint)Opc.Ua.StatusCodes.BadServerHalted) ||
                (statusCode == (uint)Opc.Ua.StatusCodes.Bad) ||
                (statusCode == (uint)Opc.Ua.StatusCodes.BadCommunicationError) ||
                (statusCode == (uint)Opc.Ua.StatusCodes.BadNotConnected) ||
                (statusCode == (uint)Opc.Ua.StatusCodes.BadSecureChannelClosed) ||
                (statusCode == (uint)Opc.Ua.StatusCodes.BadSessionIdInvalid) ||
                (statusCode == (uint)Opc.Ua.StatusCodes.BadTcpInternalError);
        }

        /// <summary>
        /// Runs the ExtendWithNewTypes extension on the session's encodeable type factory; Open
        /// calls it only after all checks pass, before the session is stored.
        /// </summary>
        private static void SetupSdkSessionEncodeableTypes([NotNull] ToolkitSession sdkSession)
        {
            sdkSession.Factory.ExtendWithNewTypes();
        }

        /// <summary>
        /// Shared post-call validation for service results. It checks result count against request
        /// count, honouring the fewer/more flags, and then checks diagnostic infos against the
        /// request list. Each step is wrapped in a diagnostics scope so failures are attributed to
        /// the SDK object area.
        /// </summary>
        private static void ValidateSdkResponse(
            [CanBeNull] [ItemCanBeNull] IList sdkResultCollection,
            [CanBeNull] [ItemCanBeNull] IList sdkRequestList,
            [CanBeNull] [ItemCanBeNull] Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfoCollection,
            bool allowFewerResponses,
            bool allowMoreResponses)
        {
            // The diagnostics detail is the result count, or empty when the SDK returned no
            // collection.
            using (BriviNex.BaseLib.Diagnostics.Call.Diagnostics(AreaSwitches.SdkObject, "ClientBase.ValidateResponse", sdkResultCollection == null ? "" : string.Format(CultureInfo.CurrentCulture, "Count = {0}", sdkResultCollection.Count)))
            {
                ClientBaseShim.ValidateResponse(sdkResultCollection, sdkRequestList, allowFewerResponses,
                    allowMoreResponses);
            }

            using (BriviNex.BaseLib.Diagnostics.Call.Diagnostics(AreaSwitches.SdkObject, "ClientBase.ValidateDiagnosticInfos", sdkDiagnosticInfoCollection == null ? "" : string.Format(CultureInfo.CurrentCulture, "Count = {0}", sdkDiagnosticInfoCollection.Count)))
            {
                ClientBaseShim.ValidateDiagnosticInfos(sdkDiagnosticInfoCollection, sdkRequestList);
            }
        }

        /// <summary>
        /// Derives the communication profile from the configured endpoint's description, returning
        /// null while the session is closed or the description is missing.
        /// </summary>
        public override UACommunicationProfile CommunicationProfile
        {
            get
            {
                // The field is copied once because Close can null it concurrently between the
                // check and the use.
                var sdkConfiguredEndpoint = _sdkConfiguredEndpoint;  // Thread safety
                if (sdkConfiguredEndpoint == null)
                    return null;
                var sdkEndpointDescription = sdkConfiguredEndpoint.Description;
                if (sdkEndpointDescription == null)
                    return null;
                return sdkEndpointDescription.ToUACommunicationProfile();
            }
        }

        /// <summary>
        /// Null while closed, since the SDK session is the owner of the default subscription.
        /// </summary>
        public override Opc.Ua.Client.Subscription DefaultSdkSubscription => _sdkSession?.DefaultSubscription;

        public override bool IsOpen => _sdkSession != null;

        /// <summary>
        /// Falls back to a shared empty namespace table while closed, so callers always get a table
        /// rather than null.
        /// </summary>
        public override Opc.Ua.NamespaceTable SdkNamespaceUris => 
            _sdkSession != null
                ? _sdkSession.NamespaceUris
                : EmptySdkNamespaceTable;

        public override Opc.Ua.NodeId SdkSessionId => _sdkSession?.SessionId;

        // ReSharper disable once InconsistentNaming
        public override void AddSubscription(Opc.Ua.Client.Subscription sdkSubscription)
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            ClientEngine.PerformSdkAction(UASdkCallType.Object, "Session.AddSubscription", () => _sdkSession.AddSubscription(sdkSubscription));
            TraceSource.SafeTraceEvent(TraceEventType.Information, 0,
                "SDK subscription added (Id {0}).", sdkSubscription.Id);
        }

        /// <summary>
        /// Browse service. The out parameters cannot be assigned inside a lambda, so results go
        /// through locals captured by the PerformSdkAction delegates and are copied out afterwards.
        /// The first delegate records the request count before the call; the second records the
        /// result count after it.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ Browse(Opc.Ua.RequestHeader sdkRequestHeader,
            Opc.Ua.ViewDescription sdkViewDescription, uint requestedMaxReferencesPerNode,
            Opc.Ua.BrowseDescriptionCollection sdkBrowseDescriptionCollection,
            out Opc.Ua.ResponseHeader sdkResponseHeader,
            out Opc.Ua.BrowseResultCollection sdkBrowseResultCollection,
            out Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfoCollection)
        {
            Opc.Ua.ResponseHeader temporarySdkResponseHeader = null;
            Opc.Ua.BrowseResultCollection sdkResults = null;
            Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfos = null;
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Browse",
                diagnostics => { diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkBrowseDescriptionCollection.Count); },
                diagnostics => { diagnostics.Details = sdkResults == null ? "" : string.Format(CultureInfo.InvariantCulture, "results.Count = {0}", sdkResults.Count); },
                () =>
                {
                    // Validation runs inside the SDK action, so a count mismatch comes back as the
                    // returned exception instead of escaping as a throw.
                    temporarySdkResponseHeader = _sdkSession.Browse(sdkRequestHeader, sdkViewDescription,
                        requestedMaxReferencesPerNode,
                        sdkBrowseDescriptionCollection, out sdkResults, out sdkDiagnosticInfos);
                    ClientBaseShim.ValidateResponse(sdkResults, sdkBrowseDescriptionCollection);
                    ClientBaseShim.ValidateDiagnosticInfos(sdkDiagnosticInfos, sdkBrowseDescriptionCollection);
                });
            // Out values are assigned even on failure; they hold whatever the SDK produced before
            // the error, possibly null.
            sdkResponseHeader = temporarySdkResponseHeader;
            sdkBrowseResultCollection = sdkResults;
            sdkDiagnosticInfoCollection = sdkDiagnosticInfos;

            // On failure the exception is enriched with the endpoint configuration before being
            // returned.
            if (exception != null)
                AddDataToException(exception);

            return exception;
        }

        /// <summary>
        /// BrowseNext service, following the Browse pattern; results and diagnostics are validated
        /// against the continuation point collection.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ BrowseNext(Opc.Ua.RequestHeader sdkRequestHeader,
            bool releaseContinuationPoints,
            Opc.Ua.ByteStringCollection sdkContinuationPointCollection,
            out Opc.Ua.ResponseHeader sdkResponseHeader,
            out Opc.Ua.BrowseResultCollection sdkBrowseResultCollection,
            out Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfoCollection)
        {
            Opc.Ua.ResponseHeader temporarySdkResponseHeader = null;
            Opc.Ua.BrowseResultCollection sdkResults = null;
            Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfos = null;
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.BrowseNext",
                diagnostics => { diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkContinuationPointCollection.Count); },
                diagnostics => { diagnostics.Details = sdkResults == null ? "" : string.Format(CultureInfo.InvariantCulture, "results.Count = {0}", sdkResults.Count); },
                () =>
                {
                    temporarySdkResponseHeader = _sdkSession.BrowseNext(sdkRequestHeader,
                        releaseContinuationPoints,
                        sdkContinuationPointCollection, out sdkResults, out sdkDiagnosticInfos);
                    ClientBaseShim.ValidateResponse(sdkResults, sdkContinuationPointCollection);
                    ClientBaseShim.ValidateDiagnosticInfos(sdkDiagnosticInfos, sdkContinuationPointCollection);
                });
            sdkResponseHeader = temporarySdkResponseHeader;
            sdkBrowseResultCollection = sdkResults;
            sdkDiagnosticInfoCollection = sdkDiagnosticInfos;

            if (exception != null)
                AddDataToException(exception);

            return exception;
        }

        /// <summary>
        /// Call service, using the PerformSdkAction overload that takes a fixed detail string.
        /// Result and diagnostic counts must match the request count exactly.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ Call(Opc.Ua.RequestHeader sdkRequestHeader,
            Opc.Ua.CallMethodRequestCollection sdkCallMethodRequestCollection,
            out Opc.Ua.ResponseHeader sdkResponseHeader,
            out Opc.Ua.CallMethodResultCollection sdkCallMethodResultCollection,
            out Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfoCollection)
        {
            Opc.Ua.ResponseHeader temporarySdkResponseHeader = null;
            Opc.Ua.CallMethodResultCollection sdkResults = null;
            Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfos = null;
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Call",
                string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkCallMethodRequestCollection.Count),
                () =>
                {
                    temporarySdkResponseHeader = _sdkSession.Call(sdkRequestHeader, sdkCallMethodRequestCollection,
                        out sdkResults, out sdkDiagnosticInfos);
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
        /// Closes the SDK session with the given timeout (-1 is passed by Open's cleanup path) and
        /// returns any failure instead of throwing.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ Close(int millisecondsTimeout,
            out Opc.Ua.StatusCode sdkStatusCode)
        {
            // Important: First, detatch the session from event handlers. Otherwise, a KeepAlive event might arrive and might cause problems in the SDK closing process.
            var tempSdkSession = _sdkSession;
            // All three handlers are detached from the same captured session before Session.Close,
            // matching the reason stated above.
            TeardownSdkSessionIdentity(tempSdkSession);
            TeardownSdkSessionKeepAlive(tempSdkSession);
            TeardownSdkSessionPublishError(tempSdkSession);

            Opc.Ua.StatusCode temporarySdkStatusCode = default;
            // The diagnostics show the timeout; the status code returned by Session.Close is
            // captured through a local because out parameters cannot be set inside lambdas.
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Close",
                diagnostics =>
                {
                    diagnostics.Details = string.Format(CultureInfo.InvariantCulture, @"timeout = {0}",
                        millisecondsTimeout);
                },
                diagnostics =>
                {
                },
                () => { temporarySdkStatusCode = tempSdkSession.Close(millisecondsTimeout); });
            // The SDK session can record a close failure without throwing; when the call itself
            // succeeded, that recorded exception is converted into a host exception so it is still
            // reported.
            if ((exception == null) && (tempSdkSession.CloseSessionException != null))
            {
                UAServiceExceptionUtilities.TransformSdkExceptionToHost(tempSdkSession.CloseSessionException,
                    UASdkCallType.Target, out exception);
            }
            sdkStatusCode = temporarySdkStatusCode;

            if (exception != null)
                AddDataToException(exception);

            // Disposal and field clearing happen whether or not closing failed, so afterwards
            // IsOpen reports false and the properties fall back to their closed values.
            tempSdkSession.Dispose();
            _sdkSession = null;
            _sdkConfiguredEndpoint = null;

            return exception;
        }

        /// <summary>
        /// Snapshots this client session together with the current SDK session; other sessions'
        /// duplicate checks compare against such snapshots.
        /// </summary>
        public override UAClientSessionInfo CreateClientSessionInfo(UAClientSessionBase clientSession)
        {
            return new UAClientSessionInfo(clientSession, _sdkSession);
        }

        /// <summary>
        /// Opens the session and returns an exception instead of throwing on failure. Endpoint
        /// resolution, creation and checks run in that order; the handlers are attached and the
        /// fields assigned only when everything succeeds.
        /// </summary>
        public override Exception Open()
        {
            // Resolving yields both the SDK configured endpoint and the discovery collection that
            // CheckSdkServerEndpoints needs later.
            var resolveSdkConfiguredEndpointException =
                ResolveSdkConfiguredEndpoint(SdkApplicationConfiguration, out var configuredEndpoint);
            if (resolveSdkConfiguredEndpointException != null)
                return resolveSdkConfiguredEndpointException;

            var sdkConfiguredEndpoint = configuredEndpoint.SdkConfiguredEndpoint;

            // Forbid some things that we cannot realistically provide support for, due to limitations of the underlying UA stack.
            if (EndpointDescriptor.CertificateAcceptancePolicy != null &&
                !EndpointDescriptor.CertificateAcceptancePolicy.Equals(ClientEngine.ClientEngineParameters.CertificateAcceptancePolicy))
            {
                // An endpoint-specific acceptance policy that differs from the engine-wide one is
                // refused rather than silently ignored.
                return new NotSupportedException("Setting an OPC UA certificate acceptance policy specific to an endpoint is not supported, as it cannot be reliably implemented due to limitations of the underlying UA stack. You can set the certificate acceptance policy globally.").SetErrorId("BriviNex.{903FA943}");
            }

            // These parameter values are passed through to Session.Create and into the creation
            // diagnostics.
            var updateBeforeConnect = ClientSessionParameters.UpdateEndpointBeforeConnect;
            var checkDomain = ClientSessionParameters.CheckEndpointDomain;
            var sessionName = MakeSessionName();
            // With a debugger attached, the debug timeout is used so that stopping at breakpoints
            // does not let the server expire the session.
            var millisecondsSessionTimeout =
                (uint)(ClientEngine.IsDebuggerAttached()
                    ? ClientSessionParameters.SessionTimeoutDebug
                    : ClientSessionParameters.SessionTimeout);

            // The identity is supplied as a callback because the SDK decides it per endpoint
            // description during creation and activation.
            Func<Opc.Ua.EndpointDescription, Opc.Ua.IUserIdentity> sdkUserIdentityFunction = CreateSdkUserIdentity;
            var preferredLocales = CreatePreferredLocales();

            // Only logs unusual values; it never prevents the creation below.
            CheckSdkRequestedSessionTimeout(millisecondsSessionTimeout);

            var exception = CreateSdkSession(SdkApplicationConfiguration, sdkConfiguredEndpoint, updateBeforeConnect, checkDomain, sessionName,
                millisecondsSessionTimeout,
                sdkUserIdentityFunction, preferredLocales, out var tempSdkSession);

            // Any domain-check task started during this creation has already been awaited inside
            // CreateSdkSession.
            _endpointDomainCheckErrorTask = null;

            if (exception != null)
            {
                // Tags the creation failure with the certificate sub-id and the security policy
                // URI, using the static data keys.
                exception.Data[CertificateSubIdDataKey] = EndpointDescriptor.CertificateSubId;
                exception.Data[SecurityPolicyUriStringDataKey] = sdkConfiguredEndpoint.Description.SecurityPolicyUri;
                return exception;
            }

            try
            {
                // The checks may throw UAEngineException; the caught branch below handles that.
                CheckSdkSession(tempSdkSession, configuredEndpoint.SdkEndpointDescriptionCollection, sdkConfiguredEndpoint, updateBeforeConnect,
                    millisecondsSessionTimeout, preferredLocales);
            }
            catch (UAEngineException engineException)
            {
                // These checks can fail.
                // The SDK session does not close then automatically, so close it manually.
                _sdkSession = tempSdkSession;
                // The fields are set temporarily only so that Close can find and dispose the
                // half-opened session; Close then clears them again.
                _sdkConfiguredEndpoint = sdkConfiguredEndpoint;
                Close(-1, out _);
                return engineException;
            }

            // Deferred initializations.
            tempSdkSession.ReturnDiagnostics = ClientSessionParameters.DiagnosticsMasks;
            // Deferred setup runs only after the checks pass. The session becomes visible through
            // _sdkSession last, after its handlers are attached.
            SetupSdkSessionEncodeableTypes(tempSdkSession);
            SetupSdkSessionPublishError(tempSdkSession);
            SetupSdkSessionUserIdentity(tempSdkSession);
            SetupSdkSessionKeepAlive(tempSdkSession);

            _sdkSession = tempSdkSession;
            _sdkConfiguredEndpoint = sdkConfiguredEndpoint;
            return null;
        }

        /// <summary>
        /// Re-activates the existing SDK session with a freshly chosen user identity, returning any
        /// failure.
        /// </summary>
        public override Exception Reactivate()
        {
            Opc.Ua.IUserIdentity sdkUserIdentity = null;
            Exception exception = null;
            try
            {
                // CreateSdkUserIdentity reports problems by throwing, so the exception is caught
                // here and returned, and the update is skipped.
                sdkUserIdentity = CreateSdkUserIdentity(_sdkConfiguredEndpoint.Description);
            }
            catch (Exception e)
            {
                // ReSharper disable once RedundantAssignment
                exception = e;
            }

            if (exception == null)
                exception = ReactivateSdkSession(sdkUserIdentity);
            return exception;
        }

        /// <summary>
        /// Read service. Call timing is switched on in the before-call diagnostics and copied out
        /// of the after-call diagnostics as callTime. Fewer results than requests are tolerated in
        /// validation, unlike the other services.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ Read(Opc.Ua.RequestHeader sdkRequestHeader,
            double maxAge, Opc.Ua.TimestampsToReturn sdkTimestampsToReturn,
            Opc.Ua.ReadValueIdCollection sdkReadValueIdCollection,
            out Opc.Ua.ResponseHeader sdkResponseHeader,
            out Opc.Ua.DataValueCollection sdkDataValueCollection,
            out Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfoCollection,
            out TimeSpan callTime)
        {
            Opc.Ua.DataValueCollection sdkResults = null;
            Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfos = null;
            Opc.Ua.ResponseHeader temporarySdkResponseHeader = null;
            TimeSpan temporaryCallTime = TimeSpan.Zero;
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Read",
                diagnostics =>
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
                    temporarySdkResponseHeader = _sdkSession.Read(sdkRequestHeader, maxAge, sdkTimestampsToReturn,
                            sdkReadValueIdCollection, out sdkResults, out sdkDiagnosticInfos);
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
        /// RegisterNodes service; the registered ids must match the input count exactly, and there
        /// are no diagnostic infos to validate.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ RegisterNodes(Opc.Ua.RequestHeader sdkRequestHeader,
            Opc.Ua.NodeIdCollection sdkInputNodeIdCollection,
            out Opc.Ua.ResponseHeader sdkResponseHeader,
            out Opc.Ua.NodeIdCollection sdkOutputNodeIdCollection)
        {
            Opc.Ua.NodeIdCollection sdkRegisteredNodeIds = null;
            Opc.Ua.ResponseHeader temporarySdkResponseHeader = null;
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.RegisterNodes",
                diagnostics =>
                {
                    diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", sdkInputNodeIdCollection.Count);
                },
                diagnostics =>
                {
                },
                () =>
                {
                    temporarySdkResponseHeader = 
                        _sdkSession.RegisterNodes(sdkRequestHeader, sdkInputNodeIdCollection, out sdkRegisteredNodeIds);
                    ValidateSdkResponse(sdkRegisteredNodeIds, sdkInputNodeIdCollection, null, false, false);
                });
            sdkResponseHeader = temporarySdkResponseHeader;
            sdkOutputNodeIdCollection = sdkRegisteredNodeIds;

            if (exception != null)
                AddDataToException(exception);

            return exception;
        }

        /// <summary>
        /// Removes a subscription from the SDK session. Failure is traced as a warning, and the
        /// engine event is raised only the first time the SubscriptionRemoveFailure counter is
        /// incremented.
        /// </summary>
        public override void RemoveSubscription(Opc.Ua.Client.Subscription sdkSubscription)
        {
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.RemoveSubscription",
                diagnostics =>
                {
                    diagnostics.Details = string.Format(CultureInfo.InvariantCulture, @"subscription.Id = {0}",
                        sdkSubscription.Id);
                },
                diagnostics =>
                {
                },
                () =>
                {
                    _sdkSession.RemoveSubscription(sdkSubscription);
                });
            if (exception == null)
            {
                TraceSource.SafeTraceEvent(TraceEventType.Information, 0,
                    "SDK subscription (Id {0}) remove success.", sdkSubscription.Id);
            }
            else
            {
                TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                    "SDK subscription (Id {0}) remove failure: {1}.", sdkSubscription.Id, exception.Message);
                // The counter keeps repeated removal failures from flooding the event source; only
                // the first increment raises the event.
                if (Counters.Increment("SubscriptionRemoveFailure") <= 1)
                {
                    var connectSequenceNumber = ClientSession.ConnectSequenceNumber;
                    var urlString = EndpointDescriptor.UrlString;
                    // ReSharper disable once ConvertConditionalTernaryToNullCoalescing
                    var messageString = exception.Message ?? "";
                    EngineEventSource?.SubscriptionRemoveFailure(connectSequenceNumber, urlString, messageString);
                }
            }
        }

        /// <summary>
        /// TranslateBrowsePathsToNodeIds service; results and diagnostics must match the number of
        /// browse paths exactly.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ TranslateBrowsePathsToNodeIds(Opc.Ua.RequestHeader sdkRequestHeader,
            Opc.Ua.BrowsePathCollection sdkBrowsePathCollection,
            out Opc.Ua.ResponseHeader sdkResponseHeader,
            out Opc.Ua.BrowsePathResultCollection sdkBrowsePathResultCollection,
            out Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfoCollection)
        {
            Opc.Ua.BrowsePathResultCollection sdkResults = null;
            Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfos = null;
            Opc.Ua.ResponseHeader temporarySdkResponseHeader = null;
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.TranslateBrowsePathsToNodeIds",
                string.Format(CultureInfo.CurrentCulture, "Count = {0}", sdkBrowsePathCollection.Count),
                () =>
                {
                    temporarySdkResponseHeader = _sdkSession.TranslateBrowsePathsToNodeIds(sdkRequestHeader,
                        sdkBrowsePathCollection, out sdkResults, out sdkDiagnosticInfos);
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
        /// UnregisterNodes service; the SDK call returns no result collection here, so there is
        /// nothing to validate.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ UnregisterNodes(Opc.Ua.RequestHeader sdkRequestHeader,
            Opc.Ua.NodeIdCollection nodesToUnregister)
        {
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.UnregisterNodes",
                diagnostics =>
                {
                    diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "Count = {0}", nodesToUnregister.Count);
                },
                diagnostics =>
                {
                },
                () =>
                {
                    _sdkSession.UnregisterNodes(sdkRequestHeader, nodesToUnregister);
                });

            if (exception != null)
                AddDataToException(exception);

            return exception;
        }

        /// <summary>
        /// Write service; one status code per write value is required, with no fewer or extra
        /// results allowed.
        /// </summary>
        public override Exception /*FaultException<ServiceFault>*/ Write(Opc.Ua.RequestHeader sdkRequestHeader,
            Opc.Ua.WriteValueCollection sdkWriteValueCollection,
            out Opc.Ua.ResponseHeader sdkResponseHeader,
            out Opc.Ua.StatusCodeCollection sdkStatusCodeCollection,
            out Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfoCollection)
        {
            Opc.Ua.StatusCodeCollection sdkResults = null;
            Opc.Ua.DiagnosticInfoCollection sdkDiagnosticInfos = null;
            Opc.Ua.ResponseHeader temporarySdkResponseHeader = null;
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Write",
                string.Format(CultureInfo.CurrentCulture, "Count = {0}", sdkWriteValueCollection.Count),
                () =>
                {
                    temporarySdkResponseHeader = _sdkSession
                        .Write(sdkRequestHeader, sdkWriteValueCollection, out sdkResults, out sdkDiagnosticInfos);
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
        /// Returns a preselected endpoint, reusing the cached one while TickCountUtilities reports
        /// that PreselectedEndpointValidityPeriod has not passed since it was stored. A failed
        /// preselection returns its exception and leaves the cache untouched.
        /// </summary>
        [CanBeNull]
        protected Exception PreselectSdkEndpointDescription([NotNull] UAEndpointSelectionPolicy effectiveEndpointSelectionPolicy,
            [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] out UAEndpointDescription endpointDescription)
        {
            // Re-use the last endpoint descriptor given some time. Make the selection again after a while.
            var tickCount = Timing.GetTickCount64();
            // The cache is used only when something was stored and its validity interval is still
            // running at the current tick count.
            if ((_lastPreselectedEndpointDescription != null) &&
                !BriviNex.BaseLib.Threading.TickCountUtilities.IsIntervalOver(_lastPreselectedEndpointDescriptionTick,
                    ClientSessionParameters.PreselectedEndpointValidityPeriod, tickCount))
            {
                endpointDescription = _lastPreselectedEndpointDescription;
                return null;
            }

            var exception = InnerPreselectSdkEndpointDescription(effectiveEndpointSelectionPolicy, sdkApplicationConfiguration, out endpointDescription);
            if (exception != null)
                return exception;

            // The cache and its timestamp are refreshed only after a successful preselection,
            // using the tick count taken before the selection started.
            _lastPreselectedEndpointDescription = endpointDescription;
            _lastPreselectedEndpointDescriptionTick = tickCount;
            return null;
        }

        /// <summary>
        /// Produces the endpoint description that Open connects to. Policy analysis errors stop
        /// resolution, warnings are only reported, and then either a discovery-based preselection
        /// or a locally synthesized description is chosen.
        /// </summary>
        [CanBeNull]
        protected virtual Exception ResolveSdkEndpointDescription([NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] out UAEndpointDescription endpointDescription)
        {
            endpointDescription = null;

            // Catch any syntax/analysis issues with specified attributes
            var effectiveEndpointSelectionPolicy = EffectiveEndpointSelectionPolicy;
            // Only diagnostics with Error default severity go into the exception report, formatted
            // as an unordered list.
            if (UAEndpointSelectionPolicyValueAnalyzer.Instance.HasErrors(effectiveEndpointSelectionPolicy))
            {
                var diagnosticsReport = StringUtilities.UnorderedList(UAEndpointSelectionPolicyValueAnalyzer.Instance.Analyze(effectiveEndpointSelectionPolicy)
                    .Where(diagnostic => diagnostic.Descriptor.DefaultSeverity == GenericDiagnosticSeverity.Error)
                    .Select(diagnostic => diagnostic.ToString()));
                return UAEngineException.Create(4418, null, diagnosticsReport);
            }

            // Warnings are collected the same way but only raised as an event; resolution
            // continues.
            if (UAEndpointSelectionPolicyValueAnalyzer.Instance.HasWarning(effectiveEndpointSelectionPolicy))
            {
                var diagnosticsReport = StringUtilities.UnorderedList(UAEndpointSelectionPolicyValueAnalyzer.Instance.Analyze(effectiveEndpointSelectionPolicy)
                    .Where(diagnostic => diagnostic.Descriptor.DefaultSeverity == GenericDiagnosticSeverity.Warning)
                    .Select(diagnostic => diagnostic.ToString()));
                // ReSharper disable once ExplicitCallerInfoArgument
                EngineEventSource?.SessionEndpointSelectionPolicyWarnings(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString, diagnosticsReport);
            }

            // The effective identity is needed both for the preselection decision and for
            // synthesizing the description.
            var exception = GetEffectiveUserIdentity(out var effectiveUserIdentity);
            if (exception != null)
                return exception;

            // Discovery is used when the parameters force it or when the descriptor reports that
            // this policy and identity demand it; otherwise no network round trip is made.
            if (ClientSessionParameters.AlwaysPreselectEndpoint || EndpointDescriptor.DemandsPreselection(
                    effectiveEndpointSelectionPolicy, effectiveUserIdentity))
            {
                return PreselectSdkEndpointDescription(effectiveEndpointSelectionPolicy, sdkApplicationConfiguration, out endpointDescription);
            }

            // Builds the description locally from the descriptor and policy, which can fail if the
            // security policy is not allowed.
            exception = MakeSdkEndpointDescription(EndpointDescriptor, effectiveEndpointSelectionPolicy,
                effectiveUserIdentity, out var sdkEndpointDescription, out var useBinaryEncoding);
            if (exception != null)
                return exception;

            // A locally built description has an empty discovery collection, for which
            // CheckSdkServerEndpoints skips the match check.
            endpointDescription = new UAEndpointDescription(new Opc.Ua.EndpointDescriptionCollection(),
                sdkEndpointDescription, useBinaryEncoding, false);
            return null;
        }

        #region Internal properties and methods

        /// <summary>
        /// EasyUA engine event source.
        /// </summary>
        [CanBeNull]
        protected internal UAClientEngineEventSource EngineEventSource => ClientEngine.EventSource;

        /// <summary>
        /// Attaches the configured endpoint's configuration, wrapped as an extension object, to a
        /// returned exception. It is skipped while closed.
        /// </summary>
        private void AddDataToException([NotNull]Exception exception)
        {
            // The field is read once, since Close can clear it concurrently.
            var sdkEndpointConfiguration = _sdkConfiguredEndpoint?.Configuration;  // Thread safety
            if (sdkEndpointConfiguration != null)
                exception.Data["Session.SdkConfiguredEndpoint.Configuration"] = new UAExtensionObject(sdkEndpointConfiguration);
        }

        /// <summary>
        /// Returns null when no locale id is configured, otherwise a one-element list. Example:
        /// LocaleId "de-DE" gives ["de-DE"].
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        private IList<string> CreatePreferredLocales()
        {
            var localeId = ClientSessionParameters.LocaleId;
            if (string.IsNullOrEmpty(localeId))
                return null;
            return new[] { localeId };
        }

        /// <summary>
        /// The ConfiguredEndpoint constructor receives this null collection, which makes it assign
        /// a new configuration of its own.
        /// </summary>
        [CanBeNull]
        private Opc.Ua.ConfiguredEndpointCollection CreateSdkConfiguredEndpointCollection()
        {
            // Return null so that the ConfiguredEndpoint constructor will assign a new configuration.
            return null;
        }

        /// <summary>
        /// Creates and connects the SDK session, returning an exception on failure. It selects the
        /// application instance certificate for secured policies, calls Session.Create with the
        /// identity, certificate-examination and transport callbacks, adds explanatory details to
        /// common failures, and finally awaits any endpoint domain check started during creation.
        /// </summary>
        [CanBeNull]
        private Exception CreateSdkSession(
            [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] Opc.Ua.ConfiguredEndpoint sdkConfiguredEndpoint,
            bool updateBeforeConnect,
            bool checkDomain,
            [NotNull] string sessionName,
            uint requestedSessionTimeout,
            [NotNull] Func<Opc.Ua.EndpointDescription, Opc.Ua.IUserIdentity> sdkUserIdentityFunction,
            [CanBeNull] [ItemNotNull] IList<string> preferredLocales,
            [CanBeNull] out ToolkitSession sdkSession)
        {
            sdkSession = null;
            ToolkitSession tempSdkSession = null;

            // Test if endpoint is requiring an uri with host
            var opcTcpEndpointUri = sdkConfiguredEndpoint.EndpointUrl;
            // An opc.tcp URL without a host cannot be connected, so it is rejected before any SDK
            // work.
            if (opcTcpEndpointUri.HasScheme("opc.tcp") && string.IsNullOrEmpty(opcTcpEndpointUri.Host))
                return UAEngineException.Create(4419, null, opcTcpEndpointUri);

            var sdkEndpointDescription = sdkConfiguredEndpoint.Description;
            var securityPolicyUri = sdkEndpointDescription.SecurityPolicyUri;
            Opc.Ua.CertificateIdentifier sdkApplicationCertificateIdentifier = null;
            Opc.Ua.ICertificatePasswordProvider sdkCertificatePasswordProvider = null;
            // Only non-None security policies need an application instance certificate; with the
            // None policy both the identifier and the password provider stay null.
            if (securityPolicyUri != "http://opcfoundation.org/UA/SecurityPolicy#None")
            {
                var certificateSubId = EndpointDescriptor.CertificateSubId;
                var selectOwnSdkCertificateIdentifierException = UACertificateUtilities.SelectOwnSdkCertificateIdentifier(
                    (name, action) => ClientEngine.PerformSdkAction(UASdkCallType.Environment, name, action),
                    sdkApplicationConfiguration,
                    certificateSubId, securityPolicyUri, ClientEngine.ApplicationState,
                    out sdkApplicationCertificateIdentifier);
                // Failure is judged by the missing identifier rather than by the exception; the
                // selection exception, possibly null, becomes the inner exception.
                if (sdkApplicationCertificateIdentifier == null)
                    return UAEngineException.Create(4421, selectOwnSdkCertificateIdentifierException, certificateSubId, securityPolicyUri);

                sdkCertificatePasswordProvider = ClientEngine.GetSdkCertificatePasswordProvider(
                    certificateSubId, sdkApplicationCertificateIdentifier);
            }
            // Session.Create runs synchronously through .Result inside the SDK action, so creation
            // errors surface through PerformSdkAction as the returned exception.
            var e = ClientEngine.PerformSdkAction(
                UASdkCallType.Target, @"static Session.Create",
                diagnostics =>
                {
                    diagnostics.Details = string.Format(CultureInfo.InvariantCulture, @"endpoint: ""{0}"", updateBeforeConnect: {1}, checkDomain: {2}, sessionName: ""{3}"", millisecondsSessionTimeout: {4}, preferredLocales: {5}", sdkConfiguredEndpoint, updateBeforeConnect, checkDomain, sessionName, requestedSessionTimeout, preferredLocales);
                },
                diagnostics =>
                {
                    diagnostics.Details = string.Format(CultureInfo.InvariantCulture, @"@ = {0}", tempSdkSession);
                },
                () =>
                {
                    tempSdkSession = ToolkitSession.Create(sdkApplicationConfiguration, sdkConfiguredEndpoint,
                            updateBeforeConnect, checkDomain, sessionName, requestedSessionTimeout,
                            sdkUserIdentityFunction, preferredLocales,
                            OnEndpointDomainCheckError,
                            shim =>
                            {
                                // Callback given the session shim: the instance certificate it
                                // uses is examined, and errors or warnings are reported as events
                                // without stopping the open.
                                var sdkInstanceCertificate = shim.GetInternalInstanceCertificate();
                                if (sdkInstanceCertificate != null)
                                {
                                    var result = new PkiCertificateInfoExaminer(new PkiCertificateInfo(
                                        new PkiCertificate(sdkInstanceCertificate)), true).ExamineAndSummarize();
                                    // Error severity takes precedence, so a certificate with both
                                    // errors and warnings raises only the error event.
                                    if (result.Severity >= GenericExaminationElementSeverity.Error)
                                        EngineEventSource?.SessionOpeningWithCertificateErrors(sdkEndpointDescription.EndpointUrl ?? "??", result.Brief);
                                    else if (result.Severity >= GenericExaminationElementSeverity.Warning)
                                        EngineEventSource?.SessionOpeningWithCertificateWarnings(sdkEndpointDescription.EndpointUrl ?? "??", result.Brief);
                                }
                            },
                            (sdkApplicationConfiguration, sdkTransportChannel) =>
                                ClientEngine.SetupSdkTransportChannelForHttpsValidation(sdkApplicationConfiguration, sdkTransportChannel),
                            sdkApplicationCertificateIdentifier, sdkCertificatePasswordProvider,
                            ClientSession).Result;
                });
            // Failures are enriched here with extra details or replaced by a more specific engine
            // exception, then returned.
            if (e != null)
            {
                // Try to transform some common exceptions.
                if (e is UAEngineException uaEngineException)
                {
                    if (uaEngineException.InnerException is UAServiceException innerServiceException)
                    {
                        // Invalid-timestamp failures get a hint about clock differences between
                        // client and server.
                        if (innerServiceException.ServiceResult.StatusCode.CodeBits == UACodeBits.BadInvalidTimestamp)
                            e.AddDetail("This error can occur when the client and server clock times are substantially different.");

                        // The stack trace of the inner service exception identifies where the
                        // failure happened: signing with an X.509 user identity token, or
                        // validating the ActivateSession response.
                        var stringStackTrace = innerServiceException.StackTrace;
                        if (stringStackTrace != null)
                        {
                            if (stringStackTrace.Contains(@"Opc.Ua.SecurityPolicies.Sign(", StringComparison.Ordinal)
                                && stringStackTrace.Contains(@"Opc.Ua.X509IdentityToken.Sign(", StringComparison.Ordinal))
                            {
                                e.AddDetail("The client has generated this error when signing data with user identity token.");
                            }
                            if (stringStackTrace.Contains(@"Opc.Ua.ClientBase.ValidateResponse(", StringComparison.Ordinal)
                                && stringStackTrace.Contains(@"Opc.Ua.SessionClient.ActivateSession(", StringComparison.Ordinal))
                            {
                                e.AddDetail("This error was encountered while calling the ActivateSession service.");
                            }
                        }

                        // The event list gathered on the calling thread is searched for the
                        // underlying first-chance exception and the SDK trace message.
                        var eventList = uaEngineException.FindGatheringThreadEventList();

                        // For one specific error id, an invalid-password cryptographic failure
                        // plus the SDK trace about a private key failing to import is turned into
                        // a dedicated engine exception naming the certificate subject from the
                        // trace arguments.
                        if (innerServiceException.GetErrorId() == "BriviNex.{18C56AA9}")
                        {
                            if (eventList?.OfType<FirstChanceExceptionEventArgs>().FirstOrDefault()?.Exception
                                is CryptographicException cryptographicException && cryptographicException.IsInvalidPasswordError())
                            {
                                if (eventList.OfType<Opc.Ua.TraceEventArgs>()
                                    .FirstOrDefault(o => o.Format ==
                                                         "The private key for the certificate with subject {0} failed to import.")
                                    is { } traceEventArgs)
                                {
                                    var arguments = traceEventArgs.Arguments;
                                    var firstArgument = arguments?.FirstOrDefault();
                                    var subject = firstArgument as string;
                                    // The original exception is kept as the inner exception; the
                                    // subject is null if the first trace argument is not a string.
                                    e = UAEngineException.Create(4420, e, subject);
                                }
                            }
                        }
                    }
                }
                else if (e is UAServiceException uaServiceException)
                {
                    // Attempt to transform the UA stack's exception into a descriptive exception.
                    var text = uaServiceException.ServiceResult.Description ?? string.Empty;
                    // Service exceptions are recognized by the start of their description text,
                    // compared ordinally.
                    const string sha1ErrorText = "SHA1 signed certificates are not trusted";
                    if (text.StartsWith(sha1ErrorText, StringComparison.Ordinal))
                    {
                        e.AddDetail("The component can be configured to allow SHA1 signed certificates if deemed necessary.");
                    }
                    else if (text.StartsWith("Certificate doesn't meet minimum key length requirement", StringComparison.Ordinal))
                    {
                        // The hint quotes the minimum key size from the effective acceptance
                        // policy for this endpoint.
                        var minimumCertificateKeySize = EffectiveCertificateAcceptancePolicy.MinimumCertificateKeySize;
                        e.AddDetail($"The minimum certificate key length is configurable, and is effectively {minimumCertificateKeySize} bits for this endpoint.");
                    }
                }
                return e;
            }

            // A domain check running in the background may still reject the endpoint after
            // creation succeeded; in that case the new session is closed, disposed and not handed
            // out.
            e = FinalizeEndpointDomainCheckError();
            if (e != null)
            {
                ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.Close",
                    () => { tempSdkSession.Close(-1); });
                tempSdkSession.Dispose();
                return e;
            }

            // The out parameter is set only on full success, so callers see null whenever an
            // exception is returned.
            sdkSession = tempSdkSession;
            return null;
        }

        /// <summary>
        /// Runs discovery on the descriptor's URL and chooses one endpoint according to the
        /// selection policy and the engine's security-policy permissions. The chosen description is
        /// wrapped together with the full discovery list and marked as preselected.
        /// </summary>
        [CanBeNull]
        private Exception InnerPreselectSdkEndpointDescription([NotNull] UAEndpointSelectionPolicy effectiveEndpointSelectionPolicy, [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] out UAEndpointDescription endpointDescription)
        {
            endpointDescription = null;

            var uaCommunicationProfile = effectiveEndpointSelectionPolicy.CommunicationProfile;

            // The policy's message security modes are converted to the SDK's representation for
            // filtering.
            var reducedMessageSecurityModes = MessageSecurityModeUtilities.FromUAMessageSecurityModes(uaCommunicationProfile.MessageSecurityModes);

            var discoveryUrl = EndpointDescriptor.Url;
            // A discovery URL using opc.tcp but lacking a host is rejected before any network
            // call.
            if (discoveryUrl != null && discoveryUrl.HasScheme("opc.tcp") && String.IsNullOrEmpty(discoveryUrl.Host))
            {
                return UAEngineException.Create(2402, null, discoveryUrl);
            }

            var discoveryUrlString = EndpointDescriptor.UrlString;
            var endpointDescriptionChecks = EndpointDescriptionChecksUtilities.FromUAToolkitEndpointDescriptionChecks(ClientSessionParameters.EndpointDescriptionChecks);

            var clientServerEngineParameters = ClientEngine.ClientServerEngineParameters;
            // Obsolete policies are permitted only when the engine allows them and the selection
            // policy does not reject them; ECC and RSA permissions come straight from the engine
            // parameters.
            var selectEndpointResult = ClientUtils.SelectEndpoint(ClientEngine, discoveryUrlString, sdkApplicationConfiguration,
                    (sdkApplicationConfiguration, sdkTransportChannel) => ClientEngine.SetupSdkTransportChannelForHttpsValidation(sdkApplicationConfiguration, sdkTransportChannel), 
                    endpointDescriptionChecks,
                    reducedMessageSecurityModes, effectiveEndpointSelectionPolicy.MinimumSecurityLevel,
                    uaCommunicationProfile.SecurityPolicyUriString, uaCommunicationProfile.TransportProfileUriString,
                    uaCommunicationProfile.DataEncodingName, uaCommunicationProfile.ProtocolName,
                    effectiveEndpointSelectionPolicy.RequireAuthentication,
                    effectiveEndpointSelectionPolicy.RequireConfidentiality,
                    effectiveEndpointSelectionPolicy.RequireIntegrity,
                    clientServerEngineParameters.AllowObsoleteSecurityPolicies && !effectiveEndpointSelectionPolicy.RejectObsoleteSecurityPolicies,
                    clientServerEngineParameters.AllowEccSecurityPolicies, clientServerEngineParameters.AllowRsaSecurityPolicies,
                    effectiveEndpointSelectionPolicy.MessageSecurityPreference, effectiveEndpointSelectionPolicy.EnforceSameSite,
                    effectiveEndpointSelectionPolicy.EnforceSamePort,
                    ClientSessionParameters.EndpointSelectionTimeout,
                    EngineEventSource);


            // The discovery URL is appended to the selection failure for context.
            var exception = selectEndpointResult.Exception;
            if (exception != null)
            {
                // Add more details to the exception.
                exception.AddDetail("The error occurred when preselecting an endpoint for discovery URL \"" + discoveryUrlString + "\".");
                return exception;
            }

            var tempSdkEndpointDescriptionCollection = selectEndpointResult.SdkEndpointDescriptionCollection;
            var tempSdkEndpointDescription = selectEndpointResult.SdkEndpointDescription;
            // No endpoint satisfying the policy was found; the exception carries how many
            // endpoints discovery returned and the selection report.
            if (tempSdkEndpointDescription == null)
            {
                var connectionCount = tempSdkEndpointDescriptionCollection.Count;
                return UAEngineException.Create(4403, null, connectionCount, selectEndpointResult.Report);
            }

            // Binary encoding is used when the transport profile's encoding names include
            // "Binary"; a null profile URI is looked up as an empty string.
            var useBinaryEncoding =
                ClientUtils.GetTransportDataEncodingNames(tempSdkEndpointDescription.TransportProfileUri ?? "").Contains("Binary");

            EngineEventSource?.SessionEndpointPreselected(ClientSession.ConnectSequenceNumber, discoveryUrlString,
                tempSdkEndpointDescription.EndpointUrl ?? "??",
                tempSdkEndpointDescription.SecurityMode.ToString() ?? "",
                tempSdkEndpointDescription.SecurityPolicyUri ?? "??",
                tempSdkEndpointDescription.TransportProfileUri ?? "??",
                useBinaryEncoding);

            // The last argument marks the description as preselected, as opposed to synthesized
            // locally.
            endpointDescription = new UAEndpointDescription(
                tempSdkEndpointDescriptionCollection,
                tempSdkEndpointDescription, useBinaryEncoding, true);
            return null;
        }

        /// <summary>
        /// Turns the resolved endpoint description into an SDK configured endpoint carrying an
        /// endpoint configuration, keeping the discovery collection and flags alongside it.
        /// </summary>
        [CanBeNull]
        private Exception InnerResolveSdkConfiguredEndpoint([NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] out UAConfiguredEndpoint configuredEndpoint)
        {
            configuredEndpoint = null;

            var exception = ResolveSdkEndpointDescription(sdkApplicationConfiguration, out var endpointDescription);
            if (exception != null)
                return exception;

            // The endpoint configuration depends on the chosen encoding, so it is built after
            // resolution.
            var sdkEndpointConfiguration = MakeSdkEndpointConfiguration(sdkApplicationConfiguration, endpointDescription.UseBinaryEncoding);

            var sdkConfiguredEndpointCollection = CreateSdkConfiguredEndpointCollection();
            Opc.Ua.ConfiguredEndpoint tempSdkConfiguredEndpoint = null;
            // The result of PerformSdkAction is not inspected here; the configured endpoint is
            // used directly afterwards.
            ClientEngine.PerformSdkAction(UASdkCallType.Object, "ConfiguredEndpoint..ctor",
                () =>
                {
                    tempSdkConfiguredEndpoint = new Opc.Ua.ConfiguredEndpoint(sdkConfiguredEndpointCollection, endpointDescription.SdkEndpointDescription);
                });
            // The constructor assigned its own configuration; it is replaced with one carrying
            // this session's operation timeout and encoding.
            tempSdkConfiguredEndpoint.Configuration = sdkEndpointConfiguration;

            configuredEndpoint = new UAConfiguredEndpoint(endpointDescription.SdkEndpointDescriptionCollection, tempSdkConfiguredEndpoint,
                endpointDescription.UseBinaryEncoding, endpointDescription.IsEndpointPreselected);
            return null;
        }

        /// <summary>
        /// Builds the SDK endpoint configuration from the application configuration, then overrides
        /// the operation timeout and the binary-encoding flag.
        /// </summary>
        [NotNull]
        private Opc.Ua.EndpointConfiguration MakeSdkEndpointConfiguration([NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
            bool useBinaryEncoding)
        {
            Opc.Ua.EndpointConfiguration sdkEndpointConfiguration = null;
            ClientEngine.PerformSdkAction(UASdkCallType.Object, "static EndpointConfiguration.Create",
                () =>
                {
                    // NOTE: Timeout here has no relation to SessionTimeout in the Session.Create constructor! EndpointConfiguration.OperationTimeout is timeout for client calls, UAStandardVirtualSession.SessionTimeout is for subscriptions.
                    sdkEndpointConfiguration = Opc.Ua.EndpointConfiguration.Create(sdkApplicationConfiguration);
                });
            sdkEndpointConfiguration.OperationTimeout = ClientSessionParameters.OperationTimeout;
            sdkEndpointConfiguration.UseBinaryEncoding = useBinaryEncoding;
            return sdkEndpointConfiguration;
        }

        // ReSharper disable once InconsistentNaming
        [CanBeNull]
        private Exception MakeSdkEndpointDescription(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UAEndpointSelectionPolicy effectiveEndpointSelectionPolicy,
            [NotNull] UserIdentity effectiveUserIdentity,
            [CanBeNull] out Opc.Ua.EndpointDescription sdkEndpointDescription,
            out bool useBinaryEncoding)
        {
            // Synthesizes an SDK endpoint description from the descriptor without discovery. The
            // security policy is first checked against the engine's obsolete, ECC and RSA
            // permissions.
            sdkEndpointDescription = null;
            useBinaryEncoding = false;

            // Check whether the security policy is permitted by the engine parameters.
            var securityPolicyUriString = effectiveEndpointSelectionPolicy.CommunicationProfile.SecurityPolicyUriString;
            var clientServerEngineParameters = ClientEngine.ClientServerEngineParameters;
            // A policy not allowed by the engine yields an exception carrying the policy URI and
            // the reason given by the utility.
            if (!UASecurityPolicyUtilities.IsAllowed(securityPolicyUriString,
                clientServerEngineParameters.AllowObsoleteSecurityPolicies,
                clientServerEngineParameters.AllowEccSecurityPolicies,
                clientServerEngineParameters.AllowRsaSecurityPolicies,
                out var notAllowedReason))
            {
                return UAEngineException.Create(4422, null, securityPolicyUriString, notAllowedReason);
            }

            // Create it.
            var tempSdkEndpointDescription =
                BriviNex.EasyOpc.UA.Sdk.Utilities.EndpointDescriptionUtilities.FromUAEndpointDescriptor(endpointDescriptor, effectiveEndpointSelectionPolicy,
                    effectiveUserIdentity);

            // The first user token policy, if any, is used only to report its security policy in
            // the event.
            var tempSdkUserTokenPolicy =
                tempSdkEndpointDescription.UserIdentityTokens.Count != 0 ? tempSdkEndpointDescription.UserIdentityTokens[0] : null;

            // Binary encoding is chosen for every encoding name except "XML", matched
            // case-insensitively. Example: "xml" gives false, while "Binary" or an empty name
            // gives true.
            useBinaryEncoding = string.Compare(
                effectiveEndpointSelectionPolicy.CommunicationProfile.DataEncodingName, "XML", StringComparison.OrdinalIgnoreCase) != 0;

            EngineEventSource?.SessionEndpointSynthesized(ClientSession.ConnectSequenceNumber,
                tempSdkEndpointDescription.EndpointUrl ?? "??",
                tempSdkEndpointDescription.SecurityMode.ToString() ?? "",
                tempSdkEndpointDescription.SecurityPolicyUri ?? "??",
                tempSdkEndpointDescription.TransportProfileUri ?? "??",
                tempSdkEndpointDescription.ServerCertificate != null,
                tempSdkUserTokenPolicy?.SecurityPolicyUri ?? "",
                useBinaryEncoding);

            // The out value is set only on success, so failures return with a null description.
            sdkEndpointDescription = tempSdkEndpointDescription;
            return null;
        }

        /// <summary>
        /// Builds the session name shown to the server from the creator's namespace, version, host,
        /// process and connect sequence number, by expanding a macro template.
        /// </summary>
        [NotNull]
        private string MakeSessionName()
        {
            var type = GetType();
            var typeFullName = type.FullName;
            var typeName = type.Name;
            // ReSharper disable once PossibleNullReferenceException
            var typeBaseNamespace = type.Namespace?.LeftBefore('.');
            var assemblyVersion = type.Assembly.GetName().Version;
            var assemblyVersionString = assemblyVersion?.ToString() ?? "";
            var hostName = DnsUtilities.SafeGetHostName() ?? "";
            var canonicalizedHostName = HostNameUtilities.Canonicalize(hostName);
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            var processName = currentProcess.SafeGetProcessName() ?? "";
            var processId = currentProcess.Id;
            // ReSharper disable once PossibleNullReferenceException
            var appDomainFriendlyName = AppDomain.CurrentDomain.FriendlyName;
            // ReSharper disable once PossibleNullReferenceException
            int appDomainId = AppDomain.CurrentDomain.Id;
            // The app-domain id is appended only when it is not 1. Example: process 4321 in domain
            // 1 gives "4321", while in domain 3 it gives "4321:3".
            var processAndAppDomainId = FormattableString.Invariant($"{processId}");
            if (appDomainId != 1)
                processAndAppDomainId += FormattableString.Invariant($":{appDomainId}");
            VariableParameterResolver<object> parameterResolver = new VariableParameterResolver<object>();
            parameterResolver.SetVariable("AppDomainFriendlyName", appDomainFriendlyName);
            parameterResolver.SetVariable("AppDomainId", appDomainId);
            parameterResolver.SetVariable("CanonicalizedHostName", canonicalizedHostName);
            parameterResolver.SetVariable("ConnectSequenceNumber", ClientSession.ConnectSequenceNumber);
            parameterResolver.SetVariable("CreatorAlias", "EasyUA");
            parameterResolver.SetVariable("CreatorBaseNamespace", typeBaseNamespace);
            parameterResolver.SetVariable("CreatorFullName", typeFullName);
            parameterResolver.SetVariable("CreatorName", typeName);
            parameterResolver.SetVariable("CreatorVersion", assemblyVersionString);
            parameterResolver.SetVariable("HostName", hostName);
            parameterResolver.SetVariable("ProcessAndAppDomainId", processAndAppDomainId);
            parameterResolver.SetVariable("ProcessId", processId);
            parameterResolver.SetVariable("ProcessName", processName);
            // The template joins the creator, version, host, process name with its id, and connect
            // sequence number; a variable that resolves to empty, such as an unknown host name,
            // leaves its slot empty.
            return new MacroExpander(parameterResolver).ExpandString(
                "$(CreatorBaseNamespace).$(CreatorAlias);$(CreatorVersion)@$(HostName)/$(ProcessName)($(ProcessAndAppDomainId));$(ConnectSequenceNumber)");
        }

        // ReSharper disable once UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Wraps endpoint resolution in a profiling activity so its duration is recorded
        /// separately.
        /// </summary>
        [CanBeNull]
        private Exception ResolveSdkConfiguredEndpoint([NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] out UAConfiguredEndpoint configuredEndpoint)
        {
            using (ProfilingActivitySource.StartActivity("ResolveSdkConfiguredEndpoint", ActivityKind.Internal))
            {
                return InnerResolveSdkConfiguredEndpoint(sdkApplicationConfiguration, out configuredEndpoint);
            }
        }

        // ReSharper disable once MethodReturnValueOfTypeExceptionIsSometimesNotNull
        [CanBeNull]
        private Exception UpdateSdkSession([CanBeNull] Opc.Ua.IUserIdentity sdkUserIdentity,
            [CanBeNull] [ItemNotNull] Opc.Ua.StringCollection preferredLocales)
        {
            // Runs UpdateSession on the live session inside an SDK action and returns any failure;
            // null locales are passed through as given.
            return
                ClientEngine.PerformSdkAction(UASdkCallType.Target, "Session.UpdateSession",
                    () => { _sdkSession.UpdateSession(sdkUserIdentity, preferredLocales); });
        }

        /// <summary>
        /// Invoked by Session.Create when the endpoint's domain does not match the certificate. The
        /// decision runs on a separate task, which CreateSdkSession later awaits through
        /// FinalizeEndpointDomainCheckError.
        /// </summary>
        protected virtual void OnEndpointDomainCheckError([NotNull] Opc.Ua.EndpointDescription endpointDescription,
            // ReSharper disable once ParameterTypeCanBeEnumerable.Local
            [CanBeNull] [ItemNotNull] IList<string> certificateDomains)
        {
            _endpointDomainCheckErrorTask = Task.Factory.StartNew(() => InternalEndpointDomainCheckError(ClientEngine, endpointDescription, certificateDomains));
        }

        /// <summary>
        /// The user is asked only when prompting is enabled in the session parameters; otherwise
        /// the result is false.
        /// </summary>
        private bool FallbackAllowEndpointDomain([NotNull] UAClientEngine clientEngine, [NotNull] Opc.Ua.EndpointDescription sdkEndpointDescription)
        {
            return ClientSessionParameters.AllowEndpointDomainPrompt && UserAllowEndpointDomain(clientEngine, sdkEndpointDescription);
        }

        [CanBeNull]
        private Exception FinalizeEndpointDomainCheckError()
        {
            // With no task started during creation, no domain problem was reported.
            if (_endpointDomainCheckErrorTask is not null)
            {
                return EndEndpointDomainCheckError();
            }
            return null;
        }

        /// <summary>
        /// Body of the domain-check task: if the user accepts the domain it returns quietly;
        /// otherwise SessionShim.DomainCheckError handles the mismatch, and anything it throws
        /// surfaces from Wait as an AggregateException.
        /// </summary>
        private void InternalEndpointDomainCheckError([NotNull] UAClientEngine clientEngine, [NotNull] Opc.Ua.EndpointDescription endpointDescription,
            // ReSharper disable once ParameterTypeCanBeEnumerable.Local
            [CanBeNull] [ItemNotNull] IList<string> certificateDomains)
        {
            if (FallbackAllowEndpointDomain(clientEngine, endpointDescription))
                return;
            SessionShim.DomainCheckError(endpointDescription, certificateDomains);
        }

        /// <summary>
        /// Prompts the user about a domain mismatch using the server certificate from the endpoint
        /// description. A certificate that cannot be parsed, or one with no domain list, counts as
        /// refusal.
        /// </summary>
        private bool UserAllowEndpointDomain([NotNull] UAClientEngine clientEngine, [NotNull] Opc.Ua.EndpointDescription sdkEndpointDescription)
        {
            var endpointUrl = sdkEndpointDescription.EndpointUrl ?? "";

            PkiCertificate tempPkiCertificate = null;
            try
            {
                // TryNew returns an exception object on failure, so a non-null result means the
                // certificate could not be loaded.
                if (PkiCertificate.TryNew(sdkEndpointDescription.ServerCertificate, out tempPkiCertificate) != null)
                    return false;

                if (!CertificateUtilities.GetDomainListFromCertificate(tempPkiCertificate, out var certificateDomains))
                    return false;

                // NOTE: Domain names can, obviously, be stored in a case-insensitive form in certificates.
                certificateDomains = certificateDomains.Select(s => s.ToLowerInvariant()).ToList();
                var certificateDomainsString = string.Join(", ", certificateDomains);

                var notificationTimeout = clientEngine.ClientEngineParameters.UserInteractionParameters.AcceptNotificationTimeout;

                return ClientSession.UserAllowEndpointDomain(clientEngine, endpointUrl, certificateDomainsString, tempPkiCertificate, true, notificationTimeout);
            }
            finally
            {
                // The certificate wrapper is disposed on every path, including the early refusals.
                tempPkiCertificate?.Dispose();
            }
        }

        /// <summary>
        /// Blocks until the domain-check task finishes and returns its AggregateException
        /// unchanged, or null when it completed normally.
        /// </summary>
        [CanBeNull]
        private Exception EndEndpointDomainCheckError()
        {
            try
            {
                _endpointDomainCheckErrorTask.Wait();
            }
            catch (AggregateException e)
            {
                return e;
            }
            return null;
        }

        /// <summary>
        /// Drains queued bad keep-alives and turns each into ClientSession.SessionException, so the
        /// last drained entry wins. It runs only inside the interlocked region.
        /// </summary>
        private void ConsumeSdkKeepAliveQueue()
        {
            // The session is read once; a null value means Close already ran, so the queue is left
            // as it is.
            var sdkSession = _sdkSession;  // Thread-safety
            if (sdkSession == null)
            {
                // NOTE: This should occur only on asynchronous invocation. Synchronous invocation would have been stopped outside.
                UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                    @"Processing KeepAlive, but the SDK session on endpoint URL ""{0}"" is already gone.", EndpointDescriptor.UrlString);
                return;
            }
            while (_sdkKeepAliveQueue.TryDequeue(out var entry))
            {
                var entrySdkSession = entry.SdkSession;
                var entrySdkKeepAliveEventArgs = entry.SdkKeepAliveEventArgs;
                // An entry from a different session stops the drain, leaving any later entries
                // queued until the next drain or until SetupSdkSessionKeepAlive clears the queue.
                if (!ReferenceEquals(entrySdkSession, sdkSession))
                {
                    UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                        @"KeepAlive from a discarded SDK session on endpoint URL ""{0}"", throwing away.", EndpointDescriptor.UrlString);
                    return;
                }

                var serviceResult = entrySdkKeepAliveEventArgs.Status;
                // The keep-alive status is converted into a service exception that marks the
                // client session as failed.
                ClientSession.SessionException = ClientEngine.CreateServiceException(serviceResult);
            }
        }

        /// <summary>
        /// Queues a keep-alive entry. LossyEnqueue returns true when the queue was full and data
        /// was dropped; only the first such overflow raises an event, as counted by the Counters
        /// increment.
        /// </summary>
        private void EnqueueSdkKeepAlive([NotNull] Opc.Ua.Client.ISession sdkSession, [NotNull] Opc.Ua.Client.KeepAliveEventArgs sdkKeepAliveEventArgs)
        {
            // ReSharper disable once InvertIf
            if (_sdkKeepAliveQueue.LossyEnqueue(new UAKeepAliveEntry(sdkSession, sdkKeepAliveEventArgs)))
            {
                var urlString = EndpointDescriptor.UrlString;
                if (Counters.Increment("KeepAliveQueueOverflow") <= 1)
                    EngineEventSource?.KeepAliveQueueOverflow(ClientSession.ConnectSequenceNumber, urlString, KeepAliveQueueLimit);
            }
        }

        /// <summary>
        /// Handles a keep-alive: good statuses are ignored. A bad status cancels further
        /// keep-alives, is queued, and is then drained by whichever thread gets into the
        /// interlocked region.
        /// </summary>
        private void OnSdkKeepAlive([NotNull] Opc.Ua.Client.ISession sdkSession, [NotNull] Opc.Ua.Client.KeepAliveEventArgs sdkKeepAliveEventArgs)
        {
            // The IsBad test itself runs as an SDK action so its input and result appear in the
            // diagnostics.
            var sdkServiceResult = sdkKeepAliveEventArgs.Status;
            var isBad = false;
            ClientEngine.PerformSdkAction(UASdkCallType.Object, "static ServiceResult.IsBad",
                diagnostics =>
                {
                    diagnostics.Details = string.Format(CultureInfo.InvariantCulture, @"status = ""{0}""", sdkServiceResult);
                },
                diagnostics =>
                {
                    diagnostics.Details = string.Format(CultureInfo.InvariantCulture, @"@ = {0}", isBad);
                },
                () =>
                {
                    isBad = Opc.Ua.ServiceResult.IsBad(sdkServiceResult);
                });
            if (!isBad)
                return;

            // Cancel the KeepAlive callback.
            sdkKeepAliveEventArgs.CancelKeepAlive = true;

            // Enqueue and attempt to dequeue all queued keep alives.
            // Only one thread will get into the interlocked region, others will just quit.
            EnqueueSdkKeepAlive(sdkSession, sdkKeepAliveEventArgs);
            // Enter returns null when another thread already holds the region; that thread will
            // drain this entry too, since it was queued before the attempt.
            using (var interlockedExecutionHandle = _sdkKeepAliveRegion.Enter())
            {
                if (interlockedExecutionHandle == null)
                {
                    UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                        @"KeepAlive notification from SDK session on endpoint URL ""{0}"" queued, callbacks are stacking.", EndpointDescriptor.UrlString);
                    return;
                }
                ConsumeSdkKeepAliveQueue();
            }
        }

        /// <summary>
        /// SDK event entry point; the envelope records the callback name and status around the
        /// actual handling.
        /// </summary>
        private void Session_KeepAlive([NotNull] Opc.Ua.Client.ISession sdkSession, [NotNull] Opc.Ua.Client.KeepAliveEventArgs sdkKeepAliveEventArgs)
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            ClientEngine.SdkCallbackEnvelope("Session.KeepAlive",
                string.Format(CultureInfo.InvariantCulture, @"Status = {0}", sdkKeepAliveEventArgs.Status), () => OnSdkKeepAlive(sdkSession, sdkKeepAliveEventArgs));
        }

        /// <summary>
        /// Chooses the keep-alive interval, flushes old queue state and attaches the handler. Open
        /// calls it after all checks have passed.
        /// </summary>
        private void SetupSdkSessionKeepAlive([NotNull] ToolkitSession sdkSession)
        {
            // As with the session timeout, a separate interval applies when a debugger is
            // attached.
            var keepAliveInterval = ClientEngine.IsDebuggerAttached() ? ClientSessionParameters.KeepAliveIntervalDebug : ClientSessionParameters.KeepAliveInterval;

            var sessionTimeout = sdkSession.SessionTimeout;
            // The interval is capped at a quarter of the revised session timeout and floored at 10
            // ms. Example: a 60000 ms timeout with 5000 configured gives 5000; a 20 ms timeout
            // gives 5, raised to 10.
            keepAliveInterval = (int)Math.Min(sessionTimeout * 0.25, keepAliveInterval);
            keepAliveInterval = Math.Max(keepAliveInterval, 10);
            sdkSession.KeepAliveInterval = keepAliveInterval;

            // After the 10 ms floor the interval is positive, so the handler is attached and the
            // flag is set for teardown.
            _monitorKeepAlive = keepAliveInterval > 0;

            // Entries from a previous session are discarded, and a fresh region replaces one that
            // an earlier drain might still hold.
            if (_monitorKeepAlive)
            {
                // Flush the queue.
                _sdkKeepAliveQueue.Clear();

                // Obtain a new InterlockedExecutionRegion, so that the ConsumeSdkKeepAliveQueue doors reopen.
                _sdkKeepAliveRegion = new InterlockedExecutionRegion();

                sdkSession.KeepAlive += Session_KeepAlive;
            }
        }

        /// <summary>
        /// Detaches the keep-alive handler once and clears the flag; Close calls this before
        /// closing the session.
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
        /// Publish errors from subscriptions are routed to Session_PublishError until Close
        /// detaches it.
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
        /// Reports publish errors and escalates those that end the whole session. Errors arriving
        /// while the client session is serialized are ignored, since Close itself can produce them.
        /// </summary>
        private void OnSdkPublishError([NotNull] Opc.Ua.Client.PublishErrorEventArgs sdkPublishErrorEventArgs)
        {
            // NOTE: Close-generated errors can leak through here. Filter them off based on IsSerialized.
            if (ClientSession.IsSerialized())
                return;

            var serviceResult = sdkPublishErrorEventArgs.Status;
            // Counted per status code, so each distinct code raises at most one event no matter
            // how often it repeats.
            if (Counters.Increment("PublishError", serviceResult.Code) <= 1)
            {
                var serviceResultCode = serviceResult.Code;
                var subscriptionId = sdkPublishErrorEventArgs.SubscriptionId;
                var sequenceNumber = sdkPublishErrorEventArgs.SequenceNumber;
                // ReSharper disable once ExplicitCallerInfoArgument
                EngineEventSource?.SessionPublishError(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString, serviceResultCode, serviceResult.ToString() ?? "",
                    subscriptionId, sequenceNumber);
            }
            // Some status codes terminate even a session. We want to "tell" the enclosing object
            // that the session is terminated, not just the subscription. Perform this unpleasant conversion here.
            if (IsSessionTerminatingStatusCode(serviceResult.Code))
            {
                // Setting SessionException tells the owning client session that the connection is
                // gone, even though the error came through the publish path.
                var exception = ClientEngine.CreateServiceException(serviceResult);
                ClientSession.SessionException = exception;
            }
        }

        /// <summary>
        /// SDK event entry point for publish errors, run inside the callback envelope with the
        /// status as detail.
        /// </summary>
        private void Session_PublishError([NotNull] Opc.Ua.Client.ISession sdkSession, [NotNull] Opc.Ua.Client.PublishErrorEventArgs sdkPublishErrorEventArgs)
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            ClientEngine.SdkCallbackEnvelope("Session.PublishError",
                string.Format(CultureInfo.InvariantCulture, @"Status = {0}", sdkPublishErrorEventArgs.Status), () => OnSdkPublishError(sdkPublishErrorEventArgs));
        }

        /// <summary>
        /// Invokes the identity factory for an endpoint and converts a thrown exception into a
        /// return value, leaving the out identity null on failure.
        /// </summary>
        [CanBeNull]
        internal static Exception /*FaultException<ServiceFault>*/ MakeSdkUserIdentity([CanBeNull] Opc.Ua.EndpointDescription sdkEndpointDescription,
            // ReSharper disable once ParameterTypeCanBeEnumerable.Local
            [NotNull] Func<Opc.Ua.EndpointDescription, Opc.Ua.IUserIdentity> sdkUserIdentityFunction,
            [CanBeNull] out Opc.Ua.IUserIdentity sdkUserIdentity)
        {
            sdkUserIdentity = null;
            Opc.Ua.IUserIdentity tempSdkUserIdentity;
            try
            {
                tempSdkUserIdentity = sdkUserIdentityFunction.Invoke(sdkEndpointDescription);
            }
            catch (Exception exception)
            {
                return exception;
            }
            sdkUserIdentity = tempSdkUserIdentity;
            return null;
        }

        /// <summary>
        /// Builds the SDK identity from the effective identity's token info stored under the
        /// selected policy's token profile URI.
        /// </summary>
        [NotNull]
        [Throws(typeof(CryptographicException))]
        [Throws(typeof(Exception))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(NotSupportedException))]
        private static Opc.Ua.IUserIdentity CreateSdkUserIdentity([NotNull] UserIdentity userIdentity,
            [NotNull] TokenInfoPolicy tokenInfoPolicy, [NotNull] TokenSelectionPolicy tokenSelectionPolicy)
        {
            return UserIdentityUtilities.CreateFromTokenInfo(userIdentity.TokenInfos[tokenInfoPolicy.TokenProfileUriString]);
        }

        /// <param name="sdkUserTokenPolicy">null if no policy.</param>
        [CanBeNull]
        private static TokenInfoPolicy TokenInfoPolicyFromSdk([CanBeNull] Opc.Ua.UserTokenPolicy sdkUserTokenPolicy)
        {
            // Maps an SDK user token policy to the engine's token policy, or null when there is no
            // policy or the token type is not handled.
            if (sdkUserTokenPolicy == null)
                return null;

            TokenInfoPolicy tokenInfoPolicy = null;
            // Anonymous maps to an empty profile URI, user name and certificate map to their fixed
            // token profile URIs, and issued tokens use the policy's issued token type.
            switch (sdkUserTokenPolicy.TokenType)
            {
                case Opc.Ua.UserTokenType.Anonymous:
                    tokenInfoPolicy = new TokenInfoPolicy("");
                    break;
                case Opc.Ua.UserTokenType.UserName:
                    tokenInfoPolicy = new TokenInfoPolicy("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0");
                    break;
                case Opc.Ua.UserTokenType.Certificate:
                    tokenInfoPolicy = new TokenInfoPolicy("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0");
                    break;
                case Opc.Ua.UserTokenType.IssuedToken:
                    tokenInfoPolicy = new TokenInfoPolicy(sdkUserTokenPolicy.IssuedTokenType ?? "");
                    break;
            }
            // Token types not listed in the switch produce no policy, so SelectSdkUserIdentity
            // leaves them out of the candidates.
            if (tokenInfoPolicy == null)
                return null;

            // Null issuer URL and security policy URI are stored as empty strings.
            tokenInfoPolicy.ServicePrincipalName = sdkUserTokenPolicy.IssuerEndpointUrl ?? "";
            tokenInfoPolicy.SecurityPolicyUriString = sdkUserTokenPolicy.SecurityPolicyUri ?? "";

            return tokenInfoPolicy;
        }

        /// <summary>
        /// Chooses the user identity for session creation and activation from what the endpoint
        /// offers. A null result is allowed and is reported according to whether anonymous access
        /// is enabled; problems resolving the effective identity are thrown.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(CryptographicException))]
        [Throws(typeof(Exception))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(NotSupportedException))]
        // ReSharper disable once InconsistentNaming
        protected Opc.Ua.IUserIdentity CreateSdkUserIdentity([NotNull] Opc.Ua.EndpointDescription sdkEndpointDescription)
        {
            // This method decides what user token will be used at SDK session creation/activation.
            // This decision is done based on the endpoint description. We may legitimately decide
            // to use an alternate user identity, if some tokens are not supported by the endpoint.

            var tempSdkUserIdentity = SelectSdkUserIdentity(sdkEndpointDescription);
            // No identity was selected; the event distinguishes an anonymous session that is
            // intended from one that is a fallback because anonymous access is disabled.
            if (tempSdkUserIdentity == null)
            {
                var exception = GetEffectiveUserIdentity(out var effectiveUserIdentity);
                if (exception != null)
                    throw exception;

                if (effectiveUserIdentity.AnonymousTokenInfo.IsEnabled)
                    EngineEventSource?.UserIdentityNotAssociated(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString);
                else
                    EngineEventSource?.UserIdentityNotAssociatedFallback(ClientSession.ConnectSequenceNumber,
                        EndpointDescriptor.UrlString);
            }
            else
            {
                EngineEventSource?.UserIdentityAssociated(ClientSession.ConnectSequenceNumber, EndpointDescriptor.UrlString, tempSdkUserIdentity.TokenType.ToString() ?? "",
                    tempSdkUserIdentity.DisplayName ?? "");
            }
            return tempSdkUserIdentity;
        }

        /// <summary>
        /// Re-activation reuses UpdateSession with the new identity and no preferred locales.
        /// </summary>
        [CanBeNull]
        protected Exception ReactivateSdkSession([CanBeNull] Opc.Ua.IUserIdentity sdkUserIdentity)
        {
            // ReSharper disable once RedundantArgumentDefaultValue
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            return UpdateSdkSession(sdkUserIdentity, null);
        }

        /// <returns>Exception if some error.</returns>
        [CanBeNull]
        private Exception GetEffectiveUserIdentity([CanBeNull] out UserIdentity effectiveUserIdentity)
        {
            // Resolution failure leaves the out value null and returns the resolution exception.
            var resolveEffectiveUserIdentityException = ResolveEffectiveUserIdentity(out var tempEffectiveUserIdentity);
            if (resolveEffectiveUserIdentityException != null)
            {
                effectiveUserIdentity = null;
                return resolveEffectiveUserIdentityException;
            }

            // An identity that still refers to an alias cannot be used, so it is rejected with a
            // message that names the alias.
            if (tempEffectiveUserIdentity.IsAliased)
            {
                var exception = new CustomException($"The effective OPC UA user identity contains an unresolved alias, '{tempEffectiveUserIdentity.AliasName}'.").SetErrorId("BriviNex.{381963F3}");
                effectiveUserIdentity = null;
                return exception;
            }

            effectiveUserIdentity = tempEffectiveUserIdentity;
            return null;
        }

        /// <summary>
        /// Binds the static helper to this session's CreateSdkUserIdentity, so selection failures
        /// are returned rather than thrown.
        /// </summary>
        [CanBeNull]
        private Exception MakeSdkUserIdentity([CanBeNull] Opc.Ua.EndpointDescription sdkEndpointDescription,
            [CanBeNull] out Opc.Ua.IUserIdentity sdkUserIdentity)
        {
            return MakeSdkUserIdentity(sdkEndpointDescription, CreateSdkUserIdentity, out sdkUserIdentity);
        }

        /// <summary>
        /// Renewal callback from the SDK. Callbacks from a session other than the current one, and
        /// identities that are not issued tokens, get the passed identity back unchanged.
        /// </summary>
        [CanBeNull]
        private Opc.Ua.IUserIdentity OnSdkRenewUserIdentity([NotNull] Opc.Ua.Client.ISession sdkSession, [CanBeNull] Opc.Ua.IUserIdentity sdkIdentity)
        {
            if (!ReferenceEquals(sdkSession, _sdkSession))
            {
                // A callback from the old session not yet detached.
                return sdkIdentity;
            }

            // Only issued tokens are renewed. Other token types keep the current identity.
            if (sdkIdentity == null || sdkIdentity.TokenType != Opc.Ua.UserTokenType.IssuedToken)
                return sdkIdentity;

            // A new issued-token identity is built for the session's configured endpoint; on
            // failure null is returned to the SDK instead of the old identity.
            var exception = MakeSdkUserIdentity(
                sdkSession.ConfiguredEndpoint.Description, out var tempSdkUserIdentity);
            if (exception != null)
                return null;

            return tempSdkUserIdentity;
        }

        /// <returns>null if success, otherwise exception with error information.</returns>
        [CanBeNull]
        private Exception ResolveEffectiveUserIdentity([CanBeNull] out UserIdentity effectiveUserIdentity)
        {
            // The client session resolves its own identity first; the parameters' identity is then
            // overridden by the resolved one.
            var resolveUserIdentityException = ClientSession.ResolveUserIdentity(out var resolvedUserIdentity);
            if (resolveUserIdentityException != null)
            {
                effectiveUserIdentity = null;
                return resolveUserIdentityException;
            }

            effectiveUserIdentity = ClientSessionParameters.UserIdentity.OverrideBy(resolvedUserIdentity);
            return null;
        }

        [CanBeNull]
        [Throws(typeof(CryptographicException))]
        [Throws(typeof(Exception))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(NotSupportedException))]
        // ReSharper disable once InconsistentNaming
        private Opc.Ua.IUserIdentity SelectSdkUserIdentity(
            [NotNull] Opc.Ua.EndpointDescription sdkEndpointDescription)
        {
            // Builds candidate token policies from what the endpoint offers and lets the
            // configured selection policy pick one for the effective identity. A missing token
            // list means no identity is chosen.
            var sdkUserTokenPolicyCollection = sdkEndpointDescription.UserIdentityTokens;
            if (sdkUserTokenPolicyCollection == null)
                return null;

            // Null SDK policies and unhandled token types are skipped, so the candidate count may
            // be less than the endpoint's list.
            var tokenInfoPolicies = new List<TokenInfoPolicy>();
            foreach (var tempSdkUserTokenPolicy in sdkUserTokenPolicyCollection)
            {
                var tokenInfoPolicy = TokenInfoPolicyFromSdk(tempSdkUserTokenPolicy);
                if (tokenInfoPolicy != null)
                    tokenInfoPolicies.Add(tokenInfoPolicy);
            }

            var tokenSelectionPolicy = ClientSessionParameters.UserTokenSelectionPolicy;
            // Identity resolution errors are thrown because this method's contract is to return an
            // identity or throw.
            var exception = GetEffectiveUserIdentity(out var effectiveUserIdentity);
            if (exception != null)
                throw exception;
            // NOTE: This is here so that AnonymousTokenInfo is resolved.
            Debug.Assert(effectiveUserIdentity != null);

            // The selection produces a brief candidate report, which is raised as an event
            // whatever the outcome.
            var selectTokenInfoPolicyResult = tokenSelectionPolicy.SelectTokenInfoPolicy(tokenInfoPolicies, effectiveUserIdentity,
                out var candidateBriefReport, out var tokenInfoPolicy);
            // NOTE: UserIdentityTokens is not null if we are here.

            var endpointUrl = EndpointDescriptor.UrlString;
            var tokenInfoPolicyCount = tokenInfoPolicies.Count;
            // ReSharper disable once ExplicitCallerInfoArgument
            EngineEventSource?.UserTokenSelectionCandidateReport(ClientSession.ConnectSequenceNumber, endpointUrl, tokenInfoPolicyCount, candidateBriefReport);

            // No acceptable policy means null, which CreateSdkUserIdentity reports as an
            // unassociated identity.
            if (!selectTokenInfoPolicyResult)
                return null;

            return CreateSdkUserIdentity(effectiveUserIdentity, tokenInfoPolicy, tokenSelectionPolicy);
        }

        // ReSharper disable once IdentifierTypo
        [CanBeNull]
        private Opc.Ua.IUserIdentity Session_RenewUserIdentity([NotNull] Opc.Ua.Client.ISession sdkSession, [CanBeNull] Opc.Ua.IUserIdentity sdkIdentity)
        {
            // The envelope runs the handler synchronously; the result is passed out through this
            // local and stays null if the handler did not assign it.
            Opc.Ua.IUserIdentity sdkTempIdentity = null;
            ClientEngine.SdkCallbackEnvelope("Session.RenewUserIdentity",
                string.Format(CultureInfo.InvariantCulture, @"Identity = {0}", sdkIdentity), () => sdkTempIdentity = OnSdkRenewUserIdentity(sdkSession, sdkIdentity));
            return sdkTempIdentity;
        }

        /// <summary>
        /// Attaches the renewal handler and sets the flag that TeardownSdkSessionIdentity checks.
        /// </summary>
        private void SetupSdkSessionUserIdentity([NotNull] ToolkitSession sdkSession)
        {
            _renewUserIdentity = true;
            if (_renewUserIdentity)
                sdkSession.RenewUserIdentity += Session_RenewUserIdentity;
        }

        /// <summary>
        /// Detaches the renewal handler once and clears the flag; Close calls this first among the
        /// teardowns.
        /// </summary>
        private void TeardownSdkSessionIdentity([NotNull] ToolkitSession sdkSession)
        {
            if (_renewUserIdentity)
            {
                _renewUserIdentity = false;
                sdkSession.RenewUserIdentity -= Session_RenewUserIdentity;
            }
        }

        #endregion
    }
}
