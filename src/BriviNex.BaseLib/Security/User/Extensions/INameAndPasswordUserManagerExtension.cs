#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Security.User.Extensions;

/// <summary>
/// Implements extension functions for <see cref="INameAndPasswordUserManager"/> interface.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation]
[ExceptionContractVerification]
public static class INameAndPasswordUserManagerExtension
{
    /// <summary>
    /// Adds multiple security roles to a user.
    /// </summary>
    /// <param name="nameAndPasswordUserManager">
    /// The name-and-password user manager.
    /// </param>
    /// <param name="securityId">
    /// Security identifier of the user to add the security role(s) for.
    /// </param>
    /// <param name="securityRoleIds">
    /// The security role identifiers to add.
    /// </param>
    /// <returns>
    /// <b>True</b> if all the additions succeeded; <b>false</b> if any of them failed.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool AddSecurityRoleIds(
        [NotNull] this INameAndPasswordUserManager nameAndPasswordUserManager,
        [NotNull] string securityId, [ElementsNotNull] [NotNull] params IEnumerable<string> securityRoleIds)
    {
        Always.RequiresNotNull(nameAndPasswordUserManager, nameof(nameAndPasswordUserManager));
        Always.RequiresNotNull(securityId, nameof(securityId));
        Always.RequiresNotNull(securityRoleIds, nameof(securityRoleIds));

        var result = true;
        // Keeps going after a failure so that every role is tried. The result only reports whether
        // any addition failed. An empty sequence returns true.
        foreach (var securityRoleId in securityRoleIds)
        {
            if (!nameAndPasswordUserManager.AddSecurityRoleId(securityId, securityRoleId))
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Creates an user.
    /// </summary>
    /// <param name="nameAndPasswordUserManager">
    /// The name-and-password user manager.
    /// </param>
    /// <param name="userName">
    /// The name of the user to create.
    /// </param>
    /// <returns>
    /// Security identifier of the user. <b>Null</b> if either the user already exists, or another error occured.
    /// </returns>
    /// <remarks>
    /// Overload of <see cref="M:BriviNex.BaseLib.Security.User.Extensions.INameAndPasswordUserManagerExtension.Create(BriviNex.BaseLib.Security.User.INameAndPasswordUserManager,System.String,System.String)"/>
    /// with an empty password.
    /// </remarks>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public static string Create([NotNull] this INameAndPasswordUserManager nameAndPasswordUserManager, [NotNull] string userName)
    {
        // Passes an empty password to the three-argument overload, which creates the user as
        // enabled.
        return Create(
            Always.PassThroughNonNull(nameAndPasswordUserManager, nameof(nameAndPasswordUserManager)),
            Always.PassThroughNonNull(userName, nameof(userName)),
            "");
    }

    /// <summary>
    /// Creates an user.
    /// </summary>
    /// <param name="nameAndPasswordUserManager">
    /// The name-and-password user manager.
    /// </param>
    /// <param name="userName">
    /// The name of the user to create.
    /// </param>
    /// <param name="password">
    /// The password of the user to create.
    /// </param>
    /// <returns>
    /// Security identifier of the user. <b>Null</b> if either the user already exists, or another error occured.
    /// </returns>
    /// <remarks>
    /// The user is created as enabled.
    /// </remarks>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public static string Create([NotNull] this INameAndPasswordUserManager nameAndPasswordUserManager, [NotNull] string userName, [NotNull] string password)
    {
        // The final true creates the user as enabled.
        return Always.PassThroughNonNull(nameAndPasswordUserManager, nameof(nameAndPasswordUserManager)).Create(
            Always.PassThroughNonNull(userName, nameof(userName)),
            Always.PassThroughNonNull(password, nameof(password)),
            true);
    }

    /// <summary>
    /// Create an user and adds the specified roles to it.
    /// </summary>
    /// <param name="nameAndPasswordUserManager">
    /// The name-and-password user manager.
    /// </param>
    /// <param name="userName">
    /// The name of the user to create.
    /// </param>
    /// <param name="password">
    /// The password of the user to create.
    /// </param>
    /// <param name="securityRoleIds">
    /// The security role identifiers to add.
    /// </param>
    /// <returns>
    /// Security identifier of the user. <b>Null</b> if either the user already exists, or another error occured.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public static string CreateWithSecurityRoleIds(
        [NotNull] this INameAndPasswordUserManager nameAndPasswordUserManager,
        [NotNull] string userName, [NotNull] string password, [ElementsNotNull] [NotNull] params IEnumerable<string> securityRoleIds)
    {
        Always.RequiresNotNull(nameAndPasswordUserManager, nameof(nameAndPasswordUserManager));
        Always.RequiresNotNull(userName, nameof(userName));
        Always.RequiresNotNull(password, nameof(password));
        Always.RequiresNotNull(securityRoleIds, nameof(securityRoleIds));

        var securityId = Create(nameAndPasswordUserManager, userName, password);
        // On a failed create, null is returned before any role is added.
        if (securityId == null)
        {
            return null;
        }
        // The outcome of the role additions is not checked. The security ID is returned even if
        // some roles were not added.
        AddSecurityRoleIds(nameAndPasswordUserManager, securityId, securityRoleIds);
        return securityId;
    }

    /// <summary>
    /// Removes multiple security roles from a user.
    /// </summary>
    /// <param name="nameAndPasswordUserManager">
    /// The name-and-password user manager.
    /// </param>
    /// <param name="userName">
    /// The user to remove the security role(s) from.
    /// </param>
    /// <param name="securityRoleIds">
    /// The security role identifiers to remove.
    /// </param>
    /// <returns>
    /// <b>True</b> if all the removals succeeded; <b>false</b> if any of them failed.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool RemoveSecurityRoleIds(
        [NotNull] this INameAndPasswordUserManager nameAndPasswordUserManager,
        [NotNull] string userName, [ElementsNotNull] [NotNull] params IEnumerable<string> securityRoleIds)
    {
        // Hardening
        Always.RequiresNotNull(nameAndPasswordUserManager, nameof(nameAndPasswordUserManager));
        Always.RequiresNotNull(userName, nameof(userName));
        Always.RequiresNotNull(securityRoleIds, nameof(securityRoleIds));

        var result = true;
        // Keeps going after a failure so that every removal is tried. An empty sequence returns
        // true.
        foreach (var securityRoleId in securityRoleIds)
        {
            if (!nameAndPasswordUserManager.RemoveSecurityRoleId(userName, securityRoleId))
            {
                result = false;
            }
        }
        return result;
    }

}
