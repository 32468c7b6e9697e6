#region Using Directives

using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Security.User.Extensions;

/// <summary>
/// Implements extension functions for <see cref="IReadOnlyNameAndPasswordUserManager2"/> interface.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation]
[ExceptionContractVerification]
public static class IReadOnlyNameAndPasswordUserManager2Extension
{
    /// <summary>
    /// Gets a user record information of the specified user, a record that describes the user entry in the user manager.
    /// </summary>
    /// <param name="readOnlyNameAndPasswordUserManager2">
    /// The underlying name-and-password user manager instance.
    /// </param>
    /// <param name="securityId">
    /// Security identifier of the user.
    /// </param>
    /// <param name="userRecordInfo">
    /// The container of the retrieved information, or null if the method is not successful (returns false).
    /// </param>
    /// <returns>
    /// True if the user is found (and the information is successfully retrieved); false otherwise..
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool GetUserRecordInfo([NotNull] this IReadOnlyNameAndPasswordUserManager2 readOnlyNameAndPasswordUserManager2,
        [NotNull] string securityId, [CanBeNull] out UserRecordInfo? userRecordInfo)
    {
        // Hardening
        Always.RequiresNotNull(readOnlyNameAndPasswordUserManager2, nameof(readOnlyNameAndPasswordUserManager2));
        Always.RequiresNotNull(securityId, nameof(securityId));

        // Initial value
        userRecordInfo = null;

        // Three lookups run in order, and the first failure returns false. userRecordInfo stays
        // null, so a partial record is never built.
        if (!readOnlyNameAndPasswordUserManager2.GetUserName(securityId, out string userName))
            return false;

        // A disabled user still succeeds; the flag is reported, not used as a filter.
        if (!readOnlyNameAndPasswordUserManager2.GetEnabled(securityId, out bool enabled))
            return false;

        if (!readOnlyNameAndPasswordUserManager2.GetSecurityRoleIdList(securityId, out var securityRoleIdList))
            return false;

        userRecordInfo = new UserRecordInfo(securityId, userName, enabled, securityRoleIdList);
        return true;
    }

}
