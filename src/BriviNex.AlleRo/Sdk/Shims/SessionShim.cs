#pragma warning disable 1591

using System;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    /// <summary>
    /// Shim for extraction of objects marked as "Obsolete".
    /// </summary>
    /// <remarks>
    /// <para>
    /// Obsolete members in session-related code wrongly impose obsolete-ness on other members in the related parameter and return types, which they shouldn't.
    /// This class extracts most of the important interface from session, shimming the parts related to obsolete and fishy members.
    /// </para>
    /// <para>
    /// A better approach would rather have been to change the way members are declared obsolete so that it doesn't "cut" the dependent types as obsolete too.
    /// </para>
    /// </remarks>
    internal partial class SessionShim : Session
    {
        /// <summary>
        /// This error id is attached when a configured client certificate cannot be found, so
        /// callers can tell that case apart.
        /// </summary>
        public const string ClientCertificateNotFoundErrorId = "BriviNex.{18C56AA9}";

        /// <summary>
        /// The constructor used when creating only a channel, without creating a session.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="configuration"></param>
        /// <param name="endpoint"></param>
        /// <param name="clientCertificate"></param>
        public SessionShim([NotNull] ITransportChannel channel, [NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint,
            [CanBeNull] System.Security.Cryptography.X509Certificates.X509Certificate2 clientCertificate)
            : base(Check.PassThroughNonNull(channel, nameof(channel)), Check.PassThroughNonNull(configuration, nameof(configuration)), Check.PassThroughNonNull(endpoint, nameof(endpoint)),
                clientCertificate)
        {
        }

        /// <summary>
        /// Used to create a copy of a session.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="template"></param>
        /// <param name="copyEventHandlers"></param>
        public SessionShim([NotNull] ITransportChannel channel, [NotNull] Session template, bool copyEventHandlers)
            : base(Check.PassThroughNonNull(channel, nameof(channel)), Check.PassThroughNonNull(template, nameof(template)), copyEventHandlers)
        {
        }

        /// <summary>
        /// Diagnostic infos returned by the ActivateSession call.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public DiagnosticInfoCollection ActivateSessionDiagnosticInfos { [Pure] get; private set; }

        /// <summary>
        /// Response header of the ActivateSession call.
        /// </summary>
        [CanBeNull]
        public ResponseHeader ActivateSessionResponseHeader { [Pure] get; private set; }

        /// <summary>
        /// Results returned by the ActivateSession call.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public StatusCodeCollection ActivateSessionResults { [Pure] get; private set; }

        /// <summary>
        /// The authentication token assigned to the session.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The base implementation, Session.AuthenticationToken, is marked as obsolete because of Session.CloseSession(),
        /// which it should perhaps not be.
        /// </para>
        /// </remarks>
        [CanBeNull]
        public new NodeId AuthenticationToken
        {
            // The base member is marked obsolete. This re-exposes the same value without the
            // obsolete marking.
            [Pure] get => base.AuthenticationToken;
            protected set => base.AuthenticationToken = value;
        }

        /// <summary>
        /// List of software certificates of the client.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public SignedSoftwareCertificateCollection ClientSoftwareCertificates { [Pure] get; private set; }

        /// <summary>
        /// This holds the exception from the last CloseSession call, and is null after a successful
        /// one.
        /// </summary>
        [CanBeNull]
        public Exception CloseSessionException { [Pure] get; private set; }

        /// <summary>
        /// Flag to remember whether a CreateSession call was attempted. Used in special cases.
        /// </summary>
        public bool CreateSessionCalled { [Pure] get; private set; }

        /// <summary>
        /// This holds the exception from the last CreateSessionAsync call, and is null after a
        /// successful one. Create reads it to decide whether a server-side session exists.
        /// </summary>
        [CanBeNull]
        public Exception CreateSessionException { [Pure] get; private set; }

        /// <summary>
        /// Getter/setter for the function that can be used to choose the identity at the time that secure session is opened.
        /// </summary>
        [CanBeNull]
        public Func<EndpointDescription, IUserIdentity> IdentityFunction { [Pure] get; private set; }

        /// <summary>
        /// The maximum response message size which the client  can receive
        /// </summary>
        public uint MaxResponseMessageSize { [Pure] get; private set; }

        /// <summary>
        /// Array of endpoints offered by the server.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public EndpointDescriptionCollection ServerEndpoints { [Pure] get; private set; }

        /// <summary>
        /// The last server nonce received during the last ActivateSession
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is especially important when using UserName token with another encryption that None,
        /// since the next request the user changes to the UserName token needs to use the server nonce from the ActivateSession
        /// and not from the last CreateSession.
        /// </para>
        /// </remarks>
        [CanBeNull]
        public byte[] ServerNonceFromActivateSession { [Pure] get; private set; }

        /// <summary>
        /// The last server nonce received during the last CreateSession call.
        /// </summary>
        [CanBeNull]
        public byte[] ServerNonceFromCreateSession { [Pure] get; private set; }

        /// <summary>
        /// Server signature obtained in the CreateSession response.
        /// </summary>
        [CanBeNull]
        public SignatureData ServerSignature { [Pure] get; private set; }

        /// <summary>
        /// List of software certificates of the server.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public SignedSoftwareCertificateCollection ServerSoftwareCertificates { [Pure] get; private set; }

        public override async Task<ActivateSessionResponse> ActivateSessionAsync(RequestHeader requestHeader,
            SignatureData clientSignature, [CanBeNull, ItemCanBeNull] SignedSoftwareCertificateCollection clientSoftwareCertificates,
            [CanBeNull, ItemCanBeNull] StringCollection localeIds, ExtensionObject userIdentityToken, SignatureData userTokenSignature, CancellationToken ct)
        {
            // This is recorded before the call, so it is kept even when ActivateSession fails.
            ClientSoftwareCertificates = clientSoftwareCertificates;

            ActivateSessionResponse response = await base.ActivateSessionAsync(requestHeader, clientSignature, clientSoftwareCertificates, localeIds, userIdentityToken, userTokenSignature, ct);

            // These fields change only after a successful response; on failure they keep their
            // earlier values.
            ServerNonceFromActivateSession = response.ServerNonce;
            ActivateSessionResults = response.Results;
            ActivateSessionDiagnosticInfos = response.DiagnosticInfos;
            ActivateSessionResponseHeader = response.ResponseHeader;

            return response;
        }

        [Obsolete("Call Close instead. Service Call doesn't clean up Session.")]
        public override ResponseHeader CloseSession(RequestHeader requestHeader, bool deleteSubscriptions)
        {
            ResponseHeader result;
            try
            {
                result = base.CloseSession(requestHeader, deleteSubscriptions);
            }
            catch (Exception exception)
            {
                // The failure is recorded and then rethrown unchanged. A later success clears it
                // at the line below.
                CloseSessionException = exception;
                throw;
            }
            CloseSessionException = null;
            return result;
        }

        [Obsolete("Call Create instead. Service Call doesn't create Session.")]
        public override async Task<CreateSessionResponse> CreateSessionAsync(RequestHeader requestHeader,
            ApplicationDescription clientDescription, string serverUri, string endpointUrl, string sessionName,
            byte[] clientNonce, byte[] clientCertificate, double millisecondsRequestedSessionTimeout, uint maxResponseMessageSize, CancellationToken ct)
        {
            // This is recorded before the request, so it reflects the last attempt even if that
            // attempt fails.
            MaxResponseMessageSize = maxResponseMessageSize;

            // Note: similar workaround also applies in "Create"
            string fixedEndpointUrl = endpointUrl;
            // This is the same scheme rewrite as in Create. It is needed here because the URL in
            // the request comes from EndpointUrl, which keeps the opc.http or opc.https scheme.
            if (endpointUrl != null)
            {
                fixedEndpointUrl = UriUtilities.SafeReplaceScheme(fixedEndpointUrl, "opc.http", "http") ?? fixedEndpointUrl;
                fixedEndpointUrl = UriUtilities.SafeReplaceScheme(fixedEndpointUrl, "opc.https", "https") ?? fixedEndpointUrl;
            }

            CreateSessionResponse response;
            try
            {
                response = await base.CreateSessionAsync(requestHeader, clientDescription, serverUri, fixedEndpointUrl, sessionName, clientNonce, clientCertificate, millisecondsRequestedSessionTimeout, maxResponseMessageSize, ct);
            }
            catch (Exception exception)
            {
                // CreateSessionCalled is set in finally, so it becomes true for failed attempts as
                // well as successful ones.
                CreateSessionException = exception;
                throw;
            }
            finally
            {
                CreateSessionCalled = true;
            }
            CreateSessionException = null;

            // These are stored only after a successful response. A failed attempt leaves the
            // previous values.
            ServerNonceFromCreateSession = response.ServerNonce;
            ServerEndpoints = response.ServerEndpoints;
            ServerSoftwareCertificates = response.ServerSoftwareCertificates;
            ServerSignature = response.ServerSignature;

            return response;
        }

        /// <summary>
        /// Creates the user identity for the given endpoint, using the identity function when one is set.
        /// </summary>
        [NotNull]
        protected virtual IUserIdentity CreateUserIdentity([NotNull] EndpointDescription endpointDescription)
        {
            // With no function set, or when it returns null, a default UserIdentity is used, so
            // the result is never null.
            if (IdentityFunction == null)
            {
                return new UserIdentity();
            }

            IUserIdentity identity = IdentityFunction(endpointDescription);
            return identity ?? new UserIdentity();
        }
    }
}
