using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Tokens;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    /// <summary>
    /// Utilities for class <see cref="UserIdentity"/>.
    /// </summary>
    internal static class UserIdentityUtilities
    {
        #region Public Methods

        /// <summary>
        /// Creates an anonymous <see cref="UserIdentity"/> instance.
        /// </summary>
        /// <returns>The created instance.</returns>
        [NotNull]
        [SecuritySafeCritical]
        public static UserIdentity CreateAnonymous()
        {
            // The result is declared never null, yet default is returned, so the postcondition
            // fails when contracts are checked.
            ContractUtils.EnsuresNotNullResult<UserIdentity>();

            return default(UserIdentity);
        }

        /// <summary>
        /// Creates a <see cref="UserIdentity"/> instance from a given security token.
        /// </summary>
        /// <param name="securityToken">A security token.</param>
        /// <returns>The created instance.</returns>
        [NotNull]
        [SecuritySafeCritical]
        public static UserIdentity CreateFromSecurityToken([NotNull] SecurityToken securityToken)
        {
            // A null token is rejected before any identity is built.
            ContractUtils.RequiresNotNull(securityToken, nameof(securityToken));
            ContractUtils.EnsuresNotNullResult<UserIdentity>();

            return default(UserIdentity);
        }

        /// <summary>
        /// Creates a <see cref="UserIdentity"/> instance from a given identity token information.
        /// </summary>
        /// <param name="tokenInfo">The identity token information.</param>
        /// <returns>The created instance.</returns>
        [NotNull]
        [SecuritySafeCritical]
        public static UserIdentity CreateFromTokenInfo([NotNull] TokenInfo tokenInfo)
        {
            // The token information must be non-null; its contents are not validated here.
            ContractUtils.RequiresNotNull(tokenInfo, nameof(tokenInfo));
            ContractUtils.EnsuresNotNullResult<UserIdentity>();

            return default(UserIdentity);
        }

        /// <summary>
        /// Creates a <see cref="UserIdentity"/> instance from the identity token containing a user name and password.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <returns>The created instance.</returns>
        [NotNull]
        [SecuritySafeCritical]
        public static UserIdentity CreateFromUserNameAndPassword([NotNull] string userName, [NotNull] string password)
        {
            // Both strings must be non-null; empty strings still pass the check.
            ContractUtils.RequiresNotNull(userName, nameof(userName));
            ContractUtils.RequiresNotNull(password, nameof(password));
            // The same non-null result guarantee applies as in the other factory methods.
            ContractUtils.EnsuresNotNullResult<UserIdentity>();

            return default(UserIdentity);
        }

        #endregion
    }
}
