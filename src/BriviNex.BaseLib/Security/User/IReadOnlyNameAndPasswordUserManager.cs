using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.User
{
    /// <summary>
    /// Manages users with simple name and password credentials.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    public interface IReadOnlyNameAndPasswordUserManager
    {
        /// <summary>
        /// Determines whether the specified user account is enabled.
        /// </summary>
        /// <param name="securityId">The security ID of the user to query.</param>
        /// <returns>
        /// Returns true if the specified user is enabled, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// securityId is <b>null</b>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        bool CanLogOn([NotNull] string securityId);

        /// <summary>
        /// Finds the security ID of the specified user.
        /// </summary>
        /// <param name="userName">The user name of the user to find.</param>
        /// <returns>
        /// The security ID, or <b>null</b> if the user is not found.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// userName is <b>null</b>.
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        string Find([NotNull] string userName);

        /// <summary>
        /// Gets the user name of the specified user.
        /// </summary>
        /// <param name="securityId">The security ID of the user to find.</param>
        /// <param name="userName">The user name of the user to find.</param>
        /// <returns>
        /// Returns true if successful, false if the specified user has not been found.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// securityId is <b>null</b>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        bool GetUserName([NotNull] string securityId, [CanBeNull] out string userName);

        /// <summary>
        /// Gets the list of security role IDs associated with the specified user.
        /// </summary>
        /// <param name="securityId">The security ID of the user.</param>
        /// <param name="securityRoleIds">The list of security role IDs.</param>
        /// <returns>
        /// Returns true if successful, false if the specified user has not been found.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// securityId is <b>null</b>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        bool GetSecurityRoleIdList([NotNull] string securityId, [CanBeNull, ElementsNotNull] out IReadOnlyList<string> securityRoleIds);

        /// <summary>
        /// Verifies that the specified user has the specified password.
        /// </summary>
        /// <param name="securityId">The security ID of the user to verify.</param>
        /// <param name="password">The password.</param>
        /// <returns>
        /// Returns true if the specified user and password combination is valid, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// securityId is <b>null</b>.
        /// -or-
        /// password is <b>null</b>.
        /// </exception>
        /// <exception cref="NotSupportedException">
        /// Password verification is not supported.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(NotSupportedException))]
        bool VerifyPassword([NotNull] string securityId, [NotNull] string password);
    }
}
