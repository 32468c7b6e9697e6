using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.User;

namespace BriviNex.BaseLib.Security.Subject.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="ISecurityPrincipal"/> type.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    public static class ISecurityPrincipalExtension
    {
        /// <summary>
        /// Gets the user name associated with the <see cref="ISecurityPrincipal"/>,
        /// or a <b>null</b> reference (<b>Nothing</b> in Visual Basic) if no user name is available.
        /// </summary>
        /// <param name="securityPrincipal">The <see cref="ISecurityPrincipal"/> instance.</param>
        /// <returns><b>System.String</b> value.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static string SafeGetUserName([NotNull] this ISecurityPrincipal securityPrincipal)
        {
            Always.RequiresNotNull(securityPrincipal, nameof(securityPrincipal));

            // Any step that is null, or a user identity that is not a UserNameTokenUserIdentity,
            // gives null instead of an exception. Only the principal itself is required to be
            // non-null.
            return (securityPrincipal.IdentityContext?.UserIdentity as UserNameTokenUserIdentity)?.UserName;
        }
    }
}
