/*
 * Exposes private members of Opc.Ua.Client.Session to SessionShim through reflection, so that
 * Open2 can repeat the base class's session-opening steps. Each private field is wrapped in a
 * same-named property that reads or writes the base instance's field. Each private method is
 * wrapped in a private method that boxes its arguments into an object array and invokes it. The
 * FieldInfo and MethodInfo handles are looked up once, in static initializers, and shared by every
 * instance. OpenValidateIdentity is the one piece with its own logic: it picks the user identity,
 * its token policy and whether encryption is required before CreateSession is sent.
 */
#pragma warning disable 1692,1591

using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    internal partial class SessionShim
    {
        /// <summary>
        /// The private method is resolved by name once, when the type initializes. Every lookup in
        /// this file targets the base Session type, not SessionShim, because that is where the
        /// private members are declared.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo CreateRequestHeaderPerUserTokenPolicyMethodInfo = typeof(Opc.Ua.Client.Session).GetRequiredMethod("CreateRequestHeaderPerUserTokenPolicy",
                BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Backs GetCurrentTokenServerNonce, which Open2 calls before validating the new server
        /// nonce.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo GetCurrentTokenServerNonceMethodInfo = typeof(Opc.Ua.Client.Session).GetRequiredMethod("GetCurrentTokenServerNonce",
                BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Backs IndicateSessionConfigurationChanged, which Open2 calls once the session details
        /// are stored.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo IndicateSessionConfigurationChangedMethodInfo = typeof(Opc.Ua.Client.Session).GetRequiredMethod("IndicateSessionConfigurationChanged",
                BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Field handle for the base class's private domain-check flag, which Open2 sets only when
        /// the server certificate is validated.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_checkDomainFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_checkDomain",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// The getter unboxes the result of GetValue, so the cast only works while the base field
        /// is exactly of type bool.
        /// </summary>
        private bool m_checkDomain
        {
            // The value is read from the base Session part of this same instance, so it always
            // reflects what the base class holds.
            get => (bool)m_checkDomainFieldInfo.GetValue(this);
            // The bool is boxed for SetValue and written straight into the base instance's field.
            set => m_checkDomainFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Backs the m_configuration property, whose values Open2 reads for the certificate
        /// validator, the nonce length, the application identity and the default session timeout.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_configurationFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_configuration",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Open2 reads this without a null check, so the base constructor is expected to have
        /// filled it.
        /// </summary>
        [CanBeNull]
        private ApplicationConfiguration m_configuration
        {
            // A reference-type field, so a null field value comes back as null without the cast
            // failing.
            get => (ApplicationConfiguration)m_configurationFieldInfo.GetValue(this);
            set => m_configurationFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the base class's private ECC ephemeral key field.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_eccServerEphemeralKeyFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_eccServerEphemeralKey",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Passed to identityToken.Encrypt during activation; it can be null.
        /// </summary>
        [CanBeNull]
        private Nonce m_eccServerEphemeralKey
        {
            get => (Nonce)m_eccServerEphemeralKeyFieldInfo.GetValue(this);
            set => m_eccServerEphemeralKeyFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private endpoint field that OpenValidateIdentity and Open2 read the
        /// endpoint description from.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_endpointFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_endpoint",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Holds the endpoint given to the session's constructor; its Description drives policy and
        /// certificate selection in OpenValidateIdentity and Open2.
        /// </summary>
        [CanBeNull]
        private ConfiguredEndpoint m_endpoint
        {
            get => (ConfiguredEndpoint)m_endpointFieldInfo.GetValue(this);
            set => m_endpointFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private identity field that Open2 fills in after a successful activation.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_identityFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_identity",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Written by Open2 under m_lock only after ActivateSession succeeds, so a failed open
        /// leaves the previous value in place.
        /// </summary>
        [CanBeNull]
        private IUserIdentity m_identity
        {
            get => (IUserIdentity)m_identityFieldInfo.GetValue(this);
            set => m_identityFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private instance-certificate field used in signing and encryption during
        /// activation.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_instanceCertificateFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_instanceCertificate",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// The client's instance certificate: Open2 signs the server certificate and nonce with it
        /// and passes it on to token encryption.
        /// </summary>
        [CanBeNull]
        private X509Certificate2 m_instanceCertificate
        {
            get => (X509Certificate2)m_instanceCertificateFieldInfo.GetValue(this);
            set => m_instanceCertificateFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private instance-certificate chain field used in token encryption.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_instanceCertificateChainFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_instanceCertificateChain",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// The client certificate chain handed to identityToken.Encrypt.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        private X509Certificate2Collection m_instanceCertificateChain
        {
            get => (X509Certificate2Collection)m_instanceCertificateChainFieldInfo.GetValue(this);
            set => m_instanceCertificateChainFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// The base class's lock object, looked up so that state changes here are made under the
        /// same lock the base class uses.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_lockFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_lock",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Read-only on purpose: the lock object is only taken, never replaced. A null value would
        /// make the lock statements throw.
        /// </summary>
        [CanBeNull]
        private object m_lock => m_lockFieldInfo.GetValue(this);

        /// <summary>
        /// Handle for the private field holding the server-revised maximum request size.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_maxRequestMessageSizeFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_maxRequestMessageSize",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Filled from the CreateSession response's MaxRequestMessageSize and unboxed as uint, the
        /// field's exact type.
        /// </summary>
        private uint m_maxRequestMessageSize
        {
            get => (uint)m_maxRequestMessageSizeFieldInfo.GetValue(this);
            set => m_maxRequestMessageSizeFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private preferred-locales field sent on ActivateSession.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_preferredLocalesFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_preferredLocales",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Replaced by Open2 only when the caller supplies a non-empty list; otherwise whatever the
        /// base class already held is sent on ActivateSession.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        private StringCollection m_preferredLocales
        {
            get => (StringCollection)m_preferredLocalesFieldInfo.GetValue(this);
            set => m_preferredLocalesFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private field holding the previous server nonce.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_previousServerNonceFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_previousServerNonce",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Set from GetCurrentTokenServerNonce at the end of a successful Open2.
        /// </summary>
        [CanBeNull]
        private byte[] m_previousServerNonce
        {
            get => (byte[])m_previousServerNonceFieldInfo.GetValue(this);
            set => m_previousServerNonceFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private server-certificate field.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_serverCertificateFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_serverCertificate",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// The first certificate of the endpoint's server certificate chain, stored only after
        /// activation succeeds.
        /// </summary>
        [CanBeNull]
        private X509Certificate2 m_serverCertificate
        {
            get => (X509Certificate2)m_serverCertificateFieldInfo.GetValue(this);
            set => m_serverCertificateFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private server-nonce field.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_serverNonceFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_serverNonce",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Ends up holding the nonce from the ActivateSession response, not the one from
        /// CreateSession.
        /// </summary>
        [CanBeNull]
        private byte[] m_serverNonce
        {
            get => (byte[])m_serverNonceFieldInfo.GetValue(this);
            set => m_serverNonceFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private session-name field.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_sessionNameFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_sessionName",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// The name passed to Open2, stored after activation.
        /// </summary>
        [CanBeNull]
        private string m_sessionName
        {
            get => (string)m_sessionNameFieldInfo.GetValue(this);
            set => m_sessionNameFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private session-timeout field.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_sessionTimeoutFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_sessionTimeout",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Unboxed as double; Open2 stores the server's RevisedSessionTimeout here, which can
        /// differ from the requested value.
        /// </summary>
        private double m_sessionTimeout
        {
            get => (double)m_sessionTimeoutFieldInfo.GetValue(this);
            set => m_sessionTimeoutFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private system-context field.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_systemContextFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_systemContext",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Never replaced here; Open2 only sets its PreferredLocales, SessionId and UserIdentity,
        /// so it must already exist.
        /// </summary>
        [CanBeNull]
        private SessionSystemContext m_systemContext
        {
            get => (SessionSystemContext)m_systemContextFieldInfo.GetValue(this);
            set => m_systemContextFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Handle for the private user-token security policy field.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly FieldInfo m_userTokenSecurityPolicyUriFieldInfo = typeof(Opc.Ua.Client.Session).GetRequiredField("m_userTokenSecurityPolicyUri",
                BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Read by Open2 as the policy argument to identityToken.Encrypt.
        /// </summary>
        [CanBeNull]
        private string m_userTokenSecurityPolicyUri
        {
            get => (string)m_userTokenSecurityPolicyUriFieldInfo.GetValue(this);
            set => m_userTokenSecurityPolicyUriFieldInfo.SetValue(this, value);
        }

        /// <summary>
        /// Backs BuildCertificateData, which produces the client certificate bytes sent on
        /// CreateSession.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo BuildCertificateDataMethodInfo = typeof(Opc.Ua.Client.Session).GetRequiredMethod("BuildCertificateData",
                BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Backs StartKeepAliveTimerAsync, the last network-related step of Open2.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo StartKeepAliveTimerAsyncMethodInfo = typeof(Opc.Ua.Client.Session).GetRequiredMethod("StartKeepAliveTimerAsync",
                BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// The five Validate handles below back the server response checks that Open2 runs after
        /// CreateSession.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo ValidateServerCertificateApplicationUriMethodInfo = typeof(Opc.Ua.Client.Session)
            .GetRequiredMethod("ValidateServerCertificateApplicationUri", BindingFlags.Instance | BindingFlags.NonPublic);

        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo ValidateServerCertificateDataMethodInfo = typeof(Opc.Ua.Client.Session)
            .GetRequiredMethod("ValidateServerCertificateData", BindingFlags.Instance | BindingFlags.NonPublic);

        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo ValidateServerNonceMethodInfo = typeof(Opc.Ua.Client.Session)
            .GetRequiredMethod("ValidateServerNonce", BindingFlags.Instance | BindingFlags.NonPublic);

        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo ValidateServerEndpointsMethodInfo = typeof(Opc.Ua.Client.Session)
            .GetRequiredMethod("ValidateServerEndpoints", BindingFlags.Instance | BindingFlags.NonPublic);

        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly MethodInfo ValidateServerSignatureMethodInfo = typeof(Opc.Ua.Client.Session)
            .GetRequiredMethod("ValidateServerSignature", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Produces the client certificate and certificate-chain bytes that are sent on
        /// CreateSession and later checked against the server signature.
        /// </summary>
        private void BuildCertificateData([CanBeNull] out byte[] clientCertificateData,
            [CanBeNull] out byte[] clientCertificateChainData)
        {
            // Both slots start null; they exist to receive the two out parameters of the reflected
            // method.
            var refParameters = new object[2];
            BuildCertificateDataMethodInfo.FoldedInvoke(this, refParameters);
            // Reads the out values back from the same array passed to the invoke, which is where
            // reflection places by-reference results.
            clientCertificateData = (byte[])refParameters[0];
            clientCertificateChainData = (byte[])refParameters[1];
        }

        /// <summary>
        /// Builds the request header from the identity-token policy and the endpoint policy; Open2
        /// uses it for the CreateSession call that carries a certificate.
        /// </summary>
        [NotNull]
        private RequestHeader CreateRequestHeaderPerUserTokenPolicy([CanBeNull] string identityTokenSecurityPolicyUri,
            [CanBeNull] string endpointSecurityPolicyUri)
        {
            // The two strings are passed in the order the private method declares them; either can
            // be null.
            return (RequestHeader)CreateRequestHeaderPerUserTokenPolicyMethodInfo.FoldedInvoke(this,
                new object[] { identityTokenSecurityPolicyUri, endpointSecurityPolicyUri });
        }

        [CanBeNull]
        private byte[] GetCurrentTokenServerNonce()
        {
            // Takes no arguments, so null stands in for the argument array. The result is the
            // nonce of the identity token currently in use, and can be null.
            return (byte[])GetCurrentTokenServerNonceMethodInfo.FoldedInvoke(this, null);
        }

        private void IndicateSessionConfigurationChanged()
        {
            // Invoked for its effect only; nothing is returned.
            IndicateSessionConfigurationChangedMethodInfo.FoldedInvoke(this, null);
        }

        /// <summary>
        /// Runs before CreateSession. It rejects a session that is already connected or an endpoint
        /// policy the client cannot handle, resolves the identity and its token policy when the
        /// server's ApplicationUri is known, and decides whether a secure channel or the token
        /// policy requires encryption.
        /// </summary>
        private void OpenValidateIdentity([CanBeNull] ref IUserIdentity identity, [NotNull] out UserIdentityToken identityToken,
            [NotNull] out UserTokenPolicy identityPolicy,
            [CanBeNull] out string securityPolicyUri, out bool requireEncryption)
        {
            // The Connected check is made under the base class's lock so it sees a consistent
            // state.
            lock (m_lock)
            {
                if (Connected) {
                    throw new ServiceResultException(StatusCodes.BadInvalidState, "Already connected to server.").SetErrorId("BriviNex.{49A40696}");
                }
            }

            // The endpoint's own security policy; it is returned to the caller as the policy used
            // for signing.
            securityPolicyUri = m_endpoint.Description.SecurityPolicyUri;

            // check that the security policy is supported by the client.
            if (SecurityPolicies.GetDisplayName(securityPolicyUri) == null)
            {
                // GetDisplayName returns null for a policy URI the client does not know, and that
                // case is turned into BadSecurityChecksFailed.
                throw ServiceResultException.Create(StatusCodes.BadSecurityChecksFailed,
                    "The chosen security policy is not supported by the client to connect to the server.");
            }

            // select the user identity and its token policy.
            identityToken = null;
            // When the server's ApplicationUri is null, both outputs stay null here and Open2
            // resolves them after CreateSession instead.
            identityPolicy = null;

            if (m_endpoint.Description.Server.ApplicationUri != null)
            {
                // A caller-supplied identity is used as is; otherwise CreateUserIdentity supplies
                // one, through IdentityFunction when it is set. Because identity is passed by ref,
                // the chosen one flows back to Open2.
                if (null == identity) {
                    identity = CreateUserIdentity(m_endpoint.Description);
                }

                identityToken = identity.GetIdentityToken();
                // The first lookup matches on the token's PolicyId under the endpoint's security
                // policy.
                identityPolicy = m_endpoint.Description.FindUserTokenPolicy(identityToken.PolicyId, securityPolicyUri);

                if (identityPolicy == null)
                {
                    // Fallback to look up policy based on user token type if not able to find one with the same PolicyId.
                    identityPolicy = m_endpoint.Description.FindUserTokenPolicy(identity.TokenType, identity.IssuedTokenType, securityPolicyUri);

                    // Neither the PolicyId lookup nor the token-type lookup matched, so the
                    // identity cannot be used on this endpoint.
                    if (identityPolicy == null)
                    {
                        throw ServiceResultException.Create(StatusCodes.BadIdentityTokenRejected, "Endpoint does not support the user identity type provided.");
                    }
                    // The token takes the PolicyId of the policy found by type, so that the server
                    // recognises it.
                    identityToken.PolicyId = identityPolicy.PolicyId;
                }
            }

            // Encryption is required unless the endpoint security policy is None.
            requireEncryption = securityPolicyUri != Opc.Ua.SecurityPolicies.None;

            // With security policy None, encryption is still required when the user token policy demands it.
            if (!requireEncryption && null != identityPolicy) {
                // Example: with endpoint policy None, a UserName policy whose SecurityPolicyUri is
                // Basic256Sha256 gives true, while an Anonymous policy, or one whose URI is empty
                // or None, gives false.
                requireEncryption = !string.IsNullOrEmpty(identityPolicy.SecurityPolicyUri)
                                        && identityPolicy.TokenType != UserTokenType.Anonymous
                                        && identityPolicy.SecurityPolicyUri != Opc.Ua.SecurityPolicies.None;
            }
        }

        private ValueTask StartKeepAliveTimerAsync()
        {
            // The reflected method returns a boxed ValueTask, which is unboxed here without
            // awaiting it.
            return (ValueTask)StartKeepAliveTimerAsyncMethodInfo.FoldedInvoke(this, null);
        }

        private void ValidateServerCertificateApplicationUri([CanBeNull] X509Certificate2 serverCertificate,
            [NotNull] ConfiguredEndpoint endpoint)
        {
            // The endpoint is null-checked before the invoke, so a null shows up as a
            // null-argument failure rather than an error inside the reflected call.
            ValidateServerCertificateApplicationUriMethodInfo.FoldedInvoke(this,
                new object[] { serverCertificate, Check.PassThroughNonNull(endpoint, nameof(endpoint)) });
        }

        private void ValidateServerCertificateData([CanBeNull] byte[] serverCertificateData)
        {
            // Checks the certificate bytes returned by CreateSession against the certificate the
            // client expected.
            ValidateServerCertificateDataMethodInfo.FoldedInvoke(this, new object[] { serverCertificateData });
        }

        private void ValidateServerEndpoints([CanBeNull, ItemCanBeNull] EndpointDescriptionCollection serverEndpoints)
        {
            // Compares the endpoint list returned by CreateSession with the endpoint the client
            // connected to.
            ValidateServerEndpointsMethodInfo.FoldedInvoke(this, new object[] { serverEndpoints });
        }

        /// <summary>
        /// The last parameter defaults to None; Open2 always passes the endpoint's own
        /// SecurityMode.
        /// </summary>
        private void ValidateServerNonce(IUserIdentity identity, [CanBeNull] byte[] serverNonce,
            [CanBeNull] string securityPolicyUri, [CanBeNull] byte[] previousServerNonce,
            MessageSecurityMode channelSecurityMode = MessageSecurityMode.None)
        {
            // All five values are boxed in declaration order, including the enum.
            ValidateServerNonceMethodInfo.FoldedInvoke(this, new object[] { identity, serverNonce,
                securityPolicyUri, previousServerNonce, channelSecurityMode });
        }

        private void ValidateServerSignature([CanBeNull] X509Certificate2 serverCertificate,
            [CanBeNull] SignatureData serverSignature, [CanBeNull] byte[] clientCertificateData,
            [CanBeNull] byte[] clientCertificateChainData, [CanBeNull] byte[] clientNonce)
        {
            // The client nonce is included so the signature can be checked against the data the
            // client sent in CreateSession.
            ValidateServerSignatureMethodInfo.FoldedInvoke(this, new object[] { serverCertificate, serverSignature,
                clientCertificateData, clientCertificateChainData, clientNonce });
        }
    }
}
