/*
 * Bridges the OPC UA SDK server to the toolkit's security model. On impersonation, ImpersonateUser
 * converts the SDK identity token to a toolkit token and asks OnVerifyUser for an outcome.
 * Failures become a status code on the event arguments. On success it builds an identity context,
 * gathers implicit well-known roles and explicit roles from the overridable hooks, and hands the
 * SDK a role-based identity linked to a toolkit principal. The host also creates the UAServer from
 * the engine's properties and converts permission assignments into SDK role permission
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Security.User;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Security.Subject;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

using IUserIdentity = BriviNex.BaseLib.Security.Subject.IUserIdentity;

namespace BriviNex.EasyOpc.UA.Toolkit.Server
{
    /// <summary>
    /// Provides custom server host functionality.
    /// </summary>
    internal class UAServerHost : ToolkitServerHost
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAServerHost" /> class.
        /// </summary>
        /// <param name="serverEngine">The server engine.</param>
        /// <param name="endpointUrlStringList">List of endpoint URL strings for the endpoints to be exposed by the server host.</param>
        /// <param name="alternateEndpointUrlStringList">List of alternate endpoint URL strings for the endpoints
        /// to be exposed by the server host.</param>
        /// <param name="hostNameList">List of host names.</param>
        /// <param name="messageSecurityModes">Set of supported message security modes.</param>
        /// <param name="userIdentityTokenTypes">Set of supported user identity token types.</param>
        /// <param name="registerWithLds">Whether to enable registering with LDS (Local Discovery Server).</param>
        /// <param name="secureLdsRegistration">Whether to enforce secure (signed, encrypted) registration of endpoints with
        /// LDS (Local Discovery Server). If true, and secure registration with LDS fails, those endpoints will not
        /// be exposed by this host.</param>
        /// <param name="parallelSampling">if set to <c>true</c> [parallel sampling].</param>
        public UAServerHost([NotNull] UAServerEngineBase serverEngine, [NotNull] [ItemNotNull] IReadOnlyList<string> endpointUrlStringList,
            [NotNull] [ItemNotNull] IReadOnlyList<string> alternateEndpointUrlStringList, [NotNull] [ItemNotNull] IReadOnlyList<string> hostNameList,
            UAMessageSecurityModes messageSecurityModes, UserIdentityTokenTypes userIdentityTokenTypes, bool registerWithLds, bool secureLdsRegistration,
            bool parallelSampling)
            : base(
                Check.PassThroughNonNull(serverEngine, nameof(serverEngine)),
                Check.PassThroughAllNonNull(endpointUrlStringList, nameof(endpointUrlStringList)),
                Check.PassThroughAllNonNull(alternateEndpointUrlStringList, nameof(alternateEndpointUrlStringList)),
                Check.PassThroughAllNonNull(hostNameList, nameof(hostNameList)),
                messageSecurityModes, userIdentityTokenTypes, registerWithLds, secureLdsRegistration, parallelSampling)
        {
        }

        /// <summary>
        /// Each get builds a fresh one-element array whose entry has the null role id and default
        /// permissions. Callers therefore never share or mutate a common instance. It is used when
        /// a permission assignment is empty.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private static RolePermissionType[] SdkNullRolePermissionTypeArray
        {
            get
            {
                var array = new RolePermissionType[1]
                {
                    new RolePermissionType()
                    {
                        RoleId = Opc.Ua.NodeId.Null
                    }
                };
                return array;
            }
        }

        #region Virtual

        /// <summary>
        /// Each call asks the engine for new SDK server properties and builds a separate UAServer
        /// around this host, passing the engine's endpoint control flag.
        /// </summary>
        [NotNull]
        public virtual UAServer CreateServer()
        {
            var serverProperties = ServerEngine.MakeSdkServerProperties();
            return new UAServer(this, serverProperties, ServerEngine.EnableEndpointControl);
        }

        /// <summary>
        /// Reports its result only through the event arguments. Each failure path sets
        /// IdentityValidationError and returns. The success path sets Identity instead.
        /// </summary>
        [Throws(typeof(Exception))]
        public virtual void ImpersonateUser([NotNull] ISession sdkSession, [NotNull] ImpersonateEventArgs impersonateEventArgs)
        {
            // Convert to EasyOpc UA security user identity token
            var sdkUserIdentityToken = impersonateEventArgs.NewIdentity;
            var sdkUserTokenPolicy = impersonateEventArgs.UserTokenPolicy;
            var sdkEndpointDescription = impersonateEventArgs.EndpointDescription;
            // A null result means the token type has no toolkit equivalent. The request is then
            // rejected here, and OnVerifyUser is never called.
            var userIdentityToken = SafeSdkUserIdentityTokenToUserIdentityToken(sdkUserIdentityToken);
            if (userIdentityToken == null)
            {
                impersonateEventArgs.IdentityValidationError = ServiceResult.Create(StatusCodes.BadIdentityTokenInvalid,
                    "User identity token type not supported: {0}.", sdkUserIdentityToken);
                return;
            }

            // Delegate user verification to the event
            var outcome = OnVerifyUser(userIdentityToken, out IUserIdentity? userIdentity);
            // Maps each verification outcome to a distinct SDK status. Authentication failure
            // gives BadIdentityTokenRejected, authorization failure gives BadUserAccessDenied, and
            // the remaining failures give BadIdentityTokenInvalid.
            switch (outcome)
            {
                // With the default OnVerifyUser, every non-anonymous token lands here. User-name
                // and certificate logins are therefore refused unless a subclass overrides
                // verification.
                case UserVerificationOutcome.NotSpecified:
                    impersonateEventArgs.IdentityValidationError = ServiceResult.Create(StatusCodes.BadIdentityTokenInvalid,
                        "User identity token not recognized: {0}.", sdkUserIdentityToken);
                    return;

                case UserVerificationOutcome.IdentificationFailure:
                    impersonateEventArgs.IdentityValidationError = ServiceResult.Create(StatusCodes.BadIdentityTokenInvalid,
                        "User identification failure.");
                    return;

                case UserVerificationOutcome.AuthenticationFailure:
                    impersonateEventArgs.IdentityValidationError = ServiceResult.Create(StatusCodes.BadIdentityTokenRejected,
                        "User authentication failure.");
                    return;

                case UserVerificationOutcome.AuthorizationFailure:
                    impersonateEventArgs.IdentityValidationError = ServiceResult.Create(StatusCodes.BadUserAccessDenied,
                        "User authorization failure.");
                    return;

                case UserVerificationOutcome.Success:
                    // Construct identity context
                    var communicationSecurity = GetCommunicationSecurityRanking(sdkSession);
                    // The client certificate is wrapped only when the session presented one.
                    // Otherwise the application identity has no certificate.
                    var applicationCertificate = sdkSession.ClientCertificate == null
                        ? null
                        : new PkiCertificate(sdkSession.ClientCertificate);
                    // Trust is granted only when a certificate exists and the ranked integrity is
                    // Plus. A session with a certificate but an integrity ranking other than Plus
                    // therefore yields false.
                    var applicationTrustValidated = applicationCertificate is not null
                                                    && communicationSecurity.Integrity == BaseLib.Sign.Plus;
                    // The application name is the certificate's URL name. It is an empty string
                    // when there is no certificate or the name cannot be read.
                    var applicationIdentity = new UAApplicationIdentity(
                        applicationCertificate?.SafeGetNameInfo(X509NameType.UrlName) ?? "", applicationTrustValidated);
                    // Missing endpoint descriptions and session diagnostics become empty strings,
                    // so the context never holds null for these.
                    string endpointUrlString = sdkEndpointDescription?.EndpointUrl ?? "";
                    string sessionName = sdkSession.SessionDiagnostics?.SessionName ?? "";
                    var identityContext = new UAIdentityContext(userIdentity, applicationIdentity, communicationSecurity,
                        endpointUrlString, sessionName);
                    // Find the security role IDs
                    var securityRoleIds = OnGetIdentityContextSecurityRoleIds(identityContext);
                    // Ids that FindSecurityRole cannot resolve are dropped silently. The query is
                    // lazy, so FindSecurityRole runs whenever the sequence is enumerated, not at
                    // this point.
                    var explicitSecurityRoles = securityRoleIds
                        .Select(securityRoleId => FindSecurityRole(securityRoleId))
                        .Where(role => role != null);
                    var implicitSecurityRoles = GetImplicitSecurityRoles(sdkSession, sdkUserIdentityToken, sdkUserTokenPolicy,
                        sdkEndpointDescription);
                    // Implicit roles come first, then explicit ones. Duplicates are not removed.
                    var securityRoles = implicitSecurityRoles.Concat(explicitSecurityRoles);

                    // Construct an identity for the SDK
                    var innerSdkIdentity = new UserIdentity(sdkUserIdentityToken);
                    // The SDK identity gets an empty role list, because the roles are held by the
                    // toolkit principal.
                    var sdkRoleBasedIdentity = new ToolkitRoleBasedIdentity(innerSdkIdentity, new List<Role>(), MemoryConverter);
                    var toolkitSecurityPrincipal = new ToolkitSecurityPrincipal(identityContext, securityRoles, sdkRoleBasedIdentity);
                    // The principal needs the identity and the identity needs the principal. This
                    // circular link is therefore completed after both objects exist.
                    sdkRoleBasedIdentity.ToolkitSecurityPrincipal = toolkitSecurityPrincipal;

                    impersonateEventArgs.Identity = sdkRoleBasedIdentity;
                    return;
            }
        }

        /// <summary>
        /// Resolves each entry's role id through MemoryConverter and casts its permissions to uint.
        /// An empty assignment yields one entry with the null role. If every entry fails
        /// resolution, the result is an empty collection rather than the null-role entry.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        public RolePermissionTypeCollection PermissionAssignmentToSdkRolePermissionTypeCollection(
            [NotNull] UAPermissionAssignment permissionAssignment)
        {
            IEnumerable<RolePermissionType> rolePermissionTypes;
            if (permissionAssignment.Count != 0)
            {
                rolePermissionTypes = permissionAssignment
                    .Select(permissions =>
                    {
                        // A non-null return from ResolveNodeId marks a failed resolution. That
                        // entry becomes null and is filtered out below.
                        if (MemoryConverter!.ResolveNodeId(permissions.RoleId, out NodeId roleId) != null)
                            return null;
                        return new RolePermissionType
                        {
                            Permissions = (uint) permissions.Permissions,
                            RoleId = roleId,
                        };
                    })
                    .Where(type => type != null)!;
            }
            else
            {
                // Substitutes the single null-role entry so that an empty assignment still
                // produces one role permission.
                IEnumerable<RolePermissionType> sdkNullRoles = SdkNullRolePermissionTypeArray;
                rolePermissionTypes = sdkNullRoles;
            }
            // The collection constructor enumerates the lazy query, so role resolution happens at
            // this point.
            return new RolePermissionTypeCollection(rolePermissionTypes);
        }

        /// <summary>
        /// By default the id is looked up through UASecurityRole. A null return means an unknown
        /// id, which ImpersonateUser discards.
        /// </summary>
        [CanBeNull]
        protected virtual ISecurityRole FindSecurityRole([NotNull] string securityRoleId)
        {
            return UASecurityRole.FromSecurityRoleId(securityRoleId);
        }

        /// <summary>
        /// By default no explicit role ids are returned, so a session holds only its implicit
        /// roles.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        protected virtual IEnumerable<string> OnGetIdentityContextSecurityRoleIds([NotNull] IIdentityContext identityContext)
        {
            return Array.Empty<string>();
        }


        /// <summary>
        /// Default verification accepts only anonymous tokens, giving them an anonymous user
        /// identity. Every other token returns NotSpecified with a null identity.
        /// </summary>
        protected virtual UserVerificationOutcome OnVerifyUser([NotNull] IUserIdentityToken userIdentityToken, [CanBeNull] out IUserIdentity? userIdentity)
        {
            // Assigns the out parameter up front so that every return path leaves it set.
            userIdentity = null!;

            if (userIdentityToken is AnonymousUserIdentityToken)
            {
                userIdentity = new AnonymousTokenUserIdentity();
                return UserVerificationOutcome.Success;
            }

            return UserVerificationOutcome.NotSpecified;
        }


        /// <summary>
        /// Converts anonymous, user-name and X509 tokens. A null token or any other type returns
        /// null.
        /// </summary>
        [CanBeNull]
        protected virtual IUserIdentityToken? SafeSdkUserIdentityTokenToUserIdentityToken(
            [CanBeNull] UserIdentityToken? sdkUserIdentityToken)
        {
            switch (sdkUserIdentityToken)
            {
                case AnonymousIdentityToken:
                    return new AnonymousUserIdentityToken();
                case UserNameIdentityToken userNameIdentityToken:
                    // A missing user name becomes an empty string. The password is the UTF-8
                    // decoding of the decrypted bytes, and it is empty when there are no bytes or
                    // decoding yields null.
                    string userName = userNameIdentityToken.UserName ?? "";
                    string password = userNameIdentityToken.DecryptedPassword is null
                        ? ""
                        : System.Text.Encoding.UTF8.SafeGetString(userNameIdentityToken.DecryptedPassword) ?? "";
                    return new UserNameUserIdentityToken(userName, password);
                case X509IdentityToken x509IdentityToken:
                    // A token without a certificate is given a new empty X509Certificate2, so the
                    // toolkit token never receives null.
                    return new X509CertificateUserIdentityToken(x509IdentityToken.Certificate ?? new System.Security.Cryptography.X509Certificates.X509Certificate2());
                default:
                    return null;
            }
        }

        #endregion

        #region Internals

        /// <summary>
        /// Iterator over the well-known roles derived from the session. It yields nothing without a
        /// session. Example: a user-name token on a SignAndEncrypt endpoint yields Anonymous,
        /// AuthenticatedUser and TrustedApplication, while an anonymous token on a None endpoint
        /// yields only Anonymous.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private IEnumerable<ISecurityRole> GetImplicitSecurityRoles(
            [CanBeNull] ISession? sdkSession, [CanBeNull] UserIdentityToken? sdkUserIdentityToken,
            [CanBeNull] UserTokenPolicy? sdkUserTokenPolicy, [CanBeNull] EndpointDescription? sdkEndpointDescription)
        {
            // Based on https://reference.opcfoundation.org/v104/Core/docs/Part3/4.8.4/#4.8.4.2.2:
            if (sdkSession is not null)
            {
                // Well-known role 'Endpoint\Anonymous'
                yield return UASecurityRoles.Anonymous;
                // A null token counts as unauthenticated, the same as an anonymous one.
                if (sdkUserIdentityToken is not null && sdkUserIdentityToken is not AnonymousIdentityToken)
                {
                    // Well-known role 'Endpoint\AuthenticatedUser'
                    yield return UASecurityRoles.AuthenticatedUser;
                }
                // With no endpoint description, TrustedApplication is never granted.
                if (sdkEndpointDescription is not null)
                {
                    if (sdkEndpointDescription.SecurityMode == MessageSecurityMode.Sign
                        || sdkEndpointDescription.SecurityMode == MessageSecurityMode.SignAndEncrypt)
                    {
                        // Well-known role 'Endpoint\TrustedApplication'
                        yield return UASecurityRoles.TrustedApplication;
                    }
                }
            }
        }

        #endregion            
    }
}
