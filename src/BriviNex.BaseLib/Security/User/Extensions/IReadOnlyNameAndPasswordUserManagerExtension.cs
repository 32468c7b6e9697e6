#region Using Directives

using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Subject;

#endregion

namespace BriviNex.BaseLib.Security.User.Extensions;

/// <summary>
/// Implements extension functions for <see cref="IReadOnlyNameAndPasswordUserManager"/> interface.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation]
[ExceptionContractVerification]
public static class IReadOnlyNameAndPasswordUserManagerExtension
{
    /// <summary>
    /// Determines whether the specified user is known to the user manager.
    /// </summary>
    /// <param name="readOnlyNameAndPasswordUserManager">
    /// The underlying name-and-password user manager instance.
    /// </param>
    /// <param name="userName">
    /// Name of the user.
    /// </param>
    /// <returns>
    /// True if the user is known to the name-and-password user manager; false otherwise.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool IsKnown([NotNull] this IReadOnlyNameAndPasswordUserManager readOnlyNameAndPasswordUserManager, [NotNull] string userName)
    {
        // Hardening
        Always.RequiresNotNull(readOnlyNameAndPasswordUserManager, nameof(readOnlyNameAndPasswordUserManager));
        Always.RequiresNotNull(userName, nameof(userName));

        // Find returns the user's security ID, or null for an unknown name.
        return readOnlyNameAndPasswordUserManager.Find(userName) != null;
    }

    /// <summary>
    /// Verifies that the user name credentials given by the user name token are valid.
    /// </summary>
    /// <param name="readOnlyNameAndPasswordUserManager">
    /// The underlying name-and-password user manager instance.
    /// </param>
    /// <param name="userNameUserIdentityToken">
    /// The user identity token to verify.
    /// </param>
    /// <param name="userIdentity">
    /// When the method returns, the container of this parameter is updated by the outcome.
    /// </param>
    /// <returns>
    /// The outcome of user verification.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public static UserVerificationOutcome VerifyUserNameUserIdentityToken([NotNull] this IReadOnlyNameAndPasswordUserManager readOnlyNameAndPasswordUserManager, [NotNull] UserNameUserIdentityToken userNameUserIdentityToken, [CanBeNull] out IUserIdentity? userIdentity)
    {
        // Hardening
        Always.RequiresNotNull(readOnlyNameAndPasswordUserManager, nameof(readOnlyNameAndPasswordUserManager));
        Always.RequiresNotNull(userNameUserIdentityToken, nameof(userNameUserIdentityToken));

        // userIdentity stays null on every outcome except Verified.
        userIdentity = null;
        var userName = userNameUserIdentityToken.UserName;
        // The user is found by name, and the security ID found here becomes the identity's key.
        var securityId = readOnlyNameAndPasswordUserManager.Find(userName);
        if (securityId == null)
        {
            // An unknown name gives a different outcome from a wrong password.
            return UserVerificationOutcome.UnknownUser;
        }
        // The password is checked before CanLogOn. A disabled user with a wrong password gets
        // RejectedIdentityToken, and UserNotActive is reported only after a correct password.
        if (!readOnlyNameAndPasswordUserManager.VerifyPassword(securityId, userNameUserIdentityToken.Password))
        {
            return UserVerificationOutcome.RejectedIdentityToken;
        }
        if (!readOnlyNameAndPasswordUserManager.CanLogOn(securityId))
        {
            return UserVerificationOutcome.UserNotActive;
        }
        // The identity takes the stored security ID and the name as given in the token.
        userIdentity = new UserNameTokenUserIdentity(securityId, userName);
        return UserVerificationOutcome.Verified;
    }
}
