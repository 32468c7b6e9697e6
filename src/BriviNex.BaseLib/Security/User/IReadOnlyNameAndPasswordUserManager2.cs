using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.User
{
    /// <summary>
    /// Enhanced version of <see cref="IReadOnlyNameAndPasswordUserManager"/>.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    [CLSCompliant(true)]
    public interface IReadOnlyNameAndPasswordUserManager2 : IReadOnlyNameAndPasswordUserManager
    {
        /// <summary>
        /// Returns a sequence of security IDs of all registered users.
        /// </summary>
        /// <returns>
        /// Sequence of security IDs of all registered users.
        /// </returns>
        [NotNull, ElementsNotNull]
        [ThrowsNothing]
        IEnumerable<string> GetSecurityIds();

        /// <summary>
        /// Determines whether the specified user account is enabled.
        /// </summary>
        /// <param name="securityId">The security ID of the user to query.</param>
        /// <param name="enabled">Account enabled state.</param>
        /// <returns>
        /// Returns true if the account state was obtained, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// securityId is <b>null</b>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        bool GetEnabled([NotNull] string securityId, out bool enabled);
    }
}
