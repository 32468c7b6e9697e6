using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Diagnostics.Contracts;
namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    /// <summary>
    /// Represents a subclass of the Opc.Ua.Client.Session, used to store statuses and results
    /// that the Opc.Ua.Client.Session does not report.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Security", "CA2117:AptcaTypesShouldOnlyExtendAptcaBaseTypes")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class SessionShim : Session
    {
        #region // Class constructors

        static SessionShim()
        {
            // Turn off the certificate domain check of the SDK.
            CheckCertificateDomain = endpoint => { };
        }

        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public SessionShim(
            [NotNull] ITransportChannel channel, [NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint,
            [CanBeNull] System.Security.Cryptography.X509Certificates.X509Certificate2 clientCertificate)
            : base(channel, configuration, endpoint, clientCertificate)
        {
            // A C# base initializer runs before this body, so these checks fire only after the
            // base constructor has already received the arguments.
            ContractUtils.RequiresNotNull(channel, nameof(channel));
            ContractUtils.RequiresNotNull(configuration, nameof(configuration));
            ContractUtils.RequiresNotNull(endpoint, nameof(endpoint));
        }

        /// <summary>
        /// c-tor. Initializes a new instance of the <see cref="SessionShim"/> class.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="template">New session is initialized from this template.</param>
        /// <param name="copyEventHandlers">if set to <c>true</c> , event handlers from the template are copied.</param>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public SessionShim([NotNull] ITransportChannel channel, [NotNull] Session template, bool copyEventHandlers)
            : base(channel, template, copyEventHandlers)
        {
            // The base constructor has already run with these arguments, as in the other
            // constructor, so these checks do not stop a null from reaching it.
            ContractUtils.RequiresNotNull(channel, nameof(channel));
            ContractUtils.RequiresNotNull(template, nameof(template));
        }
        #endregion

        #region // Static members

        /// <summary>
        /// Creates a new session.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="endpoint">The endpoint.</param>
        /// <param name="updateBeforeConnect">If set to <c>true</c>, performs discovery, updates the endpoint.</param>
        /// <param name="sessionName">Name of the session.</param>
        /// <param name="millisecondsSessionTimeout">The session timeout in milliseconds.</param>
        /// <param name="identity">Identity of the user.</param>
        /// <param name="preferredLocales">The preferred locales.</param>
        /// <param name="setupSession">Action to run against the session before the connection is attempted.</param>
        /// <returns>
        /// The session.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static SessionShim Create([NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint, bool updateBeforeConnect, [NotNull] string sessionName,
            uint millisecondsSessionTimeout, [CanBeNull] IUserIdentity identity, [CanBeNull] IList<string> preferredLocales,
            [NotNull] Action<SessionShim> setupSession)
        {
            ContractUtils.RequiresNotNull(configuration, nameof(configuration));
            ContractUtils.RequiresNotNull(endpoint, nameof(endpoint));
            ContractUtils.RequiresNotNull(sessionName, nameof(sessionName));
            ContractUtils.RequiresNotNull(setupSession, nameof(setupSession));
            ContractUtils.EnsuresNotNullResult<SessionShim>();
            return null;
        }

        /// <summary>
        /// Creates a new session.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="endpoint">The endpoint.</param>
        /// <param name="updateBeforeConnect">If set to <c>true</c>, performs discovery, updates the endpoint.</param>
        /// <param name="checkDomain">If set to <c>true</c> checks the domain.</param>
        /// <param name="sessionName">Name of the session.</param>
        /// <param name="millisecondsSessionTimeout">The session timeout in milliseconds.</param>
        /// <param name="identity">Identity of the user.</param>
        /// <param name="preferredLocales">The preferred locales.</param>
        /// <param name="domainCheckError">The domain check error.</param>
        /// <param name="setupSession">Action to run against the session before the connection is attempted.</param>
        /// <returns>
        /// The session.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.String.Compare(System.String,System.String,System.StringComparison)")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static SessionShim Create([NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint,
            bool updateBeforeConnect, bool checkDomain, [NotNull] string sessionName,
            uint millisecondsSessionTimeout, [CanBeNull] IUserIdentity identity,
            [CanBeNull] IList<string> preferredLocales, [NotNull] Action<EndpointDescription, IList<string>> domainCheckError,
            [NotNull] Action<SessionShim> setupSession)
        {
            ContractUtils.RequiresNotNull(configuration, nameof(configuration));
            ContractUtils.RequiresNotNull(endpoint, nameof(endpoint));
            ContractUtils.RequiresNotNull(sessionName, nameof(sessionName));
            ContractUtils.RequiresNotNull(setupSession, nameof(setupSession));
            ContractUtils.RequiresNotNull(domainCheckError, nameof(domainCheckError));
            ContractUtils.EnsuresNotNullResult<SessionShim>();
            return null;
        }

        /// <summary>
        /// Checks the domain of a certificate.
        /// </summary>
        /// <param name="endpointDescription">The endpointDescription.</param>
        /// <param name="certificateDomains">Domains specified in the certificate.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static void DomainCheckError([NotNull] EndpointDescription endpointDescription,
            [CanBeNull] IList<string> certificateDomains)
        {
            ContractUtils.RequiresNotNull(endpointDescription, nameof(endpointDescription));
        }

        /// <summary>
        /// Silently closes a channel.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static void SilentCloseChannel([NotNull] ITransportChannel channel)
        {
            ContractUtils.RequiresNotNull(channel, nameof(channel));
        }

        /// <summary>
        /// Silently closes the session.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static void SilentCloseSession([NotNull] SessionShim session)
        {
            ContractUtils.RequiresNotNull(session, nameof(session));
        }
        #endregion

        #region // Private Fields

        /// <summary>
        /// The Activate Session Diagnostic Infos returned from server.
        /// </summary>
        private DiagnosticInfoCollection activateSessionDiagnosticInfos;

        /// <summary>
        /// The Activate Session response header returned from server.
        /// </summary>
        private ResponseHeader activateSessionResponseHeader;

        /// <summary>
        /// The Activate Session Results returned from server.
        /// </summary>
        private StatusCodeCollection activateSessionResults;

        /// <summary>
        /// The Client Software Certificates array sent to server in Activate Session request.
        /// </summary>
        private SignedSoftwareCertificateCollection clientSoftwareCertificates;

        /// <summary>
        /// The close session exception, if any.
        /// </summary>
        private Exception closeSessionException;

        /// <summary>
        /// The value indicating whether CreateSession was already called.
        /// </summary>
        private bool createSessionCalled;

        /// <summary>
        /// The Create Session exception if thrown, otherwise <see langword = "null"/>.
        /// </summary>
        private Exception createSessionException;

        /// <summary>
        /// MaxResponseMessageSize value sent in Create Session.
        /// </summary>
        private uint maxResponseMessageSize;

        /// <summary>
        /// The Server Endpoints returned from server.
        /// </summary>
        private EndpointDescriptionCollection serverEndpoints;

        /// <summary>
        /// The Server Nonce returned from server in response to Activate Session.
        /// </summary>
        private byte[] serverNonceFromActivateSession;

        /// <summary>
        /// The Server Nonce returned from server in response to Create Session.
        /// </summary>
        private byte[] serverNonceFromCreateSession;

        /// <summary>
        /// The Server Signature returned from server in response to Create Session.
        /// </summary>
        private SignatureData serverSignature;

        /// <summary>
        /// The Server Software Certificates returned from server in response to the Create Session.
        /// </summary>
        private SignedSoftwareCertificateCollection serverSoftwareCertificates;

        /// <summary>
        /// The Validated Server Software Certificates array.
        /// </summary>
        private List<SoftwareCertificate> validatedSoftwareCertificates;

        #endregion

        #region // Requests and responses

        /// <summary>
        /// The Activate Session Diagnostic Infos returned from server.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Infos")]
        public DiagnosticInfoCollection ActivateSessionDiagnosticInfos
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return activateSessionDiagnosticInfos; }
            // The private setter means only the ActivateSession override in this class writes this
            // value; the same holds for the other stored receipts below.
            private set { activateSessionDiagnosticInfos = value; }
        }

        /// <summary>
        /// The Activate Session response header returned from server.
        /// </summary>
        [CanBeNull]
        public ResponseHeader ActivateSessionResponseHeader
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return activateSessionResponseHeader; }
            private set { activateSessionResponseHeader = value; }
        }

        /// <summary>
        /// The Activate Session Results returned from server.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public StatusCodeCollection ActivateSessionResults
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return activateSessionResults; }
            private set { activateSessionResults = value; }
        }

        /// <summary>
        /// The request/response authentication token.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public new NodeId AuthenticationToken
        {
            // Both accessors forward to the base property, so this member and
            // base.AuthenticationToken always read and write the same value. The new modifier
            // changes only how the member is declared here.
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return base.AuthenticationToken; }
            // The setter is protected, so only this class and its subclasses can replace the token
            // through this member.
            protected set { base.AuthenticationToken = value; }
        }

        /// <summary>
        /// The Client Software Certificates array sent to server in Activate Session request.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public SignedSoftwareCertificateCollection ClientSoftwareCertificates
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return clientSoftwareCertificates; }
            private set { clientSoftwareCertificates = value; }
        }

        /// <summary>
        /// The close session exception, if any.
        /// </summary>
        [CanBeNull]
        public Exception CloseSessionException
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return closeSessionException; }
            private set { closeSessionException = value; }
        }

        /// <summary>
        /// Gets a value indicating whether CreateSession was already called.
        /// </summary>
        public bool CreateSessionCalled
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return createSessionCalled; }
            // This flag is set only inside CreateSession and never reset here, so once true it
            // stays true for the life of the instance.
            private set { createSessionCalled = value; }
        }

        /// <summary>
        /// The Create Session exception if thrown, otherwise <see langword = "null"/>.
        /// </summary>
        [CanBeNull]
        public Exception CreateSessionException
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return createSessionException; }
            private set { createSessionException = value; }
        }

        /// <summary>
        /// MaxResponseMessageSize value sent in Create Session.
        /// </summary>
        public uint MaxResponseMessageSize
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return maxResponseMessageSize; }
            // This value is the client's requested maximum as passed to CreateSession, not a limit
            // revised by the server.
            private set { maxResponseMessageSize = value; }
        }

        /// <summary>
        /// The Server Endpoints returned from server.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public EndpointDescriptionCollection ServerEndpoints
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return serverEndpoints; }
            private set { serverEndpoints = value; }
        }

        /// <summary>
        /// The Server Nonce returned from server in response to Activate Session.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public byte[] ServerNonceFromActivateSession
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return serverNonceFromActivateSession; }
            // This nonce comes from the latest successful ActivateSession and is separate from the
            // one returned by CreateSession.
            private set { serverNonceFromActivateSession = value; }
        }

        /// <summary>
        /// The Server Nonce returned from server in response to Create Session.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public byte[] ServerNonceFromCreateSession
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return serverNonceFromCreateSession; }
            // This nonce is written only when CreateSession completes, so it can remain null if
            // every create attempt failed.
            private set { serverNonceFromCreateSession = value; }
        }

        /// <summary>
        /// The Server Signature returned from server in response to Create Session.
        /// </summary>
        [CanBeNull]
        public SignatureData ServerSignature
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return serverSignature; }
            private set { serverSignature = value; }
        }

        /// <summary>
        /// The Server Software Certificates returned from server in response to the Create Session.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public SignedSoftwareCertificateCollection ServerSoftwareCertificates
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return serverSoftwareCertificates; }
            private set { serverSoftwareCertificates = value; }
        }

        /// <summary>
        /// The Validated Server Software Certificates array.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<SoftwareCertificate> ValidatedSoftwareCertificates
        {
            [System.Diagnostics.Contracts.Pure]
            [PureAttribute]
            get { return validatedSoftwareCertificates; }
            // The stored reference is the list passed to ValidateSoftwareCertificates, so changes
            // a caller makes to it are visible here as well.
            private set { validatedSoftwareCertificates = value; }
        }
        #endregion

        #region // Methods

        /// <summary>
        /// Used to activate a session with the server.
        /// </summary>
        /// <returns>The status code.</returns>
        /// <param name="requestHeader">The request header.</param>
        /// <param name="clientSignature">The client signature.</param>
        /// <param name="clientSoftwareCertificates">The software certificates used by the client.</param>
        /// <param name="localeIds">The locale ids.</param>
        /// <param name="userIdentityToken">The user identity token.</param>
        /// <param name="userTokenSignature">The user token signature.</param>
        /// <param name="serverNonce">The server nonce.</param>
        /// <param name="results">The results.</param>
        /// <param name="diagnosticInfos">The diagnostic infos.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        public override ResponseHeader ActivateSession(RequestHeader requestHeader, SignatureData clientSignature,
            SignedSoftwareCertificateCollection clientSoftwareCertificates, StringCollection localeIds,
            ExtensionObject userIdentityToken, SignatureData userTokenSignature, out byte[] serverNonce,
            out StatusCodeCollection results, out DiagnosticInfoCollection diagnosticInfos)
        {
            // Store the client software certificates.
            ClientSoftwareCertificates = clientSoftwareCertificates;

            // Base code.
            ResponseHeader responseHeader = base.ActivateSession(
                requestHeader,
                clientSignature, clientSoftwareCertificates, localeIds, userIdentityToken,
                userTokenSignature,
                out serverNonce, out results, out diagnosticInfos);

            // Store native receipts.
            ServerNonceFromActivateSession = serverNonce;
            // These results are stored only when the base call returns. If it throws, they keep
            // the previous activation's values, while ClientSoftwareCertificates already holds the
            // certificates from this attempt.
            ActivateSessionResults = results;
            ActivateSessionDiagnosticInfos = diagnosticInfos;
            ActivateSessionResponseHeader = responseHeader;

            // Return
            return responseHeader;
        }

        /// <summary>
        /// Closes the session by sending a CloseSession request to the server.
        /// </summary>
        /// <param name="requestHeader">The request header.</param>
        /// <param name="deleteSubscriptions">if set to <c>true</c> then delete subscriptions.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        public override ResponseHeader CloseSession(RequestHeader requestHeader, bool deleteSubscriptions)
        {
            // No value is assigned on the failure path because the catch always rethrows, so the
            // code after the try is reached only with a response header from the base.
            ResponseHeader responseHeader;
            try
            {
                responseHeader = base.CloseSession(requestHeader, deleteSubscriptions);
            }
            catch (Exception exception)
            {
                // The exception is recorded before rethrowing so that it stays readable after the
                // failure. Only a later successful close resets it to null, so the property always
                // reflects the most recent call.
                CloseSessionException = exception;
                throw;
            }

            // Close OK.
            CloseSessionException = null;

            // Return
            return responseHeader;
        }

        /// <summary>
        /// Overridden to store the information returned by the server.
        /// </summary>
        /// <param name="requestHeader">The request header.</param>
        /// <param name="clientDescription">The client description.</param>
        /// <param name="serverUri">The server URI.</param>
        /// <param name="endpointUrl">The endpoint URL.</param>
        /// <param name="sessionName">Name of the session.</param>
        /// <param name="clientNonce">The client nonce.</param>
        /// <param name="clientCertificate">The client certificate.</param>
        /// <param name="millisecondsRequestedSessionTimeout">The milliseconds requested session timeout.</param>
        /// <param name="maxResponseMessageSize">Size of the max response message.</param>
        /// <param name="sessionId">The session id.</param>
        /// <param name="authenticationToken">The authentication token.</param>
        /// <param name="millisecondsRevisedSessionTimeout">The milliseconds revised session timeout.</param>
        /// <param name="serverNonce">The server nonce.</param>
        /// <param name="serverCertificate">The server certificate.</param>
        /// <param name="serverEndpoints">The server endpoints.</param>
        /// <param name="serverSoftwareCertificates">The server software certificates.</param>
        /// <param name="serverSignature">The server signature.</param>
        /// <param name="maxRequestMessageSize">Size of the max request message.</param>
        /// <returns>The create session response.</returns>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        public override ResponseHeader CreateSession(RequestHeader requestHeader, ApplicationDescription clientDescription,
            string serverUri, string endpointUrl, string sessionName, byte[] clientNonce, byte[] clientCertificate,
            double millisecondsRequestedSessionTimeout, uint maxResponseMessageSize, out NodeId sessionId,
            out NodeId authenticationToken, out double millisecondsRevisedSessionTimeout, out byte[] serverNonce,
            out byte[] serverCertificate, out EndpointDescriptionCollection serverEndpoints, out SignedSoftwareCertificateCollection serverSoftwareCertificates, out SignatureData serverSignature,
            out uint maxRequestMessageSize)
        {
            // Store parameter.
            MaxResponseMessageSize = maxResponseMessageSize;

            // MaxResponseMessageSize is stored before the base call, so it holds the sent value
            // even when CreateSession throws.
            ResponseHeader responseHeader;

            // Base code here.
            try
            {
                // The finally block sets CreateSessionCalled whether the base call returns or
                // throws. The flag therefore means that a create was attempted, not that it
                // succeeded.
                responseHeader = base.CreateSession(requestHeader, clientDescription, serverUri,
                endpointUrl, sessionName, clientNonce, clientCertificate, millisecondsRequestedSessionTimeout,
                maxResponseMessageSize, out sessionId, out authenticationToken,
                out millisecondsRevisedSessionTimeout, out serverNonce, out serverCertificate,
                out serverEndpoints, out serverSoftwareCertificates, out serverSignature,
                out maxRequestMessageSize);
            }
            catch (Exception exception)
            {
                // The exception is recorded and then rethrown with a bare throw, so callers see
                // the original stack. A later successful call clears it back to null.
                CreateSessionException = exception;
                throw;
            }
            finally
            {
                // Create Session has been called.
                CreateSessionCalled = true;
            }

            // Create Session proceeded to the end.
            CreateSessionException = null;

            // Store native receipts.
            ServerNonceFromCreateSession = serverNonce;
            // These fields are set only when the base call returned. After a failed call they keep
            // whatever an earlier successful call stored, so CreateSessionException must be
            // checked before they are trusted.
            ServerEndpoints = serverEndpoints;
            ServerSoftwareCertificates = serverSoftwareCertificates;
            ServerSignature = serverSignature;

            // Return
            return responseHeader;
        }

        /// <summary>
        /// Overridden to fill in the signature algorithm when the server has not specified it.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <param name="securityPolicyUri">The security policy URI.</param>
        /// <param name="dataToVerify">The data to verify.</param>
        /// <param name="signature">The signature.</param>
        /// <returns><c>true</c> if signature is valid, otherwise <c>false</c>.</returns>
        [SecurityCritical]
        protected override bool VerifySignature([CanBeNull] System.Security.Cryptography.X509Certificates.X509Certificate2 certificate,
            [CanBeNull] string securityPolicyUri, [CanBeNull] byte[] dataToVerify, [CanBeNull] SignatureData signature)
        {
            // The signature is rewritten only when all three hold: a signature is present, a
            // security policy is named, and the server left Algorithm empty. In every other case,
            // including a null signature, the arguments reach the base method unchanged.
            if ((signature != null) && (!string.IsNullOrEmpty(securityPolicyUri)
                && (string.IsNullOrEmpty(signature.Algorithm))))
            {
                // This stays null for any policy the switch does not list, and then the signature
                // passes through with its empty Algorithm.
                string newAlgorithm = null;
                switch (securityPolicyUri)
                {
                    // OPC UA 1.02
                    case SecurityPolicies.Basic256:
                    // Basic256 and Basic128Rsa15 share the same RSA-SHA1 signature URI. For
                    // example, a Basic256 response with an empty Algorithm is checked as rsa-sha1.
                    case SecurityPolicies.Basic128Rsa15:
                        newAlgorithm = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
                        break;
                    // OPC UA 1.03
                    case SecurityPolicies.Basic256Sha256:
                        // Basic256Sha256 maps to RSA-SHA256, so a SHA-1 URI must not be added to
                        // this case.
                        newAlgorithm = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
                        break;
                    // Policies not listed here, such as None or newer policies, get no algorithm
                    // filled in.
                    default:
                        break;
                }
                if (newAlgorithm != null)
                {
                    // The algorithm is set on a clone, so the SignatureData the caller passed in
                    // keeps its empty Algorithm and is not changed by the check.
                    signature = (SignatureData)signature.Clone();
                    signature.Algorithm = newAlgorithm;
                }
            }

            // Base code.
            return base.VerifySignature(certificate, securityPolicyUri, dataToVerify, signature);
        }

        /// <summary>
        /// Stores the validated software certificates array.
        /// </summary>
        /// <param name="softwareCertificates">The software certificates.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ValidateSoftwareCertificates([NotNull] List<SoftwareCertificate> softwareCertificates)
        {
            // The list is stored only after the base validation returns, so
            // ValidatedSoftwareCertificates refers to the same list instance the base method
            // worked on. If the base throws, the previously stored list is kept.
            NoContract.RequiresNotNull(softwareCertificates, nameof(softwareCertificates));

            // Base code here.
            base.ValidateSoftwareCertificates(softwareCertificates);

            // Remember all validated certificates.
            ValidatedSoftwareCertificates = softwareCertificates;
        }
        #endregion
    }
}
