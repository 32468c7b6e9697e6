/*
 * Opens a session on an already-created channel by running CreateSession and ActivateSession in
 * sequence, blocking on each asynchronous call. Identity and encryption needs are settled first.
 * The server certificate chain is validated when encryption is required, and CreateSession is
 * sent; under security policy None it is tried first without a client certificate. The response is
 * then checked, signatures are built, the identity token is encrypted and ActivateSession is sent,
 * after which namespaces, operation limits and the keep-alive timer are set up. Any failure after
 * CreateSession closes the server session, clears the session id and token, optionally closes the
 * channel, and rethrows.
 */
#pragma warning disable 1692,1591

using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    internal partial class SessionShim
    {
        /// <summary>
        /// sessionTimeout is in milliseconds, and 0 means the configured default. With checkDomain
        /// true, the certificate validator also receives the endpoint. With closeChannel true, the
        /// channel is closed when activation fails.
        /// </summary>
        public void Open2(string sessionName, uint sessionTimeout, IUserIdentity identity,
            IList<string> preferredLocales, bool checkDomain, bool closeChannel)
        {
            // A disposed session throws before any network call is made.
            base.ThrowIfDisposed();

            // The channel's message-context limit becomes the maximum response size requested from
            // the server; a missing context throws straight away.
            uint maxMessageSize = (uint?)MessageContext?.MaxMessageSize ?? throw Opc.Ua.ServiceResultException.Unexpected("Transport channel is null or does not have a message context");

            // validate identity against policy
            OpenValidateIdentity(ref identity,
                out UserIdentityToken identityToken, out UserTokenPolicy identityPolicy, out string securityPolicyUri,
                out bool requireEncryption);

            // Stays null when the endpoint carries no server certificate, and that null is passed
            // on to the later validation, signing and encryption calls.
            X509Certificate2 serverCertificate = null;

            byte[] serverCertificateData = m_endpoint.Description.ServerCertificate;

            X509Certificate2Collection serverCertificateChain = null;

            // A null or zero-length certificate blob skips parsing and validation.
            if (serverCertificateData != null && serverCertificateData.Length > 0)
            {
                // The blob may hold a whole chain; the first entry is the server's own
                // certificate.
                serverCertificateChain = Utils.ParseCertificateChainBlob(new ReadOnlyMemory<byte>(serverCertificateData), m_telemetry);

                if (serverCertificateChain.Count > 0)
                {
                    serverCertificate = serverCertificateChain[0];
                }

                // validate the server certificate /message.
                if (requireEncryption)
                {
                    // Certificate validation happens only when encryption is required, so an
                    // endpoint and token policy both at None connect without validating the server
                    // certificate.
                    if (checkDomain)
                    {
                        m_configuration.CertificateValidator.Validate(serverCertificateChain, m_endpoint);
                    }
                    else
                    {
                        m_configuration.CertificateValidator.Validate(serverCertificateChain);
                    }
                    // Records the domain-check choice on the base class only when validation has
                    // actually run.
                    m_checkDomain = checkDomain;
                }
            }

            // The nonce length comes from the security configuration. The same clientNonce is
            // later used to check the server's signature.
            byte[] clientNonce = Nonce.CreateRandomNonceData((uint)m_configuration.SecurityConfiguration.NonceLength);
            // Gets the bytes of the client certificate and chain from the base class's instance
            // certificate.
            BuildCertificateData(out byte[] clientCertificateData, out byte[] clientCertificateChainData);

            var clientDescription = new ApplicationDescription() {
                ApplicationUri = m_configuration.ApplicationUri,
                ApplicationName = m_configuration.ApplicationName,
                ApplicationType = ApplicationType.Client,
                ProductUri = m_configuration.ProductUri,
            };

            // Example: a requested timeout of 0 becomes ClientConfiguration.DefaultSessionTimeout,
            // while any non-zero value is sent unchanged.
            if (sessionTimeout == 0)
            {
                sessionTimeout = (uint)m_configuration.ClientConfiguration.DefaultSessionTimeout;
            }

            // Make sure we use the correct policy uri for the requests that uses user identity token.
            RequestHeader requestHeader = this.CreateRequestHeaderPerUserTokenPolicy(identityPolicy?.SecurityPolicyUri, m_endpoint.Description.SecurityPolicyUri);

            // select the security policy for the user token.
            string userTokenSecurityPolicyUri = securityPolicyUri;

            // Becomes true only when the certificate-less attempt below returns a response.
            bool successCreateNonceCreate = false;

            // With security policy None, first try to create the session without a client certificate;
            // if that fails, the session is created with the client certificate below.
            CreateSessionResponse createSessionResponse = null;

            // Only the policy-None endpoint gets the attempt with no request header and no client
            // certificate.
            if (m_endpoint.Description.SecurityPolicyUri == Opc.Ua.SecurityPolicies.None) {
                try {
                    // Blocks on .Result; a failure surfaces as an exception that the catch below
                    // logs and then moves past.
                    createSessionResponse = this.CreateSessionAsync(
                        null,
                        clientDescription,
                        m_endpoint.Description.Server.ApplicationUri,
                        m_endpoint.EndpointUrl.ToString(),
                        sessionName,
                        clientNonce,
                        (byte[])null,
                        sessionTimeout,
                        maxMessageSize,
                        CancellationToken.None).Result;
                    successCreateNonceCreate = true;
                }
                catch (Exception cnce) {
                    // The failure is logged as a warning and not rethrown, so control moves on to
                    // the attempt with a certificate.
                    Microsoft.Extensions.Logging.LoggerExtensions.LogWarning(m_logger, cnce, "Create session failed with client certificate NULL.", Array.Empty<object>());
                    successCreateNonceCreate = false;
                }
            }

            // Also the only path for endpoints with a security policy; here the chain bytes are
            // preferred and the single certificate is used when there is no chain.
            if (!successCreateNonceCreate) {
                createSessionResponse = this.CreateSessionAsync(
                    requestHeader,
                    clientDescription,
                    m_endpoint.Description.Server.ApplicationUri,
                    m_endpoint.EndpointUrl.ToString(),
                    sessionName,
                    clientNonce,
                    clientCertificateChainData ?? clientCertificateData,
                    sessionTimeout,
                    maxMessageSize,
                    CancellationToken.None).Result;
            }

            // A null response or a null session id throws before any session state is stored.
            if (NodeId.IsNull(createSessionResponse?.SessionId))
            {
                throw Opc.Ua.ServiceResultException.Unexpected("Create response returned null session id");
            }

            // save session id and cert.
            NodeId sessionId = createSessionResponse.SessionId;
            // The authentication token is stored with the session id below, so the requests that
            // follow carry it.
            NodeId authenticationToken = createSessionResponse.AuthenticationToken;
            byte[] serverNonce = createSessionResponse.ServerNonce;
            byte[] serverCertificateFromServer = createSessionResponse.ServerCertificate;
            SignatureData serverSignature = createSessionResponse.ServerSignature;
            EndpointDescriptionCollection serverEndpoints = createSessionResponse.ServerEndpoints;

            // Keeps the server-revised values, not the requested ones, in the base class's fields.
            m_sessionTimeout = createSessionResponse.RevisedSessionTimeout;
            m_maxRequestMessageSize = createSessionResponse.MaxRequestMessageSize;

            // Marking the session created before ActivateSession lets that request carry the new
            // authentication token.
            lock (m_lock)
            {
                // save the authentication token and session id for use in subsequent calls. 
                SessionCreated(sessionId, authenticationToken);
            }

            // Logs the revised timeout and both message size limits.
            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(m_logger, "Revised session timeout value: {SessionTimeout}.", new object[] { m_sessionTimeout });
            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(m_logger, "Max response message size value: {MaxMessageSize}. Max request message size: {MaxRequestSize}", new object[] { maxMessageSize, m_maxRequestMessageSize });

            // verify that the server returned the same instance certificate.
            try {
                // Everything from here on runs after the session exists on the server, so any
                // exception leads to closing it in the catch block.
                ValidateServerCertificateData(serverCertificateFromServer);
                ValidateServerEndpoints(serverEndpoints);
                ValidateServerCertificateApplicationUri(serverCertificate, m_endpoint);
                ValidateServerSignature(serverCertificate, serverSignature, clientCertificateData, clientCertificateChainData, clientNonce);

                // Processes the CreateSession response's additional header with the server
                // certificate.
                ProcessResponseAdditionalHeader(createSessionResponse.ResponseHeader, serverCertificate);

                // create a signature for the client certificate + server nonce.
                byte[] dataToSign = Utils.Append(serverCertificate?.RawData, serverNonce);
                // Proves ownership of the client certificate by signing the server certificate
                // bytes followed by the server nonce.
                SignatureData clientSignature = SecurityPolicies.Sign(m_instanceCertificate, securityPolicyUri, dataToSign);

                // select the user token policy from the server endpoint descriptions.
                if (identityPolicy == null)
                {
                    // identityPolicy is still null only when OpenValidateIdentity skipped the
                    // selection because the server's ApplicationUri was null, so the same lookup
                    // runs now, failing with BadUserAccessDenied instead of
                    // BadIdentityTokenRejected.
                    if (null == identity) {
                        identity = this.CreateUserIdentity(m_endpoint.Description);
                    }
                    identityToken = identity.GetIdentityToken();
                    identityPolicy = m_endpoint.Description.FindUserTokenPolicy(identityToken.PolicyId, securityPolicyUri);
                    if (identityPolicy == null)
                    {
                        // Fallback to look up policy based on user token type if not able to find one with the same PolicyId.
                        identityPolicy = m_endpoint.Description.FindUserTokenPolicy(identity.TokenType, identity.IssuedTokenType, securityPolicyUri);

                        // If could still not find a policy, then throw exception.
                        if (identityPolicy == null)
                        {
                            throw Opc.Ua.ServiceResultException.Create(StatusCodes.BadUserAccessDenied, "Endpoint does not supported the user identity type provided.");
                        }
                        identityToken.PolicyId = identityPolicy.PolicyId;
                    }
                }

                // A user token policy with no security policy URI of its own falls back to the
                // endpoint's policy.
                userTokenSecurityPolicyUri = identityPolicy.SecurityPolicyUri;

                if (string.IsNullOrEmpty(userTokenSecurityPolicyUri))
                {
                    userTokenSecurityPolicyUri = m_endpoint.Description.SecurityPolicyUri;
                }

                // Check if the previous Nonce from the server is still in use
                byte[] previousServerNonce = GetCurrentTokenServerNonce();

                // validate the server nonce and security parameters for user identity.
                ValidateServerNonce(
                    identity,
                    serverNonce,
                    userTokenSecurityPolicyUri,
                    previousServerNonce,
                    m_endpoint.Description.SecurityMode);

                // sign the nonce provided by the server. 
                SignatureData userTokenSignature = identityToken.Sign(dataToSign, userTokenSecurityPolicyUri, m_telemetry);

                // encrypt token.
                identityToken.Encrypt(
                    serverCertificate,
                    serverNonce,
                    m_userTokenSecurityPolicyUri,
                    MessageContext,
                    m_eccServerEphemeralKey,
                    m_instanceCertificate,
                    m_instanceCertificateChain,
                    m_endpoint.Description.SecurityMode != MessageSecurityMode.None);

                // send the software certificates assigned to the client.
                var clientSoftwareCertificates = new SignedSoftwareCertificateCollection();

                // copy the preferred locales if provided.
                if (preferredLocales != null && preferredLocales.Count > 0)
                {
                    // An empty or null list keeps the locales already held by the base class.
                    m_preferredLocales = new StringCollection(preferredLocales);
                }

                // activate session.
                ActivateSessionResponse activateSessionResponse = this.ActivateSessionAsync(
                    null,
                    clientSignature,
                    clientSoftwareCertificates,
                    m_preferredLocales,
                    new ExtensionObject(identityToken),
                    userTokenSignature,
                    CancellationToken.None).Result;

                // Processes the ActivateSession response's additional header as well.
                ProcessResponseAdditionalHeader(activateSessionResponse.ResponseHeader, serverCertificate);

                // The ActivateSession nonce replaces the CreateSession one and is what gets stored
                // in m_serverNonce.
                serverNonce = activateSessionResponse.ServerNonce;
                StatusCodeCollection certificateResults = activateSessionResponse.Results;

                if (certificateResults != null)
                {
                    // Each per-certificate result is logged with its index; the results do not
                    // stop the open.
                    for (int ii = 0; ii < certificateResults.Count; ii++)
                    {
                        Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(m_logger, "ActivateSession result[{Index}] = {Result}", new object[] { ii, certificateResults[ii] });
                    }
                }

                // clientSoftwareCertificates is filled in before this point, so the count is
                // checked each time the code runs.
                if (clientSoftwareCertificates?.Count > 0)
                {
                    if (certificateResults == null || certificateResults.Count == 0) {
                        Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(m_logger, "Empty results were received for the ActivateSession call.", Array.Empty<object>());
                    }
                }

                // fetch namespaces.
                this.FetchNamespaceTablesAsync(default).Wait();

                // All session details are written together under the base class's lock, after
                // activation has succeeded.
                lock (m_lock)
                {
                    // save session details.
                    m_sessionName = sessionName;
                    m_identity = identity;
                    m_previousServerNonce = previousServerNonce;
                    m_serverNonce = serverNonce;
                    m_serverCertificate = serverCertificate;
                    m_systemContext.PreferredLocales = m_preferredLocales;
                    // base.SessionId reflects the id stored by SessionCreated after CreateSession.
                    m_systemContext.SessionId = base.SessionId;
                    m_systemContext.UserIdentity = identity;
                }

                // fetch operation limits.
                this.FetchOperationLimitsAsync(default).Wait();

                // start keep alive thread.
                this.StartKeepAliveTimerAsync().AsTask().Wait();

                // Called only after operation limits and keep-alive are in place.
                IndicateSessionConfigurationChanged();

                // Repeats the call made after CreateSession with the same id and token.
                SessionCreated(sessionId, authenticationToken);
            }
            catch (Exception e)
            {
                Microsoft.Extensions.Logging.LoggerExtensions.LogError(m_logger, e, "Failed to activate session - closing.", Array.Empty<object>());

                // Closes the server session without deleting subscriptions; a failure here is only
                // logged so it cannot replace the original exception.
                try
                {
                    // close the session with the server. 
                    this.CloseSessionAsync(null, false, default).Wait();
                }
                catch (Exception closeException)
                {
                    Microsoft.Extensions.Logging.LoggerExtensions.LogError(m_logger, closeException, "Cleanup: CloseSessionAsync() or CloseChannelAsync() raised exception.", Array.Empty<object>());
                }
                finally
                {
                    // Runs even if closing fails, so the session id and authentication token are
                    // always cleared.
                    lock (m_lock)
                    {
                        // clean up.
                        SessionCreated(null, null);
                    }
                }

                // Create passes true, so a failed open started from there releases the channel as
                // well.
                if (closeChannel)
                {
                    this.CloseChannelAsync(default).Wait();
                }

                // Rethrows the original activation failure, not any cleanup error.
                throw;
            }
        }
    }
}
