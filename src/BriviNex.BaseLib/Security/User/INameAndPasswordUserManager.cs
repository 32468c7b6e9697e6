using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Persistence;

namespace BriviNex.BaseLib.Security.User
{
    /// <summary>
    /// Manages users with simple name and password credentials.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    [CLSCompliant(true)]
    public interface INameAndPasswordUserManager : IReadOnlyNameAndPasswordUserManager2, IStreamPersistable
    {
        /// <summary>
        /// Adds the specified security role ID to the list of security role IDs of the specified user.
        /// </summary>
        /// <param name="securityId">The security ID of the user to modify.</param>
        /// <param name="securityRoleId">The security role ID to add.</param>
        /// <returns>
        /// Returns true if successful, false if the specified user has not been found.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        bool AddSecurityRoleId([NotNull] string securityId, [NotNull] string securityRoleId);

        /// <summary>
        /// The (modifiable) set of default security role IDs that are assigned to newly created users.
        /// </summary>
        /// <value>
        /// The (modifiable) set of default security role IDs that are assigned to newly created users.
        /// </value>
        [NotNull, ElementsNotNull]
        [Description("The (modifiable) set of default security role IDs that are assigned to newly created users.")]
        [DisplayName("Default Security Role ID Set")]
        [ThrowsNothing]
        ISet<string> DefaultSecurityRoleIdSet { get; }

        /// <summary>
        /// Creates a new user.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <param name="enabled">Specifies whether the new user account will be enabled or disabled.</param>
        /// <returns>
        /// The security user ID, or <b>null</b> if the user with the specified name already exists.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// userName is <b>null</b>.
        /// -or-
        /// password is <b>null</b>.
        /// </exception>
        /// <exception cref="NotSupportedException">
        /// Password setting is not supported.
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(NotSupportedException))]
        string Create([NotNull] string userName, [NotNull] string password, bool enabled);

        /// <summary>
        /// Deletes the specified user.
        /// </summary>
        /// <param name="securityId">The security ID of the user to delete.</param>
        /// <returns>
        /// Returns true if successful, false if the specified user has not been found.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        bool Delete([NotNull] string securityId);

        /// <summary>
        /// Removes the specified security role ID from the list of security role IDs of the specified user.
        /// </summary>
        /// <param name="securityId">The security ID of the user to modify.</param>
        /// <param name="securityRoleId">The security role ID to remove.</param>
        /// <returns>
        /// Returns true if successful, false if the specified user has not been found.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        bool RemoveSecurityRoleId([NotNull] string securityId, [NotNull] string securityRoleId);

        /// <summary>
        /// Sets the user account enabled state.
        /// </summary>
        /// <param name="securityId">The security ID of the user to modify.</param>
        /// <param name="enabled">Specifies whether the user account will be enabled or disabled.</param>
        /// <returns>
        /// Returns true if successful, false if the specified user has not been found.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        bool SetEnabled([NotNull] string securityId, bool enabled);

        /// <summary>
        /// Sets the specified user's password.
        /// </summary>
        /// <param name="securityId">The security ID of the user to modify.</param>
        /// <param name="password">The new password.</param>
        /// <returns>
        /// Returns true if successful, false if the specified user has not been found.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// securityId is <b>null</b>.
        /// -or-
        /// password is <b>null</b>.
        /// </exception>
        /// <exception cref="NotSupportedException">
        /// Password setting is not supported.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(NotSupportedException))]
        bool SetPassword([NotNull] string securityId, [NotNull] string password);
    }
}
